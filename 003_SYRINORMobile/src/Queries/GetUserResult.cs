/*
 * Sends a User to the API's update call and returns the response body as a string. The query holds
 * only the user. The handler sets the repository's base URI and access token before each call and
 * passes non-success statuses to ReturnFailure.
 */
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Xamarin.Essentials;
using static SYRINOR.Mobile.Helpers.StaticValues;

namespace SYRINOR.Mobile.Queries
{
    public class GetUserResult : IQuery<string>
    {
        public GetUserResult(User user)
        {
            User = user;
        }

        public User User { get; }

        internal sealed class GetUserResultHandler : BaseQueryHandler, IQueryHandler<GetUserResult, string>
        {
            private readonly UserRepo userRepo;
            public GetUserResultHandler()
            {
                userRepo = new UserRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetUserResult query)
            {
                userRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                userRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                // Every query of this type performs an update, and the body comes back unparsed.
                var response = await userRepo.UpdateUser(query.User);

                return response.IsSuccessStatusCode
                       ? Result.Success(await response.Content.ReadAsStringAsync())
                       : await ReturnFailure<string>(response);
            }
        }
    }
}
