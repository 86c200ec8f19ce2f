/*
 * Report type id and name for one report family; the overridden Id reads and writes
 * PowerBiReportTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class PowerBiReportType : ModelBase<int>
    {
        public override int Id
        {
            get { return PowerBiReportTypeId; }
            set { PowerBiReportTypeId = value; }
        }

        public int PowerBiReportTypeId { get; set; }
        public string PowerBiReportTypeName { get; set; }
    }
}
