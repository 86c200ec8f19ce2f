/*
 * Carries a role's indexed name, description and update time, and maps them to a SearchResult
 * pointing at the role setup form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class RoleDocument
    {
        public long RecordId { get; set; }
        public string RoleName { get; set; }
        public string RoleDescription { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// Only CategoryResultName replaces a null RoleName with empty; Info01 and Info02 pass the
        /// raw values through. Info03 is always blank.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.RoleName ?? "",
                CategoryResultPath = string.Format("/setup/role/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = this.RoleName,
                Info02 = this.RoleDescription,
                Info03 = string.Empty,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
