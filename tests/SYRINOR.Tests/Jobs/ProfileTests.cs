/*
 * Checks that a profile edit to the first name and the primary colour reaches the test server's
 * stored user and comes back into the app after the reload. The user's record is read from the
 * fixture's shared state, the edit is made through the screen, and the stored fields are checked
 * before the greeting and the PrimaryColor resource. The finally block puts the saved personal
 * data back, so later tests in the Host collection see the original profile.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SYRINOR.Tests.Host;
using Xamarin.Forms;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class ProfileTests
    {
        readonly HostFixture fixture;

        public ProfileTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AChangedNameAndColourAreStoredByTheServerAndShownAfterTheReload()
        {
            var state = fixture.State();
            JObject user;
            JToken before;
            // The state is shared with the running server, so every read and write takes Gate.
            // DeepClone keeps a copy that later server edits to the same object cannot change.
            lock (state.Gate)
            {
                user = state.List("users").Single(u => (string)u["username"] == "anna");
                before = user["userPersonal"].DeepClone();
            }
            try
            {
                var host = fixture.StartSignedIn("anna");
                host.Tap("menu");
                host.Tap("Profile");
                var screen = host.WaitFor("Entry#FirstName \"Anna\"");
                host.Type("FirstName", "Annika");
                // The regex takes the hex text of the BoxView that follows the "Primary" label,
                // and tapping that text opens the picker for that colour.
                host.Tap(Regex.Match(screen, "Label \"Primary\"\\s+BoxView \"(#\\w+)\"").Groups[1].Value);
                host.Type("ColorPicker", "#AA3300");
                host.Tap("Select");
                host.Tap("Save");

                lock (state.Gate)
                {
                    Assert.Equal("Annika", (string)user["userPersonal"]["firstName"]);
                    // themeColors holds several colours in one string, so the check looks for the
                    // new value with a dash on each side.
                    Assert.Contains("-#AA3300-", (string)user["userPersonal"]["themeColors"]);
                }
                // The app reloads with the server's answer: the menu greets the new name, the theme has the colour.
                host.Tap("menu");
                host.WaitFor("Hello Annika");
                Assert.Equal(Color.FromHex("#AA3300"), host.Run(() => (Color)Application.Current.Resources["PrimaryColor"]));
                Assert.Empty(host.Errors);
            }
            finally
            {
                lock (state.Gate)
                    user["userPersonal"] = before;
            }
        }
    }
}
