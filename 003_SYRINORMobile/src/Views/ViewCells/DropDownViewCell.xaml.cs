/*
 * Code-behind for a Xamarin.Forms list cell whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class DropDownViewCell : ViewCell
    {
        public DropDownViewCell()
        {
            // Loads the views defined in XAML; without this call the cell has no content.
            InitializeComponent();
        }
    }
}
