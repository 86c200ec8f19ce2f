/*
 * Decides whether a form can be accepted by combining field validity, column-rule validity and
 * grid validity. ValidateColumns runs each column rule's query with the form's current values,
 * fills in the rule's script template and has MainPage evaluate it. It then records the outcome on
 * the column as a border colour and an IsValid flag. ValidateFormObject and ValidateGrids only
 * read flags that were set earlier, so ValidateColumns has to finish before ValidateFormObject can
 * give a current answer about the columns.
 */
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Utils;
using SYRINOR.Mobile.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    public static class ValidationHelper
    {
        /// <summary>
        /// For each column rule: run its query, put the escaped form values into BehaviourRegex,
        /// then evaluate the result as JavaScript in MainPage. A result containing "error" or
        /// "false" marks the column red, "warning" marks it orange-red, and anything else marks it
        /// valid. With several rules per column, the first rule that fails decides, and later
        /// rules are not run.
        /// </summary>
        public static async Task<Dictionary<int, ColumnParameterView>> ValidateColumns(Dictionary<int, ColumnParameterView> columnParameters, Dictionary<long, FieldView> objectsInForm)
        {
            // Changes the ColumnParameterView entries in place and returns the same dictionary. An
            // exception outside the inner try stops validation for all remaining rules and columns
            // and leaves their flags as they were.
            try
            {
                foreach (var key in columnParameters.Keys)
                {
                    foreach (var param in columnParameters[key].ColumnParameters)
                    {
                        var parameters = new List<Core.DTO.QueryParameter>();
                        foreach (var columnParameterField in param.ColumnParameterFields)
                        {
                            // Only fields with a value are sent as parameters, and they are sent
                            // with that value. A FieldId missing from objectsInForm throws
                            // and ends all validation.
                            if (!string.IsNullOrEmpty(objectsInForm[columnParameterField.FieldId].StringValue))
                            {
                                parameters.Add(new Core.DTO.QueryParameter
                                {
                                    Name = objectsInForm[columnParameterField.FieldId].Field.FieldName,
                                    Value = objectsInForm[columnParameterField.FieldId].StringValue,
                                    Type = Core.Enums.DataType.Text
                                });
                            }
                        }
                        var query = new Core.DTO.QueryRequest
                        {
                            QueryId = param.QueryId,
                            QueryParameterList = parameters,
                            QueryName = param.Query.QueryName
                        };
                        // A new handler is fetched for every rule; the Value of a successful
                        // result is the returned table as JSON text.
                        var handler = App.GetService<IQueryHandler<GetQueryResult, string>>();
                        var result = await handler.Handle(new GetQueryResult(query));

                        if (result.IsSuccess)
                        {
                            var returnTable = result.Value;
                            // Parsing happens even when the template has no field placeholders.
                            // Text that LitJson cannot parse throws here, reaches the outer catch
                            // and ends validation of every remaining column.
                            var jsonResult = LitJson.JsonMapper.ToObject(returnTable);
                            var jsonString = param.BehaviourRegex;
                            if (param.BehaviourRegex.Contains("{|Field:"))
                            {
                                foreach (var fieldId in RegexHelper.GetIdsInRegex(param.BehaviourRegex))
                                {
                                    if (objectsInForm.ContainsKey(fieldId))
                                    {
                                        if (objectsInForm[fieldId].Type == FieldViewType.Entry)
                                        {
                                            var entry = (Entry)objectsInForm[fieldId].ControlView;
                                            jsonString = jsonString.Replace("{|Field:" + fieldId.ToString() + "|}", EncodeScriptValue(entry.Text));
                                        }
                                        else if (objectsInForm[fieldId].Type == FieldViewType.Editor)
                                        {
                                            var entry = (Editor)objectsInForm[fieldId].ControlView;
                                            jsonString = jsonString.Replace("{|Field:" + fieldId.ToString() + "|}", EncodeScriptValue(entry.Text));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                jsonString = param.BehaviourRegex;
                            }
                            try
                            {
                                // The cast throws if the main page is not a MainPage. That error
                                // and any script error are caught below, and the column keeps the
                                // border colour and flag it had before this rule.
                                var evaluatedResult = await ((MainPage)Application.Current.MainPage).EvaluateJavaScript(jsonString);
                                // The checks run in this order on the lower-cased result and match
                                // substrings. A result containing both "warning" and "false"
                                // counts as a warning, and any result containing "error" counts as
                                // an error.
                                if(evaluatedResult.ToString().ToLower().Contains("error"))
                                {
                                    columnParameters[key].Column.BorderColor = Color.Red;
                                    columnParameters[key].IsValid = false;
                                    // Throws if data is empty. The column has already been
                                    // marked invalid by then.
                                    var jsonHolder = jsonResult["data"][0];
                                    try
                                    {
                                        foreach (var item in jsonHolder.Keys)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message ?? "");
                                    }
                                    columnParameters[key].IsValid = false;
                                    break;
                                }
                                else if(evaluatedResult.ToString().ToLower().Contains("warning"))
                                {
                                    // Warnings are drawn in orange-red but still set IsValid to
                                    // false, so ValidateFormObject rejects the form for them just
                                    // as it does for errors.
                                    columnParameters[key].Column.BorderColor = Color.OrangeRed;
                                    columnParameters[key].IsValid = false;
                                    var jsonHolder = jsonResult["data"][0];
                                    try
                                    {
                                        foreach (var item in jsonHolder.Keys)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message ?? "");
                                    }
                                    columnParameters[key].IsValid = false;
                                    break;
                                }
                                else if (evaluatedResult.ToString().ToLower().Contains("false"))
                                {
                                    columnParameters[key].Column.BorderColor = Color.Red;
                                    columnParameters[key].IsValid = false;
                                    var jsonHolder = jsonResult["data"][0];
                                    try
                                    {
                                        foreach (var item in jsonHolder.Keys)
                                        {
                                            break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message ?? "");
                                    }
                                    columnParameters[key].IsValid = false;
                                    break;
                                }
                                // Reached only when none of the three words appears. A passing
                                // rule overwrites any earlier state, and the next rule for the
                                // same column may overwrite it again.
                                columnParameters[key].Column.BorderColor = LableHelper.TextColor;
                                columnParameters[key].IsValid = true;
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message ?? "");
                            }
                        }
                        else
                        {
                            // A failed query counts as a pass, so a query that cannot run never
                            // blocks the form.
                            columnParameters[key].Column.BorderColor = LableHelper.TextColor;
                            columnParameters[key].IsValid = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
            return columnParameters;
        }

        /// <summary>
        /// Checks field validity first and looks at the columns only if every field is valid,
        /// returning false at the first invalid entry. Empty dictionaries give true. If anything
        /// throws, the result reached so far is returned, which is true when nothing invalid had
        /// been found yet.
        /// </summary>
        public static bool ValidateFormObject(Dictionary<long, FieldView> objectsInForm, Dictionary<int, ColumnParameterView> columnParameters)
        {
            var isValid = true;
            try
            {
                foreach (var fieldSearch in objectsInForm.Keys)
                {
                    var id = (int)fieldSearch;
                    if (!objectsInForm[id].FieldObject.IsValid)
                    {
                        isValid = false;
                        break;
                    }
                }
                if (isValid)
                {
                    foreach (var key in columnParameters.Keys)
                    {
                        if (!columnParameters[key].IsValid)
                        {
                            isValid = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
            return isValid;
        }
        private static string EncodeScriptValue(string value)
        {
            var encoded = JsonConvert.ToString(value ?? "", '"', StringEscapeHandling.EscapeHtml);
            return encoded.Substring(1, encoded.Length - 2);
        }

        /// <summary>
        /// True when every grid reports IsValid, which includes the case of no grids at all; the
        /// loop stops at the first invalid grid.
        /// </summary>
        public static bool ValidateGrids(Dictionary<long, Views.MFGrid.MFGrid> mFGrids)
        {
            foreach (var mFGrid in mFGrids.Values)
            {
                if (!mFGrid.IsValid)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
