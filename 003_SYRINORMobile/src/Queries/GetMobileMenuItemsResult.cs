/*
 * Fetches the mobile menu items for one security group from the API. The query carries only the
 * group id. Its nested handler points the security group repository at the stored API address and
 * access token, calls it, and turns the response into a Result. A success body is read as an
 * ApiWrapper and only its Data is returned; other statuses go through the base handler's
 * ReturnFailure.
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
    public class GetMobileMenuItemsResult : IQuery<MobileMenuItemsViewModel>
    {
        public GetMobileMenuItemsResult(int securityGroupId)
        {
            SecurityGroupId = securityGroupId;
        }

        public int SecurityGroupId { get; }

        internal sealed class GetMobileMenuItemsResultHandler : BaseQueryHandler, IQueryHandler<GetMobileMenuItemsResult, MobileMenuItemsViewModel>
        {
            private readonly SecurityGroupRepo securityGroupRepo;
            public GetMobileMenuItemsResultHandler()
            {
                // The repository is built once per handler, so its URI and token are reassigned on
                // every Handle call.
                securityGroupRepo = new SecurityGroupRepo(new RestApiSettings());
            }

            public async Task<Result<MobileMenuItemsViewModel>> Handle(GetMobileMenuItemsResult query)
            {

                securityGroupRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                securityGroupRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                // Only the request and the deserialization are guarded: an exception there becomes
                // a failed Result carrying its message, while an error reading storage above
                // propagates.
                try
                {
                    var response = await GetRepoResultAsync(query);

                    return response.IsSuccessStatusCode
                        ? Result.Success(JsonConvert.DeserializeObject<ApiWrapper<MobileMenuItemsViewModel>>(await response.Content.ReadAsStringAsync()).Data)
                        : await ReturnFailure<MobileMenuItemsViewModel>(response);
                }
                catch (System.Exception ex)
                {
                    return Result.Failure<MobileMenuItemsViewModel>(ex.Message);
                }
            }

            private async Task<System.Net.Http.HttpResponseMessage> GetRepoResultAsync(GetMobileMenuItemsResult query)
            {
                return await securityGroupRepo.GetMobileMenuItemsViewModelBySecurityGroupIdAsync(query.SecurityGroupId);
            }
        }
    }
}
