/*
 * Fetches the about view model from the API as a Result. The handler points its repository at the
 * configured API address, attaches the stored access token and calls the endpoint. On success it
 * unwraps the data envelope; otherwise it delegates to ReturnFailure.
 */
using System.Net.Http;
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
    public class GetAboutModelResult : IQuery<AboutViewModel>
    {
        internal sealed class GetAboutModelResultHandler : BaseQueryHandler,
            IQueryHandler<GetAboutModelResult, AboutViewModel>
        {
            private readonly AboutRepo aboutRepo;

            public GetAboutModelResultHandler()
            {
                aboutRepo = new AboutRepo(new RestApiSettings());
            }

            public async Task<Result<AboutViewModel>> Handle(GetAboutModelResult query)
            {
                // Read on every call, so a changed ApiUri preference applies without recreating
                // the handler; StaticValues.ApiUri is the fallback when none is saved.
                var appSettings = Preferences.Get("ApiUri", StaticValues.ApiUri);
                aboutRepo.RestService.RestApiSettings.BaseUri = appSettings;

                var settings = aboutRepo.RestService.RestApiSettings;
                settings.OAthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                var response = await aboutRepo.GetAboutViewModel();

                if (response.IsSuccessStatusCode)
                {
                    var responseResult = await response.Content.ReadAsStringAsync();
                    // The body is expected as an ApiWrapper envelope, and only its Data is
                    // returned.
                    var json = JsonConvert.DeserializeObject<ApiWrapper<AboutViewModel>>(responseResult);
                    var data = json.Data;

                    return Result.Success(data);
                }

                return await ReturnFailure<AboutViewModel>(response);
            }
        }
    }
}
