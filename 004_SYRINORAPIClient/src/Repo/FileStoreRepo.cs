/*
 * Exposes file-store calls under api/FileStore: token and metadata lookups use RestService's JSON
 * verbs, uploads its multipart helpers, and downloads its WebClient helpers, which write straight
 * to a local path.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.Core.DTO;
using System.Net.Http;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Repo
{
    public class FileStoreRepo : RepoBase
    {
        public FileStoreRepo(RestApiSettings settings) : base(settings)
        {
        }

        public override string Extension => "api/FileStore";

        public async Task<HttpResponseMessage> GenerateOneTimeAccessToken(int id)
        {
            return await RestService.Get($"GenerateOneTimeAccessToken/{id}");
        }

        public async Task<HttpResponseMessage> DownloadFile(string parameters, string path)
        {
            // parameters is appended after DownloadFile/ exactly as given, so it must already hold
            // whatever segments or query the server expects; the response body is only the local
            // path.
            return await RestService.DownloadFile($"DownloadFile/" + parameters, path);
        }

        public async Task<HttpResponseMessage> UploadFile(string fileLocation)
        {
            return await RestService.UploadFile(fileLocation);
        }

        public async Task<HttpResponseMessage> UploadFile(byte[] bytes, string fileLocation)
        {
            return await RestService.UploadFile(bytes, fileLocation);
        }

        public async Task<HttpResponseMessage> GetByIdAsync(long id)
        {
            return await RestService.Get($"GetByIdAsync?id={id}");
        }

        /// <summary>
        /// uri is absolute and skips the base URI, Extension and bearer token used by the other
        /// calls.
        /// </summary>
        public async Task<HttpResponseMessage> DownloadFileByUriAsync(string uri, string fileLocation)
        {
            return await RestService.DownloadFileByUriAsync(uri, fileLocation);
        }
    }
}
