/*
 * Holds the image source shown by an image popup, notifying bindings when it changes, and a
 * command that closes the popup.
 */
using Controls.ViewModel.Common;

using Rg.Plugins.Popup.Services;


using Xamarin.Forms;

namespace Controls.ViewModel.Popups
{
    public class ViewImageViewModel : BaseViewModel
    {
        public ViewImageViewModel()
        {
            ClosePopupCommand = new Command(ClosePopup);
        }

        private string imageSource { get; set; }
        public Command ClosePopupCommand { get; }

        public string ImageSource
        {
            get
            {
                return imageSource;
            }
            set
            {
                imageSource = value;
                Changed();
            }
        }

        private void ClosePopup()
        {
            // Pops whatever is topmost on the shared popup stack; the returned task is not
            // awaited.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
