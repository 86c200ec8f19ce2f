/*
 * Checks logout on a signed-in host. Logout returns to the login page, forgets the cached user and
 * the refresh token, and keeps the server URL, so Login signs straight in again. After one user
 * logs out, a leave that another user starts and routes to them brings no notification.
 */
using System;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Tests.Host;
using Xamarin.Essentials;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class LogoutTests
    {
        readonly HostFixture fixture;

        public LogoutTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void LogoutForgetsTheUserAndTokensKeepsTheServerAndALaterLoginSignsInAgain()
        {
            var host = fixture.StartSignedIn("anna");
            host.Tap("menu");
            host.Tap("Logout");

            var screen = host.WaitFor("Label#label \"Login\"");
            Assert.StartsWith("Page: LoginPage", screen);
            Assert.Null(host.Run(() => App.GetService<ICacheService>().CacheData.User.UserPersonal));
            Assert.Null(host.Run(() => SecureStorage.GetAsync("RefreshToken")).Result);
            // Because the API URL survives logout, the next Login needs no URL popup.
            Assert.Equal(fixture.ServerUrl, host.Run(() => Preferences.Get("ApiUri", "")));

            host.Tap("Login");
            host.WaitFor("Page: LandingPage");
            host.Tap("menu");
            host.WaitFor("Hello Anna");
        }

        [Fact]
        public void AfterLogoutNoNotificationForTheOldUserArrives()
        {
            var host = fixture.StartSignedIn("ben", "Northwind Trading");
            host.Tap("menu");
            host.Tap("Logout");
            host.WaitFor("Label#label \"Login\"");

            // Anna starts a leave routed to Ben; waiting five seconds for his notification must
            // time out.
            new OtherUser(fixture, "anna").StartLeave("After logout");
            Assert.Throws<TimeoutException>(() => host.WaitFor("routed to Ben Jones", TimeSpan.FromSeconds(5)));
        }
    }
}
