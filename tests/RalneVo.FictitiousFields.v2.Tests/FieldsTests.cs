/*
 * Checks how Fields loads the fictitious fields. With the shipped configuration folder it finds
 * none, and lookups by number give false, "" and null. With a temporary folder named in
 * tpaIni.xml, it reads each Field of FictitiousFields.xml, finds it by its Value number, and loads
 * an empty list again once the file is gone.
 */
using System.IO;
using RalneVo.ClassLibraries;
using Xunit;

namespace RalneVo.FictitiousFields.v2.Tests
{
    public class FieldsTests
    {
        [Fact]
        public void TheShippedMachineHasNoFictitiousFields()
        {
            Fields fields = new Fields();
            fields.LoadFields();
            Assert.Empty(fields.FictitiousFields);
            Assert.False(fields.ExistFictitusField(100));
            Assert.Equal("", fields.FictitusFieldName(100));
            Assert.Null(fields.GetFictitiusField(100));
        }

        [Fact]
        public void FieldsAreReadFromTheFileAndFoundByTheirNumber()
        {
            // The assembly's folder is where the finally block points PrinefenIni back to, so
            // later tests see the shipped machine again.
            string shipped = Path.GetDirectoryName(typeof(Fields).Assembly.Location);
            string folder = Path.Combine(Path.GetTempPath(), "fictitiousfieldstest" + System.Guid.NewGuid().ToString("N"));
            string tecno = Path.Combine(folder, "System", "Tecno");
            Directory.CreateDirectory(tecno);
            // pathconfigfiles names the temporary folder itself, so
            // System\Tecno\FictitiousFields.xml is looked for under it.
            File.WriteAllText(Path.Combine(folder, "tpaIni.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><tpaIni><TecnoPassAPerTe><pathconfigfiles>" + folder + "</pathconfigfiles></TecnoPassAPerTe></tpaIni>");
            string file = Path.Combine(tecno, "FictitiousFields.xml");
            // P2 leaves out the offsets and every flag except MirrorField. The test expects those
            // to read as 0 and false.
            File.WriteAllText(file, "<FictitiousFields>"
                + "<Field Name=\"P1\" Value=\"100\" SimilFields=\"N_Field\" OffsetX=\"10.5\" OffsetY=\"-20\" OffsetZ=\"3\" PullingReferences=\"1\" MirrorField=\"0\" RealReferences=\"1\" />"
                + "<Field Name=\"P2\" Value=\"101\" SimilFields=\"M_Field\" MirrorField=\"1\" />"
                + "</FictitiousFields>");
            try
            {
                // LoadFields finds its file through PrinefenIni, so the directory is changed
                // before the load.
                PrinefenIni.ChangePrinefenIniDirectory(folder);
                Fields fields = new Fields();
                fields.LoadFields();

                Assert.Equal(new[] { "P1", "P2" }, fields.FictitiousFields.ConvertAll(f => f.Name));
                FieldsData p1 = fields.GetFictitiusField(100);
                // The lookup hands back the object held in the list, not a copy of it.
                Assert.Same(fields.FictitiousFields[0], p1);
                Assert.Equal("N_Field", p1.SimilFields);
                Assert.Equal(new[] { 10.5, -20, 3 }, new[] { p1.OffsetX, p1.OffsetY, p1.OffsetZ });
                Assert.True(p1.PullingReferences);
                Assert.False(p1.MirrorField);
                Assert.True(p1.RealReferences);

                FieldsData p2 = fields.GetFictitiusField(101);
                Assert.True(p2.MirrorField);
                Assert.False(p2.PullingReferences);
                Assert.Equal(0, p2.OffsetX);

                Assert.True(fields.ExistFictitusField(101));
                Assert.Equal("P2", fields.FictitusFieldName(101));
                // Neither 1 nor 102 is a Value in the file.
                Assert.False(fields.ExistFictitusField(1));
                Assert.Equal("", fields.FictitusFieldName(102));

                File.Delete(file);
                // A second load with no file rebuilds the list empty rather than keeping P1 and
                // P2.
                fields.LoadFields();
                Assert.Empty(fields.FictitiousFields);
            }
            finally
            {
                PrinefenIni.ChangePrinefenIniDirectory(shipped);
            }
        }
    }
}
