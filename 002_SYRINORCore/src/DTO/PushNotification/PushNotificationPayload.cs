using System;

namespace SYRINOR.Core.DTO.PushNotification
{
    /// <summary>
    /// A push message as the app shows it: title, body, the page it opens and when it came.
    /// </summary>
    public class PushNotificationPayload
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public string PageToOpen { get; set; }
        public DateTime DateTime { get; set; } = DateTime.Now;
    }
}
