/*
 * Notification area data for a transaction, whose constructor fills TransactionType and
 * TransactionStatus with new empty objects.
 */
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.NotificationAreaModels
{
    public class TransactionNotificationAreaModel : BaseNotificationAreaModel
    {
        public long TransactionId { get; set; }
        public long DocumentNumber { get; set; }
        public int FormId { get; set; }
        public bool IsTemplate { get; set; }
        /// <summary>
        /// Starts both navigation objects as non-null, so reading their members right after
        /// construction does not throw unless a caller sets them to null.
        /// </summary>
        public TransactionNotificationAreaModel()
        {
            this.TransactionType = new TransactionType();
            this.TransactionStatus = new TransactionStatus();
        }

        public virtual TransactionType TransactionType { get; set; }
        public virtual TransactionStatus TransactionStatus { get; set; }
    }
}
