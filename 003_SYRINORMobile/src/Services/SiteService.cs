/*
 * Downloads the site list as JSON, unwraps its data from the API wrapper into the shared site
 * cache, saves that cache and returns the cached list.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using SYRINOR.Mobile.Utils;

namespace SYRINOR.Mobile.Services
{
    public class SiteService : ServiceBase, ISiteService
    {
        public SiteService()
        {
            GetSiteResult = App.GetService<IQueryHandler<GetSiteResult, string>>();
        }

        private IQueryHandler<GetSiteResult, string> GetSiteResult { get; }
        public async Task<ServiceResult<List<Site>>> GetAllAsync()
        {
            try
            {
                var result = await GetSiteResult.Handle(new GetSiteResult());
                if (result.IsSuccess)
                {
                    ApiWrapper<List<Site>> wrapper = JsonConvert.DeserializeObject<ApiWrapper<List<Site>>>(result.Value);

                    // Replaces the whole cached list on success; a failed query leaves the cache
                    // untouched, so the return below gives the previous sites.
                    CacheService.CacheSites.Sites = wrapper.Data;
                    await CacheService.SaveCacheSites();
                }

                return new ServiceResult<List<Site>>(null)
                {
                    Value = CacheService.CacheSites.Sites
                };
            }
            catch (Exception ex)
            {
                // Any exception, including a JSON parse failure, is logged and returned as the
                // result's error message.
                App.Log(MethodInfo.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<List<Site>>(ex.Message);
            }
        }
    }
}
