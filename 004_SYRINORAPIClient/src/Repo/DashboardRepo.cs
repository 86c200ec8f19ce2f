/*
 * Fetches dashboard data under api/Dashboard, either by id through a POST or by name through a
 * GET.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class DashboardRepo : RepoBase
    {
        public DashboardRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/Dashboard";

        public async Task<HttpResponseMessage> GetDashboardDataByIdAsync(int id)
        {
            // The id is sent twice: as the dashboardId query parameter and inside a Dashboard body
            // that carries only that id.
            var dashboard = new Dashboard
            {
                DashboardId = id
            };
            return await RestService.Post($"GetDashboardDataByIdAsync?dashboardId={id}", dashboard);
        }

        public async Task<HttpResponseMessage> GetDashboardDataNamedAsync(string name)
        {
            // The name is concatenated as is, so callers must pass a value already fit for a query
            // string.
            return await RestService.Get("GetByNameAsync?dashboardName=" + name);
        }
    }
}
