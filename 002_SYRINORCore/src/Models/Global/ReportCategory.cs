/*
 * Report category id and name, with Id mapped straight onto ReportCategoryId so both hold one
 * value.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ReportCategory : ModelBase<int>
    {
        public override int Id
        {
            get { return ReportCategoryId; }
            set { ReportCategoryId = value; }
        }

        public int ReportCategoryId { get; set; }
        public string ReportCategoryName { get; set; }
    }
}
