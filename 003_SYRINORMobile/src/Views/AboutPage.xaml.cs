/*
 * Shows the about page, initializing its view model from the binding context and, when a main page
 * exists, handing it this page's content layout.
 */
using Xamarin.Forms;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Interfaces;
using SYRINOR.Mobile.ViewModels;

namespace SYRINOR.Mobile.Views
{
    public partial class AboutPage : ContentPage, ITranslate
    {
        AboutViewModel AboutViewModel => (AboutViewModel)BindingContext;

        public AboutPage()
        {
            InitializeComponent();
            AboutViewModel.Init();
            // A null main page is allowed and skipped below, but a main page of any other type
            // makes this cast throw.
            MainPage mainPage = (MainPage)Application.Current.MainPage;


            //Workaround for reloads insife the MainPage which are created at start up only
            if (mainPage != null)
                mainPage.ContentLayout = ContentLayout;

            this.SetBackButton();
        }

        public void TranslateTexts()
        {
            AboutViewModel.Init();
        }
    }
}
