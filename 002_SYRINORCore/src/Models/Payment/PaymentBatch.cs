/*
 * Audited payment batch under a long PaymentBatchId, carrying its status and source ids, batch
 * date, description, bank and three amounts, with its transactions reachable through
 * PaymentTransactions.
 */
using SYRINOR.Core.Common;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.Payment
{
    public class PaymentBatch : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return PaymentBatchId; }
            set { PaymentBatchId = value; }
        }

        public long PaymentBatchId { get; set; }
        public int BatchStatusId { get; set; }
        public int SourceId { get; set; }
        public DateTime BatchDate { get; set; }
        public string BatchDescription { get; set; }
        public string Bank { get; set; }
        /// <summary>
        /// The three amounts are stored as given; nothing in this class sums them from
        /// PaymentTransactions or checks one against another.
        /// </summary>
        public decimal AmountDue { get; set; }
        public decimal AmountToPay { get; set; }
        public decimal AmountSelected { get; set; }

        public virtual IEnumerable<PaymentTransaction> PaymentTransactions { get; set; }
    }
}
