/*
 * Declares one asynchronous call that returns a list of workflow Sites inside a ServiceResult.
 */
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface ISiteService
    {
        Task<ServiceResult<List<Site>>> GetAllAsync();
    }
}
