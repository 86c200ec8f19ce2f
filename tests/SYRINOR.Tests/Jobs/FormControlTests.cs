/*
 * Works through the Expense Claim form's controls and one Delivery Note. A category lookup fills a
 * second field. A supplier finder lists only rows that match the chosen country. A field info
 * report, a multi-select, and a link are used. A grid's rows are added, edited, copied, deleted,
 * and saved. Calculated fields follow their inputs. A scanned code and a place chosen on the map
 * fill the delivery note and reach the server.
 */
using System;
using System.Linq;
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class FormControlTests
    {
        readonly HostFixture fixture;

        public FormControlTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void LookupsQueryWithTheFieldsTheyNameAndFillTheForm()
        {
            var host = fixture.StartSignedIn("anna");
            FormSteps.OpenNew(host, "Expense Claim");

            host.Tap("Category");
            host.WaitFor("Accommodation");
            host.Tap("Meals");
            // Choosing a category fills the GL code field from the row that was picked.
            Assert.Contains("Entry \"6200\" placeholder \"GL code\"", host.Show());

            host.Tap("Country");
            host.WaitFor("Kenya");
            host.Tap("France");
            host.Tap("Supplier > icon_Finder");
            var suppliers = host.WaitFor("Paris Fournitures");
            Assert.Contains("Lyon Bureau", suppliers);
            // The supplier list is limited by the chosen country, so a supplier from another
            // country is missing.
            Assert.DoesNotContain("Acme Office", suppliers);
            host.Tap("Paris Fournitures");
            Assert.Contains("Entry \"Paris Fournitures\" placeholder \"Supplier\"", host.Show());

            host.Tap("icon_FieldInfo.png");
            var report = host.WaitFor("PO-1022");
            Assert.Contains("Popup: ReportPopup", report);
            // The report popup shows its rows without the Buyer column.
            Assert.DoesNotContain("Buyer", report);
            host.Tap("Cancel");

            host.Tap("Sites > icon_Finder");
            host.WaitFor("Head office");
            host.Tap("Head office");
            host.Tap("Branch");
            host.Tap("Select");
            // The multi-select stores the ids of the chosen rows joined by a comma.
            Assert.Contains("Entry \"1,3\" placeholder \"Sites\"", host.Show());

            host.Tap("icon_Link.png");
            // The link opens in the browser, which the host records as a request.
            Assert.Contains("Browser: https://intranet.example/expense-policy", host.Requests);
        }

        [Fact]
        public void GridRowsAreAddedFromTheSelectorEditedCopiedDeletedAndSaved()
        {
            var host = fixture.StartSignedIn("anna");
            // A unique description lets Saved find this claim among others on the shared server.
            var description = "Supplies " + Guid.NewGuid().ToString("N").Substring(0, 8);
            FormSteps.OpenNew(host, "Expense Claim");
            host.Type("Description", description);
            host.Type("Amount", "100");

            host.Tap("Items > +");
            host.WaitFor("Printer paper");
            host.Tap("Toner");
            host.Tap("Notebook");
            host.Tap("Select");
            // Each item picked in the selector becomes a grid row.
            host.WaitFor("Label \"Notebook\"");

            host.Tap("Notebook");
            host.Tap("Edit");
            host.WaitFor("Entry \"Notebook\" placeholder \"Item\"");
            host.Type("Quantity", "6");
            // A quantity of 6 gives a line total of 210.00 before the row is saved.
            Assert.Contains("Entry \"210.00\" placeholder \"Line total\"", host.Show());
            host.Tap("action_Create.png");
            host.WaitFor("Label \"210.00\"");

            host.Tap("Toner");
            host.Tap("Copy");
            // Copy adds a second row with the same item.
            Assert.Equal(2, Lines(host.Show(), "Label \"Toner\""));
            host.Tap("Notebook");
            host.Tap("Delete");
            host.Tap("Yes");
            // Delete removes the row only after the confirmation is answered Yes.
            Assert.Equal(0, Lines(host.Show(), "Label \"Notebook\""));

            host.Tap("action_Create.png");
            host.Tap("Created");
            FormSteps.WaitClosed(host);
            var rows = FormSteps.Saved(fixture, 1001, 10001, description)["transactionData"]["1002"];
            // The saved grid holds the two copied rows, and the deleted row is gone.
            Assert.Equal(new[] { "Toner", "Toner" }, rows.Select(r => (string)r["10021"]));
        }

        [Fact]
        public void CalculatedFieldsFollowTheirInputs()
        {
            var host = fixture.StartSignedIn("anna");
            FormSteps.OpenNew(host, "Expense Claim");

            host.Type("Amount", "100");
            var screen = host.Show();
            // An amount of 100 gives VAT of 15.00 and a total of 115.00.
            Assert.Contains("Entry \"15.00\" placeholder \"VAT\"", screen);
            Assert.Contains("Entry \"115.00\" placeholder \"Total\"", screen);

            host.Type("Amount", "40");
            screen = host.Show();
            // Changing the amount to 40 recomputes both values: 6.00 and 46.00.
            Assert.Contains("Entry \"6.00\" placeholder \"VAT\"", screen);
            Assert.Contains("Entry \"46.00\" placeholder \"Total\"", screen);
        }

        [Fact]
        public void AScannedCodeAndAPlaceFoundOrPressedOnTheMapFillTheDeliveryNoteAndAreSaved()
        {
            // This user signs in to a second tenant, chosen when the app asks.
            var host = fixture.StartSignedIn("ben", "Southwind Logistics");
            var code = "PCL-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            host.Menu("Delivery Note");
            host.WaitFor("Popup: NewTransactionFormPopup");
            host.Type("Recipient", "Thabo");
            host.Tap("BarcodeImage");
            host.WaitFor("Popup: BarcodeScannerPopup");
            // Feeding the image to the open scanner returns the text it read.
            Assert.Equal("scanned: " + code, host.File(LoginTests.QrCode(code, System.IO.Path.Combine(host.DataDirectory, "parcel.png"))));

            // A long press on the map picks the nearest place.
            host.Tap("Delivery address");
            host.WaitFor("Map#Map [pin");
            // A long press at these coordinates picks the nearest known place.
            host.LongPress(-26.22, 28.16);
            host.Tap("Select location");
            Assert.Contains("Entry \"President Street, Germiston, Gauteng, South Africa, 1401\" placeholder \"Delivery address\"", host.Show());

            host.Tap("Delivery address");
            host.Type("Search", "Rivonia");
            host.WaitFor("Rivonia Road, Sandton, Gauteng, South Africa, 2196");
            host.Tap("Rivonia Road, Sandton, Gauteng, South Africa, 2196");
            host.Tap("Select location");
            var screen = host.Show();
            Assert.Contains("Entry \"Rivonia Road, Sandton, Gauteng, South Africa, 2196\" placeholder \"Delivery address\"", screen);
            // The position field is read-only, and the map pin moves to the place that was
            // searched.
            Assert.Contains("Entry \"-26.1076 28.0567\" placeholder \"Delivery position\" (read-only)", screen);
            Assert.Contains("Map#Map [pin -26.1076 28.0567]", screen);

            host.Tap("action_Create.png");
            host.Tap("Created");
            FormSteps.WaitClosed(host);
            var saved = FormSteps.Saved(fixture, 5001, 50004, code)["transactionData"]["5001"][0];
            Assert.Equal("Rivonia Road, Sandton, Gauteng, South Africa, 2196", (string)saved["50005"]);
            // The server keeps the address and the position as text, in the same form the screen
            // showed.
            Assert.Equal("-26.1076 28.0567", (string)saved["50006"]);
        }

        /// <summary>
        /// Lines are compared after trimming, so indentation is ignored and a line that only
        /// contains the text is not counted.
        /// </summary>
        static int Lines(string screen, string line) => screen.Split('\n').Count(l => l.Trim() == line);
    }
}
