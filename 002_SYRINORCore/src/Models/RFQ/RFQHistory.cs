/*
 * Records one RFQ history row as an event string and a data string, with Id mapped straight onto
 * RFQHistoryId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.RFQ
{
    public class RFQHistory : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RFQHistoryId; }
            set { RFQHistoryId = value; }
        }
        public long RFQHistoryId { get; set; }
        public string RFQEvent { get; set; }
        public string RFQData { get; set; }
        #endregion
    }
}
