// Stands in for the start of the Android host's MainActivity: starts the app as MainActivity.OnCreate does
// (see HostApp.OnCreate) and shows its screen as text; a person types commands at the prompt (stubs/Host/README.md: "Commands").
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace SYRINOR.Host
{
    public static class Program
    {
        const string Help = @"Commands:
  show                 print the screen (page, menu, popups, alerts)
  tap TEXT             tap the element showing TEXT or named TEXT (a dialog button; 'menu' opens the side menu;
                       ""CAPTION > TEXT"": the one beside CAPTION)
  tap Nx TEXT          N quick taps in a row on it
  type NAME TEXT       enter TEXT into the input named NAME (or with that placeholder or caption);
                       a NAME with spaces goes in quotes: type ""Your name"" Bob
  back                 the hardware back button
  pull [NAME]          pull a list down to refresh it (the first such list without NAME)
  wait [SECONDS]       wait until the app has settled
  file PATH            hand the next file picker or camera this file (a barcode scanner on the screen scans it)
  position LAT LNG     the device's location
  longpress LAT LNG    a finger held on the map on the screen at that position
  network on|off       the device's network (airplane mode)
  push JSON            a push notification arrives with this data (Title, Body, PageToOpen)
  help, quit";

        public static int Main(string[] args)
        {
            string data = null, server = null, payload = null;
            // On Android the data folder, server and payload come from the system and the launch
            // intent. Here they are read from the command line as flag and value pairs. A flag in
            // the last place, with no value after it, is ignored, because the loop stops one short
            // of the end.
            for (var i = 0; i < args.Length - 1; i++)
                switch (args[i])
                {
                    case "--data": data = args[++i]; break;
                    case "--server": server = args[++i]; break;
                    case "--payload": payload = args[++i]; break;
                }
            data ??= DefaultDataDirectory();
            HostApp.Print = line => Console.WriteLine(line);
            Console.WriteLine($"Starting the app (data folder {data}{(server == null ? "" : ", server " + server)}) ...");
            var host = HostApp.Start(data, server, payload);
            Console.WriteLine("Started. Type 'help' for the commands.");
            while (true)
            {
                Console.Write("> ");
                var line = Console.ReadLine();
                if (line == null)
                    return 0;
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                var space = line.IndexOf(' ');
                var command = space < 0 ? line : line.Substring(0, space);
                var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
                try
                {
                    switch (command.ToLowerInvariant())
                    {
                        case "show": Console.Write(host.Show()); break;
                        case "tap":
                            var times = System.Text.RegularExpressions.Regex.Match(rest, @"^(\d+)x\s+(.+)$");
                            Console.WriteLine(times.Success ? host.Tap(Unquote(times.Groups[2].Value), int.Parse(times.Groups[1].Value)) : host.Tap(Unquote(rest)));
                            break;
                        case "type":
                            var name = rest.StartsWith("\"") && rest.IndexOf('"', 1) > 0 ? rest.Substring(0, rest.IndexOf('"', 1) + 1) : rest.Split(' ')[0];
                            Console.WriteLine(host.Type(Unquote(name), Unquote(rest.Substring(name.Length).Trim())));
                            break;
                        case "back": Console.WriteLine(host.Back()); break;
                        case "pull": Console.WriteLine(host.Pull(Unquote(rest))); break;
                        case "wait":
                            var seconds = rest.Length > 0 ? double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) : 20;
                            Console.WriteLine(host.Wait(TimeSpan.FromSeconds(seconds)) ? "settled" : "still busy");
                            break;
                        case "file": Console.WriteLine(host.File(rest)); break;
                        case "position":
                            var lat = Coordinates(rest);
                            host.Position(lat[0], lat[1]);
                            Console.WriteLine("position set");
                            break;
                        case "longpress":
                            var at = Coordinates(rest);
                            Console.WriteLine(host.LongPress(at[0], at[1]));
                            break;
                        case "network": host.Network(rest.ToLowerInvariant() != "off"); Console.WriteLine("network " + (rest.ToLowerInvariant() != "off" ? "on" : "off")); break;
                        case "push": Console.WriteLine(host.Push(rest)); break;
                        case "help": Console.WriteLine(Help); break;
                        case "quit": case "exit": return 0;
                        default: Console.WriteLine("unknown command; type 'help'"); break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
        }

        /// <summary>"LAT LNG" as two numbers.</summary>
        static double[] Coordinates(string text) => text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => double.Parse(p, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

        /// <summary>"a text" stands for a text with spaces.</summary>
        static string Unquote(string text) => text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;

        /// <summary>The app's folder under the user's home (as a phone keeps one per app), or the current folder without a home.</summary>
        static string DefaultDataDirectory()
        {
            // Android gives each app its own private data folder. Here every run without --data
            // uses the same .syrinor-host folder, under the user's home or, if there is no home,
            // under the current folder.
            var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            return Path.Combine(string.IsNullOrEmpty(home) ? Directory.GetCurrentDirectory() : home, ".syrinor-host");
        }
    }
}
