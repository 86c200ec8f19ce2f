/*
 * One category in global search results: its menu item, icon, name and path, a long result count
 * and the results themselves.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class GlobalSearchResult
    {
        public int MenuItemId { get; set; }
        public string Icon { get; set; }
        public string CategoryName { get; set; }
        public string CategoryPath { get; set; }
        public long CategoryResultCount { get; set; }
        public List<SearchResult> CategoryResults { get; set; }
    }
}
