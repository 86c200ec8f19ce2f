/*
 * Xamarin.Forms list cell whose layout is defined in its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiSelectViewCell : ViewCell
    {
        public MultiSelectViewCell()
        {
            // Builds the views declared in the XAML; without this call the cell has no content.
            InitializeComponent();
        }
    }
}
