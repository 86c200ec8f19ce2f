/*
 * Backs one on-screen push notification by holding its payload, mirroring the payload's title and
 * body into bindable properties and keeping a repeat count. Exists and IsDuplication compare an
 * incoming payload with the held one through PushDisplayLogic. When Exists finds a match, it
 * raises Count, shows the counter and replays a bounce animation on NotificationFrame, so that
 * frame must be assigned first. The remove command passes the held payload to App for removal.
 */
using System;
using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Mobile.Logic;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels.CusomViewsViewModels
{
    public class PushDisplayViewModel : BaseViewModel
    {
        public PushDisplayViewModel()
        { 
            RemoveNotificationCommand = new Command(RemoveNotification);
            PushDisplayLogic = new PushDisplayLogic(); 
            // Count starts at 1 because the notification on screen is itself the first occurrence;
            // each match found by Exists adds one, e.g. two repeats give 3.
            Count = 1;

        }
    
        private string title { get; set; }
        public string Title
        {
            get => title;
            set
            {
                title = value; 
                Changed(nameof(Title));
            }
        }
        private string body { get; set; }
        public string Body
        {
            get => body;
            set
            {
                body = value;
                Changed(nameof(Body));
            }
        }
        private int count { get; set; }
        public int Count
        {
            get => count;
            set
            {
                count = value;
                Changed(nameof(Count));
            }
        }
        private bool countVisible { get; set; }
        public bool CountVisible
        {
            get => countVisible;
            set
            {
                countVisible = value;
                Changed(nameof(CountVisible));
            }
        }
        public int ChildCount { get; set; }
        private PushNotificationPayload payload { get; set; }
        public PushNotificationPayload Payload 
        {
            get => payload;
            set 
            {
                payload = value;
                // Title and Body are copied through their own setters so bound views get change
                // notifications; the Payload setter itself raises none.
                Title = value.Title;
                Body  = value.Body;

            }
        }
        public Frame NotificationFrame { get; set; }

        #region PushDisplayLogic
        private PushDisplayLogic PushDisplayLogic { get; set; }
        #endregion

        #region Commands
        public Command RemoveNotificationCommand { get; }
        #endregion

        #region Functions
        public bool Exists(PushNotificationPayload payload)
        {
            try
            {
                var doesExist = PushDisplayLogic.CheckExisting(Payload, payload);

                if (doesExist)
                {
                    CountVisible = true;
                    Count++;
                    // Scale is reset to 0 first so that ScaleTo(1) over 500 ms with BounceOut
                    // replays the pop-in on every repeat.
                    this.NotificationFrame.Scale = 0;
                    this.NotificationFrame.ScaleTo(1, 500, Easing.BounceOut);
                }
                return doesExist;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the current method and fall through to the false
                // return below.
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
            }
            return false;
        }

        /// <summary>
        /// Unlike Exists, this only asks whether the two payloads are identical and changes no
        /// count, flag or animation.
        /// </summary>
        public bool IsDuplication(PushNotificationPayload payload)
        {
            return PushDisplayLogic.IsIdentical(Payload, payload);
        }
        #endregion

        #region Command Calls
        void RemoveNotification()
        {
            App.RemovePushNotification(Payload);
        }
        #endregion
    }
}
