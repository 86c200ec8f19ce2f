/*
 * Records a login: the device by id and name, its browser and operating system, and a latitude and
 * longitude.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class LoginHistory : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return LoginHistoryId;
            }
            set {
                LoginHistoryId = value;
            }
        }
        public int LoginHistoryId { get; set; }
        public int DeviceId { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Decimal coordinates; any that are unset read as 0.
        /// </summary>
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string Browser { get; set; }
        public string Os { get; set; }
    }
}
