/*
 * Posts a UserLocation to the API and returns the location the server sends back. The handler sets
 * the repository's base URI and access token and calls PostUserLocation. On success it
 * deserializes the whole body straight into UserLocation, not through an ApiWrapper as the menu
 * and licensing queries do; other statuses go through ReturnFailure.
 */
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using static SYRINOR.Mobile.Helpers.StaticValues;

namespace SYRINOR.Mobile.Queries
{
    public class GetUserLocationResult : IQuery<UserLocation>
    {
        public GetUserLocationResult(UserLocation userLocation)
        {
            UserLocation = userLocation;
        }

        public UserLocation UserLocation { get; set; }

        internal sealed class GetUserLocationResultHandler : BaseQueryHandler, IQueryHandler<GetUserLocationResult, UserLocation>
        {
            private readonly UserLocationRepo userLocationRepo;
            public GetUserLocationResultHandler()
            {
                userLocationRepo = new UserLocationRepo(new RestApiSettings());
            }

            public async Task<Result<UserLocation>> Handle(GetUserLocationResult query)
            {
                userLocationRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                userLocationRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                // The query's UserLocation is sent as given, and its public setter lets callers
                // change it before the query is handled.
                var response = await userLocationRepo.PostUserLocation(query.UserLocation);

                return response.IsSuccessStatusCode
                       ? Result.Success(JsonConvert.DeserializeObject<UserLocation>(await response.Content.ReadAsStringAsync()))
                       : await ReturnFailure<UserLocation>(response);
            }
        }
    }
}
