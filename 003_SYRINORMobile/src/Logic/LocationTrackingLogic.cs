/*
 * Reads the location-tracking setup from the location service and picks the schedule that applies
 * to the signed-in user. If one applies, it broadcasts that schedule as JSON through
 * MessagingCenter under the StaticValues.LocationTrackingTimeSpan key. Nothing happens unless
 * location-always permission is granted. Control runs from StartMobileLocationTracking to the
 * location service, then to GetLocationTrackingSchedule, which also stores the chosen schedule in
 * the cache.
 */
using Akavache;
using SYRINOR.Core.Models;
using SYRINOR.Core.ViewModels;
using Controls.Interfaces;
using Controls.Views.Popups.PopupContents;
using Microcharts;
using Microcharts.Forms;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.Views;
using Newtonsoft.Json;
using Services = SYRINOR.Mobile.Services;
using Xamarin.Forms;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Logic
{
	public class LocationTrackingLogic : LogicBase
	{
		/// <summary>
		/// Returns the schedule that applies now, or null. The cache is overwritten only when tracking is required,
		/// the logged-in user is listed, and the configured schedule is active and has started.
		/// </summary>
		async Task<Schedule> GetLocationTrackingSchedule(LocationTrackingViewModel locationTrackingViewModel)
		{
			Schedule applicable = null;
			try
			{
				if (locationTrackingViewModel.LocationTrackingSetup.MustTrack)
				{
					// A missing cached user throws below, and the catch still returns whatever
					// schedule was cached before.
					User user = CacheService.CacheData.User;
					foreach (var locationTrackingUser in locationTrackingViewModel.LocationTrackingUsers)
					{
						if (locationTrackingUser.UserId == user.UserId)
						{
							foreach (var _schedule in locationTrackingViewModel.ScheduleList)
							{
								if (_schedule.ScheduleId == locationTrackingViewModel.LocationTrackingSetup.ScheduleId)
								{
									// For example, an active schedule whose start time is tomorrow
									// is skipped, and with no other match the method returns null.
									if (_schedule.IsActive && DateTime.Now >= _schedule.StartDateTime)
									{
										CacheService.CacheData.Schedule = _schedule;
										applicable = _schedule;
										await CacheService.SaveCacheData();
										// This leaves only the inner schedule loop, so the outer
										// loop goes on over the remaining users.
										break;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message ?? "");
				applicable = CacheService.CacheData.Schedule;
			}
			Schedule schedule = applicable;
			return schedule;
		}

		/// <summary>
		/// This is async void, so MainLogic.Init calls it without waiting, and its caller cannot
		/// observe when it finishes.
		/// </summary>
		public async void StartMobileLocationTracking()
		{
			var locationStatus = await DependencyService.Get<IPermissions>().GetLocationAlwaysPermissions();

			if (locationStatus == Xamarin.Essentials.PermissionStatus.Granted)
			{
				// Fills MainPage when the base constructor left it unset. The cast requires the
				// application's current page to be a MainPage.
				if (MainPage == null)
				{
					MainPage = (MainPage)Xamarin.Forms.Application.Current.MainPage;
				}

				var locationTrackingViewModel = await LocationService.GetLocationTrackingViewModelAsync();

				if (locationTrackingViewModel.IsSuccess)
				{
					var scheduleOverride = await GetLocationTrackingSchedule(locationTrackingViewModel.Value);
					// Null means no schedule applies, and then no message is sent.
					if (scheduleOverride != null)
					{
						MessagingCenter.Send<object, string>(this, StaticValues.LocationTrackingTimeSpan, JsonConvert.SerializeObject(scheduleOverride));
					}
				}
			}
		}
	}
}
