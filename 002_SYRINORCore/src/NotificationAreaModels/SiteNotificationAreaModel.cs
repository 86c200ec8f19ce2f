/*
 * Notification area data for a site: id, name and description.
 */
namespace SYRINOR.Core.NotificationAreaModels
{
    public class SiteNotificationAreaModel : BaseNotificationAreaModel
    {
        public int SiteId { get; set; }
        public string SiteName { get; set; }
        public string SiteDescription { get; set; }
    }
}
