/*
 * Code-behind for a reusable Xamarin.Forms view whose layout is declared in XAML, compiled at
 * build time.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RoutingHistoryCard : ContentView
    {
        public RoutingHistoryCard()
        {
            // Builds the XAML-declared children, which are not available until this call runs.
            InitializeComponent();
        }
    }
}
