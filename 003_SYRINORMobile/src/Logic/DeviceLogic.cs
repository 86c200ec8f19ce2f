/*
 * Gets a photo path from the camera or the photo library through Plugin.Media, after asking an
 * IPermissions service from DependencyService for the matching permission. Both methods start from
 * a MediaFile carrying the caller's current path. A new MediaFile is returned only when a photo is
 * actually taken or picked. If permission is not granted, the original is returned with no
 * message. For a missing capability, a cancel or an exception, a toast is shown and the original
 * is returned.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using Controls.Interfaces;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Threading.Tasks;
using Xamarin.Forms;
using MediaFile = SYRINOR.Mobile.Models.MediaFile;

namespace SYRINOR.Mobile.Logic
{
    public class DeviceLogic
    {
        public DeviceLogic()
        {
            // Resolved once per instance; both methods await calls on it before touching the media
            // plugin.
            Permissions = DependencyService.Get<IPermissions>();
        }

        private IPermissions Permissions { get; }

        /// <summary>
        /// Returns a MediaFile for a new camera photo, or one holding currentPath when nothing was
        /// captured.
        /// </summary>
        public async Task<MediaFile> GetImageFromCamera(string currentPath)
        {
            var file = new MediaFile();
            file.Path = currentPath;
            var permissions = await Permissions.GetCameraPermissions();

            if (permissions == Xamarin.Essentials.PermissionStatus.Granted)
            {
                try
                {
                    // The plugin is initialised before its availability flags are read, so the
                    // checks below see real device capabilities.
                    await CrossMedia.Current.Initialize();

                    if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                    {
                        VisualHelper.Toast(ValueHelper.Translate("toast", "cameraDenied", AppResources.toast_CameraDenied), "nocamera.png");
                        return file;
                    }

                    // Takes a small, 40%-quality photo with the rear camera by default, and also
                    // saves it to the device album under "Photographs".
                    var newfile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        Directory = "Photographs",
                        SaveToAlbum = true,
                        CompressionQuality = 40,
                        CustomPhotoSize = 35,
                        PhotoSize = PhotoSize.Small,
                        MaxWidthHeight = 1920,
                        DefaultCamera = CameraDevice.Rear
                    });

                    // A null result means the camera closed without a photo, so the caller keeps
                    // its current path.
                    if (newfile == null)
                    {
                        VisualHelper.Toast(ValueHelper.Translate(null, "noFileSelected", AppResources.toast_NoFile), "nofile.png");
                        return file;
                    }
                    else
                    {
                        file = new MediaFile(newfile.Path);
                    }
                }
                catch
                {
                    // Any plugin error is reported with the same "no file" toast, and the current
                    // path is kept.
                    VisualHelper.Toast(ValueHelper.Translate(null, "noFileSelected", AppResources.toast_NoFile), "nofile.png");
                }
            }

            return file;
        }

        /// <summary>
        /// Same flow as GetImageFromCamera, but checks storage permission and lets the user pick an
        /// existing photo.
        /// </summary>
        public async Task<MediaFile> GetImageFromStorage(string currentPath)
        {
            var file = new MediaFile();
            file.Path = currentPath;
            var permissions = await Permissions.GetStoragePermissions();

            if (permissions == Xamarin.Essentials.PermissionStatus.Granted)
            {
                try
                {
                    await CrossMedia.Current.Initialize();

                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        // The fallback text is used when no translation is found for "fileDenied".
                        VisualHelper.Toast(ValueHelper.Translate("toast", "fileDenied", "No file access.\r\nChange your file permissions in your app settings"), "nofile.png");
                        return file;
                    }

                    // Unlike the camera path, picked photos are not saved anywhere else, and their
                    // size limit is 2000.
                    var newfile = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                    {
                        CompressionQuality = 40,
                        CustomPhotoSize = 35,
                        PhotoSize = PhotoSize.Small,
                        MaxWidthHeight = 2000
                    });

                    // Null means the picker was dismissed without a choice.
                    if (newfile == null)
                    {
                        VisualHelper.Toast(ValueHelper.Translate(null, "noFileSelected", AppResources.toast_NoFile), "nofile.png");
                        return file;
                    }
                    else
                    {
                        file = new MediaFile(newfile.Path);
                    }
                }
                catch
                {
                    VisualHelper.Toast(ValueHelper.Translate(null, "noFileSelected", AppResources.toast_NoFile), "nofile.png");
                }
            }

            return file;
        }
    }
}
