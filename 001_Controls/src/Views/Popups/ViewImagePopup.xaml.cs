/*
 * Popup page that shows an image by passing the given source to its view model through the binding
 * context.
 */
using Controls.ViewModel.Popups;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewImagePopup : PopupPage
    {
        public ViewImagePopup(string imageSource)
        {
            // Runs before the binding context is read; if it is not a ViewImageViewModel, the
            // assignment below throws.
            InitializeComponent();

            (BindingContext as ViewImageViewModel).ImageSource = imageSource;
        }
    }
}
