/*
 * Opens each side menu page and returns Home from it. The test then checks that a form asks before
 * back discards it, and opens a form, the tenant popup, and logout from the menu.
 */
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class MenuTests
    {
        readonly HostFixture fixture;

        public MenuTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void EveryMenuEntryOpensItsPageOrPopupAndBackReturnsHome()
        {
            var host = fixture.StartSignedIn("anna");
            // Each entry is paired with the page line its screen shows.
            var pages = new[]
            {
                ("Profile", "Page: ProfilePage \"Profile\""),
                ("New - Transactions", "Page: NewTransactionPage \"New - Transactions\""),
                ("New - Workflows", "Page: NewWorkflowPage \"New - Workflows\""),
                ("Inbox - Transactions", "Page: TransactionInboxPage \"Inbox - Transactions\""),
                ("Inbox - Workflows", "Page: WorkflowInboxPage \"Inbox - Workflows\""),
                ("Settings", "Page: SettingsPage \"Settings\""),
                ("About", "Page: AboutPage \"About\""),
            };
            for (var i = 0; i < pages.Length; i++)
            {
                var (entry, page) = pages[i];
                host.Menu(entry);
                host.WaitFor(page);
                // The toolbar's back arrow and the hardware back both go Home.
                if (i % 2 == 0)
                    host.Tap("BackArrow.png");
                else
                    host.Back();
                host.WaitFor("Page: LandingPage \"Home\"");
            }

            // A form asks before back discards it.
            host.Menu("Expense Claim");
            host.WaitFor("Popup: NewTransactionFormPopup");
            host.Back();
            host.WaitFor("You are about to exit");
            host.Tap("No");
            // Answering No keeps the form open.
            Assert.Contains("Popup: NewTransactionFormPopup", host.Show());
            host.Back();
            host.WaitFor("You are about to exit");
            host.Tap("Yes");
            // Answering Yes closes every popup.
            Assert.DoesNotContain("Popup:", host.Show());

            host.Menu("Leave Request");
            Assert.Contains("placeholder \"Leave type\"", host.WaitFor("Popup: NewTransactionFormPopup"));
            host.Tap("Cancel");

            host.Menu("Switch Tenant");
            host.WaitFor("Popup: ChangeTenant");
            host.Tap("Cancel");

            host.Menu("Logout");
            // Logout returns to the login page.
            host.WaitFor("Page: LoginPage");
        }
    }
}
