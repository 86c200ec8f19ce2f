/*
 * Plain data holder for a device's identifiers, type, names, operating system, token and two
 * decimal position values.
 */
namespace SYRINOR.Mobile.Models
{
    public class DeviceInfo
    {
        public string DeviceId { get; set; }
        public int DeviceTypeId { get; set; }
        public string DeviceType { get; set; }
        public string DeviceName { get; set; }
        public string FriendlyName { get; set; }
        public string OperatingSystem { get; set; }
        public string DeviceToken{ get; set; }
        public decimal Latatude { get; set; }
        public decimal Longitude { get; set; }
    }
}
