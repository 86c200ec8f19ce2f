/*
 * Declares two asynchronous reads, one for the about view model and one for license status, each
 * wrapped in a ServiceResult.
 */
using System.Threading.Tasks;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IInformationService
    {
        Task<ServiceResult<AboutViewModel>> GetAboutViewModelAsync();

        Task<ServiceResult<LicenseStatusViewModel>> GetLicenseStatusViewModelAsync();
    }
}
