/*
 * Carries the caller's user, security and tenant ids together with a connection string, host and
 * service endpoints, licence settings, client credentials, search credentials and a token. Every
 * member has a public setter, so any code holding the context can change these values, including
 * the ids and secrets.
 */
using SYRINOR.Core.DTO.Licensing;

namespace SYRINOR.Core.DTO
{
    public interface IManagerContext
    {
        int UserId { get; set; }
        int SecurityId { get; set; }
        int TenantId { get; set; }
        string Connectionstring { get; set; }
        string WebRootFolder { get; set; }
        string WebHost { get; set; }
        string CrystalReportServer { get; set; }
        LicenseConfig LicenseConfig { get; set; }
        string NotificationHubName { get; set; }
        string NotificationHubConnectionString { get; set; }
        string Authority { get; set; }
        string AdminApiClientId { get; set; }
        string AdminApiClientSecret { get; set; }
        string AdminApiScope { get; set; }
        string AdminApiUrl { get; set; }
        string ElasticsearchUri { get; set; }
        string ElasticsearchUsername { get; set; }
        string ElasticsearchPassword { get; set; }
        string Token { get; set; }
    }
}
