/*
 * Turns repo calls into HTTP requests. Get, Post, Put, Delete and the uploads build a
 * PolicyRequest whose path is the repo's Extension plus a function name, and Handle sends it with
 * a fresh HttpClient carrying the base URI and bearer token from the shared settings. Downloads
 * skip Handle and use WebClient with absolute URIs. Failures inside Handle, and any in Get, come
 * back as synthetic responses rather than exceptions, so callers must check the status code.
 */
using SYRINOR.APIClient.Common;
using SYRINOR.APIClient.Enums;
using SYRINOR.Core.DTO;
using IdentityModel.Client;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace SYRINOR.APIClient.Services
{
    public class RestService
    {
        /// <summary>
        /// Keeps the caller's settings object by reference, so later changes to it, such as another
        /// repo's constructor writing Extension, affect every request this service builds.
        /// </summary>
        public RestService(RestApiSettings settings)
        {
            RestApiSettings = settings;
        }

        public RestApiSettings RestApiSettings { get; set; }

        public async Task<HttpResponseMessage> Get(string function)
        {
            // Of the four verbs only Get wraps its work, so an exception here, e.g. from null
            // settings, becomes a 502 response whose body is the exception message.
            try
            {
                var uri = RestApiSettings.BaseUri;
                uri = SetUri(function);
                var httpRequest = new PolicyRequest { RequestType = RequestType.Get, Uri = uri ?? string.Empty };
                var response = await Handle(httpRequest);
                return response;
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage(HttpStatusCode.BadGateway) { Content = new StringContent(ex.Message, Encoding.UTF8, "application/json") };
            }
        }

        public async Task<HttpResponseMessage> Post(string function, object model)
        {
            // Serialization runs before any request is built, so a model Json.NET cannot serialize
            // throws to the caller instead of producing a response.
            string obj = JsonConvert.SerializeObject(model);
            Console.WriteLine("Posting Object: " + obj);
            var httpRequest = new PolicyRequest
            {
                RequestType = RequestType.Post,
                Uri = SetUri(function) ?? string.Empty,
                Content = new StringContent(obj, Encoding.UTF8, "application/json")
            };
            var response = await Handle(httpRequest);
            return response;
        }

        public async Task<HttpResponseMessage> Put(string function, object model)
        {
            var input = JsonConvert.SerializeObject(model);
            var httpRequest = new PolicyRequest { RequestType = RequestType.Put, Uri = SetUri(function), Content = new StringContent(input, Encoding.UTF8, "application/json") };
            var response = await Handle(httpRequest);
            return response;
        }

        public async Task<HttpResponseMessage> Delete(string function)
        {
            // Sends no body; the path is built the same way as for Get.
            var httpRequest = new PolicyRequest { RequestType = RequestType.Delete, Uri = SetUri(function) };

            var response = await Handle(httpRequest);
            return response;
        }

        public async Task<HttpResponseMessage> DownloadFile(string function, string path)
        {
            var webClient = new WebClient();
            // Joins BaseUri, Extension and function with slashes, e.g. base B, api/FileStore and
            // DownloadFile/5 give B/api/FileStore/DownloadFile/5; no bearer token is attached.
            var uri = RestApiSettings.BaseUri + "/" + RestApiSettings.Extension + "/" + function;
            await webClient.DownloadFileTaskAsync(new Uri(uri), path);
            // The OK response carries the local path as its body, not the downloaded data; a
            // failed download throws rather than returning a status.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(path, Encoding.UTF8, "application/json") };
        }

        public async Task<HttpResponseMessage> UploadFile(string fileLocation)
        {
            // Removes every "File: " occurrence from the path, not only a leading one, before
            // opening the file.
            if (fileLocation.Contains("File: "))
            {
                fileLocation = fileLocation.Replace("File: ", string.Empty);
            }
            FileInfo file = new FileInfo(fileLocation);
            MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent();
            // No try surrounds this, so a missing file throws to the caller.
            StreamContent fileStreamContent = new StreamContent(file.OpenRead());
            const string type = "multipart/form-data";
            fileStreamContent.Headers.ContentType = new MediaTypeHeaderValue(type);
            multipartFormDataContent.Add(fileStreamContent, "file", file.Name ?? string.Empty);
            // Three fixed form fields, each "0", go with every upload; the file itself travels
            // under the form name "file".
            multipartFormDataContent.Add(new StringContent("0"), "transactionTypeId");
            multipartFormDataContent.Add(new StringContent("0"), "processId");
            multipartFormDataContent.Add(new StringContent("0"), "formId");

            // The path skips SetUri but gives the same result, e.g. api/FileStore/UploadFile,
            // relative to the base address Handle sets.
            var httpRequest = new PolicyRequest
            {
                RequestType = RequestType.Post,
                Uri = RestApiSettings.Extension + "/" + "UploadFile",
                Content = multipartFormDataContent
            };

            var response = await Handle(httpRequest);
            return response;
        }

        /// <summary>
        /// Uploads in-memory bytes; fileLocation need not exist and only supplies the file name,
        /// e.g. C:\docs\a.pdf sends the part with filename a.pdf.
        /// </summary>
        public async Task<HttpResponseMessage> UploadFile(byte[] fileBytes, string fileLocation)
        {
            FileInfo file = new FileInfo(fileLocation);
            MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent();
            StreamContent fileStreamContent = new StreamContent(new MemoryStream(fileBytes));
            const string type = "multipart/form-data";
            fileStreamContent.Headers.ContentType = new MediaTypeHeaderValue(type);
            multipartFormDataContent.Add(fileStreamContent, "file", file.Name);
            multipartFormDataContent.Add(new StringContent("0"), "transactionTypeId");
            multipartFormDataContent.Add(new StringContent("0"), "processId");
            multipartFormDataContent.Add(new StringContent("0"), "formId");
            var httpRequest = new PolicyRequest
            {
                RequestType = RequestType.Post,
                Uri = RestApiSettings.Extension + "/" + "UploadFile",
                Content = multipartFormDataContent
            };

            var response = await Handle(httpRequest);
            return response;
        }

        /// <summary>
        /// Sends one request with a new HttpClient per call, based at BaseUri and carrying
        /// OAthToken as a bearer token. Any exception, such as a malformed BaseUri or a network
        /// failure, becomes a 404 whose body is the exception message, so a 404 may be either a
        /// server answer or a local failure.
        /// </summary>
        private async Task<HttpResponseMessage> Handle(PolicyRequest policyRequest)
        {
            try
            {
                var httpClient = new HttpClient(new HttpClientHandler()
                {
                    ClientCertificateOptions = ClientCertificateOption.Manual
                });
                httpClient.BaseAddress = new Uri(RestApiSettings.BaseUri);

                httpClient.SetBearerToken(RestApiSettings.OAthToken);

                // Logs verb and full path, e.g. Get: B/api/Tenant/GetByIdAsync?id=3.
                Console.WriteLine(string.Format("{0}: {1}/{2}", policyRequest.RequestType, RestApiSettings.BaseUri, policyRequest.Uri));

                switch (policyRequest.RequestType)
                {
                    case RequestType.Get:
                        return await httpClient.GetAsync(policyRequest.Uri);
                    case RequestType.Post:
                        return await httpClient.PostAsync(policyRequest.Uri, policyRequest.Content);
                    case RequestType.Put:
                        return await httpClient.PutAsync(policyRequest.Uri, policyRequest.Content);
                    case RequestType.Delete:
                        return await httpClient.DeleteAsync(policyRequest.Uri);
                    // Reached only for a RequestType value outside its four named members, e.g.
                    // one cast from an integer.
                    default:
                        return new HttpResponseMessage(HttpStatusCode.NotFound);
                }
            }
            catch (Exception ex)
            {
                return new HttpResponseMessage(HttpStatusCode.NotFound) { Content = new StringContent(ex.Message, Encoding.UTF8, "application/json") };
            }
        }

        /// <summary>
        /// Joins Extension and function with a slash; a null or empty function returns the bare
        /// Extension. The result is never null: a null Extension gives "" or "/function".
        /// </summary>
        private string SetUri(string function = null)
        {
            return string.IsNullOrEmpty(function) ? (RestApiSettings.Extension ?? string.Empty) : RestApiSettings.Extension + "/" + function;
        }

        /// <summary>
        /// Downloads from an absolute uri, ignoring BaseUri, Extension and the bearer token, and
        /// returns OK with the local path as body.
        /// </summary>
        public async Task<HttpResponseMessage> DownloadFileByUriAsync(string uri, string path)
        {
            var webClient = new WebClient();
            await webClient.DownloadFileTaskAsync(new Uri(uri), path);
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(path, Encoding.UTF8, "application/json") };
        }
    }
}
