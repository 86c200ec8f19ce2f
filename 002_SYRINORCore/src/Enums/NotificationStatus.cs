/*
 * Lists the seven notification statuses as shared Enumeration instances with ids 1 to 7 and names
 * equal to their field names.
 */
namespace SYRINOR.Core.Enums
{
    public class NotificationStatus : Enumeration
    {
        public NotificationStatus() { }
        public NotificationStatus(int id, string name) : base(id, name) { }

        /// <summary>
        /// Ids follow declaration order, 1 to 7 with no gaps; Read, at 5, sits apart from Unread at
        /// 1.
        /// </summary>
        public static readonly NotificationStatus Unread = new NotificationStatus(1, "Unread");
        public static readonly NotificationStatus Dismissed= new NotificationStatus(2, "Dismissed");
        public static readonly NotificationStatus Expired = new NotificationStatus(3, "Expired");
        public static readonly NotificationStatus Sent = new NotificationStatus(4, "Sent");
        public static readonly NotificationStatus Read = new NotificationStatus(5, "Read");
        public static readonly NotificationStatus Error = new NotificationStatus(6, "Error");
        public static readonly NotificationStatus Discarded = new NotificationStatus(7, "Discarded");
    }
}
