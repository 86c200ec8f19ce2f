/*
 * Code-behind that, when built, registers its layout with the app's main page, sets a back button
 * and a search placeholder, then forwards each search-box value to the view model.
 */
using SYRINOR.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewWorkflowPage : ContentPage
    {
        public NewWorkflowPage()
        {
            InitializeComponent();

            var mainPage = (MainPage)App.Current.MainPage;

            if (mainPage is not null)
            {
                mainPage.ContentLayout = ContentLayout;
            }

            SYRINOR.Mobile.Helpers.VisualHelper.SetBackButton(this);

            // Needs BindingContext to already hold a NewWorkflowViewModel here, since the property
            // below casts it.
            searchBox.PlaceHolder = NewWorkflowViewModel.LabelSearch;
        }

        /// <summary>
        /// Casts BindingContext again on every access rather than storing it.
        /// </summary>
        NewWorkflowViewModel NewWorkflowViewModel => (NewWorkflowViewModel)BindingContext;

        private void searchBox_ValueChanged( string value )
        {
            // Sets SearchField to every new value the search box reports.
            NewWorkflowViewModel.SearchField = value;
        }
    }

}
