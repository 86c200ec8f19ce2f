// Signs a user in through the login screen of a freshly installed app, as a person does on first start.
using Microsoft.Extensions.DependencyInjection;
using SYRINOR.Host;
using SYRINOR.Server;

namespace SYRINOR.Tests.Host
{
    public static class SignIn
    {
        public static ServerState State(this HostFixture fixture) => fixture.Server.Services.GetRequiredService<ServerState>();

        /// <summary>A fresh app, the privacy policy and the permission popup accepted, signed in as username
        /// (choosing tenant when asked, after choosing's steps): the Home page. first: what the device is given before that (a position, say).</summary>
        public static HostApp StartSignedIn(this HostFixture fixture, string username, string tenant = null, System.Action<HostApp> first = null, System.Action<HostApp> choosing = null)
        {
            var state = fixture.State();
            string before;
            lock (state.Gate)
                (before, state.SignInUser) = (state.SignInUser, username);
            try
            {
                var host = fixture.StartApp();
                first?.Invoke(host);
                host.AcceptFirstStart().Tap("Login");
                if (tenant != null)
                {
                    host.WaitFor("Popup: ChangeTenant");
                    choosing?.Invoke(host);
                    host.Tap(tenant);
                }
                host.WaitFor("Page: LandingPage");
                return host;
            }
            finally
            {
                lock (state.Gate)
                    state.SignInUser = before;
            }
        }

        /// <summary>Accepts the privacy policy and continues past the permission popup of a first start: the login page.</summary>
        public static HostApp AcceptFirstStart(this HostApp host)
        {
            host.WaitFor("Popup: PrivacyPolicy");
            host.Tap("Accept and continue");
            host.WaitFor("Popup: BatteryOptimizationPopup");
            host.Tap("Continue");
            return host;
        }

        /// <summary>Opens the side menu (unless it is open) and taps the entry.</summary>
        public static string Menu(this HostApp host, string entry)
        {
            if (!host.Show().Contains("(menu open"))
                host.Tap("menu");
            return host.Tap(entry);
        }
    }
}
