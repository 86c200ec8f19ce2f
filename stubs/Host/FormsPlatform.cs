// Stand-in for what the Xamarin.Forms Android platform (Forms.Init in MainActivity) gives Forms:
// Device.PlatformServices (UI thread, timers, named sizes, assemblies, streams), Device.Info for a
// phone-sized portrait screen, the animation ticker and the system resources that Application asks for.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SYRINOR.Host
{
    public sealed class FormsPlatform : IPlatformServices, ISystemResourcesProvider
    {
        /// <summary>The screen in device-independent units (a 1080x1920 phone at 2.625 px per unit).</summary>
        public static readonly Size ScreenSize = new Size(411, 731);

        static readonly HttpClient http = new HttpClient();
        readonly UiThread ui;

        /// <summary>Receives what needs the phone (opening a URI, quitting).</summary>
        public Action<string, string> Report;

        public string DataDirectory;

        FormsPlatform(UiThread ui) => this.ui = ui;

        static FormsPlatform current;

        /// <summary>Does Forms.Init's part (again at each start, should something else have replaced it).</summary>
        public static FormsPlatform Init(UiThread ui)
        {
            current ??= new FormsPlatform(ui);
            Device.PlatformServices = current;
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(current);
            return current;
        }

        public bool IsInvokeRequired => !ui.IsCurrent;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => ui.Post(action);

        public Ticker CreateTicker() => new HostTicker(ui);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        /// <summary>Android's text sizes in units.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Caption => 12,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            _ => 14,
        };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync() : null;
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(Path.Combine(DataDirectory ?? ".", "isolated"));

        public void OpenUriAction(Uri uri) => Report?.Invoke("OpenUri", uri.ToString());

        public void StartTimer(TimeSpan interval, Func<bool> callback) => ui.StartTimer(interval, callback);

        public void QuitApplication() => Report?.Invoke("Quit", "");

        /// <summary>No native views here: a view's own size is one text line wide enough for its text.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? "";
            var width = Math.Min(double.IsInfinity(widthConstraint) ? ScreenSize.Width : widthConstraint, Math.Max(40, text.Length * 8));
            return new SizeRequest(new Size(width, 40));
        }

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        sealed class PhoneInfo : DeviceInfo
        {
            public PhoneInfo() => CurrentOrientation = DeviceOrientation.Portrait;
            public override Size PixelScreenSize => new Size(ScreenSize.Width * ScalingFactor, ScreenSize.Height * ScalingFactor);
            public override Size ScaledScreenSize => ScreenSize;
            public override double ScalingFactor => 2.625;
        }

        /// <summary>Animation frames on the UI thread, about 60 a second while an animation runs.</summary>
        sealed class HostTicker : Ticker
        {
            readonly UiThread ui;
            Timer timer;

            public HostTicker(UiThread ui) => this.ui = ui;

            protected override void EnableTimer() =>
                timer = new Timer(_ => ui.Post(() => SendSignals(), background: true), null, 16, 16);

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }

        /// <summary>The app's private storage that Forms asks for, as a folder under the data folder.</summary>
        sealed class FolderStore : IIsolatedStorageFile
        {
            readonly string root;

            public FolderStore(string root) => this.root = root;

            string Full(string path) => Path.Combine(root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
                return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
            }
        }
    }
}
