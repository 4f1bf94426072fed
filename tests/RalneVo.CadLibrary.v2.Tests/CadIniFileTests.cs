/*
 * Exercises the XML-backed ini class on temporary files. Each test writes a small document, opens
 * it through CadIniFile and changes values. It then saves with IniXmlUpdate and opens a fresh
 * instance to see what reached the disk. The tests cover lookup that ignores case, deleting a key,
 * a per-section save merged with another writer's changes, a file without an XML declaration, a
 * path containing a space, and listings that skip comment nodes.
 */
using System.IO;
using RalneVo.CadLibrary.v2;
using Xunit;

namespace RalneVo.CadLibrary.v2.Tests
{
    public class CadIniFileTests
    {
        [Fact]
        public void AValueWrittenInAnXmlIniIsReadBackFromTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "cadinitest" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><cadinitest><Tpa><Editor>0</Editor></Tpa></cadinitest>");

            var ini = new CadIniFile(file);
            // The section and key are asked for as TPA and editor while the file holds Tpa and
            // Editor, so a match here shows that lookup ignores case.
            Assert.Equal("0", ini.IniReadValueString("TPA", "editor", "x"));
            ini.IniWriteValueString("Optimizer", "CompileForDemo", "1");
            ini.IniWriteValueLong("Tpa", "Editor", 2);
            // The fresh instance below can only see what has been saved to the file, so its reads
            // check this save.
            Assert.True(ini.IniXmlUpdate());

            var again = new CadIniFile(file);
            Assert.Equal("1", again.IniReadValueString("Optimizer", "CompileForDemo", ""));
            Assert.Equal(2, again.IniReadValueLong("Tpa", "Editor", 0));
            Assert.Equal("none", again.IniReadValueString("Optimizer", "Missing", "none"));
        }

        [Fact]
        public void AKeyDeletedFromAnXmlIniIsGoneFromTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "cadinitest" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><cadinitest><Tpa><Editor>0</Editor></Tpa></cadinitest>");

            var ini = new CadIniFile(file);
            // An empty value removes the key: the reopened file gives the default instead of an
            // empty string.
            ini.IniWriteValueString("Tpa", "Editor", "");
            Assert.True(ini.IniXmlUpdate());

            Assert.Equal("none", new CadIniFile(file).IniReadValueString("Tpa", "Editor", "none"));
        }

        [Fact]
        public void ASectionSavedAfterTheFileChangedKeepsTheOtherSectionsEditsAndTheOtherWritersSection()
        {
            string file = Path.Combine(Path.GetTempPath(), "cadinitest" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><cadinitest><Tpa><Editor>0</Editor></Tpa></cadinitest>");

            var ini = new CadIniFile(file);
            ini.IniWriteValueString("Tpa", "Editor", "2");
            ini.IniWriteValueString("Optimizer", "CompileForDemo", "1");
            var other = new CadIniFile(file);
            other.IniWriteValueString("Cutter", "Blade", "4");
            Assert.True(other.IniXmlUpdate());
            // The file's time is pushed a minute ahead, so the first instance finds the file
            // changed since it read it before saving only its Tpa section.
            File.SetLastWriteTime(file, System.DateTime.Now.AddMinutes(1));
            Assert.True(ini.IniXmlUpdate("Tpa"));

            var again = new CadIniFile(file);
            // All three survive: the saved Tpa edit, the Optimizer edit that the section save
            // still kept, and the Cutter section that the other instance wrote.
            Assert.Equal("2", again.IniReadValueString("Tpa", "Editor", ""));
            Assert.Equal("1", again.IniReadValueString("Optimizer", "CompileForDemo", ""));
            Assert.Equal("4", again.IniReadValueString("Cutter", "Blade", ""));
        }

        [Fact]
        public void AnXmlIniWithoutDeclarationIsReadAndKeptWhenRecoveryIsOn()
        {
            string file = Path.Combine(Path.GetTempPath(), "cadinitest" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<cadinitest><Tpa><Editor>0</Editor></Tpa></cadinitest>");

            // The second constructor argument turns recovery on, and the content must still be in
            // the file afterwards.
            Assert.Equal("0", new CadIniFile(file, true).IniReadValueString("Tpa", "Editor", "x"));
            Assert.Contains("<Editor>0</Editor>", File.ReadAllText(file));
        }

        [Fact]
        public void ANewXmlIniWhoseNameHasASpaceIsWritten()
        {
            // The file does not exist yet and its name has a space, so the save has to create it
            // from nothing.
            string file = Path.Combine(Path.GetTempPath(), "cadini test" + System.Guid.NewGuid().ToString("N") + ".xml");

            var ini = new CadIniFile(file);
            ini.IniWriteValueString("Tpa", "Editor", "2");
            Assert.True(ini.IniXmlUpdate());
            Assert.Contains("<Editor>2</Editor>", File.ReadAllText(file));
        }

        [Fact]
        public void SectionsAndKeysOfAnXmlIniWithCommentsAreListedWithoutEmptyEntries()
        {
            string file = Path.Combine(Path.GetTempPath(), "cadinitest" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><cadinitest><!--a--><Tpa><!--b--><Editor>0</Editor></Tpa></cadinitest>");

            var ini = new CadIniFile(file);
            // The comment nodes in the root and in Tpa must not appear as empty entries, and keys
            // come back as name=value.
            Assert.Equal(new[] { "Tpa" }, ini.IniReadNamesSection());
            Assert.Equal(new[] { "Editor=0" }, ini.IniReadOneSection("Tpa", false));
        }
    }
}
