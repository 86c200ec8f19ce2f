// Stand-in for Xamarin.Essentials' device APIs: this machine's network, thread, version and vendor; what needs hardware answers from what the host hands to Platform; the geocoder from a list of places.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, Internet }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => Platform.NetworkAccessOverride ?? MachineNetworkAccess();

        // Internet when an interface that is up has a gateway, Local when one is up without it.
        static NetworkAccess MachineNetworkAccess()
        {
            try
            {
                var up = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(i => i.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && i.OperationalStatus != OperationalStatus.Down && i.OperationalStatus != OperationalStatus.NotPresent)
                    .ToList();
                if (up.Any(i => i.GetIPProperties().GatewayAddresses.Count > 0))
                    return NetworkAccess.Internet;
                return up.Count > 0 ? NetworkAccess.Local : NetworkAccess.None;
            }
            catch (NetworkInformationException)
            {
                return NetworkAccess.Unknown;
            }
        }
    }

    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (Platform.IsMainThread)
                action();
            else
                Platform.BeginInvokeOnMainThread(action);
        }
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName().Version.ToString();
    }

    public static class DeviceInfo
    {
        const string VendorFile = "/sys/class/dmi/id/sys_vendor";

        public static string Manufacturer => File.Exists(VendorFile) ? File.ReadAllText(VendorFile).Trim() : "Unknown";
    }

    public enum PermissionStatus { Unknown, Denied, Granted }

    // This machine has no permission model: every permission is held.
    public static class Permissions
    {
        public abstract class BasePermission { }
        public class Camera : BasePermission { }
        public class Microphone : BasePermission { }
        public class StorageRead : BasePermission { }
        public class StorageWrite : BasePermission { }
        public class LocationWhenInUse : BasePermission { }
        public class LocationAlways : BasePermission { }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new()
            => Task.FromResult(PermissionStatus.Granted);

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new()
            => Task.FromResult(PermissionStatus.Granted);
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
    }

    public class Placemark
    {
        public string SubThoroughfare { get; set; }
        public string Thoroughfare { get; set; }
        public string SubLocality { get; set; }
        public string Locality { get; set; }
        public string AdminArea { get; set; }
        public string CountryName { get; set; }
        public string PostalCode { get; set; }
    }

    public enum GeolocationAccuracy { Medium, High }

    public class GeolocationRequest
    {
        /// <summary>
        /// The accuracy is dropped in this stub; the Xamarin.Essentials request keeps it as
        /// DesiredAccuracy.
        /// </summary>
        public GeolocationRequest(GeolocationAccuracy accuracy) { }
    }

    public static class Geolocation
    {
        // The position the host hands in; null when it has none, as a device without a fix.
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
            => Task.FromResult(Platform.Position);
    }

    // The device's geocoder asks a server that is not here: it answers from the places in places.json
    // (embedded). An address finds the places whose name or locality holds it; a position, the nearest place.
    public static class Geocoding
    {
        class Place
        {
            public string Name { get; set; }
            public string Locality { get; set; }
            public string AdminArea { get; set; }
            public string CountryName { get; set; }
            public string PostalCode { get; set; }
            public double Latitude { get; set; }
            public double Longitude { get; set; }
        }

        static readonly Lazy<List<Place>> places = new Lazy<List<Place>>(() =>
        {
            using var reader = new StreamReader(typeof(Geocoding).Assembly.GetManifestResourceStream("Xamarin.Essentials.places.json"));
            return JsonConvert.DeserializeObject<List<Place>>(reader.ReadToEnd());
        });

        static bool Holds(string text, string part) => text != null && text.IndexOf(part.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;

        // Squared distance on a flat map around the point: enough to tell which place is nearest.
        static double Distance(Place place, double latitude, double longitude)
        {
            var east = (place.Longitude - longitude) * Math.Cos(latitude * Math.PI / 180);
            var north = place.Latitude - latitude;
            return east * east + north * north;
        }

        public static Task<IEnumerable<Location>> GetLocationsAsync(string address)
            => Task.FromResult<IEnumerable<Location>>(places.Value
                .Where(p => Holds(p.Name, address) || Holds(p.Locality, address))
                .Select(p => new Location(p.Latitude, p.Longitude))
                .ToList());

        public static Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude)
        {
            var nearest = places.Value.OrderBy(p => Distance(p, latitude, longitude)).First();
            return Task.FromResult<IEnumerable<Placemark>>(new[]
            {
                new Placemark
                {
                    Thoroughfare = nearest.Name,
                    Locality = nearest.Locality,
                    AdminArea = nearest.AdminArea,
                    CountryName = nearest.CountryName,
                    PostalCode = nearest.PostalCode,
                },
            });
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
        public string FileName => Path.GetFileName(FullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));

        internal static FileResult Next()
        {
            var path = Platform.DequeueFile();
            return path == null ? null : new FileResult(path);
        }
    }

    // The camera and the pickers hand back the files the host queued in Platform.FilesToPick; none queued is a cancel.
    public static class MediaPicker
    {
        public static Task<FileResult> CapturePhotoAsync() => Task.FromResult(FileResult.Next());
        public static Task<FileResult> CaptureVideoAsync() => Task.FromResult(FileResult.Next());
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync() => Task.FromResult(FileResult.Next());

        public static Task<IEnumerable<FileResult>> PickMultipleAsync()
        {
            var files = new List<FileResult>();
            for (var file = FileResult.Next(); file != null; file = FileResult.Next())
                files.Add(file);
            return Task.FromResult(files.Count == 0 ? null : (IEnumerable<FileResult>)files);
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    // The share sheet, the launcher and the browser are not here: each request is reported to the host.
    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            Platform.Report("Share", request.File?.FullPath, request.Title);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Platform.Report("Launcher", uri.ToString());
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode { SystemPreferred }

    public static class Browser
    {
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Platform.Report("Browser", uri.ToString());
            return Task.CompletedTask;
        }
    }
}
