/*
 * Constructs the Link view from its compiled XAML, then runs the inherited Init step.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Link : Controls.Common.ControlView
    {
        public Link()
        {
            InitializeComponent();

            Init();
        }
    }
}
