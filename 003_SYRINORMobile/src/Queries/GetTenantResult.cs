/*
 * Loads one tenant by id from the API and returns the response body as a string. The handler sets
 * the tenant repository's base URI from Preferences and its access token from secure storage, then
 * calls GetByIdAsync with TenantId. Non-success statuses go through ReturnFailure.
 */
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Xamarin.Essentials;
using static SYRINOR.Mobile.Helpers.StaticValues;

namespace SYRINOR.Mobile.Queries
{
    public class GetTenantResult : IQuery<string>
    {
        public GetTenantResult(int tenantId)
        {
            TenantId = tenantId;
        }

        public int TenantId { get; set; }

        internal sealed class GetTenantResultHandler : BaseQueryHandler, IQueryHandler<GetTenantResult, string>
        {
            private readonly TenantRepo tenantRepo;
            public GetTenantResultHandler()
            {
                tenantRepo = new TenantRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetTenantResult query)
            {
                // These settings are reassigned on each call because the repository lives as long
                // as the handler.
                tenantRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                tenantRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                var response = await tenantRepo.GetByIdAsync(query.TenantId);

                return response.IsSuccessStatusCode
                       ? Result.Success(await response.Content.ReadAsStringAsync())
                       : await ReturnFailure<string>(response);
            }
        }
    }
}
