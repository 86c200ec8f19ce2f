/*
 * Reads languages under api/Language: the whole list, or one language whose culture code forms the
 * entire path segment.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class LanguageRepo : RepoBase
    {
        public LanguageRepo(RestApiSettings settings) : base(settings)
        {

        }

        public override string Extension => "api/Language";

        public async Task<HttpResponseMessage> GetAllAsync()
        {
            return await RestService.Get("GetAllAsync");
        }

        public async Task<HttpResponseMessage> GetLanguageFromCode(string cultureCode)
        {
            // No action name is added, so "en-US" requests api/Language/en-US; an empty code
            // yields api/Language itself, because SetUri drops the slash for an empty function.
            return await RestService.Get($"{cultureCode}");
        }
    }
}
