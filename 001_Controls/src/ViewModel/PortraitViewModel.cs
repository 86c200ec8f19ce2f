/*
 * Opens a full-view popup of the image named by Value when the portrait is tapped; an empty or
 * null Value does nothing. The push is animated and not awaited, so the command returns before the
 * popup is shown.
 */
using Controls.ViewModel.Common;
using Controls.Views.Popups;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    public class PortraitViewModel : ControlBaseViewModel
    {
        public Command ImageClickedCommand { get; }
        public PortraitViewModel()
        {
            this.ImageClickedCommand = new Command(ImageClicked);
        }
        void ImageClicked()
        {
            if (!string.IsNullOrEmpty(this.Value))
            {
                PopupNavigation.Instance.PushAsync(new ViewImagePopup(this.Value), true);
            }
        }
    }
}
