/*
 * Signs in as a user with a second culture and checks that the Home page, the side menu, and a
 * form's placeholders and labels appear in that language.
 */
using SYRINOR.Tests.Host;
using Xunit;

namespace SYRINOR.Tests.Jobs
{
    [Collection("Host")]
    public class LanguageTests
    {
        readonly HostFixture fixture;

        public LanguageTests(HostFixture fixture) => this.fixture = fixture;

        [Fact]
        public void AUserOfTheSecondLanguageSeesTheMenuAndAFormInIt()
        {
            // Carla's culture is fr-FR: Home is translated once her translations have loaded, the
            // menu from its next load on.
            var host = fixture.StartSignedIn("carla");
            // The translated Home label shows that the translations have loaded.
            host.WaitFor("Label \"Performance des actions\"");
            // Going to Home again makes the menu load again, this time translated.
            host.Menu("Home");

            host.Tap("menu");
            var menu = host.WaitFor("Label \"Modifier le profil\"");
            Assert.Contains("Label \"Paramètres\"", menu);
            Assert.Contains("Label \"Déconnexion\"", menu);

            // The form's entry opens straight from the open menu.
            host.Tap("Site Inspection");
            var form = host.WaitFor("Popup: NewTransactionFormPopup");
            Assert.Contains("placeholder \"Inspecteur\"", form);
            Assert.Contains("placeholder \"Date d'inspection\"", form);
            Assert.Contains("Label \"Réussi\"", form);
        }
    }
}
