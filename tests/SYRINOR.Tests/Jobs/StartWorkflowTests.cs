/*
 * Starts workflows from a signed-in host. A Purchase Requisition is refused until a comment is
 * given; it is then routed to the chosen activity and appears in the finance user's inbox. Three
 * quick taps on the action start the workflow only once.
 */
using System;
using System.Linq;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class StartWorkflowTests
    {
        readonly HostFixture fixture;

        public StartWorkflowTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void APurchaseRequisitionWantsItsCommentThenReachesThePickedActivitysInbox()
        {
            var finance = new OtherUser(fixture, "carla");
            // Lists the routing ids the finance user can act on, read through the API. A snapshot
            // taken before starting tells the new routing apart.
            long[] Waiting() => finance.Get("/api/v2/Routing/GetRoutableTransactions").Select(r => (long)r["routingId"]).ToArray();
            var before = Waiting();

            var host = fixture.StartSignedIn("anna");
            host.Menu("New - New Workflow");
            host.Tap("Purchase Requisition");
            host.Type("Item", "Toner");
            host.Type("Amount", "120");
            host.Tap("action_Create.png");
            // The step's rule "Force comment when approving" refuses the action without a comment.
            host.WaitFor("Comments Comment is required");
            host.Tap("Comment is required");
            // The refused action created no routing.
            Assert.Equal(before, Waiting());
            host.Type("Comments", "For the printer");
            host.Tap("action_Create.png");
            // The picked activity decides whose inbox the routing reaches.
            host.Tap("Finance review");
            host.WaitFor("Popup: Toast");

            // Exactly one routing must be new, and its document number is searched for in the
            // inbox.
            var started = finance.Get("/api/v2/Routing/GetRoutableTransactions").Single(r => !before.Contains((long)r["routingId"]));
            host = fixture.StartSignedIn("carla");
            host.Menu("Inbox - Workflow");
            host.WaitFor((string)started["documentNumber"]);
        }

        [Fact]
        public void QuickTapsOnTheActionStartTheWorkflowOnce()
        {
            var reason = "Quick taps " + Guid.NewGuid().ToString("N");
            var host = fixture.StartSignedIn("anna");
            host.Menu("Leave Request");
            host.Type("Days", "2");
            host.Type("From", "2026-12-21");
            host.Type("Reason", reason);
            // Three taps in quick succession on the same action.
            host.Tap("action_Create.png", 3);
            host.WaitFor("Label#Label \"Start\"");
            // The extra wait lets any duplicate start arrive before counting.
            host.Wait();

            var state = fixture.State();
            lock (state.Gate)
                Assert.Single(state.List("transactions"), t => (string)t["transactionData"]?["3001"]?.FirstOrDefault()?["30005"] == reason);
        }
    }
}
