/*
 * Builds the view's elements from its compiled XAML markup, then calls Init once those elements
 * exist.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;


using Xamarin.Forms;
using Controls.ViewModel;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Toggle : Controls.Common.ControlView
    {
        public Toggle()
        {
            // This must run before Init, so that the elements declared in XAML already exist when
            // Init runs.
            InitializeComponent();
            Init();
        }
    }
}
