/*
 * Binds one workflow form field to its on-screen control and handles that control's events.
 * Handlers for value changes, dropdown, finder and site pickers, barcode scans, the info and link
 * buttons, and file and signature uploads update StringValue or the control's Value. Most of them
 * then call ExecuteCalculations, which copies a chosen query row into other fields through
 * FieldLookups and runs the FormLogic formulas. Setting IsRequired, IsReadOnly or ShowInfoField
 * writes straight onto FieldObject, so FieldObject must be assigned first. File-store uploads and
 * downloads set FormLogic.WaitForValidation to true for the duration of the call and clear it
 * afterwards.
 */
using SYRINOR.Core.Models.Workflow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using Xamarin.Forms;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using SYRINOR.Core.Enums;
using Controls.Common;
using Controls.Models;
using Controls.Models.Interfaces;
using Controls.ViewModel.Common;
using Controls.Views;
using Controls.Views.Interfaces;
using SYRINOR.Mobile.Views.PopUps;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views;
using Xamarin.Essentials;
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Models.DropDownModels;
using SYRINOR.Mobile.Views.ViewCells;
using SYRINOR.Mobile.Logic;

namespace SYRINOR.Mobile.Models
{
    public class FieldView
    {
        public Command FieldViewCommand { get; set; }
        public Command FieldViewCommand_1 { get; set; }
        public Command<string> ImageFieldCommand { get; set; }
        public Command<string> QueryFieldInfoCommand { get; set; }
        /// <summary>
        /// These services are resolved once, when the instance is created, and are shared by every
        /// upload and download handler below.
        /// </summary>
        IFileStoreService FileStoreService = App.GetService<IFileStoreService>();
        ICacheService CacheService = App.GetService<ICacheService>();
        public FormLogic FormLogic { get; set; }

        ISiteService SiteService = App.GetService<ISiteService>();
        #region Properties

        public MainPage MainPage { get; set; }

        public View RenderView { get; set; }

        public View ControlView { get; set; }

        public ControlView FieldObject { get; set; }

        public FieldViewType Type { get; set; }

        public Core.Models.Workflow.Field Field { get; set; }

        private bool isVisible { get; set; }

        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = value;
                // RenderView can still be null, for example when the constructor sets IsVisible.
                // In that case only the backing field changes, and the view has to be synced by
                // whoever assigns it later.
                if (RenderView != null)
                {
                    RenderView.IsVisible = value;
                }
            }
        }

        private bool isRequired { get; set; }
        /// <summary>
        /// The setter calls SetRequiredState, which dereferences FieldObject without a null check.
        /// Setting this before FieldObject exists therefore throws.
        /// </summary>
        public bool IsRequired
        {
            get
            {
                return isRequired;
            }
            set
            {
                isRequired = value;
                SetRequiredState();
            }
        }

        /// <summary>
        /// The setter goes through SetReadOnlyState, which catches its own exceptions. A missing
        /// FieldObject is only logged here, unlike with IsRequired.
        /// </summary>
        private bool isReadOnly { get; set; }
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                isReadOnly = value;
                SetReadOnlyState();
            }
        }

        public string Error { get; set; }
        public bool HasError { get; set; }
        public bool IsValid { get; set; }
        public bool LoadingAddress { get; set; }

        private bool showInfoField { get; set; }
        /// <summary>
        /// The setter calls DisplayInfoField, which needs FieldObject to be assigned.
        /// </summary>
        public bool ShowInfoField
        {
            get
            {
                return showInfoField;
            }
            set
            {
                showInfoField = value;
                DisplayInfoField();
            }
        }

        public string StringValue { get; set; }
        public bool IsBusy { get; set; }
        /// <summary>
        /// While this is true, StringValueChanged does not run the formulas. Values written during
        /// a calculation therefore don't start another round.
        /// </summary>
        public bool IsExcecutingCalculation { get; set; }
        public string Address { get; set; }
        public string Coordinates { get; set; }

        public List<FieldView> QueryParameterList { get; set; }
        /// <summary>
        /// Maps a flag to a width: true gives 40.0 and false gives 0.0.
        /// </summary>
        public Dictionary<bool, double> ColomWidths { get; set; }
        public List<FieldLookup> FieldLookups { get; set; }
        public List<QueryParameter> GlobalParameters { get; set; }
        public Dictionary<string, int> ScanResultsCount { get; set; }
        #endregion

        #region Constructor
        public FieldView()
        {
            ColomWidths = new Dictionary<bool, double>();
            ColomWidths.Add(true, 40.0);
            ColomWidths.Add(false, 0.0);

            // The field starts with HasError true and IsValid true at the same time, and with an
            // empty Error text.
            HasError = true;
            Error = string.Empty;
            IsValid = true;
            IsVisible = true;

            QueryParameterList = new List<FieldView>();
            FieldLookups = new List<FieldLookup>();
            // Binds the info command to QueryFieldInfo; InfoClicked reaches the same method.
            QueryFieldInfoCommand = new Command<string>(QueryFieldInfo);
            ScanResultsCount = new Dictionary<string, int>();
            // The cast uses "as", so MainPage is null when the application's main page is some
            // other page type.
            MainPage = Application.Current.MainPage as MainPage;
        }
        #endregion

        #region Validation
        public void SetRequiredState()
        {
            FieldObject.IsRequired = IsRequired;
        }
        private void SetReadOnlyState()
        {
            try
            {
                // Routing urgency and routing comment fields stay editable whatever IsReadOnly
                // holds. Every other type copies the flag.
                if (this.Type == FieldViewType.RoutingUrgency || this.Type == FieldViewType.RoutingComments)
                {
                    FieldObject.IsReadOnly = false;
                }
                else
                {
                    FieldObject.IsReadOnly = IsReadOnly;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        private void DisplayInfoField()
        {
            FieldObject.ShowInfo = ShowInfoField;
        }
        #endregion

        #region Dropdown, Finder and Site
        /// <summary>
        /// Converts the control's new text before storing it, depending on the control type or the
        /// data type id. Equal values are not stored again, but the formulas still run afterwards.
        /// </summary>
        public async void StringValueChanged(string value)
        {
            if (StringValue != value)
            {
                if (FieldObject.GetType() == typeof(LocationViewer))
                {
                    SetLocationViewerValue(value);
                }
                else if (FieldObject.GetType() == typeof(TimeSelector))
                {
                    // Only "HH:mm" input of exactly five characters is accepted. The time is
                    // placed on today's local date and converted to UTC. For example, "14:30"
                    // entered at UTC+2 is stored as today's date with "T12:30:00". Any other input
                    // leaves StringValue unchanged.
                    if (value.Contains(":") && value.Length == 5)
                    {
                        DateTime utcTime;
                        DateTime date = DateTime.Now;
                        date = DateTime.Parse($"{date.ToString("yyyy-MM-dd")}T{value}:00");
                        utcTime = date.ToUniversalTime();
                        StringValue = utcTime.ToString("yyyy-MM-ddTHH:mm:ss");
                    }
                }
                else if(Field.DataTypeId == 3)
                {
                    // For fields with data type id 3, dots become commas, so "1.5" is stored as
                    // "1,5".
                    StringValue = value.Replace(".", ",");
                }
                else
                {
                    StringValue = value;
                }
            }

            // This runs whether or not the value changed, and only when a FormLogic is attached.
            if(!IsExcecutingCalculation && FormLogic != null)
            {
                ExecuteCalculations();
            }
        }

        public void ValidChanged(bool valid)
        {
            IsValid = valid;
        }

        /// <summary>
        /// Waits for the user's pick from the query-backed popup. The dropdown text is taken from
        /// the row's Finder.ColumnForText column when that column exists, and the formulas run with
        /// the row so the field lookups can read from it.
        /// </summary>
        public async void DropDownClicked(DropDown dropDown)
        {
            var selected = await CreateDropDown_FinderSelectionPopup(typeof(DropDownViewCell), dropDown);
            if (selected != null)
            {
                if (selected.Data.ContainsKey(Field.Finder.ColumnForText))
                {
                    dropDown.Value = selected.Data[Field.Finder.ColumnForText].ToString();
                }
                ExecuteCalculations(selected);
            }
            // The loading state is cleared even when nothing was picked.
            dropDown.IsLoading = false;
        }

        public async void FinderClicked(Controls.Views.Finder finder)
        {
            var selected = await CreateDropDown_FinderSelectionPopup(typeof(FinderViewCell), finder);
            if (selected != null)
            {
                if (selected.Data.ContainsKey(Field.Finder.ColumnForText))
                {
                    finder.Value = selected.Data[Field.Finder.ColumnForText].ToString();
                }
                ExecuteCalculations(selected);
            }
            finder.IsLoading = false;
        }

        /// <summary>
        /// Returns the row the user picked as a JsonDataObject. It returns null when the query
        /// can't be built, nothing is selected or any exception is thrown.
        /// </summary>
        private async Task<JsonDataObject> CreateDropDown_FinderSelectionPopup(Type viewCell, object control)
        {
            try
            {
                // The query is built from the global parameters, the finder's query text and the
                // current values of the fields in QueryParameterList. IsSuccess is false when
                // those can't be combined.
                QueryResult queryRequestResult = QueryHelper.AddFieldViewParameters(new QueryResult(this.GlobalParameters, Field.Finder.Query), QueryParameterList);
                if (queryRequestResult.IsSuccess)
                {
                    var services = App.GetService<IQueryService>();

                    ServiceResult<QueryResult> requestResult = await services.GetQueryResultAsync(queryRequestResult);

                    // Only the first StaticValues.QueryResultCount rows are offered in the popup.
                    requestResult.Value.QueryData = requestResult.Value.QueryData.Take(StaticValues.QueryResultCount).ToList();

                    ListOptionsPopupSettings options = new ListOptionsPopupSettings((ControlView)control)
                    {
                        DataTemplate = new DataTemplate(viewCell),
                        PopupSize = new Size(Application.Current.MainPage.Width,Application.Current.MainPage.Height),
                        PopupHeading = Field.FieldName
                    };
                    foreach (Dictionary<string, object> result in requestResult.Value.QueryData)
                    {
                        // Each row is wrapped with the column that supplies its display text.
                        JsonDataObject item = new JsonDataObject(result, Field.Finder.ColumnForText);
                        options.OptionList.Add(item);
                    }

                    var selectedItem = new List<JsonDataObject>();
                    // Only the first selected item is returned.
                    selectedItem = await ((ISelectionControl)control).InvokeSelectionPopupAsync<JsonDataObject>(options);
                    if (selectedItem != null && selectedItem.Count > 0)
                    {
                        return selectedItem[0];
                    }
                    return null;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }

        /// <summary>
        /// Runs the finder's query and takes the first row in which any column value contains the
        /// scanned text. If such a row is found, the control's Value is set and the formulas run
        /// with that row.
        /// </summary>
        public async void DropdownFinderBarCodeResult(string scanResult, ControlView view)
        {
            try
            {
                QueryResult queryRequestResult = QueryHelper.AddFieldViewParameters(new QueryResult(this.GlobalParameters, Field.Finder.Query), QueryParameterList);
                if (queryRequestResult.IsSuccess)
                {
                    var services = App.GetService<IQueryService>();
                    ServiceResult<QueryResult> requestResult = await services.GetQueryResultAsync(queryRequestResult);
                    requestResult.Value.QueryData = requestResult.Value.QueryData.Take(StaticValues.QueryResultCount).ToList();

                    Dictionary<string, object> foundResult = null;
                    // This loops over the rows the service returned.
                    foreach (Dictionary<string, object> result in requestResult.Value.QueryData)
                    {
                        // This flag stops the outer loop as soon as the inner loop has matched.
                        bool hasFound = false;
                        foreach (object value in result.Values)
                        {
                            // The match is a case-insensitive substring test. For example, a scan
                            // of "ab12" matches a column value "XAB123". Null values are skipped.
                            if (value != null && value.ToString().ToLower().Contains(scanResult.ToLower()))
                            {
                                foundResult = result;
                                hasFound = true;
                                break;
                            }
                        }
                        if (hasFound)
                        {
                            break;
                        }
                    }
                    if (foundResult != null)
                    {
                        // If the matched row has no ColumnForText column, the exception is caught
                        // and logged, and no calculation runs.
                        view.Value = foundResult[Field.Finder.ColumnForText].ToString();
                        var data = new JsonDataObject(foundResult, Field.Finder.ColumnForText);
                        ExecuteCalculations(data); 
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Lists every site in a full-screen multi-select popup. The chosen site ids are written to
        /// the finder as one comma-separated string.
        /// </summary>
        public async void SiteClicked(Controls.Views.Finder finder)
        {
            ServiceResult<List<Site>> requestResult = await this.SiteService.GetAllAsync();
            if (requestResult.IsSuccess)
            {

                List<IDropdownOption> optionList = new List<IDropdownOption>();
                foreach (Site s in requestResult.Value)
                {
                    optionList.Add(new SiteOption(s));
                }
                // Options are ordered by Id using the default comparer for that property's type.
                optionList = optionList.OrderBy(x => x.Id).ToList();
                ListOptionsPopupSettings settings = new ListOptionsPopupSettings(finder);
                settings.PopupSize = new Size(Application.Current.MainPage.Width, Application.Current.MainPage.Height);
                settings.PopupHeading = finder.PlaceHolder;
                settings.DataTemplate = new DataTemplate(typeof(SiteViewCell));
                settings.IsMultiSelect = true;
                settings.OptionList = optionList;

                var selected = await finder.InvokeSelectionPopupAsync<SiteOption>(settings);
                if (selected != null && selected.Count > 0)
                {
                    List<string> ids = new List<string>();
                    foreach (var item in selected)
                    {
                        ids.Add(item.Id);
                    }
                    // For example, picking the sites with ids "3" and "7" sets the value to "3,7".
                    // If nothing is picked, the old value stays.
                    finder.Value = string.Join(",", ids);
                }
            }
            finder.IsLoading = false;
        }

        /// <summary>
        /// Pickers and finders treat the scan as a search term for their query. Every other control
        /// takes the scanned text as its value directly.
        /// </summary>
        public void ScanClicked(string scanResult, ControlView controlView)
        {
            if (Type == FieldViewType.Picker)
            {
                DropdownFinderBarCodeResult(scanResult, controlView);
            }
            else if (Type == FieldViewType.Finder)
            {
                DropdownFinderBarCodeResult(scanResult, controlView);
            }
            else
            {
                controlView.Value = scanResult;
            }
        }
        #endregion

        #region Info and Help buttons
        public void InfoClicked(ControlBaseViewModel model)
        {
            // The model argument is ignored. This is the same path as QueryFieldInfoCommand.
            QueryFieldInfo(string.Empty);
        }
        public async void LinkClicked(object sender, EventArgs e)
        {
            try
            {
                // Field.DefaultValue, with every double quote removed, is opened as a URI in the
                // system browser. An invalid URI is caught and logged.
                await Xamarin.Essentials.Browser.OpenAsync(new Uri(Field.DefaultValue.Replace("\"", string.Empty)), BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }
        #endregion

        #region Generic queries
        /// <summary>
        /// Execute any formulas inside the FormLogic class
        /// </summary>
        public async void ExecuteCalculations(JsonDataObject jsonDataObject = null)
        {
            try
            {
                if (FormLogic != null)
                {
                    // Field lookups copy values from the chosen row into other fields before the
                    // formulas run, so the formulas see the looked-up values.
                    if(jsonDataObject != null)
                    {
                        foreach (FieldLookup  fieldLookUp in this.FieldLookups)
                        {
                            ValueHelper.AssignFieldLookups(this.FormLogic, fieldLookUp, this.Type, jsonDataObject);
                        }
                    }
                    
                    await FormLogic.ExecuteFormulas(Field);
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Query a field info by id
        /// </summary>
        /// <param name="str">Used to receive a string parameter</param>
        public async void QueryFieldInfo(string str)
        {
            try
            {
                // Builds one text parameter from each info parameter's field in
                // FormLogic.ObjectsInForm, then requests the info report. The report is only sent
                // when none of those fields is empty.
                var validated = true;
                List<QueryParameter> queryParameters = new List<QueryParameter>();
                foreach (var parameter in Field.InfoField.InfoParameters)
                {
                    try
                    {
                        var queryParameter = new QueryParameter
                        {
                            Name = FormLogic.ObjectsInForm[parameter.FieldId].Field.FieldName,
                            Type = Core.Enums.DataType.Text,
                            Value = FormLogic.ObjectsInForm[parameter.FieldId].StringValue
                        };
                        // An empty source field is marked required and invalid, and a toast names
                        // it. Its parameter is still added, but the report request is skipped.
                        if (string.IsNullOrEmpty(FormLogic.ObjectsInForm[parameter.FieldId].StringValue))
                        {
                            FormLogic.ObjectsInForm[parameter.FieldId].IsRequired = true;
                            FormLogic.ObjectsInForm[parameter.FieldId].SetRequiredState();
                            try { FormLogic.ObjectsInForm[parameter.FieldId].FieldObject.IsValid = false; } catch (Exception) { }
                            VisualHelper.Toast($"Please enter a value for: {FormLogic.ObjectsInForm[parameter.FieldId].Field.FieldName}");
                            validated = false;
                        }
                        queryParameters.Add(queryParameter);
                    }
                    catch (Exception e)
                    {
                        // If a field id is missing from ObjectsInForm, only that parameter is
                        // dropped and logged; the rest continue.
                        App.Log(System.Reflection.MethodInfo.GetCurrentMethod(), e.Message);
                    }
                }

                if (validated)
                {
                    var reportResult = new ReportResult(Field.InfoField.ReportId, queryParameters);
                    var reportRequestResult = await App.GetService<IReportService>().GetReportDataAsync(reportResult);
                    if (reportRequestResult.IsSuccess)
                    {
                        // Report type ids 2 and 3 open the returned Data as a URI, 4 shows it in a
                        // ReportPopup, and any other id does nothing.
                        switch (reportRequestResult.Value.ReportTypeId)
                        {
                            case 2:
                            case 3:
                                Launcher.OpenAsync(new Uri(reportRequestResult.Value.Data.ToString()));
                                break;
                            case 4:
                                await App.PushPopup(new ReportPopup(reportRequestResult.Value));
                                break;
                            default:
                                break;
                        }
                    }
                    else if(!reportResult.SaveData && reportRequestResult.Error == ValueHelper.Translate("toast", "noInternet", AppResources.toast_NoInternet))
                    {
                        VisualHelper.Toast(ValueHelper.Translate("toast", "dataUnavailable", "No data could be returned for offline use."));
                    }
                }
            }
            catch (Exception e)
            {
                App.Log(System.Reflection.MethodInfo.GetCurrentMethod(), e.Message);
            }

            // The formulas run after every attempt, including failed or skipped ones.
            ExecuteCalculations();
        }
        #endregion

        #region FileUpload
        public async void FileUploaded(FileUpload fileUpload)
        {
            try
            {
                // Flags the form as waiting and hides the floating action button while uploads
                // run.
                FormLogic.WaitForValidation = true;
                FormLogic.FloatingActionButton.IsVisible = false;
                foreach(LocalMediaFile mediaFile in fileUpload.MediaFiles)
                {
                    // Only files whose id parses to a negative number and that exist on disk are
                    // uploaded. Files with a non-negative id are skipped.
                    if(int.TryParse(mediaFile.MediaFileId,out int fileId) && fileId < 0 && mediaFile.Exists)
                    {
                        if (string.IsNullOrEmpty(mediaFile.Error))
                        {
                            fileUpload.IsLoading = true;
                            LocalMedia localMedia = new LocalMedia(mediaFile.FilePath);
                            localMedia.Id = int.Parse(mediaFile.MediaFileId);
                            var serviceResult = await FileStoreService.UploadFilesToFileStore(localMedia);
                            if (serviceResult.IsSuccess)
                            {
                                // When the store returns a new id, the local file takes that id.
                                // For example, a file "-3" that comes back as 812 is renamed to
                                // "812".
                                if (serviceResult.Value != fileId)
                                {
                                    fileUpload.RenameFile(mediaFile.MediaFileId, $"{serviceResult.Value}");
                                }
                            }
                        }
                        else
                        {
                            // A file that carries an error is not uploaded. Its error is shown as
                            // a toast with 10 as the second argument.
                            VisualHelper.Toast(mediaFile.Error, 10);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // These resets run after the loop even if an exception ended it.
            fileUpload.IsLoading = false;
            FormLogic.WaitForValidation = false;
        }
        #endregion

        #region Signature

        public async void SignatureChanged(Controls.Views.Signature signature)
        {
            try
            {
                FormLogic.WaitForValidation = true;
                FormLogic.FloatingActionButton.IsVisible = false;

                // Uses the same negative-id and file-exists rule as FileUploaded.
                if(int.TryParse(signature.MediaFile.MediaFileId,out int fileId) && fileId < 0 && signature.MediaFile.Exists)
                {
                    signature.IsLoading = true;
                    var serviceResult = await FileStoreService.UploadFilesToFileStore(new LocalMedia(signature.MediaFile.FilePath, signature.MediaFile.MediaFileId));
                    if (serviceResult.IsSuccess && serviceResult.Value != fileId)
                    {
                        // The store's id becomes both the field value and the signature file's new
                        // name.
                        StringValue = $"{serviceResult.Value}";
                        signature.RenameFile($"{serviceResult.Value}");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            signature.IsLoading = false;
            FormLogic.WaitForValidation = false;
            ExecuteCalculations();
        }



        #endregion

        /// <summary>
        /// Downloads each listed id from the file store. An id is kept only when the download
        /// succeeds and a local file with that id then exists.
        /// </summary>
        public async void FilesNotFound(List<string> values, FileUpload view)
        {
            try
            {
                FormLogic.WaitForValidation = true;
                FormLogic.FloatingActionButton.IsVisible = false;
                view.IsLoading = true;
                List<string> foundItems = new List<string>();
                foreach (string id in values)
                {
                    var serviceResult = await FileStoreService.DownloadFileStoreFile(id);
                    if (serviceResult.IsSuccess && new LocalMediaFile(id).Exists)
                    {
                        foundItems.Add(id);
                    }
                }
                if(foundItems.Count > 0)
                {
                    if (!string.IsNullOrEmpty(view.Value))
                    {
                        // Found ids are appended after any existing value. For example, "5" plus
                        // found ids 7 and 9 becomes "5,7,9".
                        view.Value += $",{string.Join(",", foundItems)}";
                    }
                    else
                    {
                        view.Value = string.Join(",", foundItems) ?? string.Empty;
                    }
                } 
            }
            catch (Exception)
            {
            }
            // Exceptions above are swallowed without logging. These resets and the calculation
            // still run.
            view.IsLoading = false;
            FormLogic.WaitForValidation = false;
            ExecuteCalculations();
        }

        /// <summary>
        /// If the download succeeds, the signature is pointed at the local file named by its value.
        /// There is no exception handling here.
        /// </summary>
        public async void SignatureNotFound(Controls.Views.Signature signature)
        {
            var serviceResult = await FileStoreService.DownloadFileStoreFile(signature.Value);
            if (serviceResult.IsSuccess)
            {
                signature.MediaFile = new LocalMediaFile(signature.Value);
            }
        }

        /// <summary>
        /// When the location changes, it is pushed into every lookup target. Location viewers also
        /// get the map position. The value is then stored and the formulas are run, after which
        /// StringValueChanged may run them once more.
        /// </summary>
        private void SetLocationViewerValue(string value)
        {
            if (StringValue != value)
            {
                try
                {
                    if (FieldLookups != null && FieldLookups.Count > 0)
                    {
                        LocationViewer locationViewer = (LocationViewer)FieldObject;
                        // A longitude of exactly 0 is treated as having no position, so no lookup
                        // targets are updated.
                        if (locationViewer.LocationModel.Position.Longitude != 0)
                        {
                            if (locationViewer.LocationModel.Position.Longitude != 0)
                            {
                                foreach (FieldLookup fL in FieldLookups)
                                {
                                    try
                                    {
                                        // A target that is missing or of another type is ignored
                                        // here. The value assignment below still applies to it.
                                        if (FormLogic.ObjectsInForm[fL.FieldId].FieldObject.GetType() == typeof(LocationViewer))
                                        {
                                            ((LocationViewer)FormLogic.ObjectsInForm[fL.FieldId].FieldObject).SetMapLocation(locationViewer.LocationModel);
                                        }
                                    }
                                    catch (Exception){ }

                                    // The "coordinates" column receives "latitude longitude"
                                    // separated by a space, for example "52.1 4.3". Any other
                                    // column receives the address, or an empty string when it is
                                    // null.
                                    if (fL.LookupColumn == "coordinates")
                                    {
                                        FormLogic.ObjectsInForm[fL.FieldId].FieldObject.Value = $"{locationViewer.LocationModel.Position.Latitude} {locationViewer.LocationModel.Position.Longitude}";
                                    }
                                    else
                                    {
                                        FormLogic.ObjectsInForm[fL.FieldId].FieldObject.Value = locationViewer.LocationModel.Address ?? string.Empty;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                // This runs even when copying to the lookup targets failed.
                StringValue = value;
                ExecuteCalculations();
            }
        }

        /// <summary>
        /// Confirms the deletion with a toast naming the file, then reruns the formulas.
        /// </summary>
        public async void FilesDeleted(string id, string fileName) 
        {
            await VisualHelper.Toast($"{fileName} was successfully deleted");
            ExecuteCalculations();
        }
    }
}
