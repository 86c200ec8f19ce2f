/*
 * Manages the rows of one multi-row grid column, each row a dictionary keyed by "Id" plus the
 * field ids as strings. Rows are added with default values, copied, deleted, edited in a popup
 * that completes a per-row TaskCompletionSource, rebuilt from a multi-select list of query
 * results, or added from scanned text matched against query results. New rows take ids from one
 * counter that goes down by one on each call. Deleting, copying, confirmed edits and list
 * selection recompute validity, which raises ValidColorChanged and broadcasts "ValidateForm" with
 * the column id. TransactionData, FormColumn, GlobalParameterList and RelatedObjects are not set
 * by the constructor and must be assigned before rows are handled.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Core.Enums;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.MFGrid;
using SYRINOR.Mobile.Views.ViewCells;
using Controls.Interfaces;
using Controls.Models;
using Controls.Models.Interfaces;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Logic
{
    public class MFGridLogic : LogicBase
    {
        /// <summary>
        /// Handlers receive Color.Transparent when the grid is valid and Color.Red when it is not.
        /// </summary>
        public delegate void ValidColorChangedEventHanler(Color color);

        /// <summary>
        /// Each row holds "Id" plus one entry per field, keyed by the field id as a string; rows
        /// are found by comparing the Id.
        /// </summary>
        public List<Dictionary<string, object>> TransactionData { get; set; }
        public Dictionary<long, MFGridHeading> GridHeadings { get; set; }
        /// <summary>
        /// Keyed by row id; EditMFGridRow reads the FormFields, RowData and TaskCompletionSource of
        /// the selected row from here.
        /// </summary>
        public Dictionary<int, MFGridContent> GridContent { get; set; }
        /// <summary>
        /// Filled by SetCalculationModels; every model starts with Result "true", which
        /// EditMFGridRow copies onto the matching row field.
        /// </summary>
        public List<MFGridCalculationModel> VisibleResults { get; set; }
        public List<MFGridCalculationModel> ReadOnlyResults { get; set; }
        public List<MFGridCalculationModel> RequiredResults { get; set; }
        public Dictionary<long, FieldView> RelatedObjects { get; set; }
        public IEnumerable<QueryParameter> GlobalParameterList { get; set; }
        public FormColumn FormColumn 
        { 
            get
            {
                return formColumn;
            } 
            set
            {
                this.formColumn = value;
                // A required column starts invalid until ValidateGrid has seen rows; an optional
                // column starts valid. Either way the IsValid setter raises ValidColorChanged at
                // once.
                if (CalculationHelper.ObjToBool(FormColumn.RequiredRegex))
                {
                    IsValid = false;
                }
                else
                {
                    IsValid = true;
                }
            }
        }
        public MainPage MainPage { get; set; }
        public bool IsSelector { get; set; }
        public bool IsValid 
        { 
            // Reading the flag also raises ValidColorChanged, so every read pushes the current
            // color to listeners again.
            get
            {
                if (isValid)
                {
                    ValidColorChanged?.Invoke(Color.Transparent);
                }
                else
                {
                    ValidColorChanged?.Invoke(Color.Red);
                }

                return isValid;
            }
            set
            {
                isValid = value;
                if (value)
                {
                    ValidColorChanged?.Invoke(Color.Transparent);
                }
                else
                {
                    ValidColorChanged?.Invoke(Color.Red);
                }

            }
        }
        /// <summary>
        /// Starts at 0 and GetRowNumber decrements it before each use, so generated ids run -1, -2,
        /// -3 and never repeat within one instance.
        /// </summary>
        private int RowId { get; set; } = 0;
        private FormColumn formColumn { get; set; }
        private IQueryService QueryService { get; }
        private bool isValid { get; set; }
        public event ValidColorChangedEventHanler ValidColorChanged;

        public MFGridLogic()
        {
            GridHeadings = new Dictionary<long, MFGridHeading>();
            GridContent = new Dictionary<int, MFGridContent>();
            VisibleResults = new List<MFGridCalculationModel>();
            RequiredResults = new List<MFGridCalculationModel>();
            ReadOnlyResults = new List<MFGridCalculationModel>();
            // Resolved once from the app's service locator; AddSelection and AddScanResult run
            // their queries through it.
            QueryService = App.GetService<IQueryService>();
        }

        /// <summary>
        /// Each of the visible, read-only and required formulas is checked on its own. A formula
        /// containing "{|" is recorded with Result "true" and the child number. Example: a field
        /// whose VisibleRegex contains "{|" and whose ReadOnlyRegex does not adds one model to
        /// VisibleResults only. A null formula makes Contains throw, which is logged and skips only
        /// that one check.
        /// </summary>
        public void SetCalculationModels(Field field, int childNumber)
        {
            try
            {
                if (field.VisibleRegex.Contains("{|"))
                {
                    MFGridCalculationModel visibleCalculation = new MFGridCalculationModel
                    {
                        FieldId = field.FieldId,
                        Formula = field.VisibleRegex,
                        Result = "true",
                        ChildNumber = childNumber
                    };
                    VisibleResults.Add(visibleCalculation);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }

            try
            {
                if (field.ReadOnlyRegex.Contains("{|"))
                {
                    MFGridCalculationModel readOnlyCalculation = new MFGridCalculationModel
                    {
                        FieldId = field.FieldId,
                        Formula = field.ReadOnlyRegex,
                        Result = "true",
                        ChildNumber = childNumber
                    };
                    ReadOnlyResults.Add(readOnlyCalculation);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }

            try
            {
                if (field.RequiredRegex.Contains("{|"))
                {
                    MFGridCalculationModel requiredCalculation = new MFGridCalculationModel
                    {
                        FieldId = field.FieldId,
                        Formula = field.RequiredRegex,
                        Result = "true",
                        ChildNumber = childNumber
                    };
                    RequiredResults.Add(requiredCalculation);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Copies each recorded Result onto the field with the same FieldId in the selected row,
        /// matching on FieldId only and not on ChildNumber. It then opens the row's editor and
        /// awaits its TaskCompletionSource. A non-null result replaces the row with that Id and
        /// revalidates; null counts as a cancel. The popup is popped in both cases, and the method
        /// returns true only when the edit was cancelled.
        /// </summary>
        public async Task<bool> EditMFGridRow(int selectedId, FormColumn formColumn)
        {
            bool cancelled = false;

            foreach (var cal in VisibleResults)
            {
                try
                {
                    var cell = GridContent[selectedId].FormFields.Find(x => x.FieldId ==  cal.FieldId);
                    if (cell is not null)
                    {
                        cell.VisibleRegex = cal.Result;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                }
            }

            foreach (var cal in ReadOnlyResults)
            {
                try
                {
                    var cell = GridContent[selectedId].FormFields.Find(x => x.FieldId ==  cal.FieldId);
                    if (cell is not null)
                    {
                        cell.ReadOnlyRegex = cal.Result;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                }
            }

            foreach (var cal in RequiredResults)
            {
                try
                {
                    var cell = GridContent[selectedId].FormFields.Find(x => x.FieldId ==  cal.FieldId);
                    if (cell is not null)
                    {
                        cell.RequiredRegex = cal.Result;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                }
            }

            // From here on the selected id must have an entry in GridContent, because these
            // indexer lookups are outside any try block.
            formColumn.Fields = GridContent[selectedId].FormFields;
            // A fresh source is created before EditData so this edit awaits only its own
            // completion and not one left over from an earlier edit.
            GridContent[selectedId].TaskCompletionSource = new TaskCompletionSource<Dictionary<string, object>>();
            var viewModel = MFGridHelper.GetNewRoutingViewModel(formColumn, GridContent[selectedId].RowData);
            GridContent[selectedId].EditData(viewModel, RelatedObjects);
            var result = await GridContent[selectedId].TaskCompletionSource.Task;
            if (result is not null)
            {
                for (int i = 0; i < TransactionData.Count; i++)
                {
                    // Ids are compared as strings because a copied row's Id comes back from the
                    // JSON round trip as a long, not an int.
                    if (TransactionData[i]["Id"].ToString() == selectedId.ToString())
                    {
                        TransactionData[i] = result;
                        break;
                    }
                }

                ValidateGrid();
            }
            else
            {
                cancelled = true;
            }

            await App.PopPopup();

            return cancelled;
        }

        /// <summary>
        /// Builds a row with a new id and each field's default value, or an empty string when there
        /// is none. The row replaces an existing row with the same id or is appended, and the id is
        /// returned. Validity is not recomputed here.
        /// </summary>
        public int AddNewRow()
        {
            GetRowNumber();
            Dictionary<string, object> temp = new Dictionary<string, object>
            {
                ["Id"] = RowId
            };
            foreach (var field in FormColumn.Fields)
            {
                if (string.IsNullOrEmpty(field.DefaultValue))
                {
                    temp.Add(field.FieldId.ToString(), string.Empty);
                }
                else
                {
                    temp.Add(field.FieldId.ToString(), field.DefaultValue);
                }
            }

            // The counter only goes down, so this lookup finds a row only if TransactionData
            // already holds the freshly generated id.
            int transactionDataIndex = MFGridHelper.GetTransactionDataIndex(TransactionData, RowId);
            if (transactionDataIndex >= 0)
            {
                TransactionData[transactionDataIndex] = temp;
            }
            else
            {
                TransactionData.Add(temp);
            }

            return RowId;
        }

        /// <summary>
        /// When the id is not found, the data is left unchanged but validity is still recomputed
        /// and broadcast.
        /// </summary>
        public void DeleteMFGridRow(int selectedId)
        {
            int transactionDataIndex = MFGridHelper.GetTransactionDataIndex(TransactionData, selectedId);
            if (transactionDataIndex >= 0)
            {
                TransactionData.RemoveAt(transactionDataIndex);
            }

            ValidateGrid();
        }

        /// <summary>
        /// Returns the new row's id, or 0 when the id is not found or copying throws. Validation
        /// runs in every case.
        /// </summary>
        public int CopyRow(int selectedId)
        {
            int result = 0;
            try
            {
                int transactionDataIndex = MFGridHelper.GetTransactionDataIndex(TransactionData, selectedId);
                if (transactionDataIndex >= 0)
                {
                    // The serialize/deserialize round trip produces a separate dictionary, so
                    // edits to the copy do not change the original row. Integer values come back
                    // as long.
                    Dictionary<string, object> copiedRow = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(TransactionData[transactionDataIndex]));
                    GetRowNumber();
                    copiedRow["Id"] = RowId;
                    result = RowId;
                    TransactionData.Add(copiedRow);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
            ValidateGrid();
            return result;
        }

        /// <summary>
        /// Each call uses up an id. Example: starting from 0, two calls leave RowId at -2, and the
        /// second call returns -2.
        /// </summary>
        public int GetRowNumber()
        {
            RowId--;
            return RowId;
        }

        /// <summary>
        /// Runs the first column parameter's query with the global parameters plus the parameters
        /// derived from related objects. The results are shown in a multi-select popup with
        /// existing rows preselected. Confirming rebuilds the whole grid from the selection, an
        /// empty selection clears it, and a null result leaves it unchanged. Validation runs even
        /// when the query is not successful. Exceptions are logged.
        /// </summary>
        public async Task AddSelection()
        {
            try
            {
                var columnParameter = FormColumn.ColumnParameters.First();
                QueryResult queryResult = new QueryResult(GlobalParameterList.ToList(), columnParameter.Query);

                queryResult = QueryHelper.AddColumnParameters(queryResult, FormColumn.ColumnParameters, RelatedObjects);

                if (queryResult.IsSuccess)
                {
                    var result = await QueryService.GetQueryResultAsync(queryResult);
                    // Only the first StaticValues.QueryResultCount results are listed, so
                    // preselection only considers those.
                    result.Value.QueryData = result.Value.QueryData.Take(StaticValues.QueryResultCount).ToList();

                    ListOptionsPopupSettings settings = new ListOptionsPopupSettings
                    {
                        PopupSize = new Size(Application.Current.MainPage.Width, Application.Current.MainPage.Height),
                        DataTemplate = new DataTemplate(typeof(MultiSelectViewCell)),
                        IsMultiSelect = true,
                        SearchBarColor = Color.FromHex(StaticValues.PrimaryColor)
                    };

                    List<string> values = new List<string>();

                    foreach (var data in result.Value.QueryData)
                    {
                        // The first field's name is the display column key in the query data, and
                        // its id is the key in grid rows. Example: for field id 12 named "Code",
                        // an existing row with "12" = "A1" preselects the result whose "Code" is
                        // "A1".
                        string displayValue = FormColumn.Fields.ToList()[0].FieldName.ToString();
                        string fieldId = FormColumn.Fields.ToList()[0].FieldId.ToString();
                        JsonDataObject jsonDataObject = new JsonDataObject(data, displayValue);

                        foreach (var row in TransactionData)
                        {
                            if (row[fieldId] != null && data[displayValue] != null)
                            {
                                if ((row[fieldId]).ToString() == data[displayValue].ToString())
                                {
                                    values.Add(data[displayValue].ToString());
                                    break;
                                }
                            }
                        }

                        settings.OptionList.Add(jsonDataObject);
                    }

                    // Preselected values are passed to the popup joined by commas.
                    settings.Value = string.Join(",", values);

                    List<JsonDataObject> selections = await DependencyService.Get<IPopups>().GetListOptionsResultAsync<JsonDataObject>(settings);
                    if (selections is not null)
                    {
                        if (selections.Count > 0)
                        {
                            List<Dictionary<string, object>> temp = new List<Dictionary<string, object>>();
                            foreach (var selection in selections)
                            {
                                Dictionary<string, object> data = new Dictionary<string, object>
                                {
                                    ["Id"] = GetRowNumber()
                                };

                                // Fields are mapped by position: field i takes the value of the
                                // i-th key of the selected data. Example: fields [12, 15] and keys
                                // ["Code", "Name"] give "12" = Code and "15" = Name. When there
                                // are fewer keys than fields, the index error is logged and only
                                // that field is left out.
                                string[] keys = selection.Data.Keys.ToArray();
                                Field[] fields = FormColumn.Fields.ToArray();
                                for (int i = 0; i < FormColumn.Fields.Count(); i++)
                                {
                                    try
                                    {
                                        data.Add($"{fields[i].FieldId}", selection.Data[keys[i]]);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message);
                                    }
                                }

                                // A row where every field failed holds only "Id" and is dropped,
                                // though its id has already been used up.
                                if (data.Count > 1)
                                {
                                    temp.Add(data);
                                }
                            }

                            TransactionData = temp;
                        }
                        else
                        {
                            TransactionData = new List<Dictionary<string, object>>();
                        }
                    }
                }

                ValidateGrid();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Search terms come from the string values that Decipher finds in the parsed JSON. When
        /// the text is not JSON, or parses to a scalar that yields no strings, the trimmed text is
        /// split on commas instead. Each query result that matches a term is mapped to a grid row
        /// through the fields' selector mapping names. It is added only if no existing row equals
        /// it on every field. Returns true when at least one row was added; validity is not
        /// recomputed.
        /// </summary>
        public async Task<bool> AddScanResult(string scanResult)
        {
            bool didAddData = false;
            List<string> valuesToSearch = new List<string>();
            try
            {
                JsonData Jdata = JsonMapper.ToObject(scanResult);
                valuesToSearch = Decipher(Jdata);
                if (valuesToSearch.Count == 0 && !Jdata.IsArray && !Jdata.IsObject)
                {
                    valuesToSearch.AddRange(scanResult.Trim().Split(','));
                }
            }
            catch (Exception)
            {
                var results = scanResult.Trim().Split(',').ToList();
                valuesToSearch.AddRange(results);
            }

            if (valuesToSearch.Count > 0)
            {
                var columnParameter = FormColumn.ColumnParameters.First();
                QueryResult queryResult = new QueryResult(GlobalParameterList.ToList(), columnParameter.Query);

                queryResult = QueryHelper.AddColumnParameters(queryResult, FormColumn.ColumnParameters, RelatedObjects);

                var result = await QueryService.GetQueryResultAsync(queryResult);

                if (result.IsSuccess)
                {
                    foreach (var data in result.Value.QueryData)
                    {
                        bool shouldAdd = false;
                        foreach (var val in data.Values)
                        {
                            foreach (var searchVal in valuesToSearch)
                            {
                                //Make sure not to add numbers
                                if (val != null && !int.TryParse(val.ToString(), out _))
                                {
                                    // The match is a case-insensitive substring test on trimmed
                                    // text. Example: value " XAB12" and term "ab1" give
                                    // "xab12".Contains("ab1"), which is a match. Values that parse
                                    // as int, such as "42", are never matched.
                                    string val1 = val.ToString().ToLower().Trim();
                                    string val2 = searchVal.ToLower().Trim();
                                    if (val1.Contains(val2))
                                    {
                                        shouldAdd = true;
                                        break;
                                    }
                                }
                            }

                            if (shouldAdd)
                            {
                                break;
                            }
                        }

                        if (shouldAdd)
                        {
                            try
                            {
                                Dictionary<string, object> newRow = new Dictionary<string, object>();
                                int matchCount = 0;
                                foreach (var field in FormColumn.Fields)
                                {
                                    string displayValue = field.FieldSelectorMapping.FieldSelectorMappingName;
                                    // The query row must contain a key equal to each field's
                                    // mapping name. If a key is missing, the exception is logged
                                    // and this result is skipped.
                                    newRow.Add(field.FieldId.ToString(), data[displayValue]);
                                }

                                // An existing row counts as a duplicate when, for every field key,
                                // both values are null or both have equal string forms. Any
                                // duplicate stops the add.
                                foreach (var row in TransactionData)
                                {
                                    matchCount = 0;
                                    foreach (var key in newRow.Keys)
                                    {
                                        if (row[key] == null && newRow[key] == null)
                                        {
                                            matchCount++;
                                        }
                                        else if (row[key] != null && newRow[key] != null)
                                        {
                                            var rowValue = row[key].ToString();
                                            var checkValue = newRow[key].ToString();
                                            if (rowValue == checkValue)
                                            {
                                                matchCount++;
                                            }
                                        }
                                    }
                                    if (matchCount == newRow.Count)
                                    {
                                        shouldAdd = false;
                                        break;
                                    }
                                }
                                if (shouldAdd)
                                {
                                    // newRow is built only from field ids, so it normally has no
                                    // "Id" yet and receives a fresh negative id here.
                                    if (!newRow.ContainsKey("Id"))
                                    {
                                        newRow.Add("Id", GetRowNumber());
                                    }

                                    // Looks up the id generated just above, so the new row is
                                    // appended unless TransactionData already holds that id.
                                    int transactionDataIndex = MFGridHelper.GetTransactionDataIndex(TransactionData, RowId);
                                    if (transactionDataIndex >= 0)
                                    {
                                        TransactionData[transactionDataIndex] = newRow;
                                    }
                                    else
                                    {
                                        TransactionData.Add(newRow);
                                    }
                                    didAddData = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                            }
                        }
                    }
                }
            }

            return didAddData;
        }

        /// <summary>
        /// Walks up to six levels of nested arrays and objects, descending only into non-string
        /// children. At the level where a node has no non-string children, or at the sixth level,
        /// it collects that node's string values. Strings that sit beside non-string siblings are
        /// not collected. Example: {"a":"x","b":["y","z"]} gives "y" and "z" but not "x". Anything
        /// nested deeper than six levels is ignored.
        /// </summary>
        public List<string> Decipher(JsonData jsonData)
        {
            List<string> results = new List<string>();
            try
            {
                var arrays = ExtractFromJson(jsonData);
                if (arrays.Count > 0)
                {
                    foreach (var jArray in arrays)
                    {
                        var arrays2 = ExtractFromJson(jArray);
                        if (arrays2.Count > 0)
                        {
                            foreach (var jArray2 in arrays2)
                            {
                                var arrays3 = ExtractFromJson(jArray2);
                                if (arrays3.Count > 0)
                                {
                                    foreach (var jArray3 in arrays3)
                                    {
                                        var arrays4 = ExtractFromJson(jArray3);
                                        if (arrays4.Count > 0)
                                        {
                                            foreach (var jArray4 in arrays4)
                                            {
                                                var arrays5 = ExtractFromJson(jArray4);
                                                if (arrays5.Count > 0)
                                                {
                                                    foreach (var jArray5 in arrays5)
                                                    {
                                                        var arrays6 = ExtractFromJson(jArray5);
                                                        if (arrays6.Count > 0)
                                                        {
                                                            foreach (var jArray6 in arrays6)
                                                            {
                                                                results.AddRange(ExtractJsonValue(jArray6));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            results.AddRange(ExtractJsonValue(jArray5));
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    results.AddRange(ExtractJsonValue(jArray4));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            results.AddRange(ExtractJsonValue(jArray3));
                                        }
                                    }
                                }
                                else
                                {
                                    results.AddRange(ExtractJsonValue(jArray2));
                                }
                            }
                        }
                        else
                        {
                            results.AddRange(ExtractJsonValue(jArray));
                        }
                    }
                }
                else
                {
                    results.AddRange(ExtractJsonValue(jsonData));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return results;
        }

        /// <summary>
        /// For an array, this returns every element that is not a string; for an object, every
        /// value that is not a string. Numbers and booleans count as children here. Errors are
        /// logged and the list gathered so far is returned.
        /// </summary>
        public List<JsonData> ExtractFromJson(JsonData jsonData)
        {
            List<JsonData> jArrayList = new List<JsonData>();
            try
            {
                if (jsonData.IsArray)
                {
                    for (int i = 0; i < jsonData.Count; i++)
                    {
                        if (!jsonData[i].IsString)
                        {
                            jArrayList.Add(jsonData[i]);
                        }
                    }
                }
                else
                {
                    foreach (var key in jsonData.Keys)
                    {
                        if (!jsonData[key].IsString)
                        {
                            jArrayList.Add(jsonData[key]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return jArrayList;
        }

        /// <summary>
        /// A string node yields itself; an array or object yields only its direct string children,
        /// with nothing taken from deeper levels.
        /// </summary>
        public List<string> ExtractJsonValue(JsonData jsonData)
        {
            List<string> results = new List<string>();
            try
            {
                if (jsonData.IsString)
                {
                    results.Add(jsonData.ToString());
                }
                else if (jsonData.IsArray)
                {
                    for (int i = 0; i < jsonData.Count; i++)
                    {
                        if (jsonData[i].IsString)
                        {
                            results.Add(jsonData[i].ToString());
                        }
                    }
                }
                else
                {
                    foreach (var key in jsonData.Keys)
                    {
                        if (jsonData[key].IsString)
                        {
                            results.Add(jsonData[key].ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return results;
        }

        /// <summary>
        /// Returns null when there are no column parameters. With several parameters, each pass
        /// overwrites the request, so the last parameter decides the query id, name and parameter
        /// list.
        /// </summary>
        private QueryRequest GetQueryRequest()
        {
            QueryRequest result = null;

            if (FormColumn.ColumnParameters is not null && FormColumn.ColumnParameters.Any())
            {
                result = new QueryRequest();
                foreach (var param in FormColumn.ColumnParameters)
                {
                    result.QueryId = param.Query.QueryId;
                    result.QueryName = param.Query.QueryName;
                    result.QueryParameterList = GetQueryParameters(param);
                }
            }

            return result;
        }

        /// <summary>
        /// Only parameter fields that have an entry in RelatedObjects produce a text parameter; the
        /// rest are skipped without error.
        /// </summary>
        private List<QueryParameter> GetQueryParameters(ColumnParameter param)
        {
            List<QueryParameter> result = new List<QueryParameter>();

            if (param.ColumnParameterFields is not null)
            {
                foreach (var qparam in param.ColumnParameterFields)
                {
                    if (RelatedObjects.ContainsKey(qparam.FieldId))
                    {
                        QueryParameter params2 = new QueryParameter
                        {
                            Type = DataType.Text,
                            Name = RelatedObjects[qparam.FieldId].Field.FieldName,
                            Value = MFGridHelper.ExtractValueFromFieldView(RelatedObjects[qparam.FieldId])
                        };
                        result.Add(params2);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A required column is valid only when it has at least one row and MFGridHelper accepts
        /// the data; an optional column is always valid.
        /// </summary>
        private void ValidateGrid()
        {
            bool isValid = false;
            if (CalculationHelper.ObjToBool(FormColumn.RequiredRegex))
            {
                if (TransactionData.Count > 0)
                {
                    isValid = MFGridHelper.ValidateDataToDisplay(TransactionData);
                }
                else
                {
                    isValid = false;
                }
            }
            else
            {
                isValid = true;
            }


            IsValid = isValid;
            // The broadcast carries this column's FormColumnId, so listeners can recheck the form.
            MessagingCenter.Send<object, long>(this, "ValidateForm", FormColumn.FormColumnId);
        }
    }
}
