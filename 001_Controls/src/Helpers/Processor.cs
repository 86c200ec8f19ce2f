/*
 * Waits without blocking by starting a one-shot Xamarin.Forms device timer whose callback
 * completes the task with true and returns false so it does not repeat.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Controls.Helpers
{
    public static class Processor
    {
        public static async Task<bool> Delay(double milliseconds)
        {
            var tcs = new TaskCompletionSource<bool>();
            Device.StartTimer(TimeSpan.FromMilliseconds(milliseconds), () =>
            {
                tcs.SetResult(true);
                return false;
            });

            return await tcs.Task;
        }
    }
}
