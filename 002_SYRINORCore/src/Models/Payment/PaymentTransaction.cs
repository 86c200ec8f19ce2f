/*
 * Audited payment transaction sitting between PaymentBatch and PaymentLine: it carries routing,
 * activity, urgency, originator, transaction and source ids, the document number, vendor and bank
 * details, amounts and a selection flag, and reaches its lines through PaymentLines.
 */
using SYRINOR.Core.Common;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.Payment
{
    public class PaymentTransaction : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return PaymentTransactionId; }
            set { PaymentTransactionId = value; }
        }

        public long PaymentTransactionId { get; set; }
        /// <summary>
        /// Nullable, so a transaction can exist without belonging to any batch; when set it matches
        /// a PaymentBatch key, which is also a long.
        /// </summary>
        public long? PaymentBatchId { get; set; }
        public long RoutingId { get; set; }
        public int ActivityId { get; set; }
        public int UrgencyId { get; set; }
        public int OriginatorId { get; set; }
        public long TransactionId { get; set; }
        public string DocumentNumber { get; set; }
        public int TransactionTableId { get; set; }
        public long OriginalLineId { get; set; }
        public int SourceId { get; set; }
        public DateTime PaymentDate { get; set; }
        public string PaymentDescription { get; set; }
        public string Bank { get; set; }
        public string VendorCode { get; set; }
        public string VendorName { get; set; }
        public string Feedback { get; set; }
        /// <summary>
        /// Amounts are stored as set; none is computed from PaymentLines in this class, and
        /// IsSelected is kept apart from AmountSelected.
        /// </summary>
        public decimal AmountDue { get; set; }
        public decimal AmountToPay { get; set; }
        public decimal AmountSelected { get; set; }
        public bool IsSelected { get; set; }

        public virtual IEnumerable<PaymentLine> PaymentLines { get; set; }
    }
}
