/*
 * Static UI helpers shared across pages: a colour-fade animation, builders for field grids, info
 * and scan images and form frames, toast and push-notification popups, a license check and a URL
 * settings prompt. Before opening a popup, the toast and push paths each look for one of their
 * type already on the Rg.Plugins popup stack and add the new message to it if found. The push
 * handlers build a payload from the Title, Body and PageToOpen event data and pass it to
 * DisplayPushNotification. The response and payload handlers wait first; the data handler shows
 * its payload at once.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Mobile.Enums;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    public static class VisualHelper
    {
        /// <summary>
        /// Delay in milliseconds used by the notification response handler: 3000 means three
        /// seconds. It is public and mutable, so other code can change it.
        /// </summary>
        public static double pushWait = 3000;
        /// <summary>
        /// Starts as an empty array, so indexing it fails until a filled array is assigned.
        /// </summary>
        public static Color[] UrgencyLevel = { };

        /// <summary>
        ///     Changes the color of the element
        /// </summary>
        /// <returns>The to.</returns>
        /// <param name="self">Self.</param>
        /// <param name="fromColor">From color.</param>
        /// <param name="toColor">To color.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="length">Length.</param>
        /// <param name="easing">Easing.</param>
        public static Task<bool> ColorTo(VisualElement self, Color fromColor, Color toColor,
            Action<Color> callback, uint length = 250, Easing easing = null)
        {
            // Interpolates each channel linearly as t goes from 0 to 1. For example, a red of 1.0
            // fading to 0.2 at t=0.5 gives 1.0+0.5*(0.2-1.0)=0.6.
            Func<double, Color> transform = t =>
                Color.FromRgba(fromColor.R + t * (toColor.R - fromColor.R), fromColor.G + t * (toColor.G - fromColor.G),
                    fromColor.B + t * (toColor.B - fromColor.B), fromColor.A + t * (toColor.A - fromColor.A));
            return ColorAnimation(self, "ColorTo", transform, callback, length, easing);
        }

        private static Task<bool> ColorAnimation(VisualElement element, string name, Func<double, Color> transform,
            Action<Color> callback, uint length, Easing easing)
        {
            easing = easing ?? Easing.Linear;
            // The completion source turns Animate's finished callback into an awaitable task. Its
            // bool is the callback's second argument, which Xamarin.Forms sets to true when the
            // animation was cancelled.
            var taskCompletionSource = new TaskCompletionSource<bool>();

            // Frames are requested every 16 ms, about 60 per second, over length milliseconds.
            element.Animate(name, transform, callback, 16, length, easing, (v, c) => taskCompletionSource.SetResult(c));
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Two columns: a star-sized one that takes the remaining width and a fixed one 40 units
        /// wide.
        /// </summary>
        public static Grid GetFieldGrid()
        {
            return new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition(),
                    new ColumnDefinition {Width = 40}
                },
                BackgroundColor = Color.White
            };
        }

        public static Image GetInfoField()
        {
            return new Image
            {
                Source = "field_Info.png",
                HeightRequest = 30
            };
        }

        /// <summary>
        /// Needs a PrimaryColor entry in the application resources, otherwise the resource lookup
        /// throws. isVisible sets whether the scan button shows when it is created.
        /// </summary>
        public static Frame RenderScanFrame(bool isVisible)
        {
            var scanImage = new Image
            {
                Source = "button_ScanBarcode.png",
                HeightRequest = 40
            };
            return new Frame
            {
                Padding = new Thickness(15, 0, 15, 0),
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = (Color) Application.Current.Resources["PrimaryColor"],
                IsVisible = isVisible,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                CornerRadius = 0,
                Content = scanImage
            };
        }

        //Creates a toast
        public static async Task Toast(string message, bool debug)
        {
            await Toast(message, "syrinor_icon.png", debug);
        }

        //Creates a toast
        public static async Task Toast(string message, int length)
        {
            await Toast(message, "syrinor_icon.png", false, length);
        }

        //Creates a toast
        public static async Task Toast(string message, string icon = "syrinor_icon.png", bool debug = false,
            int length = 4)
        {
            // With debug set to true nothing is shown and the method returns at once, so every
            // DebuegView call is suppressed.
            if (debug != true)
            {
                // Turns <br> tags into line breaks for the popup text.
                message = message.Replace("<br>", "\r\n");
                Views.PopUps.Toast toastPage = null;

                // ToList copies the stack before the loop. If several Toast popups are open, the
                // last one found is used.
                foreach (var page in PopupNavigation.Instance.PopupStack.ToList())
                    if (page.GetType() == typeof(Views.PopUps.Toast))
                        toastPage = (Views.PopUps.Toast) page;

                // If no toast is open, a new one is created and pushed. Otherwise the message is
                // added to the open toast.
                if (toastPage == null)
                {
                    toastPage = new Views.PopUps.Toast(message, icon, length);
                    await App.PushPopup(toastPage);
                }
                else
                {
                    toastPage.AddToast(message, icon, length);
                }

                // Callers that await Toast resume only when the popup's own Task completes, not
                // merely when the message has been queued.
                await toastPage.Task.Task;
            }
        }

        public static void DebuegView(string message)
        {
            // Not awaited: with debug set to true the call returns without showing anything.
            Toast(message, "syrinor_icon.png", true);
        }

        /// <summary>
        ///     Check if the connected tenant are getting its monthly usage limit.
        /// </summary>
        public static async Task<bool> CheckLicenseValidation()
        {
            var payload = new PushNotificationPayload();
            payload.Title = ValueHelper.Translate(null, "Some licenses might need attention",
                "Some licenses might need attention");
            payload.Body = ValueHelper.Translate(null,
                "The workflow cap for this license has been reached, please contact your administrator",
                "The workflow cap for this license has been reached, please contact your administrator");

            // Starts true, so an unsuccessful about call or an exception still reports the license
            // as valid.
            var isValid = true;

            try
            {
                var aboutResult = await App.GetService<Services.Interfaces.IInformationService>()
                    .GetAboutViewModelAsync();

                if (aboutResult.IsSuccess)
                {
                    var aboutVM = aboutResult.Value;

                    // Any one of the three flags being false makes the result false. The else-if
                    // chain stops at the first false flag.
                    if (!aboutVM.LicenseStatusViewModel.IsUsersValid)
                    {
                        isValid = false;
                    }
                    else if (!aboutVM.LicenseStatusViewModel.IsTransactionsValid)
                    {
                        isValid = false;
                    }
                    else if (!aboutVM.LicenseStatusViewModel.IsTransactionsMonthValid)
                    {
                        isValid = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Internal Failure: " + ex.Message);
            }

            return isValid;
        }

        #region Page

        /// <summary>
        /// Loops every 500 ms for as long as reading MainPage throws, for example while it is still
        /// null. It then copies the page's height and width onto the view. The finally block also
        /// waits once after success, so the task ends 500 ms after the size is set.
        /// </summary>
        public static async Task SetPageSize(View view)
        {
            var gotMainPage = false;
            while (gotMainPage == false)
                try
                {
                    view.HeightRequest = Application.Current.MainPage.Height;
                    view.WidthRequest = Application.Current.MainPage.Width;
                    gotMainPage = true;
                }
                catch (Exception)
                {
                }
                finally
                {
                    await MainPageHelper.Wait(500);
                }
        }

        public static void SetBackButton(this ContentPage contentPage)
        {
            try
            {
                // A BindingContext that is not a BaseViewModel makes the cast throw, and the catch
                // only writes the message, so no button is added. A null BindingContext is
                // skipped.
                var baseVm = (ViewModels.BaseViewModel) contentPage.BindingContext;
                if (baseVm != null)
                {
                    var toolBtn = new ToolbarItem
                    {
                        Command = baseVm.BackButtonCommand
                    };

                    // iOS gets a text item labelled Back, and other platforms get the
                    // BackArrow.png icon.
                    if (Device.RuntimePlatform == "iOS")
                        toolBtn.Text = "Back";
                    else
                        toolBtn.IconImageSource = "BackArrow.png";

                    contentPage.ToolbarItems.Add(toolBtn);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        /// <summary>
        /// A missing Title, Body or PageToOpen key, or a null value, throws. The catch logs it and
        /// no popup appears.
        /// </summary>
        public static void HandlePushNotificationReceived(object source,
            FirebasePushNotificationDataEventArgs e)
        {
            try
            {
                DisplayPushNotification(new PushNotificationPayload
                {
                    Title = e.Data["Title"].ToString(),
                    Body = e.Data["Body"].ToString(),
                    PageToOpen = e.Data["PageToOpen"].ToString()
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Waits pushWait milliseconds before showing the notification, unlike the data handler
        /// above. async void means the try block is the only place its errors are handled.
        /// </summary>
        public static async void HandlePushNotificationReceived(object source,
            FirebasePushNotificationResponseEventArgs e)
        {
            try
            {
                await MainPageHelper.Wait(pushWait);

                DisplayPushNotification(new PushNotificationPayload
                {
                    Title = e.Data["Title"].ToString(),
                    Body = e.Data["Body"].ToString(),
                    PageToOpen = e.Data["PageToOpen"].ToString()
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Ignores payloads with an empty title or body. Otherwise it waits wait milliseconds (5000
        /// by default) and then shows the payload.
        /// </summary>
        public static async void HandlePushNotificationReceived(PushNotificationPayload payload, double wait = 5000)
        {
            if (!string.IsNullOrEmpty(payload.Title) && !string.IsNullOrEmpty(payload.Body))
            {
                await Controls.Helpers.Processor.Delay(wait);
                DisplayPushNotification(payload);
            }
        }

        private static async void DisplayPushNotification(PushNotificationPayload payload)
        {
            Views.PopUps.PushNotificationPopup pushPage = null;

            // The popup lookup runs on the calling thread, before the switch to the main thread
            // below.
            foreach (var page in PopupNavigation.Instance.PopupStack.ToList())
                if (page.GetType() == typeof(Views.PopUps.PushNotificationPopup))
                    pushPage = (Views.PopUps.PushNotificationPopup) page;

            // The push or append happens on the main thread. If an existing popup was found, the
            // payload is appended to it instead of opening a second one.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                if (pushPage != null)
                {
                    pushPage.AddPushNotification(payload);
                }
                else
                {
                    await App.PushPopup(new Views.PopUps.PushNotificationPopup(payload));
                }
            });

            // Clears the device's delivered notifications through the Firebase plugin, except when
            // StaticValues.IsHuawei is set.
            if (!StaticValues.IsHuawei)
                CrossFirebasePushNotification.Current.ClearAllNotifications();
        }

        #endregion

        #region UI

        /// <summary>
        /// Shows the URL settings popup and returns the bool the popup sets on its
        /// TaskCompletionSource. The task stays pending until the popup sets that value.
        /// </summary>
        public static async Task<bool> VerifyUrl()
        {
            var urlSettingsPopup = new Views.PopUps.UrlSettingsPopup
            {
                TaskCompletionSource = new TaskCompletionSource<bool>()
            };

            await App.PushPopup(urlSettingsPopup);

            return await urlSettingsPopup.TaskCompletionSource.Task;
        }

        /// <summary>
        /// A white frame with a PrimaryColor border, corner radius 5 and a 15-unit bottom margin.
        /// It is hidden unless isVisible is true.
        /// </summary>
        public static Frame FormFrame(bool isVisible = false)
        {
            return new Frame
            {
                Padding = new Thickness(5, 5, 5, 5),
                Margin = new Thickness(1, 1, 1, 15),
                BorderColor = (Color) Application.Current.Resources["PrimaryColor"],
                BackgroundColor = Color.White,
                CornerRadius = 5,
                IsVisible = isVisible
            };
        }

        #endregion
    }
}
