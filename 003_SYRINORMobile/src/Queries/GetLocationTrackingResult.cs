/*
 * Retrieves the location-tracking view model from the API as a Result. The query carries no
 * parameters. Its handler points the repository at the configured API address, attaches the stored
 * access token and calls a single endpoint. It then either unwraps the ApiWrapper data or returns
 * ReturnFailure's message.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Queries
{
    public class GetLocationTrackingResult : IQuery<LocationTrackingViewModel>
    {
        /// <summary>
        /// No state: every query of this type leads to the same request.
        /// </summary>
        public GetLocationTrackingResult()
        {
        }

        internal sealed class GetLocationTrackingResultHandler : BaseQueryHandler, IQueryHandler<GetLocationTrackingResult, LocationTrackingViewModel>
        {
            private readonly LocationTrackingRepo locationTrackingRepo;

            public GetLocationTrackingResultHandler()
            {
                locationTrackingRepo = new LocationTrackingRepo(new RestApiSettings());
            }

            public async Task<Result<LocationTrackingViewModel>> Handle(GetLocationTrackingResult query)
            {
                string appSettings = Preferences.Get("ApiUri", StaticValues.ApiUri);
                locationTrackingRepo.RestService.RestApiSettings.BaseUri = appSettings;

                var settings = locationTrackingRepo.RestService.RestApiSettings;
                // Read on every call, so a token refreshed after the handler was created is used;
                // if none is stored the value is null.
                settings.OAthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                var response = await locationTrackingRepo.GetLocationTrackingViewModel();

                if (response.IsSuccessStatusCode)
                {
                    var responseResult = await response.Content.ReadAsStringAsync();
                    // Only the envelope's Data is kept; any other wrapper fields are dropped.
                    var json = JsonConvert.DeserializeObject<ApiWrapper<LocationTrackingViewModel>>(responseResult);
                    var data = json.Data;

                    return Result.Success(data);
                }

                return await ReturnFailure<LocationTrackingViewModel>(response);
            }
        }
    }
}
