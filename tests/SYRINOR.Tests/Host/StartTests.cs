/*
 * Checks a fresh install: the privacy policy popup opens over the login page, and accepting it
 * closes the popup.
 */
using SYRINOR.Host;
using Xunit;

namespace SYRINOR.Tests.Host
{
    [Collection("Host")]
    public class StartTests
    {
        readonly HostFixture fixture;

        public StartTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AFreshAppOpensOnTheLoginPageBehindThePrivacyPolicyUntilItIsAccepted()
        {
            var host = fixture.StartApp();

            var screen = host.WaitFor("Popup: PrivacyPolicy");
            // WaitFor returns the whole screen text, so the popup and the page under it are
            // checked together.
            Assert.StartsWith("Page: LoginPage", screen);

            host.Tap("Accept and continue");
            Assert.DoesNotContain("PrivacyPolicy", host.Show());
        }
    }
}
