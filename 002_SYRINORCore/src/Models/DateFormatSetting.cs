using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Date format that a tenant's regional setting points to.
    /// </summary>
    public class DateFormatSetting : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return DateFormatSettingId;
            }
            set {
                DateFormatSettingId = value;
            }
        }
        public int DateFormatSettingId { get; set; }
        public string DateFormat { get; set; }
    }
}
