/*
 * Checks message lookup from language files written as temporary XML with numbered m elements. A
 * missing number answers an empty string and a missing file makes OpenRead fail. A file holding
 * several languages gives the one that the settings name. ApplyMessagesToForm rewrites control
 * texts of the form ! number default, including those of nested controls.
 */
using System.IO;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using Xunit;

namespace RalneVo.ClassLibraries.Tests
{
    public class LanguageTests
    {
        private static TpaLanguage OpenTestFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "msgtest" + System.Guid.NewGuid().ToString("N") + ".lng");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><lang name=\"ENU\"><m id=\"7\">Seven</m><m id=\"12\">Twelve</m></lang>");
            var lang = new TpaLanguage();
            Assert.True(lang.OpenRead(file));
            return lang;
        }

        [Fact]
        public void ReadsAMessageByNumberFromALanguageFile()
        {
            var lang = OpenTestFile();
            Assert.Equal("Twelve", lang.GetMessage(12));
            Assert.Equal("", lang.GetMessage(8));
            // Held as a PrinefenLanguage, the same object still answers from the file already
            // opened.
            PrinefenLanguage same = lang;
            Assert.Equal("Seven", same.GetMessage(7));
            Assert.False(new PrinefenLanguage().OpenRead("NoSuchFile"));
        }

        // a program's message file (.xmlng) gives the messages of the settings' Windows language (ENU)
        [Fact]
        public void ProgramMessageFileGivesTheSettingsLanguage()
        {
            string file = Path.Combine(Path.GetTempPath(), "msgtest" + System.Guid.NewGuid().ToString("N") + ".xmlng");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><langs><lang name=\"ITA\"><m id=\"21\">Ventuno</m></lang><lang name=\"ENU\"><m id=\"21\">Twenty-one</m></lang></langs>");
            var lang = new TpaLanguage();
            Assert.True(lang.OpenRead(file));
            // ITA comes first in the file, so getting Twenty-one shows the language is chosen by
            // name, not by position.
            Assert.Equal("Twenty-one", lang.GetMessage(21));
            Assert.Equal("", lang.GetMessage(22));
        }

        [Fact]
        public void AFormTakesTheMessagesItsTextsNameOrTheirDefaults()
        {
            var lang = OpenTestFile();
            using (var form = new Form { Text = "!7Title" })
            {
                var box = new GroupBox { Text = "!51Unit List" };
                var ok = new Button { Text = "!12Ok" };
                var plain = new Label { Text = "Plain" };
                box.Controls.Add(ok);
                form.Controls.Add(box);
                form.Controls.Add(plain);

                lang.ApplyMessagesToForm(form);

                Assert.Equal("Seven", form.Text);
                // 51 is not in the file, so the text after the number is kept; 12 is found, so the
                // nested button's default is replaced; a text without the ! prefix is left alone.
                Assert.Equal("Unit List", box.Text);
                Assert.Equal("Twelve", ok.Text);
                Assert.Equal("Plain", plain.Text);
            }
        }
    }
}
