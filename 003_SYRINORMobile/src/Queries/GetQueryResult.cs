/*
 * Runs a query request against the API, or lists queries by category name, and returns the raw
 * response body as a string. Each constructor sets only one of QueryRequest or CategoryName, and
 * the handler picks the repository call by checking QueryRequest first. Non-success responses go
 * to the base handler's ReturnFailure.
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
    public class GetQueryResult : IQuery<string>
    {
        public GetQueryResult(QueryRequest queryRequest)
        {
            QueryRequest = queryRequest;
        }

        public GetQueryResult(string categoryName)
        {
            CategoryName = categoryName;
        }

        public QueryRequest QueryRequest { get; }

        public string CategoryName { get; set; }

        internal sealed class GetQueryResultHandler : BaseQueryHandler, IQueryHandler<GetQueryResult, string>
        {
            private QueryRepo queryRepo;
            public GetQueryResultHandler()
            {

            }

            public async Task<Result<string>> Handle(GetQueryResult query)
            {
                // Here the repository is rebuilt on each call and replaces the field before it
                // gets the stored URI and token.
                queryRepo = new QueryRepo(new RestApiSettings());
                queryRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                queryRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                var response = await GetRepoResultAsync(query);

                return response.IsSuccessStatusCode
                       ? Result.Success(await response.Content.ReadAsStringAsync())
                       : await ReturnFailure<string>(response);
            }

            private async Task<System.Net.Http.HttpResponseMessage> GetRepoResultAsync(GetQueryResult query)
            {
                // A non-null QueryRequest wins; otherwise CategoryName is used, e.g. a query built
                // from "x" lists category x.
                return query.QueryRequest != null
                               ? await queryRepo.GetQueryResultAsync(query.QueryRequest)
                               : await queryRepo.GetAllByCategoryNameAsync(query.CategoryName);
            }
        }
    }
}
