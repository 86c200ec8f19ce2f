/*
 * Shows a popup that either presents a single warning with buttons or lists push notifications in
 * a stack layout. With a non-empty warning, the constructor shows the warning image, fills the
 * frame from the payload and keeps the warning text; the button handler then closes the popup,
 * first saving the warning as a preference unless Dismiss was pressed. Without a warning, the
 * frame is hidden and the payload goes through AddPushNotification, which is public so further
 * payloads can be added.
 */
using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Mobile.Views.Custom;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushNotificationPopup : PopupPage
    {
        public PushNotificationPopup(PushNotificationPayload payload = null, String warning = null)
        {

            InitializeComponent();

            if (!String.IsNullOrEmpty(warning))
            {
                WarningImage.IsVisible = true;
                Grid.ColumnDefinitions[0].Width = 30;
                // When a warning is given, the payload must not be null, because its Title is read
                // here and below.
                payload.Title = "       " + payload.Title;
                ButtonGrid.IsVisible = true;
                this.WarningString = warning;
            }


            if (!String.IsNullOrEmpty(warning))
            {
                this.PushNotificationPayload = payload;
                this.title.Text = payload.Title;
                this.body.Text = payload.Body;
                this.Frame.IsVisible = true;
                return;
            }

            this.Frame.IsVisible = false;

            this.AddPushNotification(payload);

        }

        private PushNotificationPayload PushNotificationPayload { get; set; }

        private String WarningString { get; set; }

        private void HandleButtonClick(Object sender, EventArgs e)
        {
            if (((Button)sender).Text == "Dismiss")
            {
                App.PopPopup(typeof(PushNotificationPopup));
                return;
            }

            // The warning text itself is the preference key, so any button other than Dismiss
            // records that warning as true.
            Preferences.Set(WarningString, true);
            App.PopPopup(typeof(PushNotificationPopup));
        }


        //Checks if the item being added already exists or is a duplication
        public void AddPushNotification(PushNotificationPayload payload)
        {
            try
            {
                bool addNotification = true;
                // Only the first PushDisplay that matches decides the outcome, since both branches
                // break out of the loop.
                foreach (View view in StackLayout.Children)
                {
                    if (view.GetType() == typeof(PushDisplay))
                    {
                        PushDisplay display = (PushDisplay)view;

                        if (display.IsDuplication(payload))
                        {
                            // Breaking right after this removal matters, because changing Children
                            // while the foreach is still running would throw.
                            StackLayout.Children.Remove(view);
                            addNotification = true;
                            break;
                        }

                        if (display.Exists(payload))
                        {
                            addNotification = false;
                            break;
                        }
                    }
                }

                if (addNotification)
                {
                    // A duplicate is replaced by appending the new display, so it moves to the end
                    // of the list.
                    var push = new PushDisplay(payload);
                    StackLayout.Children.Add(push);
                }

            }
            catch (Exception ex)
            {
                // Failures are only logged, not rethrown, so a bad payload leaves the list as it
                // was.
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
            }
        }

        public StackLayout GetParentLayout()
        {
            return this.StackLayout;
        }



    }

}
