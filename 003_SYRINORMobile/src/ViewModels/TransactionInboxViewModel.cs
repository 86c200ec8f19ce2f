/*
 * Backs the transaction inbox: it loads the inbox through TransactionLogic, shows a
 * search-filtered view of it, and opens the form of a tapped transaction. transactionInboxList
 * keeps the full result, while DisplayList holds the current view, which each SearchField change
 * recomputes from the full list. IsVisible drives the loading indicator, with IsNotVisible as its
 * inverse, and IsRefreshing drives the pull-to-refresh spinner. Loading, refreshing and selection
 * each switch these on and off around their awaits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Preferences = Xamarin.Essentials.Preferences;

namespace SYRINOR.Mobile.ViewModels
{
    public class TransactionInboxViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public TransactionInboxViewModel()
        {
            this.TransactionLogic = new TransactionLogic();
            this.IsVisible = true;
            this.IsRefreshing = false;
            // Needs Application.Current.MainPage to exist. The list height is the page height less
            // 150, so an 800-unit page gives 650.
            this.ListHeightRequest = Application.Current.MainPage.Height - 150d;
            this.RefreshCommand = new Command(Refresh);

            // Not awaited: the labels are set before the constructor returns, and the list load
            // continues after the first await in GetTransactionList.
            Init();
        }

        public TransactionLogic TransactionLogic { get; set; }

        private List<TransactionAndWorkflowModel> transactionInboxList { get; set; }

        private List<TransactionAndWorkflowModel> displayList { get; set; }
        public List<TransactionAndWorkflowModel> DisplayList
        {
            get => displayList;
            set
            {
                this.displayList = value;
                var e = new PropertyChangedEventArgs("DisplayList");
                PropertyChanged?.Invoke(this, e);
            }
        }

        private TransactionAndWorkflowModel selectedTransaction { get; set; }
        public TransactionAndWorkflowModel SelectedTransaction
        {
            get => selectedTransaction;
            set
            {
                this.selectedTransaction = value;
                var e = new PropertyChangedEventArgs("SelectedTransaction");
                PropertyChanged?.Invoke(this, e);
                // Every assignment runs SelectTransaction, including a null one when the selection
                // is cleared.
                SelectTransaction(value);
            }
        }

        private string searchField { get; set; }
        public string SearchField
        {
            get => searchField;
            set
            {
                this.searchField = value;
                var e = new PropertyChangedEventArgs("SearchField");
                PropertyChanged?.Invoke(this, e);
                // Filtering runs on every change and starts from the full inbox list, not from the
                // current DisplayList.
                FilterList(value);
            }
        }

        private bool isVisible { get; set; }

        public bool IsVisible
        {
            get => isVisible;
            set
            {
                this.isVisible = value;
                var e = new PropertyChangedEventArgs("IsVisible");
                PropertyChanged?.Invoke(this, e);
                // IsNotVisible is updated here, so set IsVisible rather than IsNotVisible to keep
                // the two consistent.
                this.IsNotVisible = !value;
            }
        }

        private bool isNotVisible { get; set; }

        public bool IsNotVisible
        {
            get => isNotVisible;
            set
            {
                this.isNotVisible = value;
                var e = new PropertyChangedEventArgs("IsNotVisible");
                PropertyChanged?.Invoke(this, e);
            }
        }

        private bool isRefreshing { get; set; }

        public bool IsRefreshing
        {
            get => this.isRefreshing;
            set
            {
                this.isRefreshing = value;
                var e = new PropertyChangedEventArgs("IsRefreshing");
                PropertyChanged?.Invoke(this, e);
            }
        }

        private double listHeighRequest { get; set; }
        public double ListHeightRequest
        {
            get => listHeighRequest;
            set
            {
                this.listHeighRequest = value;
                var e = new PropertyChangedEventArgs("ListHeightRequest");
                PropertyChanged?.Invoke(this, e);
            }
        }


        private string labelTitle { get; set; }
        private string labelSearch { get; set; }
        private string labelBack { get; set; }

        public string LabelTitle
        {
            get => labelTitle;
            set
            {
                this.labelTitle = value;
                var e = new PropertyChangedEventArgs("LabelTitle");
                PropertyChanged?.Invoke(this, e);
            }
        }
        public string LabelSearch
        {
            get => labelSearch;
            set
            {
                this.labelSearch = value;
                var e = new PropertyChangedEventArgs("LabelSearch");
                PropertyChanged?.Invoke(this, e);
            }
        }
        public string LabelBack
        {
            get => labelBack;
            set
            {
                this.labelBack = value;
                var e = new PropertyChangedEventArgs("LabelBack");
                PropertyChanged?.Invoke(this, e);
            }
        }

        public Command RefreshCommand { get; }

        private async Task Init()
        {
            LabelTitle = ValueHelper.Translate(null, "transactionInbox", AppResources.menu_InboxTransaction);
            LabelSearch = ValueHelper.Translate(null, "Search", "Search...");
            LabelBack = ValueHelper.Translate(null, "back", "Back");
            await GetTransactionList();
        }

        private async Task GetTransactionList()
        {
            // Because Wait(100) comes before any work, the constructor's unawaited call returns
            // here.
            await MainPageHelper.Wait(100);
            IsVisible = true;
            try
            {
                // On failure IsVisible and IsRefreshing are cleared as well, hiding the loader and
                // refresh spinner.
                transactionInboxList = await TransactionLogic.GetTransactionList(true);
                // DisplayList becomes the same unfiltered list object, so after a refresh the full
                // list is shown even if SearchField still holds text.
                DisplayList = transactionInboxList;
                IsVisible = false;
                IsRefreshing = false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
                IsVisible = false;
                IsRefreshing = false;
            }
        }

        private void FilterList(string str)
        {
            DisplayList = ValueHelper.FilterTransactionWorkflowModels(str, transactionInboxList);
        }

        /// <summary>
        /// The loader is shown while LoadTransactionForm runs; IsVisible then takes its result and
        /// is cleared at the end whatever that result was. CurrentFormId is stored as
        /// StaticValues.NewTransactionModel with the transaction id appended, so id 42 gives that
        /// text followed by 42. A null model only hides the loader.
        /// </summary>
        private async void SelectTransaction(TransactionAndWorkflowModel model)
        {

            if (model != null)
            {
                IsVisible = true;
                IsVisible = await TransactionLogic.LoadTransactionForm(model, true);
                Preferences.Set(StaticValues.CurrentFormId, StaticValues.NewTransactionModel + model.TransactionId);
            }
            IsVisible = false;
        }

        /// <summary>
        /// IsRefreshing is set before reloading. Init translates the labels again, and
        /// GetTransactionList clears the flag on both success and failure.
        /// </summary>
        private async void Refresh()
        {
            IsRefreshing = true;
            await Init();
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
