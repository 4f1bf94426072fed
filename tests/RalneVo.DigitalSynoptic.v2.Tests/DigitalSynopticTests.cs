/*
 * Checks the digital synoptic against the shipped machine configuration. ShowShippedMachine loads
 * the line and shows its only machine at a given password level. Find, FindControl and Raise
 * locate devices and controls and call protected event methods by reflection, so the tests can act
 * as a user without a shown form. One test sends device changes over the runtime's channels and
 * reads the statuses back into the synoptic. One test checks which page each device is placed on.
 * One test checks that user actions raise DeviceChange or DeviceDoubleClick, while controls show
 * only the values set on the devices.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GplRuntime;
using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;
using Xunit;

public class DigitalSynopticTests
{
    static DigitalSynoptic ShowShippedMachine(int passwordLevel)
    {
        Line line = new Line();
        line.Load();
        DigitalSynoptic syn = new DigitalSynoptic();
        syn.PasswordLevel = passwordLevel;
        syn.Init();
        syn.ShowMachine(line.Machines.Values[0]);
        return syn;
    }

    static DeviceStruct Find(ArrayList list, int matrixLine)
    {
        // Single throws if no device, or more than one device, has that matrix line.
        return list.Cast<DeviceStruct>().Single(d => d.Device.MatrixLine == matrixLine);
    }

    static T FindControl<T>(Control parent, string text) where T : Control
    {
        // The search is depth-first: a child's whole subtree is searched before the next sibling,
        // and the first control matching both type and text wins.
        foreach (Control c in parent.Controls)
        {
            if (c is T && c.Text == text)
                return (T)c;
            T found = FindControl<T>(c, text);
            if (found != null)
                return found;
        }
        return null;
    }

    static void Raise(Control c, string method)
    {
        // On... methods are protected, so they are found by name through reflection. This throws
        // if the control's type has no such instance method.
        c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
    }

    [Fact]
    public void DeviceValuesWrittenFromTheSynopticComeBackFromTheGplRuntime()
    {
        string dir = Path.Combine(Path.GetTempPath(), "GplIpc-" + Guid.NewGuid());
        // Each run gets a new GPLIPC_DIR for the runtime's channels. The variable is cleared and
        // the folder deleted in finally.
        Environment.SetEnvironmentVariable("GPLIPC_DIR", dir);
        try
        {
            DigitalSynoptic syn = ShowShippedMachine(9);
            GplModule gpl = new GplModule(0);

            // The board's ends of the module's device channels, used as BeamBoard's IpcSyn uses them.
            GplIpc write = new GplIpc(false);
            write.SetName("0:DeviceWrite");
            GplIpc status = new GplIpc(false);
            status.SetName("0:DeviceStatus");
            syn.DeviceChange += (dev, val) =>
            {
                short[] s = new short[6];
                Buffer.BlockCopy(BitConverter.GetBytes(dev.MatrixLine).Concat(BitConverter.GetBytes(val)).ToArray(), 0, s, 0, 12);
                write.SendData(0, ref s[0], s.Length);
            };
            Action receive = () =>
            {
                short[] s = new short[512];
                Assert.True(status.TestData(ref s[0], s.Length), "no device status from the runtime");
                double[] values = new double[128];
                Buffer.BlockCopy(s, 0, values, 0, 1024);
                foreach (DeviceStruct d in syn.synoptDevices.Cast<DeviceStruct>().Concat(syn.devices.Cast<DeviceStruct>()))
                {
                    // A digital device is on only when its value is exactly 1. Other devices take
                    // the value as it is.
                    if (d.Type == DeviceStruct.DeviceType.DIGITAL)
                        d.On = values[d.Device.MatrixLine - 1] == 1;
                    else
                        d.Value = values[d.Device.MatrixLine - 1];
                }
            };

            Raise(FindControl<CheckBox>(syn, "Pusher"), "OnClick");
            gpl.Poll();
            // The selector's TrackBar has no text, so it is found as the single TrackBar next to
            // the label reading "Cut row: 0".
            TrackBar track = FindControl<Label>(syn, "Cut row: 0").Parent.Controls.OfType<TrackBar>().Single();
            track.Value = 120;
            Raise(track, "OnScroll");
            gpl.Poll();
            receive();

            // lines 13 (Pusher), 14 (Lights), 51 (Cut row), 4 (Vacuum pump)
            Assert.Equal(new[] { 1.0, 0.0, 120.0, 0.0 }, new[] { 13, 14, 51 }.Select(l => Find(syn.synoptDevices, l).Value).Concat(new[] { Find(syn.synoptDevices, 4).Value }));
            Assert.True(FindControl<CheckBox>(syn, "Pusher").Checked);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GPLIPC_DIR", null);
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void DevicesStandOnThePagesTheConfigurationGives()
    {
        DigitalSynoptic syn = ShowShippedMachine(0);

        // At level 0 the synoptic page holds the outputs, flag switches, selector and flag bits,
        // and the devices page holds the two inputs. The three other lists stay empty.
        Assert.Equal(new[] { 3, 4, 13, 14, 51, 60, 71 }, syn.synoptDevices.Cast<DeviceStruct>().Select(d => d.Device.MatrixLine).OrderBy(l => l));
        Assert.Equal(new[] { 1, 2 }, syn.devices.Cast<DeviceStruct>().Select(d => d.Device.MatrixLine).OrderBy(l => l));
        Assert.Empty(syn.diagnDevices);
        Assert.Empty(syn.armDevices);
        Assert.Empty(syn.bancoDevices);
        Assert.Equal(DeviceStruct.DeviceType.ANALOG, Find(syn.synoptDevices, 51).Type);
        Assert.Equal(DeviceStruct.DeviceType.DIGITAL, Find(syn.synoptDevices, 13).Type);

        // The host takes the first control for the page tabs and removes one of at least two.
        SuperTabControl tabs = Assert.IsType<SuperTabControl>(syn.Controls[0]);
        Assert.Equal(new[] { "Synoptic", "Devices" }, tabs.Tabs.Select(t => t.Text));
    }

    [Fact]
    public void UserActionsAskTheChangeAndValuesShowOnTheControls()
    {
        DigitalSynoptic syn = ShowShippedMachine(0);
        var changes = new System.Collections.Generic.List<Tuple<int, double>>();
        var clicks = new System.Collections.Generic.List<Tuple<int, bool>>();
        syn.DeviceChange += (dev, val) => changes.Add(Tuple.Create(dev.MatrixLine, val));
        syn.DeviceDoubleClick += (dev, val) => clicks.Add(Tuple.Create(dev.MatrixLine, val));

        DeviceStruct pusher = Find(syn.synoptDevices, 13);
        CheckBox check = FindControl<CheckBox>(syn, "Pusher");
        Raise(check, "OnClick");
        // A click only asks for the opposite of the current state. Off asks for 1.0; after On is
        // set, the second click asks for 0.0.
        Assert.False(check.Checked);           // shown only once the runtime gives the value
        pusher.On = true;
        Assert.Equal(1, pusher.Value);
        Assert.True(check.Checked);
        Raise(check, "OnClick");

        DeviceStruct emergency = Find(syn.devices, 1);
        // Setting Value to 1 on a digital device turns it on, just as setting On gave Value 1
        // above.
        emergency.Value = 1;
        Assert.True(emergency.On);
        Raise(FindControl<Label>(syn, "Emergency"), "OnDoubleClick");

        Assert.Equal(new[] { Tuple.Create(13, 1.0), Tuple.Create(13, 0.0) }, changes);
        Assert.Equal(new[] { Tuple.Create(1, true) }, clicks);
    }
}
