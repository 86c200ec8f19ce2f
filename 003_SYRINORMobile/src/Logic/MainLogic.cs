/*
 * Holds the state behind the app's main page. It builds and connects the SignalR notification hub,
 * turns menu selections into pages or actions, and reacts to pushed notifications. The constructor
 * sets IsInitializing, which LandingLogic.Init waits on; Init clears it after registering the hub
 * handlers, then connects and starts location tracking. GetNavigationPage returns a NavigationPage
 * for a page name, or performs an action (open a form, switch tenant, log out) and returns null.
 * The hub connection is static and shared by all instances.
 */
using SYRINOR.Mobile.CacheModels;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.ViewModels;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.PopUps;
using Controls.Views.Popups.PopupContents;
using Microsoft.AspNetCore.SignalR.Client;
using Rg.Plugins.Popup.Services;
using SYRINOR.Mobile.Interfaces;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Logic
{
	public class MainLogic : LogicBase
	{
		public MainLogic(MenuViewModel menuViewModel, string page = null) : base()
		{
			IsInitializing = true;
			SyncLogic = new SyncLogic();
			LocationTrackingLogic = new LocationTrackingLogic();
			MenuViewModel = menuViewModel;
			// Each "additionaldata" message sent through MessagingCenter re-runs TranslateTexts on
			// the visible page.
			MessagingCenter.Subscribe<object, string>(this, "additionaldata", BackgroundDataReceived);
		}

		public bool IsInitializing { get; set; }
		public SyncLogic SyncLogic { get; set; }
		public LocationTrackingLogic LocationTrackingLogic { get; set; }
		public MenuViewModel MenuViewModel { get; set; }

		bool SignalRConnected { get; set; }
		/// <summary>
		/// This is static so that a new instance's Init can dispose the connection of the one
		/// before, and the logout path can stop it.
		/// </summary>
		static HubConnection HubConnection { get; set; }
		Page CurrentPage { get; set; }
		bool IsUpdatingUser { get; set; } = false;

		public async Task Init()
		{
			var storageToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
			// The token is captured once, and the provider below returns this same value whenever
			// the connection asks for a token.
			string token = storageToken;
			// A rebuilt MainPage replaces the connection of the one before, so each message is shown once.
			_ = HubConnection?.DisposeAsync();
			HubConnection = new HubConnectionBuilder()
				.WithUrl(Preferences.Get("ApiUri", StaticValues.ApiUri) + @"/api/Notification", options =>
				{
					options.AccessTokenProvider = () => Task.FromResult(token);
				})
				.Build();

			//Register for Messages.
			HubConnection.On<SignalRNotification>("routing", item =>
			{
				// The returned task is not awaited. The handler itself posts its work to the UI
				// thread.
				OnSignalRMessageReceived(item);
			});
			HubConnection.On<SignalRNotification>("user", item =>
			{
				// Reloads the user and restyles the app: UI work, so on the UI thread as "routing".
				MainThread.BeginInvokeOnMainThread(() => UserChangeNotificationReceived(item));
			});

			// This is cleared before connecting, so LandingLogic.Init continues without waiting
			// for the hub to start.
			IsInitializing = false;
			ConnectToSignalR();
			LocationTrackingLogic.StartMobileLocationTracking();
		}

		public async Task OnSignalRMessageReceived(SignalRNotification item)
		{
			MainThread.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					// The notification is added to the cache and saved before the popup is shown.
					CacheService.CacheData.SignalRNotificationList.Add(item);
					await CacheService.SaveCacheData();

					// For example, DocumentNumber "D-7", Activity "Review" and Users ["a","b"]
					// give "Document D-7 at Review routed to a, b." when the default text is used.
					string message = ValueHelper.Translate("message", "routeResult", "Document {{documentNumber}} at {{activity}} routed to {{users}}.");
					message = message.Replace("{{documentNumber}}", item.DocumentNumber);
					message = message.Replace("{{activity}}", item.Activity);
					message = message.Replace("{{users}}", string.Join(", ", item.Users));

					Controls.Views.Popups.PopupContents.PromptOption[] promptOptions = { new Controls.Views.Popups.PopupContents.PromptOption("Ok", "icon_Yes.png", Color.Green) };
					await PopupService.GetPromptResultAsync(promptOptions, message, Colors.SecondaryColor);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message ?? "");
				}
			});
		}

		public async Task UserChangeNotificationReceived(SignalRNotification item)
		{
			// Drops any user notifications that arrive while a refresh is in progress. If a call
			// throws, the error is logged and the flag is cleared for later refreshes.
			if (!IsUpdatingUser)
			{
				IsUpdatingUser = true;
				try
				{
					// The order matters: reload the user, then the pictures, then restyle for the
					// current page. If CurrentPage is still null, the exception is caught and
					// logged.
					await AccountService.LoginUserAsync();
					await FileStoreService.GetUserPicturesAsync();
					// Gets the page name by stripping the namespace from the type name, e.g.
					// "SYRINOR.Mobile.Views.ProfilePage" becomes "ProfilePage".
					string name = CurrentPage.ToString().Replace("SYRINOR.Mobile.Views.", string.Empty);
					MainPageHelper.SetAppStyle(CacheService.CacheData.User, name);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message ?? "");
				}
				IsUpdatingUser = false;
			}
		}

		public async Task<NavigationPage> GetNavigationPage(string pageName)
		{
			// A name such as "T_42" opens transaction form 42, and "R_42" opens workflow process
			// 42. The part after the first underscore must parse as a long, or Parse throws before
			// the loader appears.
			if (pageName.Contains("T_") || pageName.Contains("R_"))
			{
				var pageArr = pageName.Split('_');
				var storageToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
				string OAuthToken = storageToken;
				long id = long.Parse(pageArr[1]);
				var mal = new MenuActionLoader();
				// A loader popup covers the screen while the form loads and is removed once
				// loading returns.
				await PopupNavigation.Instance.PushAsync(mal);

				// Any first part other than "T" goes to the workflow branch.
				if (pageArr[0] == "T")
				{
					var t = new TransactionLogic(OAuthToken);
					var info = new TransactionAndWorkflowModel()
					{
						FormId = id,
						TransactionId = 0,
						Link = new Uri($"https://setup/transaction/view?paramFormId={id}")
					};
					await t.LoadTransactionForm(info);
				}
				else
				{
					var w = new WorkflowLogic();
					var info = new TransactionAndWorkflowModel()
					{
						ProcessId = id,
						RoutingId = 0,
						Link = new Uri($"https://setup/transaction/view?paramProcessId={id}")
					};
					await w.LoadWorkflowForm(info, true);
				}

				await PopupNavigation.Instance.RemovePageAsync(mal);
				return null;
			}
			if (pageName == "ClearCache")
			{
				VisualHelper.Toast("Cache cleared", true);
				return null;
			}
			if (pageName == "SwitchTenant")
			{
				await App.PushPopup(new ChangeTenant());
				return null;
			}
			if (pageName == "Logout")
			{
				// Logging out overwrites the three stored caches with newly constructed objects
				// and saves each of them.
				CacheData cache = new CacheData();
				CacheTransactions cacheTransactions = new CacheTransactions();
				UserLocations userLocations = new UserLocations();
				CacheService.CacheData = cache;
				CacheService.CacheTransactions = cacheTransactions;
				CacheService.UserLocations = userLocations;
				await CacheService.SaveCacheData();
				await CacheService.SaveCacheTransactions();
				await CacheService.SaveUserLocations();
				// The old user's notification connection ends here; the next sign-in builds a new one.
				_ = HubConnection?.StopAsync();

				// These values are read before Preferences.Clear and written back afterwards. The
				// push token and URL flag are kept the same way.
				string installationId = Preferences.Get(StaticValues.InstallationId, string.Empty);
				string apiUri = Preferences.Get("ApiUri", StaticValues.ApiUri);
				string identityUri = Preferences.Get("IdentityUri", StaticValues.IdentityUri);
				string devicePushToken = StaticValues.DevicePushToken;
				bool verifiedUrl = StaticValues.VerifiedUrl;
				Preferences.Clear();
				Preferences.Set(StaticValues.InstallationId, installationId);
				Preferences.Set("ApiUri", apiUri);
				Preferences.Set("IdentityUri", identityUri);
				// The Logout flag makes the next LoginLogic.Init sign out of the identity service.
				// Setting PrivacyPolicy to true skips the policy prompt.
				StaticValues.Logout = true;
				StaticValues.DevicePushToken = devicePushToken;
				StaticValues.VerifiedUrl = verifiedUrl;
				StaticValues.PrivacyPolicy = true;

				var pMan = DependencyService.Get<Controls.Interfaces.IPermissions>();
				pMan.StorageWrite = true;
				pMan.StorageRead = true;
				pMan.Camera = true;
				pMan.Microphone = true;
				pMan.LocationInUse = true;
				pMan.LocationAlways = true;
				pMan.LocationPreAlways = true;
				pMan.BatteryOptimization = true;
				Application.Current.MainPage = new LoginPage();
				return null;
			}
			// An unknown name leaves CurrentPage as it was. If it is still null, or no menu item
			// matches, setting the title below throws.
			switch (pageName)
			{
				case "LandingPage":
					CurrentPage = new LandingPage();
					break;
				case "ProfilePage":
					CurrentPage = new ProfilePage();
					break;
				case "LoginPage":
					CurrentPage = new LoginPage();
					break;
				case "NewTransactionPage":
					CurrentPage = new NewTransactionPage();
					break;
				case "TransactionInboxPage":
					CurrentPage = new TransactionInboxPage();
					break;
				case "NewWorkflowPage":
					CurrentPage = new NewWorkflowPage();
					break;
				case "WorkflowInboxPage":
					CurrentPage = new WorkflowInboxPage();
					break;
				case "SettingsPage":
					CurrentPage = new SettingsPage();
					break;
				case "AboutPage":
					CurrentPage = new AboutPage();
					break;
			}
			// The title comes from the first menu item whose NavigationPage equals the name.
			CurrentPage.Title = MenuViewModel.NavigationItems.Find(item => item.NavigationPage == pageName).Title;
			return new NavigationPage(CurrentPage);
		}

		public async void ConnectToSignalR()
		{
			try
			{
				// After a successful start the flag is set, so later calls skip StartAsync. A
				// failure, including cancellation after the 5-second timeout, leaves the flag
				// false, so a later call tries again.
				if (!SignalRConnected)
				{
					CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(5));
					await HubConnection.StartAsync(cancellationTokenSource.Token);
				}
				SignalRConnected = true;
			}
			catch (Exception ex)
			{
				App.Log(System.Reflection.MethodBase.GetCurrentMethod(), ex.Message ?? "");
			}
		}

		private async void BackgroundDataReceived(object arg1, string arg2)
		{
			try
			{
				// The casts require MainPage to be a FlyoutPage whose Detail is a NavigationPage
				// showing an ITranslate page. Any mismatch throws and is logged. The message text
				// is not used.
				var navigationPage = (NavigationPage)((FlyoutPage)MainPage).Detail;
				var page = (ITranslate)navigationPage.CurrentPage;
				page.TranslateTexts();
			}
			catch (Exception ex)
			{
				App.Log(System.Reflection.MethodBase.GetCurrentMethod(), ex.Message ?? "");
			}
		}
	}
}
