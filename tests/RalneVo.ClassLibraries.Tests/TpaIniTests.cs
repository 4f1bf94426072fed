/*
 * Reads values and directories through TpaIni and PrinefenIni, first from the tpaIni.xml shipped
 * beside the library, then from a temporary folder switched in with ChangePrinefenIniDirectory.
 * The second test switches back to the shipped folder in finally, because the chosen folder also
 * governs the later reads made through TpaIni.
 */
using System.IO;
using RalneVo.CadLibrary.v2;
using RalneVo.ClassLibraries;
using Xunit;

namespace RalneVo.ClassLibraries.Tests
{
    public class TpaIniTests
    {
        [Fact]
        public void ReadsAValueAndTheDirectoriesFromTheShippedTpaIniXml()
        {
            Assert.Equal("ENU", TpaIni.GetIniStringInSection("TecnoPassAPerTe", "WinLanguage", ""));
            Assert.Equal("none", TpaIni.GetIniStringInSection("TecnoPassAPerTe", "NoSuchKey", "none"));

            string bin = TpaIni.GetDirBin();
            Assert.True(Directory.Exists(bin), bin);
            Assert.Equal(Path.Combine(bin, "System"), TpaIni.GetDirSystem());
            Assert.True(Directory.Exists(PrinefenIni.GetDirConfig(PrinefenIni.DirConfigType.Std)));
            Assert.True(Directory.Exists(TpaIni.GetDirWsc()));
            Assert.True(Directory.Exists(TpaIni.GetDirProduct()));
        }

        [Fact]
        public void AnotherIniFolderIsReadAndAValuePutReachesItsFile()
        {
            string shipped = Path.GetDirectoryName(typeof(LanguageSettings).Assembly.Location);
            string folder = Path.Combine(Path.GetTempPath(), "tpainitest" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "tpaIni.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><tpaIni><TecnoPassAPerTe><ProgDir>" + folder + "</ProgDir></TecnoPassAPerTe></tpaIni>");
            try
            {
                PrinefenIni.ChangePrinefenIniDirectory(Path.Combine(folder, "none"));
                // A folder without tpaIni.xml leaves the bin directory at Albatros beside the
                // shipped library.
                Assert.Equal(Path.Combine(shipped, "Albatros"), TpaIni.GetDirBin());

                PrinefenIni.ChangePrinefenIniDirectory(folder);
                Assert.Equal(folder, PrinefenIni.GetDirProduct());
                TpaIni.PutIniStringInSection("Optimizer", "CompileForDemo", "1");
                // The file holds no program parameter, so it reads as 1 and this put writes 2,
                // which the next lines read back.
                PrinefenIni.PutIniLongInSection("PARAMETER", "PROGPARAMETER", PrinefenIni.GetProgParameter() + 1);
                Assert.Equal("1", TpaIni.GetIniStringInSection("Optimizer", "CompileForDemo", "0"));
                Assert.Equal(2, TpaIni.GetProgParameter());

                // A separate CadIniFile on the same path confirms that both puts are on disk.
                var written = new CadIniFile(file);
                Assert.Equal("1", written.IniReadValueString("Optimizer", "CompileForDemo", "0"));
                Assert.Equal(2, written.IniReadValueLong("PARAMETER", "PROGPARAMETER", 0));
            }
            finally
            {
                PrinefenIni.ChangePrinefenIniDirectory(shipped);
            }
        }
    }
}
