// Stand-ins for the services that 005's Droid project implements with Android APIs (BatteryOptimization,
// CompressionService) and for the ones that the app asks DependencyService for and no project implements
// (IImageCompressionService, IDeviceInfo), done with this machine: SkiaSharp re-encodes images, the
// device details come from this machine.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Controls.Interfaces;
using SkiaSharp;
using SYRINOR.Host;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Interfaces;
using Xamarin.Essentials;

namespace Droid
{
    public class BatteryOptimization : IBatteryInfo
    {
        /// <summary>This machine stops no app to save battery: every app counts as exempt.</summary>
        public PermissionStatus CheckIsEnableBatteryOptimizations(string bundleIdentifyer) => PermissionStatus.Granted;

        /// <summary>The system's battery optimisation settings: reported, there is no such screen here.</summary>
        public void StartSetting() => HostApp.Current?.Report("Settings", "battery optimisation settings");
    }

    public class CompressionService : ICompression, IImageCompressionService
    {
        public Controls.Models.CompressionModel CompressedImage(byte[] imageData, string destinationPath, int compressionPercentage, string ext)
        {
            // Starts with the input bytes so a failed compression still returns the original data
            // with IsSuccess left false.
            var compressedModel = new Controls.Models.CompressionModel { Bytes = imageData };
            try
            {
                var compressedImage = GetResizedImage(imageData, compressionPercentage, ext);
                File.WriteAllBytes(destinationPath, compressedImage);
                compressedModel.Bytes = compressedImage;
                compressedModel.IsSuccess = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
                compressedModel.FailureMessage = e.Message;
            }
            return compressedModel;
        }

        /// <summary>The app's own interface names no format: the destination's extension gives it.</summary>
        public SYRINOR.Mobile.Models.CompressionModel CompressedImage(byte[] imageData, string destinationPath, int compressionPercentage)
        {
            var result = CompressedImage(imageData, destinationPath, compressionPercentage, Path.GetExtension(destinationPath).TrimStart('.'));
            return new SYRINOR.Mobile.Models.CompressionModel { Bytes = result.Bytes, IsSuccess = result.IsSuccess, FailureMessage = result.FailureMessage };
        }

        /// <summary>
        /// Re-encodes at the original dimensions; only the encoder quality changes. Only the exact
        /// lowercase "png" selects PNG; any other value is written as JPEG.
        /// </summary>
        static byte[] GetResizedImage(byte[] imageData, int compressionPercentage, string ext)
        {
            using var originalImage = SKBitmap.Decode(imageData) ?? throw new InvalidOperationException("the data is not an image");
            using var image = SKImage.FromBitmap(originalImage);
            using var data = image.Encode(ext == "png" ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, compressionPercentage);
            return data.ToArray();
        }
    }

    public class DeviceInfoService : IDeviceInfo
    {
        /// <summary>This machine's details; the position is the one the host hands the device.</summary>
        public Task<SYRINOR.Mobile.Models.DeviceInfo> GetDeviceInfo()
        {
            var location = Platform.Position;
            return Task.FromResult(new SYRINOR.Mobile.Models.DeviceInfo
            {
                DeviceId = Read("/etc/machine-id") ?? Environment.MachineName,
                DeviceTypeId = (int)SYRINOR.Core.Enums.DeviceType.Android,
                DeviceType = SYRINOR.Core.Enums.DeviceType.Android.ToString(),
                DeviceName = Environment.MachineName,
                FriendlyName = string.Join(" ", DeviceInfo.Manufacturer, Read("/sys/class/dmi/id/product_name")).Trim(),
                OperatingSystem = RuntimeInformation.OSDescription,
                DeviceToken = StaticValues.DevicePushToken,
                Latatude = (decimal)(location?.Latitude ?? 0),
                Longitude = (decimal)(location?.Longitude ?? 0),
            });
        }

        static string Read(string path) => File.Exists(path) ? File.ReadAllText(path).Trim() : null;
    }
}
