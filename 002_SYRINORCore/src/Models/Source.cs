using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Data source that forms, queries and integrations read from.
    /// </summary>
    public class Source : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return SourceId;
            }
            set {
                SourceId = value;
            }
        }
        public int SourceId { get; set; }
    }
}
