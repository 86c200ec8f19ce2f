/*
 * Saves an inspection through the app's own transaction service, not through the screen. The test
 * then opens the saved record from the inbox, edits one field, and publishes it. It checks that
 * the server updated the same transaction with status 2, and that reopening it shows the new
 * value.
 */
using System;
using System.Collections.Generic;
using SYRINOR.Core.DTO;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class EditTransactionTests
    {
        readonly HostFixture fixture;

        public EditTransactionTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AStoredTransactionChangedInTheInboxIsSavedAndReadBack()
        {
            var host = fixture.StartSignedIn("anna");
            // A random suffix keeps this record apart from others saved earlier on the same shared
            // server.
            var inspector = "Inspector " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var stored = host.Run(() => App.GetService<ITransactionService>().ActionTransactionAsync(new TransactionSaveRequest
            {
                FormId = 2,
                TransactionStatusId = 1,
                TransactionData = new Dictionary<string, List<Dictionary<string, object>>>
                {
                    ["2001"] = new List<Dictionary<string, object>> { new Dictionary<string, object> { ["20002"] = inspector, ["20005"] = "6" } },
                },
            })).GetAwaiter().GetResult();
            // A failed save reports the service's error text as the assertion message.
            Assert.True(stored.IsSuccess, stored.Error);
            // The inbox lists the record as INS plus its nine-digit document number.
            var number = FormSteps.DocumentNumber(FormSteps.Saved(fixture, 2001, 20002, inspector), "INS");

            host.Tap("menu");
            host.Tap("Inbox - Transaction");
            host.WaitFor(number);
            host.Tap(number);
            // The stored score shows in its entry, so the form was loaded from the server.
            Assert.Contains("Entry \"6\" placeholder \"Score\"", host.WaitFor(inspector));
            host.Type("Inspector", inspector + " and Ben");
            host.Tap("action_Create.png");
            host.Tap("Published");
            FormSteps.WaitClosed(host);

            var saved = FormSteps.Saved(fixture, 2001, 20002, inspector + " and Ben");
            // The saved id equals the id the first save returned, so the edit updated the record
            // instead of adding one.
            Assert.Equal(stored.Value, (int)saved["transactionId"]);
            Assert.Equal(2, (int)saved["transactionStatusId"]);
            host.Tap(number);
            Assert.Contains("Entry \"6\" placeholder \"Score\"", host.WaitFor(inspector + " and Ben"));
        }
    }
}
