/*
 * Tracks one transaction through a process. It holds the status, the current activity, the
 * originator and the originator's role, the action, the urgency, an ad hoc user and the document
 * date. Id maps to RoutingId. The history, attachments, linked transactions and the roles and
 * users assigned per activity are held in child lists, and each of their items points back through
 * RoutingId.
 */
using System.Collections.Generic;
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.Integration;

namespace SYRINOR.Core.Models.Workflow
{
    public class Routing : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingId; }
            set { RoutingId = value; }
        }
        public long RoutingId { get; set; }
        public int RoutingStatusId { get; set; }
        /// <summary>
        /// TransactionId names one transaction, and RoutingTransactionList can link further
        /// transactions through RoutingTransaction rows.
        /// </summary>
        public long TransactionId { get; set; }
        public int ProcessId { get; set; }
        public int ActivityId { get; set; }
        public int OriginatorId { get; set; }
        public int OriginatorRoleId { get; set; }
        public int RoutingActionId { get; set; }
        public int UrgencyId { get; set; }
        /// <summary>
        /// AdhocUserId is a non-nullable int, so a routing with no ad hoc user still holds a
        /// number.
        /// </summary>
        public int AdhocUserId { get; set; }
        public System.DateTime DocumentDate { get; set; }
        #endregion

        #region Navigation Properties
        public virtual User Originator { get; set; }
        public virtual Role OriginatorRole { get; set; }
        public virtual RoutingStatus RoutingStatus { get; set; }
        public virtual Urgency Urgency { get; set; }
        public virtual RoutingAction RoutingAction { get; set; }
        public virtual IEnumerable<RoutingHistory> RoutingHistoryList { get; set; }
        public virtual IEnumerable<RoutingAttachment> RoutingAttachmentList { get; set; }
        public virtual IEnumerable<RoutingTransaction> RoutingTransactionList { get; set; }
        public virtual IEnumerable<RoutingRole> RoutingRoleList { get; set; }
        public virtual IEnumerable<RoutingUser> RoutingUserList { get; set; }
        #endregion
    }
}
