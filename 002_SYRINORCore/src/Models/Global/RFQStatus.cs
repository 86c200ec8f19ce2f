/*
 * Id and name pair for RFQ statuses; the overridden Id stores into RFQStatusId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class RFQStatus : ModelBase<int>
    {
        public override int Id
        {
            get { return RFQStatusId; }
            set { RFQStatusId = value; }
        }

        public int RFQStatusId { get; set; }
        public string RFQStatusName { get; set; }
    }
}
