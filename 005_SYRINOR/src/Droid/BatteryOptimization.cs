/*
 * Reports whether this app is exempt from Android battery optimizations, as a permission status.
 * It can also open the system screen where the user changes that exemption.
 */
using Android.Content;
using Android.OS;
using Controls.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Droid
{
    public class BatteryOptimization : IBatteryInfo
    {
        public PermissionStatus CheckIsEnableBatteryOptimizations(string bundleIdentifyer)
        {
            var power = (PowerManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.PowerService);

            if (power.IsIgnoringBatteryOptimizations(bundleIdentifyer))
                return PermissionStatus.Granted;

            return PermissionStatus.Denied;
        }

        public void StartSetting()
        {
            Intent intent = new Intent();
            // This action opens the general list of exempted apps, not a prompt for this app, so
            // the user must find the app there.
            intent.SetAction(Android.Provider.Settings.ActionIgnoreBatteryOptimizationSettings);
            Forms.Context.StartActivity(intent);
        }
    }
}
