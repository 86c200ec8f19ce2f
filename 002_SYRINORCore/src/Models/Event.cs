/*
 * Defines an event by type, trigger type, query and schedule ids, and turns the two type ids into
 * Enumeration objects when they are read.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Enums;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class Event : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return EventId;
            }
            set {
                EventId = value;
            }
        }

        //Properties
        public int EventId { get; set; }
        public string EventName { get; set; }
        public int EventTypeId { get; set; }
        public int EventTriggerTypeId { get; set; }
        public int QueryId { get; set; }
        public int ScheduleId { get; set; }

        //Utility
        public EventTypeEnum EventType { 
            get {
                if (EventTypeId > 0)
                {
                    return Enumeration.FromValue<EventTypeEnum>(EventTypeId);
                }
                return null;
            }
        }
        /// <summary>
        /// Follows the same rule for EventTriggerTypeId: only positive ids are looked up.
        /// </summary>
        public EventTriggerType EventTriggerType
        {
            get
            {
                if (EventTriggerTypeId > 0)
                {
                    return Enumeration.FromValue<EventTriggerType>(EventTriggerTypeId);
                }
                return null;
            }
        }

        //To be loaded
        public virtual IEnumerable<EventTypeParameter> EventTypeParameters { get; set; }
    }
}
