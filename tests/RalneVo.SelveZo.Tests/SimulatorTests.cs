/*
 * Tests of the 3D simulator control. Behind builds a Simulator and requires the Loaded state after
 * Inizializza. The tests read the world named by Simul3D.ini, save and reload settings, drive
 * joints and pieces through GPL command strings, and feed axis data over the AXISDATA channel.
 * IPCDisabled is static and keeps its last value between tests; only the last test sets it to
 * false, with GPLIPC_DIR pointing at a temporary folder.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Axddd;
using RalneVo.ClassLibraries;
using RalneVo.SelveZo;
using Xunit;

public class SimulatorTests
{
    // The hardware key stand-in answers "no key": each test below begins behind the key check,
    // with the loading that the constructor runs only when a key is present.
    static Simulator Behind(bool ipcDisabled)
    {
        // Set before the constructor runs, because the value is static and stays for later tests.
        Simulator.IPCDisabled = ipcDisabled;
        var sim = new Simulator();
        sim.Inizializza();
        Assert.Equal(Simulator.LoadingState.Loaded, sim.LoadingStatus);
        return sim;
    }

    [Fact]
    public void WithoutKeyTheSimulatorDoesNotLoad()
    {
        Simulator.IPCDisabled = true;
        var sim = new Simulator();
        // Without Inizializza, LoadWorld fails and no child control, such as the world view, is
        // added.
        Assert.Equal(Simulator.LoadingState.KeyNotFound, sim.LoadingStatus);
        Assert.False(sim.LoadWorld());
        Assert.Empty(sim.Controls);
    }

    // The simulator's start loads the world that the shipped Simul3D.ini names, so the views have a model to look at
    [Fact]
    public void WorldLoadsFromShippedSimul3DIni()
    {
        var sim = Behind(true);
        var world = (AxSimulation)sim.Controls[0];    // the joints of Albatros/System/Model/machine.xml
        // CreateHandle gives a non-negative handle for each joint the model holds.
        Assert.True(world.CreateHandle("AxisX") >= 0);
        Assert.True(world.CreateHandle("AxisB") >= 0);
        Assert.True(sim.ChangeView(0, 90, 0, 0, 0, 0));
    }

    [Fact]
    public void SavedSettingsAreReadBackFromSimul3DIni()
    {
        string ini = Path.Combine(PrinefenIni.GetDirSystem(), "Simul3D.ini");
        // The shipped ini is read first and written back in finally, because SaveSettings
        // overwrites it.
        string shipped = File.ReadAllText(ini);
        try
        {
            var sim = Behind(true);
            sim.TimerPeriod = 40;
            sim.Precision = 0.5;
            sim.SpeedManagementEnabled = true;
            sim.CollisionsManagementEnabled = false;
            Assert.True(sim.SaveSettings());

            // A second Simulator reads the saved values back through Inizializza.
            var again = Behind(true);
            Assert.Equal(40, again.TimerPeriod);
            Assert.Equal(0.5, again.Precision);
            Assert.True(again.SpeedManagementEnabled);
            Assert.False(again.CollisionsManagementEnabled);
            Assert.True(again.LoadWorld());    // the world and axis map are still there
        }
        finally
        {
            File.WriteAllText(ini, shipped);
        }
    }

    [Fact]
    public void CommandsOfTheProgramMoveJointsAndMakePieces()
    {
        var sim = Behind(true);
        Assert.True(sim.LoadWorld());
        var world = (AxSimulation)sim.Controls[0];
        string response = "";

        // SimulatorCtrl.MoveQuote writes numbers in the user's culture: "250,5" and "250.5" alike.
        Assert.True(sim.CmdFromGPL("AxisX;MoveQuote;250,5;12", ref response));
        // The comma form is parsed as 250.5.
        Assert.Equal(250.5, world.GetPos(world.CreateHandle("AxisX")));
        Assert.True(sim.CmdFromGPL("AxisB;MoveSetQuote;180;0", ref response));
        // Rotary axes are given in degrees and stored in radians: 180 / 57.3 is about 3.1414,
        // compared to 9 places.
        Assert.Equal(180 / 57.3, world.GetPos(world.CreateHandle("AxisB")), 9);

        // SimulatorCtrl.AddPiece: the colours themselves hold '#'.
        Assert.True(sim.CmdFromGPL("SetPiece;Telaio.pezzo#FF8000,1#000000,1#000000,1#0,1#P1,0;1000#500#20#1;10#20#30", ref response));
        var piece = (AxSimulation.Body)world.GetBody("P1");
        // The first colour in the piece text, FF8000, becomes the body's diffuse colour.
        Assert.Equal(0xFF8000, ((AxSimulation.Appearance)piece.Appearance).Diffuse);
        // The last of the three position values, 30, is read from element 11 of the body's
        // absolute transform.
        Assert.Equal(30.0, ((AxSimulation.Matrix)piece.GetAbsoluteTransform()).Values[11]);
        Assert.True(sim.CmdFromGPL("RemovePiece;P1;0;0", ref response));
        Assert.Null(world.GetBody("P1"));

        // An axis the model lacks fails the command, and the response names that axis.
        Assert.False(sim.CmdFromGPL("AxisQ;MoveQuote;1;1", ref response));
        Assert.Contains("AxisQ", response);
    }

    [Fact]
    public void AxisDataFromGplMovesJointsInSimulatorUnits()
    {
        // A unique folder for the channel, removed in finally together with the variable.
        string dir = Path.Combine(Path.GetTempPath(), "SelveZoTests" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GPLIPC_DIR", dir);
        try
        {
            var sim = Behind(false);
            Assert.True(sim.LoadWorld());
            Assert.True(sim.Start());
            var world = (AxSimulation)sim.Controls[0];
            int x = world.CreateHandle("AxisX"), b = world.CreateHandle("AxisB");

            // The GPL runtime's side of the AXISDATA channel: per axis (Simul3D.ini order X, B) position, feed.
            var runtime = new GplIpc(false);
            runtime.SetName("AXISDATA");
            var message = new MemoryStream();
            var writer = new BinaryWriter(message);
            writer.Write(1500.0); writer.Write(12f);    // mm, m/min
            writer.Write(90.0); writer.Write(6f);       // degrees, degrees/min
            // Each axis takes a double and a float, 12 bytes, so the two axes fill 24 bytes. These
            // are copied into 12 shorts, the unit SendData counts in.
            short[] data = new short[12];
            Buffer.BlockCopy(message.ToArray(), 0, data, 0, 24);
            runtime.SendData(0, ref data[0], data.Length);

            DateTime end = DateTime.Now.AddSeconds(10);
            // Delivery is asynchronous, so the loop pumps Windows messages until X moves, for 10
            // seconds at most.
            while (world.GetPos(x) == 0 && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.Equal(1500.0, world.GetPos(x));
            // Feed per minute becomes feed per second: 12 m/min times 16.66666667 is about 200
            // mm/s.
            Assert.Equal(12 * 16.66666667, world.GetVel(x), 6);   // mm/s
            Assert.Equal(90 / 57.3, world.GetPos(b), 9);          // radians
            Assert.Equal(6 / 57.3, world.GetVel(b), 9);
            Assert.True(sim.End());
        }
        finally
        {
            Environment.SetEnvironmentVariable("GPLIPC_DIR", null);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }
    }
}
