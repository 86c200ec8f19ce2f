/*
 * Compares a remote version-control JSON file with the installed app version and, when the file
 * marks the running version as in review, replaces the local caches with review data bundled in
 * the app. ValidateVersion downloads the file fresh each time. When the remote version is
 * numerically higher and not in review, it shows an update notification. Only when both versions
 * match and InReview is set does it call LoadReviewData and then raise StaticValues.InReview.
 * LoadReviewData writes the embedded JSON to the cache files, loads them into CacheService, resets
 * the other caches to empty documents, saves them all and stores fixed tokens in secure storage.
 * GetCacheData is the lenient deserializer used for every cache load.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using Controls.Helpers;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using StaticValues = SYRINOR.Mobile.Helpers.StaticValues;

namespace SYRINOR.Mobile.Services
{
    public class ReviewService : IReviewService
    {
        /// <summary>
        /// These services are resolved once in the constructor and reused by every method.
        /// </summary>
        private IFileStoreService FileStoreService { get; set; }
        private ICacheService CacheService { get; set; }
        private IFileSharingService FileSharingService { get; set; }

        public ReviewService()
        {
            FileStoreService = App.GetService<IFileStoreService>();
            CacheService = App.GetService<ICacheService>();
            FileSharingService = App.GetService<IFileSharingService>();
        }

        public async Task<bool> ValidateVersion()
        {
            // The flag is cleared first, so every path except the in-review one leaves it false.
            StaticValues.InReview = false;
            var fileLocation = MediaHelper.StoreLocation("VersionControl.json");
            // Any copy left by an earlier check is deleted, so the file read below can only come
            // from this download.
            if (File.Exists(fileLocation))
            {
                File.Delete(fileLocation);
            }

            // The version file is fetched from a fixed URI into local storage.
            var result = await FileStoreService.DownloadFileByUriAsync("https://drive.google.com/uc?id=VERSION_CONTROL_FILE_ID&export=download", fileLocation);
            if (result.IsSuccess)
            {
                try
                {
                    var jsonString = File.ReadAllText(fileLocation);
                    // The raw JSON text is shown to the user as a toast before it is parsed.
                    VisualHelper.Toast(jsonString ?? "", true);
                    var versionControl = JsonConvert.DeserializeObject<VersionControl>(jsonString);
                    // The versions are compared as strings first. Equal strings skip the numeric
                    // comparison and go to the InReview check.
                    if (versionControl.Version != VersionTracking.CurrentVersion)
                    {
                        // The dots are removed and the rest is parsed as one integer, so "1.2.4"
                        // becomes 124 and "1.2.3" becomes 123. Text that is not all digits makes
                        // int.Parse throw, which is caught below.
                        var currentVersion = int.Parse(versionControl.Version.Replace(".", string.Empty));
                        var currentAppVersion = int.Parse(VersionTracking.CurrentVersion.Replace(".", string.Empty));

                        // The notification appears only when the remote number is greater and the
                        // remote build is not flagged as in review. Lower or in-review versions
                        // pass silently.
                        if (currentVersion > currentAppVersion && !versionControl.InReview)
                        {
                            VisualHelper.HandlePushNotificationReceived(new PushNotificationPayload()
                            {
                                Title = $"New update available: v{versionControl.Version}",
                                Body = $"Please update to ensure the best 4Flow experience"
                            }, 5000);
                        }
                    }
                    else if (versionControl.InReview)
                    {
                        // Review data is loaded before the static flag is set, so the flag only
                        // becomes true after the caches have been replaced.
                        await LoadReviewData();
                        StaticValues.InReview = versionControl.InReview;
                        return versionControl.InReview;
                    }
                }
                catch (Exception ex)
                {
                    // Read, parse and comparison errors are written to the console and the method
                    // returns false.
                    Console.WriteLine(ex.Message ?? "");
                    VisualHelper.Toast(result.Error ?? "", true);
                }
            }
            else
            {
                VisualHelper.Toast(result.Error ?? "", true);
            }
            // Every path except the in-review branch ends here with false.
            return false;
        }

        public async Task ExportCache()
        {
            // The cache is reloaded from storage first, so the shared files reflect what is
            // persisted. Cache data is shared before transactions.
            await CacheService.GetCacheDataAsync();
            await FileSharingService.ShareFileAsync(CacheService.CacheData);
            await FileSharingService.ShareFileAsync(CacheService.CacheTransactions);
        }

        private async Task LoadReviewData()
        {
            try
            {
                // The embedded review data is written to the cache files first. The existence
                // checks below then normally find them and read them instead of downloading.
                GetFromLocalData();
                var fileLocation = MediaHelper.StoreLocation("CacheData.json");
                if (!File.Exists(fileLocation))
                {
                    // The download runs only when the file is absent. If it fails, CacheData keeps
                    // whatever it held before.
                    var result = await FileStoreService.DownloadFileByUriAsync("https://drive.google.com/uc?id=REVIEW_CACHE_DATA_FILE_ID&export=download", fileLocation);
                    if (result.IsSuccess)
                    {
                        // GetCacheData never throws, so bad JSON yields a fresh instance or
                        // default instead of aborting the load.
                        CacheService.CacheData = GetCacheData<CacheData>((File.ReadAllText(fileLocation)));
                    }
                }
                else
                {
                    CacheService.CacheData = GetCacheData<CacheData>((File.ReadAllText(fileLocation)));
                }

                fileLocation = MediaHelper.StoreLocation("CacheTransactions.json");
                if (!File.Exists(fileLocation))
                {
                    // This follows the same pattern as the cache data above, this time for the
                    // transactions file.
                    var result = await FileStoreService.DownloadFileByUriAsync("https://drive.google.com/uc?id=REVIEW_CACHE_TRANSACTIONS_FILE_ID&export=download", fileLocation);
                    if (result.IsSuccess)
                    {
                        CacheService.CacheTransactions = GetCacheData<CacheTransactions>((File.ReadAllText(fileLocation)));
                    }
                }
                else
                {
                    CacheService.CacheTransactions = GetCacheData<CacheTransactions>((File.ReadAllText(fileLocation)));
                }

                // The remaining caches are reset to minimal JSON documents, with empty data, an
                // empty error list and null forms.
                CacheService.UserLocations = GetCacheData<CacheModels.UserLocations>("{\"Data\":{}}");
                CacheService.CacheErrors = GetCacheData<CacheErrors>("{\"ErrorLogs\": []}");
                CacheService.Forms = GetCacheData<CacheModels.Forms>("{\"Data\":null}");

                // Every cache is persisted after it has been replaced, so the review state is what
                // later reads from storage return.
                await CacheService.SaveCacheData();
                await CacheService.SaveUserLocations();
                await CacheService.SaveCacheErrors();
                await CacheService.SaveCacheTransactions();
                await CacheService.SaveCahceForms();

                // Fixed counter values are assigned to these static counters.
                StaticValues.UserActionPerformance = 950;
                StaticValues.TransactionsActioned = 947;
                StaticValues.MyActions = 945;

                // Fixed token values are stored under the access and refresh token keys in secure
                // storage.
                await SecureStorage.SetAsync(StaticValues.AccessToken, @"REVIEW_ACCESS_TOKEN");
                await SecureStorage.SetAsync(StaticValues.RefreshToken, @"REVIEW_REFRESH_TOKEN");
            }
            catch (Exception e)
            {
                // Any failure stops the steps that remain. The steps already done, such as written
                // files and saved caches, stay in place.
                Console.WriteLine(e.Message ?? "");
            }
        }

        /// <summary>
        /// If deserialization throws, this falls back to a new T built with its parameterless
        /// constructor. If that also fails, for example because T has no such constructor, it
        /// returns default, which is null for reference types.
        /// </summary>
        public T GetCacheData<T>(string jsonString)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception)
            {
                try
                {
                    return (T)Activator.CreateInstance(typeof(T));
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(ex2.Message ?? "");
                    return default;
                }
            }
        }

        private void GetFromLocalData()
        {
            var path = MediaHelper.StoreLocation("CacheData.json");
            // The embedded strings are turned into JSON by replacing every '~' with a double quote
            // before writing. This means no literal tilde survives into the file.
            var jsonString = ReviewData.ReviewJsonData.CacheData.Replace("~", "\"");
            File.WriteAllText(path, jsonString);

            path = MediaHelper.StoreLocation("CacheTransactions.json");
            jsonString = ReviewData.ReviewJsonData.TransactionData.Replace("~", "\"");
            File.WriteAllText(path, jsonString);
        }
    }
}
