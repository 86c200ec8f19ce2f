/*
 * Turns an unsuccessful HTTP response into a failed Result whose message the query handlers pass
 * back to their callers. The message starts as the response's reason phrase and is replaced by the
 * first API error from the JSON body when one can be read.
 */
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.Mobile.Models;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;

namespace SYRINOR.Mobile.Queries
{
    public class BaseQueryHandler
    {
        public async Task<Result<T>> ReturnFailure<T>(HttpResponseMessage response)
        {
            string responseString = response.ReasonPhrase;

            if (responseString != "Unauthorized" && response.Content != null)
            {
                var responseContent = await response.Content.ReadAsStringAsync();

                if (!string.IsNullOrEmpty(responseContent))
                {
                    try
                    {
                        var errors = JsonConvert.DeserializeObject<ApiError>(responseContent).Errors;

                        foreach (var error in errors)
                        {
                            // Entries that already carry the prefix are skipped. For example,
                            // reason "Bad Request" with errors ["Name required"] gives "Api error:
                            // Name required". If every entry is skipped, the reason phrase stays.
                            if (!error.Contains("Api error"))
                            {
                                responseString = $"Api error: {error}";
                                break;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        responseString = $"{responseString}\r\n{ex.Message}";
                    }
                }
            }

            return Result.Failure<T>(responseString);
        }
    }
}
