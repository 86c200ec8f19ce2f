/*
 * Notification template entity whose key is held in NotificationTemplateId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Template of a notification.
    /// </summary>
    public class NotificationTemplate : ModelAuditBase<int>
    {
        /// <summary>
        /// Id forwards both ways to NotificationTemplateId, so setting either one changes the
        /// other.
        /// </summary>
        public override int Id {
            get {
                return NotificationTemplateId;
            }
            set {
                NotificationTemplateId = value;
            }
        }
        public int NotificationTemplateId { get; set; }
    }
}
