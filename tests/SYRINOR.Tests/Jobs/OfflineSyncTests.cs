/*
 * Covers work saved while offline. Forms are opened once online so they are cached. With the
 * network cut, saves are queued, and they reach the server when Sync data now is tapped or when a
 * later start asks and the user agrees. A file picked offline is uploaded during the sync. A
 * separate case shows how attachment ids still waiting for upload are set apart from uploaded
 * ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Core.ViewModels;
using SYRINOR.Host;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class OfflineSyncTests
    {
        readonly HostFixture fixture;

        public OfflineSyncTests(HostFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// Opens a menu item. The loop repeats until no toast is seen, or until the tap finds no
        /// MainLayout, and waits between rounds.
        /// </summary>
        static void Open(HostApp host, string item)
        {
            // A tap on a toast closes it (seen and tapped at once: it also closes by itself).
            while (host.Run(() => host.Screen.Render().Contains("Popup: Toast") && host.Screen.Tap("MainLayout") != null))
                host.Wait();
            host.Menu(item);
        }

        [Fact]
        public void ATransactionWithAFileAndARoutingSavedOfflineReachTheServerAfterSyncNow()
        {
            var content = Guid.NewGuid().ToByteArray();
            var receipt = Path.Combine(Directory.CreateTempSubdirectory("syrinor-offline-").FullName, "receipt.pdf");
            File.WriteAllBytes(receipt, content);
            var description = "Offline taxi " + Guid.NewGuid().ToString("N");
            var reason = "Offline leave " + Guid.NewGuid().ToString("N");
            // The fixture's server state holds the stored files and routings checked at the end.
            var state = fixture.State();

            var host = fixture.StartSignedIn("anna");
            // Opened once online, the forms are in the cache.
            Open(host, "Expense Claim");
            host.Tap("Cancel");
            Open(host, "Leave Request");
            host.Tap("Cancel");

            // From here on the host has no network, so saves are queued instead of sent.
            host.Network(false);
            Open(host, "Expense Claim");
            host.File(receipt);
            host.Tap("Receipt");
            host.Tap("Browse files");
            // The offline pick shows the file's pdf name, since no server id exists yet.
            host.WaitFor("pdf\" placeholder \"Receipt\"");
            host.Type("Description", description);
            host.Type("Amount", "50");
            host.Tap("action_Create.png");
            host.Tap("Created");
            // Waits until the saved form has closed before opening the next one.
            FormSteps.WaitClosed(host);
            Open(host, "Leave Request");
            host.Type("Days", "2");
            host.Type("From", "2026-12-21");
            host.Type("Reason", reason);
            host.Tap("action_Create.png");
            FormSteps.WaitClosed(host);
            // The null-coalescing returns null only when both lookups are null, so neither save
            // reached the server.
            Assert.Null(FormSteps.Saved(fixture, 1001, 10001, description) ?? FormSteps.Saved(fixture, 3001, 30005, reason));

            host.Network(true);
            Open(host, "Settings");
            host.Tap("Sync data now");
            // Polls until both transactions are on the server, and fails with the message if they
            // never arrive.
            Poll.Until(() => FormSteps.Saved(fixture, 1001, 10001, description) != null && FormSteps.Saved(fixture, 3001, 30005, reason) != null, "the queued requests did not reach the server");
            // The sync bar's icon leaves the screen once the queue is empty.
            Poll.Until(() => !host.Show().Contains("about_IsNotValid.png"), "the sync bar stayed");

            // The file was uploaded on the way and the transaction names it by the server's id.
            var fileId = long.Parse((string)FormSteps.Saved(fixture, 1001, 10001, description)["transactionData"]["1001"][0]["10010"]);
            // The leave transaction's id must appear among the server's routings, so its workflow
            // routing was synced too.
            var leave = (long)FormSteps.Saved(fixture, 3001, 30005, reason)["transactionId"];
            lock (state.Gate)
            {
                Assert.Equal(content, state.Files[fileId]);
                // Both checks read server state under the same Gate lock.
                Assert.Contains(state.List("routings"), r => (long)r["transactionId"] == leave);
            }
        }

        [Fact]
        public void ANextStartWithSavesWaitingAsksAndSyncsThemWhenTheUserSaysYes()
        {
            var description = "Queued taxi " + Guid.NewGuid().ToString("N");
            var host = fixture.StartSignedIn("anna");
            // Automatic sync is switched on before the queued save, and the next start is still
            // expected to ask.
            host.Run(() => StaticValues.SyncAutomatically = true);
            Open(host, "Expense Claim");
            host.Tap("Cancel");
            host.Network(false);
            Open(host, "Expense Claim");
            host.Type("Description", description);
            host.Type("Amount", "20");
            host.Tap("action_Create.png");
            host.Tap("Created");
            FormSteps.WaitClosed(host);

            host.Network(true);
            // A restart on the same data directory, with the network back, finds the queued save.
            host = HostApp.Start(host.DataDirectory);
            host.WaitFor("Sync now?");
            host.Tap("Yes");
            Poll.Until(() => FormSteps.Saved(fixture, 1001, 10001, description) != null, "the queued request did not reach the server");
        }

        [Fact]
        public void AnAttachmentFieldKeepsItsUploadedFilesBesideTheOnesWaitingForUpload()
        {
            var field = new Field { FieldId = 10011, ControlTypeId = 18 };
            var transaction = new TransactionViewModel
            {
                Form = new Form { FormRows = new[] { new FormRow { FormColumns = new[] { new FormColumn { FormColumnId = 1001, Fields = new[] { field } } } } } },
                TransactionData = new Dictionary<string, List<Dictionary<string, object>>>
                {
                    ["1001"] = new List<Dictionary<string, object>> { new Dictionary<string, object> { ["10011"] = new[] { "7", "-12" } } },
                },
            };

            var extraction = TransactionHelper.ExtractTransactionAttachmentsIds(transaction);

            // The uploaded id stays as it is, while the waiting one is renamed
            // "OfflineAttachment-" plus its id, giving "OfflineAttachment--12".
            Assert.Equal(new[] { "7", "OfflineAttachment--12" }, (IEnumerable<string>)extraction.TransactionViewModel.TransactionData["1001"][0]["10011"]);
            // ImageIds maps each renamed key back to its original id.
            Assert.Equal("-12", extraction.ImageIds["OfflineAttachment--12"]);
        }
    }
}
