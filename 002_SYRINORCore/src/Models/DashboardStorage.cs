/*
 * Records a saved dashboard by its caption, with IsDeleted flagging it as deleted; Id reads and
 * writes DashboardStorageId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class DashboardStorage : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return DashboardStorageId;
            }
            set {
                DashboardStorageId = value;
            }
        }
        public int DashboardStorageId { get; set; }
        public string DashboardCaption { get; set; }
        public bool IsDeleted { get; set; }
    }
}
