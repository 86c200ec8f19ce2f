/*
 * Request body for saving one routing step. It identifies the routing, process, activity, role, ad
 * hoc user, device and transaction, carries the transaction data, and sets admin, template and
 * sync flags.
 */
using System;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.DTO
{
    public class RoutingSaveRequest<T>
    {
        public bool IsAdmin { get; set; }
        
        public bool IsTemplate { get; set; }

        public string TemplateName { get; set; }

        public long RoutingId { get; set; }
        public int ProcessId { get; set; }

        public int ActivityId { get; set; }

        public int RoleId { get; set; }

        public int AdhocUserId { get; set; }
        public int DeviceId { get; set; }

        public SYRINOR.Core.Models.Device Device { get; set; }

        public long TransactionId { get; set; }

        public int RoutingActionId { get; set; }

        public DateTime WhenUpdated { get; set; }
        
        /// <summary>
        /// T is chosen by the caller, so the same request can carry whichever transaction model the
        /// sender uses.
        /// </summary>
        public T TransactionData { get; set; }

        public bool DidSync { get; set; }
    }
}
