/*
 * Lists notification operations as four shared Enumeration instances, ids 1 to 4, whose names
 * repeat their field names: created, modified, deleted and event.
 */
namespace SYRINOR.Core.Enums
{
    public class NotificationOperation : Enumeration
    {
        public NotificationOperation() { }
        public NotificationOperation(int id, string name) : base(id, name) { }

        public static readonly NotificationOperation Created = new NotificationOperation(1, "Created");
        public static readonly NotificationOperation Modified= new NotificationOperation(2, "Modified");
        public static readonly NotificationOperation Deleted= new NotificationOperation(3, "Deleted");
        public static readonly NotificationOperation Event = new NotificationOperation(4, "Event");

    }
}
