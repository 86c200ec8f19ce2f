/*
 * Department with a name only; the inherited Id is an alias that reads and writes DepartmentId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class Department : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return DepartmentId;
            }
            set {
                DepartmentId = value;
            }
        }
        public int DepartmentId { get; set; }
        public string DepartmentName { get; set; }
    }
}
