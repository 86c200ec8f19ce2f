using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.Workflow;
using System.Collections.Generic;

namespace SYRINOR.Core.ViewModels
{
    #region class RoutingIntegrationViewModel

    /// <summary>
    /// Routing integrations with status, plugin and source lookups.
    /// </summary>
    public class RoutingIntegrationViewModel
    {
        #region Properties

        /// <summary>
        /// List of the routing integrations.
        /// </summary>
        public List<RoutingIntegration> RoutingIntegrationList { get; set; }

        /// <summary>
        /// List of all the IntegrationStatus.
        /// </summary>
        public IEnumerable<IntegrationStatus> IntegrationStatusList { get; set; }

        /// <summary>
        /// List of all the IntegrationPlugin.
        /// </summary>
        public IEnumerable<IntegrationPlugin> IntegrationPluginList { get; set; }

        /// <summary>
        /// List of Sources.
        /// </summary>
        public IEnumerable<Source> SourceList { get; set; }

        #endregion
    }
    #endregion
}
