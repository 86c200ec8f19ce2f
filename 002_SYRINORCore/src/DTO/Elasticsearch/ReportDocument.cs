/*
 * Carries a report's indexed name, description and update time, and maps them to a SearchResult
 * linking to the report setup form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class ReportDocument
    {
        public long RecordId { get; set; }
        public string ReportName { get; set; }
        public string Description { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// A null ReportName becomes empty only in CategoryResultName; Info01 copies the raw value
        /// and can still be null. Info03 is always empty.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.ReportName ?? "",
                CategoryResultPath = string.Format("/setup/report/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = this.ReportName,
                Info02 = this.Description,
                Info03 = string.Empty,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
