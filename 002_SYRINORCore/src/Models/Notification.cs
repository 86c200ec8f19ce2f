/*
 * Notification entity whose key is held in NotificationId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Notification sent to a user.
    /// </summary>
    public class Notification : ModelAuditBase<int>
    {
        /// <summary>
        /// Id reads and writes NotificationId, so the inherited generic key and the named key are
        /// one value.
        /// </summary>
        public override int Id {
            get {
                return NotificationId;
            }
            set {
                NotificationId = value;
            }
        }
        public int NotificationId { get; set; }
    }
}
