/*
 * Sets up the whole application: it builds the dependency container, applies the app's colors,
 * wires messaging and popup events, and starts on the login page. The constructor runs in a fixed
 * order. XAML resources load first, then the cache and thread culture are set, query handlers and
 * services are registered in a static provider that the rest of the class reads through
 * GetService, colors are written into the loaded resources, and subscriptions are made before the
 * first page appears. Push notifications arrive through Firebase events or the constructor payload
 * and are handed to VisualHelper; RemovePushNotification later takes displayed ones off their
 * popup. The two static Log overloads feed an error list held by the cache service.
 */
using SYRINOR.APIClient;
using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Decorators;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using SYRINOR.Mobile.ViewModels.CusomViewsViewModels;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.Custom;
using SYRINOR.Mobile.Views.PopUps;
using Microsoft.Extensions.DependencyInjection;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

// XamlC compiles every page of this assembly, also those that carry no XamlCompilation attribute.
[assembly: Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]

namespace SYRINOR.Mobile
{
    public partial class App : Application
    {
        /// <summary>
        /// Static, so every App instance and every static helper here share one container. It stays
        /// null until SetupServices runs, and a later App construction replaces it.
        /// </summary>
        protected static IServiceProvider ServiceProvider { get; set; }


        /// <summary>
        /// A non-null payload means the app was started from a notification; it is handled only
        /// after services, skin and the login page are in place.
        /// </summary>
        public App(PushNotificationPayload payload = null)
        {
            // Must run before SetupAppSkin, which writes into the resource dictionary and styles
            // that this call loads from XAML.
            InitializeComponent();

            // Sets the application name Akavache uses for its cache storage, before any service
            // that might read the cache is built.
            Akavache.Registrations.Start("flow");

            //Ensure proper decimal seperator when switching between languages for the numeric value entry
            var cultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            // The culture is cloned because the current one can be read-only; only the decimal
            // separator changes. A German culture, for example, keeps its other settings, but
            // "1.5" now parses as 1.5 instead of failing or being read as 15.
            cultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            // This assigns the culture to the calling thread only, which is the UI thread during
            // construction.
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // Must come before the subscriptions below, because GetAdditionalUserData resolves
            // services through the provider built here.
            SetupServices();
            SetupAppSkin();

            // Other code can swap the root page by sending StaticValues.ReloadApp with either
            // "LoginPage" or an argument for MainPage.
            MessagingCenter.Subscribe<object, string>(this, StaticValues.ReloadApp, ReloadApp);

            MessagingCenter.Subscribe<object, User>(this, "userdata", GetAdditionalUserData);
            // Every popup push, from anywhere in the app, passes through Instance_Pushed.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.Pushed += Instance_Pushed;
            MainPage = new LoginPage();
            // The handlers are attached inside a main-thread callback, so they are in place only
            // after the constructor has returned and that callback has run.
            SetupPushNotificationActions();

            if (payload != null)
            {
                VisualHelper.HandlePushNotificationReceived(payload, 5000);

            }


        }

        /// <summary>
        /// The handlers are attached only when StaticValues.IsHuawei is false. Any exception thrown
        /// while attaching them is caught and dropped, and the app starts anyway.
        /// </summary>
        private async void SetupPushNotificationActions()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (!StaticValues.IsHuawei)
                    {
                        CrossFirebasePushNotification.Current.OnTokenRefresh += async (s, e) =>
                        {
                            // A refreshed token replaces StaticValues.DevicePushToken and is also
                            // printed to the console and shown in a toast.
                            StaticValues.DevicePushToken = e.Token;
                            System.Console.WriteLine($"Token: {e.Token}");
                            await VisualHelper.Toast($"Push Token: {StaticValues.DevicePushToken}");
                        };

                        // Received and opened notifications both go to the same VisualHelper
                        // handler, so they are treated alike.
                        CrossFirebasePushNotification.Current.OnNotificationReceived += VisualHelper.HandlePushNotificationReceived;
                        CrossFirebasePushNotification.Current.OnNotificationOpened += VisualHelper.HandlePushNotificationReceived;
                        CrossFirebasePushNotification.Current.OnNotificationAction += Current_OnNotificationAction;

                        // Clears notifications already in the tray once the handlers are attached.
                        CrossFirebasePushNotification.Current.ClearAllNotifications();
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Rebuilds a payload from the action's data with the fixed title "NotiAction". The data
        /// must hold both "Body" and "PageToOpen", because a missing key makes the dictionary
        /// indexer throw and a null value makes ToString throw.
        /// </summary>
        private void Current_OnNotificationAction(object source, FirebasePushNotificationResponseEventArgs e)
        {
            VisualHelper.HandlePushNotificationReceived(new PushNotificationPayload
            {
                Title = "NotiAction",
                Body = e.Data["Body"].ToString(),
                PageToOpen = e.Data["PageToOpen"].ToString()
            }, 3000);
        }

        protected override void OnResume()
        {
            // Sends StaticValues.OnResume as both the message name and its argument, so
            // subscribers can match either one.
            MessagingCenter.Send<object, string>(this, StaticValues.OnResume, StaticValues.OnResume);
        }

        public static async Task PushPopup(PopupPage page)
        {
            await PopupNavigation.Instance.PushAsync(page);
        }
        /// <summary>
        /// With a type, this removes only the first popup in the stack whose runtime type equals it
        /// exactly; subclasses do not match, and nothing happens if none matches. Without a type,
        /// it pops the top popup.
        /// </summary>
        public static async Task PopPopup(Type page = null)
        {

            if (page != null)
            {
                var allPopups = PopupNavigation.Instance.PopupStack;
                foreach (PopupPage popup in allPopups)
                {
                    if (popup.GetType() == page)
                    {
                        await PopupNavigation.Instance.RemovePageAsync(popup);
                        // Stopping here also means the loop never goes on enumerating the stack it
                        // has just changed.
                        break;
                    }
                }
            }
            else
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }

        /// <summary>
        /// Runs after every popup push. The exact type check means a subclass of
        /// NewTransactionFormPopup would not trigger the form calculations.
        /// </summary>
        private void Instance_Pushed(object sender, PopupNavigationEventArgs e)
        {
            if (e.Page.GetType() == typeof(NewTransactionFormPopup))
            {
                ((NewTransactionFormPopup)e.Page).FormLogic.ExecuteCalculationsAfterPopupPush(null, false);
            }

            // Sent for every pushed popup, after any form calculations have been started.
            MessagingCenter.Send<object, bool>(this, StaticValues.Pushed, true);
        }

        /// <summary>
        /// Handles the "userdata" message, which carries the logged-in user. It loads menu items
        /// for the user's security groups, then language, user pictures and about data, one after
        /// another; return values, if any, are not used here.
        /// </summary>
        private async void GetAdditionalUserData(object sender, User result)
        {
            var ms = GetService<ISecurityGroupService>();
            await ms.GetMobileMenuItemsViewModelBySecurityGroupListAsync(result.SecurityGroupUserList);
            var ls = GetService<ILanguageService>();
            await ls.GetLanguageAsync();
            var fss = GetService<IFileStoreService>();
            await fss.GetUserPicturesAsync();
            var iss = GetService<IInformationService>();
            await iss.GetAboutViewModelAsync();


            // Polls every 500 ms until the root page is exactly MainPage, so listeners get
            // "additionaldata" only once that page exists. If the root never becomes MainPage, the
            // loop keeps waiting.
            while (Application.Current.MainPage.GetType() != typeof(MainPage))
            {
                await MainPageHelper.Wait(500);
            }
            MessagingCenter.Send<object, string>(this, "additionaldata", "received");
        }

        /// <summary>
        /// Every registration is a singleton resolved from a factory, so each handler chain is
        /// built once, on first request, and then reused.
        /// </summary>
        private void SetupServices()
        {
            // The decorator chains below are read from the outside in: a request enters
            // ConnectivityDecorator first and reaches the concrete handler last. The identity
            // query skips the retry and identity-retry layers, and the file-sharing query uses its
            // bare handler.
            var services = new ServiceCollection();

            //---------------------------QUERIES---------------------------
            services.AddSingleton<IQueryHandler<GetIdentityResult, IdentityResult>>(provider =>
                new ConnectivityDecorator<GetIdentityResult, IdentityResult>(
                new WebSuccessDecorator<GetIdentityResult, IdentityResult>(
                    new GetIdentityResult.GetIdentityResultHandler())));

            // No decorators wrap this handler, so its calls go straight to it.
            services.AddSingleton<IQueryHandler<GetFileSharingResult, bool>>(provider =>
               new GetFileSharingResult.GetFileSharingResultHandler());
            
            // This is the full five-layer chain, used by most queries that follow.
            services.AddSingleton<IQueryHandler<GetDashboardDataResult,
                            List<Dictionary<string, object>>>>(provider =>
                new ConnectivityDecorator<GetDashboardDataResult, List<Dictionary<string, object>>>(
                new WebSuccessDecorator<GetDashboardDataResult, List<Dictionary<string, object>>>(
                new RetryRequestDecorator<GetDashboardDataResult, List<Dictionary<string, object>>>(
                new IdentityRetryQueryDecorator<GetDashboardDataResult, List<Dictionary<string, object>>>(
                   new GetDashboardDataResult.GetDashboardDataResultHandler())))));


            services.AddSingleton<IQueryHandler<GetQueryResult, string>>(provider =>
                new ConnectivityDecorator<GetQueryResult, string>(
                new WebSuccessDecorator<GetQueryResult, string>(
                new RetryRequestDecorator<GetQueryResult, string>(
                new IdentityRetryQueryDecorator<GetQueryResult, string>(
                   new GetQueryResult.GetQueryResultHandler())))));

            services.AddSingleton<IQueryHandler<GetRefreshLicensingResult, LicenseStatusViewModel>>(provider =>
                new ConnectivityDecorator<GetRefreshLicensingResult, LicenseStatusViewModel>(
                new WebSuccessDecorator<GetRefreshLicensingResult, LicenseStatusViewModel>(
                new RetryRequestDecorator<GetRefreshLicensingResult, LicenseStatusViewModel>(
                new IdentityRetryQueryDecorator<GetRefreshLicensingResult, LicenseStatusViewModel>(
                   new GetRefreshLicensingResult.GetRefreshLicensingStatusHandler())))));

            services.AddSingleton<IQueryHandler<GetAboutModelResult, AboutViewModel>>(provider =>
                new ConnectivityDecorator<GetAboutModelResult, AboutViewModel>(
                new WebSuccessDecorator<GetAboutModelResult, AboutViewModel>(
                new RetryRequestDecorator<GetAboutModelResult, AboutViewModel>(
                new IdentityRetryQueryDecorator<GetAboutModelResult, AboutViewModel>(
                   new GetAboutModelResult.GetAboutModelResultHandler())))));

            services.AddSingleton<IQueryHandler<GetTransactionResult, string>>(provider =>
                new ConnectivityDecorator<GetTransactionResult, string>(
                new WebSuccessDecorator<GetTransactionResult, string>(
                new RetryRequestDecorator<GetTransactionResult, string>(
                new IdentityRetryQueryDecorator<GetTransactionResult, string>(
                   new GetTransactionResult.TransactionResultHandler())))));

            services.AddSingleton<IQueryHandler<GetWorkflowResult, string>>(provider =>
                new ConnectivityDecorator<GetWorkflowResult, string>(
                new WebSuccessDecorator<GetWorkflowResult, string>(
                new RetryRequestDecorator<GetWorkflowResult, string>(
                new IdentityRetryQueryDecorator<GetWorkflowResult, string>(
                   new GetWorkflowResult.WorkflowResultHandler())))));

            services.AddSingleton<IQueryHandler<GetAccountResult, string>>(provider =>
                new ConnectivityDecorator<GetAccountResult, string>(
                new WebSuccessDecorator<GetAccountResult, string>(
                new RetryRequestDecorator<GetAccountResult, string>(
                new IdentityRetryQueryDecorator<GetAccountResult, string>(
                   new GetAccountResult.GetAccountResultHandler())))));

            services.AddSingleton<IQueryHandler<GetFileStoreResult, string>>(provider =>
               new ConnectivityDecorator<GetFileStoreResult, string>(
               new WebSuccessDecorator<GetFileStoreResult, string>(
               new RetryRequestDecorator<GetFileStoreResult, string>(
               new IdentityRetryQueryDecorator<GetFileStoreResult, string>(
                  new GetFileStoreResult.GetFileStoreResultHandler())))));

            services.AddSingleton<IQueryHandler<GetLanguageResult, string>>(provider =>
               new ConnectivityDecorator<GetLanguageResult, string>(
               new WebSuccessDecorator<GetLanguageResult, string>(
               new RetryRequestDecorator<GetLanguageResult, string>(
               new IdentityRetryQueryDecorator<GetLanguageResult, string>(
                  new GetLanguageResult.GetLanguageResultHandler())))));

            // GetReportResult is registered again further down. Microsoft's GetService returns the
            // last registration of a service type, so that later one is the instance handed out.
            services.AddSingleton<IQueryHandler<GetReportResult, string>>(provider =>
               new ConnectivityDecorator<GetReportResult, string>(
               new WebSuccessDecorator<GetReportResult, string>(
               new RetryRequestDecorator<GetReportResult, string>(
               new IdentityRetryQueryDecorator<GetReportResult, string>(
                  new GetReportResult.GetReportResultHandler())))));

            services.AddSingleton<IQueryHandler<GetUserResult, string>>(provider =>
               new ConnectivityDecorator<GetUserResult, string>(
               new WebSuccessDecorator<GetUserResult, string>(
               new RetryRequestDecorator<GetUserResult, string>(
               new IdentityRetryQueryDecorator<GetUserResult, string>(
                  new GetUserResult.GetUserResultHandler())))));

            services.AddSingleton<IQueryHandler<GetLocationTrackingResult, LocationTrackingViewModel>>(provider =>
               new ConnectivityDecorator<GetLocationTrackingResult, LocationTrackingViewModel>(
               new WebSuccessDecorator<GetLocationTrackingResult, LocationTrackingViewModel>(
               new RetryRequestDecorator<GetLocationTrackingResult, LocationTrackingViewModel>(
               new IdentityRetryQueryDecorator<GetLocationTrackingResult, LocationTrackingViewModel>(
                  new GetLocationTrackingResult.GetLocationTrackingResultHandler())))));

            services.AddSingleton<IQueryHandler<GetUserLocationResult, UserLocation>>(provider =>
               new ConnectivityDecorator<GetUserLocationResult, UserLocation>(
               new WebSuccessDecorator<GetUserLocationResult, UserLocation>(
               new RetryRequestDecorator<GetUserLocationResult, UserLocation>(
               new IdentityRetryQueryDecorator<GetUserLocationResult, UserLocation>(
                  new GetUserLocationResult.GetUserLocationResultHandler())))));

            services.AddSingleton<IQueryHandler<GetTenantResult, string>>(provider =>
               new ConnectivityDecorator<GetTenantResult, string>(
               new WebSuccessDecorator<GetTenantResult, string>(
               new RetryRequestDecorator<GetTenantResult, string>(
               new IdentityRetryQueryDecorator<GetTenantResult, string>(
                  new GetTenantResult.GetTenantResultHandler())))));

            // This second GetReportResult registration is the one GetService resolves.
            services.AddSingleton<IQueryHandler<GetReportResult, string>>(provider =>
               new ConnectivityDecorator<GetReportResult, string>(
               new WebSuccessDecorator<GetReportResult, string>(
               new RetryRequestDecorator<GetReportResult, string>(
               new IdentityRetryQueryDecorator<GetReportResult, string>(
                  new GetReportResult.GetReportResultHandler())))));

            services.AddSingleton<IQueryHandler<GetFormResult, Form>>(provider =>
               new ConnectivityDecorator<GetFormResult, Form>(
               new WebSuccessDecorator<GetFormResult, Form>(
               new RetryRequestDecorator<GetFormResult, Form>(
               new IdentityRetryQueryDecorator<GetFormResult, Form>(
                  new GetFormResult.FormResultHandler())))));

            services.AddSingleton<IQueryHandler<GetMobileMenuItemsResult, MobileMenuItemsViewModel>>(provider =>
               new ConnectivityDecorator<GetMobileMenuItemsResult, MobileMenuItemsViewModel>(
               new WebSuccessDecorator<GetMobileMenuItemsResult, MobileMenuItemsViewModel>(
               new RetryRequestDecorator<GetMobileMenuItemsResult, MobileMenuItemsViewModel>(
               new IdentityRetryQueryDecorator<GetMobileMenuItemsResult, MobileMenuItemsViewModel>(
                  new GetMobileMenuItemsResult.GetMobileMenuItemsResultHandler())))));

            services.AddSingleton<IQueryHandler<GetSiteResult, string>>(provider =>
               new ConnectivityDecorator<GetSiteResult, string>(
               new WebSuccessDecorator<GetSiteResult, string>(
               new RetryRequestDecorator<GetSiteResult, string>(
               new IdentityRetryQueryDecorator<GetSiteResult, string>(
                  new GetSiteResult.GetSiteResultHandler())))));

            //---------------------------SERVICES---------------------------

            services.AddSingleton<IAccountService, AccountService>();
            // Services are singletons too. Their constructor dependencies, including the query
            // handlers above, are resolved by the container when a service is first requested.
            services.AddSingleton<ICacheService, CacheService>();
            services.AddSingleton<IFileSharingService, FileSharingService>();
            services.AddSingleton<IFileStoreService, FileStoreService>();
            services.AddSingleton<IInformationService, InformationService>();
            services.AddSingleton<ILanguageService, LanguageService>();
            services.AddSingleton<ILocationService, LocationService>();
            services.AddSingleton<IQueryService, QueryService>();
            services.AddSingleton<IReportService, ReportService>();
            services.AddSingleton<IRoutingService, RoutingService>();
            services.AddSingleton<ITransactionService, TransactionService>();
            services.AddSingleton<IFormService, FormService>();
            services.AddSingleton<ISecurityGroupService, SecurityGroupService>();
            services.AddSingleton<IReviewService, ReviewService>();
            services.AddSingleton<ISiteService, SiteService>();


            // Built once per App construction; anything resolved earlier came from no container,
            // because ServiceProvider was still null.
            ServiceProvider = services.BuildServiceProvider();

        }

        /// <summary>
        /// Returns null for a type that was not registered, and throws if called before
        /// SetupServices has set the provider.
        /// </summary>
        public static T GetService<T>() => ServiceProvider.GetService<T>();

        /// <summary>
        /// The StaticValues color strings must be valid hex, or Color.FromHex will not yield the
        /// intended color. Each resource key must exist, because the dictionary indexer throws on a
        /// missing key.
        /// </summary>
        public static void SetupAppSkin()
        {
            Current.Resources["BaseColor"] = Color.FromHex(StaticValues.BaseColor);
            Current.Resources["PrimaryColor"] = Color.FromHex(StaticValues.PrimaryColor);
            Current.Resources["SecondaryColor"] = Color.FromHex(StaticValues.SecondaryColor);
            Current.Resources["DisabledColor"] = Color.FromHex(StaticValues.DisabledColor);
            // After this line the method writes into style setters by position: Setters[0] of the
            // NavigationPage style and Setters[2] of FrameStyle. Reordering or inserting setters
            // in the XAML styles would recolor a different property.
            Current.Resources["SideBarColor"] = Color.FromHex(StaticValues.SideBarColor);
            (Current.Resources["Xamarin.Forms.NavigationPage"] as Style).Setters[0].Value = Color.FromHex(StaticValues.BaseColor);
            (Current.Resources["FrameStyle"] as Style).Setters[2].Value = Color.FromHex(StaticValues.PrimaryColor);
        }

        /// <summary>
        /// Replaces the whole root page, dropping the current navigation stack. Only the exact
        /// string "LoginPage" selects the login page; any other value is passed to the MainPage
        /// constructor.
        /// </summary>
        public async void ReloadApp(object obj, string result)
        {
            var popupcount = PopupNavigation.Instance.PopupStack.Count;

            if (result == "LoginPage")
                MainPage = new LoginPage();
            else
                MainPage = new MainPage(result);
        }
        /// <summary>
        /// Removes the notification view matching the payload from each open PushNotificationPopup,
        /// then closes a popup that has no notification views left.
        /// </summary>
        public static async void RemovePushNotification(PushNotificationPayload payload)
        {
            // The stack is copied to a list first because PopPopup below removes pages from the
            // stack while this loop is still running.
            var popupList = PopupNavigation.Instance.PopupStack.ToList();
            foreach (var popup in popupList)
            {
                if (popup.GetType() == typeof(SYRINOR.Mobile.Views.PopUps.PushNotificationPopup))
                {
                    var page = (SYRINOR.Mobile.Views.PopUps.PushNotificationPopup)popup;
                    var parent = page.GetParentLayout();
                    // Only the first view whose view model matches on both Body and Title is
                    // removed; breaking right after removal also avoids enumerating Children after
                    // changing it.
                    foreach (var view in parent.Children)
                    {
                        if (view.GetType() == typeof(PushDisplay))
                        {
                            // This assumes every PushDisplay is bound to a PushDisplayViewModel,
                            // since the cast throws otherwise.
                            var viewmodel = (PushDisplayViewModel)((PushDisplay)view).BindingContext;
                            if (viewmodel.Body == payload.Body && viewmodel.Title == payload.Title)
                            {
                                parent.Children.Remove(view);
                                break;
                            }
                        }
                    }
                    // The layout is fetched again, and every remaining child is checked to decide
                    // whether the popup still shows any notification.
                    parent = page.GetParentLayout();
                    bool hasPush = false;
                    foreach (var view in parent.Children)
                    {
                        if (view.GetType() == typeof(PushDisplay))
                        {
                            hasPush = true;
                        }

                    }
                    if (!hasPush)
                    {
                        // PopPopup removes the first PushNotificationPopup found in the stack by
                        // type, not by this specific instance.
                        await PopPopup(typeof(SYRINOR.Mobile.Views.PopUps.PushNotificationPopup));
                    }
                }
            }
        }


        /// <summary>
        /// Derives a class name and a method name from the reflected type of the method. For an
        /// async method's state machine, "Ns.Page+&lt;Load&gt;d__5" becomes "Ns.Page+Load()__5",
        /// which splits on '+' to "Ns.Page" and "Load()__5", and then on '_' to "Load()".
        /// </summary>
        public static void Log(MethodBase method, string message, bool error = false)
        {
            // The type name must contain '+', as a nested type does; otherwise clearName[1]
            // throws, and this overload has no catch.
            var clearName = method.ReflectedType.FullName.Replace("<", string.Empty).Replace(">d", "()").Split('+');
            var PageMethod = clearName[1].Split('_');
            // The fifth argument is the negation of error: true for normal messages and false for
            // errors.
            Log(new LogModel(clearName[0], PageMethod[0], message, null, (error ? false : true)));

        }

        /// <summary>
        /// Adds the entry to the cached error list and saves that list, unless an equal entry is
        /// already there or the message contains one of the ignored phrases. Because it is async
        /// void, callers cannot await the save or observe its failure.
        /// </summary>
        public static async void Log(LogModel errorLog)
        {
            // The matching is case-sensitive, so "Unauthorized" and "Unauthorised" are listed as
            // separate phrases.
            string[] IgnoreLog =
            {
                "has no form specified for activity",
                "Unauthorized",
                "Unauthorised",
                "was not present in the dictionary",
            };
            try
            {
                var list = GetService<ICacheService>().CacheErrors.ErrorLogs;
                // Duplicate detection relies on LogModel equality through List.Contains.
                if (!list.Contains(errorLog))
                {
                    bool addlog = true;
                    foreach (var log in IgnoreLog)
                    {
                        // A null Message throws here; the exception is caught below and the entry
                        // is not stored.
                        if (errorLog.Message.Contains(log))
                        {
                            addlog = false;
                            break;
                        }
                    }

                    if (addlog)
                    {
                        list.Add(errorLog);
                        await GetService<ICacheService>().SaveCacheErrors();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, including a cache service that cannot be resolved, are only written to
                // the console.
                System.Console.WriteLine(ex.Message ?? "");

            }
        }

        /// <summary>
        /// Broadcasts the requested orientation under the "DeviceOrientation" message to
        /// subscribers registered with an object sender; this method changes nothing itself.
        /// </summary>
        public static void SetScreenOrientation(DeviceOrientation orientation)
        {
            MessagingCenter.Send<object, DeviceOrientation>(4, "DeviceOrientation", orientation);

        }
    }
}
