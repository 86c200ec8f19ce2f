/*
 * Fetches report data for a ReportRequest and returns the response body as an unparsed string. The
 * handler reuses one report repository and sets its base URI and access token before each request.
 * Success yields Result.Success with the body; other statuses go through the base handler's
 * ReturnFailure.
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
    public class GetReportResult : IQuery<string>
    {
        public GetReportResult(ReportRequest reportRequest)
        {
            ReportRequest = reportRequest;
        }

        public ReportRequest ReportRequest { get; }

        internal sealed class GetReportResultHandler : BaseQueryHandler, IQueryHandler<GetReportResult, string>
        {
            private readonly ReportRepo reportRepo;
            public GetReportResultHandler()
            {
                reportRepo = new ReportRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetReportResult query)
            {
                reportRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                reportRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                // ReportRequest is passed as given, and the caller has to deserialize the returned
                // string.
                var response = await reportRepo.GetReportDataAsync(query.ReportRequest);

                return response.IsSuccessStatusCode
                       ? Result.Success(await response.Content.ReadAsStringAsync())
                       : await ReturnFailure<string>(response);
            }
        }
    }
}
