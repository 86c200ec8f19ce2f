/*
 * Contract for running an OIDC browser request and returning its BrowserResult.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using System.Threading.Tasks;

public interface Browser
{
    Task<BrowserResult> InvokeAsync(BrowserOptions options);
}
