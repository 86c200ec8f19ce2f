// Stand-in for the phone's browser tab that MainActivity registers for sign-in (ChromeCustomTabsBrowser,
// not in the tree): it opens the start URL against the sign-in server and follows its redirects (and
// self-posting forms) with an HttpClient, keeping cookies as a browser does, until a URL starting with
// the end URL (xamarinformsclients://callback) comes, which it hands back. A sign-out (no end URL) loads
// the end-session page, and then the app resumes as it does on the phone when the tab closes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Browser;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Droid.Services
{
    public class ChromeCustomTabsBrowser : IBrowser
    {
        static CookieContainer cookies = new CookieContainer();

        /// <summary>Forgets the browser's cookies (a fresh device).</summary>
        public static void Reset() => cookies = new CookieContainer();

        /// <summary>Receives each URL the tab opens.</summary>
        public static Action<string> Opened;

        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            var signOut = string.IsNullOrEmpty(options.EndUrl);
            using var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookies, UseCookies = true };
            using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(60) };
            var url = options.StartUrl;
            HttpContent content = null;
            Opened?.Invoke(url);
            try
            {
                for (var hop = 0; hop < 30; hop++)
                {
                    if (!signOut && url.StartsWith(options.EndUrl, StringComparison.OrdinalIgnoreCase))
                        return new BrowserResult { ResultType = BrowserResultType.Success, Response = url };
                    if (!url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                        break;
                    var request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
                    using var response = await client.SendAsync(request, cancellationToken);
                    content = null;
                    if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && response.Headers.Location != null)
                    {
                        url = new Uri(new Uri(url), response.Headers.Location).ToString();
                        continue;
                    }
                    if (!response.IsSuccessStatusCode)
                        return new BrowserResult { ResultType = BrowserResultType.HttpError, Error = $"{(int)response.StatusCode} {response.ReasonPhrase} at {url}" };
                    var page = await response.Content.ReadAsStringAsync();
                    var form = Regex.Match(page, @"<form[^>]*action=""([^""]*)""[^>]*>(.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    if (signOut || !form.Success)
                        break;
                    // A page whose form posts itself (form_post answers do): the tab submits it.
                    var fields = Regex.Matches(form.Groups[2].Value, @"<input[^>]*>", RegexOptions.IgnoreCase)
                        .Select(input => (Name: Attribute(input.Value, "name"), Value: Attribute(input.Value, "value") ?? ""))
                        .Where(field => field.Name != null)
                        .Select(field => new KeyValuePair<string, string>(field.Name, field.Value))
                        .ToList();
                    url = new Uri(new Uri(url), WebUtility.HtmlDecode(form.Groups[1].Value)).ToString();
                    if (url.StartsWith(options.EndUrl, StringComparison.OrdinalIgnoreCase))
                        return new BrowserResult { ResultType = BrowserResultType.Success, Response = await new FormUrlEncodedContent(fields).ReadAsStringAsync() };
                    content = new FormUrlEncodedContent(fields);
                }
            }
            catch (OperationCanceledException)
            {
                return new BrowserResult { ResultType = BrowserResultType.Timeout, Error = "the sign-in page did not answer" };
            }
            catch (HttpRequestException e)
            {
                return new BrowserResult { ResultType = BrowserResultType.HttpError, Error = e.Message };
            }
            if (!signOut)
                return new BrowserResult { ResultType = BrowserResultType.UnknownError, Error = "the sign-in pages did not lead to " + options.EndUrl + " (stopped at " + url + ")" };
            // The person closes the tab; the app comes back to the front.
            Device.BeginInvokeOnMainThread(() => Application.Current?.SendResume());
            return new BrowserResult { ResultType = BrowserResultType.Success, Response = url };
        }

        static string Attribute(string tag, string name)
        {
            var match = Regex.Match(tag, name + @"\s*=\s*""([^""]*)""", RegexOptions.IgnoreCase);
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }
    }
}
