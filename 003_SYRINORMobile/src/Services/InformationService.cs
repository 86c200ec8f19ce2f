/*
 * Refreshes the about-screen data and the licensing status from query handlers into the shared
 * cache data, saving the cache after each successful fetch. Both methods return the cached value
 * rather than the fresh result, so a failed fetch still yields whatever was stored before as a
 * success.
 */
using System;
using System.Threading.Tasks;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using Newtonsoft.Json;

namespace SYRINOR.Mobile.Services
{
    public class InformationService : ServiceBase, IInformationService
    {
        /// <summary>
        /// Public and settable, filled from the service locator in the constructor.
        /// </summary>
        public IQueryHandler<GetAboutModelResult, AboutViewModel> GetAboutModelResult { get; set; }
        public IQueryHandler<GetRefreshLicensingResult, LicenseStatusViewModel> GetRefreshLicensingResult { get; set; }

        public InformationService()
        {
            GetAboutModelResult = App.GetService<IQueryHandler<GetAboutModelResult, AboutViewModel>>();
            GetRefreshLicensingResult = App.GetService<IQueryHandler<GetRefreshLicensingResult, LicenseStatusViewModel>>();
        }


        /// <summary>
        /// A handler failure is not reported: the caller gets the AboutViewModel the cache already
        /// holds, wrapped as a success value.
        /// </summary>
        public async Task<ServiceResult<AboutViewModel>> GetAboutViewModelAsync()
        {
            try
            {
                var result = await GetAboutModelResult.Handle(new GetAboutModelResult());
                if (result.IsSuccess)
                {
                    CacheService.CacheData.AboutViewModel = result.Value;
                    await CacheService.SaveCacheData();
                }

                return new ServiceResult<AboutViewModel>
                {
                    Value = CacheService.CacheData.AboutViewModel
                };
            }
            catch (Exception e)
            {
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<AboutViewModel>(e.Message);
            }
        }

        /// <summary>
        /// Same cache-first flow: a failed refresh returns the last saved LicenseStatusViewModel
        /// with no error.
        /// </summary>
        public async Task<ServiceResult<LicenseStatusViewModel>> GetLicenseStatusViewModelAsync()
        {
            try
            {
                var result = await GetRefreshLicensingResult.Handle(new GetRefreshLicensingResult());
                if (result.IsSuccess)
                {
                    CacheService.CacheData.LicenseStatusViewModel = result.Value;
                    await CacheService.SaveCacheData();
                }

                return new ServiceResult<LicenseStatusViewModel>
                {
                    Value = CacheService.CacheData.LicenseStatusViewModel
                };
            }
            catch (Exception e)
            {
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<LicenseStatusViewModel>(e.Message);
            }
        }
    }
}
