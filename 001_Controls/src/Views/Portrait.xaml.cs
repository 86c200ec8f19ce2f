using Controls.Common;
using Controls.ViewModel;
using Controls.Views.Common;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Portrait : ControlView
    {
        // A C# reference to the toolkit, so that XamlC resolves its xmlns in every XAML file.
        internal static readonly System.Type TouchEffectType = typeof(TouchEffect);

        public Portrait()
        {
            InitializeComponent();
                        
            // Runs after InitializeComponent, so it sees the PortraitViewModel binding context the
            // XAML sets.
            Init();
        }
    }
}
