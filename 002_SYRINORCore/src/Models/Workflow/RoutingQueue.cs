/*
 * Holds one routing step placed in a queue: the routing, process, current and target activity,
 * transaction, action, urgency, ad hoc user, role, device, signature, comment and position.
 * RoutingQueueContext wraps a queued row by copying all of its table values, plus WhenUpdated and
 * WhoUpdated, into a new object. It also adds an IManagerContext that is assigned separately.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using Newtonsoft.Json;

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingQueue : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingQueueId; }
            set { RoutingQueueId = value; }
        }
        public long RoutingQueueId { get; set; }
        public long RoutingId { get; set; }
        public int ProcessId { get; set; }
        public int ActivityId { get; set; }
        /// <summary>
        /// ToActivityId sits alongside ActivityId, so each queued entry carries both a current
        /// activity and a target activity.
        /// </summary>
        public int ToActivityId { get; set; }
        public long TransactionId { get; set; }
        public int RoutingActionId { get; set; }
        public int UrgencyId { get; set; }
        public int AdhocUserId { get; set; }
        public int RoleId { get; set; }
        public int DeviceId { get; set; }
        public long SignatureId { get; set; }
        public string Comment { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        #endregion
    }
}

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingQueueContext : RoutingQueue
    {
        /// <summary>
        /// Builds the context as a copy made one field at a time, so later edits to queue do not
        /// show up here. A null queue throws NullReferenceException at the first read. A property
        /// added to RoutingQueue must also be copied here, or it keeps its default value.
        /// </summary>
        public RoutingQueueContext(RoutingQueue queue)
        {
            RoutingQueueId = queue.RoutingQueueId;
            RoutingId = queue.RoutingId;
            ProcessId = queue.ProcessId;
            ActivityId = queue.ActivityId;
            ToActivityId = queue.ToActivityId;
            TransactionId = queue.TransactionId;
            RoutingActionId = queue.RoutingActionId;
            UrgencyId = queue.UrgencyId;
            RoleId = queue.RoleId;
            AdhocUserId = queue.AdhocUserId;
            DeviceId = queue.DeviceId;
            SignatureId = queue.SignatureId;
            Comment = queue.Comment;
            Latitude = queue.Latitude;
            Longitude = queue.Longitude;
            WhenUpdated = queue.WhenUpdated;
            WhoUpdated = queue.WhoUpdated;
        }

        /// <summary>
        /// The constructor does not set Context, so it stays null until a caller assigns it.
        /// </summary>
        public IManagerContext Context { get; set; }
    }
}
