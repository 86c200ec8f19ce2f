/*
 * Sets up Firebase push notifications once per process, before any activity starts. From API 26 it
 * also sets a default channel and makes notification taps open SplashActivity. Initialisation
 * errors are logged so that startup continues.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Plugin.FirebasePushNotification;
using SYRINOR.Mobile.Droid.Services;

namespace SYRINOR.Mobile.Droid
{
    [Application]
    public class MainApplication : Application
    {
        /// <summary>
        /// Xamarin.Android needs this handle constructor to create the Application from native
        /// code.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            try
            {
                if ((int)Build.VERSION.SdkInt >= 26)
                {
                    FirebasePushNotificationManager.DefaultNotificationChannelId = "DefaultChannel";
                    FirebasePushNotificationManager.DefaultNotificationChannelName = "General";
                    FirebasePushNotificationManager.NotificationActivityType = typeof(SplashActivity);
                    // SingleTop with ClearTop reuses a SplashActivity already in the task and
                    // closes the activities above it, instead of stacking a new copy.
                    FirebasePushNotificationManager.NotificationActivityFlags = ActivityFlags.SingleTop | ActivityFlags.ClearTop;
                }

                bool debug = false;
                // These flags let the library show notifications itself, even while the app is in
                // the foreground.
                FirebasePushNotificationManager.Initialize(this, debug, autoNotificationHandling: true, showNotificationsWhenInFg: true);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }

        }
    }
}
