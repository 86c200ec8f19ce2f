/*
 * Code-behind for a compiled-XAML text area control that relays a focus-loss event to Unfocused.
 */
using Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextArea : ControlView
    {
        public TextArea()
        {
            InitializeComponent();
            Init();
        }
    
        void Editor_Unfocused(object sender, FocusEventArgs e)
        {
            // Passes this control rather than the event's sender.
            Unfocused(this);
        }
    }
}
