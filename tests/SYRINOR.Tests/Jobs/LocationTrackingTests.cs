using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json.Linq;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class LocationTrackingTests
    {
        readonly HostFixture fixture;

        public LocationTrackingTests(HostFixture fixture) => this.fixture = fixture;

        JArray Stored()
        {
            using (var client = new HttpClient())
                return (JArray)JObject.Parse(client.GetStringAsync(fixture.ServerUrl + "/stub/data").Result)["userLocations"];
        }

        [Fact]
        public void ATrackedUsersPositionsReachTheServerAndAnUntrackedUsersDoNot()
        {
            fixture.StartSignedIn("ben", "Northwind Trading", first: device => device.Position(-33.9249, 18.4241));
            fixture.StartSignedIn("anna", first: device => device.Position(-26.2041, 28.0473));

            var clock = Stopwatch.StartNew();
            while (!Stored().Any(l => (int)l["userId"] == 1 && (double)l["latitude"] == -26.2041) && clock.Elapsed < TimeSpan.FromSeconds(15))
                Thread.Sleep(200);
            var stored = Stored();
            Assert.Contains(stored, l => (int)l["userId"] == 1 && (double)l["latitude"] == -26.2041 && (double)l["longitude"] == 28.0473);
            Assert.DoesNotContain(stored, l => (double)l["latitude"] == -33.9249);
        }
    }
}
