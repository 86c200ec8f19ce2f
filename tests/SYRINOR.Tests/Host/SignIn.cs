// Signing in through the screen as a person does on a freshly installed app: the privacy policy, the
// permission prompt, then Login (the sign-in stand-in signs in the user it is told to).
using Microsoft.Extensions.DependencyInjection;
using SYRINOR.Host;
using SYRINOR.Server;

namespace SYRINOR.Tests.Host
{
    public static class SignInExtensions
    {
        /// <summary>Starts a fresh app, signs in as user (choosing tenant when asked) and returns at Home.</summary>
        public static HostApp SignIn(this HostFixture fixture, string user = "anna", string tenant = null)
        {
            var state = fixture.Server.Services.GetRequiredService<ServerState>();
            string before;
            lock (state.Gate)
            {
                before = state.SignInUser;
                state.SignInUser = user;
            }
            try
            {
                var host = fixture.StartApp();
                host.WaitFor("Popup: PrivacyPolicy");
                host.Tap("Accept and continue");
                host.WaitFor("Popup: BatteryOptimizationPopup");
                host.Tap("Continue");
                host.WaitFor("Label#label \"Login\"");
                host.Tap("Login");
                if (tenant != null)
                {
                    host.WaitFor("Popup: ChangeTenant");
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

        /// <summary>Opens the side menu (unless it is open) and taps the entry.</summary>
        public static string Menu(this HostApp host, string entry)
        {
            if (!host.Show().Contains("(menu open"))
                host.Tap("menu");
            return host.Tap(entry);
        }
    }
}
