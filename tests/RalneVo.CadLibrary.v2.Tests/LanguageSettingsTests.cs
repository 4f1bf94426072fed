/*
 * Checks that a culture name with a country part, it-IT, is matched and yields the culture whose
 * three-letter Windows name is ITA.
 */
using System.Globalization;
using RalneVo.CadLibrary.v2;
using Xunit;

namespace RalneVo.CadLibrary.v2.Tests
{
    public class LanguageSettingsTests
    {
        [Fact]
        public void ALanguageGivenAsLanguageAndCountryIsRecognised()
        {
            CultureInfo ci = null;
            Assert.True(LanguageSettings.MatchLangWin("it-IT", ref ci));
            Assert.Equal("ITA", ci.ThreeLetterWindowsLanguageName);
        }
    }
}
