/*
 * Declares two asynchronous lookups of the mobile menu items view model. One is keyed by a single
 * security group id and the other by a list of SecurityGroupUser entries.
 */
using System.Threading.Tasks;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface ISecurityGroupService
    {
        Task<ServiceResult<MobileMenuItemsViewModel>> GetMobileMenuItemsViewModelBySecurityGroupIdAsync(int securityGroupId);

        Task<ServiceResult<MobileMenuItemsViewModel>> GetMobileMenuItemsViewModelBySecurityGroupListAsync(System.Collections.Generic.List<Core.Models.SecurityGroupUser> securityGroupUserList);
    }
}
