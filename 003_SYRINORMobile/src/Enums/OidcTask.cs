/*
 * OIDC operations Login, Refresh and Logout, valued zero through two.
 */
namespace SYRINOR.Mobile.Enums
{
    public enum OidcTask
    {
        Login,
        Refresh,
        Logout
    }
}
