/*
 * Discards many routings by id in one call, with a shared comment, device id and admin flag.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class BulkDiscardRequest
    {
        public bool IsAdmin { get; set; }
        public List<long> RoutingIds { get; set; }
        public string RoutingComment { get; set; }
        public int DeviceId { get; set; }
    }
}
