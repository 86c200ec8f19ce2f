using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Link between a user and a device.
    /// </summary>
    public class UserDevice : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return UserDeviceId;
            }
            set {
                UserDeviceId = value;
            }
        }
        public int UserDeviceId { get; set; }
    }
}
