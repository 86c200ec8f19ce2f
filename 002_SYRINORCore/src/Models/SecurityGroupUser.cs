using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Membership of a user in a security group.
    /// </summary>
    public class SecurityGroupUser : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return SecurityGroupUserId;
            }
            set {
                SecurityGroupUserId = value;
            }
        }
        public int SecurityGroupUserId { get; set; }
        public int SecurityGroupId { get; set; }
    }
}
