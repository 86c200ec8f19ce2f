using SYRINOR.Core.Common;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// User of a tenant, with the personal details, language, tenant, security groups and roles
    /// loaded with it.
    /// </summary>
    public class User : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return UserId;
            }
            set {
                UserId = value;
            }
        }
        public int UserId { get; set; }
        public int TenantId { get; set; }
        public string Email { get; set; }
        public UserPersonal UserPersonal { get; set; }
        public Language Language { get; set; }
        public Tenant Tenant { get; set; }
        public List<SecurityGroupUser> SecurityGroupUserList { get; set; }
        public List<UserRole> UserRoleList { get; set; }
    }
}
