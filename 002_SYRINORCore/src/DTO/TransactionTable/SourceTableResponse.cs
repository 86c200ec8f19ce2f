namespace SYRINOR.Core.DTO.TransactionTable
{
    /// <summary>
    /// A table of a source database, named by schema and table.
    /// </summary>
    public class SourceTableResponse
    {
        public string SchemaName { get; set; }
        public string TableName { get; set; }
    }
}
