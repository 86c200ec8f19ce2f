/*
 * Follows one leave routing from a manager's inbox to a user picked for ad hoc routing. Another
 * user starts the leave with urgency 3, and the manager finds it by routing id in the inbox view
 * model, checks its urgency colour and routes it ad hoc. The picked user then opens it and finds
 * the form read-only with Reply offered.
 */
using System;
using System.Linq;
using SYRINOR.Mobile.ViewModels;
using SYRINOR.Mobile.Views;
using SYRINOR.Tests.Host;
using Xamarin.Forms;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class WorkflowInboxTests
    {
        readonly HostFixture fixture;

        public WorkflowInboxTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AnAdHocRoutingLeavesTheManagersInboxAndReachesThePickedUserForReview()
        {
            // A new Guid in the description keeps this leave apart from routings that other tests
            // leave in the shared host.
            var routingId = new OtherUser(fixture, "anna").StartLeave("Inbox test " + Guid.NewGuid(), urgencyId: 3);

            var host = fixture.StartSignedIn("ben", "Northwind Trading");
            host.Menu("Inbox - Workflow");
            // The inbox view model is reached through the MainPage Detail navigation stack. Single
            // fails if the routing is missing or is listed twice.
            var item = host.Run(() => ((WorkflowInboxViewModel)((NavigationPage)((MainPage)Application.Current.MainPage).Detail).CurrentPage.BindingContext)
                .DisplayList.Single(i => i.RoutingId == routingId));
            Assert.Equal(Color.FromHex("#A02D2D"), item.UrgencyColor);
            host.Tap(item.DocumentNumber);
            host.Tap("action_Create.png");
            host.Tap("AdHoc");
            host.WaitFor("Select a user");
            host.Tap("anna");
            // After the ad hoc routing, the document number is gone from the manager's inbox page.
            Assert.DoesNotContain(item.DocumentNumber, host.WaitFor("Page: WorkflowInboxPage"));

            host = fixture.StartSignedIn("anna");
            host.Menu("Inbox - Workflow");
            host.Tap(item.DocumentNumber);
            // Sent ad hoc, it is for review: the form's fields are read-only and Reply is offered.
            Assert.Contains("Entry \"2025-07-01\" placeholder \"From\" (read-only)", host.WaitFor("Popup: NewTransactionFormPopup"));
            host.Tap("action_Create.png");
            host.WaitFor("Button \"Reply\"");
        }
    }
}
