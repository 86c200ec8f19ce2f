/*
 * Drives the REST client against a real HttpListener on a loopback port and checks what reaches
 * the wire. Serve answers exactly one request with 200 and flattens it into a single string, so
 * each call in a test is paired with a Serve started just before it. The other two tests use no
 * listener and check which status codes the service answers with when sending fails or the request
 * cannot be built.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SYRINOR.APIClient.Repo;
using SYRINOR.APIClient.Services;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using Xunit;

namespace SYRINOR.Tests.APIClient
{
    public class RestServiceTests
    {
        /// <summary>
        /// Binding to port 0 lets the system pick a free port. Stopping the probe releases that
        /// port so a listener can take it.
        /// </summary>
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Answers one request on a local port and returns "METHOD path|Authorization|body".
        /// </summary>
        static async Task<string> Serve(HttpListener listener)
        {
            var context = await listener.GetContextAsync();
            // The whole body is read so the POST test can check the JSON it carried.
            var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
            context.Response.StatusCode = 200;
            context.Response.Close();
            return $"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath}|{context.Request.Headers["Authorization"]}|{body}";
        }

        [Fact]
        public async Task RepoCallsGoToItsExtensionWithTheBearerToken()
        {
            var baseUri = $"http://127.0.0.1:{FreePort()}";
            using var listener = new HttpListener();
            listener.Prefixes.Add(baseUri + "/");
            listener.Start();
            var repo = new SiteRepo(new RestApiSettings { BaseUri = baseUri, OAthToken = "tok" });

            // Serve is started before the call so the listener is already waiting when the request
            // arrives.
            var served = Serve(listener);
            Assert.Equal(HttpStatusCode.OK, (await repo.GetAllAsync()).StatusCode);
            // A GET carries no body, so the flattened string ends right after the token.
            Assert.Equal("GET /api/v2/Site/GetAllAsync|Bearer tok|", await served);

            served = Serve(listener);
            await repo.Create(new Site { SiteName = "North" });
            var post = await served;
            Assert.StartsWith("POST /api/v2/Site|Bearer tok|", post);
            Assert.Contains("\"SiteName\":\"North\"", post);
        }

        [Fact]
        public async Task ASendFailureAnswersNotFoundWithTheMessage()
        {
            // Nothing listens on this fresh port, so sending fails, and the test expects NotFound
            // with a non-empty message in the body.
            var service = new RestService(new RestApiSettings { BaseUri = $"http://127.0.0.1:{FreePort()}", Extension = "api/Form" });
            var response = await service.Post("x", new object());
            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            Assert.NotEmpty(await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task AGetThatCannotBeBuiltAnswersBadGateway()
        {
            // Null settings leave nothing to build the request from, and the test expects
            // BadGateway rather than an exception.
            var response = await new RestService(null).Get("x");
            Assert.Equal(HttpStatusCode.BadGateway, response.StatusCode);
        }
    }
}
