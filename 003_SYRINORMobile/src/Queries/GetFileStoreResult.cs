/*
 * Covers file-store operations against the API behind one string-returning query: one-time-token
 * download, download by URI, metadata lookup, and upload from bytes or from StoreLocation. Each
 * constructor fills a different subset of properties, and GetRepoResultAsync checks them in a
 * fixed order to choose the call. Handle loads the API address and access token first, then
 * returns the raw response body or a ReturnFailure result.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Queries
{
    public class GetFileStoreResult : IQuery<string>
    {
        public GetFileStoreResult(int id, string storeLocation)
        {
            AccessTokenId = id;
            StoreLocation = storeLocation;
        }

        public GetFileStoreResult(FileStore fileStore)
        {
            FileStore = fileStore;
        }

        /// <summary>
        /// With no arguments this leaves StoreLocation empty and Bytes null, which reaches the
        /// upload call at the end of the dispatch chain.
        /// </summary>
        public GetFileStoreResult(string storeLocation = "", byte[] bytes = null)
        {
            StoreLocation = storeLocation;
            Bytes = bytes;
        }

        public GetFileStoreResult(string downloadUri, string storeLocation)
        {
            DownloadUri = downloadUri;
            StoreLocation = storeLocation;
        }

        public int AccessTokenId { get; }
        public FileStore FileStore { get; }
        public string StoreLocation { get; }

        byte[] Bytes { get; }
        string DownloadUri { get; }

        internal sealed class GetFileStoreResultHandler : BaseQueryHandler,
            IQueryHandler<GetFileStoreResult, string>
        {
            private readonly FileStoreRepo fileStoreRepo;

            public GetFileStoreResultHandler()
            {
                fileStoreRepo = new FileStoreRepo(new RestApiSettings());
            }

            public async Task<Result<string>> Handle(GetFileStoreResult query)
            {
                string appSettings = Preferences.Get("ApiUri", StaticValues.ApiUri);
                fileStoreRepo.RestService.RestApiSettings.BaseUri = appSettings;

                var settings = fileStoreRepo.RestService.RestApiSettings;
                settings.OAthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                var response = await GetRepoResultAsync(query);

                if (response.IsSuccessStatusCode)
                {
                    var responseResult = await response.Content.ReadAsStringAsync();
                    return Result.Success(responseResult);
                }

                return await ReturnFailure<string>(response);
            }

            private async Task<HttpResponseMessage> GetRepoResultAsync(GetFileStoreResult query)
            {
                // Checked first, so an id above zero wins over any other property; the other
                // constructors leave it at 0.
                if (query.AccessTokenId > 0)
                {
                    // Two-step download: for example, id 5 first asks for a one-time token, then
                    // downloads "<token>/5" into StoreLocation. A failed token response is
                    // returned as is for Handle to report.
                    var response = await fileStoreRepo.GenerateOneTimeAccessToken(query.AccessTokenId);

                    if (response.IsSuccessStatusCode)
                    {
                        // The body must be a JSON object with a oneTimeToken key; otherwise the
                        // dictionary indexer throws KeyNotFoundException.
                        var responseResult = JsonConvert.DeserializeObject<Dictionary<string, string>>(await response.Content.ReadAsStringAsync());
                        response = await fileStoreRepo.DownloadFile($"{responseResult["oneTimeToken"]}/{query.AccessTokenId}", query.StoreLocation);
                    }

                    return response;
                }
                else if (!string.IsNullOrEmpty(query.DownloadUri))
                {
                    return await fileStoreRepo.DownloadFileByUriAsync(query.DownloadUri, query.StoreLocation);
                }
                else if (query.FileStore != null)
                {
                    // Only the FileStoreId of the FileStore is sent; its other fields are not used
                    // here.
                    return await fileStoreRepo.GetByIdAsync(query.FileStore.FileStoreId);
                }
                else if (query.Bytes != null)
                {
                    return await fileStoreRepo.UploadFile(query.Bytes, query.StoreLocation);
                }

                // Reached when nothing else is set: uploads using StoreLocation alone.
                return await fileStoreRepo.UploadFile(query.StoreLocation);
            }
        }
    }
}
