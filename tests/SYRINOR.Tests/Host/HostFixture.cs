// Shared by the tests that drive the app through its screen: the server stand-in runs in this process
// on 127.0.0.1 with a free port, and each test starts the app through the host with a fresh data folder
// (a freshly installed app) pointed at it. Tests that use it join the "Host" collection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using SYRINOR.Host;
using Xunit;

namespace SYRINOR.Tests.Host
{
    public sealed class HostFixture : IDisposable
    {
        readonly List<string> folders = new List<string>();

        public HostFixture()
        {
            Server = SYRINOR.Server.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            Server.StartAsync().GetAwaiter().GetResult();
            ServerUrl = Server.Urls.First();
        }

        public WebApplication Server { get; }

        public string ServerUrl { get; }

        /// <summary>Starts the app as the phone does, with a new data folder, pointed at the server.</summary>
        public HostApp StartApp(string payloadJson = null)
        {
            var folder = Directory.CreateTempSubdirectory("syrinor-app-").FullName;
            folders.Add(folder);
            return HostApp.Start(folder, ServerUrl, payloadJson);
        }

        public void Dispose()
        {
            HostApp.Current?.Stop();
            Server.StopAsync().GetAwaiter().GetResult();
            foreach (var folder in folders)
                try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
