/*
 * Assigns a user to a routing for one activity and records the routing action id for that user.
 * RoutingUserId is shared with the base Id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingUser : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingUserId; }
            set { RoutingUserId = value; }
        }
        public long RoutingUserId { get; set; }
        public long RoutingId { get; set; }
        public long ActivityId { get; set; }
        public int UserId { get; set; }
        public int RoutingActionId { get; set; }
        #endregion
    }
}
