/*
 * Account operations, each asynchronous and wrapped in ServiceResult: identity login, logout and
 * refresh, user login and update, tenant lookup and tenant switch. The alias makes Tenant mean the
 * Core model.
 */
using System.Threading.Tasks;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Models;
using Tenant = SYRINOR.Core.Models.Tenant;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IAccountService
    {
        Task<ServiceResult<User>> IdentityLoginAsync();
        Task<ServiceResult<bool>> IdentityLogoutAsync();
        /// <summary>
        /// IdentityRetryQueryDecorator reruns a failed query only when this call succeeds with the
        /// value true.
        /// </summary>
        Task<ServiceResult<bool>> RefreshIdentity();
        Task<ServiceResult<User>> LoginUserAsync();
        Task<ServiceResult<Tenant>> GetTenantByIdAsync(int tenantId);
        Task<ServiceResult<User>> ChangeTenantAsync(int tenantId);
        Task<ServiceResult<User>> UpdateUserAsync(User user);
    }
}
