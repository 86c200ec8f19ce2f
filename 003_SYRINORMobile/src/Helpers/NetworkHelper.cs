/*
 * Supplies REST connection settings and sets up the identity client. API settings combine a stored
 * base URI, which falls back to a static default, with the access token from secure storage.
 * RefreshOAuthToken first tries the refresh token and, if that fails, falls back to an interactive
 * browser login. Either success writes the new access and refresh tokens to secure storage.
 * GenerateLoginRequest copies device details from the platform IDeviceInfo service into a login
 * request.
 */
using System;
using System.Threading.Tasks;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Mobile.Models;
using IdentityModel.OidcClient.Browser;
using Xamarin.Forms;
using Xamarin.Essentials;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;

namespace SYRINOR.Mobile.Helpers
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Generate API settings
        /// </summary>
        /// <returns></returns>
        public static async Task<RestApiSettings> GetAPISettings()
        {
            // A stored "ApiUri" preference takes precedence over StaticValues.ApiUri. The token is
            // null when none has been stored.
            return new RestApiSettings
            {
                BaseUri = Preferences.Get("ApiUri", StaticValues.ApiUri),
                OAthToken =  await SecureStorage.GetAsync(StaticValues.AccessToken)
            };
        }

        /// <summary>
        /// Refresh the acccess token
        /// </summary>
        /// <param name="refreshToken"></param>
        /// <returns></returns>
        public static async Task<RefreshTokenResult> RefreshOAuthToken(string refreshToken) {
            try 
            {
                // The browser comes from the platform's DependencyService registration and is used
                // only by the login fallback.
                IBrowser browser = DependencyService.Get<IBrowser>();

                var options = new OidcClientOptions
                {
                    Authority = Preferences.Get("IdentityUri", StaticValues.IdentityUri),
                    ClientId = "YOUR_CLIENT_ID",
                    Scope = "openid profile workflow_api offline_access",
                    RedirectUri = "xamarinformsclients://callback",
                    ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect,
                    Browser = browser
                };

                var odiClient = new OidcClient(options);

                var result = await odiClient.RefreshTokenAsync(refreshToken);

                // On success both stored tokens are replaced, so the next refresh uses the refresh
                // token from this response.
                if (!result.IsError) {
                    await SecureStorage.SetAsync(StaticValues.AccessToken, result.AccessToken);
                    await SecureStorage.SetAsync(StaticValues.RefreshToken, result.RefreshToken);
                    return result;
                }

                // A failed refresh falls back to a full browser login with a default request.
                var loginResult = await odiClient.LoginAsync(new IdentityModel.OidcClient.LoginRequest());

                if (!loginResult.IsError) {
                    await SecureStorage.SetAsync(StaticValues.AccessToken, loginResult.AccessToken);
                    await SecureStorage.SetAsync(StaticValues.RefreshToken, loginResult.RefreshToken);
                    // After a successful login this returns an empty result with no tokens. The
                    // new tokens are available only in secure storage.
                    return new RefreshTokenResult();
                }
                // The login error text is returned, or an empty string when it is null.
                return new RefreshTokenResult { Error = loginResult.Error ?? "" };

            }
            catch(Exception x){
                // Any exception, including one from secure storage, is returned as an error result
                // instead of being thrown.
                return new RefreshTokenResult { Error = x.Message ?? "" };
            }
        }

        /// <summary>
        /// Get a client to authenticate
        /// </summary>
        /// <returns></returns>
        public static async Task<OidcClient> GetIdentityClientAsync()
        {
            IBrowser browser = DependencyService.Get<IBrowser>();
            // Unlike RefreshOAuthToken, this sets the authorization-code flow explicitly. The
            // method contains no awaits, so it completes synchronously.
            return new OidcClient(new OidcClientOptions
            {
                Authority = Preferences.Get("IdentityUri", StaticValues.IdentityUri),
                ClientId = "YOUR_CLIENT_ID",
                Scope = "openid profile workflow_api offline_access",
                RedirectUri = "xamarinformsclients://callback",
                Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode,
                ResponseMode = OidcClientOptions.AuthorizeResponseMode.Redirect,
                Browser = browser
            });
        }

        public static async Task<SYRINOR.Core.DTO.LoginRequest> GenerateLoginRequest()
        {
            // The device type id is copied both onto the device and onto its nested DeviceType.
            SYRINOR.Mobile.Models.DeviceInfo deviceInfo = await DependencyService.Get<IDeviceInfo>().GetDeviceInfo();
            SYRINOR.Core.DTO.LoginRequest loginRequest = new SYRINOR.Core.DTO.LoginRequest
            {
                Device = new SYRINOR.Core.Models.Device
                {
                    DeviceName = deviceInfo.DeviceName,
                    Browser = "App",
                    DeviceTypeId = deviceInfo.DeviceTypeId,
                    FriendlyName = deviceInfo.FriendlyName,
                    Os = deviceInfo.OperatingSystem,
                    DeviceType = new SYRINOR.Core.Models.Global.DeviceType
                    {
                        DeviceTypeId = deviceInfo.DeviceTypeId,
                        DeviceTypeName = deviceInfo.DeviceType
                    },
                    DeviceToken = deviceInfo.DeviceToken,
                    Lat = deviceInfo.Latatude,
                    Lng = deviceInfo.Longitude
                }
            };
            return loginRequest;
        }
    }
}
