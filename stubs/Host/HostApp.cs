// Stand-in for the phone that runs the app: starts an app on the UI thread with its data folder, and
// drives it through the screen as a person does (show, tap, type, back), waiting after each step until
// the app has settled. The console (Program) and the tests make the same calls.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Essentials = Xamarin.Essentials;

namespace SYRINOR.Host
{
    public sealed partial class HostApp
    {
        static readonly object gate = new object();
        static readonly TimeSpan quiet = TimeSpan.FromMilliseconds(600);

        public static HostApp Current { get; private set; }

        readonly UiThread ui = UiThread.Instance;
        public readonly Screen Screen = new Screen();
        public string DataDirectory { get; }

        /// <summary>What the app asked of the device that is not here (share, launcher, browser, settings), as lines.</summary>
        public readonly List<string> Requests = new List<string>();

        /// <summary>Exceptions that escaped the app's UI work (on a phone they end the app).</summary>
        public readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Where requests and errors are told as they come (the console prints them).</summary>
        public static Action<string> Print = _ => { };

        HostApp(string dataDirectory) => DataDirectory = dataDirectory;

        static HostApp()
        {
            Essentials.Platform.Requested += (sender, request) =>
                Current?.Report(request.Kind, request.Target + (string.IsNullOrEmpty(request.Title) ? "" : " \"" + request.Title + "\""));
            HttpWatch.Start();
        }

        /// <summary>Starts an application on the UI thread the way an Android activity starts: create, then start.</summary>
        static HostApp Launch(string dataDirectory, Func<HostApp, Application> create)
        {
            lock (gate)
            {
                Current?.Stop();
                var platform = FormsPlatform.Init(UiThread.Instance);
                var host = new HostApp(System.IO.Path.GetFullPath(dataDirectory));
                Current = host;
                var ui = host.ui;
                ui.NewGeneration();
                platform.DataDirectory = host.DataDirectory;
                platform.Report = host.Report;
                ui.Error = host.OnError;
                ui.Idle = host.Screen.Sync;
                host.Screen.Popups = () => PopupNavigation.Instance.PopupStack;
                host.Screen.WebViewFound = JavaScript.Attach;
                host.Screen.Error = host.OnError;
                ui.Invoke(() =>
                {
                    // A new process: nothing of the previous app still listens.
                    ClearMessagingCenter();
                    host.SubscribeDialogs();
                    lock (Essentials.Platform.Requests)
                        Essentials.Platform.Requests.Clear();
                    Essentials.Platform.FilesToPick.Clear();
                    Essentials.Platform.Position = null;
                    Essentials.Platform.NetworkAccessOverride = null;
                    Essentials.Platform.Init(host.DataDirectory, action => ui.Post(action), () => ui.IsCurrent);
                    // On the phone LocalApplicationData is the app's own files folder: here the data folder.
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", host.DataDirectory);
                    var app = create(host);
                    app.DescendantAdded += (sender, e) =>
                    {
                        if (e.Element is WebView)
                            host.Screen.Sync();
                    };
                    host.Screen.Sync();
                    app.SendStart();
                });
                host.Wait();
                return host;
            }
        }

        /// <summary>Ends the app as when its process ends: its popups go, its timers and pending work stop.</summary>
        public void Stop()
        {
            ui.Invoke(() =>
            {
                foreach (var popup in PopupNavigation.Instance.PopupStack.Reverse())
                    _ = PopupNavigation.Instance.RemovePageAsync(popup, false);
                Screen.Reset();
            });
            ui.NewGeneration();
        }

        static void ClearMessagingCenter()
        {
            var field = typeof(MessagingCenter).GetField("_subscriptions", BindingFlags.Instance | BindingFlags.NonPublic);
            (field?.GetValue(MessagingCenter.Instance) as IDictionary)?.Clear();
            // Nor do the push plug-in's handlers.
            var push = Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current;
            foreach (var handlers in push.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                handlers.SetValue(push, null);
        }

        /// <summary>Forms sends DisplayAlert and DisplayActionSheet to the platform through MessagingCenter.</summary>
        void SubscribeDialogs()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Screen.Dialogs.Add(new Dialog
            {
                Kind = "Alert",
                Title = alert.Title,
                Message = alert.Message,
                Buttons = new[] { alert.Accept, alert.Cancel }.Where(b => b != null).ToList(),
                Answer = button => alert.SetResult(button == alert.Accept),
                Dismiss = () => alert.SetResult(false),
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => Screen.Dialogs.Add(new Dialog
            {
                Kind = "ActionSheet",
                Title = sheet.Title,
                Buttons = (sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null).ToList(),
                Answer = sheet.SetResult,
                Dismiss = () => sheet.SetResult(null),
            }));
        }

        internal void Report(string kind, string target)
        {
            var line = kind + ": " + target;
            lock (Requests)
                Requests.Add(line);
            Print("[device] " + line);
        }

        void OnError(Exception e)
        {
            lock (Errors)
                Errors.Add(e);
            Print("[app error] " + e);
        }

        // ---------------------------------------------------------------- what a person does

        /// <summary>Runs code on the UI thread (where the app's objects live) and returns its result.</summary>
        public T Run<T>(Func<T> work) => ui.Invoke(work);

        public void Run(Action work) => ui.Invoke(work);

        /// <summary>Waits until the app has settled: no UI work and no HTTP request for a moment. False on timeout.</summary>
        public bool Wait(TimeSpan? timeout = null)
        {
            var clock = Stopwatch.StartNew();
            var limit = timeout ?? TimeSpan.FromSeconds(20);
            while (clock.Elapsed < limit)
            {
                if (ui.IsQuiet(quiet) && HttpWatch.IsQuiet(quiet))
                    return true;
                Thread.Sleep(20);
            }
            return false;
        }

        /// <summary>The screen as text: current page, menu, popups and dialogs.</summary>
        public string Show() => ui.Invoke(() =>
        {
            Screen.Sync();
            return Screen.Render() + (Orientation == "landscape" ? "(screen turned to landscape)\n" : "");
        });

        /// <summary>Waits until the screen shows text; returns the screen, or throws with the last one seen.</summary>
        public string WaitFor(string text, TimeSpan? timeout = null)
        {
            var clock = Stopwatch.StartNew();
            var limit = timeout ?? TimeSpan.FromSeconds(30);
            while (true)
            {
                var screen = Show();
                if (screen.Contains(text))
                    return screen;
                if (clock.Elapsed > limit)
                    throw new TimeoutException($"\"{text}\" did not appear within {limit.TotalSeconds} s. The screen:\n{screen}");
                Thread.Sleep(100);
            }
        }

        /// <summary>A finger on the element with that text or name (or on a dialog's button, or "menu"), times quick taps in a row.</summary>
        public string Tap(string text, int times = 1) => Act(() => string.Join("\n", Enumerable.Range(0, times).Select(_ => Screen.Tap(text))));

        /// <summary>Text typed into the input with that name, placeholder or caption.</summary>
        public string Type(string name, string text) => Act(() => Screen.Type(name, text));

        /// <summary>Pulls the list named or showing text (the first pullable list for "") down to refresh it.</summary>
        public string Pull(string text = "") => Act(() => Screen.Pull(text));

        /// <summary>The hardware back button.</summary>
        public string Back() => Act(() => Screen.DismissDialog() ? "dialog dismissed" : OnBackPressed());

        string Act(Func<string> act)
        {
            Wait(TimeSpan.FromSeconds(5));
            var done = ui.Invoke(() =>
            {
                Screen.Sync();
                return act();
            });
            Wait();
            return done;
        }

        /// <summary>Hands the device a file: a barcode scanner on the screen scans it, else the next picker or camera gets it (none queued = the person cancels).</summary>
        public string File(string path)
        {
            path = System.IO.Path.GetFullPath(path);
            var scanned = Act(() => Screen.Scan(path));
            if (scanned != null)
                return scanned;
            lock (Essentials.Platform.FilesToPick)
                Essentials.Platform.FilesToPick.Enqueue(path);
            return "queued " + path;
        }

        /// <summary>A finger held on the map on the screen at that position.</summary>
        public string LongPress(double latitude, double longitude) => Act(() => Screen.LongPress(latitude, longitude));

        public void Position(double latitude, double longitude) => Essentials.Platform.Position = new Essentials.Location(latitude, longitude);

        public void Network(bool on) => Essentials.Platform.NetworkAccessOverride = on ? Essentials.NetworkAccess.Internet : Essentials.NetworkAccess.None;

        /// <summary>Counts the HTTP requests in flight in this process (HttpClient's diagnostic events).</summary>
        static class HttpWatch
        {
            static readonly ConcurrentDictionary<object, DateTime> open = new ConcurrentDictionary<object, DateTime>();
            static readonly Stopwatch clock = Stopwatch.StartNew();
            static long last;

            public static void Start() => DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(new Observer<KeyValuePair<string, object>>(OnEvent), (name, a, b) => true);
            }));

            static void OnEvent(KeyValuePair<string, object> e)
            {
                var request = e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value);
                if (request == null)
                    return;
                Interlocked.Exchange(ref last, clock.ElapsedMilliseconds);
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                    open[request] = DateTime.UtcNow;
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                    open.TryRemove(request, out _);
            }

            /// <summary>No request open (a request open for over 30 s is a long poll, not work) and none ended just now.</summary>
            public static bool IsQuiet(TimeSpan quiet) =>
                open.Values.All(started => DateTime.UtcNow - started > TimeSpan.FromSeconds(30)) &&
                clock.ElapsedMilliseconds - Interlocked.Read(ref last) >= quiet.TotalMilliseconds;

            sealed class Observer<T> : IObserver<T>
            {
                readonly Action<T> next;
                public Observer(Action<T> next) => this.next = next;
                public void OnNext(T value) => next(value);
                public void OnError(Exception error) { }
                public void OnCompleted() { }
            }
        }
    }
}
