using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Last known position of the signed-in user's device.
    /// </summary>
    public class UserLocation : ModelAuditBase<long>
    {
        public override long Id {
            get {
                return UserLocationId;
            }
            set {
                UserLocationId = value;
            }
        }
        public long UserLocationId { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }
}
