using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class LocationTrackingViewModel

    /// <summary>
    /// Location tracking settings with the schedules and users it applies to.
    /// </summary>
    public class LocationTrackingViewModel
    {
        #region Properties

        /// <summary>
        /// Location Tracking Settings
        /// </summary>
        public LocationTrackingSetup LocationTrackingSetup { get; set; }

        /// <summary>
        /// List of Schedules
        /// </summary>
        public IEnumerable<Schedule> ScheduleList { get; set; }

        /// <summary>
        /// List of Users
        /// </summary>
        public IEnumerable<User> UserList { get; set; }

        /// <summary>
        /// List of Location Tracking Users
        /// </summary>
        public IEnumerable<LocationTrackingUser> LocationTrackingUsers { get; set; }

        #endregion
    }

    #endregion
}
