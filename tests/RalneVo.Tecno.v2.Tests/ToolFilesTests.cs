/*
 * Tests tool data that must survive copying and writing: a clone keeps its photo bytes, the
 * simulator XML keeps dot decimals under a comma culture, and unsigned arrays make the round trip
 * through the internal text conversion.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using RalneVo.Tecno.v2;
using Xunit;

public class ToolFilesTests
{
    [Fact]
    public void CopiedToolKeepsItsPhoto()
    {
        DBTools db = new DBTools();
        Assert.True(db.Load());
        Tool drill = db.Tools[0];
        drill.ToolPhoto = new byte[] { 1, 2, 3 };

        Assert.Equal(new byte[] { 1, 2, 3 }, drill.Clone().ToolPhoto);
    }

    [Fact]
    public void SimulatorFileHoldsDotDecimalsUnderACommaCulture()
    {
        // The culture is restored in finally, so a failed write cannot leave it-IT on the thread
        // for later tests.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        string file = Path.GetTempFileName();
        try
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            // Under it-IT, 80.5 would format as "80,5", yet the attribute must read "80.5"; the 10
            // passed here comes out as a radius of 5.
            Assert.True(Tool.WriteToTTSXml(file, 80.5, 10, Color.Red));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        File.Delete(file);
        XmlElement cylinder = (XmlElement)doc.SelectSingleNode("//cylinder");
        Assert.Equal("80.5", cylinder.GetAttribute("height"));
        Assert.Equal("5", cylinder.GetAttribute("radius"));
    }

    [Fact]
    public void UnsignedFieldArraysWrittenOutAreReadBack()
    {
        // TypeConversion is reached by reflection. The result is read from args[2], which starts
        // as a two-element array. 4000000000 lies above int.MaxValue (2147483647), so the round
        // trip covers values outside the signed range.
        System.Type conversion = typeof(ToolField).Assembly.GetType("RalneVo.Tecno.v2.TypeConversion");
        object[] args = { typeof(uint[]), null, new uint[2] };
        args[1] = conversion.GetMethod("ValueToString").Invoke(null, new object[] { typeof(uint[]), new uint[] { 7, 4000000000 } });
        conversion.GetMethod("StringToValue").Invoke(null, args);

        Assert.Equal(new uint[] { 7, 4000000000 }, args[2]);
    }
}
