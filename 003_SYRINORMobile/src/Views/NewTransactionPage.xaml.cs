/*
 * Sets up the new-transaction page by handing its content layout to the app's main page, adding a
 * back button and a search placeholder, and passing search text on to the view model.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.ViewModels;
using Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTransactionPage : ContentPage
    {
        public NewTransactionPage()
        {
            InitializeComponent();

            var mainPage = (MainPage) Application.Current.MainPage;
            
            // A null main page casts to null and is skipped, but any other page type makes the
            // cast throw.
            if (mainPage != null)
            {
                mainPage.ContentLayout = ContentLayout;
            }
            
            VisualHelper.SetBackButton(this);
            
            searchBox.PlaceHolder = NewTransactionViewModel.LabelSearch;
        }

        private NewTransactionViewModel NewTransactionViewModel => (NewTransactionViewModel) BindingContext;

        private void TextBox_ValueChanged(string value)
        {
            // Each text change overwrites the view model's search field.
            NewTransactionViewModel.SearchField = value;
        }
    }
}
