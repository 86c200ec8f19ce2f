/*
 * Popup page that hands its loaderLayout element to the MenuActionLoaderViewModel its markup sets
 * as binding context.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuActionLoader : PopupPage
    {
        public MenuActionLoader()
        {
            // Must run first: it creates loaderLayout and the binding context used below.
            InitializeComponent();

            (BindingContext as ViewModels.MenuActionLoaderViewModel).LoaderLayout = loaderLayout;
        }
    }
}
