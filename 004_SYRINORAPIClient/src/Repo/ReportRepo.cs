/*
 * Posts a report request as JSON to api/Report/GetReportDataAsync and hands back the raw response
 * for the caller to read the report data.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class ReportRepo : RepoBase
    {
        public ReportRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => $"api/Report";

        public async Task<HttpResponseMessage> GetReportDataAsync(ReportRequest reportRequest)
        {
            return await RestService.Post("GetReportDataAsync", reportRequest);
        }
    }
}
