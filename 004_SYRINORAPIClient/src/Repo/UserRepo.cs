/*
 * Updates a user by sending it as a JSON PUT to api/User/UpdateUser and returning the unread
 * response.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class UserRepo : RepoBase
    {
        public UserRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/User";

        public async Task<HttpResponseMessage> UpdateUser(User user)
        {
            return await RestService.Put("UpdateUser", user);
        }
    }
}
