/*
 * Shows the privacy policy popup, waits until the popup completes the shared TaskCompletionSource
 * with a result, then removes the popup and returns that result.
 */
using SYRINOR.Mobile.Views.PopUps;
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Logic
{
    public class PolicyLogic
    {
        public TaskCompletionSource<bool> TaskCompletionSource { get; set; }

        public async Task<bool> PushPolicyAsync()
        {
            TaskCompletionSource = new TaskCompletionSource<bool>();
            await App.PushPopup(new PrivacyPolicy(TaskCompletionSource));
            bool result = await TaskCompletionSource.Task;
            await App.PopPopup(typeof(PrivacyPolicy));
            return result;
        }
    }
}
