/*
 * Lets the user view, search and switch tenants from the cached tenant list. GetTenantList and
 * SearchTenant only read CacheService.CacheData.Tenants. ConfirmSwitchTenant asks the account
 * service to change tenant, refreshes chart data on success and then calls Close, which restyles
 * the app and pops the ChangeTenant popup. IsProcessing is shared by both methods, so further
 * confirms are ignored while one runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.PopUps;
using Xamarin.Forms;
using Tenant = SYRINOR.Mobile.Models.Tenant;

namespace SYRINOR.Mobile.Logic
{
    public class ChangeTenantLogic : LogicBase
    {
        public ChangeTenantLogic()
        {
            // The resource lookup is not guarded. Only the main-page cast below is wrapped, so a
            // main page of another type just logs.
            ActiveColor = (Color) Application.Current.Resources["PrimaryColor"];
            try
            {
                MainPage = (MainPage)Application.Current.MainPage;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
            
        }

        public User User { get; set; }

        private Color ActiveColor { get; }
        
        private bool IsProcessing { get; set; }

        /// <summary>
        /// Marks the current user's tenant by changing SelectedSource on the cached object itself,
        /// so the mark stays for later calls.
        /// </summary>
        public List<Tenant> GetTenantList()
        {
            try
            {
                var tenant = CacheService.CacheData.Tenants.Find(x =>
                    x.TenantId == CacheService.CacheData.User.TenantId);
                if (tenant != null)
                {
                    tenant.SelectedSource = "new_Workflows_Invert.png";
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
            
            return CacheService.CacheData.Tenants;
        }

        /// <summary>
        /// Case-insensitive substring match on TenantName; for example, "north" finds "North Site".
        /// An empty or null query, or any exception such as a null name, returns the whole cached
        /// list.
        /// </summary>
        public List<Tenant> SearchTenant(string str)
        {
            var cacheService = App.GetService<ICacheService>();
            var list = new List<Tenant>();
            
            try
            {
                if (string.IsNullOrEmpty(str))
                {
                    return cacheService.CacheData.Tenants;
                }
                
                var tenantList = new List<Tenant>();
                
                foreach (var res in cacheService.CacheData.Tenants)
                {
                    if (res.TenantName.ToLower().Contains(str.ToLower()))
                    {
                        tenantList.Add(res);
                    }
                }

                return tenantList;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
                return cacheService.CacheData.Tenants;
            }
        }

        public async void ConfirmSwitchTenant(Tenant selectedTenant)
        {
            if (selectedTenant != null)
            {
                // Confirms are dropped while an earlier one on this instance is still in progress.
                if (!IsProcessing)
                {
                    IsProcessing = true;
                    var response = true;
                    // Choosing the current tenant skips the server call and counts as success.
                    if (CacheService.CacheData.User.Tenant.TenantId != selectedTenant.TenantId)
                    {
                        response = false;
                        response = (await AccountService.ChangeTenantAsync(selectedTenant.TenantId)).IsSuccess;
                    }

                    if (response)
                    {
                        await QueryService.GetChartData();
                    }
                    else
                    {
                        VisualHelper.Toast(ValueHelper.Translate("tenant", "error", AppResources.toast_cantChangeTenant), "syrinor_icon.png", false);
                        // A failure still closes the popup, but only after a 2000 ms wait.
                        await MainPageHelper.Wait(2000);
                    }

                    Close();

                    // Close has already set IsProcessing to true before its first await, so this
                    // line is what releases the guard after a confirm.
                    IsProcessing = false;
                }

            }
            else
            {
                VisualHelper.Toast(
                   ValueHelper.Translate("toast", "selectTenant", "Select the tenant to log into"), "syrinor_icon.png", false);
            }
        }

        public async void Close()
        {
            try
            {
                // Setting the flag blocks new confirms while the popup closes. A failing
                // SetAppStyle is logged, and the popup is still popped.
                IsProcessing = true;
                MainPageHelper.SetAppStyle(CacheService.CacheData.User, "LandingPage");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
            
            await App.PopPopup(typeof(ChangeTenant));
        }

        public TranslationList GetTranslationList()
        {
            return CacheService.CacheData.TranslationList;
        }
    }
}
