/*
 * Named routing action with a virtual display flag that a subclass can override; Id forwards to
 * RoutingActionId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class RoutingAction : ModelBase<int>
    {
        public override int Id { get => RoutingActionId; set => RoutingActionId = value; }

        public int RoutingActionId { get; set; }

        public string RoutingActionName { get; set; }

        public virtual bool RoutingActionDisplay { get; set; }
    }
}
