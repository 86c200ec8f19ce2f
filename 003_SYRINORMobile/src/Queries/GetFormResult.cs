/*
 * Fetches one workflow form by its id and returns it inside a Result. The handler sets the API
 * address and stored token on its repository, requests the form and unwraps the ApiWrapper
 * envelope. A non-success status and a body that cannot be parsed both end in ReturnFailure.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Form = SYRINOR.Core.Models.Workflow.Form;

namespace SYRINOR.Mobile.Queries
{
    public class GetFormResult : IQuery<Form>
    {
        /// <summary>
        /// Public mutable field, read only when the handler builds the request.
        /// </summary>
        public long FormId;

        public GetFormResult(long formId)
        {
            FormId = formId;
        }

        internal sealed class FormResultHandler : BaseQueryHandler, IQueryHandler<GetFormResult, Form>
        {
            private readonly FormRepo formRepo;

            public FormResultHandler()
            {
                formRepo = new FormRepo(new RestApiSettings());
            }

            public async Task<Result<Form>> Handle(GetFormResult query)
            {
                string appSettings = Preferences.Get("ApiUri", StaticValues.ApiUri);
                formRepo.RestService.RestApiSettings.BaseUri = appSettings;

                var settings = formRepo.RestService.RestApiSettings;
                settings.OAthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                var response = await GetRepoResultAsync(query);

                if (response.IsSuccessStatusCode)
                {
                    var responseResult = await response.Content.ReadAsStringAsync();

                    try
                    {
                        var json = JsonConvert.DeserializeObject<ApiWrapper<Form>>(responseResult);
                        return Result.Success(json.Data);
                    }
                    catch (Exception ex)
                    {
                        // After logging, control falls through to ReturnFailure. The caller then
                        // gets a failed Result built from the reason phrase and body of this
                        // successful-status response, rather than an exception.
                        System.Console.WriteLine(ex.Message ?? "");
                    }
                }

                return await ReturnFailure<Form>(response);
            }

            private async Task<HttpResponseMessage> GetRepoResultAsync(GetFormResult query)
            {
                return await formRepo.GetFormByIdAsync(query.FormId);
            }
        }
    }
}
