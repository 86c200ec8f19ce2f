/*
 * Backs a privacy policy screen. The accept command completes the TaskCompletionSource that the
 * caller set on this object, and the link command opens the policy page in the system-preferred
 * browser.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services;
using Xamarin.Essentials;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels {
    public class PrivacyPolicyViewModel : BaseViewModel {
        public PrivacyPolicyViewModel() {
            AcceptAndContinueCommand = new Command(AcceptAndContinue);
            LinkCommand = new Command(Link);
        }

        /// <summary>
        /// Must be assigned before the accept command runs. Since TrySetResult completes the task
        /// only once, taps after the first have no further effect.
        /// </summary>
        public TaskCompletionSource<bool> TaskcompletionSource { get; set; }

        //Commands
        public Command AcceptAndContinueCommand { get; }
        public Command LinkCommand { get; }

        private void AcceptAndContinue() {
            TaskcompletionSource.TrySetResult(true);
        }

        private void Link(object obj) {
            Xamarin.Essentials.Browser.OpenAsync(new Uri("https://appservices.example/privacypolicy"), BrowserLaunchMode.SystemPreferred);
        }
    }
}
