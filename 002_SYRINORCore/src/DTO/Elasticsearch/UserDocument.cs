/*
 * Carries a user's username, names, security-group text and update time, and maps them to a
 * SearchResult linking to the user setup form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class UserDocument
    {
        public long RecordId { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string SecurityGroups { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// Username is the title, with null turned into empty. Info01 is left blank and the first
        /// and last names go into Info02 and Info03, so consumers read names from those positions.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.Username ?? "",
                CategoryResultPath = string.Format("/setup/user/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = string.Empty,
                Info02 = this.FirstName,
                Info03 = this.LastName,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
