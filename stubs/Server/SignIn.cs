// Stand-in for the app's sign-in server (the IdentityUri): OpenID Connect discovery, keys, an authorize
// endpoint that signs in the user the data file names without showing a form, the token endpoint for
// the code grant (PKCE S256) and the refresh grant with RS256 id tokens, userinfo and end session.
// The /stub/ endpoints are the test hooks: pick the user the next sign-in gives, expire every access
// token, and read the server's data.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SYRINOR.Server
{
    public static class SignIn
    {
        const int AccessTokenLifetime = 3600;

        public static void Map(WebApplication app, ServerState state)
        {
            app.MapGet("/.well-known/openid-configuration", (HttpContext c) =>
            {
                var issuer = Issuer(c);
                return Json(new JObject
                {
                    ["issuer"] = issuer,
                    ["jwks_uri"] = issuer + "/.well-known/openid-configuration/jwks",
                    ["authorization_endpoint"] = issuer + "/connect/authorize",
                    ["token_endpoint"] = issuer + "/connect/token",
                    ["userinfo_endpoint"] = issuer + "/connect/userinfo",
                    ["end_session_endpoint"] = issuer + "/connect/endsession",
                    ["scopes_supported"] = new JArray("openid", "profile", "workflow_api", "offline_access"),
                    ["response_types_supported"] = new JArray("code"),
                    ["response_modes_supported"] = new JArray("query", "form_post"),
                    ["grant_types_supported"] = new JArray("authorization_code", "refresh_token"),
                    ["code_challenge_methods_supported"] = new JArray("S256"),
                    ["subject_types_supported"] = new JArray("public"),
                    ["id_token_signing_alg_values_supported"] = new JArray("RS256"),
                    ["token_endpoint_auth_methods_supported"] = new JArray("client_secret_post", "client_secret_basic", "none"),
                });
            });

            app.MapGet("/.well-known/openid-configuration/jwks", () =>
            {
                var key = state.Key.ExportParameters(false);
                return Json(new JObject
                {
                    ["keys"] = new JArray(new JObject
                    {
                        ["kty"] = "RSA",
                        ["use"] = "sig",
                        ["kid"] = state.KeyId,
                        ["alg"] = "RS256",
                        ["n"] = ServerState.Base64Url(key.Modulus),
                        ["e"] = ServerState.Base64Url(key.Exponent),
                    }),
                });
            });

            app.MapGet("/connect/authorize", (HttpContext c) =>
            {
                var query = c.Request.Query;
                string redirectUri = query["redirect_uri"];
                if (string.IsNullOrEmpty(redirectUri))
                {
                    return Results.BadRequest("redirect_uri is required");
                }
                // Unlike an OpenID Connect provider, which checks the redirect_uri against the
                // client's registered ones, this stub accepts any redirect_uri and never looks up
                // the client_id.
                var answer = new StringBuilder(redirectUri).Append(redirectUri.Contains('?') ? '&' : '?');
                lock (state.Gate)
                {
                    string hint = query["login_hint"];
                    var username = state.UserRecords(hint).Any() ? hint : state.SignInUser;
                    if (query["response_type"] != "code")
                    {
                        answer.Append("error=unsupported_response_type");
                    }
                    else if (!state.UserRecords(username).Any())
                    {
                        answer.Append("error=access_denied");
                    }
                    else
                    {
                        var code = ServerState.NewToken();
                        state.Codes[code] = new Grant
                        {
                            Username = state.UserRecords(username).First().Value<string>("username"),
                            ClientId = query["client_id"],
                            RedirectUri = redirectUri,
                            CodeChallenge = query["code_challenge"],
                            Nonce = query["nonce"],
                            Scope = query["scope"],
                            Expires = DateTime.UtcNow.AddMinutes(5),
                        };
                        answer.Append("code=").Append(Uri.EscapeDataString(code));
                    }
                }
                answer.Append("&state=").Append(Uri.EscapeDataString(query["state"].ToString()));
                return Results.Redirect(answer.ToString());
            });

            app.MapPost("/connect/token", async (HttpContext c) =>
            {
                var form = await c.Request.ReadFormAsync();
                lock (state.Gate)
                {
                    Grant grant;
                    string refreshToken = form["refresh_token"];
                    switch (form["grant_type"].ToString())
                    {
                        case "authorization_code":
                            // The code is not matched to the client_id or client credentials in
                            // the form, which OAuth 2.0 requires of a token endpoint; only the
                            // redirect_uri and the code's five-minute expiry are checked.
                            if (!state.Codes.Remove(form["code"].ToString(), out grant) || grant.Expires < DateTime.UtcNow
                                || grant.RedirectUri != form["redirect_uri"])
                            {
                                return TokenError("invalid_grant");
                            }
                            // The code_challenge_method parameter is never read, so every
                            // challenge is checked as S256, whereas RFC 7636 treats a challenge
                            // sent without a method as plain.
                            if (!string.IsNullOrEmpty(grant.CodeChallenge)
                                && grant.CodeChallenge != ServerState.Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"].ToString()))))
                            {
                                return TokenError("invalid_grant");
                            }
                            refreshToken = ServerState.NewToken();
                            state.RefreshTokens[refreshToken] = grant;
                            break;
                        case "refresh_token":
                            // The refresh token is not matched to the requesting client, is never
                            // removed or replaced, and has no expiry here, so the same refresh
                            // token keeps working and is returned again.
                            if (string.IsNullOrEmpty(refreshToken) || !state.RefreshTokens.TryGetValue(refreshToken, out grant))
                            {
                                return TokenError("invalid_grant");
                            }
                            break;
                        default:
                            return TokenError("unsupported_grant_type");
                    }

                    var accessToken = ServerState.NewToken();
                    state.AccessTokens[accessToken] = new Grant
                    {
                        Username = grant.Username,
                        ClientId = grant.ClientId,
                        Scope = grant.Scope,
                        Expires = DateTime.UtcNow.AddSeconds(AccessTokenLifetime),
                    };
                    var nonce = form["grant_type"] == "authorization_code" ? grant.Nonce : null;
                    return Json(new JObject
                    {
                        ["access_token"] = accessToken,
                        ["token_type"] = "Bearer",
                        ["expires_in"] = AccessTokenLifetime,
                        ["refresh_token"] = refreshToken,
                        ["scope"] = grant.Scope,
                        ["id_token"] = IdToken(state, Issuer(c), grant, accessToken, nonce),
                    });
                }
            });

            app.MapMethods("/connect/userinfo", new[] { "GET", "POST" }, (HttpContext c) =>
            {
                var user = state.UserByToken(Bearer(c));
                if (user == null)
                {
                    return Results.StatusCode(401);
                }
                lock (state.Gate)
                {
                    return Json(Claims(user));
                }
            });

            app.MapGet("/connect/endsession", () =>
                Results.Content("<html><body><p>You are signed out.</p></body></html>", "text/html"));

            app.MapPost("/stub/sign-in-user", (string username) =>
            {
                lock (state.Gate)
                {
                    if (!state.UserRecords(username).Any())
                    {
                        return Results.NotFound("no user " + username);
                    }
                    state.SignInUser = username;
                    return Results.Ok(username);
                }
            });

            app.MapPost("/stub/expire-tokens", () =>
            {
                lock (state.Gate)
                {
                    var count = state.AccessTokens.Count;
                    state.AccessTokens.Clear();
                    return Results.Ok(count);
                }
            });

            app.MapGet("/stub/data", () =>
            {
                lock (state.Gate)
                {
                    return Json(state.Data);
                }
            });
        }

        /// <summary>The issuer is the origin this request came to, so it equals the IdentityUri the app uses.</summary>
        public static string Issuer(HttpContext c) => $"{c.Request.Scheme}://{c.Request.Host}{c.Request.PathBase}";

        public static string Bearer(HttpContext c)
        {
            string header = c.Request.Headers.Authorization;
            return header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
        }

        static IResult Json(JToken body, int status = 200) =>
            Results.Text(body.ToString(Formatting.None), "application/json", Encoding.UTF8, status);

        static IResult TokenError(string error) => Json(new JObject { ["error"] = error }, 400);

        static JObject Claims(JObject user) => new JObject
        {
            ["sub"] = user["username"],
            ["preferred_username"] = user["username"],
            ["name"] = $"{user["userPersonal"]?["firstName"]} {user["userPersonal"]?["lastName"]}".Trim(),
            ["email"] = user["email"],
        };

        static string IdToken(ServerState state, string issuer, Grant grant, string accessToken, string nonce)
        {
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var payload = Claims(state.CurrentUser(grant.Username));
            payload["iss"] = issuer;
            payload["aud"] = grant.ClientId;
            payload["iat"] = now;
            payload["nbf"] = now;
            payload["auth_time"] = now;
            payload["exp"] = now + AccessTokenLifetime;
            payload["at_hash"] = ServerState.Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(accessToken)).Take(16).ToArray());
            if (!string.IsNullOrEmpty(nonce))
            {
                payload["nonce"] = nonce;
            }
            var header = new JObject { ["alg"] = "RS256", ["kid"] = state.KeyId, ["typ"] = "JWT" };
            var signed = Part(header) + "." + Part(payload);
            var signature = state.Key.SignData(Encoding.ASCII.GetBytes(signed), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return signed + "." + ServerState.Base64Url(signature);
        }

        static string Part(JObject json) => ServerState.Base64Url(Encoding.UTF8.GetBytes(json.ToString(Formatting.None)));
    }
}
