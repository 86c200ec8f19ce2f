/*
 * Shows a full-screen popup that slides messages in from above and closes itself after a countdown
 * or a tap. The constructor adds the first message and starts a one-second loop over a shared
 * counter. AddToast resets that counter, so a later message extends the display time. Closing sets
 * Task to true before removing the popup.
 */
using System;
using System.Threading.Tasks;

using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Views.Custom;

using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using XForms = Xamarin.Forms.Application;

namespace SYRINOR.Mobile.Views.PopUps
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Toast : PopupPage
    {
        public Toast(string message, string icon, int length = 4)
        {
            InitializeComponent();
            Task = new TaskCompletionSource<bool>();
            this.MainLayout.WidthRequest = StaticValues.ScreenWidth;
            this.MainLayout.HeightRequest = StaticValues.ScreenHeight;
            Timer = length;
            AddToast(message,icon, length);
            Init();
        }
        private int Timer { get; set; }
        public TaskCompletionSource<bool> Task { get; set; }
        public async void AddToast(string message,string icon, int legnth = 4)
        {
            Timer = legnth;
            var toast = new ToastMessage(message,icon);
            this.MainLayout.Children.Add(toast);
            // Starts 50 units above its slot, then slides down over 500 ms.
            toast.TranslationY = -50;
            await toast.TranslateTo(0,0,500);
        }
        async void Init() {
            // With length 4 the loop waits about four seconds before closing.
            while (Timer > 0) {
                var _ = (Timer--);
                await MainPageHelper.Wait(1000);
            }
            if (Timer <= 0) {
                Close();
            }
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            this.Close();
        }
        void Close() {
         
            try
            {
                // TrySetResult lets both a tap and the countdown call Close without throwing on
                // the second completion.
                Task.TrySetResult(true);
                App.PopPopup(typeof(Toast));

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
        }
	}
}
