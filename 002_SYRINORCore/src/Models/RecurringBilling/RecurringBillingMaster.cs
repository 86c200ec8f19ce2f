/*
 * Audited master record of a recurring-billing contract for a tenant and user, carrying lookup ids
 * for source, contract type, status, timing and recurring frequency, the contract name and
 * description, vendor details, key dates, amounts and eight optional strings.
 */
using SYRINOR.Core.Common;
using System;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBillingMaster : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return RecurringBillingMasterId; }
            set { RecurringBillingMasterId = value; }
        }

        public long RecurringBillingMasterId { get; set; }
        public int TenantId { get; set; }
        public int UserId { get; set; }
        public int SourceId { get; set; }
        public int ContractTypeId { get; set; }
        public int ContractStatusId { get; set; }
        public int ContractTimingId { get; set; }
        public int RecurringFrequencyId { get; set; }
        public string ContractName { get; set; }
        public string ContractDescription { get; set; }
        public string Comments { get; set; }
        public string VendorCode { get; set; }
        public string VendorName { get; set; }
        /// <summary>
        /// NoticePeriod is a free string, not a number or a TimeSpan.
        /// </summary>
        public string NoticePeriod { get; set; }
        /// <summary>
        /// AllowSplitting and ForceMasterAccounts are plain flags; no split or account rule is
        /// applied in this class.
        /// </summary>
        public bool AllowSplitting { get; set; }
        public bool ForceMasterAccounts { get; set; }
        /// <summary>
        /// The five dates are independent; nothing here orders the effective, renewal and expiry
        /// dates or checks them against each other.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public DateTime ContractEffectiveDate { get; set; }
        public DateTime DocumentEffectiveDate { get; set; }
        public DateTime ExpiryDate { get; set; }
        public DateTime RenewalDate { get; set; }
        /// <summary>
        /// DocumentAmount, TotalAmount and InitialAmount are stored as set, with no total computed
        /// from the others.
        /// </summary>
        public decimal DocumentAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal InitialAmount { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        public string Optional3 { get; set; }
        public string Optional4 { get; set; }
        public string Optional5 { get; set; }
        public string Optional6 { get; set; }
        public string Optional7 { get; set; }
        public string Optional8 { get; set; }
    }
}
