/*
 * Carries a schedule's indexed name, recurrence text and update time, and maps them to a
 * SearchResult that opens the schedule setup form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class ScheduleDocument
    {
        public long RecordId { get; set; }
        public string ScheduleName { get; set; }
        public string Recurrence { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// Recurrence is copied as plain text into Info02. A null ScheduleName becomes empty in the
        /// title but stays null in Info01.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.ScheduleName ?? "",
                CategoryResultPath = string.Format("/setup/schedule/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = this.ScheduleName,
                Info02 = this.Recurrence,
                Info03 = string.Empty,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
