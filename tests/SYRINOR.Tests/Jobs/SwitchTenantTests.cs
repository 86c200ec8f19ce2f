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
            var state = fixture.State();
            string before;
            lock (state.Gate)
                (before, state.SignInUser) = (state.SignInUser, "ben");
            try
            {
                var host = fixture.StartApp();
                host.WaitFor("Popup: PrivacyPolicy");
                host.Tap("Accept and continue");
                host.WaitFor("Popup: BatteryOptimizationPopup");
                host.Tap("Continue");
                host.Tap("Login");

                // At login the choice cannot be dismissed.
                host.WaitFor("Popup: ChangeTenant");
                host.Back();
                host.WaitFor("Please choose a tenant to log into");
                host.Tap("Ok");
                host.Tap("Southwind Logistics");
                host.WaitFor("Page: LandingPage");
                host.Tap("menu");
                Assert.Contains("Delivery Note", host.WaitFor("Tenant: Southwind Logistics"));
                Assert.Equal("dd/MM/yyyy", host.Run(() => Preferences.Get("DateFormat", "")));

                host.Tap("Switch Tenant");
                host.WaitFor("Popup: ChangeTenant");
                host.Tap("Northwind Trading");
                host.WaitFor("Page: LandingPage");
                host.Tap("menu");
                var screen = host.WaitFor("Tenant: Northwind Trading");
                Assert.Contains("Expense Claim", screen);
                Assert.DoesNotContain("Delivery Note", screen);
                Assert.Equal("yyyy-MM-dd", host.Run(() => Preferences.Get("DateFormat", "")));
            }
            finally
            {
                lock (state.Gate)
                    state.SignInUser = before;
            }
        }
    }
}
