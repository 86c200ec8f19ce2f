/*
 * Audited split line of a recurring-billing master for a tenant, giving an account type id and
 * account code, tax class, tax-included flag and tax percentage, plus four optional strings.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBillingMasterSplit : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return RecurringBillingMasterSplitId; }
            set { RecurringBillingMasterSplitId = value; }
        }

        public long RecurringBillingMasterSplitId { get; set; }
        public int RecurrinBillingMasterId { get; set; }
        public int TenantId { get; set; }
        public int AccountTypeId { get; set; }
        public string AccountCode { get; set; }
        public string TaxClass { get; set; }
        public bool TaxIncluded { get; set; }
        public decimal TaxPercentage { get; set; }
        /// <summary>
        /// SplitPercentage and SplitAmount are both stored; neither is derived from the other, and
        /// nothing here makes the percentages across splits add up.
        /// </summary>
        public decimal SplitPercentage { get; set; }
        public decimal SplitAmount { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        public string Optional3 { get; set; }
        public string Optional4 { get; set; }
    }
}
