/*
 * Shows a signature pad popup whose result is exposed as a TaskCompletionSource of LocalMediaFile.
 * The same source, the pad view, the color and the labels are passed to the view model from the
 * binding context, and the grid is sized only after layout has happened.
 */
using System.Threading.Tasks;
using Controls.Helpers;
using Controls.Models;
using Controls.ViewModel.Popups;
using Rg.Plugins.Popup.Pages;
using SignaturePad.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SignPadPopup : PopupPage
	{
		public TaskCompletionSource<LocalMediaFile> Task { get; set; }
		private SignPadViewModel SignPadViewModel { get; set; }

		public SignPadPopup(Color mainColor, string uniqueId, string clearText = "Clear", string okText = "Ok", string signText = "Sign above the line")
		{
			InitializeComponent();

			// Create a new Task
			Task = new TaskCompletionSource<LocalMediaFile>();

			// Set up the ViewModel from the binding context
			SignPadViewModel = (SignPadViewModel)BindingContext;
			SignPadViewModel.SignaturePadView = SignaturePadView;
			SignPadViewModel.Color = mainColor;
			// The view model gets the same TaskCompletionSource that callers await.
			SignPadViewModel.Task = Task;
			SignPadViewModel.ClearText = clearText;
			SignPadViewModel.OkText = okText;
			SignaturePadView.CaptionText = signText;
			SignPadViewModel.Init(uniqueId);

			// Init the view
			Init();
		}

		/// <summary>
		/// The constructor starts this without awaiting it, so it runs on after construction
		/// returns.
		/// </summary>
		private async void Init()
		{
			// To be sure we have the right size
			while (Width < 300)
				await Processor.Delay(200);

			// The wait loop ends once Width reaches 300, but a width of exactly 300 skips the
			// resize.
			if (Width > 300)
			{
				Grid.HeightRequest = Height;
				// The third row gets about 56% of the page height; a height of 600 gives about
				// 336.5.
				Grid.RowDefinitions[2].Height = Height * 0.5608974358974362;
			}
		}
	}
}
