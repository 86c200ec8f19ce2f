// Stand-in for 005's MainActivity (SYRINOR/Mobile/Droid/MainActivity.cs), which needs Android: OnCreate's
// registrations and the start of App with the launch payload, the "DeviceOrientation" subscription, and
// OnBackPressed's rules for the hardware back button.
using System;
using System.Collections.Generic;
using Controls.Interfaces;
using Controls.Views.Popups.PopupContents;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Services;
using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Droid.Services;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.PopUps;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Host
{
    public sealed partial class HostApp
    {
        /// <summary>The screen's orientation as the app last asked for it ("DeviceOrientation").</summary>
        public string Orientation { get; private set; } = "portrait";

        /// <summary>
        /// Starts App as the phone does: dataDirectory is the app's data folder; serverUrl, if given, is
        /// stored as the URL settings popup stores the API and sign-in addresses; payloadJson is the
        /// launch intent's "payload" extra (a push notification that started the app).
        /// </summary>
        public static HostApp Start(string dataDirectory, string serverUrl = null, string payloadJson = null) =>
            Launch(dataDirectory, host =>
            {
                ChromeCustomTabsBrowser.Reset();
                if (!string.IsNullOrEmpty(serverUrl))
                {
                    var url = serverUrl.TrimEnd('/');
                    Preferences.Set("ApiUri", url);
                    Preferences.Set("IdentityUri", url);
                    StaticValues.VerifiedUrl = true;
                }
                return host.OnCreate(payloadJson);
            });

        Application OnCreate(string payloadJson)
        {
            DependencyService.Register<ChromeCustomTabsBrowser>();
            DependencyService.Register<Droid.Connectivity>();
            DependencyService.Register<Droid.BatteryOptimization>();
            DependencyService.Register<Droid.CompressionService>();
            DependencyService.Register<Droid.DeviceInfoService>();
            ChromeCustomTabsBrowser.Opened = url => Print("[browser] " + url);
            MessagingCenter.Subscribe<object, DeviceOrientation>(this, "DeviceOrientation", ForceScreenOrientation);
            RegisterMobileTrackingService();
            return new App(GetPayLoad(payloadJson));
        }

        /// <summary>MainActivity.RegisterMobileTrackingService: with location allowed all the time, the tracking service starts once the app sends its schedule.</summary>
        async void RegisterMobileTrackingService()
        {
            if (await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.LocationAlways>() != PermissionStatus.Granted)
                return;
            MessagingCenter.Subscribe<object, string>(this, StaticValues.LocationTrackingTimeSpan, (sender, schedule) =>
            {
                if (DeviceInfo.Manufacturer.ToString().ToLower() != StaticValues.Huawei)
                    TrackUserLocationService.Start(schedule);
            });
        }

        static PushNotificationPayload GetPayLoad(string payloadJson)
        {
            PushNotificationPayload payload = null;
            try
            {
                if (payloadJson != null)
                    payload = JsonConvert.DeserializeObject<PushNotificationPayload>(payloadJson);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
            // A payload missing a title or body counts as no notification.
            if (payload != null && !string.IsNullOrEmpty(payload.Title) && !string.IsNullOrEmpty(payload.Body))
                return payload;
            return null;
        }

        /// <summary>The app's Horizontal is the activity's landscape; any other value gives portrait.</summary>
        void ForceScreenOrientation(object sender, DeviceOrientation orientation)
        {
            Orientation = orientation == DeviceOrientation.Horizontal ? "landscape" : "portrait";
            Report("Orientation", Orientation);
        }

        /// <summary>MainActivity.OnBackPressed: the top popup decides, else MainPage goes back to the landing page.</summary>
        string OnBackPressed()
        {
            var stack = PopupNavigation.Instance.PopupStack;
            BackPressed();
            return stack.Count == 0 ? "back (page)" : "back (popup " + stack[stack.Count - 1].GetType().Name + ")";
        }

        async void BackPressed()
        {
            try
            {
                // With an empty popup stack the index is -1 and throws, so the catch below handles
                // back navigation on pages.
                var stack = PopupNavigation.Instance.PopupStack;
                var type = stack[stack.Count - 1].GetType().Name;
                switch (type)
                {
                    case "HorizontalGridPopup":
                        break;
                    case "NewTransactionFormPopup":
                        {
                            PromptOption[] options = { new PromptOption("Yes", "icon_Yes.png", Color.Green), new PromptOption("No", "icon_No.png", Color.Red) };
                            var choice = await DependencyService.Get<IPopups>().GetPromptResultAsync(options, "You are about to exit. You will loose all unsaved information.\r\nWould you like to proceed?", Colors.PrimaryColor);
                            if (choice == "Yes")
                                _ = PopupNavigation.Instance.PopAsync();
                        }
                        break;
                    case "ChangeTenant":
                        {
                            PromptOption[] options = { new PromptOption("Ok", "warning.png", Color.White) };
                            await DependencyService.Get<IPopups>().GetPromptResultAsync(options, "Please choose a tenant to log into", Colors.PrimaryColor);
                            break;
                        }
                    case "PrivacyPolicy":
                        try
                        {
                            ((PrivacyPolicy)stack[stack.Count - 1])?.Cancel();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message ?? "");
                        }
                        break;
                    default:
                        _ = PopupNavigation.Instance.PopAsync();
                        break;
                }
            }
            catch
            {
                try
                {
                    ((MainPage)Application.Current.MainPage)?.Back();
                }
                catch
                {
                }
            }
        }

        /// <summary>A push notification with this data arrives (the Firebase plug-in raises it).</summary>
        public string Push(string json)
        {
            var data = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
            return Act(() =>
            {
                CrossFirebasePushNotification.Current.RaiseNotificationReceived(data);
                return "notification received";
            });
        }
    }
}
