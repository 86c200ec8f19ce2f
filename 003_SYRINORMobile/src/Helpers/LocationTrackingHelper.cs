/*
 * Reads cached user locations and posts each one through the location service, and builds a new
 * location from the device geolocation with a four-second cap. Both methods run their work inside
 * Task.Run and await it, so callers resume only after the posting or the lookup has finished. The
 * sync method returns the cache's location dictionary as it stands after posting.
 */
using System;
using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.CacheModels;
using SYRINOR.Mobile.Services.Interfaces;
using Xamarin.Essentials;
using FirebasePushNotification = Plugin.FirebasePushNotification.CrossFirebasePushNotification;

namespace SYRINOR.Mobile.Helpers
{
    public static class LocationTrackingHelper
    {
        /// <summary>
        /// Get the cached user locations and try post them
        /// </summary>
        /// <returns></returns>
        public static async System.Threading.Tasks.Task<Dictionary<long, UserLocation>> SyncLocationTrackingUsers()
        {
            var locationService = App.GetService<ILocationService>();
            var userLocations = App.GetService<ICacheService>().UserLocations;

            // Posting happens one item at a time, in the dictionary's order, and each await
            // finishes before the next item is posted. An exception from any post ends the loop
            // and is rethrown from this await.
            await System.Threading.Tasks.Task.Run(async () =>
            {
                if (userLocations.Data.Count > 0)
                {
                    foreach (var item in userLocations.Data.Values)
                    {
                        await App.GetService<ILocationService>().PostUserLocationAsync(item);
                    }
                }
            });

            // The dictionary is read again from the cache after posting, so any change made to the
            // cache during posting is what gets returned.
            return App.GetService<ICacheService>().UserLocations.Data;
        }

        public static async System.Threading.Tasks.Task<UserLocation> GetCurrentUserLocation()
        {
            UserLocation userLocation = null;
            await System.Threading.Tasks.Task.Run(async () =>
            {
                var cancelTokenSource = new System.Threading.CancellationTokenSource();
                // The token cancels the location lookup after 4000 ms (four seconds).
                cancelTokenSource.CancelAfter(4000);
                var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium), cancelTokenSource.Token);
                // A null location leaves userLocation null, so callers must handle a null result.
                if (location != null)
                {
                    System.Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                    // Coordinates are cast from double to decimal. The id comes from a shared
                    // static value, and the timestamp is UTC rather than local time.
                    userLocation = new UserLocation
                    {
                        UserLocationId = StaticValues.UserLocationId,
                        Latitude = (decimal)location.Latitude,
                        Longitude = (decimal)location.Longitude,
                        WhenUpdated = DateTime.UtcNow
                    };
                }
            });

            return userLocation;
        }
    }
}
