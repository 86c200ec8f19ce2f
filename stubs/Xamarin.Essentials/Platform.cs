// Stand-in for the Xamarin.Essentials package (its build for this platform throws): the device layer that Platform.Init gives it, here handed in by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        static Action<Action> beginInvokeOnMainThread;
        static Func<bool> isMainThread;
        static string appDataDirectory;

        public static void Init(string appDataDirectory, Action<Action> beginInvokeOnMainThread, Func<bool> isMainThread)
        {
            Directory.CreateDirectory(appDataDirectory);
            Platform.appDataDirectory = Path.GetFullPath(appDataDirectory);
            Platform.beginInvokeOnMainThread = beginInvokeOnMainThread;
            Platform.isMainThread = isMainThread;
            Generation++;
        }

        // Counts the Inits, so that the stores re-read their files after each.
        internal static int Generation { get; private set; }

        // Without Init, the app's folder lies in this user's local application data.
        public static string AppDataDirectory => appDataDirectory ??= Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Assembly.GetEntryAssembly()?.GetName().Name ?? "app");

        public static Queue<string> FilesToPick { get; } = new Queue<string>();

        public static Location Position { get; set; }

        public static NetworkAccess? NetworkAccessOverride { get; set; }

        public static event EventHandler<PlatformRequest> Requested;

        public static List<PlatformRequest> Requests { get; } = new List<PlatformRequest>();

        internal static bool IsMainThread => isMainThread?.Invoke() ?? false;

        internal static void BeginInvokeOnMainThread(Action action)
        {
            if (beginInvokeOnMainThread == null)
                action();
            else
                beginInvokeOnMainThread(action);
        }

        internal static string DequeueFile()
        {
            lock (FilesToPick)
                return FilesToPick.Count > 0 ? FilesToPick.Dequeue() : null;
        }

        internal static void Report(string kind, string target, string title = null)
        {
            var request = new PlatformRequest { Kind = kind, Target = target, Title = title };
            lock (Requests)
                Requests.Add(request);
            Requested?.Invoke(null, request);
        }
    }

    public class PlatformRequest
    {
        public string Kind;
        public string Target;
        public string Title;
    }
}
