/*
 * Report entity whose key lives in ReportId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Report definition.
    /// </summary>
    public class Report : ModelAuditBase<int>
    {
        /// <summary>
        /// Id reads and writes ReportId, so the base class key and ReportId always agree.
        /// </summary>
        public override int Id {
            get {
                return ReportId;
            }
            set {
                ReportId = value;
            }
        }
        public int ReportId { get; set; }
    }
}
