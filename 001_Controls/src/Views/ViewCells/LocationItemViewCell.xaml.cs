/*
 * Backs a Xamarin.Forms list cell whose content is declared in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationItemViewCell : ViewCell
    {
        public LocationItemViewCell()
        {
            // Builds the XAML-declared content; without this call the cell stays empty.
            InitializeComponent();
        }
    }
}
