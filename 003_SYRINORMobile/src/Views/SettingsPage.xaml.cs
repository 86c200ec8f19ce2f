/*
 * Sets up the settings screen: binds a view model built from three XAML-loaded layouts, gives the
 * content layout to the main page when it is a MainPage, and forwards translation requests to the
 * view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SYRINOR.Mobile.ViewModels;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Interfaces;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage, ITranslate
    {
        private SettingsViewModel SettingsViewModel { get; set; }

        public SettingsPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the layouts passed in already exist.
            SettingsViewModel = new SettingsViewModel(
                SyncLayout,
                MenuLayout,
                AnimationView);

            BindingContext = SettingsViewModel;

            if (Application.Current.MainPage is MainPage mainPage)
            {
                mainPage.ContentLayout = ContentLayout;
            }

            VisualHelper.SetBackButton(this);
        }

        public void TranslateTexts()
        {
            SettingsViewModel.TranslateText();
        }
    }
}
