/*
 * Notification content for Firebase messaging: title, body, badge and sound, all as strings.
 */
namespace SYRINOR.Core.DTO
{
    public class FirebaseNotification
    {
        public string title { get; set; }
        public string body { get; set; }
        public string badge { get; set; }
        public string sound { get; set; }
    }
}
