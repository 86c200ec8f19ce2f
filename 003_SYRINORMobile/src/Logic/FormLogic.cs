/*
 * Builds a Xamarin.Forms layout for a workflow transaction form, then keeps that form's formulas,
 * validation and action button in step with user input. GenerateForm walks the rows and columns of
 * the routing view model's Form. It turns each column into a frame holding either an MFGrid or one
 * FieldView per mobile field. A second pass then wires finder parameters, field lookups, info
 * flags and scanner counts between the stored views. ExecuteCalculationsAfterPopupPush enables
 * calculation once, copies saved transaction values back into the controls and reruns the
 * formulas. ExecuteFormulas and ValidateForm share the DocumentIsReady, IsRunningCalulation and
 * CancelEvent flags, and ValidateForm shows or hides FloatingActionButton from the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Interfaces;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.ViewModels;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.MFGrid;
using SYRINOR.Mobile.Views.PopUps;
using Controls.Common;
using Controls.Views;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;

using Xamarin.Essentials;
using Xamarin.Forms;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Logic
{
    /// <summary>
    /// Holds the state of one generated form; every collection below is recreated on each
    /// GenerateForm call, so views from an earlier form are not reused.
    /// </summary>
    public class FormLogic : LogicBase, ITranslate
    {
        /// <summary>
        /// MainPage is null when the application's current main page is not a MainPage, because of
        /// the "as" cast.
        /// </summary>
        public FormLogic(string oAuthToken = null)
        {
            this.MainPage = Application.Current.MainPage as MainPage;
            this.NextCommand = new Command<string>(this.OnNextButtonCliked);
            // A non-empty token passed in wins; otherwise Init reads the token from secure
            // storage.
            if (!string.IsNullOrEmpty(oAuthToken))
            {
                this.OAuthToken = oAuthToken;
            }
            this.ControlTypeCreator = new ControlTypeCreator();
            // The prefix is copied into every column header, so TranslateTexts looks header names
            // up under "Forms".
            this.ControlTypeCreator.Prefix = "Forms";
            // Init is started without being awaited, so QuerySettings is assigned only after the
            // secure storage lookup completes, which can be after the constructor has returned.
            this.Init();
        }

        public MainPage MainPage { get; set; }

        private ControlTypeCreator ControlTypeCreator { get; set; }

        public NewTransactionFormPopupViewModel PopupViewModel { get; set; }

        public NewTransactionFormPopup NewTransactionFormPopup { get; set; }

        public RoutingViewModel<TransactionViewModel> RoutingViewModel { get; set; }

        public RestApiSettings QuerySettings { get; set; }

        public Form Form { get; set; }

        /// <summary>
        /// Holds field views keyed by FieldId, plus column frames whose visibility expression
        /// contains "{|", keyed by the column's Id; both kinds share this one dictionary.
        /// </summary>
        public Dictionary<long /*FormColumnId*/, FieldView> ObjectsInForm { get; set; }

        public Dictionary<long /*FormColumnId*/, MFGrid> MFGrids { get; set; }

        /// <summary>
        /// Filled by CalculationHelper.ExtractFormulas; ExecuteCalculationsAfterPopupPush later
        /// narrows or removes the entries of non-formula fields.
        /// </summary>
        public Dictionary<int, List<string>> Formulas { get; set; }

        public Dictionary<int, string> QueryRequests { get; set; }

        /// <summary>
        /// Grouped by LookupFieldId; in the wiring pass, the view whose FieldId equals a key
        /// receives that whole list.
        /// </summary>
        public Dictionary<int, List<FieldLookup>> FieldLookups { get; set; }

        /// <summary>
        /// Keyed by FormColumnId and replaced with the result of ValidationHelper.ValidateColumns
        /// on each ValidateForm call.
        /// </summary>
        private Dictionary<int /*FormColumnId*/, ColumnParameterView> ColumnParameters { get; set; }

        /// <summary>
        /// One entry per distinct action type name; when two action types share a name, the first
        /// one is kept.
        /// </summary>
        public Dictionary<string /*ActivityActionTypeName*/, ActivityActions> ActivityActions { get; set; }

        /// <summary>
        /// Ids found by RegexHelper in the concatenated text of all formulas.
        /// </summary>
        public List<int> FormulaObjects { get; set; }

        /// <summary>
        /// Only read in this class; the same list reference is handed to every view that receives a
        /// finder parameter.
        /// </summary>
        public List<QueryParameter> GlobalParameters { get; set; }

        public List<FormColumnHeader> ColumnHeaders { get; set; }

        /// <summary>
        /// Shown, hidden and faded by ValidateForm; if it is still null, ValidateForm logs the
        /// resulting exception and reports the form as valid.
        /// </summary>
        public Frame FloatingActionButton { get; set; }

        /// <summary>
        /// Reset to 0 and then read from ValueHelper.GetRoleId in GenerateForm.
        /// </summary>
        public int RoleId { get; set; }

        public bool IsReview { get; set; }

        /// <summary>
        /// Raised while ExecuteFormulas waits for a running calculation and lowered just before it
        /// starts its own.
        /// </summary>
        public bool CancelEvent { get; set; }

        public string OAuthToken { get; set; }

        /// <summary>
        /// Gate for ExecuteFormulas: until it is true, formula requests from the controls do
        /// nothing, including the validation that would follow them.
        /// </summary>
        public bool DocumentIsReady { get; set; }

        /// <summary>
        /// Polled every 100 ms by ExecuteFormulas; this class clears it only when ExecuteFormulas
        /// fails outside the calculation call itself.
        /// </summary>
        public bool IsRunningCalulation { get; set; }

        /// <summary>
        /// While true, ValidateForm still computes and returns its result but leaves the action
        /// button untouched.
        /// </summary>
        public bool WaitForValidation { get; set; }

        /// <summary>
        /// One-shot guard for ExecuteCalculationsAfterPopupPush, cleared again by GenerateForm.
        /// </summary>
        private bool ExecutedCalculationAfterPopup { get; set; }

        /// <summary>
        /// Non-null exactly while a grid is shown full screen; EnterFullScreenMode uses it to
        /// choose between entering and leaving.
        /// </summary>
        private HorizontalGridPopup HorizontalGridPopup { get; set; }


        private Command<string> NextCommand { get; }

        /// <summary>
        /// Set by the owner of this logic; OnNextButtonCliked forwards its parameter to this
        /// command.
        /// </summary>
        public Command<string> FormActionCommand { get; set; }

        /// <summary>
        /// Builds the REST settings from the stored "ApiUri" preference, falling back to
        /// StaticValues.ApiUri, together with the access token.
        /// </summary>
        public async Task Init()
        {
            Console.WriteLine("FormLogic().Init()");

            if (string.IsNullOrEmpty(this.OAuthToken))
            {
                this.OAuthToken = await SecureStorage.GetAsync(StaticValues.AccessToken);
            }

            this.QuerySettings = new RestApiSettings()
            {
                BaseUri = Xamarin.Essentials.Preferences.Get("ApiUri", StaticValues.ApiUri),
                OAthToken = this.OAuthToken,
            };
        }

        /// <summary>
        /// Builds the whole form in two passes. The first pass creates frames, grids and field
        /// views row by row and records them. The second pass wires the views to each other, which
        /// needs every view of the form to exist first. Grids then receive all field views, headers
        /// are translated, and a grid validation message is subscribed to. The returned layout
        /// holds one frame per FormRow.
        /// </summary>
        public async Task<StackLayout> GenerateForm(RoutingViewModel<TransactionViewModel> routingViewModel = null, Dictionary<long, FieldView> mainFormViews = null)
        {
            this.Form = routingViewModel.TransactionViewModel.Form;
            // Cleared so that ExecuteCalculationsAfterPopupPush runs once again for this newly
            // built form.
            this.ExecutedCalculationAfterPopup = false;
            this.RoutingViewModel = routingViewModel;
            this.ControlTypeCreator.Prefix = "Forms";
            this.RoleId = 0;
            this.ObjectsInForm = new Dictionary<long, FieldView>();
            this.Formulas = new Dictionary<int, List<string>>();
            this.QueryRequests = new Dictionary<int, string>();
            this.FieldLookups = new Dictionary<int, List<FieldLookup>>();
            this.ColumnParameters = new Dictionary<int, ColumnParameterView>();
            this.ActivityActions = new Dictionary<string, ActivityActions>();
            this.ColumnHeaders = new List<FormColumnHeader>();
            this.MFGrids = new Dictionary<long, MFGrid>();
            this.RoleId = await ValueHelper.GetRoleId(this, 1);
            // When GetRoleId returns -1 or less, IsReview keeps the value it had before this call.
            if (this.RoleId > -1)
            {
                this.IsReview = ValueHelper.GetFormAccess(this.RoutingViewModel, this.RoleId);
            }
            // The formula texts are joined into one string so the ids in all of them are collected
            // in one scan; for example entries 5:["a","b"] and 7:["c"] give "abc".
            this.Formulas = CalculationHelper.ExtractFormulas(this.Form.FormRows);

            string formulas = string.Empty;
            foreach (int i in this.Formulas.Keys)
            {
                foreach (string val in this.Formulas[i])
                {
                    formulas += val;
                }
            }

            this.FormulaObjects = RegexHelper.GetIdsInRegex(formulas);

            // Action types are only read when a routing exists; a repeated name is skipped so Add
            // cannot throw.
            if (this.RoutingViewModel.Routing != null)
            {
                foreach (var action in this.RoutingViewModel.ActivityActionTypeList)
                {
                    if (!this.ActivityActions.ContainsKey(action.ActivityActionTypeName))
                    {
                        this.ActivityActions.Add(action.ActivityActionTypeName,
                                                 new ActivityActions()
                                                            {
                                                                ActivityActionType = action
                                                            });
                    }
                }
            }

            // The 70-unit bottom padding keeps empty space below the last row.
            StackLayout mainLayout = new StackLayout()
            {
                Padding = new Thickness(0, 0, 0, 70),
            };
            // A row frame is shown only if at least one of its columns ends up displayed.
            foreach (FormRow formRow in this.Form.FormRows)
            {
                bool displayRow = false;
                Frame rowFrame = VisualHelper.FormFrame();
                StackLayout columnLayout = new StackLayout();

                foreach (FormColumn formColumn in formRow.FormColumns)
                {
                    bool displayColumn = false;
                    // This first visibility comes from ObjToBool on the column's visibility
                    // expression; it is read again when fields load and is finally replaced by
                    // displayColumn.
                    Frame colFrame = VisualHelper.FormFrame(CalculationHelper.ObjToBool(formColumn.VisibleRegex));

                    // Add is outside any try block, so two columns with the same FormColumnId make
                    // GenerateForm throw.
                    if (formColumn.ColumnParameters.Any())
                    {
                        this.ColumnParameters.Add((int)formColumn.FormColumnId, new ColumnParameterView(colFrame, formColumn.ColumnParameters.ToList()));
                    }

                    // Columns with a "{|" visibility expression are stored as hidden Column views
                    // so their frame can be reached through ObjectsInForm like any field.
                    if (formColumn.VisibleRegex.Contains("{|"))
                    {
                        var fieldView = new FieldView()
                        {
                            ControlView = colFrame,
                            RenderView = colFrame,
                            Type = FieldViewType.Column,
                            IsVisible = false,
                        };
                        this.ObjectsInForm.Add(formColumn.Id, fieldView);
                    }

                    StackLayout fieldLayout = new StackLayout();
                    colFrame.Content = fieldLayout;

                    columnLayout.Children.Add(colFrame);

                    // add the column header
                    var columnHeader = new FormColumnHeader()
                    {
                        Label = new Label
                        {
                            FontSize = LableHelper.Body,
                            Padding = new Thickness(10, 10, 0, 10),
                            TextColor = (Color)Application.Current.Resources["PrimaryColor"],
                        },
                        Prefix = this.ControlTypeCreator.Prefix,
                        ColumnName = formColumn.FormColumnName,
                    };

                    // Headers are built for every column, but only shown ones are kept in
                    // ColumnHeaders and translated.
                    if (formColumn.ShowName)
                    {
                        this.ColumnHeaders.Add(columnHeader);
                        fieldLayout.Children.Add(columnHeader.Label);
                    }

                    // Columns of type 2 become a grid instead of individual fields.
                    if (formColumn.ColumnTypeId == 2)
                    {
                        var x = JsonConvert.SerializeObject(formColumn);
                        try
                        {
                            // The column's saved rows are taken from TransactionData under the
                            // FormColumnId text and passed through JSON to get a list of row
                            // dictionaries. Any failure while reading them or building the grid is
                            // logged, and the column stays hidden unless another step shows it.
                            string JsonString = JsonConvert.SerializeObject(this.RoutingViewModel.TransactionViewModel.TransactionData[formColumn.FormColumnId.ToString()]);
                            List<Dictionary<string, object>> newData = new List<Dictionary<string, object>>();
                            if (!string.IsNullOrEmpty(JsonString))
                            {
                                newData = JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(JsonString);
                            }

                            StackLayout test = new StackLayout();

                            // The grid sits inside its own holder layout, recorded as
                            // OriginalParent, so EnterFullScreenMode can put it back there on
                            // leaving full screen.
                            MFGrid mFGrid = new MFGrid(formColumn, newData, this.RoutingViewModel.TransactionViewModel.GlobalParameterList);
                            mFGrid.EnterFullScreenMode += this.EnterFullScreenMode;
                            mFGrid.OriginalParent = test;
                            test.Children.Add(mFGrid);

                            fieldLayout.Children.Add(test);
                            // Keyed by FormColumnId; ValidateGrid only reacts to ids stored here.
                            this.MFGrids.Add(formColumn.FormColumnId, mFGrid);
                            displayColumn = true;
                            displayRow = true;
                        }
                        catch(Exception ex)
                        {
                            App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                        }
                    }
                    else
                    {
                        foreach (Field field in formColumn.Fields)
                        {
                            // For control types 17, 18, 19 and 20 the IsMobile flag is replaced by
                            // whether a routing exists; all other fields keep the IsMobile value
                            // they arrived with.
                            if (field.ControlTypeId == 18 ||
                                field.ControlTypeId == 19 ||
                                field.ControlTypeId == 17 ||
                                field.ControlTypeId == 20)
                            {
                                if (this.RoutingViewModel.Routing != null)
                                {
                                    // these type on fields can only happen if found on a routing
                                    field.IsMobile = true;
                                }
                                else
                                {
                                    field.IsMobile = false;
                                }
                            }

                            if (field.IsMobile)
                            {
                                try
                                {
                                    // gets the FieldView if its not loaded
                                    FieldView fieldView = await this.GetControlTypeFromId(field, routingViewModel.TransactionViewModel);
                                    if (fieldView != null)
                                    {
                                        // store the fieldView
                                        this.ObjectsInForm.Add(field.FieldId, fieldView);
                                        fieldLayout.Children.Add(fieldView.RenderView);

                                        // while loading if a column is visible to field make it
                                        // visible
                                        if (colFrame.IsVisible)
                                        {
                                            displayColumn = true;
                                            displayRow = true;
                                        }
                                    }

                                    // Lookups are grouped by the field that will receive them; for
                                    // example fields 10 and 11 that both have LookupFieldId 4 give
                                    // FieldLookups[4] = [lookup of 10, lookup of 11].
                                    if (field.FieldLookup.Id > 0)
                                    {
                                        if (this.FieldLookups.ContainsKey((int)field.FieldLookup.LookupFieldId))
                                        {
                                            this.FieldLookups[(int)field.FieldLookup.LookupFieldId].Add(field.FieldLookup);
                                        }
                                        else
                                        {
                                            this.FieldLookups.Add((int)field.FieldLookup.LookupFieldId, new List<FieldLookup>() { field.FieldLookup });
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    App.Log(MethodBase.GetCurrentMethod(), $"Could not create field view: FieldId:{field.Id} Type:{field.ControlTypeId} {ex.Message}", true);
                                }
                            }
                        }
                    }

                    // The column shows only if its grid was built or one of its fields produced a
                    // view while the frame was visible.
                    colFrame.IsVisible = displayColumn;
                }


                // this is done so the rows added to the main StackLayout can be updated when its visible 
                rowFrame.IsVisible = displayRow;
                rowFrame.Content = columnLayout;
                mainLayout.Children.Add(rowFrame);
            }

            // add query requests
            foreach (long fieldId in this.ObjectsInForm.Keys)
            {
                try
                {
                    int key = (int)fieldId;
                    // Finder parameters refer first to this form's views, then to mainFormViews;
                    // parameters with FieldId 0 or less, or with an id found in neither, are
                    // ignored.
                    if (this.ObjectsInForm[key].Field.Finder.FinderParameters.Any())
                    {
                        foreach (FinderParameter finderParam in this.ObjectsInForm[key].Field.Finder.FinderParameters)
                        {
                            // check if the values are the main form
                            if (finderParam.FieldId > 0)
                            {
                                if (this.ObjectsInForm.ContainsKey(finderParam.FieldId))
                                {
                                    this.ObjectsInForm[key].QueryParameterList.Add(this.ObjectsInForm[finderParam.FieldId]);
                                    this.ObjectsInForm[key].GlobalParameters = this.GlobalParameters;

                                }
                                else if (mainFormViews != null && mainFormViews.ContainsKey(finderParam.FieldId))
                                {
                                    this.ObjectsInForm[key].QueryParameterList.Add(mainFormViews[finderParam.FieldId]);
                                    this.ObjectsInForm[key].GlobalParameters = this.GlobalParameters;
                                }
                            }
                        }
                    }

                    // Gives each view a reference back to this logic.
                    this.ObjectsInForm[key].FormLogic = this;

                    // add field lookup
                    if (this.FieldLookups.ContainsKey(key))
                    {
                        this.ObjectsInForm[key].FieldLookups = this.FieldLookups[key];
                    }

                    // set Info field
                    if (this.ObjectsInForm[key].Field.InfoField.InfoFieldId > 0)
                    {
                        this.ObjectsInForm[key].ShowInfoField = true;
                    }
                    else
                    {
                        this.ObjectsInForm[key].ShowInfoField = false;
                    }

                    // set scanner field to update
                    if (this.ObjectsInForm[key].Field.ScannerFieldToUpdate.HasValue)
                    {
                        // get the target FieldView
                        int scannerFieldId = (int)this.ObjectsInForm[key].Field.ScannerFieldToUpdate.Value;

                        // get the count
                        int count = int.Parse(this.ObjectsInForm[scannerFieldId].StringValue);

                        // get the value to scan for
                        string value = this.ObjectsInForm[key].StringValue;

                        this.ObjectsInForm[key].ScanResultsCount.Add(value, count);
                    }

                    // wait for the location fields to finish loading
                    if (this.ObjectsInForm[key].Field.ControlTypeId == 23 || this.ObjectsInForm[key].Field.ControlTypeId == 24)
                    {
                        // Polls every 250 ms with no time limit, so GenerateForm does not return
                        // while a view keeps LoadingAddress set.
                        while (this.ObjectsInForm[key].LoadingAddress)
                        {
                            await MainPageHelper.Wait(250);
                        }
                    }
                }
                catch (Exception ex)
                {
                    App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                }
            }

            // Grids are linked only after every field view exists and is wired; each grid fails on
            // its own and is logged.
            foreach (var mfGrid in this.MFGrids.Values)
            {
                try
                {
                    mfGrid.SetRelatedObjects(this.ObjectsInForm);
                }
                catch (Exception ex)
                {
                    App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                }
            }

            this.TranslateTexts();

            // The subscription is made only when the form has grids; the message carries the
            // grid's column id.
            if (this.MFGrids != null && this.MFGrids.Count > 0)
            {
                MessagingCenter.Subscribe<object, long>(this, "ValidateForm", this.ValidateGrid);
            }

            return mainLayout;
        }

        /// <summary>
        /// Maps the field's control type to a ControlTypeCreator factory; Text, Number and
        /// MultiLine views also resize the popup when they lose focus. Unsupported types return
        /// null. An exception is written to the console, and a view that was created before the
        /// exception is still returned.
        /// </summary>
        private async Task<FieldView> GetControlTypeFromId(Field field, TransactionViewModel transactionSaveData)
        {
            var test2 = JsonConvert.SerializeObject(transactionSaveData);
            string fieldDataTransactionValue = string.Empty;
            if (transactionSaveData != null)
            {
                fieldDataTransactionValue = ValueHelper.FieldString(transactionSaveData, field);
            }

            FieldView fieldView = null;
            try
            {

                switch (field.ControlTypeId)
                {
                    case (int)DataTypeEnums.Text:
                        fieldView = this.ControlTypeCreator.CreateTextBoxView(field);
                        fieldView.FieldObject.UnfocusedEvent += this.FieldObject_UnfocusedEvent;
                        break;
                    case (int)DataTypeEnums.FormulaField:
                        fieldView = this.ControlTypeCreator.CreateCalculatedView(field);
                        break;
                    case (int)DataTypeEnums.Number:
                        fieldView = this.ControlTypeCreator.CreateSpinEditView(field);
                        fieldView.FieldObject.UnfocusedEvent += this.FieldObject_UnfocusedEvent;
                        break;
                    case (int)DataTypeEnums.Date:
                        fieldView = this.ControlTypeCreator.CreateDatePickerView(field);
                        break;
                    case (int)DataTypeEnums.DropdownList:
                        fieldView = this.ControlTypeCreator.CreateDropDownListView(field);
                        break;
                    case (int)DataTypeEnums.Finder:
                        fieldView = this.ControlTypeCreator.CreateFinderView(field);
                        break;
                    case (int)DataTypeEnums.Boolean:
                        fieldView = this.ControlTypeCreator.CreateCheckBoxView(field);
                        break;
                    case (int)DataTypeEnums.Image:
                        fieldView = this.ControlTypeCreator.CreateImageView(field);
                        break;
                    case (int)DataTypeEnums.Link:
                        fieldView = this.ControlTypeCreator.CreateLinkView(field);
                        break;
                    case (int)DataTypeEnums.File:
                        fieldView = this.ControlTypeCreator.CreateFileUploadView(field);
                        break;
                    case (int)DataTypeEnums.Signature:
                        fieldView = this.ControlTypeCreator.CreateSignatureView(field);
                        break;
                    case (int)DataTypeEnums.MultiLine:
                        fieldView = this.ControlTypeCreator.CreateTextAreaView(field);
                        fieldView.FieldObject.UnfocusedEvent += this.FieldObject_UnfocusedEvent;
                        break;
                    case (int)DataTypeEnums.Time:
                        fieldView = this.ControlTypeCreator.CreateTimePickerView(field);
                        break;
                    case (int)DataTypeEnums.RoutingHistory:
                        // Routing history receives the JSON of the field's value in the first row
                        // of its column's transaction data, together with the urgency list.
                        fieldView = this.ControlTypeCreator.CreateRoutingHistory(field, JsonConvert.SerializeObject(this.RoutingViewModel.TransactionViewModel.TransactionData[field.FormColumnId.ToString()][0][field.FieldId.ToString()]), this.RoutingViewModel.UrgencyList);
                        break;
                    case (int)DataTypeEnums.RoutingAttachments:
                        fieldView = this.ControlTypeCreator.CreateRoutingAttachments(field);
                        // When the routing offers the Save action type, attachments in this view
                        // cannot be deleted.
                        if (this.RoutingViewModel.ActivityActionTypeList.ToList().Find(x => x.ActivityActionTypeId == (int)EventActions.Save) != null)
                        {
                            (fieldView.FieldObject as FileUpload).AllowDelete = false;
                        }
                        break;
                    case (int)DataTypeEnums.RoutingComments:
                        fieldView = this.ControlTypeCreator.CreateRoutingComments(field);
                        break;
                    case (int)DataTypeEnums.RoutingUrgency:
                        fieldView = this.ControlTypeCreator.CreateRoutingUrgency(field, this.RoutingViewModel.UrgencyList);
                        break;
                    case (int)DataTypeEnums.LocationFinder:
                        fieldView = this.ControlTypeCreator.CreateLocationFinder(field);
                        break;
                    case (int)DataTypeEnums.LocationView:
                        fieldView = this.ControlTypeCreator.CreateLocationViewer(field);
                        break;
                    case (int)DataTypeEnums.SiteSelection:
                        fieldView = this.ControlTypeCreator.CreateSiteView(field);
                        break;
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                
                Console.WriteLine(ex.Message ?? "");
            }

            return fieldView;
        }

        /// <summary>
        /// Returns the saved value for a view from the first row of its column in TransactionData,
        /// ready to put into the control. Any exception, such as a missing key, gives an empty
        /// string, which the caller treats as "keep the current value".
        /// </summary>
        private string GetTransactionValue(FieldView fieldView)
        {
            try
            {
                string fieldDataTransactionValue = this.RoutingViewModel.TransactionViewModel.TransactionData[fieldView.Field.FormColumnId.ToString()][0][fieldView.Field.FieldId.ToString()].ToString();

                // Text holding both brackets is read as a JSON array and joined with commas; for
                // example "[1,2]" becomes "1,2".
                if (fieldDataTransactionValue.Contains("[") && fieldDataTransactionValue.Contains("]"))
                {
                    object[] test = JsonConvert.DeserializeObject<object[]>(fieldDataTransactionValue);
                    fieldDataTransactionValue = string.Join(",", test);
                    return fieldDataTransactionValue;
                }

                // Values containing "{|" are never copied into a control.
                if (!fieldDataTransactionValue.Contains("{|"))
                {
                    if (fieldView.Field.DataTypeId == (int)DataTypes.Unknown)
                    {
                        // After removing both separators the rest must be digits only; "-5" fails
                        // this test and stays untyped, while an empty value passes but fails both
                        // parses and stays empty.
                        var test = fieldDataTransactionValue.Replace(",", string.Empty).Replace(".", string.Empty);
                        bool isNumeric = test.All(char.IsDigit);
                        if (isNumeric)
                        {
                            double d;
                            // A value that parses under the current culture, such as "12.5" where
                            // "." is the decimal mark, gets both separators replaced with
                            // StaticValues.DecimalSeperator, and the field and its control are
                            // switched to Decimal.
                            if (double.TryParse(fieldDataTransactionValue, out d))
                            {
                                fieldDataTransactionValue = fieldDataTransactionValue.Replace(",", StaticValues.DecimalSeperator);
                                fieldDataTransactionValue = fieldDataTransactionValue.Replace(".", StaticValues.DecimalSeperator);
                                fieldView.Field.DataTypeId = (int)DataTypes.Decimal;
                                fieldView.FieldObject.DataType = (int)DataTypes.Decimal;
                            }
                            else
                            {
                                // Otherwise the separator is swapped and the parse tried again;
                                // for example "12,5" that did not parse becomes "12.5".
                                if (fieldDataTransactionValue.Contains("."))
                                {
                                    fieldDataTransactionValue = fieldDataTransactionValue.Replace(".", ",");
                                }
                                else
                                {
                                    fieldDataTransactionValue = fieldDataTransactionValue.Replace(",", ".");
                                }

                                if (double.TryParse(fieldDataTransactionValue, out d))
                                {
                                    // it is coma
                                    fieldDataTransactionValue = fieldDataTransactionValue.Replace(",", StaticValues.DecimalSeperator);
                                    fieldDataTransactionValue = fieldDataTransactionValue.Replace(".", StaticValues.DecimalSeperator);
                                    fieldView.Field.DataTypeId = (int)DataTypes.Decimal;
                                    fieldView.FieldObject.DataType = (int)DataTypes.Decimal;
                                }
                            }
                        }
                    }
                    else if (fieldView.Field.DataTypeId == (int)DataTypes.Decimal || fieldView.Field.DataTypeId == (int)DataTypes.Int || fieldView.Field.DataTypeId == (int)DataTypes.Money)
                    {
                        fieldDataTransactionValue = fieldDataTransactionValue.Replace(",", StaticValues.DecimalSeperator);
                        fieldDataTransactionValue = fieldDataTransactionValue.Replace(".", StaticValues.DecimalSeperator);
                    }
                    return fieldDataTransactionValue;
                }
                return string.Empty;
            }
            catch(Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs once per generated form. It enables calculation and runs the formulas, then writes
        /// the saved transaction values back into the controls so saved data wins over calculated
        /// values. It then narrows the formula entries of non-formula fields and runs the formulas
        /// again. Being async void, it cannot be awaited; its own errors are written to the
        /// console.
        /// </summary>
        public async void ExecuteCalculationsAfterPopupPush(object arg1, bool arg2)
        {
            try
            {
                // run clac again and value point again
                if (!this.ExecutedCalculationAfterPopup)
                {
                    this.ExecutedCalculationAfterPopup = true;
                    this.DocumentIsReady = true;
                    await this.ExecuteFormulas(null);
                    foreach (FieldView fieldView in this.ObjectsInForm.Values)
                    {
                        try
                        {
                            string fieldDataTransactionValue = GetTransactionValue(fieldView);
                            if (!string.IsNullOrEmpty(fieldDataTransactionValue))
                            {
                                fieldView.FieldObject.Value = fieldDataTransactionValue;
                            }
                                
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message ?? "");
                        }
                    }

                    this.DocumentIsReady = true;

                    // For a non-formula field, only entries containing "{|" and not "Global:" are
                    // kept, and a field with none left is dropped from Formulas. For example, of
                    // three entries where one has only "{|", one has "{|" and "Global:", and one
                    // has neither, only the first stays.
                    foreach (long fieldId in this.ObjectsInForm.Keys)
                    {
                        if (this.Formulas.ContainsKey((int)fieldId))
                        {
                            if (this.ObjectsInForm[fieldId].Field.ControlTypeId != (int)DataTypeEnums.FormulaField)
                            {
                                List<string> filteredValues = new List<string>();
                                foreach (string val in this.Formulas[(int)fieldId])
                                {
                                    if (val.Contains("{|") && !val.Contains("Global:"))
                                    {
                                        filteredValues.Add(val);
                                    }
                                }
                                if (filteredValues.Count > 0)
                                {
                                    this.Formulas[(int)fieldId] = filteredValues;
                                }
                                else
                                {
                                    this.Formulas.Remove((int)fieldId);
                                }
                            }
                        }
                    }

                    await this.ExecuteFormulas(null);
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Does nothing until DocumentIsReady is set. It waits for any running calculation, polling
        /// every 100 ms, then runs CalculationHelper on this form. Validation follows even when the
        /// calculation failed.
        /// </summary>
        public async Task ExecuteFormulas(Field field)
        {
            if (this.DocumentIsReady)
            {
                try
                {
                    this.CancelEvent = true;
                    while (this.IsRunningCalulation)
                    {
                        Console.WriteLine("--------------- Waiting for formula to finish");
                        await MainPageHelper.Wait(100);
                    }

                    this.CancelEvent = false;
                    try
                    {
                        await CalculationHelper.ExecuteFormulas(this);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Could not calculate the values: " + ex.Message);
                    }
                }
                catch (Exception)
                {
                    // Clears both flags so that later calls are not left waiting.
                    this.CancelEvent = false;
                    this.IsRunningCalulation = false;
                }

                await this.ValidateForm();
            }
        }

        /// <summary>
        /// Waits 250 ms, recomputes the column parameters, then checks the field views and, only if
        /// those pass, the grids. The result drives the action button unless WaitForValidation is
        /// set. On an exception the error is logged and the current result is returned, which is
        /// still true when the failure came before the invalid branch.
        /// </summary>
        public async Task<bool> ValidateForm()
        {
            bool isValid = true;

            try
            {
                await MainPageHelper.Wait(250);
                this.ColumnParameters = await ValidationHelper.ValidateColumns(this.ColumnParameters, this.ObjectsInForm);

                if (ValidationHelper.ValidateFormObject(this.ObjectsInForm, this.ColumnParameters) && ValidationHelper.ValidateGrids(this.MFGrids))
                {
                    if (!this.WaitForValidation)
                    {
                        // A valid form shows the button only while the licence is valid (NewTransactionFormPopup.Init).
                        this.FloatingActionButton.IsVisible = Preferences.Get(StaticValues.ValidLicense, true);
                        // A fade-out still running from an earlier check is turned back too.
                        if (this.FloatingActionButton.Opacity != 1)
                        {
                            this.FloatingActionButton.FadeTo(1);
                        }
                    }
                }
                else
                {
                    if (!this.WaitForValidation)
                    {
                        // this will murder the visual effect of disabled and enabling this button then
                        // trying to run this fast
                        if (this.FloatingActionButton.Opacity == 1)
                        {
                            this.FloatingActionButton.FadeTo(0);
                        }

                        // The fade is not awaited, so the button is hidden straight away.
                        this.FloatingActionButton.IsVisible = false;
                    }

                    isValid = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }

            return isValid;
        }

        public void OnNextButtonCliked(string commandParameter)
        {
            bool isValid = true;
            // verify first
            foreach (long key in this.ObjectsInForm.Keys)
            {
                int fieldId = (int)key;
                if (!this.ObjectsInForm[fieldId].IsValid)
                {
                    isValid = false;
                    break;
                }
            }

            // check Colum Parameters
            if (isValid)
            {
                foreach (int key in ColumnParameters.Keys)
                {
                    if (!ColumnParameters[key].IsValid)
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            // Runs the owner's FormActionCommand with the same parameter; that command must be
            // assigned before the button is used.
            this.FormActionCommand.Execute(commandParameter);
        }

        /// <summary>
        /// Each shown column header gets its text from ValueHelper.Translate, using the column name
        /// as both key and fallback; a failed header is logged and keeps its current text.
        /// </summary>
        public void TranslateTexts()
        {
            foreach (FormColumnHeader columnHeader in this.ColumnHeaders)
            {
                try
                {
                    var translatedText = ValueHelper.Translate(columnHeader.Prefix, columnHeader.ColumnName, columnHeader.ColumnName, null);
                    columnHeader.Label.Text = translatedText;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                }
            }
        }

        public async Task ShareDataAsync()
        {
            // Shares the whole routing view model under the name "ActiveFormData".
            await FileSharingService.ShareFileAsync("ActiveFormData", this.RoutingViewModel);
        }

        /// <summary>
        /// NewTransactionFormPopup must be set before a text, number or multi-line field can lose
        /// focus.
        /// </summary>
        private void FieldObject_UnfocusedEvent(object sender)
        {
            this.NewTransactionFormPopup.ResizePage();
        }

        /// <summary>
        /// Toggles full screen for a grid, using one shared popup. Entering pushes a
        /// HorizontalGridPopup, turns the screen horizontal and moves the grid into the popup's
        /// layout. Leaving puts the grid back into OriginalParent, turns the screen vertical and
        /// removes the popup. While a popup is open, a call from any grid takes the leaving path.
        /// </summary>
        public async void EnterFullScreenMode(MFGrid grid)
        {
            if (this.HorizontalGridPopup == null)
            {
                // On iOS the orientation is also set before the popup is pushed, and it is set
                // once more after the push on every platform.
                if (Device.RuntimePlatform == "iOS")
                {
                    App.SetScreenOrientation(DeviceOrientation.Horizontal);
                }
                // maximize it and add it to the Horizontal view
                this.HorizontalGridPopup = new HorizontalGridPopup();
                await PopupNavigation.Instance.PushAsync(this.HorizontalGridPopup);

                App.SetScreenOrientation(DeviceOrientation.Horizontal);

                grid.MaximizeIcon.Source = "icon_Minimize.png";
                this.HorizontalGridPopup.GridLayout.Children.Add(grid);
                grid.ViewModel.CurrentOrientation = DeviceOrientation.Horizontal;
            }
            else
            {
                grid.OriginalParent.Children.Add(grid);
                grid.MaximizeIcon.Source = "icon_Maximize.png";
                App.SetScreenOrientation(DeviceOrientation.Vertical);

                await PopupNavigation.Instance.RemovePageAsync(this.HorizontalGridPopup);
                this.HorizontalGridPopup = null;
                grid.ViewModel.CurrentOrientation = DeviceOrientation.Vertical;
            }

            // Both paths resize the owning popup page, so NewTransactionFormPopup must be set.
            this.NewTransactionFormPopup.ResizePage();
        }

        /// <summary>
        /// Handler for the "ValidateForm" message. It runs ValidateForm without waiting for it, and
        /// only when the id in the message is the column id of one of this form's grids.
        /// </summary>
        private void ValidateGrid(object arg1, long arg2)
        {
            if (this.MFGrids.ContainsKey(arg2))
            {
                this.ValidateForm();
            }
        }
    }
}
