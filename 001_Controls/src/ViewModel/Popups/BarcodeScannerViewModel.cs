/*
 * Supplies the scanner popup's layout sizes and its flashlight and cancel behaviour on top of
 * BarCodeScannerParameters. Init sizes the scanner from the available width and height. Cancel
 * turns the torch off and completes the shared Task with null. ChangeIcon swaps the torch image
 * between a fade out and a fade in.
 */
using System;
using System.Threading.Tasks;
using Controls.ViewModelParameters;
using Xamarin.Forms;

namespace Controls.ViewModel.Popups
{
    public class BarcodeScannerViewModel : BarCodeScannerParameters
    {
        public BarcodeScannerViewModel()
        {
        }

        public void Init(double width, double height)
        {
            this.ScannerWidth = new GridLength(width);
            // The scanner is 1.3 times as high as it is wide, and the remaining height is split
            // evenly as padding; width 300 and height 600 give a height of 390 and padding of 105.
            this.ScannerHeight = new GridLength(width * 1.3);
            this.CameraPadding = new GridLength((height - (width * 1.3)) * 0.5);
        }
        public override void ToggleFlashLight()
        {
            FlashLightIsOn = !FlashLightIsOn;

        }
		public override async void Cancel()
		{
			if (this.ScanView.IsTorchOn)
			{
				this.ScanView.ToggleTorch();
            }
            // Completing with null reports that no code was scanned.
            Task.TrySetResult(null);
		}
		public override async void ChangeIcon(bool value)
        {
            // When no button is attached, the image is swapped without any fade.
            if (this.ToggleFlashLightButton != null)
            {
				await this.ToggleFlashLightButton.FadeTo(0.0, 250, Easing.SinOut);
            }
            
            
            if (value)
            {
                this.ToggleTorchImageSource = "icon_FlashLightOn.png";
            }
            else
            {
                this.ToggleTorchImageSource = "icon_FlashLightOff.png";
            }
            if (this.ToggleFlashLightButton != null)
            {
				await this.ToggleFlashLightButton.FadeTo(1, 250, Easing.SinOut);
			}
            
        }
       
       
    }
}
