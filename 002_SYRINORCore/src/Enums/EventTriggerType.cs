/*
 * Lists the two event trigger kinds, query and schedule, whose names are dotted keys rather than
 * plain words.
 */
namespace SYRINOR.Core.Enums
{
    public class EventTriggerType : Enumeration
    {
        public EventTriggerType() {}
        public EventTriggerType(int id, string name) : base(id, name) { }
        public static readonly EventTriggerType Query = new EventTriggerType(1, "eventTriggerType.query");
        public static readonly EventTriggerType Schedule = new EventTriggerType(2, "eventTriggerType.schedule");
    }
}
