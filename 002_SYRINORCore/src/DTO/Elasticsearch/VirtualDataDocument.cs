/*
 * Carries a virtual data record's name, linked query, source, schedule and sync/update times, and
 * maps them to a SearchResult opening the virtual data setup form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class VirtualDataDocument
    {
        public long RecordId { get; set; }
        public string VirtualDataName { get; set; }
        public string QueryName { get; set; }
        public string SourceName { get; set; }
        public string ScheduleName { get; set; }
        public DateTime LastSynced { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// Info02 carries the query name and Info03 the schedule name, while Info01 stays blank.
        /// Info04 reflects WhenUpdated, not LastSynced, and the title has no null fallback.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.VirtualDataName,
                CategoryResultPath = string.Format("/setup/virtualdata/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = string.Empty,
                Info02 = this.QueryName,
                Info03 = this.ScheduleName,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
