using SYRINOR.Mobile.Helpers;

namespace SYRINOR.Mobile.Logic
{
    /// <summary>
    /// Enable Developer mode logic class
    /// </summary>
    public class DeveloperModeLogic
    {
        /// <summary>
        /// Guards against starting a second countdown loop while one is already running.
        /// </summary>
        private bool EnablingDeveloperMode { get; set; }
        private int TapCount { get; set; }
        /// <summary>
        /// Async method to check for how many times user has tapped, upon more than 5 quick taps, Developer mode will be toggled
        /// </summary>
        public async void EnableDeveloperMode()
        {
            // Every tap adds one; the running loop removes one every 500 ms, so the count only
            // climbs past 5 when taps come faster than it drains.
            TapCount += 1;
            System.Console.WriteLine($"TapCount: {TapCount}");

            if (!EnablingDeveloperMode)
            {
                EnablingDeveloperMode = true;
                // Only the first tap starts this loop; later taps only raise TapCount, which the
                // same loop keeps reading.
                while (TapCount > 0)
                {
                    if (TapCount > 5)
                    {
                        StaticValues.DeveloperMode = !StaticValues.DeveloperMode;
                        VisualHelper.Toast($"DeveloperMode: {StaticValues.DeveloperMode}");
                        // Reset to 1 so the decrement below drops it to 0 and ends the loop,
                        // requiring a fresh burst of taps for the next toggle.
                        TapCount = 1;
                    }
                    await MainPageHelper.Wait(500);
                    TapCount -= 1;
                }
                EnablingDeveloperMode = false;
            }
        }
    }
}
