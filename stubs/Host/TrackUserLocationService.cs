// Stand-in for 005's TrackUserLocationService, the Android foreground service that MainActivity starts
// on the "LocationTrackingTimeSpan" message and that the tree does not hold: while the app runs it takes
// the device's position (the host's `position`) at once and then at the schedule's interval, and hands
// it to LocationTrackingHelper, which posts what is queued to the server and keeps what it cannot post.
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Schedule = SYRINOR.Core.Models.Schedule;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Services.Interfaces;
using Xamarin.Forms;

namespace SYRINOR.Host
{
    public static class TrackUserLocationService
    {
        static int started;

        /// <summary>Tracks with the schedule sent in the message while it is active (the app sends an empty one for a user it must not track); a later message replaces the earlier.</summary>
        public static void Start(string scheduleJson)
        {
            var schedule = JsonConvert.DeserializeObject<Schedule>(scheduleJson);
            var run = ++started;
            if (!schedule.IsActive)
                return;
            _ = Track();
            Device.StartTimer(TimeSpan.FromMinutes(Math.Max(1, schedule.IntervalMinutes)), () =>
            {
                if (run != started)
                    return false;
                _ = Track();
                return true;
            });
        }

        static async Task Track()
        {
            var location = await LocationTrackingHelper.GetCurrentUserLocation();
            if (location != null)
            {
                var cache = App.GetService<ICacheService>();
                cache.UserLocations.Data[location.UserLocationId] = location;
                await cache.SaveUserLocations();
            }
            await LocationTrackingHelper.SyncLocationTrackingUsers();
        }
    }
}
