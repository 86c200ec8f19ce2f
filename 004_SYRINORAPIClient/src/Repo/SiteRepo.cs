/*
 * Lists, creates and updates sites under api/v2/Site through RestService.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class SiteRepo : RepoBase
    {
        public SiteRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/v2/Site";

        public async Task<HttpResponseMessage> GetAllAsync()
        {
            return await RestService.Get("GetAllAsync");
        }

        public async Task<HttpResponseMessage> Create(Site site)
        {
            // An empty function makes SetUri return the bare extension, so create is a POST and
            // update a PUT to api/v2/Site itself, with the Site serialized as JSON.
            return await RestService.Post(string.Empty, site);
        }

        public async Task<HttpResponseMessage> Update(Site site)
        {
            return await RestService.Put(string.Empty, site);
        }
    }
}
