/*
 * Carries a tenant's indexed name, description, contact details and update time, and maps them to
 * a SearchResult that opens the tenant setup form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class TenantDocument
    {
        public long RecordId { get; set; }
        public string TenantName { get; set; }
        public string TenantDescription { get; set; }
        public string Email { get; set; }
        public string ContactPerson { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// The tenant name is the title without null handling. Info01 holds the description and
        /// Info02 the contact person, while Info03 is blank and Email is not part of the result.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.TenantName,
                CategoryResultPath = string.Format("/setup/tenant/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = this.TenantDescription,
                Info02 = this.ContactPerson,
                Info03 = string.Empty,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
