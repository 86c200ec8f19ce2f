/*
 * Shows a scanner popup that hands its scan view and flashlight button to the view model, sizes
 * the scanner once laid out, and completes the shared Task with the scanned text or, after three
 * seconds, a preset value.
 */
using System.Threading.Tasks;
using Controls.Helpers;
using Controls.ViewModel.Popups;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;
using ZXing;

namespace Controls.Views.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BarcodeScannerPopup : PopupPage
	{
		public BarcodeScannerPopup(string setReturn = "")
		{
			InitializeComponent();
			
			Init(setReturn);

			BarcodeScannerViewModel.ScanView = ScanView;
			BarcodeScannerViewModel.ToggleFlashLightButton = ToggleFlashlightButton;
		}

		public TaskCompletionSource<string> Task
		{
			get => BarcodeScannerViewModel.Task;
			set => BarcodeScannerViewModel.Task = value;
		}

		BarcodeScannerViewModel BarcodeScannerViewModel => (BarcodeScannerViewModel) BindingContext;
	
		async void Init(string setReturn = "")
		{
			// Polls every 200 ms until layout gives a width; exactly 300 ends the loop but skips
			// the sizing below.
			while (Width < 300)
			{
				await Processor.Delay(200);
			}

			if (Width > 300)
			{
				BarcodeGrid.HeightRequest = Height;
				BarcodeScannerViewModel.Init(Width, Height);
			}

			if (!string.IsNullOrEmpty(setReturn))
			{
				await Processor.Delay(3000);
				Task.TrySetResult(setReturn);
			}
		}

		void ScanView_OnScanResult(Result result)
		{
			// TrySetResult keeps whichever result, scan or preset, arrives first.
			Task.TrySetResult(result.Text);
		}
	}
}
