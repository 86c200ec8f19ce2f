/*
 * Holds an RFQVendorTypeId with a name kept in RFQStatusName; Id forwards to RFQVendorTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class RFQVendorType : ModelBase<int>
    {
        public override int Id
        {
            get { return RFQVendorTypeId; }
            set { RFQVendorTypeId = value; }
        }

        public int RFQVendorTypeId { get; set; }
        public string RFQStatusName { get; set; }
    }
}
