/*
 * Lists the workflows a user can start, in the same way as the new-transaction list. Construction
 * loads the translated labels, runs the license validation check and then fetches the list through
 * WorkflowLogic. The full result is kept in workflowList and the filtered view in DisplayList.
 * Search text refilters from the full list, and refresh repeats the whole Init sequence, license
 * check included. Setting SelectedWorkflow loads that workflow's form and stores its process id in
 * preferences. IsVisible is the busy flag, and IsNotVisible reads as its inverse.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using Controls.Interfaces;
using Controls.Views.Popups.PopupContents;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    public class NewWorkflowViewModel : BaseViewModel
    {
        //
        // Constructors
        //
        public NewWorkflowViewModel() {
            RefreshCommand = new Command(Refresh);
            WorkflowLogic = new WorkflowLogic();
            // The list height is the main page height minus 150, read once. A page 700 high gives
            // 550.
            ListHeightRequest = Application.Current.MainPage.Height - 150;
            IsVisible = true;
            // Init is async void and not awaited, so the view model is returned before the labels
            // and the list are ready.
            Init();
        }

        //
        // Request methods
        //
        private async void Init() {
            this.LabelTitle = ValueHelper.Translate(null, "newWorkflows", AppResources.new_NewWorkflow);
            this.LabelSearch = ValueHelper.Translate(null, "Search", "Search...");
            this.LabelBack = ValueHelper.Translate(null, "back", "Back");
            // The list is fetched only after the license check completes.
            await VisualHelper.CheckLicenseValidation();
            await GetWorkflowList();
        }
        private async Task GetWorkflowList() {
            await MainPageHelper.Wait(100);
            // The busy flag is set again here because refresh reaches this point without going
            // through the constructor.
            this.IsVisible = true;
            try {
                this.workflowList = await WorkflowLogic.GetWorkflowList(false);
                // DisplayList starts as the same list. FilterList later replaces it and leaves
                // workflowList as the unfiltered source.
                this.DisplayList = this.workflowList;
                this.IsVisible = false;
                this.IsRefreshing = false;
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
                // On failure both indicators are cleared, and the previous lists are left as they
                // were.
                this.IsVisible = false;
                this.IsRefreshing = false;
            }
        }
        private void Refresh() {
            // The indicator stays on until GetWorkflowList resets it.
            this.IsRefreshing = true;
            Init();
        }
        private void FilterList(string str) {
            // Always filters the full list, so removing characters from the search restores hidden
            // workflows.
            this.DisplayList = ValueHelper.FilterTransactionWorkflowModels(str, this.workflowList);
        }
        private async void SelectWorkflow(TransactionAndWorkflowModel model) {
            this.IsVisible = true;
            try {
                if (model != null) {
                    await WorkflowLogic.LoadWorkflowForm(model, true, false);
                    // The stored id is NewRoutingModel followed by the process id. It is written
                    // only after LoadWorkflowForm finishes without throwing.
                    Xamarin.Essentials.Preferences.Set(StaticValues.CurrentFormId, StaticValues.NewRoutingModel + model.ProcessId);
                }
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
            }
            // Cleared on every path, including a null selection or a failed load.
            this.IsVisible = false;
        }

        //
        // Properties
        //
        public WorkflowLogic WorkflowLogic { get; set; }
        private List<TransactionAndWorkflowModel> workflowList { get; set; }
        public List<TransactionAndWorkflowModel> DisplayList {
            get { return this.displayList; }
            set {
                this.displayList = value;
                this.Changed("DisplayList");
            }
        }
        private List<TransactionAndWorkflowModel> displayList { get; set; }
        public TransactionAndWorkflowModel SelectedWorkflow {
            get { return this.selectedWorkflow; }
            set {
                this.selectedWorkflow = value;
                this.Changed("SelectedWorkflow");
                // Each assignment starts the load at once.
                SelectWorkflow(value);
            }
        }
        private TransactionAndWorkflowModel selectedWorkflow { get; set; }
        public string SearchField {
            get { return this.searchField; }
            set {
                this.searchField = value;
                this.Changed("SearchField");
                FilterList(value);
            }
        }
        private string searchField { get; set; }
        public bool IsVisible {
            get { return this.isVisible; }
            set {
                this.isVisible = value;
                this.Changed("IsVisible");
                this.IsNotVisible = !value;
            }
        }
        private bool isVisible { get; set; }
        /// <summary>
        /// The getter is derived from isVisible. Assigning IsNotVisible only raises its change
        /// notification.
        /// </summary>
        public bool IsNotVisible {
            get { return !this.isVisible; }
            set { this.Changed("IsNotVisible"); }
        }
        public bool IsRefreshing {
            get { return this.isRefreshing; }
            set {
                this.isRefreshing = value;
                this.Changed("IsRefreshing");
            }
        }
        private bool isRefreshing { get; set; }
        public double ListHeightRequest {
            get { return this.listHeighRequest; }
            set {
                this.listHeighRequest = value;
                this.Changed("ListHeightRequest");
            }
        }
        private double listHeighRequest { get; set; }
        public string LabelTitle {
            get { return this.labelTitle; }
            set {
                this.labelTitle = value;
                this.Changed("LabelTitle");
            }
        }
        private string labelTitle { get; set; }

        public string LabelSearch {
            get { return this.labelSearch; }
            set {
                this.labelSearch = value;
                this.Changed("LabelSearch");
            }
        }
        private string labelSearch { get; set; }
        public string LabelBack {
            get { return this.labelBack; }
            set {
                this.labelBack = value;
                this.Changed("LabelBack");
            }
        }
        private string labelBack { get; set; }

        //
        // Commands
        //
        public Command RefreshCommand { get; set; }
    }
}
