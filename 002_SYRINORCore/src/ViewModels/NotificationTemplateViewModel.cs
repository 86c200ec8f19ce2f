/*
 * Holds one notification template with the areas, transaction types, routing actions, roles and
 * integration statuses it can be tied to.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region class NotificationTemplateViewModel

    /// <summary>
    /// Notification Template ViewModel.
    /// </summary>
    public class NotificationTemplateViewModel
    {
        #region Properties

        public NotificationTemplate NotificationTemplate { get; set; }
        public IEnumerable<Models.Global.Area> AreaList { get; set; }
        public IEnumerable<Models.Workflow.TransactionType> TransactionTypeList { get; set; }
        public IEnumerable<RoutingAction> RoutingActionList { get; set; }
        public IEnumerable<Models.Workflow.Role> Roles { get; set; }
        /// <summary>
        /// A plain count set by the caller. Nothing in this class derives it from the lists.
        /// </summary>
        public int ProcessCount { get; set; }
        public IEnumerable<IntegrationStatus> IntegrationStatusList { get; set; }

        #endregion
    }

    #endregion
}
