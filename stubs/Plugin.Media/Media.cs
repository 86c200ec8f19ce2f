// Stand-in for the Xam.Plugin.Media package (not served here): the camera and the gallery hand back the files the host queued in Xamarin.Essentials.Platform.FilesToPick.
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static Media Current { get; } = new Media();
    }

    public class Media
    {
        /// <summary>
        /// Fixed true in this stub; the plugin checks the device for a camera.
        /// </summary>
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        // None queued is the user backing out: null.
        public async Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Next(await MediaPicker.CapturePhotoAsync());

        /// <summary>
        /// The options are ignored here; the plugin resizes and compresses the photo by them.
        /// </summary>
        public async Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Next(await FilePicker.PickAsync());

        static MediaFile Next(FileResult file) => file == null ? null : new MediaFile(file.FullPath);
    }
}

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public MediaFile(string path) => Path = path;

        public string Path { get; }
    }

    public enum PhotoSize { Small }

    public enum CameraDevice { Rear }

    public class PickMediaOptions
    {
        public int CompressionQuality { get; set; }
        public int CustomPhotoSize { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public int? MaxWidthHeight { get; set; }
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
        public string Directory { get; set; }
        public bool SaveToAlbum { get; set; }
        public CameraDevice DefaultCamera { get; set; }
    }
}
