/*
 * Reusable Xamarin.Forms view whose content is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RoutingHistory : ContentView
    {
        public RoutingHistory()
        {
            // Loads the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
