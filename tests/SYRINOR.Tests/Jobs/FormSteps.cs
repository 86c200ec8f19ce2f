// Steps the form job tests share: open a form from New - New Transaction, wait until the form's popups
// have closed after an action, and find a transaction the test saved in the server's state.
using System.Linq;
using Newtonsoft.Json.Linq;
using SYRINOR.Host;
using SYRINOR.Tests.Host;

namespace SYRINOR.Tests.Jobs
{
    static class FormSteps
    {
        /// <summary>Opens the form from the New - New Transaction list: its popup.</summary>
        public static string OpenNew(HostApp host, string formName)
        {
            host.Tap("menu");
            host.Tap("New - New Transaction");
            host.WaitFor(formName);
            host.Tap(formName);
            return host.WaitFor("Popup: NewTransactionFormPopup");
        }

        /// <summary>Waits until no popup is left (the form closes a few seconds after a save).</summary>
        public static void WaitClosed(HostApp host) => Poll.Until(() => !host.Show().Contains("Popup:"), "the popups stayed open");

        /// <summary>The stored transaction whose first row of the column holds value in the field, or null.</summary>
        public static JObject Saved(HostFixture fixture, int columnId, int fieldId, string value)
        {
            var state = fixture.State();
            lock (state.Gate)
                return (JObject)state.List("transactions")
                    .FirstOrDefault(t => (string)t["transactionData"]?[columnId.ToString()]?.FirstOrDefault()?[fieldId.ToString()] == value)?.DeepClone();
        }

        /// <summary>How many transactions the server holds.</summary>
        public static int Count(HostFixture fixture)
        {
            var state = fixture.State();
            lock (state.Gate)
                return state.List("transactions").Count();
        }

        /// <summary>The document number the inbox shows, e.g. EXP000000001.</summary>
        public static string DocumentNumber(JObject transaction, string prefix) => prefix + ((long)transaction["documentNumber"]).ToString("D9");
    }
}
