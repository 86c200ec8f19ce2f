/*
 * Names one column to sort search results by and its sort order as text.
 */
namespace SYRINOR.Core.DTO
{
    public class ElasticsearchSortColumns
    {
        public string ColumnName { get; set; }
        public string SortOrder { get; set; }
    }
}
