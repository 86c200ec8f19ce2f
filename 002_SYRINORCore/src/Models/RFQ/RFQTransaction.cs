/*
 * Heads an RFQ by tying a workflow transaction and routing to a status, document number,
 * description, date, originator, commodity and region. Id maps to RFQTransactionId. Its lines are
 * held in RFQItemList, and each RFQItem points back here through its RFQTransactionId.
 */
using SYRINOR.Core.Common;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.RFQ
{
    public class RFQTransaction : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RFQTransactionId; }
            set { RFQTransactionId = value; }
        }
        public long RFQTransactionId { get; set; }
        public long TransactionId { get; set; }
        public long RoutingId { get; set; }
        public int RFQStatusId { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentDescription { get; set; }
        /// <summary>
        /// DocumentDate is a non-nullable DateTime, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime DocumentDate { get; set; }
        public int OriginatorId { get; set; }
        public string Commodity { get; set; }
        public string Region { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        #endregion

        #region Navigation Properties
        public virtual IEnumerable<RFQItem> RFQItemList { get; set; }
        #endregion
    }
}
