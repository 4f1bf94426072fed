/*
 * Tests of tool profiles read from DXF text. ReadProfile writes the text to a temporary file,
 * reads the layer-0 entities into a new red profile and sorts them. The tests check the layer
 * filter, the sort order and that the contour ends at the origin. They also check that profiles
 * written to XML inside a ToolData element come back with their colour and arc data.
 */
using System.Drawing;
using System.IO;
using System.Xml;
using RalneVo.OpenGL.v2;
using RalneVo.Tecno.v2;
using Xunit;

public class ProfileTests
{
    // A tool profile: the bottom line from the origin, a side, a quarter arc and the top back to the axis
    private const string Dxf =
        "0\nSECTION\n2\nHEADER\n0\nENDSEC\n0\nSECTION\n2\nENTITIES\n" +
        "0\nLINE\n8\n0\n10\n0\n20\n0\n30\n0\n11\n40\n21\n0\n31\n0\n" +
        "0\nLINE\n8\n0\n10\n40\n20\n0\n30\n0\n11\n40\n21\n20\n31\n0\n" +
        "0\nARC\n8\n0\n10\n30\n20\n20\n30\n0\n40\n10\n50\n0\n51\n90\n" +
        "0\nLINE\n8\n0\n10\n30\n20\n30\n30\n0\n11\n0\n21\n30\n31\n0\n" +
        "0\nLINE\n8\nOTHER\n10\n0\n20\n0\n30\n0\n11\n99\n21\n99\n31\n0\n" +
        "0\nENDSEC\n0\nEOF\n";

    private static ToolProfile ReadProfile(string dxf)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, dxf);
        ToolProfile profile = new ToolProfile(0, Color.Red);
        // Given "0", the reader keeps only the layer-0 entities, which the count of four below
        // shows.
        Assert.True(new RalneVo.OpenGL.v2.Dxf("0").ReadDXF(file, profile.Entities));
        File.Delete(file);
        profile.SortEntities();
        return profile;
    }

    [Fact]
    public void DxfProfileOfLayerZeroIsReadAndMustEndAtTheOrigin()
    {
        ToolProfile profile = ReadProfile(Dxf);

        // the entity of the other layer is left out; the sort puts the highest entity first, the bottom last
        Assert.Equal(4, profile.Entities.Count);
        Assert.Equal(new float[] { 30, 30, 0 }, Assert.IsType<OGLLine>(profile.Entities[0]).Vertex1);
        Assert.IsType<OGLArc>(profile.Entities[1]);
        Assert.Equal(new float[] { 0, 0, 0 }, Assert.IsType<OGLLine>(profile.Entities[3]).Vertex1);
        Assert.True(profile.EndPointOrigin());

        // Moving the bottom line's start from x 0 to x 5 opens the contour, so EndPointOrigin is
        // false.
        ToolProfile open = ReadProfile(Dxf.Replace("10\n0\n20\n0\n30\n0\n11\n40", "10\n5\n20\n0\n30\n0\n11\n40"));
        Assert.False(open.EndPointOrigin());
    }

    [Fact]
    public void ProfilesAreWrittenAndReadBackWithTheTool()
    {
        ToolProfile profile = ReadProfile(Dxf);
        ToolProfiles profiles = new ToolProfiles();
        profiles[0] = profile;

        StringWriter text = new StringWriter();
        using (XmlWriter writer = XmlWriter.Create(text))
        {
            writer.WriteStartElement("ToolData");
            Assert.True(profiles.Write(writer));
            writer.WriteEndElement();
        }
        ToolProfiles read = new ToolProfiles();
        using (XmlReader reader = XmlReader.Create(new StringReader(text.ToString())))
        {
            // Read starts at the Profiles element that the writer put inside ToolData.
            reader.ReadToFollowing("Profiles");
            Assert.True(read.Read(reader));
        }

        Assert.Equal(Color.Red.ToArgb(), read[0].ProfileColor.ToArgb());
        Assert.Equal(4, read[0].Entities.Count);
        OGLArc arc = Assert.IsType<OGLArc>(read[0].Entities[1]);
        // The arc comes back as written: centre 30, 20, 0, radius 10, angles 0 to 90.
        Assert.Equal(new float[] { 30, 20, 0, 10, 0, 90 }, new[] { arc.CenterX, arc.CenterY, arc.CenterZ, arc.Radius, arc.StartAngle, arc.EndAngle });
        // Index 1 was never set and reads back as null.
        Assert.Null(read[1]);
    }
}
