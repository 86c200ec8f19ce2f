/*
 * Link from a user to a workflow Role, keyed by UserRoleId and pointing at the role through
 * RoleId.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Role held by a user.
    /// </summary>
    public class UserRole : ModelAuditBase<int>
    {
        /// <summary>
        /// Id reads and writes UserRoleId.
        /// </summary>
        public override int Id {
            get {
                return UserRoleId;
            }
            set {
                UserRoleId = value;
            }
        }
        public int UserRoleId { get; set; }
        public int RoleId { get; set; }
        /// <summary>
        /// This is the workflow role object that belongs with RoleId, as its navigation property.
        /// </summary>
        public Role Role { get; set; }
    }
}
