/*
 * Asks the API to refresh the licensing status and returns the new status. The query has no
 * fields. Its handler sets the licensing repository's base URI and access token, calls
 * RefreshLicensingStatus, and on success unwraps the ApiWrapper's Data as a
 * LicenseStatusViewModel. Failure statuses go through ReturnFailure.
 */
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using static SYRINOR.Mobile.Helpers.StaticValues;

namespace SYRINOR.Mobile.Queries
{
    public class GetRefreshLicensingResult : IQuery<LicenseStatusViewModel>
    {
        public GetRefreshLicensingResult()
        {
        }

        internal sealed class GetRefreshLicensingStatusHandler : BaseQueryHandler, IQueryHandler<GetRefreshLicensingResult, LicenseStatusViewModel>
        {
            private readonly LicensingRepo licensingRepo;
            public GetRefreshLicensingStatusHandler()
            {
                licensingRepo = new LicensingRepo(new RestApiSettings());
            }

            public async Task<Result<LicenseStatusViewModel>> Handle(GetRefreshLicensingResult query)
            {
                // The URI comes from Preferences, with StaticValues.ApiUri as the fallback. The
                // token is read from secure storage on each call, so a token stored later is used
                // on the next call.
                licensingRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                licensingRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                var response = await licensingRepo.RefreshLicensingStatus();

                return response.IsSuccessStatusCode
                       ? Result.Success(JsonConvert.DeserializeObject<ApiWrapper<LicenseStatusViewModel>>(await response.Content.ReadAsStringAsync()).Data)
                       : await ReturnFailure<LicenseStatusViewModel>(response);
            }
        }
    }
}
