/*
 * Fetches language data from the API as raw JSON text: one language for a culture code, or every
 * language when the code is left empty. The handler sets the API address and stored token before
 * each call and routes failures through ReturnFailure.
 */
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Queries
{
    public class GetLanguageResult : IQuery<string>
    {
        /// <summary>
        /// Defaults to an empty code, which makes the query list all languages.
        /// </summary>
        public GetLanguageResult(string cultureCode = "")
        {
            CulcureCode = cultureCode;
        }

        public string CulcureCode { get; }

        internal sealed class GetLanguageResultHandler : BaseQueryHandler, IQueryHandler<GetLanguageResult, string>
        {
            private readonly LanguageRepo languageRepo;

            public GetLanguageResultHandler()
            {
                languageRepo = new LanguageRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetLanguageResult query)
            {
                string appSettings = Preferences.Get("ApiUri", StaticValues.ApiUri);
                languageRepo.RestService.RestApiSettings.BaseUri = appSettings;

                var settings = languageRepo.RestService.RestApiSettings;
                settings.OAthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                var response = await GetRepoResultAsync(query);

                if (response.IsSuccessStatusCode)
                {
                    var responseResult = await response.Content.ReadAsStringAsync();
                    // Returned unparsed; whether it holds one language or a list depends on which
                    // endpoint was called.
                    return Result.Success(responseResult);
                }

                return await ReturnFailure<string>(response);
            }

            private async Task<HttpResponseMessage> GetRepoResultAsync(GetLanguageResult query)
            {
                // A null or empty value selects GetAllAsync; any other value, such as fr-FR, is
                // sent as is to GetLanguageFromCode.
                if (!string.IsNullOrEmpty(query.CulcureCode))
                {
                    return await languageRepo.GetLanguageFromCode(query.CulcureCode);
                }
                else
                {
                    return await languageRepo.GetAllAsync();
                }
            }
        }
    }
}
