/*
 * Xamarin.Forms list cell whose layout and bindings come entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SYRINOR.Mobile.Views.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class LanguageViewCell : ViewCell
    {
        public LanguageViewCell()
        {
            // Builds the XAML-defined controls, which do not exist until this call runs.
            InitializeComponent();
        }
    }
}
