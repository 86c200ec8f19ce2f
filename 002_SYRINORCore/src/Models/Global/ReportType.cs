/*
 * Report type id paired with a name; Id is overridden to read and write ReportTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ReportType : ModelBase<int>
    {
        public override int Id
        {
            get { return ReportTypeId; }
            set { ReportTypeId = value; }
        }

        public int ReportTypeId { get; set; }
        public string ReportTypeName { get; set; }
    }
}
