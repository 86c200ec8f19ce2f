/*
 * Popup page built from compiled XAML; its only addition is read-only access to its gridLayout
 * stack.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HorizontalGridPopup : PopupPage
    {

        /// <summary>
        /// Lets code outside the popup reach the gridLayout stack.
        /// </summary>
        public StackLayout GridLayout { get { return gridLayout; } }

        public HorizontalGridPopup()
        {
            InitializeComponent();
        }


    }
}
