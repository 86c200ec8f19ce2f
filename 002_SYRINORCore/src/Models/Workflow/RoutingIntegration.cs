/*
 * Records that an integration is tied to a routing at one activity. It joins RoutingId and
 * IntegrationId and navigates to both the Integration and the Routing.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Integration;

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingIntegration : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingIntegrationId; }
            set { RoutingIntegrationId = value; }
        }
        public long RoutingIntegrationId { get; set; }
        public long RoutingId { get; set; }
        public int ActivityId { get; set; }
        public long IntegrationId { get; set; }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// The type name is written in full because, inside SYRINOR.Core.Models.Workflow, the bare
        /// name Integration would resolve to the SYRINOR.Core.Models.Integration namespace.
        /// </summary>
        public virtual SYRINOR.Core.Models.Integration.Integration Integration { get; set; }
        public virtual Routing Routing { get; set; }
        #endregion
    }
}
