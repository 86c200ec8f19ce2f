using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Stored query; QueryString is the text run against its source.
    /// </summary>
    public class Query : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return QueryId;
            }
            set {
                QueryId = value;
            }
        }
        public int QueryId { get; set; }
        public string QueryName { get; set; }
        public string QueryString { get; set; }
    }
}
