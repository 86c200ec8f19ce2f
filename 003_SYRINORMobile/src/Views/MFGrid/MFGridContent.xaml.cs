/*
 * Shows one grid row as a leading MFGridFirstColumn followed by one MFGridHeading per mobile
 * field, backed by RowData and tracked in DisplayObjects by field id string. Tapping the row runs
 * the caller's command with the given parameter. EditData builds a form through FormLogic and
 * opens it in a popup whose Save button runs SaveData and whose cancel runs Cancel. Both answer
 * the caller through TaskCompletionSource, which must be assigned before editing. SaveData copies
 * the form's values back into RowData.
 */
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Views.PopUps;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Views.MFGrid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFGridContent : ContentView
    {
        /// <summary>
        /// Keyed by field id as a string, plus an "Id" entry that EditData parses as the row id.
        /// </summary>
        public Dictionary<string,object> RowData { get; set; }
        public Dictionary<string,MFGridHeading> DisplayObjects { get; set; }
        public List<Field> FormFields { get; set; }
        public Command SaveDataCommand { get;}
        public Command CancelCommand { get; }
        /// <summary>
        /// Completed with the edited RowData on save, or with null on cancel or when building the
        /// form fails.
        /// </summary>
        public TaskCompletionSource<Dictionary<string, object>> TaskCompletionSource { get; set; }
        public FormLogic FormLogic { get; set; }
        /// <summary>
        /// Stops a second popup from being built while one is in progress; it is cleared once the
        /// popup is set up or building fails.
        /// </summary>
        bool IsEditing { get; set; }
        public MFGridContent(Dictionary<string,object> rowData, List<Field> formFields,Command<int> command, int commandParameter)
        {
            InitializeComponent();

            SaveDataCommand = new Command(SaveData);
            CancelCommand = new Command(Cancel);

            RowData = rowData;
            DisplayObjects = new Dictionary<string, MFGridHeading>();
            FormFields = formFields;

            TapGestureRecognizer recognizer = new TapGestureRecognizer();
            recognizer.Command = command;
            recognizer.CommandParameter = commandParameter;

            // The recognizer sits on the layout holding every column, so a tap anywhere on the row
            // runs the command.
            this.Content.GestureRecognizers.Add(recognizer);
            DisplayData();
        }

        public void DisplayData(Dictionary<long,MFGridHeading> gridHeadings = null)
        {
            try
            {
                // An existing first column is kept so repeated calls only refresh; any other child
                // in position 0 causes every child to be removed and rebuilt.
                if (Content.Children.Count > 0 && Content.Children[0].GetType() != typeof(MFGridFirstColumn))
                {
                    Content.Children.Clear();
                }
                if (Content.Children.Count == 0)
                {
                    Content.Children.Add(new MFGridFirstColumn(false));
                }

                foreach (Field field in FormFields)
                {
                    string idString = field.FieldId.ToString();
                    // Every form field gets a RowData entry, null if absent, so the
                    // RowData[idString] lookups below and SaveData's ContainsKey check find it.
                    if(!RowData.ContainsKey(idString))
                    {
                        RowData.Add(idString, null);
                    }

                    if (field.IsMobile == true)
                    {
                        Console.WriteLine("_________________BUILDING GRID COLUMN " + field.FieldName);

                        // The first call creates and appends the heading, and later calls only
                        // update its text, so column order follows FormFields on the first call.
                        if (!DisplayObjects.ContainsKey(idString))
                        {
                            DisplayObjects.Add(idString, new MFGridHeading(RowData[idString],false,field.ControlTypeId,field.DataTypeId,field.DefaultValue));
                            Content.Children.Add(DisplayObjects[idString]);
                        }
                        else
                        {   
                            DisplayObjects[idString].SetText(RowData[idString]);
                        }
                        // gridHeadings is keyed by numeric field id; an id missing from it throws,
                        // and the catch below then skips the remaining fields.
                        if(gridHeadings != null)
                        {
                            int id = int.Parse(idString);
                            DisplayObjects[idString].IsVisible = gridHeadings[id].IsVisible;
                        }
                        else
                        {
                            // Without headings, visibility comes from VisibleRegex, with false
                            // passed as the fallback.
                            DisplayObjects[idString].IsVisible = CalculationHelper.ObjToBool(field.VisibleRegex, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
        }


        public async Task EditData(RoutingViewModel<TransactionViewModel> newRoutingViewModel, Dictionary<long, FieldView> relatedObjects)
        {
            if (IsEditing == false)
            {
                IsEditing = true;

                string jwtAccesstoken = await SecureStorage.GetAsync(StaticValues.AccessToken);
                FormLogic = new FormLogic(jwtAccesstoken);
                // Parsed before the try block, so a missing or non-numeric "Id" is not turned into
                // a null result.
                int rowId = int.Parse(RowData["Id"].ToString());
                try
                {
                    StackLayout stackLayout = await FormLogic.GenerateForm(newRoutingViewModel, relatedObjects);

                    List<RoutingAction> actionList = new List<RoutingAction>();
                    // A single "Save" action whose ids are the row id.
                    actionList.Add(new RoutingAction()
                    {
                        Id = rowId,
                        RoutingActionId = rowId,
                        RoutingActionName = "Save",
                    });

                    FloatButtonData newModel = new FloatButtonData()
                    {
                        ActionList = actionList,
                        Spacing = 60,
                        AnimationTime = 50,
                        ButtonColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryColor"],
                        ButtonCommand = SaveDataCommand,
                    };

                    NewTransactionFormPopup popup =  new NewTransactionFormPopup(stackLayout, rowId.ToString(), FormLogic, newModel, null);

                    popup.SetCancelCommand(CancelCommand);
                    await App.PushPopup(popup);

                    // After the popup is shown, the floating button's first recognizer is replaced
                    // so one tap runs SaveDataCommand with the row id as a string.
                    popup.GetFloatingActionButton().GestureRecognizers[0] = SetRecognizer(SaveDataCommand, rowId.ToString());

                    // Formulas run once the form is on screen, then the page is resized to its
                    // contents.
                    FormLogic.ExecuteFormulas(null);
                    popup.ResizePage();
                }
                catch (Exception)
                {
                    // Failing to build or show the form answers the caller with null, as a cancel
                    // does.
                    TaskCompletionSource.SetResult(null);
                }
                IsEditing = false;
            }
        }

        /// <summary>
        /// The first-column highlight is started without being awaited; the catch covers a first
        /// child that is not an MFGridFirstColumn.
        /// </summary>
        public void HighLightRows()
        {
            try
            {
                ((MFGridFirstColumn)Content.Children[0]).HighLight();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }

            foreach (MFGridHeading heading in DisplayObjects.Values)
            {
                heading.HighLight();
            }
        }

        private void SaveData()
        {
            // Only fields already present in RowData are copied; for example, form field 42
            // updates RowData["42"], while a field id with no key is ignored.
            foreach (KeyValuePair<long,FieldView> item in FormLogic.ObjectsInForm)
            {
                if (RowData.ContainsKey(item.Key.ToString()))
                {
                    RowData[item.Key.ToString()] = MFGridHelper.ExtractValueFromFieldView(item.Value);
                }
            }
            // TrySetResult leaves the first result in place if Save is tapped again.
            TaskCompletionSource.TrySetResult(RowData);
        }
        private void Cancel()
        {
            TaskCompletionSource.SetResult(null);
        }
        private TapGestureRecognizer SetRecognizer(Command command, string parameter)
        {
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.NumberOfTapsRequired = 1;
            tap.Command = command;
            tap.CommandParameter = parameter;
            return tap;
        }
    }
}
