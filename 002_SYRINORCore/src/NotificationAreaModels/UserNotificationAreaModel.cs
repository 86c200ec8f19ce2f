/*
 * Notification area data for a user: id, username, first name and last name.
 */
namespace SYRINOR.Core.NotificationAreaModels
{
    public class UserNotificationAreaModel : BaseNotificationAreaModel
    {
        public int UserId { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
