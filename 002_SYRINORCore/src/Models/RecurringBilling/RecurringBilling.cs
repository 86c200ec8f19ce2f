/*
 * Holds one recurring billing record for a tenant. It carries its master, source and transaction
 * links, the contract, the pay period window and the vendor. Its amounts are split into fixed,
 * variable and receipt parts, with a total and a remaining balance. Id maps to RecurringBillingId,
 * and the record's documents are reached through RecurringBillingDocumentList.
 */
using SYRINOR.Core.Common;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBilling : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RecurringBillingId; }
            set { RecurringBillingId = value; }
        }
        public long RecurringBillingId { get; set; }
        public long RecurringBillingMasterId { get; set; }
        public long SourceId { get; set; }
        public long TransactionId { get; set; }
        /// <summary>
        /// TenantId is long here, while RecurringBillingAllocation.TenantId is int. A value moved
        /// from this record to an allocation needs a narrowing cast.
        /// </summary>
        public long TenantId { get; set; }
        public int OriginatorId { get; set; }
        public string BankId { get; set; }
        public int ContractType { get; set; }
        public string ContractName { get; set; }
        public string Description { get; set; }
        public bool AllowSplits { get; set; }
        public int PayPeriod { get; set; }
        /// <summary>
        /// PayPeriodStart and PayPeriodEnd are non-nullable, so both stay DateTime.MinValue until
        /// set, and this type does not compare them.
        /// </summary>
        public DateTime PayPeriodStart { get; set; }
        public DateTime PayPeriodEnd { get; set; }
        public string VendorCode { get; set; }
        public string VendorName { get; set; }
        /// <summary>
        /// The amount fields are set independently. TotalAmount and AmountRemaining are not derived
        /// from the other amounts in this type.
        /// </summary>
        public decimal FixedAmount { get; set; }
        public decimal VariableAmount { get; set; }
        public decimal ReceiptAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal AmountRemaining { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        public string Optional3 { get; set; }
        public string Optional4 { get; set; }
        public string Optional5 { get; set; }
        public string Optional6 { get; set; }
        public string Optional7 { get; set; }
        public string Optional8 { get; set; }
        #endregion

        #region Navigation Properties
        public virtual IEnumerable<RecurringBillingDocument> RecurringBillingDocumentList { get; set; }
        #endregion
    }
}
