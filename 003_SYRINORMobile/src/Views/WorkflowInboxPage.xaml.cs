/*
 * Builds an inbox page that hands its content layout to the app's main page, adds a back button,
 * and passes search box text to the bound view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYRINOR.Mobile.ViewModels;
using SYRINOR.Mobile.Helpers;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkflowInboxPage : ContentPage
    {
        public WorkflowInboxPage()
        {
            InitializeComponent();
            MainPage MainPage = (MainPage)Application.Current.MainPage;
            if(MainPage != null)
            {
                MainPage.ContentLayout = ContentLayout;
            }
            VisualHelper.SetBackButton(this);
            searchBox.PlaceHolder = WorkflowInboxViewModel.LabelSearch;
        }
        /// <summary>
        /// The BindingContext is cast on every access, so it must already hold a
        /// WorkflowInboxViewModel before the constructor or the handler uses it.
        /// </summary>
        private WorkflowInboxViewModel WorkflowInboxViewModel => (WorkflowInboxViewModel)BindingContext;

        void TextBox_ValueChanged(string value)
        {
            WorkflowInboxViewModel.SearchField = value;
        }
    }
}
