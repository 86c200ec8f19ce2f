/*
 * Module with a code and a name; Id is an alias that reads and writes ModuleId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class Module : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return ModuleId;
            }
            set {
                ModuleId = value;
            }
        }
        public int ModuleId { get; set; }
        public string ModuleCode { get; set; }
        public string ModuleName { get; set; }
    }
}
