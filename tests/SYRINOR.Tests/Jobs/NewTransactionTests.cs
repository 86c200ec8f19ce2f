/*
 * Fills in and publishes an expense claim. The test checks that it is saved with status 2 and that
 * it reopens from the inbox with its values. It also checks that a required field left empty is
 * refused without posting anything. Last, it checks that once About has loaded the refused
 * licence, a valid form shows no action button.
 */
using System;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class NewTransactionTests
    {
        readonly HostFixture fixture;

        public NewTransactionTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AFilledInFormIsSavedAndShowsInTheInboxWithItsValues()
        {
            var host = fixture.StartSignedIn("anna");
            // A unique description lets Saved find this claim on the shared server.
            var description = "Taxi " + Guid.NewGuid().ToString("N").Substring(0, 8);
            FormSteps.OpenNew(host, "Expense Claim");
            host.Type("Description", description);
            host.Type("Amount", "250");
            host.Type("Claim date", "2024-07-15");
            host.Tap("action_Create.png");
            host.Tap("Published");
            FormSteps.WaitClosed(host);

            var saved = FormSteps.Saved(fixture, 1001, 10001, description);
            Assert.NotNull(saved);
            // Published saves the record with status 2.
            Assert.Equal(2, (int)saved["transactionStatusId"]);
            var number = FormSteps.DocumentNumber(saved, "EXP");
            host.Tap("menu");
            host.Tap("Inbox - Transaction");
            host.WaitFor(number);
            host.Tap(number);
            var form = host.WaitFor(description);
            Assert.Contains("Entry \"250.00\" placeholder \"Amount\"", form);
            Assert.Contains("Entry \"2024-07-15\" placeholder \"Claim date\"", form);
            // The total is the amount plus VAT: 250 gives 287.50.
            Assert.Contains("Entry \"287.50\" placeholder \"Total\"", form);
        }

        [Fact]
        public void AnEmptyRequiredFieldIsRefusedWithItsMessageAndNothingIsPosted()
        {
            var host = fixture.StartSignedIn("anna");
            FormSteps.OpenNew(host, "Expense Claim");
            // The action button stays hidden until the required fields are filled.
            Assert.DoesNotContain("action_Create.png", host.Show());
            host.Type("Description", "Lunch");
            host.Type("Amount", "40");
            host.Tap("action_Create.png");
            host.Type("Description", "");
            // Clearing the description hides the button again.
            Assert.DoesNotContain("action_Create.png", host.Show());

            var before = FormSteps.Count(fixture);
            host.Tap("Published");

            host.WaitFor("Form Validation Failed");
            Assert.Contains("Popup: NewTransactionFormPopup", host.Show());
            // The form stays open and the server holds the same number of transactions as before.
            Assert.Equal(before, FormSteps.Count(fixture));
        }

        [Fact]
        public void AfterAboutHasLoadedTheRefusedLicenceAValidFormShowsNoActionButton()
        {
            var host = fixture.StartSignedIn("anna");
            host.Tap("menu");
            host.Tap("About");
            // Opening About loads the refused licence.
            host.WaitFor("Licensing");

            FormSteps.OpenNew(host, "Expense Claim");
            host.Type("Description", "Behind the licence");
            host.Type("Amount", "10");

            // Calculated fields still work (10 gives 11.50), but the action button stays hidden.
            Assert.Contains("Entry \"11.50\" placeholder \"Total\"", host.Show());
            Assert.DoesNotContain("action_Create.png", host.Show());
        }
    }
}
