/*
 * Asks the server to refresh licensing status. The extension starts with a slash, so HttpClient
 * resolves it from the host root, ignoring any path in the base URI.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class LicensingRepo : RepoBase
    {
        public LicensingRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"/api/Licensing";

        public async Task<HttpResponseMessage> RefreshLicensingStatus()
        {
            return await RestService.Get("RefreshLicensingStatus");
        }
    }
}
