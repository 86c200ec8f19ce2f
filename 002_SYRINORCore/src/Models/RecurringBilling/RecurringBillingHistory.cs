/*
 * Audited history entry holding an RBEvent string and an RBData string; Id aliases the long
 * RecurringBillingHistoryId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBillingHistory : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return RecurringBillingHistoryId; }
            set { RecurringBillingHistoryId = value; }
        }

        public long RecurringBillingHistoryId { get; set; }
        public string RBEvent { get; set; }
        public string RBData { get; set; }
    }
}
