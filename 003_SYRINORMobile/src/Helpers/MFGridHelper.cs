/*
 * Builds the Xamarin.Forms views used for grid cells (text labels, read-only check boxes and
 * images) and holds small helpers for grid rows stored as lists of string-keyed dictionaries. Rows
 * are found by their "Id" entry. A lone row with Id -1 counts as empty unless another entry has a
 * value. Label text for date and time columns is reformatted through GetDateString and
 * GetTimeString, which fall back to splitting the raw text on spaces. GetNewRoutingViewModel wraps
 * one column and one row into a form model with a single row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Image = Xamarin.Forms.Image;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Helpers
{
    public static class MFGridHelper
    {
        /// <summary>
        /// Shared, mutable column width. Because it is static, a change here affects every grid
        /// that reads it.
        /// </summary>
        public static double ColumnWidth = 150;


        /// <summary>
        /// Check if a list item contains any values to visualize
        /// </summary>
        /// <param name="transactionData"></param>
        /// <returns></returns>
        public static bool ValidateDataToDisplay(List<Dictionary<string, object>> transactionData) 
        {
            // Data is shown by default, and only the single-row case with Id -1 can turn this off.
            // For example, [{Id:-1, Name:null}] gives false, [{Id:-1, Name:"x"}] gives true, and
            // any list of two rows gives true. A non-numeric Id makes int.Parse throw out of this
            // method.
            bool isDataToDisplay = true;
            if(transactionData.Count == 1 && transactionData[0].ContainsKey("Id")) 
            {
                if(int.Parse(transactionData[0]["Id"].ToString()) == -1) 
                {
                    isDataToDisplay = false;
                    foreach(KeyValuePair<string, object> data in transactionData[0]) 
                    {
                        // Any entry other than Id that is not null counts as content, even an
                        // empty string.
                        if(data.Key != "Id" && data.Value != null) 
                        {
                            isDataToDisplay = true;
                            break;
                        }
                    }
                }
            }
            return isDataToDisplay;
        }
        /// <summary>
        /// Control type 3 reformats the text as a date and 12 as a time. Any other id keeps the
        /// text as given.
        /// </summary>
        public static Label ContentLabel(string text, bool isHeader, int controlTypeId = -1)
        {
            if(controlTypeId == 3) //Date Only
            {
                text = GetDateString(text);
            }
            //Time Only
            if(controlTypeId == 12)
            {
                text = GetTimeString(text);
            }
            
            var label = new Label
            {
                FontSize = 12,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(15, 0, 0, 0),
                TextColor = (Color)Application.Current.Resources["PrimaryColor"],
                Text = text
            };

            // Header labels replace the primary color with white.
            if (isHeader)
            {
                label.TextColor = Color.White;
            }
            return label;
        }

        public static CheckBox ContentCheckBox(string value)
        {
            // CalculationHelper turns the string into a bool. The box is disabled, so it only
            // displays the value.
            bool val = CalculationHelper.ObjToBool(value);
            var checkBoc = new CheckBox
            {
                Color = (Color)Application.Current.Resources["PrimaryColor"],
                IsEnabled = false,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                IsChecked = val
            };
            return checkBoc;
        }
       
        public static View ContentImage(string value) 
        {
            // Double quotes are removed before the string becomes the image source, so "\"a.png\""
            // becomes "a.png".
            value = TrimSource(value);

            var stack = new StackLayout
            {
                HeightRequest = 50,
                Children =
                {
                    new Image
                    {
                        // A string assigned to Source is converted implicitly to an ImageSource: a
                        // URI if it is absolute, otherwise a file.
                        Source = value,
                        HeightRequest = 40,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    }
                }
            };
            return stack;
        }

        public static RoutingViewModel<TransactionViewModel> GetNewRoutingViewModel(FormColumn newColumn,Dictionary<string, object> rowData) 
        {
            // The passed column is changed in place to the text box type, so the caller's object
            // is altered too.
            newColumn.ColumnTypeId = (int)ColumnTypes.TextBox;
            // The transaction data is keyed by the column's FormColumnId as text and holds the one
            // given row. This matches a form with one row containing that one column.
            RoutingViewModel<TransactionViewModel> newRowModel = new RoutingViewModel<TransactionViewModel>
            {
                TransactionViewModel = new TransactionViewModel
                {  
                    Form = new Form()
                    {
                        FormRows = new List<FormRow> { new FormRow { FormColumns = new List<FormColumn> { newColumn } } }
                    },
                    TransactionData = new Dictionary<string, List<Dictionary<string, object>>>{ { newColumn.FormColumnId.ToString(), new List<Dictionary<string, object>> { rowData } } }
                }
            };
            return newRowModel;
        }

        public static Image GetImageFromContent(Frame container) 
        {
            // The frame must hold a StackLayout whose first child is an Image, as ContentImage
            // builds. Any other content throws on the cast, and an empty layout throws on the
            // index.
            return (Image)((StackLayout)container.Content).Children[0];
        }
        public static string ExtractValueFromFieldView(FieldView fieldView) 
        {
            return fieldView.FieldObject.Value;
        }
        public static int GetTransactionDataIndex(List<Dictionary<string, object>> transactionData,int lookupId) 
        {
            // A result of -1 means no row matched or the search failed.
            int index = -1;
            // Any exception, such as a row without an "Id" key, is written to the console and ends
            // the search, returning -1.
            try
            {
                for(int i=0; i<transactionData.Count; i++) 
                {
                    var data = transactionData[i];
                    // Ids are compared as text, so a stored long 5 and a stored string "5" both
                    // match lookupId 5.
                    if (data["Id"].ToString()  == lookupId.ToString())
                    {
                        index = i;
                        break;
                    }
                }
            }
            catch(Exception ex) 
            {
                System.Console.WriteLine(ex.Message ?? "");
            }

            return index;
        }

        public static string TrimSource(string value) 
        {
            // Every double quote is removed, not only the surrounding ones. A null value throws.
            if (value.Contains("\"")) {
                value = value.Replace("\"", string.Empty);
            }
            return value;
        }

        static string GetDateString(string str) 
        {
            try 
            {
                DateTime parseDateTime = DateTime.Now;
                if (DateTime.TryParse(str, out parseDateTime)) {
                    // Parsed dates with a time zone are turned to local time before formatting with
                    // the saved date format; dates without one are kept as written.
                    var date = parseDateTime.Kind == DateTimeKind.Unspecified ? parseDateTime : parseDateTime.ToLocalTime();
                    // StaticValues.DateFormat is set from the tenant's regional settings by
                    // MainPageHelper.SetAppStyle.
                    return date.ToString(StaticValues.DateFormat);
                }
                // Text that cannot be parsed keeps its part before the first space, so "31/13 x"
                // gives "31/13". Null input throws on Split, and the catch returns an empty
                // string.
                return str.Split(' ')[0];
            }
            catch(Exception e) 
            {
                return string.Empty;
            }
        }

        static string GetTimeString(string str) 
        {
            try 
            {
                DateTime parseDateTime = DateTime.Now;
                if (DateTime.TryParse(str, out parseDateTime)) {
                    // Parsed values are formatted as 24-hour hours and minutes with no time-zone
                    // change, so "1:05 PM" gives "13:05".
                    return parseDateTime.ToString("HH:mm");
                }
                // Text that cannot be parsed returns its second space-separated part. If there is
                // no space, the index throws and the catch returns an empty string.
                return str.Split(' ')[1];
            }
            catch(Exception e) 
            {
                return string.Empty;
            }
        }
    }
}
