/*
 * Signs in and checks the Home page's three charts against the user's query rows. It also checks
 * that the side menu lists the user's menu items with their descriptions.
 */
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class HomeTests
    {
        readonly HostFixture fixture;

        public HomeTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AfterSignInHomeChartsTheUsersQueryRowsAndTheMenuHoldsHisMenuItems()
        {
            var host = fixture.StartSignedIn("anna");

            // Waiting for the last chart means the others have loaded too.
            var screen = host.WaitFor("ChartView#Chart2 [Approved 6 | Returned 10 | Discarded 1]");
            Assert.Contains("ChartView#Chart1 [Mon 9 | Tue 14 | Wed 2 | Thu 7 | Fri 12]", screen);
            Assert.Contains("ChartView#Chart3 [Jan 4 | Feb 11 | Mar 18 | Apr 6 | May 13 | Jun 1]", screen);
            host.Tap("menu");
            Assert.Contains("Expense Claim - Claim back money spent", host.WaitFor("Leave Request - Apply for leave"));
        }
    }
}
