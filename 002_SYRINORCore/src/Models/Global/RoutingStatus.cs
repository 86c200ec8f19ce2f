/*
 * Id-and-name lookup for routing statuses; Id reads and writes RoutingStatusId, so the two never
 * differ.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class RoutingStatus : ModelBase<int>
    {
        public override int Id { get => RoutingStatusId; set => RoutingStatusId = value; }

        public int RoutingStatusId { get; set; }

        public string RoutingStatusName { get; set; }
    }
}
