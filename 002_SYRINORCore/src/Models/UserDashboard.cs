/*
 * Entity for a dashboard shared with a user, keyed by UserDashboardId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Dashboard shared with a user.
    /// </summary>
    public class UserDashboard : ModelAuditBase<int>
    {
        /// <summary>
        /// Id forwards to UserDashboardId, so the inherited generic key and the named key always
        /// hold one value.
        /// </summary>
        public override int Id {
            get {
                return UserDashboardId;
            }
            set {
                UserDashboardId = value;
            }
        }
        public int UserDashboardId { get; set; }
    }
}
