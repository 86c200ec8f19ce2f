/*
 * Declares asynchronous calls that post a UserLocation and get it back in a ServiceResult, and
 * that fetch the location tracking view model.
 */
using System.Threading.Tasks;
using SYRINOR.Core.Models;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface ILocationService
    {
        Task<ServiceResult<UserLocation>> PostUserLocationAsync(UserLocation userLocation);

        Task<ServiceResult<LocationTrackingViewModel>> GetLocationTrackingViewModelAsync();
    }
}
