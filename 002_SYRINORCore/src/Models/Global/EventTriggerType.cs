/*
 * Event trigger type id and name, where the inherited Id reads and writes EventTriggerTypeId for
 * both directions.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class EventTriggerType : ModelBase<int>
    {
        public override int Id
        {
            get { return EventTriggerTypeId; }
            set { EventTriggerTypeId = value; }
        }

        public int EventTriggerTypeId { get; set; }
        public string EventTriggerTypeName { get; set; }
    }
}
