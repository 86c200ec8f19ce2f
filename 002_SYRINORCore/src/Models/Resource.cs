using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Translated text resource of a language.
    /// </summary>
    public class Resource : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return ResourceId;
            }
            set {
                ResourceId = value;
            }
        }
        public int ResourceId { get; set; }
    }
}
