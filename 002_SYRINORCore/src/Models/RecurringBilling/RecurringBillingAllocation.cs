/*
 * Splits a recurring billing document across one account. It names the account code, description
 * and type, and gives the share both as SplitPerc and as SplitAmount. Id maps to
 * RecurringBillingAllocationId, and the parent document is RecurringBillingDocumentId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBillingAllocation : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RecurringBillingAllocationId; }
            set { RecurringBillingAllocationId = value; }
        }
        public long RecurringBillingAllocationId { get; set; }
        public long RecurringBillingDocumentId { get; set; }
        public int TenantId { get; set; }
        public string AccountCode { get; set; }
        public string AccountDescription { get; set; }
        public int AccountTypeId { get; set; }
        /// <summary>
        /// The percentage and the amount are separate decimals, and neither is computed from the
        /// other here.
        /// </summary>
        public decimal SplitPerc { get; set; }
        public decimal SplitAmount { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        public string Optional3 { get; set; }
        public string Optional4 { get; set; }
        #endregion
    }
}
