/*
 * Lists the four kinds of event action, ids 1 to 4 with camel-case names; EventData carries one of
 * these as its type.
 */
namespace SYRINOR.Core.Enums
{
    public class EventTypeEnum : Enumeration
    {
        public EventTypeEnum() { }
        public EventTypeEnum(int id, string name) : base(id, name) { }
        public static readonly EventTypeEnum Route = new EventTypeEnum(1, "route");
        public static readonly EventTypeEnum Notify = new EventTypeEnum(2, "notify");
        public static readonly EventTypeEnum ExecuteQuery = new EventTypeEnum(3, "executeQuery");
        public static readonly EventTypeEnum ReassignAccess = new EventTypeEnum(4, "reassignAccess");
    }
}
