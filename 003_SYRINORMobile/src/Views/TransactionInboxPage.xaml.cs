/*
 * Page for a transaction inbox: its layout is handed to the app's main page, and search box text
 * is passed to the bound view model's SearchField.
 */
using SYRINOR.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransactionInboxPage : ContentPage
    {
        public TransactionInboxPage()
        {
            InitializeComponent();

            // The cast throws if the main page is another type; only a null main page is skipped.
            var mainPage = (MainPage)Application.Current.MainPage;
            if (mainPage != null)
            {
                mainPage.ContentLayout = ContentLayout;
            }
            
            Helpers.VisualHelper.SetBackButton(this);

            // BindingContext must already be a TransactionInboxViewModel here, or this line
            // throws.
            searchBox.PlaceHolder = TransactionInboxViewModel.LabelSearch;
        }

        private ViewModels.TransactionInboxViewModel TransactionInboxViewModel => (ViewModels.TransactionInboxViewModel) BindingContext;

        private void searchBox_ValueChanged(string value)
        {
            // Each change goes straight to the view model; the page does no filtering itself.
            TransactionInboxViewModel.SearchField = value;
        }
    }
}
