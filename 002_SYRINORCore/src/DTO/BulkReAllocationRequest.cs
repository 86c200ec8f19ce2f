/*
 * Moves many routings, by id, to one activity and role in a single request, with a comment, device
 * id and admin flag.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class BulkReAllocationRequest
    {
        public IEnumerable<long> RoutingIdList { get; set; }
        public bool IsAdmin { get; set; }
        public int ActivityId { get; set; }
        public int RoleId { get; set; }
        public int DeviceId { get; set; }
        public string Comment { get; set; }
    }
}
