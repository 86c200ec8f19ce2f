/*
 * Wraps the about endpoint: calls go through RestService under the api/About extension, so the
 * single call resolves to api/About/GetAboutViewModel relative to the base URI.
 */
using System.Net.Http;
using System.Threading.Tasks;
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;

namespace SYRINOR.APIClient.Repo
{
    public class AboutRepo : RepoBase
    {
        public AboutRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/About";

        public async Task<HttpResponseMessage> GetAboutViewModel()
        {
            return await RestService.Get("GetAboutViewModel");
        }
    }
}
