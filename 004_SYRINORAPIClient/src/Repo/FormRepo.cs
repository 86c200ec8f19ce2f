/*
 * Reads a single form by id from the versioned api/v2/Form extension, e.g. id 7 becomes
 * api/v2/Form/GetFormByIdAsync?formId=7.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class FormRepo : RepoBase
    {
        public FormRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => "api/v2/Form";

        public async Task<HttpResponseMessage> GetFormByIdAsync(long id)
        {
            return await RestService.Get($"GetFormByIdAsync?formId={id}");
        }
    }
}
