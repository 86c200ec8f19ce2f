/*
 * Carries a list of RecurringBilling items together with a transaction type id, comments, an
 * urgency id and a list of long attachment ids.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBillingSaveData
    {
        public List<RecurringBilling> TransactionData { get; set; }
        public int TransactionTypeId { get; set; }
        public string Comments { get; set; }
        public int UrgencyId { get; set; }
        public IList<long> Attachments { get; set; }
    }
}
