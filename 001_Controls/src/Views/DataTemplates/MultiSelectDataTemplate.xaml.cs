/*
 * Code-behind for a ContentView whose XAML is compiled at build time; constructing it only loads
 * that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiSelectDataTemplate : ContentView
    {
        #region Constructor

        public MultiSelectDataTemplate()
        {
            InitializeComponent();
        }
        #endregion Constructor
    }
}
