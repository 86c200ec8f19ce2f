/*
 * Builds a content page from its compiled XAML markup.
 */
using SYRINOR.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IntroPage : ContentPage
    {
        public IntroPage()
        {
            InitializeComponent();

            // Has an effect only when this page is hosted inside a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);


        }
    }
}
