/*
 * Applies one routing action and comment, on behalf of a user and device, to many routing ids at
 * once.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{

    public class BulkApprovalRequest
    {
        public IEnumerable<long> RoutingIdList { get; set; }
        public int UserId { get; set; }
        public string RoutingComment { get; set; }
        public int DeviceId { get; set; }
        public int RoutingActionId { get; set; }
    }
}
