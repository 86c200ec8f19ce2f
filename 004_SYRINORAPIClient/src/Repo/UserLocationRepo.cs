/*
 * Posts a UserLocation as JSON to the bare api/UserLocation extension; the empty function string
 * leaves no action segment in the path.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class UserLocationRepo : RepoBase
    {
        public UserLocationRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/UserLocation";

        public async Task<HttpResponseMessage> PostUserLocation(UserLocation userLocation)
        {
            return await RestService.Post(string.Empty, userLocation);
        }
    }
}
