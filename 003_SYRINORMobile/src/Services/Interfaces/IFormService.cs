/*
 * Declares one asynchronous lookup of a workflow Form by its long id, wrapped in a ServiceResult.
 */
using System.Threading.Tasks;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IFormService
    {
        Task<ServiceResult<Form>> GetFormByIdAsync(long formId);
    }
}
