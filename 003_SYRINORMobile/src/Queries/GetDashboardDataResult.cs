/*
 * Loads dashboard data either by numeric id or by name and, on success, hands it back as a list of
 * dictionaries. Which constructor was used decides both the endpoint and how the body is parsed.
 * The id path returns the API's list as is, while the named path wraps one Dashboard object so
 * callers get the same shape. Address and token are refreshed before each request.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Queries
{
    public class GetDashboardDataResult : IQuery<List<Dictionary<string, object>>>
    {
        public GetDashboardDataResult(int id)
        {
            Id = id;
        }

        public GetDashboardDataResult(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Get-only, so it is fixed at construction. Name can still be changed afterwards, which
        /// switches the endpoint.
        /// </summary>
        public int Id { get; }
        public string Name { get; set; }

        internal sealed class GetDashboardDataResultHandler : BaseQueryHandler,
            IQueryHandler<GetDashboardDataResult, List<Dictionary<string, object>>>
        {
            private readonly DashboardRepo dashboardRepo;

            public GetDashboardDataResultHandler()
            {
                dashboardRepo = new DashboardRepo(new RestApiSettings());
            }

            public async Task<Result<List<Dictionary<string, object>>>> Handle(GetDashboardDataResult query)
            {
                string appSettings = Preferences.Get("ApiUri", StaticValues.ApiUri);
                dashboardRepo.RestService.RestApiSettings.BaseUri = appSettings;

                var settings = dashboardRepo.RestService.RestApiSettings;
                settings.OAthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                var response = await GetRepoResultAsync(query);

                if (response.IsSuccessStatusCode)
                {
                    var responseResult = await response.Content.ReadAsStringAsync();

                    // Must match the test in GetRepoResultAsync so the body is parsed as the shape
                    // that endpoint returns.
                    if (string.IsNullOrEmpty(query.Name))
                    {
                        var json = JsonConvert.DeserializeObject<ApiWrapper<List<Dictionary<string, object>>>>(responseResult);
                        return Result.Success(json.Data);
                    }
                    else
                    {
                        var json = JsonConvert.DeserializeObject<ApiWrapper<Dashboard>>(responseResult);
                        // For example, a query named "Sales" yields a one-element list holding {
                        // "data": <Dashboard> }.
                        var dictionaryData = new List<Dictionary<string, object>> { new Dictionary<string, object> { { "data", json.Data } } };
                        return Result.Success(dictionaryData);
                    }
                }

                return await ReturnFailure<List<Dictionary<string, object>>>(response);
            }

            private async Task<HttpResponseMessage> GetRepoResultAsync(GetDashboardDataResult query)
            {
                // A null or empty Name selects the id endpoint. With the name constructor Id stays
                // 0, and with the id constructor Name stays null.
                if (string.IsNullOrEmpty(query.Name))
                {
                    return await dashboardRepo.GetDashboardDataByIdAsync(query.Id);
                }

                return await dashboardRepo.GetDashboardDataNamedAsync(query.Name);
            }
        }
    }
}
