/*
 * Drives the running app through the shared host fixture to check push notification popups. A
 * payload given at start and later pushes collect in one popup, where a repeated payload raises a
 * count and each entry is dismissed on its own. A workflow that another user routes to the
 * signed-in user is announced while the main page is open.
 */
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class NotificationTests
    {
        readonly HostFixture fixture;

        public NotificationTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void APushPayloadAtStartShowsCountedNotificationsThatGoOneByOne()
        {
            // The same payload is given at start and then pushed again, so its second arrival is
            // expected to show as the count "2" rather than as a new entry.
            const string leave = "{\"Title\":\"Leave\",\"Body\":\"Please approve the leave\",\"PageToOpen\":\"WorkflowInboxPage\"}";
            var host = fixture.StartApp(leave);
            host.WaitFor("Please approve the leave");
            host.Push(leave);
            host.WaitFor("Label \"2\"");
            host.Push("{\"Title\":\"Notice\",\"Body\":\"Second notice\",\"PageToOpen\":\"WorkflowInboxPage\"}");
            host.WaitFor("Second notice");

            // Tapping the first notification removes only that entry and the second stays; once
            // the second is tapped too, no PushNotificationPopup is left on screen.
            host.Tap("Please approve the leave");
            var screen = host.Show();
            Assert.DoesNotContain("Please approve the leave", screen);
            Assert.Contains("Second notice", screen);
            host.Tap("Second notice");
            Assert.DoesNotContain("PushNotificationPopup", host.Show());
        }

        [Fact]
        public void AWorkflowThatAnotherUserRoutesHereIsAnnouncedWhileMainPageIsOpen()
        {
            var host = fixture.StartSignedIn("ben", "Northwind Trading");
            // The other user starts a leave workflow that reaches the signed-in user at manager
            // approval, and the test only waits for the announcement text.
            new OtherUser(fixture, "anna").StartLeave("Announced");
            host.WaitFor("at Manager approval routed to Ben Jones.");
        }
    }
}
