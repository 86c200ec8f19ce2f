/*
 * Sends either a login or a tenant-change request to the account API and returns the raw response
 * body as a string Result. The query is built with one of two constructors, and the handler picks
 * the call by which property is set. Configuration and token are loaded before every request, and
 * failures go through ReturnFailure.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Queries
{
    public class GetAccountResult : IQuery<string>
    {
        public GetAccountResult(Dictionary<string, int> tenant)
        {
            Tenant = tenant;
        }

        public GetAccountResult(LoginRequest loginRequest)
        {
            LoginRequest = loginRequest;
        }

        public Dictionary<string, int> Tenant { get; set; }
        public LoginRequest LoginRequest { get; set; }

        internal sealed class GetAccountResultHandler : BaseQueryHandler,
            IQueryHandler<GetAccountResult, string>
        {
            private readonly AccountRepo accountRepo;

            public GetAccountResultHandler()
            {
                accountRepo = new AccountRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetAccountResult query)
            {
                string appSettings = Preferences.Get("ApiUri", StaticValues.ApiUri);
                accountRepo.RestService.RestApiSettings.BaseUri = appSettings;

                var settings = accountRepo.RestService.RestApiSettings;
                // The stored token is attached even for a login request; SecureStorage gives null
                // when no token has been saved yet.
                settings.OAthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                var response = await GetRepoResultAsync(query);

                if (response.IsSuccessStatusCode)
                {
                    var responseResult = await response.Content.ReadAsStringAsync();
                    // No parsing here: the caller receives the JSON text as the server sent it.
                    return Result.Success(responseResult);
                }

                return await ReturnFailure<string>(response);
            }

            private async Task<HttpResponseMessage> GetRepoResultAsync(GetAccountResult query)
            {
                // LoginRequest wins: a query made with the tenant constructor leaves it null and
                // falls through to ChangeTenant.
                if (query.LoginRequest != null)
                {
                    return await accountRepo.LoginUser(query.LoginRequest);
                }

                return await accountRepo.ChangeTenant(query.Tenant);
            }
        }
    }
}
