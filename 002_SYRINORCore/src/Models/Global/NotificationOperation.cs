/*
 * Notification operation id and its name; getting or setting Id goes straight through to
 * NotificationOperationId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class NotificationOperation : ModelBase<int>
    {
        public override int Id
        {
            get { return NotificationOperationId; }
            set { NotificationOperationId = value; }
        }

        public int NotificationOperationId { get; set; }
        public string NotificationOperationName { get; set; }
    }
}
