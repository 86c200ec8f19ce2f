/*
 * Runs queries under api/Query: a query request is posted as JSON, and query listings are read by
 * category name.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class QueryRepo : RepoBase
    {
        public QueryRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/Query";

        public async Task<HttpResponseMessage> GetQueryResultAsync(QueryRequest queryRequest)
        {
            return await RestService.Post("GetQueryResultAsync", queryRequest);
        }

        public async Task<HttpResponseMessage> GetAllByCategoryNameAsync(string categoryName = "Dashboard")
        {
            // Defaults to the "Dashboard" category; the name is concatenated unencoded, so an
            // empty string sends categoryName= with no value.
            return await RestService.Get("GetAllByCategoryNameAsync?categoryName=" + categoryName);
        }
    }
}
