/*
 * Notification status id and name; the overridden Id always mirrors NotificationStatusId because
 * it forwards both ways.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class NotificationStatus : ModelBase<int>
    {
        public override int Id
        {
            get { return NotificationStatusId; }
            set { NotificationStatusId = value; }
        }

        public int NotificationStatusId { get; set; }
        public string NotificationStatusName { get; set; }
    }
}
