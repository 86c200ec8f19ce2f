/*
 * Supports a finder/selector list. It runs a query and wraps each row in a JsonDataObject whose
 * Name list holds alternating column names and values for searching, while Data holds the full
 * row. Callers filter and toggle items, then ConfirmSelection completes TaskCompletionSource with
 * the checked rows as dictionaries keyed by field id. Fields, ExistingDataList and
 * TaskCompletionSource are set by the caller. GetGridSelectedItems and ConfirmSelection match rows
 * through Fields[0]: its selector mapping name in query data and its field id in existing rows.
 */
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Logic
{
    public class FinderLogic : LogicBase
    {
        public FinderLogic()
        {
            ExistingDataList = new List<Dictionary<string, object>>();
        }

        /// <summary>
        /// Completed by ConfirmSelection. It must be assigned first, and SetResult can succeed only
        /// once per instance.
        /// </summary>
        public TaskCompletionSource<List<Dictionary<string, object>>> TaskCompletionSource { get; set; }
        /// <summary>
        /// Rows already chosen earlier, keyed by field id strings; starts empty.
        /// </summary>
        public List<Dictionary<string, object>> ExistingDataList { get; set; }
        /// <summary>
        /// Field id string to selector mapping name, filled by SetFieldSelectorMapping.
        /// </summary>
        public Dictionary<string, string> MappingData { get; set; }
        public List<Field> Fields { get; set; }
        public bool IsSelectorGrid { get; set; }

        /// <summary>
        /// Queries data and wraps up to StaticValues.QueryResultCount rows. On failure it returns
        /// an empty list, toasting only for an offline failure of a query that is not saved.
        /// </summary>
        public async Task<List<JsonDataObject>> GetQueryResultAsync(QueryResult queryResult, int id, string columnForText)
        {
            var jsonDataObjects = new List<JsonDataObject>();
            var queryresult = await QueryService.GetQueryResultAsync(queryResult);

            if (queryresult.IsSuccess)
            {
                // Extra rows are dropped, e.g. with a cap of 50 and 120 returned rows, only the
                // first 50 are kept.
                if (queryresult.Value.QueryData.Count > StaticValues.QueryResultCount)
                {
                    var temp = new List<Dictionary<string, object>>();
                    for (int i = 0; i < StaticValues.QueryResultCount; i++)
                    {
                        temp.Add(queryresult.Value.QueryData[i]);
                    }
                    queryresult.Value.QueryData = temp;
                }

                for (int i = 0; i < queryresult.Value.QueryData.Count; i++)
                {
                    try
                    {
                        var jsonDataObject = new JsonDataObject()
                        {
                            Name = new List<string>(),
                            ParentId = id
                        };

                        // The display column is added first so it leads the Name list, and the
                        // loop below skips it to avoid a duplicate pair.
                        if (!string.IsNullOrEmpty(columnForText))
                        {
                            if (queryresult.Value.QueryData[i].ContainsKey(columnForText))
                            {
                                jsonDataObject.Name.Add(columnForText);
                                jsonDataObject.Name.Add(queryresult.Value.QueryData[i][columnForText].ToString());
                            }
                        }

                        foreach (var key in queryresult.Value.QueryData[i].Keys)
                        {
                            try
                            {
                                // A "HIDE_ME" column ends the name list. It and all later columns
                                // in enumeration order stay searchable only through Data, not
                                // Name.
                                if (key == "HIDE_ME")
                                {
                                    break;
                                }

                                if (!string.IsNullOrEmpty(columnForText))
                                {
                                    if (key != columnForText)
                                    {
                                        jsonDataObject.Name.Add(key);
                                        jsonDataObject.Name.Add(queryresult.Value.QueryData[i][key].ToString());
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    jsonDataObject.Name.Add(key);
                                    jsonDataObject.Name.Add(queryresult.Value.QueryData[i][key].ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                // Usually a null value whose ToString threw. The key gets an empty
                                // value so Name stays in name/value pairs.
                                Console.WriteLine($"Issue at {i} -> {ex.Message}");
                                jsonDataObject.Name.Add(key);
                                jsonDataObject.Name.Add(string.Empty);
                            }
                        }

                        // Data keeps the complete row, including hidden columns; selection logic
                        // matches on it.
                        jsonDataObject.Data = queryresult.Value.QueryData[i];

                        jsonDataObjects.Add(jsonDataObject);
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.Message);
                    }
                }
            }
            else
            {
                // Compared against the translated no-internet text. Saved queries and other errors
                // produce no toast.
                if (queryresult.Error == ValueHelper.Translate("toast", "noInternet", AppResources.toast_NoInternet) && !queryResult.SaveQueryResult)
                {
                    await MainPageHelper.Wait(1000);
                    VisualHelper.Toast(ValueHelper.Translate("toast", "dataUnavailable", "No data could be returned for offline use."));
                }
            }


            return jsonDataObjects;
        }

        /// <summary>
        /// Keeps items where any lower-cased Name entry, column name or value, contains value.
        /// value is not lower-cased here, so mixed-case input can miss. An empty value matches
        /// every item with a non-empty Name.
        /// </summary>
        public List<JsonDataObject> FilterObjectList(List<JsonDataObject> jsonDataObjects, string value)
        {
            var list = new List<JsonDataObject>();

            foreach (var item in jsonDataObjects)
            {
                var add = false;
                foreach (var item2 in item.Name)
                {
                    if (item2.ToLower().Contains(value))
                    {
                        add = true;
                        break;
                    }
                }

                if (add == true)
                {
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Flips IsChecked on the item equal (==) to selectedObjet and returns a new list holding
        /// the same objects.
        /// </summary>
        public List<JsonDataObject> SelectObjectFromList(List<JsonDataObject> jsonDataObjects, JsonDataObject selectedObjet)
        {
            var list = new List<JsonDataObject>();

            foreach (var item in jsonDataObjects)
            {
                if (item == selectedObjet)
                {
                    item.IsChecked = !item.IsChecked;
                }

                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Adds each field's selector mapping once, keeping entries already present. A field whose
        /// mapping throws is logged and skipped.
        /// </summary>
        public void SetFieldSelectorMapping()
        {
            if (MappingData == null)
            {
                MappingData = new Dictionary<string, string>();
            }

            foreach (var field in Fields)
            {
                try
                {
                    if (field.FieldSelectorMapping != null)
                    {
                        if (!MappingData.ContainsKey(field.FieldSelectorMapping.FieldId.ToString()))
                        {
                            MappingData.Add(field.FieldSelectorMapping.FieldId.ToString(), field.FieldSelectorMapping.FieldSelectorMappingName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        public List<JsonDataObject> GetGridSelectedItems(List<JsonDataObject> jsonDataObjects)
        {
            try
            {
                // Only the first field links query rows to existing rows: its mapping name in Data
                // and its field id in ExistingDataList.
                var key = Fields[0].FieldSelectorMapping.FieldSelectorMappingName;
                var id = $"{Fields[0].FieldId}";

                foreach (var existingData in ExistingDataList)
                {
                    // Marks the first query row whose mapped value equals each existing row's
                    // value. A missing key throws, stops the marking, and returns the list as
                    // marked so far.
                    var selected = jsonDataObjects.Find(x => x.Data[key].ToString() == existingData[id].ToString());
                    if (selected != null)
                    {
                        selected.IsChecked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return jsonDataObjects;
        }

        /// <summary>
        /// Converts checked items into rows keyed by field id and hands them to the awaiting
        /// caller.
        /// </summary>
        public void ConfirmSelection(List<JsonDataObject> jsonDataObjects)
        {
            var selected = new List<Dictionary<string, object>>();

            var key = Fields[0].FieldSelectorMapping.FieldSelectorMappingName;
            var id = $"{Fields[0].FieldId}";
            foreach (var dataObject in jsonDataObjects)
            {
                if (dataObject.IsChecked)
                {
                    try
                    {
                        Dictionary<string, object> exist = null;
                        try
                        {
                            // An already-chosen row is reused as is, so values it holds for other
                            // fields are kept instead of rebuilt.
                            exist = ExistingDataList.Find(x => x[id].ToString() == dataObject.Data[key].ToString());
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }

                        if (exist != null)
                        {
                            selected.Add(exist);
                        }
                        else
                        {
                            // A newly chosen row takes a value for every field from its mapped
                            // column, or an empty string when the mapping or column is missing.
                            var dict = new Dictionary<string, object>();
                            foreach (var field in Fields)
                            {
                                try
                                {
                                    dict.Add(field.FieldId.ToString(), dataObject.Data[field.FieldSelectorMapping.FieldSelectorMappingName]);
                                }
                                catch (Exception)
                                {
                                    dict.Add(field.FieldId.ToString(), string.Empty);
                                }
                            }
                            selected.Add(dict);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }

            // Completes even when nothing is checked, yielding an empty list.
            TaskCompletionSource.SetResult(selected);
        }
    }
}
