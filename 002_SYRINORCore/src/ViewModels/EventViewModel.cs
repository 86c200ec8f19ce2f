using System.Collections.Generic;
using SYRINOR.Core.Interfaces;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region class EventViewModel

    /// <summary>
    /// Event editor data with type, trigger, plugin and parameter lookups plus the queries and
    /// schedules an event can use.
    /// </summary>
    public class EventViewModel
    {
        #region Public Properties

        /// <summary>
        /// Event.
        /// </summary>
        public Event Event { get; set; }

        /// <summary>
        /// List of Event Types
        /// </summary>
        public IEnumerable<EventType> EventTypeList { get; set; }

        /// <summary>
        /// List of Event Trigger Types
        /// </summary>
        public IEnumerable<EventTriggerType> EventTriggerTypeList { get; set; }

        /// <summary>
        /// List of Event Type Plugins
        /// </summary>
        public IEnumerable<IEventTypePlugin> EventTypePluginList { get; set; }

        /// <summary>
        /// List of Event Type Parameter Types
        /// </summary>
        public IEnumerable<EventTypeParameterType> EventTypeParameterTypeList { get; set; }

        /// <summary>
        /// List of Queries.
        /// </summary>
        public IEnumerable<Query> QueryList { get; set; }

        /// <summary>
        /// List of Schedules.
        /// </summary>
        public IEnumerable<Schedule> ScheduleList { get; set; }

        #endregion
    }

    #endregion
}
