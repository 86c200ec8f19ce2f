/*
 * Filters a list by a case-insensitive substring match against the values of each item's public
 * properties, found by reflection at run time. The class is registered with the Xamarin.Forms
 * dependency service, so callers obtain it through IListLogic. A null, empty or
 * shorter-than-three-character search returns a new list holding every item. Otherwise an item is
 * kept once when any property's ToString, or any entry of a List<string> property, contains the
 * search text.
 */
using Controls.Interfaces;
using System;
using System.Collections.Generic;
using System.Reflection;

[assembly: Xamarin.Forms.Dependency(typeof(Controls.Logic.ListLogic))]

namespace Controls.Logic
{
    public class ListLogic : IListLogic
    {
        public List<T> SearchItemsInList<T>(string searchString, List<T> ItemsToSearch)
        {
            try
            {
                List<T> searchResults = new List<T>();

                if (string.IsNullOrEmpty(searchString))
                {
                    searchResults.AddRange(ItemsToSearch);

                    return searchResults;
                }

                // One- and two-character searches are treated like an empty search, so short input
                // never narrows the list.
                if (searchString.Length < 3)
                {
                    searchResults.AddRange(ItemsToSearch);

                    return searchResults;
                }

                foreach (T item in ItemsToSearch)
                {
                    // Uses the runtime type of each item, so properties declared on a derived type
                    // are searched too, not only those of T.
                    PropertyInfo[] properties = item.GetType().GetProperties();

                    foreach (var property in properties)
                    {
                        try
                        {
                            // A property whose value is null makes GetValue(item).GetType() throw;
                            // the inner catch logs it and moves on, so null properties are
                            // skipped.
                            if (property.GetValue(item).GetType() == typeof(List<string>))
                            {
                                bool isValueFound = false;

                                foreach (var value in (List<string>)property.GetValue(item))
                                {
                                    // Both sides are lowered first, so "Berlin" matches the search
                                    // "ERL".
                                    if (value.ToLower().Contains(searchString.ToLower()))
                                    {
                                        searchResults.Add(item);

                                        isValueFound = true;

                                        break;
                                    }
                                }

                                // Leaving the property loop once the item is added keeps each item
                                // from being added more than once.
                                if (isValueFound)
                                {
                                    break;
                                }

                                // A List<string> with no match skips the ToString test below,
                                // which would compare only the list's type name.
                                continue;
                            }
                            else if (property.GetValue(item).ToString().ToLower().Contains(searchString.ToLower()))
                            {
                                searchResults.Add(item);

                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex.Message ?? "");
                        }
                    }
                }

                return searchResults;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message ?? "");

                // A failure outside the per-property block, such as a null entry in the list,
                // discards partial results and returns the caller's original list instance.
                return ItemsToSearch;
            }
        }
    }
}
