/*
 * Tenant entity keyed by TenantId, carrying its name and its regional setting.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Tenant with its regional setting.
    /// </summary>
    public class Tenant : ModelAuditBase<int>
    {
        /// <summary>
        /// Id is an alias of TenantId, so setting either one changes both.
        /// </summary>
        public override int Id {
            get {
                return TenantId;
            }
            set {
                TenantId = value;
            }
        }
        public int TenantId { get; set; }
        public string TenantName { get; set; }
        /// <summary>
        /// Nested object that holds the tenant's decimal and date formats.
        /// </summary>
        public TenantRegionalSetting TenantRegionalSetting { get; set; }
    }
}
