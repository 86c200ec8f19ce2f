/*
 * Checks ValueHelper.Translate. With a prefix the whole "prefix.key" is looked up, and without one
 * the bare key is used. A miss gives the default text, an empty default gives the key, and a list
 * whose Data is null gives the default.
 */
using System.Collections.Generic;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using Xunit;

namespace SYRINOR.Tests.Mobile
{
    public class TranslateTests
    {
        [Fact]
        public void APrefixedKeyIsLookedUpWholeAndAMissOrNoListGivesTheDefaultElseTheKey()
        {
            var french = new TranslationList { Data = new Dictionary<string, string> { ["navbar.about"] = "À propos", ["home"] = "Accueil", ["settings"] = "Réglages" } };

            Assert.Equal("À propos", ValueHelper.Translate("navbar", "about", "About", french));
            Assert.Equal("Accueil", ValueHelper.Translate(null, "home", "Home", french));
            // The bare key does not stand in for a missing prefixed one.
            Assert.Equal("Settings", ValueHelper.Translate("navbar", "settings", "Settings", french));
            // With "" as the default, the missing "navbar.logout" yields the key itself, "logout".
            Assert.Equal("logout", ValueHelper.Translate("navbar", "logout", "", french));
            Assert.Equal("About", ValueHelper.Translate("navbar", "about", "About", new TranslationList { Data = null }));
        }
    }
}
