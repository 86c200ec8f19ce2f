/*
 * Covers signing in through the app host. On a first start, the URL popup refuses a bad address
 * and accepts URLs scanned from a QR code. A restart resumes the cached session. Expired access
 * tokens are refreshed for calls already underway, and an unreachable server fails calls or the
 * sign-in without ending the app. Each instance owns a temp folder; Dispose stops the current host
 * first and then deletes that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SkiaSharp;
using SYRINOR.Host;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Tests.Host;
using Xamarin.Essentials;
using Xunit;
using ZXing;
using ZXing.Common;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public sealed class LoginTests : IDisposable
    {
        readonly HostFixture fixture;
        /// <summary>
        /// xUnit makes one instance per case, so every case gets its own fresh folder.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory("syrinor-login-").FullName;

        public LoginTests(HostFixture fixture) => this.fixture = fixture;

        public void Dispose()
        {
            // Current is null when the case started no host, so the null check avoids a crash.
            HostApp.Current?.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>Starts the app as installed, with no server URLs verified yet, and passes the privacy policy and the permissions.</summary>
        HostApp FirstStart(string dataFolder) => HostApp.Start(Directory.CreateDirectory(dataFolder).FullName).AcceptFirstStart();

        [Fact]
        public void AFirstStartRefusesAnAddressWithoutHttpTakesTheScannedUrlsAndSignsInToTheLandingPage()
        {
            // A new data folder under the temp folder holds no stored URLs, so Login opens the URL
            // popup.
            var host = FirstStart(Path.Combine(folder, "app"));
            host.Tap("Login");
            host.WaitFor("Popup: UrlSettingsPopup");
            host.Type("IdentityUrl", "127.0.0.1");
            host.Type("ApiUrl", fixture.ServerUrl);
            host.Tap("Save");
            // The address without a scheme is refused: after Save the URL popup is still on
            // screen.
            Assert.Contains("Popup: UrlSettingsPopup", host.Show());

            host.Tap("BarcodeScanner");
            host.WaitFor("Popup: BarcodeScannerPopup");
            // The host answers the image with "scanned: " and the decoded text, and that JSON
            // fills both URL entries.
            Assert.Equal("scanned: " + UrlsJson(), host.File(QrCode(UrlsJson(), Path.Combine(folder, "urls.png"))));
            Assert.Contains($"Entry \"{fixture.ServerUrl}\" placeholder \"Identity URL\"", host.Show());

            host.Tap("Save");
            host.WaitFor("Page: LandingPage");
            host.Tap("menu");
            Assert.Contains("Hello Anna", host.WaitFor("Tenant: Northwind Trading"));
            // The scanned identity URL is stored in preferences once sign-in succeeds.
            Assert.Equal(fixture.ServerUrl, host.Run(() => Preferences.Get("IdentityUri", "")));
            // The device is named at sign-in by its type's name.
            Assert.Equal("Android", host.Run(NetworkHelper.GenerateLoginRequest).GetAwaiter().GetResult().Device.DeviceType.DeviceTypeName);
        }

        [Fact]
        public void ASecondStartOnTheSameDataResumesTheCachedSessionWithoutSigningInAgain()
        {
            var host = fixture.StartSignedIn("anna");
            // Tokens are read from secure storage on the host; the refresh token shows whether a
            // new sign-in happened.
            var refreshToken = Token(host, "RefreshToken");

            // A restart on the same data directory, without StartSignedIn, must reach the landing
            // page by itself.
            host = HostApp.Start(host.DataDirectory);
            host.WaitFor("Page: LandingPage");
            Assert.Equal(refreshToken, Token(host, "RefreshToken"));
        }

        [Fact]
        public async Task AnExpiredAccessTokenIsRefreshedForEachCallUnderwayAndTheCallsAreTriedAgain()
        {
            var host = fixture.StartSignedIn("anna");
            var (accessToken, refreshToken) = (Token(host, "AccessToken"), Token(host, "RefreshToken"));
            // Clearing the server's issued access tokens under its Gate lock makes the server
            // reject the token the app holds.
            var state = fixture.State();
            lock (state.Gate)
                state.AccessTokens.Clear();

            // Two calls at once, as the Home page makes them: both answered 401, both refresh.
            var queries = await host.Run(() => Task.WhenAll(
                App.GetService<IQueryService>().GetQueriesByCategoryNameAsync(),
                App.GetService<IQueryService>().GetQueriesByCategoryNameAsync())).WaitAsync(TimeSpan.FromSeconds(30));

            // Each of the two lists holds the dashboard query, so both calls succeeded after their
            // refresh.
            Assert.All(queries, list => Assert.Contains(list, q => q.QueryName == "Dashboard - My actions"));
            Assert.NotEqual(accessToken, Token(host, "AccessToken"));
            // Refresh issued a new access token but kept the same refresh token.
            Assert.Equal(refreshToken, Token(host, "RefreshToken"));
        }

        [Fact]
        public async Task ARefreshThatCannotReachTheSignInServerFailsTheCallWithoutEndingTheApp()
        {
            var host = fixture.StartSignedIn("anna");
            // The sign-in server now points to a local port the refresh cannot reach, and the
            // cleared tokens force a refresh.
            host.Run(() => Preferences.Set("IdentityUri", "http://127.0.0.1:9"));
            var state = fixture.State();
            lock (state.Gate)
                state.AccessTokens.Clear();

            // The 30-second bound stops the case from hanging if the call never returns.
            var queries = await host.Run(() => App.GetService<IQueryService>().GetQueriesByCategoryNameAsync()).WaitAsync(TimeSpan.FromSeconds(30));

            Assert.Empty(queries);
            // The failed call returns an empty list, and the host records no error.
            Assert.Empty(host.Errors);
        }

        [Fact]
        public void ASignInThatCannotReachTheServerShowsTheToastAndStaysOnTheLoginPage()
        {
            var host = FirstStart(Path.Combine(folder, "app"));
            host.Tap("Login");
            host.WaitFor("Popup: UrlSettingsPopup");
            // With both URLs unreachable, the discovery request fails, and a toast shows over the
            // login page.
            host.Type("IdentityUrl", "http://127.0.0.1:9");
            host.Type("ApiUrl", "http://127.0.0.1:9");
            host.Tap("Save");

            var screen = host.WaitFor("Popup: Toast");
            Assert.StartsWith("Page: LoginPage", screen);
            Assert.Contains("Error loading discovery document", screen);
        }

        /// <summary>
        /// The JSON the QR code carries, with both URIs set to the test server. Doubled braces are
        /// literal braces in the interpolated string.
        /// </summary>
        string UrlsJson() => $"{{\"IdentityUri\":\"{fixture.ServerUrl}\",\"ApiUri\":\"{fixture.ServerUrl}\"}}";

        /// <summary>
        /// Reads a secure-storage key on the host and blocks until it returns.
        /// </summary>
        static string Token(HostApp host, string key) => host.Run(() => SecureStorage.GetAsync(key)).Result;

        /// <summary>A PNG at path of the QR code of text, as a screen or a sheet of paper shows it to the camera.</summary>
        internal static string QrCode(string text, string path)
        {
            // The writer yields 300 by 300 pixels of four bytes each. They are copied raw into a
            // bitmap of the same size declared as Bgra8888, so the byte layouts must agree.
            var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 300, Height = 300 } }.Write(text);
            using var bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888));
            Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
            // The bitmap is encoded as a PNG at quality 100 and written to the given path.
            using (var png = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                File.WriteAllBytes(path, png.ToArray());
            return path;
        }
    }
}
