/*
 * Declares one asynchronous version check that returns a plain bool, not a ServiceResult.
 */
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IReviewService
    {
        Task<bool> ValidateVersion();
    }
}
