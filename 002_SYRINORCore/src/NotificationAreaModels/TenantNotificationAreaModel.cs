/*
 * Notification area data for a tenant: id, name, description, GUID identifier, theme id, and flags
 * for active state and custom themes.
 */
using System;

namespace SYRINOR.Core.NotificationAreaModels
{
    public class TenantNotificationAreaModel : BaseNotificationAreaModel
    {
        public int TenantId { get; set; }
        public string TenantName { get; set; }
        public string TenantDescription { get; set; }
        public Guid TenantIdentifier { get; set; }
        public int ThemeId { get; set; }
        public bool IsActive { get; set; }
        public bool AllowCustomTheme { get; set; }
    }
}
