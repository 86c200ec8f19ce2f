/*
 * Declares language calls; GetLanguageAsync yields only a bool ServiceResult, while
 * GetAllLanguagesAsync returns the list with no ServiceResult wrapper.
 */
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface ILanguageService
    {
        Task<ServiceResult<bool>> GetLanguageAsync();

        Task<List<Language>> GetAllLanguagesAsync();
    }
}
