/*
 * Supplies the About screen with license data and keeps it in the app cache for one calendar day.
 * GetAboutViewModel uses the cached AboutViewModel when it was saved today. Otherwise it downloads
 * and re-caches the model, and after any failure it falls back to a fresh download. It then writes
 * one valid-license flag to Preferences. GetLicenseListView reads the model held in the
 * AboutViewModel property, loading it first if it is null, and turns the license type and status
 * lists into display rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Views;
using SYRINOR.Core.ViewModels;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Logic
{
    public class AboutLogic : LogicBase
    {
        /// <summary>
        /// Last model produced by GetAboutViewModel, shared with GetLicenseListView. It stays null
        /// when nothing could be loaded.
        /// </summary>
        private AboutViewModel AboutViewModel { get; set; }

        /// <summary>
        /// Returns the cached or downloaded model, or null when neither is available.
        /// downloadLatest first replaces only the license status inside the cached model.
        /// </summary>
        public async Task<AboutViewModel> GetAboutViewModel(bool downloadLatest = false)
        {
            try
            {
                // The status service is called once to test for a result and again to get the
                // value that is stored. A null LicenseValidation or AboutViewModel makes the
                // assignment throw, and the catch below then downloads the full model.
                if (downloadLatest)
                {
                    if (await RefreshLicensingStatus() != null)
                    {
                        CacheService.CacheData.LicenseValidation.AboutViewModel.LicenseStatusViewModel =
                            await RefreshLicensingStatus();
                    }
                    
                }

                if (CacheService.CacheData.LicenseValidation.AboutViewModel != null)
                {
                    // The cache counts as fresh only on the same calendar date, so a model cached
                    // at 23:59 is downloaded again at 00:00.
                    if (CacheService.CacheData.LicenseValidation.Date.Date != DateTime.Now.Date)
                    {
                        AboutViewModel = await DownloadAboutViewModel();
                        // The new model and today's date replace the whole LicenseValidation entry
                        // before the cache is persisted.
                        CacheService.CacheData.LicenseValidation = new LicenseValidation()
                            {Date = DateTime.Now, AboutViewModel = AboutViewModel};
                        await CacheService.SaveCacheData();
                    }
                    else
                    {
                        AboutViewModel = CacheService.CacheData.LicenseValidation.AboutViewModel;
                    }
                }
                else
                {
                    AboutViewModel = await DownloadAboutViewModel();
                    CacheService.CacheData.LicenseValidation = new LicenseValidation()
                        {Date = DateTime.Now, AboutViewModel = AboutViewModel};
                    await CacheService.SaveCacheData();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
                // Any failure above ends here. This path writes the cache only when the download
                // succeeded, so otherwise the earlier cache is left as it was.
                AboutViewModel = await DownloadAboutViewModel();
                if (AboutViewModel != null)
                {
                    CacheService.CacheData.LicenseValidation = new LicenseValidation()
                        {Date = DateTime.Now, AboutViewModel = AboutViewModel};
                    await CacheService.SaveCacheData();
                }
            }

            // The license is valid only when the users, transactions and monthly-transactions
            // checks all pass. For example, valid users and transactions but a failed monthly
            // check store false. A null model throws on the first check, so no preference is
            // written.
            var valid = true;
            try
            {
                if (!AboutViewModel.LicenseStatusViewModel.IsUsersValid)
                {
                    valid = false;
                }
                else if (!AboutViewModel.LicenseStatusViewModel.IsTransactionsValid)
                {
                    valid = false;
                }
                else if (!AboutViewModel.LicenseStatusViewModel.IsTransactionsMonthValid)
                {
                    valid = false;
                }

                Preferences.Set(StaticValues.ValidLicense, valid);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }

            if (AboutViewModel == null)
            {
                return null;
            }

            var json = JsonConvert.SerializeObject(AboutViewModel);
            return AboutViewModel;
        }

        /// <summary>
        /// Unwraps the service result, mapping an unsuccessful response to null.
        /// RefreshLicensingStatus does the same for the license status alone.
        /// </summary>
        private async Task<AboutViewModel> DownloadAboutViewModel()
        {
            var response = await InformationService.GetAboutViewModelAsync();

            if (response.IsSuccess)
            {
                return response.Value;
            }

            return null;
        }


        private async Task<LicenseStatusViewModel> RefreshLicensingStatus()
        {
            var response = await InformationService.GetLicenseStatusViewModelAsync();
            if (response.IsSuccess)
            {
                return response.Value;
            }

            return null;
        }

        /// <summary>
        /// Builds rows for one license group. "Tenant" reads positions 0 to 2 and "Portal" reads
        /// positions 3 to 5 of the parallel type and status lists. Any other type returns an empty
        /// list.
        /// </summary>
        public async Task<List<LicenseListModel>> GetLicenseListView(string type)
        {
            if (AboutViewModel == null)
            {
                await GetAboutViewModel();
            }

            var licenseListModels = new List<LicenseListModel>();
            // These reads sit outside the try, so if the model is still null after the reload
            // above, the exception reaches the caller.
            var licenseSatatuses = AboutViewModel.LicenseStatusViewModel.LicenseStatusList.ToList();
            var licenseTypes = AboutViewModel.LicenseStatusViewModel.LicenseTypeList.ToList();
            try
            {
                if (type == "Tenant")
                {
                    // Index i pairs licenseTypes[i] with licenseSatatuses[i]. A list shorter than
                    // needed throws; the outer catch handles it and the rows built so far are
                    // returned.
                    for (var i = 0; i < 3; i++)
                    {
                        var model = new LicenseListModel();
                        model.LicenseHeading = licenseTypes[i].LicenseTypeName;
                        // A message ending " of the cap." is shortened to end with just "."
                        model.CapLeft = licenseSatatuses[i].Message.Replace(" of the cap.", ".");

                        try
                        {
                            // A null WhenUpdated makes Value throw. The row is still added, only
                            // without a date.
                            model.LastCheckedDate = licenseSatatuses[i].WhenUpdated.Value.ToString(StaticValues.DateFormat);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message ?? "");
                        }
                        
                        model.IsValid = ValueHelper.Translate(null, "Is valid", "Is valid") + ":";
                        model.Cap = ValueHelper.Translate(null, "Cap", "Cap") + ":";
                        model.LastChecked = ValueHelper.Translate(null, "When Updated", "When Updated") + ":";

                        // Positions 0, 1 and 2 map to the users, transactions and
                        // monthly-transactions flags. Only a failing check sets an image; passing
                        // rows keep the model's default IsValidSource.
                        if (i == 0)
                        {
                            if (!AboutViewModel.LicenseStatusViewModel.IsUsersValid)
                            {
                                model.IsValidSource = "about_IsNotValid.png";
                            }
                        }
                        else if (i == 1)
                        {
                            if (!AboutViewModel.LicenseStatusViewModel.IsTransactionsValid)
                            {
                                model.IsValidSource = "about_IsNotValid.png";
                            }
                        }
                        else if (i == 2)
                        {
                            if (!AboutViewModel.LicenseStatusViewModel.IsTransactionsMonthValid)
                            {
                                model.IsValidSource = "about_IsNotValid.png";
                            }
                        }

                        licenseListModels.Add(model);
                    }
                }
                else if (type == "Portal")
                {
                    for (var i = 3; i < 6; i++)
                    {
                        var model = new LicenseListModel();
                        model.LicenseHeading = licenseTypes[i].LicenseTypeName;
                        model.CapLeft = licenseSatatuses[i].Message.Replace(" of the cap.", ".");
                        
                        try
                        {
                            model.LastCheckedDate = licenseSatatuses[i].WhenUpdated.Value.ToString(StaticValues.DateFormat);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message ?? "");
                        }
                        
                        model.IsValid = ValueHelper.Translate(null, "Is valid", "Is valid") + ":";
                        model.Cap = ValueHelper.Translate(null, "Cap", "Cap") + ":";
                        model.LastChecked = ValueHelper.Translate(null, "When Updated", "When Updated") + ":";

                        // Positions 3, 4 and 5 map to the portal users, portal transactions and
                        // portal monthly-transactions flags.
                        if (i == 3)
                        {
                            if (!AboutViewModel.LicenseStatusViewModel.IsPortalUsersValid)
                            {
                                model.IsValidSource = "about_IsNotValid.png";
                            }
                        }
                        else if (i == 4)
                        {
                            if (!AboutViewModel.LicenseStatusViewModel.IsPortalTransactionsValid)
                            {
                                model.IsValidSource = "about_IsNotValid.png";
                            }
                        }
                        else if (i == 5)
                        {
                            if (!AboutViewModel.LicenseStatusViewModel.IsPortalTransactionsMonthValid)
                            {
                                model.IsValidSource = "about_IsNotValid.png";
                            }
                        }

                        licenseListModels.Add(model);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }


            return licenseListModels;
        }
    }
}
