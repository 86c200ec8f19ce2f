/*
 * Groups the user, tenants, translations, location tracking, SignalR notifications, schedule, ad
 * hoc users, report results keyed by int, about, licensing and menu view models into one object.
 * The constructor gives most members empty instances, so readers can use them without null checks.
 */
using System.Collections.Generic;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.ViewModels;

namespace SYRINOR.Mobile.Models
{
    public class CacheData
    {
        public CacheData()
        {
            User = new User();
            Tenants = new List<Tenant>();
            TranslationList = new TranslationList();
            LocationTrackingViewModel = new LocationTrackingViewModel();
            SignalRNotificationList = new List<SignalRNotification>();
            Schedule = new Schedule();
            AdhocUsers = new List<AdhocUser>();
            ReportData = new Dictionary<int, ReportResult>();
            // AboutViewModel is set to null on purpose, unlike its neighbours, so any reader must
            // check it before use.
            AboutViewModel = null;
            MobileMenuItemsViewModel = new MobileMenuItemsViewModel();
        }

        public User User { get; set; }
        public List<Tenant> Tenants { get; set; }
        public TranslationList TranslationList { get; set; }
        public LocationTrackingViewModel LocationTrackingViewModel { get; set; }
        public List<SignalRNotification> SignalRNotificationList { get; set; }
        public Schedule Schedule { get; set; }
        public List<AdhocUser> AdhocUsers { get; set; }
        public Dictionary<int, ReportResult> ReportData { get; set; }
        public AboutViewModel AboutViewModel { get; set; }
        /// <summary>
        /// Both licensing members have no initializer and stay null until something assigns them.
        /// </summary>
        public LicenseStatusViewModel LicenseStatusViewModel { get; set; }
        public LicenseValidation LicenseValidation { get; set; }
        public MobileMenuItemsViewModel MobileMenuItemsViewModel { get; set; }
    }
}
