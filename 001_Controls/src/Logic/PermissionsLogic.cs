/*
 * Checks and requests runtime permissions through Xamarin.Essentials and is registered with
 * DependencyService as the IPermissions implementation. Each method first checks the current
 * status and asks the user only when it is not granted and the matching flag inherited from
 * Permission is still false. The flag is set before asking, so each permission is requested at
 * most once while its flag stays set, and later calls just report the checked status. Any
 * exception yields Unknown.
 */
using System;
using System.Threading.Tasks;

using Controls.Interfaces;
using Controls.Logic;
using Controls.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Controls.Logic.PermissionsLogic))]

namespace Controls.Logic
{
    public class PermissionsLogic : Permission, IPermissions
    {
        public PermissionsLogic()
        {
            // Resolved once at construction; BatteryLogic is used for battery optimization, while
            // the popup calls below resolve IPopups again rather than using PopupLogic.
            BatteryLogic = DependencyService.Get<IBatteryInfo>();
            PopupLogic = DependencyService.Get<IPopups>();
        }

        public IBatteryInfo BatteryLogic { get; }
        public IPopups PopupLogic { get; }

        public async Task<PermissionStatus> GetStoragePermissions()
        {
            try
            {
                PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
                if (status != PermissionStatus.Granted && !StorageRead)
                {
                    // Setting the flag before the request means a request that throws is not
                    // retried either.
                    StorageRead = true;
                    status = await Permissions.RequestAsync<Permissions.StorageRead>();
                }

                // Write access is only looked at once read access is granted; otherwise the read
                // status is returned as is.
                if (status != PermissionStatus.Granted)
                {
                    return status;
                }
            }
            catch (Exception)
            {
                // A failure in the read step returns Unknown without trying write.
                return PermissionStatus.Unknown;
            }

            try
            {
                PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
                if (status != PermissionStatus.Granted && !StorageWrite)
                {
                    StorageWrite = true;
                    status = await Permissions.RequestAsync<Permissions.StorageWrite>();
                }

                return status;
            }
            catch (Exception)
            {
                return PermissionStatus.Unknown;
            }
        }

        public async Task<PermissionStatus> GetCameraPermissions()
        {
            try
            {
                PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.Camera>();
                if (status != PermissionStatus.Granted && !Camera)
                {
                    Camera = true;
                    status = await Permissions.RequestAsync<Permissions.Camera>();
                }

                return status;
            }
            catch (Exception)
            {
                return PermissionStatus.Unknown;
            }
        }        
        public async Task<PermissionStatus> GetMicrophonePermissions()
        {
            try
            {
                PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.Microphone>();
                if (status != PermissionStatus.Granted && !Microphone)
                {
                    Microphone = true;
                    status = await Permissions.RequestAsync<Permissions.Microphone>();
                }

                return status;
            }
            catch (Exception)
            {
                return PermissionStatus.Unknown;
            }
        }

        public async Task<PermissionStatus> GetLocationPermissions()
        {
            try
            {
                PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                if (status != PermissionStatus.Granted && !LocationInUse)
                {
                    LocationInUse = true;
                    status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                }

                return status;
            }
            catch (Exception)
            {
                return PermissionStatus.Unknown;
            }
        }

        public async Task<PermissionStatus> GetLocationAlwaysPermissions()
        {
            try
            {
                PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                // Always-on location is pursued only after when-in-use is granted, and only once,
                // behind an explanatory popup; when the popup is declined or was already shown,
                // the value returned is the when-in-use status, not the always status.
                if (status == PermissionStatus.Granted && !LocationPreAlways)
                {
                    LocationPreAlways = true;
                    if (await DependencyService.Get<IPopups>().GetPreLocationAlwaysPermission())
                    {
                        status = await Permissions.CheckStatusAsync<Permissions.LocationAlways>();
                        // If the always request was already made, the freshly checked always
                        // status is returned without asking again.
                        if (!LocationAlways)
                        {
                            LocationAlways = true;
                            status = await Permissions.RequestAsync<Permissions.LocationAlways>();
                        }
                    }
                }

                return status;
            }
            catch (Exception)
            {
                return PermissionStatus.Unknown;
            }
        }

        public async Task<PermissionStatus> GetBatteryOptimizationPermissions(string bundleIdentifyer)
        {           
            try
            {
                PermissionStatus status = BatteryLogic.CheckIsEnableBatteryOptimizations(bundleIdentifyer);
                // Status is read before the settings screen opens, so a change made there shows
                // only on a later call.
                if (status != PermissionStatus.Granted && !BatteryOptimization)
                {
                    BatteryOptimization = true;
                    if (await DependencyService.Get<IPopups>().GetBatteryOptimizationResultAsync())
                    {
                        BatteryLogic.StartSetting();
                    }
                }

                return status;
            }
            catch (Exception)
            {
                return PermissionStatus.Unknown;
            }
        }
    }
}
