/*
 * Drives a data grid of form rows. Heading views are built from the form column's fields and one
 * row view from each data dictionary; both are kept in MFGridLogic's GridHeadings and GridContent
 * dictionaries, keyed by field id and row id, and are mirrored into VisualModel's layouts. Tapping
 * a row stores SelectedObjectId and animates an action popup. The chosen action (add, edit, delete
 * or copy) runs through the logic object, and afterwards the row views are appended, removed or
 * rebuilt. Calculated formula results feed visibility back into headings and rows, and
 * SearchString filters rows by their values. Initialize fills the dictionaries that selection and
 * the row actions index into.
 */
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Enums;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.VisualModels;
using SYRINOR.Mobile.Views;
using SYRINOR.Mobile.Views.MFGrid;
using Controls.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    public class MFGridViewModel : BaseViewModel
    {
        //
        // Constructors
        //
        public MFGridViewModel() {
            SelectGridRowCommand = new Command<int>(SelectGridRow);
            CancelActionCommand = new Command(CloseAction);
            ActionRowCommand = new Command<string>(ActionRow);
            FullScreenModeCommand = new Command(FullScreenMode);
            ScanResultCommand = new Command(ScanResult);

            // The logic object reports validation colour changes through ValidColorChanged, and
            // this view model turns them into the bindable ValidColor and ErrorMargin.
            Logic = new MFGridLogic();
            Logic.ValidColorChanged += Logic_ValidColorChanged;
            VisualModel = new MFGridVisualModel();
            // The handler unsubscribes itself first, so AfterViewInit runs only for the first
            // Pushed message. The layout widths it reads are therefore taken then, not at
            // construction.
            MessagingCenter.Subscribe<object, bool>(this, StaticValues.Pushed, (sender, result) => {
                MessagingCenter.Unsubscribe<object, bool>(this, StaticValues.Pushed);
                AfterViewInit();
            });

            IsLoading = false;
            // Going through the CurrentOrientation setter also sets the starting heights:
            // GridHeight 300 and ScrollHeight 250.
            CurrentOrientation = DeviceOrientation.Vertical;
            ValidColor = Color.Transparent;
        }

        //
        // Request methods
        //
        private void Logic_ValidColorChanged(Color color) {
            // Only red gives a non-zero ErrorMargin (2). Every other colour, including the initial
            // Transparent, resets it to 0.
            if (color == Color.Red) {
                ErrorMargin = 2;
            }
            else {
                ErrorMargin = 0;
            }
            ValidColor = color;
        }
        public delegate void EnterFullScreenModeEvent(MFGrid grid);
        public event EnterFullScreenModeEvent EnterFullScreenMode;

        /// <summary>
        /// BuildHeadings runs before BuildData. SetCalculationModels is called for each field while
        /// the headings are built, and BuildData copies Logic.VisibleResults into each new row.
        /// </summary>
        public void Initialize() {
            //
            //Build form/grid components
            //
            BuildHeadings();
            BuildData();

            // Any Selector-type column parameter switches the grid to selector mode. Nothing here
            // sets IsSelector back to false. In selector mode AddGridRow takes the AddSelection
            // path instead of creating and editing a blank row.
            if (this.Logic.FormColumn.ColumnParameters != null && this.Logic.FormColumn.ColumnParameters.Any()) {
                if (this.Logic.FormColumn.ColumnParameters.Where(x => x.ColumnParameterTypeId == (int)ColumnParameterTypeEnum.Selector).Any()) {
                    this.Logic.IsSelector = true;
                }
            }
        }
        /// <summary>
        /// A formula result is written to the first matching model in each of the three result
        /// lists, so one formula can drive visibility, read-only state and required state at once.
        /// </summary>
        public void ProcessCalculatedValue(long key, string value, string formula) {
            MFGridCalculationModel visibilityModel = this.Logic.VisibleResults.Find(x => x.Formula == formula);
            if (visibilityModel != null) {
                visibilityModel.Result = value;
                Field field = this.Logic.FormColumn.Fields.ToList().Find(x => x.FieldId == key);
                // Fields not shown on mobile are forced to "false". Because value is reassigned
                // here, the read-only and required models below also receive "false" for such a
                // field.
                if (field != null && !field.IsMobile) {
                    value = "false";
                }
                // Child 0 of the headings layout is the MFGridFirstColumn, so ChildNumber + 1
                // reaches the field's heading. For example, the first field has ChildNumber 0 and
                // its heading sits at index 1.
                this.VisualModel.HeadingsLayout.Children[visibilityModel.ChildNumber + 1].IsVisible = CalculationHelper.ObjToBool(value, false);
                // Each row's display object for the same field id is given the heading's
                // visibility, so the column stays aligned with its heading in every row.
                foreach (MFGridContent row in this.Logic.GridContent.Values) {
                    row.DisplayObjects[key.ToString()].IsVisible = this.VisualModel.HeadingsLayout.Children[visibilityModel.ChildNumber + 1].IsVisible;
                }
            }

            visibilityModel = this.Logic.ReadOnlyResults.Find(x => x.Formula == formula);
            if (visibilityModel != null) {
                visibilityModel.Result = value;
            }

            visibilityModel = this.Logic.RequiredResults.Find(x => x.Formula == formula);
            if (visibilityModel != null) {
                visibilityModel.Result = value;
            }
        }
        //
        // Method: SelectGridRow
        //
        private async void SelectGridRow(int parameter) {
            //--Show popup on selection
            this.SelectedObjectId = parameter;

            // The popup is placed at the row's Y, plus the headings height, plus 5, minus the
            // current scroll offset. For example, a row at Y 120 with headings 40 high, scrolled
            // by 60, gives 120 + 40 + 5 - 60 = 105.
            double popupPos = this.Logic.GridContent[parameter].Y + this.VisualModel.HeadingsLayout.Height + 5 - this.VisualModel.ContentScrollView.ScrollY;
            await this.VisualModel.AnimateIn(popupPos);
        }
        //
        // Method: AfterViewInit
        //
        private void AfterViewInit() {
            // Fits three action buttons across the background, with 5 taken off each. A 330-wide
            // background gives buttons 105 wide.
            this.VisualModel.ButtonWidth = this.VisualModel.BackgroundLayout.Width / 3 - 5;
            // The action panel's start position is 50 past the right edge of the content scroll
            // view.
            this.VisualModel.ActionStartPosX = this.VisualModel.ContentScrollView.Width + 50;

            //Save a reference to the current page
            this.Logic.MainPage = (MainPage)Application.Current.MainPage;
        }

        //
        // Method: BuildHeadings
        //
        private void BuildHeadings() {
            // The layout is cleared only when its first child is not the first-column view.
            // Repeated calls therefore keep the existing headings and only append fields not yet
            // in GridHeadings.
            if (this.VisualModel.HeadingsLayout.Children.Count > 0 && this.VisualModel.HeadingsLayout.Children[0].GetType() != typeof(MFGridFirstColumn)) {
                this.VisualModel.HeadingsLayout.Children.Clear();
            }

            if (this.VisualModel.HeadingsLayout.Children.Count == 0) {
                // The first column receives ActionRowCommand and CanAddRow, so its add action
                // routes into ActionRow.
                this.VisualModel.HeadingsLayout.Children.Add(new MFGridFirstColumn(true, this.ActionRowCommand, this.Logic.FormColumn.CanAddRow));
            }

            foreach (Field field in this.Logic.FormColumn.Fields) {
                if (!this.Logic.GridHeadings.ContainsKey(field.FieldId)) {
                    //--Add view to dictionary
                    this.Logic.GridHeadings.Add(field.FieldId, new MFGridHeading(field.FieldName, true, field.ControlTypeId));
                    // Visibility starts from the field's VisibleRegex parsed as a bool, with false
                    // as the fallback. Fields not shown on mobile are then hidden regardless.
                    this.Logic.GridHeadings[field.FieldId].IsVisible = CalculationHelper.ObjToBool(field.VisibleRegex, false);
                    if (!field.IsMobile) {
                        this.Logic.GridHeadings[field.FieldId].IsVisible = false;
                    }
                    //--Add view to grid
                    this.VisualModel.HeadingsLayout.Children.Add(this.Logic.GridHeadings[field.FieldId]);
                    // Count - 2 is the field's zero-based position among the field headings. After
                    // the first field is added, Count is 2 (first column plus one heading), which
                    // gives 0. This is the ChildNumber that ProcessCalculatedValue and BuildData
                    // index with.
                    this.Logic.SetCalculationModels(field, this.VisualModel.HeadingsLayout.Children.Count - 2);
                }
            }
            // Copy is tied to CanAddRow because copying creates a new row.
            this.VisualModel.DeleteButton.IsVisible = this.Logic.FormColumn.CanDeleteRow;
            this.VisualModel.CopyButton.IsVisible = this.Logic.FormColumn.CanAddRow;
        }

        //
        // Method: BuildData
        //
        private void BuildData() {
            // Rows whose Id is already in GridContent are skipped, so calling this again only
            // appends new rows. Callers that need a full rebuild first replace GridContent and
            // clear ContentLayout. Any exception is written to the console and swallowed.
            try {
                //--Validate supplied data
                if (MFGridHelper.ValidateDataToDisplay(this.Logic.TransactionData)) {
                    foreach (Dictionary<string, object> dict in this.Logic.TransactionData) {
                        if (dict.ContainsKey("Id")) {
                            int id = int.Parse(dict["Id"].ToString());
                            if (!this.Logic.GridContent.ContainsKey(id)) {
                                //Add a deep copy of the field list to the dictionary
                                List<Field> fieldList = JsonConvert.DeserializeObject<List<Field>>(JsonConvert.SerializeObject(this.Logic.FormColumn.Fields.ToList()));
                                foreach (MFGridCalculationModel visibiltyRegex in this.Logic.VisibleResults) {
                                    // ChildNumber indexes the copied list by field position. This
                                    // matches the Count - 2 numbering used when the headings were
                                    // built.
                                    fieldList[visibiltyRegex.ChildNumber].VisibleRegex = visibiltyRegex.Result;
                                }
                                //--Add view to dictionary
                                this.Logic.GridContent.Add(id, new MFGridContent(dict, fieldList, this.SelectGridRowCommand, id));
                                //--Add view to grid
                                this.VisualModel.ContentLayout.Children.Add(this.Logic.GridContent[id]);
                            }
                        }
                    }
                }
                else {
                    System.Console.WriteLine("No valid fields to display");
                }
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
            }
        }

        //
        // Method: CloseAction
        //
        private void CloseAction() {
            this.VisualModel.AnimateOut();
        }

        //
        // Method: ActionRow
        //
        private async void ActionRow(string parameter) {
            try {
                this.VisualModel.AnimateOut();
                this.IsLoading = true;
                if (parameter == "Add") {
                    App.SetScreenOrientation(DeviceOrientation.Vertical);
                    await AddGridRow();
                }
                else if (parameter == "Edit") {
                    App.SetScreenOrientation(DeviceOrientation.Vertical);
                    await this.Logic.EditMFGridRow(this.SelectedObjectId, this.Logic.FormColumn);
                }
                else if (parameter == "Delete") {
                    await DeleteGridRow(true);
                }
                else if (parameter == "Copy") {
                    await CopyRow();
                }

                this.IsLoading = false;
                // A deleted row is no longer in GridContent, so only rows that still exist are
                // redrawn and highlighted.
                if (this.Logic.GridContent.ContainsKey(this.SelectedObjectId)) {
                    this.Logic.GridContent[this.SelectedObjectId].DisplayData(this.Logic.GridHeadings);
                    this.Logic.GridContent[this.SelectedObjectId].HighLightRows();
                }
                // The selection is cleared and the orientation stored in CurrentOrientation is
                // restored after every action.
                this.SelectedObjectId = 0;
                App.SetScreenOrientation(this.CurrentOrientation);
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
            }
        }

        //
        // Method: AddGridRow
        //
        private async Task AddGridRow() {
            try {
                if (this.Logic.FormColumn.CanAddRow) {
                    if (!this.Logic.IsSelector) {
                        // AddNewRow returns the new row's id. BuildData then appends the view for
                        // that id before the row is opened for editing.
                        this.SelectedObjectId = this.Logic.AddNewRow();
                        this.BuildData();
                        if (await this.Logic.EditMFGridRow(this.SelectedObjectId, this.Logic.FormColumn)) {
                            // When the edit call returns true, the row that was just added is
                            // removed without asking the user.
                            DeleteGridRow(false);
                        }
                    }
                    else {
                        await this.Logic.AddSelection();
                        // After a selection is added, the grid is rebuilt from scratch. A new
                        // dictionary and a cleared layout make BuildData recreate every row.
                        this.Logic.GridContent = new Dictionary<int, MFGridContent>();
                        this.VisualModel.ContentLayout.Children.Clear();
                        this.BuildData();
                    }
                }
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
            }
        }
        //
        // Method: DeleteGridRow
        //
        private async Task DeleteGridRow(bool confirmDelete) {
            try {
                // Without a prompt, deletion always goes ahead. With a prompt, only a result equal
                // to the translated cancel label keeps the row.
                bool deleteConfirmed = true;

                if (confirmDelete) {
                    string question = "This field will be removed, are you sure?";
                    string heading = AppResources.heading_RemoveFile;
                    string yes = AppResources.button_Yes;
                    string cancel = AppResources.button_Cancel;

                    // Each text is looked up for translation, with the resource string as the
                    // fallback.
                    question = ValueHelper.Translate("message", "thisFieldWillBeRemoved", question);
                    heading = ValueHelper.Translate(null, "AreYouSure", heading);
                    yes = ValueHelper.Translate("dialog", "yes", yes);
                    cancel = ValueHelper.Translate("dialog", "no", cancel);

                    global::Controls.Views.Popups.PopupContents.PromptOption[] buttons = {
                        new global::Controls.Views.Popups.PopupContents.PromptOption(yes, "icon_Yes.png", Color.Green),
                        new global::Controls.Views.Popups.PopupContents.PromptOption(cancel, "icon_No.png", Color.Red)
                    };

                    if (await DependencyService.Get<IPopups>().GetPromptResultAsync(buttons, question, Colors.PrimaryColor) == cancel) {
                        deleteConfirmed = false;
                    }
                }

                if (deleteConfirmed) {
                    // The view must be removed from the layout before the dictionary entry goes,
                    // because the view is found through that entry.
                    this.Logic.DeleteMFGridRow(this.SelectedObjectId);
                    this.VisualModel.ContentLayout.Children.Remove(this.Logic.GridContent[this.SelectedObjectId]);
                    this.Logic.GridContent.Remove(this.SelectedObjectId);
                }
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
            }
        }
        //
        // Method: CopyRow
        //
        private async Task CopyRow() {
            // Logic.CopyRow returns the copy's id. A result of 0 means no row was created, and
            // nothing is rebuilt.
            this.SelectedObjectId = this.Logic.CopyRow(this.SelectedObjectId);
            if (this.SelectedObjectId != 0) {
                this.BuildData();
                if (this.Logic.GridContent.ContainsKey(this.SelectedObjectId)) {
                    // The row is filled without headings. After a 250 ms wait it is highlighted.
                    this.Logic.GridContent[this.SelectedObjectId].DisplayData(null);
                    await MainPageHelper.Wait(250);
                    this.Logic.GridContent[this.SelectedObjectId].HighLightRows();
                }
            }
        }

        //
        // Method: Search
        //
        private void Search() {
            // Filtering starts at three characters. A row stays visible if any of its values
            // contains the text, ignoring case. A shorter search string shows every row again.
            if (this.SearchString.Length > 2) {
                foreach (MFGridContent content in this.Logic.GridContent.Values) {
                    try {
                        bool containsSerachString = false;

                        foreach (var data in content.RowData.Values) {
                            try {
                                if (data.ToString().ToLower().Contains(this.SearchString.ToLower())) {
                                    containsSerachString = true;
                                    break;
                                }
                            }
                            catch (Exception) { }
                        }
                        content.IsVisible = containsSerachString;
                    }
                    catch (Exception) { }
                }
            }
            else {
                foreach (MFGridContent content in this.Logic.GridContent.Values) {
                    content.IsVisible = true;
                }
            }
        }
        //
        // Method: FullScreenMode
        //
        private async void FullScreenMode(object obj) {
            EnterFullScreenMode?.Invoke(null);
        }

        //
        // Method: ScanResult
        //
        private async void ScanResult(object obj) {
            this.IsLoading = true;
            // An empty or null scan result changes nothing. A result that AddScanResult accepts
            // triggers a full rebuild, as in selector mode.
            string result = await DependencyService.Get<IPopups>().GetBarcodeScannerResultAsync("");
            if (!string.IsNullOrEmpty(result)) {
                if (await this.Logic.AddScanResult(result)) {
                    this.Logic.GridContent = new Dictionary<int, MFGridContent>();
                    this.VisualModel.ContentLayout.Children.Clear();
                    this.BuildData();
                }
            }
            this.IsLoading = false;
        }
        //
        // Properties
        //
        public MFGridLogic Logic { get; set; }
        public MFGridVisualModel VisualModel { get; set; }
        public int SelectedObjectId { get; set; }
        private bool isLoading { get; set; }
        /// <summary>
        /// The IsNotLoading getter reads the same backing flag, so the two are always opposite.
        /// Assigning IsNotLoading only raises its change notification.
        /// </summary>
        public bool IsLoading {
            get { return this.isLoading; }
            set {
                isLoading = value;
                this.IsNotLoading = !value;
                this.Changed("IsLoading");
            }
        }
        public bool IsNotLoading {
            get { return !this.isLoading; }
            set { this.Changed("IsNotLoading"); }
        }
        /// <summary>
        /// With no logic object the grid counts as valid.
        /// </summary>
        public bool IsValid {
            get {
                if (this.Logic == null)
                    return true;
                return this.Logic.IsValid;
            }
        }
        private string searchString { get; set; }
        public string SearchString {
            get { return this.searchString; }
            set {
                this.searchString = value;
                this.Changed("SearchString");
                // Every assignment filters the rows at once.
                this.Search();
            }
        }
        private DeviceOrientation currentOrientation { get; set; }
        public DeviceOrientation CurrentOrientation {
            get { return this.currentOrientation; }
            set {
                this.currentOrientation = value;
                this.Changed("CurrentOrientation");
                // Vertical uses fixed heights. Otherwise the heights come from
                // StaticValues.ScreenWidth: for a width of 400, GridHeight is 290 and ScrollHeight
                // is 240. In both cases the scroll area is 50 shorter than the grid.
                if (value == DeviceOrientation.Vertical) {
                    this.GridHeight = 300;
                    this.ScrollHeight = 250;
                }
                else {
                    double screenHeight = StaticValues.ScreenWidth - 110;
                    double scrollHeight = StaticValues.ScreenWidth - 160;
                    this.GridHeight = screenHeight;
                    this.ScrollHeight = scrollHeight;
                }
            }
        }
        private double gridHeight { get; set; }
        public double GridHeight {
            get { return this.gridHeight; }
            set {
                this.gridHeight = value;
                this.Changed("GridHeight");
            }
        }
        private double scrollHeight { get; set; }
        public double ScrollHeight {
            get { return this.scrollHeight; }
            set {
                this.scrollHeight = value;
                this.Changed("ScrollHeight");
            }
        }
        private Color validColor { get; set; }
        public Color ValidColor {
            get { return this.validColor; }
            set {
                this.validColor = value;
                this.Changed("ValidColor");
            }
        }
        private double errorMargin { get; set; }
        public double ErrorMargin {
            get { return this.errorMargin; }
            set {
                this.errorMargin = value;
                this.Changed("ErrorMargin");
            }
        }

        //
        // Commands
        // 
        public Command CancelActionCommand { get; }
        public Command<string> ActionRowCommand { get; }
        private Command<int> SelectGridRowCommand { get; }
        public Command FullScreenModeCommand { get; }
        public Command ScanResultCommand { get; }
    }
}
