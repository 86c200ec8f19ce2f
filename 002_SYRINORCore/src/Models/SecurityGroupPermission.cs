/*
 * Entity for a group's permission grant, keyed by SecurityGroupPermissionId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Permission granted to a security group.
    /// </summary>
    public class SecurityGroupPermission : ModelAuditBase<int>
    {
        /// <summary>
        /// Id reads and writes SecurityGroupPermissionId, so code using the generic base key and
        /// code using the named key see one value.
        /// </summary>
        public override int Id {
            get {
                return SecurityGroupPermissionId;
            }
            set {
                SecurityGroupPermissionId = value;
            }
        }
        public int SecurityGroupPermissionId { get; set; }
    }
}
