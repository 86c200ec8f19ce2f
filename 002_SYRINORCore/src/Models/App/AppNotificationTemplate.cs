/*
 * Link row joining an app to a notification template by id; Id reads and writes the same value as
 * AppNotificationTemplateId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppNotificationTemplate : ModelBase<int>
    {
        public override int Id { get => AppNotificationTemplateId; set => AppNotificationTemplateId = value; }

        public int AppNotificationTemplateId { get; set; }

        public int AppId { get; set; }

        public int NotificationTemplateId { get; set; }
    }
}
