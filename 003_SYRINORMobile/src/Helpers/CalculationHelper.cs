using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.MFGrid;
using Controls.Models;
using Controls.Views;
using LitJson;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    public static class CalculationHelper
    {
        public static Dictionary<int, List<string>> ExtractFormulas(IEnumerable<FormRow> formRows)
        {
            Dictionary<int, List<string>> result = new Dictionary<int, List<string>>();
            List<string> formulaList = new();
            foreach (FormRow row in formRows)
            {
                foreach (FormColumn formColumn in row.FormColumns)
                {
                    formulaList = new List<string>();
                    if (CheckFormulaValue(formColumn.RequiredRegex))
                    {
                        formulaList.Add(formColumn.RequiredRegex);
                    }

                    if (CheckFormulaValue(formColumn.VisibleRegex))
                    {
                        formulaList.Add(formColumn.VisibleRegex);
                    }

                    if (formulaList.Count > 0)
                    {
                        if (!result.ContainsKey((int)formColumn.Id))
                        {
                            result.Add((int)formColumn.Id, formulaList);
                        }
                        else
                        {
                            Console.WriteLine($"Dictionary cannot contain the same key: {formColumn.Id}");
                        }
                    }

                    foreach (Field field in formColumn.Fields)
                    {
                        formulaList = new List<string>();
                        if (CheckFormulaValue(field.RequiredRegex))
                        {
                            formulaList.Add(field.RequiredRegex);
                        }

                        if (CheckFormulaValue(field.VisibleRegex))
                        {
                            formulaList.Add(field.VisibleRegex);
                        }

                        if (CheckFormulaValue(field.ReadOnlyRegex))
                        {
                            formulaList.Add(field.ReadOnlyRegex);
                        }

                        if (CheckFormulaValue(field.DefaultValue))
                        {
                            formulaList.Add(field.DefaultValue);
                        }

                        if (formulaList.Count > 0)
                        {
                            if (!result.ContainsKey((int)field.Id))
                            {
                                result.Add((int)field.Id, formulaList);
                            }
                            else
                            {
                                Console.WriteLine($"Dictionary cannot contain the same key: {field.Id}");
                            }
                        }
                    }
                }
            }

            return result;
        }

        public static Dictionary<int, List<string>> ExtractFormulas(FormColumn formColumn)
        {
            Dictionary<int, List<string>> result = new Dictionary<int, List<string>>();
            List<string> formulaList = new List<string>();
            formulaList = new List<string>();
            if (formColumn.RequiredRegex.Contains("{|"))
            {
                formulaList.Add(formColumn.RequiredRegex);
            }

            if (formColumn.VisibleRegex.Contains("{|"))
            {
                formulaList.Add(formColumn.VisibleRegex);
            }

            if (formulaList.Count > 0)
            {
                if (!result.ContainsKey((int)formColumn.Id))
                {
                    result.Add((int)formColumn.Id, formulaList);
                }
                else
                {
                    throw new Exception($"Dictionary cannot contain the same key: {formColumn.Id}");
                }
            }

            foreach (Field field in formColumn.Fields)
            {
                formulaList = new List<string>();
                if (field.RequiredRegex.Contains("{|"))
                {
                    formulaList.Add(field.RequiredRegex);
                }

                if (field.VisibleRegex.Contains("{|"))
                {
                    formulaList.Add(field.VisibleRegex);
                }

                if (field.ReadOnlyRegex.Contains("{|"))
                {
                    formulaList.Add(field.ReadOnlyRegex);
                }

                if (field.DefaultValue.Contains("{|"))
                {
                    formulaList.Add(field.DefaultValue);
                }

                if (formulaList.Count > 0)
                {
                    if (!result.ContainsKey((int)field.Id))
                    {
                        result.Add((int)field.Id, formulaList);
                    }
                    else
                    {
                        throw new Exception($"Dictionary cannot contain the same key: {field.Id}");
                    }
                }
            }

            return result;
        }

        public static CalculationItem GetValuedCalculationString(string rawCalculationString, FormLogic formLogic)
        {
            // Result
            var result = new CalculationItem { RawString = rawCalculationString };

            // Check calculation for fieldId within
            foreach (int fieldId in RegexHelper.GetIdsInRegex(rawCalculationString))
            {
                // Get available Controls for Id
                FieldView fieldViewItem = formLogic.ObjectsInForm[fieldId];

                // Preset string representation of fields value
                string fieldValue = fieldViewItem.FieldObject.Value;

                // Only applies to timepickers
                if (fieldViewItem.Type == FieldViewType.TimePicker)
                {
                    TimeSpan tempTimeSpan = new();
                    if (TimeSpan.TryParse(fieldValue, out tempTimeSpan))
                    {
                        // Convert TimeSpan to DateTime
                        DateTime tempDateTimeSpan = new(tempTimeSpan.Ticks);

                        // Convert timespan to string and set it
                        fieldValue = tempDateTimeSpan.ToString("yyyy-MM-ddTHH:mm:ss");
                    }
                }

                // Only applies for checkbox/boolean
                if (fieldViewItem.Type == FieldViewType.CheckBox)
                {
                    // Check if there is a value
                    if (!string.IsNullOrEmpty(fieldValue))
                    {
                        // Replace field with false/true
                        string boolValue = fieldValue.ToLower();
                        rawCalculationString = rawCalculationString.Replace($"{"{|Field:"}{fieldId}{"|}"}", IsJavaScriptLiteral(boolValue) ? boolValue : "\"" + EscapeJavaScript(boolValue) + "\"");
                    }
                    else
                    {
                        // Replace field with false/true
                        rawCalculationString = rawCalculationString.Replace($"{"{|Field:"}{fieldId}{"|}"}", "false");
                    }
                }
                // Numeric data types
                else if (fieldViewItem.Field.DataTypeId == 2 || fieldViewItem.Field.DataTypeId == 3 || fieldViewItem.Field.DataTypeId == 6 || fieldViewItem.Field.DataTypeId == 0)
                {
                    // Check if textcontrol has a value
                    if (!string.IsNullOrEmpty(fieldValue))
                    {
                        // Replace field with string value contents
                        string numericValue = fieldValue.Replace(",", ".");
                        rawCalculationString = rawCalculationString.Replace($"{"{|Field:"}{fieldId}{"|}"}", IsJavaScriptLiteral(numericValue) ? numericValue : "\"" + EscapeJavaScript(numericValue) + "\"");
                    }
                    else
                    {
                        // Instead of empty value, set calculation to zero
                        rawCalculationString = rawCalculationString.Replace($"{"{|Field:"}{fieldId}{"|}"}", "0");
                    }
                }
                else if (fieldViewItem.Field.ControlTypeId == 3)
                {
                    rawCalculationString = rawCalculationString.Replace($"{"{|Field:"}{fieldId}{"|}"}", "\"" + EscapeJavaScript((fieldValue ?? string.Empty).Replace(" ", "T")) + "\"");
                }
                else
                {
                    // Replace field with string value contents
                    rawCalculationString = rawCalculationString.Replace($"{"{|Field:"}{fieldId}{"|}"}", "\"" + EscapeJavaScript(fieldValue) + "\"");
                }
            }

            // Check for globalparam in right format e.g. {|Global:Bonus|}
            if (rawCalculationString.Contains("{|Global"))
            {
                // Check calculation for globalparam within
                foreach (string globalParamName in RegexHelper.GetGlobalParamValuesInRegex(rawCalculationString))
                {
                    if (formLogic.GlobalParameters != null)
                    {
                        // Get global param
                        var globalParam = GetGlobalParameterFromList(formLogic.GlobalParameters, globalParamName);
                        if (globalParam != null)
                        {
                            // Repalce globalParams
                            rawCalculationString = rawCalculationString.Replace($"{"{|Global:"}{globalParam.Name}{"|}"}", $"{globalParam.Value}").Replace("\"", string.Empty);
                            result.GlobalParameter = true;
                        }
                    }
                    else
                    {
                        Console.WriteLine("There are no global parameters");
                    }
                }
            }

            // Set CalculationString
            result.CalculationString = rawCalculationString;

            // Return
            return result;
        }

        public static async Task<bool> ExecuteFormulas(FormLogic formLogic)
        {
            bool cancelled = false;
            formLogic.IsRunningCalulation = true;

            try
            {
                foreach (KeyValuePair<int, List<string>> formulaKeyPair in formLogic.Formulas)
                {
                    if (formLogic.CancelEvent)
                    {
                        cancelled = true;
                        break;
                    }

                    foreach (string formula in formulaKeyPair.Value)
                    {
                        bool shouldCalculate = true;
                        // Make sure we do not calculate when the form has been cancelated.
                        if (formLogic.CancelEvent)
                        {
                            cancelled = true;
                            break;
                        }

                        if (shouldCalculate)
                        {
                            var calculationString = await GetResultFromCalculation(formula, formLogic);

                            if (formLogic.CancelEvent)
                            {
                                cancelled = true;
                                break;
                            }

                            try
                            {
                                if (!string.IsNullOrEmpty(calculationString))
                                {
                                    // Validate FieldControl
                                    if (formLogic.ObjectsInForm.ContainsKey(formulaKeyPair.Key))
                                    {
                                        if (formLogic.ObjectsInForm[formulaKeyPair.Key].Type == FieldViewType.Column)
                                        {
                                            formLogic.ObjectsInForm[formulaKeyPair.Key].IsVisible = ObjToBool(calculationString, true);
                                        }
                                        else
                                        {
                                            // Set current control on "is doing calculation" to avoid garbage field quickedit calls, that can happen on EntryControls
                                            // due to them raising text changed events when new text is set.
                                            formLogic.ObjectsInForm[formulaKeyPair.Key].IsExcecutingCalculation = true;

                                            // RequiredRegex
                                            if (formLogic.ObjectsInForm[formulaKeyPair.Key].Field.RequiredRegex == formula)
                                            {
                                                formLogic.ObjectsInForm[formulaKeyPair.Key].IsRequired = ObjToBool(calculationString, false);
                                            }

                                            // VisibleRegex
                                            if (formLogic.ObjectsInForm[formulaKeyPair.Key].Field.VisibleRegex == formula)
                                            {
                                                formLogic.ObjectsInForm[formulaKeyPair.Key].IsVisible = ObjToBool(calculationString, true);
                                            }

                                            // ReadOnlyRegex
                                            if (formLogic.ObjectsInForm[formulaKeyPair.Key].Field.ReadOnlyRegex == formula)
                                            {
                                                formLogic.ObjectsInForm[formulaKeyPair.Key].IsReadOnly = ObjToBool(calculationString, false);
                                            }

                                            Console.WriteLine("DefaultValue: " + formLogic.ObjectsInForm[formulaKeyPair.Key].Field.DefaultValue +
                                             "\r\nFormula: " + formula +
                                             "\r\nResult: " + calculationString);

                                            // DefaultValue
                                            if (formLogic.ObjectsInForm[formulaKeyPair.Key].Field.DefaultValue == formula)
                                            {
                                                var fieldView = formLogic.ObjectsInForm[formulaKeyPair.Key];

                                                if (fieldView.Type != FieldViewType.Image)
                                                {
                                                    // Check if is timeselector
                                                    if (fieldView.FieldObject.GetType() == typeof(TimeSelector) || fieldView.FieldObject.GetType() == typeof(DateSelector))
                                                    {
                                                        fieldView.FieldObject.Value = calculationString;
                                                    }
                                                    else
                                                    {
                                                        fieldView.FieldObject.Value = calculationString;
                                                    }
                                                }
                                                else
                                                {
                                                    if (fieldView.IsBusy == false)
                                                    {
                                                        long tempId = 0;
                                                        if (long.TryParse(calculationString, out tempId))
                                                        {
                                                            LocalMediaFile localMediaFile = new LocalMediaFile(calculationString);
                                                            if (localMediaFile.Exists)
                                                            {
                                                                if (fieldView.FieldObject.Value != localMediaFile.FilePath)
                                                                {
                                                                    if ((localMediaFile.FileExtension == "png" || localMediaFile.FileExtension == "jpeg" || localMediaFile.FileExtension == "jpg"))
                                                                    {
                                                                        fieldView.FieldObject.Value = localMediaFile.FilePath;
                                                                    }
                                                                    else
                                                                    {
                                                                        fieldView.FieldObject.Value = FileHelper.AttachmentImageType(localMediaFile.FilePath);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                _ = DownloadImageForControl(fieldView, calculationString);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            fieldView.FieldObject.Value = calculationString;
                                                        }
                                                    }
                                                }
                                            }

                                            formLogic.ObjectsInForm[formulaKeyPair.Key].IsExcecutingCalculation = false;
                                        }
                                    }

                                    foreach (MFGrid mfGrid in formLogic.MFGrids.Values)
                                    {
                                        mfGrid.ProcessCalculatedValue(formulaKeyPair.Key, calculationString, formula);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message ?? "");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not calculate the values: " + ex.Message);
            }

            formLogic.IsRunningCalulation = false;
            return cancelled;
        }

        public static async Task<string> GetResultFromCalculation(string calculationString, FormLogic formLogic)
        {
            // Parse calculation
            var calItem = GetValuedCalculationString(calculationString, formLogic);

            var result = string.Empty;
            if (!string.IsNullOrEmpty(calItem.CalculationString))
            {
                if (calItem.GlobalParameter == false)
                {
                    // Check for ecmascript ending
                    calItem.CalculationString = calItem.CalculationString.Replace("};", "}");
                    // Replace illegal elements
                    calItem.CalculationString = calItem.CalculationString.Replace("'", "\"");
                    // New lines
                    calItem.CalculationString = calItem.CalculationString.Replace("\n", string.Empty);
                    calItem.CalculationString = calItem.CalculationString.Replace("\r", string.Empty);
                    calItem.CalculationString = calItem.CalculationString.Replace("\t", string.Empty);

                    try
                    {
                        // Make this empty if the calculation can't convert to string
                        result = CheckIsFloat(await formLogic.MainPage.EvaluateJavaScript(calItem.CalculationString));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message ?? "");
                        calItem.CalculationString = calItem.CalculationString.Replace(",", ".");
                        try
                        {
                            // Make this empty if the calculation can't convert to string
                            var jsResult = await formLogic.MainPage.EvaluateJavaScript(calItem.CalculationString);
                            result = CheckIsFloat(jsResult);
                        }
                        catch (Exception exp)
                        {
                            Console.WriteLine(exp.Message ?? "");
                        }
                    }


                    if (result == "null")
                    {
                        result = string.Empty;
                    }
                }
                else
                {
                    result = calItem.CalculationString;
                }
            }

            return result;
        }

        public static async Task<string> ExecuteSingleFormula(string formula, List<int> formulaObjects, JsonData json)
        {
            var result = string.Empty;

            MainPage mainPage = Application.Current.MainPage as MainPage;

            try
            {
                foreach (int fieldId in formulaObjects)
                {
                    string jsonValue = json[fieldId.ToString()].ToString();
                    formula = formula.Replace($"{"{|Field:"}{fieldId}{"|}"}", IsJavaScriptLiteral(jsonValue) ? jsonValue : "\"" + EscapeJavaScript(jsonValue) + "\"");
                }

                try
                {
                    result = CheckIsFloat(await mainPage.EvaluateJavaScript(formula));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Could not calculate the values: " + ex.Message);
                    try
                    {
                        formula = formula.Replace(",", ".");
                        var jsResult = await mainPage.EvaluateJavaScript(formula);
                        result = CheckIsFloat(jsResult);
                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message ?? "");
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Could not calculate the values: " + ex.Message);
            }

            return result;
        }

        public static bool ObjToBool(object objectValue, bool defaultValue = false)
        {
            try
            {
                bool result = false;
                string inString = objectValue.ToString();
                inString = inString.ToLower();

                if (inString.Contains("tr"))
                {
                    result = true;
                }
                else if (inString.Contains("yes"))
                {
                    result = true;
                }
                else if (inString == "1")
                {
                    result = true;
                }
                else if (String.IsNullOrEmpty(inString) || String.IsNullOrWhiteSpace(inString))
                {
                    return defaultValue;
                }

                return result;
            }
            catch (Exception ex)
            {
                Console.Write($"ObjToBool({objectValue}): Could Not convert objectValue to boolean\r\n" + ex.Message);
                return defaultValue;
            }
        }

        public static bool IntToBool(long i)
        {
            try
            {
                if (i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
                return false;
            }
        }

        public static string CheckIsFloat(string str)
        {
            double result = 0;
            if (double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                string resultString = Math.Round(result, StaticValues.DecimalCount).ToString();

                if (resultString.Contains(".") || resultString.Contains(","))
                {
                    resultString = resultString.Replace(".", StaticValues.DecimalSeperator);
                    resultString = resultString.Replace(",", StaticValues.DecimalSeperator);

                    resultString = resultString.Replace($"{StaticValues.DecimalSeperator}{"00"}", string.Empty);
                }

                return resultString;
            }
            else if (double.TryParse(str.Replace(".", ","), out result))
            {
                string resultString = Math.Round(result, StaticValues.DecimalCount).ToString();

                if (resultString.Contains(".") || resultString.Contains(","))
                {
                    resultString = resultString.Replace(".", StaticValues.DecimalSeperator);
                    resultString = resultString.Replace(",", StaticValues.DecimalSeperator);

                    resultString = resultString.Replace($"{StaticValues.DecimalSeperator}{"00"}", string.Empty);
                }

                return resultString;
            }

            return str;
        }

        public static string SetDateFormat(string dateFormat)
        {
            if (dateFormat.Contains("Y"))
            {
                dateFormat = dateFormat.Replace("Y", "y");
            }

            return dateFormat;
        }

        public static QueryParameter GetGlobalParameterFromList(List<QueryParameter> parameterList, string itemToFind)
        {
            QueryParameter queryParamToReturn = null;
            foreach (QueryParameter queryParam in parameterList)
            {
                Console.WriteLine(queryParam.Name.ToLower() + " == " + itemToFind.ToLower());
                try
                {
                    if (queryParam.Name.ToLower() == itemToFind.ToLower())
                    {
                        queryParamToReturn = queryParam;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                }
            }

            return queryParamToReturn;
        }

        private static bool IsJavaScriptLiteral(string value)
        {
            return bool.TryParse(value, out _) || double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        private static string EscapeJavaScript(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '"' || c == '\'' || c == '\\' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                {
                    builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                }
                else
                {
                    builder.Append(c);
                }
            }

            return builder.ToString();
        }

        static private bool CheckFormulaValue(string str)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(str) && (str.ToLower() != "false" && str.ToLower() != "true"))
            {
                result = true;
            }

            return result;
        }


        private static async Task DownloadImageForControl(FieldView fieldView, string calCulationResult)
        {
            fieldView.IsBusy = true;

            var downloadResult = await App.GetService<IFileStoreService>().DownloadFileStoreFile(calCulationResult);

            if (downloadResult.IsSuccess)
            {
                LocalMediaFile localMediaFile = new LocalMediaFile(calCulationResult);
                if (localMediaFile.Exists)
                {
                    if (fieldView.FieldObject.Value != localMediaFile.FilePath)
                    {
                        if ((localMediaFile.FileExtension == "png" || localMediaFile.FileExtension == "jpeg" || localMediaFile.FileExtension == "jpg"))
                        {
                            fieldView.FieldObject.Value = localMediaFile.FilePath;
                        }
                        else
                        {
                            fieldView.FieldObject.Value = FileHelper.AttachmentImageType(localMediaFile.FilePath);
                        }
                    }
                }
            }

            fieldView.IsBusy = false;
        }

    }
}
