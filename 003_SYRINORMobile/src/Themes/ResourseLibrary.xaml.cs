/*
 * Code-behind for a compiled XAML resource dictionary; the constructor loads its XAML-declared
 * resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResourseLibrary : ResourceDictionary
    {
        public ResourseLibrary()
        {
            InitializeComponent();
        }
    }
}
