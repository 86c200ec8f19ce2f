/*
 * Platform hooks that open settings and report battery optimization status for a bundle
 * identifier.
 */
using Xamarin.Essentials;

namespace Controls.Interfaces
{
    public interface IBatteryInfo
    {
        void StartSetting();
        PermissionStatus CheckIsEnableBatteryOptimizations(string bundleIdentifyer);
    }
}
