/*
 * Checks that JSON given to LocalizedStrings overrides only the keys it names, that lookups are
 * case-sensitive, and that every other key keeps its built-in text.
 */
using Obvorix.Data;
using Xunit;

namespace Obvorix.Tests.Localization
{
    public class LocalizedStringsTests
    {
        [Fact]
        public void JsonOverridesOnlyTheKeysItNames()
        {
            var strings = LocalizedStrings.CreateLocalizedStrings("{\"AboutDialog_Title\":\"A propos\",\"Unknown_Key\":\"x\"}");

            Assert.True(strings.KeyExists("AboutDialog_Title"));
            Assert.False(strings.KeyExists("aboutdialog_title"));
            Assert.Equal("A propos", strings["AboutDialog_Title"]);
            Assert.Equal("Associate a Proctor to CATC", strings["Admin_SystemCheck_AssociateProctor"]);
            // A key the type does not know reads empty even when the JSON sets it.
            Assert.Equal(string.Empty, strings["Unknown_Key"]);
            Assert.Equal(string.Empty, strings[null]);
        }
    }
}
