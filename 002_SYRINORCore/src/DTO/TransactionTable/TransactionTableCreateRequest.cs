/*
 * Carries a new transaction table's name, schema, column type, import flag, source and transaction
 * type, together with the TransactionFieldCreateRequest entries it is created with.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO.TransactionTable
{
    /// <summary>
    /// A new transaction table with its fields.
    /// </summary>
    public class TransactionTableCreateRequest
    {
        public string TransactionTableName { get; set; }
        public string SchemaName { get; set; }
        public int ColumnTypeId { get; set; }
        public bool Imported { get; set; }
        public int SourceId { get; set; }
        public int TransactionTypeId { get; set; }
        public IEnumerable<TransactionFieldCreateRequest> TransactionFields { get; set; }
    }
}
