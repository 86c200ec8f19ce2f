/*
 * Taps the login page's logo in bursts. Five taps leave developer mode off. Seven taps turn it on,
 * which shows a settings icon whose URL popup offers presets. Seven more taps turn it off again.
 */
using System;
using System.Threading;
using SYRINOR.Host;
using SYRINOR.Tests.Host;
using Xamarin.Essentials;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class DeveloperModeTests
    {
        readonly HostFixture fixture;

        public DeveloperModeTests(HostFixture fixture) => this.fixture = fixture;

        /// <summary>Quick taps on the login page's background, all before the app counts any down; then the toast goes.</summary>
        static bool TapTheBackground(HostApp host, int times)
        {
            // All taps run in one call on the app's side, so none is counted down before the next
            // one lands.
            host.Run(() =>
            {
                for (var i = 0; i < times; i++)
                    host.Screen.Tap("syrinor_LogoOnly.png");
            });
            host.Wait();
            // SpinUntil gives false after 10 s, which fails the test if the toast stays open.
            Assert.True(SpinWait.SpinUntil(() => !host.Show().Contains("Popup: Toast"), TimeSpan.FromSeconds(10)));
            return host.Run(() => Preferences.Get("DeveloperMode", false));
        }

        [Fact]
        public void MoreThanFiveQuickTapsOnTheLoginPageTurnDeveloperModeOnWithItsUrlPresetsAndOffAgain()
        {
            var host = fixture.StartApp().AcceptFirstStart();

            // Five taps are not more than five, so the mode stays off.
            Assert.False(TapTheBackground(host, 5));

            Assert.True(TapTheBackground(host, 7));
            host.Tap("menu_Settings.png");
            host.WaitFor("Popup: UrlSettingsPopup");
            // The "cons" preset fills the URL entry with its server address.
            host.Tap("cons");
            Assert.Contains("Entry \"https://api-cons.example\"", host.Show());
            host.Tap("Cancel");

            Assert.False(TapTheBackground(host, 7));
        }
    }
}
