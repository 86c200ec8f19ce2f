/*
 * Holds one saved query's searchable fields and turns them into a SearchResult whose link opens
 * the query design form for that record.
 */
namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class QueryDocument
    {
        public long RecordId { get; set; }
        public string QueryName { get; set; }
        public string QueryCategoryName { get; set; }
        public string SourceName { get; set; }
        public string SourceTypeName { get; set; }
        public System.DateTime WhenUpdated { get; set; }

        /// <summary>
        /// The display name joins query and category with " - ", so "Sales" and "Monthly" give
        /// "Sales - Monthly". A null part concatenates as empty. Info04 uses the current culture's
        /// date format.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.QueryName + " - " + this.QueryCategoryName,
                CategoryResultPath = string.Format("/design/query/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = this.QueryName,
                Info02 = this.QueryCategoryName,
                Info03 = this.SourceName,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
