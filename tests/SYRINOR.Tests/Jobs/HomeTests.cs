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

            var screen = host.WaitFor("ChartView#Chart2 [Approved 6 | Returned 10 | Discarded 1]");
            Assert.Contains("ChartView#Chart1 [Mon 9 | Tue 14 | Wed 2 | Thu 7 | Fri 12]", screen);
            Assert.Contains("ChartView#Chart3 [Jan 4 | Feb 11 | Mar 18 | Apr 6 | May 13 | Jun 1]", screen);
            host.Tap("menu");
            Assert.Contains("Expense Claim - Claim back money spent", host.WaitFor("Leave Request - Apply for leave"));
        }

        [Fact]
        public void AfterATenantChangeHomeChartsTheNewTenantsUserAndHisMenuSetting()
        {
            var host = fixture.StartSignedIn("ben", "Northwind Trading");
            host.WaitFor("ChartView#Chart2 [Approved 11 | Returned 2 | Discarded 6]");

            host.Menu("Switch Tenant");
            host.WaitFor("Southwind Logistics");
            host.Tap("Southwind Logistics");

            // Ben is user 4 in that tenant, whose menu setting hides the new workflows.
            host.WaitFor("ChartView#Chart2 [Approved 8 | Returned 12 | Discarded 3]");
            host.Tap("menu");
            var menu = host.WaitFor("Delivery Note - Confirm a delivery");
            Assert.DoesNotContain("New - Workflows", menu);
            Assert.Contains("ChartView#Chart1 [Mon 13 | Tue 18 | Wed 6 | Thu 11 | Fri 16]", menu);
        }
    }
}
