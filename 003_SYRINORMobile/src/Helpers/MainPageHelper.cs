/*
 * Helpers around the app's main page: waiting until Application.Current.MainPage is a MainPage,
 * pausing with a timer-based delay, and applying a user's theme colors and regional settings.
 * GetMainPage polls by calling Wait between checks. SetAppStyle writes theme colors to Preferences
 * and stores the number and date formats in StaticValues. It then always broadcasts a reload
 * message through MessagingCenter, even when applying the settings failed.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    public static class MainPageHelper
    {
        /// <summary>
        /// Get the main page current instance
        /// </summary>
        /// <param name="waitTime"></param>
        /// <param name="scriptAndFunction"></param>
        /// <returns></returns>
        public static async Task<MainPage> GetMainPage(int waitTime, string scriptAndFunction)
        {
            MainPage mainPage = null;
            while (mainPage == null)
            {
                // The check uses exact type equality, so a subclass of MainPage does not match.
                // There is no retry limit, so the loop keeps polling until the page appears.
                if(Application.Current.MainPage.GetType() == typeof(MainPage))
                {
                    mainPage = (MainPage)Application.Current.MainPage;
                }
                else
                {
                    await Wait(waitTime);
                    Console.WriteLine("Waiting for MainPage:\r\n" + scriptAndFunction);
                }
            }

            return mainPage;
        }

        /// <summary>
        /// Wait a milliseconds time
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <returns></returns>
        public static async Task<bool> Wait(double milliseconds)
        {
            var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();

            try
            {
                // Returning false stops the timer after its first tick. The callback completes the
                // task awaited below.
                Xamarin.Forms.Device.StartTimer(TimeSpan.FromMilliseconds(milliseconds), () =>
                {
                    tcs.SetResult(true);
                    return false;
                });
                return await tcs.Task;
            }
            catch (Exception e)
            {
                // If the timer cannot be started, Task.Delay is used instead. Fractional
                // milliseconds are dropped by the int cast, so 250.9 waits 250 ms.
                await System.Threading.Tasks.Task.Delay((int)milliseconds);
                return true;
            }
        }

        /// <summary>
        /// Setup up the saved style from the database and switch page from maintenance
        /// </summary>
        /// <param name="user"></param>
        public static void SetAppStyle(User user, string returnPage)
        {
            try
            {
                if (!string.IsNullOrEmpty(user.UserPersonal.ThemeColors))
                {

                    // Color keys and the dash-split values are paired by position, so "a-b-c-d-e"
                    // stores "a" as BaseColor. Fewer than five parts throws on the index, which
                    // skips everything after it, including the regional settings.
                    string[] myArray = { "BaseColor", "PrimaryColor", "SecondaryColor", "DisabledColor", "SideBarColor" };
                    string[] myList = user.UserPersonal.ThemeColors.Split('-');
                    for (int i = 0; i < myArray.Length; i++)
                    {
                        Preferences.Set(myArray[i], myList[i]);
                    }
                    // SetupAppSkin runs only after all five preferences are written, so it sees
                    // the full set.
                    App.SetupAppSkin();
                }
                // DecimalFormat must parse as an integer. Otherwise the exception is logged and
                // the date format is not updated.
                StaticValues.DecimalCount = int.Parse(user.Tenant.TenantRegionalSetting.DecimalFormat);
                StaticValues.DateFormat = user.Tenant.TenantRegionalSetting.DateFormat.DateFormat;
            }
            catch (Exception e)
            {
                App.Log(MethodBase.GetCurrentMethod(), e.Message ?? "", true);
            }
            // The message is sent outside the try, so the reload happens whether or not the style
            // was applied. returnPage travels as the message argument.
            MessagingCenter.Send<object, string>("string", StaticValues.ReloadApp, returnPage);
        }
    }
}
