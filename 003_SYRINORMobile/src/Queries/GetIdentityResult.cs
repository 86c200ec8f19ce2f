/*
 * Runs OpenID Connect login, logout and token refresh through the system browser and turns each
 * into a Result<IdentityResult>. Handle puts a fresh TaskCompletionSource into a shared field,
 * starts the matching async void operation and awaits the source. Each operation captures the
 * source at its start and completes it with tokens, an error text or an exception message.
 * Successful login and refresh store both tokens in SecureStorage, and logout clears it. Outside
 * iOS, an OnResume message handler completes a pending source if no result arrives within about
 * three seconds of resume.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Queries
{
    public class GetIdentityResult : IQuery<IdentityResult>
    {
        public GetIdentityResult(OidcTask oidcTask)
        {
            OidcTask = oidcTask;
        }

        public OidcTask OidcTask { get; set; }

        internal sealed class GetIdentityResultHandler : IQueryHandler<GetIdentityResult, IdentityResult>
        {
            public GetIdentityResultHandler()
            {
                // On iOS no resume fallback is registered, so a pending request there completes
                // only when the browser flow itself finishes.
                if (Device.RuntimePlatform != "iOS")
                {
                    MessagingCenter.Subscribe<object, string>(this, StaticValues.OnResume, async (sender, result) =>
                    {
                        if (taskCompletionSource != null)
                        {
                            // Polls every 100 ms; after 30 checks (about 3 s) it completes with an
                            // IdentityResult built from StaticValues.OnResume, which Handle then
                            // maps by its IsSuccess.
                            int count = 0;
                            do
                            {
                                await MainPageHelper.Wait(100);
                                count++;
                                if (count == 30)
                                {
                                    taskCompletionSource.TrySetResult(new IdentityResult(StaticValues.OnResume));
                                    break;
                                }
                            }
                            while (!taskCompletionSource.Task.IsCompleted);
                        }
                    });
                }
            }

            /// <summary>
            /// Replaced on each Handle call. The resume handler reads whatever instance is current,
            /// while the operations keep the instance they started with.
            /// </summary>
            private TaskCompletionSource<IdentityResult> taskCompletionSource { get; set; }

            /// <summary>
            /// Replaced by each operation with a client built from fresh options; only the latest
            /// is kept.
            /// </summary>
            private OidcClient oidcClient { get; set; }

            public async Task<Result<IdentityResult>> Handle(GetIdentityResult query)
            {
                taskCompletionSource = new TaskCompletionSource<IdentityResult>();

                // An OidcTask value other than these three starts nothing, leaving the await to
                // the resume fallback alone.
                if (query.OidcTask == OidcTask.Login)
                {
                    Login();
                }
                else if (query.OidcTask == OidcTask.Logout)
                {
                    Logout();
                }
                else if (query.OidcTask == OidcTask.Refresh)
                {
                    RefreshOAuthToken();
                }

                // This source is only ever completed through TrySetResult, so errors arrive as an
                // IdentityResult whose IsSuccess decides success or failure.
                var result = await taskCompletionSource.Task;

                if (result.IsSuccess)
                {
                    return CSharpFunctionalExtensions.Result.Success(result);
                }

                return CSharpFunctionalExtensions.Result.Failure<IdentityResult>(result.Error);
            }

            /// <summary>
            /// The optional source lets RefreshOAuthToken fall back to a full login that completes
            /// the refresh caller's task.
            /// </summary>
            public async void Login(TaskCompletionSource<IdentityResult> source = null)
            {
                // The source of the call that started this action: a later call replaces the
                // shared one, and must not take this call's result.
                var taskCompletionSource = source ?? this.taskCompletionSource;
                var browser = DependencyService.Get<IBrowser>();

                // Authority comes from the IdentityUri preference, with StaticValues.IdentityUri
                // as fallback; offline_access is requested so a refresh token is issued.
                var options = new OidcClientOptions
                {
                    Authority = Preferences.Get("IdentityUri", StaticValues.IdentityUri),
                    ClientId = "YOUR_CLIENT_ID",
                    Scope = "openid profile workflow_api offline_access",
                    RedirectUri = "xamarinformsclients://callback",
                    Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode,
                    ResponseMode = OidcClientOptions.AuthorizeResponseMode.FormPost,
                    Browser = browser
                };
                oidcClient = new OidcClient(options);

                try
                {
                    LoginResult result = await oidcClient.LoginAsync(new LoginRequest());

                    if (!result.IsError)
                    {
                        // Both tokens are stored before the result is set, so code resuming after
                        // Handle can read them from SecureStorage.
                        await SecureStorage.SetAsync(StaticValues.AccessToken, result.AccessToken);
                        await SecureStorage.SetAsync(StaticValues.RefreshToken, result.RefreshToken);
                        taskCompletionSource.TrySetResult(new IdentityResult(result.AccessToken, result.RefreshToken));
                    }
                    else
                    {
                        // An error reported by the provider completes normally with its error
                        // text.
                        taskCompletionSource.TrySetResult(new IdentityResult(result.Error));
                    }

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                    taskCompletionSource.TrySetResult(new IdentityResult(ex.Message));
                }
            }

            public async void Logout()
            {
                var taskCompletionSource = this.taskCompletionSource;
                var browser = DependencyService.Get<IBrowser>();

                var options = new OidcClientOptions
                {
                    Authority = Preferences.Get("IdentityUri", StaticValues.IdentityUri),
                    ClientId = "YOUR_CLIENT_ID",
                    RedirectUri = "xamarinformsclients://callback",
                    Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode,
                    Browser = browser,
                    ResponseMode = OidcClientOptions.AuthorizeResponseMode.FormPost
                };
                oidcClient = new OidcClient(options);

                // All secure storage, including both tokens, is cleared before the provider is
                // called, so local sign-out happens even if the browser logout throws.
                SecureStorage.RemoveAll();

                try
                {
                    var result = await oidcClient.LogoutAsync(new LogoutRequest());
                    // Built from result.Error in every case; Handle's IsSuccess check decides how
                    // that maps to the Result.
                    taskCompletionSource.TrySetResult(new IdentityResult(result.Error));

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                    taskCompletionSource.TrySetResult(new IdentityResult(ex.Message));
                }
            }

            public async void RefreshOAuthToken()
            {
                var taskCompletionSource = this.taskCompletionSource;
                var browser = DependencyService.Get<IBrowser>();

                var options = new OidcClientOptions
                {
                    Authority = Preferences.Get("IdentityUri", StaticValues.IdentityUri),
                    ClientId = "YOUR_CLIENT_ID",
                    Scope = "openid profile workflow_api offline_access",
                    RedirectUri = "xamarinformsclients://callback",
                    Flow = OidcClientOptions.AuthenticationFlow.AuthorizationCode,
                    ResponseMode = OidcClientOptions.AuthorizeResponseMode.FormPost,
                    Browser = browser
                };
                oidcClient = new OidcClient(options);

                try
                {
                    var refreshToken = await SecureStorage.GetAsync(StaticValues.RefreshToken);
                    // Uses the refresh token saved by the last login or refresh; no browser is
                    // shown for this step.
                    var result = await oidcClient.RefreshTokenAsync(refreshToken);

                    if (result.IsError)
                    {
                        // With internet, a failed refresh falls back to interactive login, which
                        // completes the same captured source. Offline, it reports the refresh
                        // error instead.
                        if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                        {
                            Login(taskCompletionSource);
                        }
                        else
                        {
                            taskCompletionSource.TrySetResult(new IdentityResult(result.Error));
                        }
                    }
                    else
                    {
                        await SecureStorage.SetAsync(StaticValues.AccessToken, result.AccessToken);
                        await SecureStorage.SetAsync(StaticValues.RefreshToken, result.RefreshToken);
                        taskCompletionSource.TrySetResult(new IdentityResult(result.AccessToken, result.RefreshToken));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                    taskCompletionSource.TrySetResult(new IdentityResult(ex.Message));
                }
            }
        }
    }
}
