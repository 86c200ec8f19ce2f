/*
 * Entity for a query's REST call, keyed by QueryRestId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// REST call behind a query.
    /// </summary>
    public class QueryRest : ModelAuditBase<int>
    {
        /// <summary>
        /// Id is an alias of QueryRestId: getting or setting one touches the other.
        /// </summary>
        public override int Id {
            get {
                return QueryRestId;
            }
            set {
                QueryRestId = value;
            }
        }
        public int QueryRestId { get; set; }
    }
}
