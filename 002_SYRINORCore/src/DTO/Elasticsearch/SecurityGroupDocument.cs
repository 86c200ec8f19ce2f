/*
 * Carries a security group's indexed name, description and update time, and maps them to a
 * SearchResult linking to its setup form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class SecurityGroupDocument
    {
        public long RecordId { get; set; }
        public string SecurityGroupName { get; set; }
        public string SecurityGroupDescription { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// The title is not null-coalesced, so a null name gives a null CategoryResultName. The
        /// description goes into Info01, and Info02 and Info03 are empty.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.SecurityGroupName,
                CategoryResultPath = string.Format("/setup/securitygroup/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = this.SecurityGroupDescription,
                Info02 = string.Empty,
                Info03 = string.Empty,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
