/*
 * Filters a generic list down to the items matching a search string.
 */
using System.Collections.Generic;

namespace Controls.Interfaces
{
    public interface IListLogic
    {
        List<T> SearchItemsInList<T>(string searchString, List<T> ItemsToSearch);
    }
}
