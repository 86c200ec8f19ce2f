/*
 * Loads translations for the user's culture into the cached translation list, and lists the
 * languages the server offers. Both use one handler keyed by a culture code: the user's code
 * fetches translations, and an empty string fetches the language list.
 */
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYRINOR.Core.DTO;

namespace SYRINOR.Mobile.Services
{
    public class LanguageService : ServiceBase, ILanguageService
    {
        public IQueryHandler<GetLanguageResult, string> GetLanguageResult { get; set; }

        public LanguageService()
        {
            GetLanguageResult = App.GetService<IQueryHandler<GetLanguageResult, string>>();
        }
        public async Task<ServiceResult<bool>> GetLanguageAsync()
        {
            try
            {
                // CacheData.User and its Language must be set. A null there throws, and the catch
                // returns it as an error result.
                var result = await GetLanguageResult.Handle(new GetLanguageResult(CacheService.CacheData.User.Language.CultureCode));
                if (result.IsSuccess)
                {
                    // The raw response string is mapped straight onto TranslationList and saved
                    // before success is reported.
                    CacheService.CacheData.TranslationList = JsonConvert.DeserializeObject<TranslationList>(result.Value);
                    await CacheService.SaveCacheData();
                    return new ServiceResult<bool>
                    {
                        Value = true
                    };
                }
                else
                {
                    return new ServiceResult<bool>(result.Error);
                }
            }
            catch (Exception e)
            {
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<bool>(e.Message);
            }
        }

        /// <summary>
        /// Never throws. It starts from one built-in English entry, which is returned when the call
        /// fails, throws, or gets a response without "data".
        /// </summary>
        public async Task<List<Language>> GetAllLanguagesAsync()
        {
            var languageList = new List<Language>
            {
                new Language
                {
                    Id = 47,
                    LanguageId = 47,
                    LanguageName = "English - South Africa",
                    CultureCode = "en-ZA"
                }
            };

            try
            {
                var result = await GetLanguageResult.Handle(new GetLanguageResult(""));
                if (result.IsSuccess)
                {
                    var jsonString = result.Value;
                    // A plain substring test. Any response text containing "data" is deserialized
                    // as an ApiWrapper, and its Data replaces the default list, even when Data is
                    // null.
                    if (jsonString.Contains("data"))
                    {
                        var jsonObj = JsonConvert.DeserializeObject<ApiWrapper<List<Language>>>(jsonString);
                        languageList = jsonObj.Data;
                    }
                }
            }
            catch (Exception e)
            {
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), e.Message ?? "", true);
            }

            return languageList;
        }
    }
}
