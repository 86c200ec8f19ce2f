/*
 * Reads one tenant by id with a GET, e.g. id 3 requests api/Tenant/GetByIdAsync?id=3 relative to
 * the base URI.
 */
using System.Net.Http;
using System.Threading.Tasks;
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;

namespace SYRINOR.APIClient.Repo
{
    public class TenantRepo : RepoBase
    {
        public TenantRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/Tenant";

        public async Task<HttpResponseMessage> GetByIdAsync(int tenantId)
        {
            return await RestService.Get($"GetByIdAsync?id={tenantId}");
        }
    }
}
