using SYRINOR.Core.Interfaces;
using SYRINOR.Core.Models;
using System.Collections.Generic;
using SYRINOR.Core.Models.Global;
using Entities = SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class ProcessViewModel

    /// <summary>
    /// Process designer data: the process with its lookup lists for activities, events, routing and
    /// plugins.
    /// </summary>
    public class ProcessViewModel
    {
        #region Public Properties

        /// <summary>
        /// The Process.
        /// </summary>
        public Models.Workflow.Process Process { get; set; }

        /// <summary>
        /// List of Activity Types.
        /// </summary>
        public IEnumerable<ActivityType> ActivityTypeList { get; set; }

        /// <summary>
        /// List of Activity Categories.
        /// </summary>
        public IEnumerable<ActivityCategory> ActivityCategoryList { get; set; }

        /// <summary>
        /// List of Activity Action Types.
        /// </summary>
        public IEnumerable<ActivityActionType> ActivityActionTypeList { get; set; }

        /// <summary>
        /// List of Activity Parameter Types.
        /// </summary>
        public IEnumerable<ActivityParameterType> ActivityParameterTypeList { get; set; }

        /// <summary>
        /// List of Event Types
        /// </summary>
        public IEnumerable<EventType> EventTypeList { get; set; }

        /// <summary>
        /// List of Event Trigger Types
        /// </summary>
        public IEnumerable<EventTriggerType> EventTriggerTypeList { get; set; }

        /// <summary>
        /// List of Routing Actions
        /// </summary>
        public IEnumerable<RoutingAction> RoutingActionList { get; set; }

        /// <summary>
        /// List of Organizational Structure
        /// </summary>
        public IEnumerable<Models.Workflow.OrgStructure> OrgStructureList { get; set; }

        /// <summary>
        /// List of Sources
        /// </summary>
        public IEnumerable<Source> SourceList { get; set; }

        /// <summary>
        /// List of Roles
        /// </summary>
        public IEnumerable<Models.Workflow.Role> RoleList { get; set; }

        /// <summary>
        /// List of Activity Plugins
        /// </summary>
        public IEnumerable<IActivityPlugin> ActivityPluginList { get; set; }

        /// <summary>
        /// Keys and values are both int; the name pairs an activity with its document count.
        /// </summary>
        public Dictionary<int, int> DocumentsCountPerActivity { get; set; }

        #endregion
    }

    #endregion
}
