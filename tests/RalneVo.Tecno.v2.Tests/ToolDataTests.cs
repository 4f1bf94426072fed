/*
 * Tests of the tool database and outfits. DBTools loads the shipped tool file, and TecnoManager
 * loads outfit 1 and answers tool data by group and position or by tool ID. Outfit reads
 * fixed-size legacy binary records in sequence. The shipped data holds a drill D10 with ID 1001
 * and a blade D300 with ID 1002.
 */
using System.IO;
using RalneVo.Tecno.v2;
using Xunit;

public class ToolDataTests
{
    [Fact]
    public void ShippedToolDatabaseLoadsAndReadsBackEachToolsFields()
    {
        DBTools db = new DBTools();

        Assert.True(db.Load());
        Assert.Equal(2, db.Tools.Count);
        Tool drill = db.Tools[0];
        // Field values are typed objects that must be cast; diameter is an array of six doubles
        // whose first element is the size.
        Assert.Equal(1001, (int)drill["toolID"].Value);
        Assert.Equal("Drill D10", drill["description"].Value);
        Assert.Equal((short)1, drill["codWork"].Value);
        Assert.Equal(new double[] { 10, 0, 0, 0, 0, 0 }, (double[])drill["diameter"].Value);
        Assert.Equal(80.0, ((double[])drill["toolLength"].Value)[0]);
        Assert.Equal(12000, (int)drill["defaultRPM"].Value);
        // The upper-case name finds the same field, so field names are matched regardless of case.
        Assert.Equal("Blade D300", db.Tools[1]["DESCRIPTION"].Value);
    }

    [Fact]
    public void OutfitToolsAnswerTheirParametersByGroupAndPosition()
    {
        TecnoManager tecno = new TecnoManager();

        Assert.True(tecno.LoadTecno(1));
        ToolInfo blade = tecno.GetToolInfo(1, 1, 2);
        Assert.Equal("Blade D300", blade.tool["description"].Value);
        Assert.Equal(300.0, blade.f_fi[0]);
        Assert.Equal(4.0, blade.f_lTool[0]);
        Assert.Equal(6000, blade.maxRPMSpindle);
        Assert.Equal(10.0, tecno.GetToolDiameter(1, 1, 0, 0, 1, 1));
        // GetToolFromId returns the very Tool object the outfit holds.
        Assert.Same(blade.tool, tecno.GetToolFromId(1002));
        // A number from 1000 up is a tool ID, found at its position in the outfit
        Assert.Same(blade, tecno.GetToolInfo(1, 1, 1002));
        // An outfit that the file does not hold is refused
        Assert.False(new TecnoManager().LoadTecno(2));
    }

    [Fact]
    public void AToolIdGivesTheCommentOfTheToolAtItsPositionInTheOutfit()
    {
        TecnoManager tecno = new TecnoManager();

        Assert.True(tecno.LoadTecno(1));
        // 1002 is a tool ID, so the comment is the blade's description.
        Assert.Equal("Blade D300", tecno.GetToolComment(1, 1, 0, 0, 1002));
    }

    [Fact]
    public void ForACustomerWithoutTheNewFourAxisMethodTheBetaDiameterIsTheToolsDiameter()
    {
        TecnoManager tecno = new TecnoManager();
        double diameter = 0;

        Assert.True(tecno.LoadTecno(1));
        // 0 is success, and the diameter is taken from the tool with ID 1002: 300.
        Assert.Equal(0, tecno.LeggiUtensileDiametroBeta(0, 1, 1, 0, 0, 1002, 0, 2, 0, "", "", "", ref diameter));
        Assert.Equal(300.0, diameter);
    }

    [Fact]
    public void LegacyOutfitRecordsOfTheDeclaredSizeAreReadOneAfterAnother()
    {
        MemoryStream file = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(file);
        // Each record is a short outfit number, a 50-character description and 4 × 50 × 30 spaces.
        // The default writer uses UTF-8, so each of these characters takes one byte.
        for (short n = 1; n <= 2; n++)
        {
            writer.Write(n);
            writer.Write(("Outfit " + n).PadRight(50).ToCharArray());
            writer.Write(new string(' ', 4 * 50 * 30).ToCharArray());
        }
        // Two records fill exactly twice Outfit.Size, which makes the record 2 + 50 + 6000 = 6052
        // bytes.
        Assert.Equal(2 * Outfit.Size, file.Length);
        file.Position = 0;
        BinaryReader reader = new BinaryReader(file);

        // Each Read consumes one whole record, so the second call lands on outfit 2.
        Assert.True(new Outfit().Read(reader));
        Outfit second = new Outfit();
        Assert.True(second.Read(reader));
        Assert.Equal(2, second.OutfitNumber);
        Assert.Equal("Outfit 2", second.Description);
    }
}
