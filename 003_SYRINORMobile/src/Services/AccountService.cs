/*
 * Wraps the identity, account, tenant and user query handlers as ServiceResult calls for the app.
 * A sign-in runs the identity step first; only when it succeeds does LoginUserAsync post a login
 * request, and CacheLoginResult turns the answer into the cached user and tenant list. A tenant
 * switch goes through the same account handler and caching path, while a user update replaces only
 * the cached user. Exceptions inside the methods are logged and come back as a failed result that
 * carries their message, so callers check IsFailure instead of catching.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Tenant = SYRINOR.Core.Models.Tenant;

namespace SYRINOR.Mobile.Services
{
    /// <summary>
    /// Signs the user in and out through the identity server, and loads, switches and updates the
    /// user on the API. A login or tenant switch replaces the cached user and tenant list.
    /// </summary>
    public class AccountService : ServiceBase, IAccountService
    {
        /// <summary>
        /// The handlers are resolved once, here, from the app's service locator; the properties are
        /// get-only, so they cannot be replaced afterwards.
        /// </summary>
        public AccountService()
        {
            GetIdentityResult = App.GetService<IQueryHandler<GetIdentityResult, IdentityResult>>();
            GetAccountResult = App.GetService<IQueryHandler<GetAccountResult, string>>();
            GetTenantResult = App.GetService<IQueryHandler<GetTenantResult, string>>();
            GetUserResult = App.GetService<IQueryHandler<GetUserResult, string>>();
        }

        private IQueryHandler<GetIdentityResult, IdentityResult> GetIdentityResult { get; }
        private IQueryHandler<GetAccountResult, string> GetAccountResult { get; }
        private IQueryHandler<GetTenantResult, string> GetTenantResult { get; }
        private IQueryHandler<GetUserResult, string> GetUserResult { get; }

        /// <summary>
        /// The identity error (no internet, OnResume, ...) is returned as it is, so the login page
        /// can tell them apart.
        /// </summary>
        public async Task<ServiceResult<User>> IdentityLoginAsync()
        {
            try
            {
                // A failed identity step returns at this point, so no account request is ever sent
                // without a successful sign-in.
                var result = await GetIdentityResult.Handle(new GetIdentityResult(OidcTask.Login));
                if (result.IsFailure)
                {
                    return new ServiceResult<User>(result.Error);
                }

                return await LoginUserAsync();
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<User>(ex.Message);
            }
        }

        public async Task<ServiceResult<bool>> IdentityLogoutAsync()
        {
            // Logout and refresh differ only in the OIDC task; both report true or the identity
            // error through HandleIdentity.
            return await HandleIdentity(OidcTask.Logout);
        }

        public async Task<ServiceResult<bool>> RefreshIdentity()
        {
            return await HandleIdentity(OidcTask.Refresh);
        }

        public async Task<ServiceResult<User>> LoginUserAsync()
        {
            try
            {
                // NetworkHelper builds the request body. CacheLoginResult parses the answer, and
                // any JSON parse error it raises is caught by the catch below.
                var loginRequest = await NetworkHelper.GenerateLoginRequest();
                return await CacheLoginResult(await GetAccountResult.Handle(new GetAccountResult(loginRequest)));
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<User>(ex.Message);
            }
        }

        public async Task<ServiceResult<Tenant>> GetTenantByIdAsync(int tenantId)
        {
            try
            {
                // Tenant lookups are not cached. If the wrapper's Data is missing, the call still
                // succeeds, with a null Value.
                var result = await GetTenantResult.Handle(new GetTenantResult(tenantId));
                if (result.IsFailure)
                {
                    return new ServiceResult<Tenant>(result.Error);
                }

                return new ServiceResult<Tenant>
                {
                    Value = JsonConvert.DeserializeObject<ApiWrapper<Tenant>>(result.Value).Data
                };
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<Tenant>(ex.Message);
            }
        }

        public async Task<ServiceResult<User>> ChangeTenantAsync(int tenantId)
        {
            try
            {
                // Switching tenant posts only {"TenantId": id} to the same account handler that
                // login uses. The answer therefore has the login shape, and it replaces both the
                // cached user and the cached tenant list.
                var tenant = new Dictionary<string, int> { { "TenantId", tenantId } };
                return await CacheLoginResult(await GetAccountResult.Handle(new GetAccountResult(tenant)));
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<User>(ex.Message);
            }
        }

        /// <summary>
        /// Returns the user as the server stored it, and caches it.
        /// </summary>
        public async Task<ServiceResult<User>> UpdateUserAsync(User user)
        {
            try
            {
                var result = await GetUserResult.Handle(new GetUserResult(user));
                if (result.IsFailure)
                {
                    return new ServiceResult<User>(result.Error);
                }

                var updatedUser = JsonConvert.DeserializeObject<ApiWrapper<User>>(result.Value).Data;
                // A successful answer with no data becomes the translated no-user message, and the
                // cache is left as it was.
                if (updatedUser == null)
                {
                    return new ServiceResult<User>(ValueHelper.Translate("toast", "noUserFound", AppResources.toast_NoUserFound));
                }

                // Only the user is replaced; the tenant list cached by the last login or tenant
                // switch stays as it is.
                CacheService.CacheData.User = updatedUser;
                await CacheService.SaveCacheData();
                return new ServiceResult<User> { Value = updatedUser };
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<User>(ex.Message);
            }
        }

        /// <summary>
        /// True means the identity step succeeded.
        /// </summary>
        private async Task<ServiceResult<bool>> HandleIdentity(OidcTask oidcTask)
        {
            try
            {
                var result = await GetIdentityResult.Handle(new GetIdentityResult(oidcTask));
                return result.IsSuccess
                       ? new ServiceResult<bool> { Value = true }
                       : new ServiceResult<bool>(result.Error);
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<bool>(ex.Message);
            }
        }

        /// <summary>
        /// Reads a LoginUser or ChangeTenant answer, {"data":{"user":User,"tenants":[{"item1":id,
        /// "item2":name}]}}, into the cache. Without a user nothing is cached.
        /// </summary>
        private async Task<ServiceResult<User>> CacheLoginResult(CSharpFunctionalExtensions.Result<string> result)
        {
            if (result.IsFailure)
            {
                return new ServiceResult<User>(result.Error);
            }

            // A missing "data" or "user" both end as a null user. Text that is not JSON throws
            // here and is handled by the calling method's catch.
            var data = JObject.Parse(result.Value)["data"] as JObject;
            var user = data?["user"]?.ToObject<User>();
            if (user == null)
            {
                return new ServiceResult<User>(ValueHelper.Translate("toast", "noUserFound", AppResources.toast_NoUserFound));
            }

            // A missing tenants array becomes an empty list, so GetTenantsFromLoginResult always
            // receives a list, never null.
            var tenants = data["tenants"]?.ToObject<List<Tuple<int, string>>>() ?? new List<Tuple<int, string>>();
            // The user and the tenant list are both set before one SaveCacheData call, so a single
            // save writes both of them together.
            CacheService.CacheData.User = user;
            CacheService.CacheData.Tenants = ValueHelper.GetTenantsFromLoginResult(tenants);
            await CacheService.SaveCacheData();
            return new ServiceResult<User> { Value = user };
        }
    }
}
