/*
 * Carries a transaction table's name, schema, type, prefix and update time, and maps them to a
 * SearchResult linking to the transaction table design form.
 */
using System;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class TransactionTableDocument
    {
        public long RecordId { get; set; }
        public string TransactionTableName { get; set; }
        public string SchemaName { get; set; }
        public string TransactionTypeName { get; set; }
        public string Prefix { get; set; }
        public DateTime WhenUpdated { get; set; }

        /// <summary>
        /// Prefix goes to Info01 and SchemaName to Info02. A null table name gives a null title
        /// because no fallback is applied.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.TransactionTableName,
                CategoryResultPath = string.Format("/design/transactiontable/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = this.Prefix,
                Info02 = this.SchemaName,
                Info03 = string.Empty,
                Info04 = this.WhenUpdated.ToString(),
                Indicator = "1"
            };
        }
    }
}
