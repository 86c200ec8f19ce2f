/*
 * Signs in two users, each with a device position. The test polls the server's stored locations
 * until the tracked user's position appears. It then checks that the untracked user's position was
 * never stored.
 */
using System.Linq;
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

        /// <summary>
        /// Copies the list under the server state's Gate lock.
        /// </summary>
        JObject[] Stored()
        {
            var state = fixture.State();
            lock (state.Gate)
                return state.List("userLocations").ToArray();
        }

        [Fact]
        public void ATrackedUsersPositionsReachTheServerAndAnUntrackedUsersDoNot()
        {
            fixture.StartSignedIn("ben", "Northwind Trading", first: device => device.Position(-33.9249, 18.4241));
            fixture.StartSignedIn("anna", first: device => device.Position(-26.2041, 28.0473));

            // Waits for the tracked user, id 1, before the untracked user's absence is checked.
            Poll.Until(() => Stored().Any(l => (int)l["userId"] == 1 && (double)l["latitude"] == -26.2041), "anna's position did not reach the server");
            var stored = Stored();
            Assert.Contains(stored, l => (int)l["userId"] == 1 && (double)l["latitude"] == -26.2041 && (double)l["longitude"] == 28.0473);
            // The untracked user's latitude is missing from all stored records.
            Assert.DoesNotContain(stored, l => (double)l["latitude"] == -33.9249);
        }
    }
}
