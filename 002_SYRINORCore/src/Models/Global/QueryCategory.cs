/*
 * Query category id and name on the audited base, with Id forwarding get and set to
 * QueryCategoryId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class QueryCategory : ModelAuditBase<int>
    {
        public override int Id
        {
            get { return QueryCategoryId; }
            set { QueryCategoryId = value; }
        }

        public int QueryCategoryId { get; set; }
        public string QueryCategoryName { get; set; }
    }
}
