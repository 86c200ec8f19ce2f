/*
 * Assigns a role to a routing for one activity, with a time management id. ActivityId is long
 * here, although Routing holds its ActivityId as an int.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingRole : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingRoleId; }
            set { RoutingRoleId = value; }
        }
        public long RoutingRoleId { get; set; }
        public long RoutingId { get; set; }
        public long ActivityId { get; set; }
        public int RoleId { get; set; }
        public int TimeManagementId { get; set; }
        #endregion
    }
}
