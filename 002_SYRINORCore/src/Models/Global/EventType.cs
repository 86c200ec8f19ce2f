/*
 * Event type id and name; Id is overridden so it always equals EventTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class EventType : ModelBase<int>
    {
        public override int Id
        {
            get { return EventTypeId; }
            set { EventTypeId = value; }
        }

        public int EventTypeId { get; set; }
        public string EventTypeName { get; set; }
    }
}
