namespace SYRINOR.Core.Models
{
    /// <summary>
    /// A table of a source database, named by schema and table.
    /// </summary>
    public class SourceTable
    {
        public string SchemaName { get; set; }
        public string TableName { get; set; }
    }
}
