/*
 * Language with a display name and a culture code string; Id is an alias that reads and writes
 * LanguageId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class Language : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return LanguageId;
            }
            set {
                LanguageId = value;
            }
        }
        public int LanguageId { get; set; }
        public string LanguageName { get; set; }
        public string CultureCode { get; set; }
    }
}
