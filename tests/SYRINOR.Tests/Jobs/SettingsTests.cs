/*
 * Checks that the three settings checkboxes keep their toggled values when the app restarts on the
 * same data directory. It also checks that sharing errors outside developer mode hands out an
 * ErrorReport.json containing the logged error, and that this sharing leaves the cached error log
 * without that entry.
 */
using System.IO;
using System.Linq;
using SYRINOR.Host;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class SettingsTests
    {
        readonly HostFixture fixture;

        public SettingsTests(HostFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// Keeps the CheckBox lines of the screen dump in their order, so a page's states can be
        /// compared as an array such as "CheckBox [x]", "CheckBox [ ]".
        /// </summary>
        static string[] CheckBoxes(string screen) =>
            screen.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("CheckBox")).ToArray();

        [Fact]
        public void SettingsSurviveARestartAndTheSharedErrorLogIsEmptied()
        {
            var host = fixture.StartSignedIn("anna");
            host.Menu("Settings");
            Assert.Equal(new[] { "CheckBox [x]", "CheckBox [ ]", "CheckBox [x]" }, CheckBoxes(host.WaitFor("Page: SettingsPage")));
            host.Type("Reload pages on open", "off");
            host.Type("Auto sync", "on");
            host.Type("Ask user when syncing", "off");

            // Outside developer mode the log is shared without a question.
            host.Run(() => App.Log(new LogModel("SettingsTests", "Share()", "a logged error")));
            host.Tap("Share errors with developer");
            Assert.DoesNotContain("ActionSheet", host.Show());
            var share = host.Requests.Single(r => r.Contains("ErrorReport.json"));
            // The request reads "Share: " followed by the file path and a space. The path is cut
            // out of it and the file is read to find the logged message.
            Assert.Contains("a logged error", File.ReadAllText(share.Substring("Share: ".Length).Split(' ')[0]));

            // The restart reuses the same DataDirectory and server URL, so the flipped checkboxes
            // and the emptied error log must have come from storage.
            host = HostApp.Start(host.DataDirectory, fixture.ServerUrl);
            host.WaitFor("Page: LandingPage");
            Assert.DoesNotContain(host.Run(() => App.GetService<ICacheService>().CacheErrors.ErrorLogs), l => l.Message == "a logged error");
            host.Menu("Settings");
            // Each box was flipped, so the defaults x, blank, x are now blank, x, blank.
            Assert.Equal(new[] { "CheckBox [ ]", "CheckBox [x]", "CheckBox [ ]" }, CheckBoxes(host.WaitFor("Page: SettingsPage")));
        }
    }
}
