/*
 * Security group entity keyed by SecurityGroupId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Security group that users belong to.
    /// </summary>
    public class SecurityGroup : ModelAuditBase<int>
    {
        /// <summary>
        /// Id forwards to SecurityGroupId in both directions, so the inherited key and the named
        /// column stay the same value.
        /// </summary>
        public override int Id {
            get {
                return SecurityGroupId;
            }
            set {
                SecurityGroupId = value;
            }
        }
        public int SecurityGroupId { get; set; }
    }
}
