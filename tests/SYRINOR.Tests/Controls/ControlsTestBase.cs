// Test-side stand-in for what Forms.Init and Xamarin.Essentials' Platform.Init give the controls:
// Device.PlatformServices (main thread inline, the loaded assemblies for DependencyService) and a fresh
// preferences folder for each test.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SYRINOR.Tests.Controls
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder and its own
    /// Platform.Init.
    /// </summary>
    public abstract class ControlsTestBase : IDisposable
    {
        /// <summary>
        /// One TestPlatform holds no state, so every test can share it.
        /// </summary>
        static readonly TestPlatform platform = new TestPlatform();
        /// <summary>
        /// A fresh GUID gives each test its own temp folder, so no preferences file carries over
        /// between tests.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "controls-tests-" + Guid.NewGuid().ToString("N"));

        protected ControlsTestBase()
        {
            Device.PlatformServices = platform;
            // Fixes number and date formatting, such as "1,234.57", to the same result on every
            // machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // Runs main-thread work inline and treats every thread as the main one. Init also
            // bumps Platform.Generation, so the stores re-read their files from the new folder.
            Xamarin.Essentials.Platform.Init(folder, action => action(), () => true);
        }

        /// <summary>
        /// Deletes the folder and every file the test left in it.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        sealed class TestPlatform : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => action();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            /// <summary>
            /// Re-arms after each interval while the callback returns true. The callback runs on a
            /// thread-pool thread, not inline.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) =>
                Task.Delay(interval).ContinueWith(_ => { if (callback()) StartTimer(interval, callback); });
            /// <summary>
            /// The services below either throw NotSupportedException or give fixed answers, so a
            /// control that needs one of the throwing services fails its test at once.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            /// <summary>
            /// Every named font size is 14.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) => throw new NotSupportedException();
            public void QuitApplication() => throw new NotSupportedException();
            /// <summary>
            /// Every view measures as an empty SizeRequest.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        }
    }
}
