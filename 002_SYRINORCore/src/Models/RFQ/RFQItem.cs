/*
 * Describes one line of an RFQ transaction: the item, its quantity, its cost figures and the
 * chosen and preferred vendor. It links back to its header through RFQTransactionId and to its
 * source line through OriginalLineId. Id forwards to RFQItemId.
 */
using SYRINOR.Core.Common;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.RFQ
{
    public class RFQItem : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RFQItemId; }
            set { RFQItemId = value; }
        }
        public long RFQItemId { get; set; }
        public long RFQTransactionId { get; set; }
        public int TransactionTableId { get; set; }
        public long OriginalLineId { get; set; }
        public int RFQStatusId { get; set; }
        public string ItemNumber { get; set; }
        public string ItemDescription { get; set; }
        public string Commodity { get; set; }
        public string Region { get; set; }
        public string UOM { get; set; }
        public string SelectedVendor { get; set; }
        public string PreferedVendor { get; set; }
        /// <summary>
        /// Quantity and the four cost values are decimal, so money amounts keep exact base-10
        /// digits instead of binary floating-point rounding.
        /// </summary>
        public decimal Quantity { get; set; }
        public decimal EstimatedCost { get; set; }
        public decimal SelectedCost { get; set; }
        public decimal LowestCost { get; set; }
        public decimal VATRate { get; set; }
        public string Optional1 { get; set; }
        public string Optional2 { get; set; }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// Holds the vendor rows quoted for this line, each tied back by its RFQItemId. The
        /// property is typed IEnumerable, so callers can only enumerate it.
        /// </summary>
        public virtual IEnumerable<RFQVendor> RFQVendorList { get; set; }
        #endregion
    }
}
