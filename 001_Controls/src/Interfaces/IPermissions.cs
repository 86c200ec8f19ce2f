/*
 * Permission contract: settable flags for each capability plus async methods that return a
 * PermissionStatus for storage, camera, microphone, location, always-on location and battery
 * optimization.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Controls.Interfaces
{
    public interface IPermissions
    {
        bool StorageRead { get; set; }
        bool StorageWrite { get; set; }
        bool Camera { get; set; }
        bool Microphone { get; set; }
        bool LocationInUse { get; set; }
        bool LocationPreAlways { get; set; }
        bool LocationAlways { get; set; }
        bool BatteryOptimization { get; set; }
        Task<PermissionStatus> GetStoragePermissions();
        Task<PermissionStatus> GetCameraPermissions();
        Task<PermissionStatus> GetMicrophonePermissions();
        Task<PermissionStatus> GetLocationPermissions();
        Task<PermissionStatus> GetLocationAlwaysPermissions();
        /// <summary>
        /// Battery optimization status is resolved per app, so it takes the bundle identifier.
        /// </summary>
        Task<PermissionStatus> GetBatteryOptimizationPermissions(string bundleIdentifyer);
    }
}
