/*
 * Waits until the base class has found the MainPage and MainPage's main logic has finished
 * initializing, polling every 250 ms, then installs the given layout as the page content. When
 * automatic syncing is on and the transaction cache holds pending routing or transaction save
 * requests, it may ask the user and start the offline sync.
 */
using SYRINOR.Mobile;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Views.PopUps;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Logic
{
	public class LandingLogic : LogicBase
	{
		public LandingLogic() : base() { }

		public async Task Init(StackLayout stackLayout)
		{		
			while (MainPage == null)
			{
				await MainPageHelper.Wait(250);
			}
			// The main logic sets IsInitializing in its constructor and clears it in its Init, so
			// this waits for that Init to run.
			while ((MainPage.MainLogic).IsInitializing)
			{
				await MainPageHelper.Wait(250);
			}
			MainPage.ContentLayout = stackLayout;
			if(StaticValues.SyncAutomatically)
			{
				if (CacheService.CacheTransactions.RoutingSaveRequests.Count > 0 || CacheService.CacheTransactions.TransactionSaveRequests.Count > 0)
				{
					// The prompt appears only when the preference is missing or true; "Yes" starts
					// the sync.
					if (Preferences.Get(StaticValues.AskBeforeSyncing, true))
					{
						if (await Application.Current.MainPage.DisplayAlert(ValueHelper.Translate(null, "syncNow", "Sync now?"), ValueHelper.Translate(null, "syncNowHeading", "Some elements needs to be synced, would you like to sync them now?"), ValueHelper.Translate("dialog", "yes", "Yes"), ValueHelper.Translate("dialog", "no", "No")))
						{
							MainPage.SyncOfflineDataAsync();
						}
					}
				}
			}
		}
	}
}
