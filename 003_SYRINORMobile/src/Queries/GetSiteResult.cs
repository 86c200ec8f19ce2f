/*
 * Sends site requests to the API and returns the raw response body. The same query type lists,
 * updates or creates sites depending on the Site it carries. Since the constructor takes nothing,
 * that Site is assigned through the public setter. The handler sets the repository's URI and token
 * first and sends non-success statuses to ReturnFailure.
 */
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Xamarin.Essentials;
using static SYRINOR.Mobile.Helpers.StaticValues;

namespace SYRINOR.Mobile.Queries
{
    public class GetSiteResult : IQuery<string>
    {
        public Site Site { get; set; }
        public GetSiteResult()
        {
        }

        internal sealed class GetSiteResultHandler : BaseQueryHandler, IQueryHandler<GetSiteResult, string>
        {
            private readonly SiteRepo siteRepo;
            public GetSiteResultHandler()
            {
                siteRepo = new SiteRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetSiteResult query)
            {
                siteRepo.RestService.RestApiSettings.BaseUri = Preferences.Get("ApiUri", ApiUri);
                siteRepo.RestService.RestApiSettings.OAthToken = await SecureStorage.GetAsync(AccessToken);

                // The response of whichever call was chosen decides success or failure, whatever
                // the operation.
                var response = await GetSiteResultAsync(query);

                return response.IsSuccessStatusCode
                       ? Result.Success(await response.Content.ReadAsStringAsync())
                       : await ReturnFailure<string>(response);
            }

            private async Task<System.Net.Http.HttpResponseMessage> GetSiteResultAsync(GetSiteResult query)
            {
                // A null Site lists all sites. A SiteId above zero, e.g. 12, updates that site;
                // zero or a negative id creates a new one.
                return query.Site == null
                       ? await siteRepo.GetAllAsync()
                       : query.Site.SiteId > 0
                           ? await siteRepo.Update(query.Site)
                           : await siteRepo.Create(query.Site);
            }
        }
    }
}
