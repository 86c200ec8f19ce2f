/*
 * Posts user locations to the server with an offline queue, and refreshes location tracking
 * settings into the cache. A location whose post fails is kept in CacheService.UserLocations under
 * its UserLocationId and removed once a later post of it succeeds. The queue is saved after each
 * change.
 */
using System;
using System.Threading.Tasks;
using SYRINOR.Core.Models;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Services
{
    public class LocationService : ServiceBase, ILocationService
    {
        IQueryHandler<GetUserLocationResult, UserLocation> GetLocationResult { get; set; }
        private IQueryHandler<GetLocationTrackingResult, LocationTrackingViewModel> GetLocationTrackingResult { get; set; }

        public LocationService()
        {
            GetLocationResult = App.GetService<IQueryHandler<GetUserLocationResult, UserLocation>>();
            GetLocationTrackingResult = App.GetService<IQueryHandler<GetLocationTrackingResult, LocationTrackingViewModel>>();
        }

        public async Task<ServiceResult<UserLocation>> PostUserLocationAsync(UserLocation userLocation)
        {
            try
            {
                var result = await GetLocationResult.Handle(new GetUserLocationResult(userLocation));
                if (result.IsSuccess)
                {
                    // Removing on success lets a resent queued location clear its own entry. A
                    // location never queued leaves the store unchanged.
                    if (CacheService.UserLocations.Data.ContainsKey(userLocation.UserLocationId))
                    {
                        CacheService.UserLocations.Data.Remove(userLocation.UserLocationId);
                        await CacheService.SaveUserLocations();
                    }
                    return new ServiceResult<UserLocation>
                    {
                        Value = result.Value
                    };
                }
                else
                {
                    // The key check keeps a repeated failure from throwing on a duplicate Add. The
                    // first queued copy is the one kept.
                    if (!CacheService.UserLocations.Data.ContainsKey(userLocation.UserLocationId))
                    {
                        CacheService.UserLocations.Data.Add(userLocation.UserLocationId, userLocation);
                        await CacheService.SaveUserLocations();
                    }
                    return new ServiceResult<UserLocation>(result.Error);
                }
            }
            catch (Exception e)
            {
                // An exception neither queues the location nor is logged. The caller gets only the
                // message.
                return new ServiceResult<UserLocation>(e.Message);
            }
        }

        /// <summary>
        /// The fresh view model replaces the cached one in memory only, since no cache save is made
        /// here. A failed call returns the previous cached value as a success.
        /// </summary>
        public async Task<ServiceResult<LocationTrackingViewModel>> GetLocationTrackingViewModelAsync()
        {
            try
            {
                var result = await GetLocationTrackingResult.Handle(new GetLocationTrackingResult());
                if (result.IsSuccess)
                {
                    CacheService.CacheData.LocationTrackingViewModel = result.Value;
                }

                return new ServiceResult<LocationTrackingViewModel>
                {
                    Value = CacheService.CacheData.LocationTrackingViewModel
                };
            }
            catch (Exception e)
            {
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<LocationTrackingViewModel>(e.Message);
            }
        }
    }
}
