using System.Collections.Generic;
using SYRINOR.Core.Enums;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.ViewModels
{
    #region Class RoutingViewModel

    /// <summary>
    /// Routing screen data; T is the transaction-specific view model carried alongside the routing
    /// lists.
    /// </summary>
    public class RoutingViewModel<T>
    {
        #region Public Properties

        /// <summary>
        /// Current routing entity.
        /// </summary>
        public Routing Routing { get; set; }

        /// <summary>
        /// Indicates whether we are on review page or not.
        /// </summary>
        public bool IsReview { get; set; }

        /// <summary>
        /// List of all Activities that we can route to.
        /// </summary>
        public IEnumerable<Activity> NextActivityList { get; set; }

        /// <summary>
        /// List of all Activity Action Types.
        /// </summary>
        public IEnumerable<ActivityActionType> ActivityActionTypeList { get; set; }

        /// <summary>
        /// List of all Routing Actions.
        /// </summary>
        public IEnumerable<Models.Global.RoutingAction> RoutingActionList { get; set; }

        /// <summary>
        /// List of Urgencies.
        /// </summary>
        public IEnumerable<Urgency> UrgencyList { get; set; }

        /// <summary>
        /// List of Roles.
        /// </summary>
        public IEnumerable<Models.Workflow.Role> RoleList { get; set; }

        /// <summary>
        /// List of Users.
        /// </summary>
        public IEnumerable<User> UserList { get; set; }

        /// <summary>
        /// List of global query parameters created from the Integration Application
        /// </summary>
        public IEnumerable<DTO.QueryParameter> GlobalQueryParameters { get; set; }

        /// <summary>
        /// Transaction Specific View Model
        /// </summary>
        public T TransactionViewModel { get; set; }

        /// <summary>
        /// Report identifier
        /// </summary>
        public int? ReportId { get; set; }


        //We need to pass this to routing page in order to show report in chosen format.
        //Available formats won't be rendered for user to choose.
        /// <summary>
        /// Report export format identifier
        /// </summary>
        public ReportExportFormat? ReportExportFormatId { get; set; }

        #endregion
    }

    #endregion
}
