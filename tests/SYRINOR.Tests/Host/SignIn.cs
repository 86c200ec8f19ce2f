// Logs a user in through the screen, as a person does on a fresh install: accepts the privacy
// policy and the location notice, taps Login (the sign-in stand-in signs in the user named here)
// and picks the tenant when the user has several.
using System;
using System.Net.Http;
using SYRINOR.Host;

namespace SYRINOR.Tests.Host
{
    public static class SignIn
    {
        /// <summary>first: what the device is given before the user logs in (a position, say).</summary>
        public static HostApp LogIn(this HostFixture fixture, string username, string tenant = "Northwind Trading", Action<HostApp> first = null)
        {
            using (var client = new HttpClient())
                client.PostAsync(fixture.ServerUrl + "/stub/sign-in-user?username=" + username, null).Result.EnsureSuccessStatusCode();
            var host = fixture.StartApp();
            first?.Invoke(host);
            host.WaitFor("Popup: PrivacyPolicy");
            host.Tap("Accept and continue");
            host.Tap("Continue");
            host.Tap("Login");
            if (host.Show().Contains("Popup: ChangeTenant"))
                host.Tap(tenant);
            host.WaitFor("Page: LandingPage");
            return host;
        }
    }
}
