/*
 * Shows a popup with a message, an icon and deny and confirm labels, replacing each only when its
 * constructor argument is non-empty and otherwise keeping the XAML defaults. Callers await the
 * outcome through the view model's TaskCompletionSource, and MoveFrame slides the frame upward.
 */
using Controls.ViewModel.Popups;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Controls.Views.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BatteryOptimizationPopup : Rg.Plugins.Popup.Pages.PopupPage
	{
		public BatteryOptimizationPopup(string text="", string imageSource="", string denyText="", string confirmationText="")
		{
			InitializeComponent();

            // The view model comes from the BindingContext that InitializeComponent sets, so this
            // must run after it, and the cast fails if the XAML binds another type.
            this.BatteryOptimizationViewModel = (BatteryOptimizationViewModel)this.BindingContext;

            if(!string.IsNullOrEmpty(text))
            {
                this.description.Text = text;
            }
            if (!string.IsNullOrEmpty(imageSource))
            {
                this.icon.Source = imageSource;
            }

            if (!string.IsNullOrEmpty(denyText))
            {
                this.denyText.Text = denyText;
            }

            if (!string.IsNullOrEmpty(confirmationText))
            {
                this.confirmationText.Text = confirmationText;
            }
        }

        public Color ImageBackGroundColor
        {
            get { return this.icon.BackgroundColor; }
            set { this.icon.BackgroundColor = value; }
        }

        public System.Threading.Tasks.TaskCompletionSource<bool> Task => BatteryOptimizationViewModel.Task;

        BatteryOptimizationViewModel BatteryOptimizationViewModel { get; }

        public void MoveFrame()
        {
            double difference = 1200 - Height;
            // For Height 800 and frame height 300, difference is 400 and finalPosition is -800,
            // moving the frame 800 units up over 250 ms.
            double finalPosition = (PopupFrame.Height + difference + 100) * -1;
            PopupFrame.TranslateTo(PopupFrame.TranslationX, finalPosition, 250, null);
        }
    }
}
