/*
 * Checks that Line loads the shipped configuration. That configuration holds one machine with ID
 * 1, and its axes, devices and display settings carry the values given there. When a language is
 * passed to the Line, the machine's message comes from that language if it has the text's ID;
 * otherwise the message comes from the configuration itself.
 */
using System.IO;
using System.Linq;
using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;
using Xunit;

public class LineTests
{
    [Fact]
    public void ShippedConfigurationLoadsMachinesAxesAndDevices()
    {
        Line line = new Line();
        line.Load();

        Assert.False(line.DigSynVerticalTab);
        Assert.False(line.UseTabImage);
        // Assert.Single also proves there is exactly one machine, and its key 1 matches its ID.
        Machine m = Assert.Single(line.Machines.Values);
        Assert.Equal(1, line.Machines.Keys[0]);
        Assert.Equal(1, m.ID);
        Assert.Equal(0, m.Module);
        Assert.Equal("M1", m.Name);
        Assert.Equal("Saw", m.Message);
        Assert.True(m.Enabled);
        Assert.Equal(new[] { 1, 10, 1 }, new[] { m.ToolMin, m.ToolMax, m.NumGroups });
        Assert.Equal(new[] { 2, 2, 0, 500 }, new[] { m.MessageRows, m.ErrorRows, m.FlashingMessage, m.FlashingErrCyc });

        // Axes keep the order X, Y, Z, and each one refers back to its machine.
        Assert.Equal(new[] { "X", "Y", "Z" }, m.AxisArray.Select(a => a.Name));
        Assert.Equal(new[] { 1, 2, 3 }, m.AxisArray.Select(a => a.MatrixLine));
        Assert.Equal(new[] { 1, 1, 2 }, m.AxisArray.Select(a => a.SynLine));
        Assert.Equal(new[] { 3, 3, 2 }, m.AxisArray.Select(a => a.Decimals));
        Assert.Equal(AxisTypeEnum.ANALOGICO, m.AxisArray[0].Type);
        Assert.NotEqual(AxisTypeEnum.ANALOGICO, m.AxisArray[2].Type);
        Assert.All(m.AxisArray, a => { Assert.Same(m, a.Machine); Assert.Equal(AxisUM.MM, a.UnitOfMeasure); Assert.True(a.Visible); });

        Assert.Equal(new[] { 1, 2 }, m.Inputs.Select(d => d.MatrixLine));
        Assert.Equal(new[] { 3, 4 }, m.Outputs.Select(d => d.MatrixLine));
        Assert.Equal(new[] { 13, 14 }, m.FlagSwitches.Select(d => d.MatrixLine));
        Assert.Equal(new[] { 51 }, m.Selectors.Select(d => d.MatrixLine));
        Assert.Equal(new[] { 60, 71 }, m.FlagBits.Select(d => d.MatrixLine));

        // Pusher is the first flag switch. It is saved in the list and shown on the synopt page,
        // while the second flag switch is not saved. The first input has no page and needs pass
        // level 3.
        Device pusher = m.FlagSwitches[0];
        Assert.Equal("Pusher", pusher.Name);
        Assert.True(pusher.Notificable);
        Assert.Equal(0, pusher.PassLevel);
        Assert.True(pusher.Visible);
        Assert.True(pusher.SaveInList);
        Assert.Equal("synopt", pusher.Page);
        Assert.False(m.FlagSwitches[1].SaveInList);
        Assert.False(m.Inputs[0].Notificable);
        Assert.Equal(3, m.Inputs[0].PassLevel);
        Assert.Equal("", m.Inputs[0].Page);
        Assert.Equal(9999, m.Selectors[0].Max);
        Assert.Equal(Device.DeviceKind.Selector, m.Selectors[0].Kind);
    }

    [Fact]
    public void TextsComeFromTheLanguageTheLineIsGivenElseFromTheFile()
    {
        // A new file name on each run keeps runs from reading each other's language file.
        string file = Path.Combine(Path.GetTempPath(), "dbconftest" + System.Guid.NewGuid().ToString("N") + ".lng");
        File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><lang name=\"ENU\"><m id=\"1\">Beam saw</m></lang>");
        PrinefenLanguage lang = new PrinefenLanguage();
        Assert.True(lang.OpenRead(file));
        Line line = new Line(lang);
        line.Load();
        // The language has text for ID 1, so machine 1's message becomes Beam saw instead of the
        // configured Saw.
        Assert.Equal("Beam saw", line.Machines[1].Message);

        // The same file is rewritten with only ID 2 and reopened, which leaves no text for ID 1.
        // The message then falls back to the configuration.
        File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><lang name=\"ENU\"><m id=\"2\">Other</m></lang>");
        Assert.True(lang.OpenRead(file));
        line = new Line(lang);
        line.Load();
        Assert.Equal("Saw", line.Machines[1].Message);
        File.Delete(file);
    }
}
