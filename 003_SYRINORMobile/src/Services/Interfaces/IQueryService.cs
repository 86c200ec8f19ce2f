/*
 * Declares dashboard query calls: running a QueryResult request, listing queries by category, and
 * two calls that return a bare Task, so the caller gets no value back from them.
 */
using System.Threading.Tasks;
using SYRINOR.Mobile.Models;
using SYRINOR.Core.Models;
using System.Collections.Generic;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IQueryService
    {
        Task<ServiceResult<QueryResult>> GetQueryResultAsync(QueryResult queryRequest);
        /// <summary>
        /// When the caller leaves out the argument, the category is "Dashboard".
        /// </summary>
        Task<List<Query>> GetQueriesByCategoryNameAsync(string categoryName = "Dashboard");
        Task GetQueriesFromForm(Form form);
        Task GetChartData();
    }
}
