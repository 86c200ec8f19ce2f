/*
 * Signs in, opens About, and follows its links. It checks that the licence tabs show that the
 * server refuses every licence, and that the stored ValidLicense preference turns false. A pull
 * then asks the licence server again, and every status it returns is Exceeded.
 */
using System;
using System.Linq;
using SYRINOR.Core.Models.Global;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Tests.Host;
using Xamarin.Essentials;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class AboutTests
    {
        readonly HostFixture fixture;

        public AboutTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AboutShowsTheServersDataAndItsRefusingLicences()
        {
            var host = fixture.StartSignedIn("anna");
            // Before About is opened, no ValidLicense preference is stored at all.
            Assert.Null(host.Run(() => Preferences.Get("ValidLicense", (string)null)));

            host.Menu("About");
            host.WaitFor($"Label \"Version - 1.0 | © {DateTime.Now.Year} Northwind Trading\"");
            host.Tap("Privacy Policy");
            // Tapping the link is recorded in the host's Requests list instead of being opened.
            Assert.Contains(host.Requests, r => r.Contains("https://intranet.example/privacy"));

            host.Tap("Licensing");
            var tenant = host.WaitFor("Label \"No Users licence is held: 0.\"");
            // The tenant tab lists each licence; this one shows the not-valid image.
            Assert.Contains("Label \"TransactionsMonth\" | Label \"Is valid:\" | Image \"about_IsNotValid.png\"", tenant);
            host.Tap("Portal");
            host.WaitFor("Label \"No PortalTransactionsMonth licence is held: 0.\"");
            // Opening the licence tabs is enough to store the refusal: the default of true is not
            // returned.
            Assert.False(host.Run(() => Preferences.Get("ValidLicense", true)));

            // A pull asks the licence server again; its answer refuses too.
            Assert.Null(host.Run(() => App.GetService<ICacheService>().CacheData.LicenseStatusViewModel));
            host.Pull();
            var statuses = host.Run(() => App.GetService<ICacheService>().CacheData.LicenseStatusViewModel.LicenseStatusList.ToList());
            // The answer the pull cached marks each licence as Exceeded.
            Assert.All(statuses, s => Assert.Equal((int)LicenseStatusTypes.Exceeded, s.LicenseStatusTypeId));
            Assert.False(host.Run(() => Preferences.Get("ValidLicense", true)));
        }
    }
}
