using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Role allowed to run a report.
    /// </summary>
    public class ReportRole : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return ReportRoleId;
            }
            set {
                ReportRoleId = value;
            }
        }
        public int ReportRoleId { get; set; }
    }
}
