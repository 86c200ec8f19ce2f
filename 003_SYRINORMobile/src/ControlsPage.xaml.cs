/*
 * Hosts a page defined in XAML, whose markup is compiled at build time.
 */
using SYRINOR.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlsPage : ContentPage
    {
        public ControlsPage()
        {
            // Loads the XAML layout, so named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
