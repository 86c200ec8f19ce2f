/*
 * Defines a list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinderViewCell : ViewCell
    {
        public FinderViewCell()
        {
            // Loads the XAML-defined views into this cell.
            InitializeComponent();
        }
    }
}
