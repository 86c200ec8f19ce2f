/*
 * Shows a push notification payload as a banner that slides down into place, handing the payload
 * and its number frame to the view model in BindingContext. Existence and duplicate checks go to
 * that same view model. Constructor failures are logged with the payload instead of being thrown.
 */
using System;
using System.Threading.Tasks;
using SYRINOR.Core.DTO.PushNotification;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.ViewModels.CusomViewsViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushDisplay : ContentView
    {
        public PushDisplay(PushNotificationPayload payload)
        {
            InitializeComponent();
            try
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    NumberFrame.CornerRadius = 12;
                }

                // BindingContext must already be a PushDisplayViewModel once InitializeComponent
                // returns; otherwise the cast throws and the catch logs it.
                var VM = (PushDisplayViewModel) BindingContext;
                VM.Payload = payload;
                VM.NotificationFrame = NumberFrame;
                // Starts the grid 100 units above its resting spot, so Init's move to 0 reads as a
                // slide-in.
                Grid.TranslationY = -100;

                // Not awaited, so the 400 ms animation keeps running after the constructor
                // returns.
                Init();
            }
            catch (Exception ex)
            {
                App.Log(new LogModel("PushDisplay", "Constructor", ex.Message, payload, false));
            }
        }

        private PushDisplayViewModel PushDisplayViewModel => (PushDisplayViewModel) BindingContext;

        private async Task Init()
        {
            await Grid.TranslateTo(Grid.X, 0, 400, Easing.SinInOut);
        }

        public bool Exists(PushNotificationPayload payload)
        {
            return PushDisplayViewModel.Exists(payload);
        }

        public bool IsDuplication(PushNotificationPayload payload)
        {
            return PushDisplayViewModel.IsDuplication(payload);
        }
    }
}
