/*
 * Audited recurring-billing document for a tenant, tied by RecurringBillingId, with its number,
 * type code, document and post dates, amount, tax settings, total, two optional strings and its
 * allocations in RecurringBillingAllocationList.
 */
using SYRINOR.Core.Common;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.RecurringBilling
{
    public class RecurringBillingDocument : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return RecurringBillingDocumentId; }
            set { RecurringBillingDocumentId = value; }
        }

        public long RecurringBillingDocumentId { get; set; }
        public long RecurringBillingId { get; set; }
        public int TenantId { get; set; }
        public long OriginalLineId { get; set; }
        public long TransactionTableId { get; set; }
        public string DocumentNumber { get; set; }
        public int DocumentType { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime PostDate { get; set; }
        /// <summary>
        /// DocumentAmount, TaxPercentage, TaxIncl and Total are separate fields; this class does
        /// not derive Total from the others.
        /// </summary>
        public decimal DocumentAmount { get; set; }
        public decimal TaxPercentage { get; set; }
        public string TaxClass { get; set; }
        public bool TaxIncl { get; set; }
        public decimal Total { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        public virtual IEnumerable<RecurringBillingAllocation> RecurringBillingAllocationList { get; set; }
    }
}
