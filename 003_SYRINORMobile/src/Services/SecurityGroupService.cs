/*
 * Fetches mobile menu items for security groups through a query handler, stores them in the shared
 * cache, saves the cache and announces the change over MessagingCenter under
 * "MobileMenuItemsViewModel". One method serves a single group, and the other merges the menus of
 * several groups. Both return whatever the cache holds afterwards, so a failed query yields the
 * previously cached menu, and only a thrown exception gives an error result.
 */
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using SYRINOR.Mobile.Utils;
using Xamarin.Forms;
using System.Linq;

namespace SYRINOR.Mobile.Services
{
    public class SecurityGroupService : ServiceBase, ISecurityGroupService
    {
        public SecurityGroupService()
        {
            GetMobileMenuItemsResult = App.GetService<IQueryHandler<GetMobileMenuItemsResult, MobileMenuItemsViewModel>>();
        }
        private IQueryHandler<GetMobileMenuItemsResult, MobileMenuItemsViewModel> GetMobileMenuItemsResult { get; }
        public async Task<ServiceResult<MobileMenuItemsViewModel>> GetMobileMenuItemsViewModelBySecurityGroupIdAsync(int securityGroupId)
        {
            try
            {
                var getResult = await GetMobileMenuItemsResult.Handle(new GetMobileMenuItemsResult(securityGroupId));
                if (getResult.IsSuccess)
                {
                    // The cache is saved before subscribers are notified, so a listener reads the
                    // new menu; this overload sends no payload.
                    CacheService.CacheData.MobileMenuItemsViewModel = getResult.Value;
                    await CacheService.SaveCacheData();


                    MessagingCenter.Send<object>(this, "MobileMenuItemsViewModel");
                }
                // Read from the cache, so a failed query returns the last saved menu, which may be
                // null.
                return new ServiceResult<MobileMenuItemsViewModel>(null)
                {
                    Value = CacheService.CacheData.MobileMenuItemsViewModel
                };
            }
            catch (Exception ex)
            {
                App.Log(MethodInfo.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<MobileMenuItemsViewModel>(ex.Message);
            }
        }

        public async Task<ServiceResult<MobileMenuItemsViewModel>> GetMobileMenuItemsViewModelBySecurityGroupListAsync(List<Core.Models.SecurityGroupUser> securityGroupUserList)
        {
            try
            {
                MobileMenuItemsViewModel viewModel = null;
                foreach (var securityGroup in securityGroupUserList)
                {
                    var getResult = await GetMobileMenuItemsResult.Handle(new GetMobileMenuItemsResult(securityGroup.SecurityGroupId));
                    if (getResult.IsSuccess)
                    {
                        // The first successful group's view model becomes the merge target, and
                        // later groups only add items to it. Example: group A gives items (FormId
                        // 1, RoutingId 1) and (2, 1), group B gives (2, 1) and (3, 2); the merged
                        // menu holds (1, 1), (2, 1) and (3, 2).
                        if (viewModel == null)
                        {
                            viewModel = getResult.Value;
                        }
                        else 
                        {
                          foreach (var res in getResult.Value.MobileMenuItems)
                            {
                                var toAdd = viewModel.MobileMenuItems.ToList();
                                // Each candidate is checked against the list as updated so far, so
                                // an item repeated inside a later group's own result is also added
                                // only once.
                                var exist = viewModel.MobileMenuItems.ToList().Find(x => x.FormId == res.FormId && x.RoutingId == res.RoutingId);
                                if (exist == null)
                                {
                                    toAdd.Add(res);
                                    viewModel.MobileMenuItems = toAdd;
                                }
                            }
                        }
                    }
                    // Runs inside the loop, so once a group has succeeded, the cache is saved and
                    // the message, carrying the merged model as payload, is sent again for that
                    // group and for each group after it.
                    if(viewModel != null)
                    {
                        CacheService.CacheData.MobileMenuItemsViewModel = viewModel;
                        await CacheService.SaveCacheData();

                        MessagingCenter.Send<object, object>(this, "MobileMenuItemsViewModel", CacheService.CacheData.MobileMenuItemsViewModel);
                    }
                }
                return new ServiceResult<MobileMenuItemsViewModel>(null)
                {
                    Value = CacheService.CacheData.MobileMenuItemsViewModel
                };
            }
            catch (Exception ex)
            {
                App.Log(MethodInfo.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<MobileMenuItemsViewModel>(ex.Message);
            }
        }
    }
}
