/*
 * Builds the profile screen, hands its layout to the app's main page when that is a MainPage, then
 * gives its drop-down and signature controls to the binding-context view model before initializing
 * it; translation requests go to that view model.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Interfaces;
using SYRINOR.Mobile.ViewModels;
using Controls.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage, ITranslate
    {
        /// <summary>
        /// The cast throws unless BindingContext holds a ProfileViewModel.
        /// </summary>
        private ProfileViewModel ProfileViewModel => (ProfileViewModel)BindingContext;

        public void TranslateTexts()
        {
            ProfileViewModel.TranslateTexts();
        }

        public ProfilePage()
        {
            InitializeComponent();
            
            if (Application.Current.MainPage is MainPage page)
            {
                page.ContentLayout = ContentLayout;
            }
            
            this.SetBackButton();
            
            // Set before Init(false) runs.
            ProfileViewModel.DropDown = DropDown;
            ProfileViewModel.Signature = Signature;
            ProfileViewModel.Init(false);
        }
    }
}
