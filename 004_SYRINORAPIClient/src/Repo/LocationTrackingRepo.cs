/*
 * Loads location-tracking setup with a GET to api/LocationTrackingSetup/GetSetupSettings; the
 * method name differs from the server action it calls.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class LocationTrackingRepo : RepoBase
    {
        public LocationTrackingRepo(RestApiSettings settings) : base(settings)
        {
        }
        public override string Extension => $"api/LocationTrackingSetup";

        public async Task<HttpResponseMessage> GetLocationTrackingViewModel()
        {
            return await RestService.Get("GetSetupSettings");
        }
    }
}
