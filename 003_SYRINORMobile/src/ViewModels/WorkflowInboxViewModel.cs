/*
 * Drives a workflow inbox list. The constructor sizes the list from the main page height, wires
 * RefreshCommand and starts Init, which translates the captions, awaits a licence check and then
 * loads workflows through WorkflowLogic. workflowList keeps the full load result, while
 * DisplayList holds what is shown; typing into SearchField replaces DisplayList with the result of
 * filtering workflowList. Choosing SelectedWorkflow loads that workflow's form and stores its id
 * in Preferences. IsVisible serves as the busy flag, IsNotVisible as its inverse, and the class
 * raises its own PropertyChanged instead of using the base Changed helper.
 */
using System;


using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Logic;
using System.ComponentModel;
using Xamarin.Forms;
using SYRINOR.Mobile.Helpers;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.ViewModels
{
    public class WorkflowInboxViewModel : BaseViewModel , INotifyPropertyChanged
    {
        public WorkflowInboxViewModel()
        {
            // The height is the main page height minus 150, e.g. an 800-unit page gives 650; it is
            // read once here, so MainPage must already exist.
            ListHeightRequest = Application.Current.MainPage.Height - 150;
            RefreshCommand = new Command(Refresh);

            IsVisible = true;
            IsRefreshing = false;

            // Init is async void, so the constructor returns before the captions or the data are
            // ready; bound views see the results only through later notifications.
            Init();
        }

        WorkflowLogic WorkflowLogic { get; set; }

        #region Commands
        public Command RefreshCommand { get;  }
        #endregion

        /// <summary>
        /// Holds the unfiltered result of the last successful load; FilterList always filters this
        /// list, not DisplayList.
        /// </summary>
        List<TransactionAndWorkflowModel> workflowList { get; set; }
        private List<TransactionAndWorkflowModel> displayList { get; set; }
        public List<TransactionAndWorkflowModel> DisplayList
        {
            get => displayList;
            set
            {
                displayList = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DisplayList)));
            }
        }
        private TransactionAndWorkflowModel selectedWorkflow { get; set; }
        public TransactionAndWorkflowModel SelectedWorkflow
        {
            get => selectedWorkflow;
            set
            {
                selectedWorkflow = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedWorkflow)));
                // Selecting an item starts loading its form at once; assigning null only clears
                // IsVisible.
                SelectWorkflow(value);
            }
        }
        private string searchField { get; set; }
        public string SearchField
        {
            get => searchField;
            set
            {
                searchField = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SearchField)));
                FilterList(value);
            }
        }
        private bool isVisible { get; set; }
        public bool IsVisible
        {
            get => isVisible;
            set
            {
                isVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsVisible)));
                // IsNotVisible always follows as the inverse, e.g. IsVisible = true gives
                // IsNotVisible = false.
                IsNotVisible = !value;
            }
        }
        private bool isNotVisible { get; set; }
        public bool IsNotVisible
        {
            get => isNotVisible;
            set
            {
                isNotVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsNotVisible)));
            }
        }
        private bool isRefreshing { get; set; }
        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                isRefreshing = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsRefreshing)));
            }
        }

        private double listHeighRequest { get; set; }
        public double ListHeightRequest
        {
            get => listHeighRequest;
            set
            {
                listHeighRequest = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ListHeightRequest)));
            }
        }

        #region Labels
        private string labelTitle { get; set; }
        private string labelSearch { get; set; }
        private string labelBack { get; set; }

        public string LabelTitle
        {
            get => labelTitle;
            set 
            {
                labelTitle = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LabelTitle)));
            }
        }
        public string LabelSearch
        {
            get => labelSearch;
            set
            {
                labelSearch = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LabelSearch)));
            }
        }
        public string LabelBack
        {
            get => labelBack;
            set
            {
                labelBack = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LabelBack)));
            }
        }
        #endregion

        async void Init()
        {
            LabelTitle  = ValueHelper.Translate(null, "workflowInbox", AppResources.new_NewTransactions);
            LabelSearch = ValueHelper.Translate(null, "Search", "Search...");
            LabelBack   = ValueHelper.Translate(null, "back", "Back");

            await VisualHelper.CheckLicenseValidation();
            await GetWorkflowList();
        }

        async Task GetWorkflowList()
        {
            await MainPageHelper.Wait(100);
            try
            {
                IsVisible = true;
                WorkflowLogic = new WorkflowLogic();
                workflowList =  await WorkflowLogic.GetWorkflowList(true);
                // A null result keeps the previous DisplayList, so the old items stay shown.
                if (workflowList != null)
                {
                    DisplayList = workflowList;
                }
                // These flags are reset here on success and in the catch block on failure.
                IsVisible = false;
                IsRefreshing = false;
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; clearing both flags still ends the
                // busy state and the refresh spinner.
                Console.WriteLine(ex.Message ?? "");
                IsVisible = false;
                IsRefreshing = false;
            }
        }

        void FilterList(string str)
        {
            DisplayList = ValueHelper.FilterTransactionWorkflowModels(str, workflowList);
        }

        async void SelectWorkflow(TransactionAndWorkflowModel model)
        {
            if(model != null)
            {
                IsVisible = true;
                // WorkflowLogic is created in GetWorkflowList, so a selection must not arrive
                // before the first load reaches that point.
                await WorkflowLogic.LoadWorkflowForm(model, false);
                // The stored id is the InboxRoutingModel prefix followed directly by the routing
                // id, e.g. RoutingId 42 gives the prefix then 42.
                Preferences.Set(StaticValues.CurrentFormId, $"{StaticValues.InboxRoutingModel}{model.RoutingId}");
            }
            IsVisible = false;
        }

        void Refresh()
        {
            IsRefreshing = true;
            // Reruns all of Init, including the caption translation and the licence check;
            // GetWorkflowList clears IsRefreshing when it finishes.
            Init();
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
