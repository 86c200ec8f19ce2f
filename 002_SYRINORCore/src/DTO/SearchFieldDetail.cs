/*
 * Maps a searchable field name of a transaction type to its schema, table and column.
 */
namespace SYRINOR.Core.DTO
{
    public class SearchFieldDetail
    {
        public int TransactionTypeId { get; set; }
        public string FieldName { get; set; }
        public string SchemaName { get; set; }
        public string TransactionTableName { get; set; }
        public string TransactionFieldName { get; set; }
    }
}
