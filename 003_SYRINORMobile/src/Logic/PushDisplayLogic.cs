using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Logic
{
    /// <summary>
    /// Contains helper methods for display push notifications
    /// </summary>
    public class PushDisplayLogic
    {
        /// <summary>
        /// Checks the <see cref="PushNotificationPayload"/> object with the <paramref name="payload"/> object.
        /// </summary>
        /// <param name="current">The <see cref="PushNotificationPayload"/> for existing push.</param>
        /// <param name="payload">The <see cref="PushNotificationPayload"/> for the incoming push.</param>
        public bool CheckExisting(PushNotificationPayload current, PushNotificationPayload payload)
        {
            // A null argument throws inside the try; it is logged and counted as no match.
            try
            {
                // Two pushes count as the same when both title and body are equal; the timestamp
                // is ignored here.
                if (current.Title == payload.Title && current.Body == payload.Body)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                var method = MethodBase.GetCurrentMethod();
                App.Log(method, e.Message ?? "", true);
            }
            return false;
        }

        /// <summary>
        /// Checks the <see cref="PushNotificationPayload"/> object with the <paramref name="payload"/> object.
        /// </summary>
        /// <param name="current">The <see cref="PushNotificationPayload"/> for existing push.</param>
        /// <param name="payload">The <see cref="PushNotificationPayload"/> for the incoming push.</param>
        public bool IsIdentical(PushNotificationPayload current, PushNotificationPayload payload)
        {
            try
            {
                // Only the timestamps are compared, so different content with equal DateTime still
                // returns true.
                if (current.DateTime == payload.DateTime)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                var method = MethodBase.GetCurrentMethod();
                App.Log(method, e.Message ?? "", true);
            }
            return false;
        }
    }
}
