/*
 * Lists the transactions a user can start. Construction loads the translated labels and fetches
 * the list through TransactionLogic. The full result is kept in TransactionList, and DisplayList
 * is the filtered view the screen binds to. Typing into SearchField refilters from the full list,
 * refresh reloads the labels and the list, and setting SelectedTransaction opens that
 * transaction's form and stores its form id in preferences. IsVisible works as the busy flag, and
 * its setter keeps IsNotVisible as the inverse.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels {
    public class NewTransactionViewModel : BaseViewModel {
        //
        // Constructors
        //
        public NewTransactionViewModel() {
            SortListCommand = new Command<string>(FilterList);
            RefreshCommand = new Command(Refresh);
            TransactionLogic = new TransactionLogic(null);

            IsVisible = true;
            IsRefreshing = false;
            // The list height is read once, at construction. A main page 800 high gives a list
            // height of 650.
            ListHeightRequest = Application.Current.MainPage.Height - 150;
            // Init is not awaited, so the constructor returns while the labels and the list load.
            Init();
        }

        //
        // Request methods
        //
        private async Task Init() {
            this.LabelTitle = ValueHelper.Translate(null, "newTransactions", AppResources.new_NewTransactions);
            this.LabelSearch = ValueHelper.Translate(null, "Search", "Search...");
            this.LabelBack = ValueHelper.Translate(null, "back", "Back");
            await GetTransactionList();
        }
        private async Task GetTransactionList() {
            await MainPageHelper.Wait(100);
            try {
                this.TransactionList = await this.TransactionLogic.GetTransactionList(false);
                // At first both properties refer to the same list. Filtering replaces DisplayList
                // and leaves TransactionList whole.
                this.DisplayList = this.TransactionList;
                // Hides the loading and refresh indicators once the list has loaded.
                this.IsVisible = false;
                this.IsRefreshing = false;
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.Message);
                // The failure path clears both indicators as well, so a failed fetch does not
                // leave the spinner running.
                this.IsVisible = false;
                this.IsRefreshing = false;
            }
        }
        private void Refresh() {
            // IsRefreshing stays true until GetTransactionList resets it, on success or on
            // failure.
            this.IsRefreshing = true;
            Init();
        }
        private async void FilterList(string str) {
            // Filtering always starts from the full list, so shortening the search text widens the
            // results again.
            this.DisplayList = ValueHelper.FilterTransactionWorkflowModels(str, this.TransactionList);
        }
        public async void SelectTransaction(TransactionAndWorkflowModel model) {
            if (model != null) {
                this.IsVisible = true;
                try {
                    this.IsVisible = await this.TransactionLogic.LoadTransactionForm(model, false);
                    // The stored id is NewTransactionModel followed by the form id. It is written
                    // only when the load does not throw.
                    Xamarin.Essentials.Preferences.Set(StaticValues.CurrentFormId, StaticValues.NewTransactionModel + model.FormId);
                }
                catch (Exception ex) {
                    System.Console.WriteLine(ex.Message);
                }
            }
            // The busy flag is cleared on every path, including a null model.
            this.IsVisible = false;
        }

        //
        // Properties
        //
        private TransactionLogic TransactionLogic { get; set; }
        private List<TransactionAndWorkflowModel> TransactionList { get; set; }
        private List<TransactionAndWorkflowModel> displayList { get; set; }
        public List<TransactionAndWorkflowModel> DisplayList {
            get { return this.displayList; }
            set {
                this.displayList = value;
                this.Changed("DisplayList");
            }
        }
        private TransactionAndWorkflowModel selectedTransaction { get; set; }
        public TransactionAndWorkflowModel SelectedTransaction {
            get { return this.selectedTransaction; }
            set {
                this.selectedTransaction = value;
                this.Changed("SelectedTransaction");
                // Assigning a selection starts loading that transaction's form at once. Clearing
                // it to null only resets the busy flag.
                SelectTransaction(value);
            }
        }
        private string searchField { get; set; }
        public string SearchField {
            get { return this.searchField; }
            set {
                this.searchField = value;
                this.Changed("SearchField");
                // Every change to the search text refilters DisplayList immediately.
                FilterList(value);
            }
        }
        private bool isVisible = true;
        public bool IsVisible {
            get { return this.isVisible; }
            set {
                this.isVisible = value;
                this.Changed("IsVisible");
                // Keeps the inverse flag in step, for views that bind to the opposite state.
                this.IsNotVisible = !value;
            }
        }
        private bool isNotVisible = false;
        public bool IsNotVisible {
            get { return this.isNotVisible; }
            set {
                this.isNotVisible = value;
                this.Changed("IsNotVisible");
            }
        }
        private bool isRefreshing { get; set; }
        public bool IsRefreshing {
            get { return this.isRefreshing; }
            set {
                this.isRefreshing = value;
                this.Changed("IsRefreshing");
            }
        }
        private double listHeighRequest { get; set; }
        public double ListHeightRequest {
            get { return this.listHeighRequest; }
            set {
                this.listHeighRequest = value;
                this.Changed("ListHeightRequest");
            }
        }
        public string labelTitle { get; set; }
        public string LabelTitle {
            get { return this.labelTitle; }
            set {
                this.labelTitle = value;
                this.Changed("LabelTitle");
            }
        }

        public string labelSearch { get; set; }
        public string LabelSearch {
            get { return this.labelSearch; }
            set {
                this.labelSearch = value;
                this.Changed("LabelSearch");
            }
        }
        public string labelBack { get; set; }
        public string LabelBack {
            get { return this.labelBack; }
            set {
                this.labelBack = value;
                this.Changed("LabelBack");
            }
        }

        //
        // Commands
        //
        public Command<string> SortListCommand { get; }
        public Command<string> SelectItem { get; }
        public Command RefreshCommand { get; }
    }
}
