/*
 * Runs attachments through signed-in app hosts against the shared test server. One case picks a
 * file in an Expense Claim, saves it, and opens the saved transaction on a second host to compare
 * the downloaded bytes. The other uploads with the network cut and checks that the file stays in
 * the local media cache.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class FilesTests
    {
        readonly HostFixture fixture;

        public FilesTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AFileSavedWithATransactionComesBackByteForByteWhenTheTransactionIsOpenedOnAnotherPhone()
        {
            // Random bytes plus a zero, a 255 and a CR LF pair, so only a byte-exact transfer
            // compares equal.
            var content = Guid.NewGuid().ToByteArray().Concat(new byte[] { 0, 255, 13, 10 }).ToArray();
            var receipt = Path.Combine(Directory.CreateTempSubdirectory("syrinor-files-").FullName, "receipt.pdf");
            File.WriteAllBytes(receipt, content);
            // A unique description finds this transaction among everything else saved to the
            // shared server.
            var description = "Taxi " + Guid.NewGuid().ToString("N");

            var host = fixture.StartSignedIn("anna");
            // At login the user's avatar and signature are fetched into the app's folder.
            Assert.True(File.Exists(Path.Combine(host.DataDirectory, "1.png")));
            Assert.True(File.Exists(Path.Combine(host.DataDirectory, "2.png")));
            host.Tap("menu");
            host.Tap("Expense Claim");
            host.WaitFor("placeholder \"Receipt\"");
            // The file is handed to the host before the pick, so the following Browse files
            // returns it.
            host.File(receipt);
            host.Tap("Receipt");
            host.Tap("Browse files");
            // The picked file is uploaded at once and takes the server's id in place of its local one.
            var stored = Regex.Match(host.WaitFor(".pdf\" placeholder \"Receipt\""), "Entry \"(\\d+\\.pdf)\" placeholder \"Receipt\"").Groups[1].Value;
            Assert.NotEmpty(stored);
            host.Type("Description", description);
            host.Type("Amount", "10");
            host.Tap("action_Create.png");
            host.Tap("Created");

            // Looks on the server for the transaction whose column 1001, field 10001 holds the
            // description.
            var saved = FormSteps.Saved(fixture, 1001, 10001, description);

            // A second signed-in host with its own data directory stands for the other phone.
            var other = fixture.StartSignedIn("anna");
            other.Tap("menu");
            other.Tap("Inbox - Transaction");
            other.Tap(FormSteps.DocumentNumber(saved, "EXP"));
            other.WaitFor($"Entry \"{stored}\" placeholder \"Receipt\"");
            // The file is fetched into the second host's folder under the server's name and must
            // match the original.
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(other.DataDirectory, stored)));
        }

        [Fact]
        public void AnUploadThatCannotReachTheServerFailsAndKeepsTheFileForTheNextSync()
        {
            var picture = Path.Combine(Directory.CreateTempSubdirectory("syrinor-files-").FullName, "avatar.png");
            File.WriteAllBytes(picture, Guid.NewGuid().ToByteArray());
            var host = fixture.StartSignedIn("anna");
            host.Network(false);

            // The media's local id is -5. The upload runs on the host and its result is awaited
            // synchronously.
            var result = host.Run(() => App.GetService<IFileStoreService>().UploadFilesToFileStore(new LocalMedia(picture, "-5"))).GetAwaiter().GetResult();

            // The network comes back before the asserts, so the host is online again whatever they
            // find.
            host.Network(true);
            Assert.False(result.IsSuccess);
            // The media list, keyed by local id, still holds the file after the failure.
            Assert.True(host.Run(() => App.GetService<ICacheService>().CacheTransactions.LocalMediaList.MediaList.ContainsKey(-5)));
        }
    }
}
