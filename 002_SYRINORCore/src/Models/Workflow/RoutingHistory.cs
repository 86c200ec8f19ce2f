/*
 * Logs one routing step: the action taken at an activity within a process and a transaction, with
 * the urgency, device, signature and role, and a latitude and longitude. Id maps to
 * RoutingHistoryId, and any comment text is kept in a separate RoutingComment row.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingHistory : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingHistoryId; }
            set { RoutingHistoryId = value; }
        }
        public long RoutingHistoryId { get; set; }
        public long RoutingId { get; set; }
        public long TransactionId { get; set; }
        public int ProcessId { get; set; }
        public int ActivityId { get; set; }
        public int RoutingActionId { get; set; }
        public int UrgencyId { get; set; }
        public int DeviceId { get; set; }
        public long SignatureId { get; set; }
        public int RoleId { get; set; }
        /// <summary>
        /// Latitude and Longitude are non-nullable decimals, so a step recorded without a position
        /// holds zero.
        /// </summary>
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }

        #endregion

        #region Navigation Properties
        public virtual RoutingComment RoutingComment { get; set; }
        #endregion
    }
}
