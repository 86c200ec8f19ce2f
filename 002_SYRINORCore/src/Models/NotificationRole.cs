using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Role that a notification template goes to.
    /// </summary>
    public class NotificationRole : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return NotificationRoleId;
            }
            set {
                NotificationRoleId = value;
            }
        }
        public int NotificationRoleId { get; set; }
    }
}
