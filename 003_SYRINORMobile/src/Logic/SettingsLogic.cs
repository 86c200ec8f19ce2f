/*
 * Carries out settings-screen actions: starting an offline data sync through the main page and
 * exporting cached error logs as a shared file.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Logic
{
    /// <summary>
    /// Controls logic for the Settings Page
    /// </summary>

    public class SettingsLogic : LogicBase
    {
        public void SyncOfflineDataAsync()
        {
            MainPage.SyncOfflineDataAsync();
        }

        public async Task ShareErrorsAsync()
        {
            // Nothing is shared when there are no logs. After sharing, the list is replaced by an
            // empty one and saved, so the same errors are not exported twice.
            if (CacheService.CacheErrors.ErrorLogs.Count > 0)
            {
                await FileSharingService.ShareFileAsync("ErrorReport", CacheService.CacheErrors.ErrorLogs);
                CacheService.CacheErrors.ErrorLogs = new List<LogModel>();
                await CacheService.SaveCacheErrors();
            }
        }
    }
}
