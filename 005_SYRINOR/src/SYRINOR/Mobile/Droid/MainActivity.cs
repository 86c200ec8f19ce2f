/*
 * Hosts the Xamarin.Forms app on Android. OnCreate initialises the popup, Essentials, image,
 * Material and maps libraries, then loads App with any push-notification payload read from the
 * launching intent. Because the activity is single-task, later notification taps arrive through
 * OnNewIntent, which reloads App only when the new intent carries a complete payload. The back
 * button goes first to the topmost popup, and to the main page when no popup lookup succeeds. A
 * messaging subscription lets shared code switch screen orientation. RegisterMobileTrackingService
 * stops the location tracking service if it is running, and otherwise arms a message that starts
 * it.
 */
using System;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Google.Android.Material.BottomNavigation;
using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Mobile.Droid.Services;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.PopUps;
using Controls.Helpers;
using Controls.Interfaces;
using Controls.Views.Popups.PopupContents;
using FFImageLoading.Forms.Platform;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Permissions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Material.Android;
using Xamarin.Essentials;
using Controls.Views.Popups;

namespace SYRINOR.Mobile.Droid
{
    [Activity(Label = "SYRINOR.Mobile", Icon = "@mipmap/icon", Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        internal static readonly string ChannelId = "my_notification_channel";
        internal static readonly int NotificationId = 100;
        public static Activity CurrentActivity;


        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // Registered ahead of LoadApplication, so App can resolve this browser implementation
            // from its constructor onwards.
            DependencyService.Register<ChromeCustomTabsBrowser>();
            // The tab and toolbar layouts must be assigned before base.OnCreate, which inflates
            // them.
            TabLayoutResource = Resource.Layout.interchangetabs;
            ToolbarResource = Resource.Layout.toolbar;

            base.OnCreate(savedInstanceState);

           
            // All library initialisation is finished before LoadApplication, which constructs App
            // and its first page.
            Rg.Plugins.Popup.Popup.Init(this);

            global::Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, savedInstanceState);
            CachedImageRenderer.Init(true);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            FormsMaterial.Init(this, savedInstanceState);
            Xamarin.FormsGoogleMaps.Init(this, savedInstanceState);

            // Shared code can send a DeviceOrientation under this key to switch between landscape
            // and portrait, overriding the portrait default set in the Activity attribute.
            MessagingCenter.Subscribe<object, DeviceOrientation>(this, StaticValues.DeviceOrientation, ForceScreenOrienTation);

            // GetPayLoadFromIntent yields null unless the launching intent holds a payload with
            // both a title and a body.
            LoadApplication(new App(GetPayLoadFromIntent()));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
            [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Each permission library tracks its own pending requests, so the result is forwarded
            // to both before reaching the base handler.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }


        public override async void OnBackPressed()
        {

            try
            {
                // With an empty popup stack the index Count - 1 is -1, so the lookup throws and
                // the outer catch passes the back press to the main page.
                var stack = PopupNavigation.Instance.PopupStack;
                var type = stack[(stack.Count - 1)].GetType().Name;
                // Popups are matched by runtime class name, so a renamed popup class falls through
                // to the default pop.
                switch (type)
                {
                    case "HorizontalGridPopup":
                        // Back presses are ignored while this popup is on top.
                        break;
                    case "NewTransactionFormPopup":
                        {
                            PromptOption[] options = { new PromptOption("Yes", "icon_Yes.png", Color.Green), new PromptOption("No", "icon_No.png", Color.Red) };
                            var choice = await DependencyService.Get<IPopups>().GetPromptResultAsync(options, "You are about to exit. You will loose all unsaved information.\r\nWould you like to proceed?", Colors.PrimaryColor);
                            // The popup closes only when the user picks "Yes"; any other answer
                            // leaves the form open.
                            if (choice == "Yes")
                            {
                                _ = PopupNavigation.Instance.PopAsync();
                            }
                        }
                        break;
                    case "ChangeTenant":
                        {
                            PromptOption[] options = { new PromptOption("Ok", "warning.png", Color.White) };
                            // The prompt only explains what is required; the popup stays open
                            // whatever is chosen.
                            var choice = await DependencyService.Get<IPopups>().GetPromptResultAsync(options, "Please choose a tenant to log into", Colors.PrimaryColor);
                            break;
                        }
                    case "PrivacyPolicy":
                        {
                            try
                            {
                                var privacyPolicy = (PrivacyPolicy)stack[(stack.Count - 1)];
                                // Instead of being popped, this popup handles the back press
                                // through its own Cancel; a failed cast or Cancel error is logged,
                                // not rethrown.
                                privacyPolicy?.Cancel();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message ?? "");
                            }

                            break;
                        }
                    default:
                        // Any other popup is popped without awaiting the pop.
                        _ = PopupNavigation.Instance.PopAsync();
                        break;
                }
            }
            catch
            {
                try
                {
                    // If MainPage is not a MainPage, the cast throws and the empty catch drops the
                    // back press.
                    var currentPage = (MainPage)Xamarin.Forms.Application.Current.MainPage;
                    currentPage?.Back();
                }
                catch
                {
                }
            }

        }


        public async void RegisterMobileTrackingService()
        {
            // Nothing happens unless always-on location permission is granted.
            var locationPermissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
            if (locationPermissionStatus == PermissionStatus.Granted)
            {
                try
                {
                    // Int32.MaxValue as the limit asks for every running service.
                    var runningServiceInfo = ((ActivityManager)GetSystemService(ActivityService)).GetRunningServices(Int32.MaxValue);
                    var services = runningServiceInfo.Select(service => service.Service.ClassName).ToList();

                    // Class names are matched by substring, so the tracking service is found even
                    // under its fully qualified name.
                    var isServiceFound = services.Find(x => x.Contains("TrackUserLocationService"));
                    if (!string.IsNullOrEmpty(isServiceFound))
                    {
                        int? index = services.IndexOf(isServiceFound);
                        if (index != null)
                        {
                            var service1 = runningServiceInfo[(int)index];

                            var newIntent = new Intent(this, typeof(TrackUserLocationService));
                            // A running tracking service is stopped, so a call made while tracking
                            // runs turns it off.
                            StopService(newIntent);
                        }
                    }
                    else if (!services.Any(x => x.Contains("TrackUserLocationService")))
                    {
                        // With no tracking service running, the start waits for shared code to
                        // send this message; the handler ignores the message's value.
                        MessagingCenter.Subscribe<object, string>(this, StaticValues.LocationTrackingTimeSpan, (sender, arg) =>
                        {
                            // Devices whose lowercased manufacturer equals StaticValues.Huawei
                            // never start the service from here.
                            if (DeviceInfo.Manufacturer.ToString().ToLower() != StaticValues.Huawei)
                            {
                                // From API level 26 a service that keeps running in the background
                                // has to be started as a foreground service.
                                if ((int)Build.VERSION.SdkInt >= 26)
                                {
                                    Intent intent = new Intent(this, typeof(TrackUserLocationService));
                                    StartForegroundService(intent);
                                }
                                else
                                {
                                    Intent intent = new Intent(this, typeof(TrackUserLocationService));
                                    StartService(intent);
                                }
                            }
                        });
                    }


                }
                catch (Exception e)
                {
                    // Errors from the service query, stop or subscription are logged and
                    // swallowed.
                    Console.WriteLine(e.Message ?? "");
                }

            }
        }

        private PushNotificationPayload GetPayLoadFromIntent()
        {
            PushNotificationPayload payload = null;
            try
            {
                // A missing extra or malformed JSON either throws, which is logged, or leaves
                // payload null; both cases end with a null result.
                if (Intent.Extras != null)
                    payload = JsonConvert.DeserializeObject<PushNotificationPayload>(Intent.Extras.GetString("payload"));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }


            // Example: a payload with Title "Alert" and an empty Body is discarded, so App starts
            // without a notification.
            if (payload != null && !string.IsNullOrEmpty(payload.Title) && !string.IsNullOrEmpty(payload.Body))
                return payload;

            return null;
        }


        private void ForceScreenOrienTation(object arg1, DeviceOrientation arg2)
        {
            // Any value other than Landscape falls back to portrait.
            if (arg2 == DeviceOrientation.Landscape)
            {
                this.RequestedOrientation = ScreenOrientation.Landscape;
            }
            else
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Intent is replaced because GetPayLoadFromIntent reads the activity's Intent
            // property, not this argument.
            Intent = intent;
            var payload = GetPayLoadFromIntent();
            // A new App is loaded only for a complete payload; an incomplete one leaves the
            // running app untouched.
            if (payload != null)
                LoadApplication(new App(payload));
        }

        protected override void OnResume()
        {

            System.Console.WriteLine(Intent.Extras);
            base.OnResume();
            GetPayLoadFromIntent();
        }

    }
}
