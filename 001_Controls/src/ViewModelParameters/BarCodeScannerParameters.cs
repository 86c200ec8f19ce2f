/*
 * Abstract base for a barcode scanner popup's view model. It offers bindable layout sizes, a torch
 * toggle command, a cancel command, and a completion source through which the scanned text is
 * returned. Subclasses supply the flash-light toggle, cancel and icon logic. The FlashLightIsOn
 * setter combines the icon update with driving the ZXing scanner view's torch to the requested
 * state.
 */
using Controls.ViewModel.Common;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace Controls.ViewModelParameters
{
    public abstract class BarCodeScannerParameters : BaseViewModel
    {
        private GridLength cameraPadding { get; set; }
        private GridLength scannerHeight { get; set; }
        private GridLength scannerWidth { get; set; }
        private GridLength scanViewPadding { get; set; }
        private double popupHeight { get; set; }
        private bool flashLightIsOn { get; set; }
        private string toggleTorchImageSource { get; set; }
        private ZXingScannerView scanView { get; set; }
        public Command ToggleFlashLightCommand { get; }
        public Command CancelCommand { get; }

        public abstract void ToggleFlashLight();

        public abstract void Cancel();

        public abstract void ChangeIcon(bool value);

        public BarCodeScannerParameters()
        {
            ToggleFlashLightCommand = new Command(ToggleFlashLight);
            CancelCommand = new Command(Cancel);
            // This runs the setter inside the base constructor, so a subclass's ChangeIcon
            // override executes before the subclass constructor body. ScanView is still null at
            // this point, so the torch is not touched.
            FlashLightIsOn = false;
            Task = new TaskCompletionSource<string>();
        }

        public GridLength CameraPadding
        {
            get { return cameraPadding; }
            set
            {
                cameraPadding = value;
                Changed();
            }
        }

        public GridLength ScannerHeight
        {
            get { return scannerHeight; }
            set
            {
                scannerHeight = value;
                Changed();
            }
        }

        public GridLength ScannerWidth
        {
            get { return scannerWidth; }
            set
            {
                scannerWidth = value;
                Changed();
            }
        }

        public GridLength ScanViewPadding
        {
            get { return scanViewPadding; }
            set
            {
                scanViewPadding = value;
                Changed();
            }
        }

        public double PopupHeight
        {
            get { return popupHeight; }
            set
            {
                popupHeight = value;
                Changed();
            }
        }

        public string ToggleTorchImageSource
        {
            get { return toggleTorchImageSource; }
            set
            {
                toggleTorchImageSource = value;
                Changed();
            }
        }

        public bool FlashLightIsOn
        {
            get { return flashLightIsOn; }
            set
            {
                flashLightIsOn = value;
                ChangeIcon(value);
                // Drives the torch to match value: ToggleTorch is called once, and again if
                // IsTorchOn still differs. For example, asking for on while the torch is already
                // on toggles it off and back on. This setter raises no change notification.
                if (ScanView != null)
                {
                    ScanView.ToggleTorch();
                    if (ScanView.IsTorchOn != value)
                    {
                        ScanView.ToggleTorch();
                    }
                }
            }
        }

        public ZXingScannerView ScanView
        {
            get { return scanView; }
            set
            {
                scanView = value;

                // On Android the torch is toggled once whenever a view is assigned, independent of
                // FlashLightIsOn.
                if (Device.RuntimePlatform == "Android")
                {
                    scanView.ToggleTorch();
                }
            }
        }

        public TaskCompletionSource<string> Task { get; set; }
        public View ToggleFlashLightButton { get; set; }
    }
}
