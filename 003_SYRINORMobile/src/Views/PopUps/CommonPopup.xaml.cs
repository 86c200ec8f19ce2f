/*
 * Fills a popup shell with caller-supplied content, a heading text and a close command, and can
 * hide its cancel area.
 */
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonPopup
    {
        public CommonPopup(ContentView contentView, string title, Command closeCommand, bool hideCancelButton = false)
        {
            // This must run first, because it creates the named XAML elements that the lines below
            // assign to.
            InitializeComponent();

            Content.Content = contentView;
            Heading.Text = title;
            // Tapping this gesture target runs the caller's close command.
            GestureRecognizer.Command = closeCommand;
            CancelLayout.IsVisible = !hideCancelButton;
        }
    }
}
