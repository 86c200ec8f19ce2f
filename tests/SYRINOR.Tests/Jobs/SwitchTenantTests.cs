/*
 * Signs in a user who belongs to two tenants, picks one of them in the login dialog, and then
 * switches to the other through the menu. After each choice it checks that the home chart, the
 * menu entries and the DateFormat preference follow the chosen tenant.
 */
using SYRINOR.Tests.Host;
using Xamarin.Essentials;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class SwitchTenantTests
    {
        readonly HostFixture fixture;

        public SwitchTenantTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AUserOfTwoTenantsPicksOneAtLoginAndSwitchesToTheOtherWithItsMenuAndFormats()
        {
            // At login the choice cannot be dismissed.
            var host = fixture.StartSignedIn("ben", "Southwind Logistics", choosing: device =>
            {
                // Back must not close the tenant choice, so its prompt is still expected
                // afterwards. Ok then confirms the tenant given to StartSignedIn.
                device.Back();
                device.WaitFor("Please choose a tenant to log into");
                device.Tap("Ok");
            });
            // Ben is user 4 in that tenant: Home charts his rows, and his menu setting hides the new workflows.
            host.WaitFor("ChartView#Chart2 [Approved 8 | Returned 12 | Discarded 3]");
            host.Tap("menu");
            var screen = host.WaitFor("Tenant: Southwind Logistics");
            Assert.Contains("Delivery Note", screen);
            Assert.DoesNotContain("New - Workflows", screen);
            Assert.Contains("ChartView#Chart1 [Mon 13 | Tue 18 | Wed 6 | Thu 11 | Fri 16]", screen);
            // The preference is read through host.Run, and the empty default makes a missing key
            // fail the check.
            Assert.Equal("dd/MM/yyyy", host.Run(() => Preferences.Get("DateFormat", "")));

            // Switching goes through the ChangeTenant popup. Afterwards the chart and the menu
            // carry the other tenant's data, and the first tenant's menu entry must be gone.
            host.Tap("Switch Tenant");
            host.WaitFor("Popup: ChangeTenant");
            host.Tap("Northwind Trading");
            host.WaitFor("ChartView#Chart2 [Approved 11 | Returned 2 | Discarded 6]");
            host.Tap("menu");
            screen = host.WaitFor("Tenant: Northwind Trading");
            Assert.Contains("Expense Claim", screen);
            Assert.DoesNotContain("Delivery Note", screen);
            Assert.Equal("yyyy-MM-dd", host.Run(() => Preferences.Get("DateFormat", "")));
        }
    }
}
