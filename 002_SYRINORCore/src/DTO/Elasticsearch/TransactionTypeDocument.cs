/*
 * Carries a transaction type's name, prefix and update time, and maps them to a SearchResult that
 * opens the transaction type setup form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class TransactionTypeDocument
    {
        public long RecordId { get; set; }
        public string TransactionTypeName { get; set; }
        public string Prefix { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// Only Prefix and WhenUpdated fill the info slots; Info02 and Info03 are always empty
        /// strings.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.TransactionTypeName,
                CategoryResultPath = string.Format("/setup/transactiontype/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = this.Prefix,
                Info02 = string.Empty,
                Info03 = string.Empty,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
