/*
 * Drives startup and sign-in from the login screen. Init validates the app version, makes sure the
 * privacy policy is accepted and requests device permissions. It then either completes a pending
 * logout or, when a user is cached, opens tenant selection or the landing page; it returns true
 * only in that last case. LoginAsync repeats the policy check, verifies the server URL, calls the
 * identity login and shows a toast for failures. The StaticValues flags it reads are shared with
 * MainLogic's logout path, which sets Logout and PrivacyPolicy.
 */
using SYRINOR.Mobile;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.ViewModels;
using Controls.Interfaces;
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.PopUps;
using Plugin.FirebasePushNotification;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Logic
{
    public class LoginLogic : LogicBase
    {
        /// <summary>
        /// This is true while LoginAsync runs and is reset when that method returns normally.
        /// </summary>
        public bool IsLoggingIn { get; set; }
        public bool EnablingDeveloperMode { get; set; }
        public int TapCount { get; set; }

        public async Task<bool> Init()
        {
            try
            {
                await ReviewService.ValidateVersion();
                if (!StaticValues.PrivacyPolicy)
                {
                    // The policy prompt is skipped whenever the PrivacyPolicy flag is already
                    // true.
                    StaticValues.PrivacyPolicy = await new PolicyLogic().PushPolicyAsync();
                }
                if (StaticValues.PrivacyPolicy)
                {
                    // The permissions are requested one after another, each awaited, so their
                    // prompts appear in sequence. Their results are not checked here.
                    await PermissionService.GetLocationPermissions();
                    await PermissionService.GetStoragePermissions();
                    await PermissionService.GetCameraPermissions();
                    await PermissionService.GetMicrophonePermissions();
                    await PermissionService.GetLocationAlwaysPermissions();
                    await PermissionService.GetBatteryOptimizationPermissions("com.valvorio.fourflow");

                    try
                    {
                        // After a logout from the menu, the next Init clears the flag and signs
                        // out of the identity service instead of restoring the session, then
                        // returns false.
                        if (SYRINOR.Mobile.Helpers.StaticValues.Logout)
                        {
                            SYRINOR.Mobile.Helpers.StaticValues.Logout = false;
                            await AccountService.IdentityLogoutAsync();
                        }
                        else
                        {
                            // In review mode the cache is not reloaded from storage, so the
                            // in-memory CacheData is used as it is.
                            if (!SYRINOR.Mobile.Helpers.StaticValues.InReview)
                            {
                                await CacheService.GetCacheDataAsync();
                            }
                            // A positive UserPersonalId counts as a cached signed-in user. A
                            // missing User throws here, the exception is logged below, and the
                            // method returns false.
                            if (CacheService.CacheData.User.UserPersonal.UserPersonalId > 0)
                            {
                                // For example, two tenants outside review mode open the
                                // ChangeTenant popup, while one tenant loads the chart data and
                                // builds MainPage on "LandingPage".
                                if (CacheService.CacheData.Tenants.Count > 1 && !SYRINOR.Mobile.Helpers.StaticValues.InReview)
                                {
                                    await App.PushPopup(new ChangeTenant(CacheService.CacheData.User));
                                }
                                else
                                {
                                    await QueryService.GetChartData();
                                    Application.Current.MainPage = new MainPage("LandingPage");
                                }
                                // True reports a restored session, whether the tenant popup opened
                                // or the landing page was shown.
                                return true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "");
                    }
                }
                else
                {
                    VisualHelper.Toast("Please accept the terms and conditions continuing.", "syrinor_icon.png", false);
                }
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "");
            }
            // False is returned on the logout path, when no user is cached, when the policy is
            // refused, or after any caught exception.
            return false;
        }

        public async Task LoginAsync()
        {
            IsLoggingIn = true;

            if (!StaticValues.PrivacyPolicy)
            {
                StaticValues.PrivacyPolicy = await new PolicyLogic().PushPolicyAsync();
            }
            if (StaticValues.PrivacyPolicy)
            {
                if (!StaticValues.VerifiedUrl)
                {
                    await VisualHelper.VerifyUrl();
                }
                // If the URL is still unverified after the check, no login is attempted and no
                // message is shown.
                if (StaticValues.VerifiedUrl)
                {
                    var response = await AccountService.IdentityLoginAsync();
                    if (response.IsSuccess)
                    {
                        MainPageHelper.SetAppStyle(CacheService.CacheData.User, "LoginPage");
                    }
                    else
                    {
                        // The error is matched against the translated no-internet text by exact
                        // string equality.
                        if (response.Error == ValueHelper.Translate("toast", "noInternet", AppResources.toast_NoInternet))
                        {
                            VisualHelper.Toast(response.Error ?? "", "nointernet.png", false);
                        }
                        else if (response.Error != StaticValues.OnResume)
                        {
                            VisualHelper.Toast(response.Error ?? "", "warning.png", false);
                            // This is a substring check: an error containing "error 1" keeps the
                            // identity session, and any other error signs out.
                            if (!(response.Error ?? "").Contains("error 1"))
                            {
                                await AccountService.IdentityLogoutAsync();
                            }
                        }
                        IsLoggingIn = false;
                    }
                }
            }
            else
            {
                VisualHelper.Toast("Please accept the terms and conditions before logging in.", "syrinor_icon.png", false);
            }
            IsLoggingIn = false;
        }
    }
}
