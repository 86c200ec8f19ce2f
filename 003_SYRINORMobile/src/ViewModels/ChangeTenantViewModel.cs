/*
 * Drives a tenant picker: Init loads translated labels and the full tenant list from
 * ChangeTenantLogic, typing in SearchField replaces DisplayList with the search result, and
 * choosing an item hands that tenant to ChangeTenantLogic.ConfirmSwitchTenant. IsRunning decides
 * which title is shown: true asks the user to pick a tenant, false shows a wait-while-logging-in
 * message, and IsNotRunning is set to its opposite. TranslationList is fetched in Translate and
 * reused by the IsRunning setter.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    class ChangeTenantViewModel : BaseViewModel
    {
        #region Property Binding
        private List<Tenant> displayList { get; set; }

        public List<Tenant> DisplayList
        {
            get { return displayList; }
            set { displayList = value; Changed(nameof(DisplayList)); }
        }

        private Tenant selectedItem { get; set; }

        public Tenant SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Selecting a non-null tenant first sets IsRunning false, switching the title to
                // the wait message, then starts the switch; a null value, as when the selection is
                // cleared, only raises the change.
                selectedItem = value; Changed(nameof(SelectedItem));

                if (value != null)
                {
                    IsRunning = false;
                    ChangeTenantLogic.ConfirmSwitchTenant(value);
                }
            }
        }

        private Tenant SelectedTenant { get; set; }

        private string searchField { get; set; }
        public string SearchField
        {
            get { return searchField; }
            set
            {
                searchField = value;
                Changed(nameof(SearchField));
                
                // Each change to the text replaces the shown list with ChangeTenantLogic's result
                // for it.
                this.DisplayList = ChangeTenantLogic.SearchTenant(value);
            }
        }
        private bool isRunning { get; set; }
        public bool IsRunning
        {
            get { return isRunning; }
            set
            {
                isRunning = value; Changed("IsRunning"); IsNotRunning = !value;
                
                if (value)
                {
                    // Before Translate has run, TranslationList is null and the English text is
                    // used directly.
                    if(TranslationList!=null)
                        LabelTitle = ValueHelper.Translate("tenant", "selectTenant", "Select the tenant to log into", TranslationList);
                    else
                        LabelTitle = "Select the tenant to log into";
                }
                else
                {
                    if (TranslationList!=null)
                        LabelTitle = ValueHelper.Translate("auth", "waitWhileLogin", "Please wait while we log you in...", TranslationList);
                    else
                        LabelTitle = "Please wait while we log you in...";
                }
            }
        }

        private bool isNotRunning { get; set; }
        public bool IsNotRunning
        {
            get { return isNotRunning; }
            set { isNotRunning = value; Changed(nameof(IsNotRunning)); }
        }

        private string labelTitle { get; set; }
        public string LabelTitle
        {
            get { return labelTitle; }
            set { labelTitle = value; Changed(nameof(LabelTitle)); }
        }

        private string labelSearch { get; set; }
        public string LabelSearch
        {
            get { return labelSearch; }
            set { labelSearch = value; Changed(nameof(LabelSearch)); }
        }

        private string labelCancel { get; set; }
        public string LabelCancel
        {
            get { return labelCancel; }
            set { labelCancel = value; Changed(nameof(LabelCancel)); }
        }

        private TranslationList TranslationList { get; set; }
        #endregion

        public ChangeTenantViewModel() {
            ChangeTenantLogic = new ChangeTenantLogic();
            // Runs before any TranslationList exists, so the title starts as the English
            // pick-a-tenant text.
            IsRunning = true;

            LabelSearch = string.Empty;

        }

        #region Properties
        public ChangeTenantLogic ChangeTenantLogic { get; set; }
        #endregion 


        #region Methods
        public async void Translate()
        {
            try
            {
                // If fetching translations throws, the message is written to the console and the
                // labels below are still set with whatever TranslationList then holds.
                TranslationList = ChangeTenantLogic.GetTranslationList();
            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            LabelTitle = ValueHelper.Translate("tenant", "selectTenant", "Select the tenant to log into", TranslationList);
            LabelSearch= ValueHelper.Translate("general", "Search", "Search...", TranslationList);
            LabelCancel = ValueHelper.Translate("general", "cancel", AppResources.button_Cancel, TranslationList);
        }

        /// <summary>
        /// Translate must run first so LabelSearch is set before it is copied to the text box
        /// placeholder; setting IsRunning again afterwards refreshes the title with the loaded
        /// translations.
        /// </summary>
        public async void Init(Controls.Views.TextBox textBox)
        {
            Translate();
            this.DisplayList = ChangeTenantLogic.GetTenantList();
            this.IsRunning = true;
            textBox.PlaceHolder = LabelSearch;

        }
        

        #endregion
    }
}
