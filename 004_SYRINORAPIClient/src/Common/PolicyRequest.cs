/*
 * Carries one HTTP call's relative path, optional body and verb from RestService to its
 * dispatcher.
 */
using System.Net.Http;
using SYRINOR.APIClient.Enums;


namespace SYRINOR.APIClient.Common
{
    public class PolicyRequest
    {
        public string Uri { get; set; }
        public HttpContent Content { get; set; }
        public RequestType RequestType { get; set; }
    }
}
