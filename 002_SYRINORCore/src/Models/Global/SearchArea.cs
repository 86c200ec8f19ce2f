/*
 * Audited, named search area tied to an ElasticsearchIndex string; Id forwards to SearchAreaId in
 * both directions.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class SearchArea : ModelAuditBase<int>
    {
        public override int Id { get => SearchAreaId; set => SearchAreaId = value; }

        public int SearchAreaId { get; set; }

        public string SearchAreaName { get; set; }

        public string ElasticsearchIndex { get; set; }
    }
}
