/*
 * Links a role to a local data table through LocalDataId and RoleId, with navigation members for
 * the Role and the WhoUpdatedUser.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.Models
{
    public class LocalDataRole : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return LocalDataRoleId;
            }
            set {
                LocalDataRoleId = value;
            }
        }
        public int LocalDataRoleId { get; set; }
        public int LocalDataId { get; set; }
        public int RoleId { get; set; }
        //To be loaded
        public virtual Role Role { get; set; }
        public virtual User WhoUpdatedUser { get; set; }
    }
}
