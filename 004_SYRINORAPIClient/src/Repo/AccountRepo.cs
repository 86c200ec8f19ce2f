/*
 * Sends account calls under api/Account, each as a JSON POST through RestService.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class AccountRepo : RepoBase
    {
        public AccountRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/Account";

        public async Task<HttpResponseMessage> LoginUser(LoginRequest loginRequest)
        {
            return await RestService.Post("LoginUser", loginRequest);
        }

        public async Task<HttpResponseMessage> ChangeTenant(Dictionary<string, int> tenant)
        {
            // The dictionary must hold a "TenantId" key or the indexer throws
            // KeyNotFoundException; the id travels in both the query string and the serialized
            // body, e.g. {TenantId: 5} posts to api/Account/ChangeTenant?TenantId=5.
            return await RestService.Post($"ChangeTenant?TenantId={tenant["TenantId"]}", tenant);
        }
    }
}
