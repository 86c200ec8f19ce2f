// Another user's device while the app runs: signs in to the sign-in stand-in with the code grant
// and calls the server's API as that user, for jobs in which someone else acts.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SYRINOR.Tests.Host
{
    /// <summary>
    /// Each instance signs in once, in its constructor, and keeps the bearer token on its one
    /// client for all later calls.
    /// </summary>
    public sealed class OtherUser
    {
        /// <summary>
        /// The token exchange must send the same redirect_uri that the authorize request sent.
        /// </summary>
        const string Callback = "tests://callback";
        readonly HttpClient client;

        public OtherUser(HostFixture fixture, string username)
        {
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(fixture.ServerUrl) };
            var location = client.GetAsync($"/connect/authorize?response_type=code&client_id=tests&state=s&redirect_uri={Callback}&login_hint={username}").Result.Headers.Location.ToString();
            // The code is taken from the redirect's query and unescaped before it is posted back.
            var code = Uri.UnescapeDataString(Regex.Match(location, "code=([^&]+)").Groups[1].Value);
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["grant_type"] = "authorization_code", ["code"] = code, ["redirect_uri"] = Callback, ["client_id"] = "tests" });
            var token = JObject.Parse(client.PostAsync("/connect/token", form).Result.Content.ReadAsStringAsync().Result);
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)token["access_token"]);
        }

        /// <summary>
        /// GetStringAsync throws on a status that is not a success, and only the envelope's "data"
        /// member is returned.
        /// </summary>
        public JToken Get(string path) => JObject.Parse(client.GetStringAsync(path).Result)["data"];

        public JToken Post(string path, object body)
        {
            var answer = client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result;
            // A failing status throws before the body is parsed, so callers never see an error
            // body as data.
            return JObject.Parse(answer.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result)["data"];
        }

        /// <summary>Starts a Leave Request (process 1) with the app's routing request; it goes to the managers.</summary>
        public long StartLeave(string reason, int urgencyId = 1) => (long)Post("/api/v2/Routing", new
        {
            ProcessId = 1,
            RoutingActionId = 7,
            RoleId = 1,
            TransactionData = new { TransactionData = new Dictionary<string, object>
            {
                ["3001"] = new[] { new Dictionary<string, object> { ["30001"] = "Annual", ["30002"] = "2025-07-01", ["30004"] = "3", ["30005"] = reason } },
                ["3002"] = new[] { new Dictionary<string, object> { ["30011"] = urgencyId } },
            } },
        });
    }
}
