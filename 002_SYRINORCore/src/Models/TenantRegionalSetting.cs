using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Number and date formats of a tenant. DecimalFormat holds the number of decimals as text.
    /// </summary>
    public class TenantRegionalSetting : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return TenantRegionalSettingId;
            }
            set {
                TenantRegionalSettingId = value;
            }
        }
        public int TenantRegionalSettingId { get; set; }
        public string DecimalFormat { get; set; }
        public DateFormatSetting DateFormat { get; set; }
    }
}
