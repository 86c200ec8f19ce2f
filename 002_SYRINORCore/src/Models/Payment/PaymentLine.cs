/*
 * Audited line of a payment transaction, tied to it by PaymentTransactionId, describing the
 * document to pay with its date, description, payment number and feedback text.
 */
using SYRINOR.Core.Common;
using System;

namespace SYRINOR.Core.Models.Payment
{
    public class PaymentLine : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return PaymentLineId; }
            set { PaymentLineId = value; }
        }

        public long PaymentLineId { get; set; }
        public long PaymentTransactionId { get; set; }
        public int TransactionTableId { get; set; }
        public long OriginalLineId { get; set; }
        public string DocumentToPay { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentDescription { get; set; }
        public int PaymentNumber { get; set; }
        public string Feedback { get; set; }
        /// <summary>
        /// Original, discount, due, to-pay and selected amounts are independent decimals; this
        /// class enforces no relation among them, and IsSelected is a separate flag that is not
        /// tied to AmountSelected.
        /// </summary>
        public decimal AmountOriginal { get; set; }
        public decimal AmountDiscount { get; set; }
        public decimal AmountDue { get; set; }
        public decimal AmountToPay { get; set; }
        public decimal AmountSelected { get; set; }
        public bool IsSelected { get; set; }
    }
}
