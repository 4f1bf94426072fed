using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using GplRuntime;
using Optimizer;
using RalneVo.ClassLibraries;
using Xunit;

public class MainFormTests
{
    // the modules' channels stay polled for the life of the process: one folder of channels for all the tests
    static MainFormTests()
    {
        Environment.SetEnvironmentVariable("GPLIPC_DIR", Path.Combine(Path.GetTempPath(), "OptimizerTests" + Guid.NewGuid().ToString("N")));
    }

    static T PumpUntil<T>(Task<T> task)
    {
        DateTime end = DateTime.Now.AddSeconds(20);
        while (!task.IsCompleted && DateTime.Now < end)
            Application.DoEvents();
        return task.Result;
    }

    [Fact]
    public void NewProgramFromTheGplRuntimeIsAnsweredWithTheLicenceRefusal()
    {
        using (var form = new MainForm())
        {
            form.Show();
            // module 0 is the one machine of the shipped line
            var gpl = new GplModule(0);
            string answer = PumpUntil(Task.Run(() => gpl.CommandOptimizer(new[] { "1", "Copy30M", "lj1" }, 15000)));

            Assert.StartsWith("527;", answer);
        }
    }

    // a field that fills all its 256 bytes (the number padded with spaces, no NUL) is still read
    [Fact]
    public void NewProgramWhoseFieldFillsAllItsBytesIsAnswered()
    {
        using (var form = new MainForm())
        {
            form.Show();
            var gpl = new GplModule(0);
            byte[] bytes = new byte[10 * 256];
            System.Text.Encoding.Default.GetBytes("1".PadRight(256), 0, 256, bytes, 0);
            System.Text.Encoding.Default.GetBytes("Copy30M", 0, 7, bytes, 256);
            System.Text.Encoding.Default.GetBytes("lj1", 0, 3, bytes, 512);
            short[] data = new short[bytes.Length / 2];
            Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);
            var command = new GplIpc(false);
            command.SetName("0:GplCommand");
            var state = new GplIpc(false);
            state.SetName("0:PcCommandState");
            short[] answer = new short[128];
            state.TestData(ref answer[0], answer.Length);
            command.SendData(0, ref data[0], data.Length);
            bool answered = PumpUntil(Task.Run(() =>
            {
                for (DateTime end = DateTime.Now.AddSeconds(15); DateTime.Now < end; System.Threading.Thread.Sleep(5))
                    if (state.TestData(ref answer[0], answer.Length))
                        return true;
                return false;
            }));

            Assert.True(answered);
        }
    }

    // behind 010's key check, the first step of a NEWP loads the machine file shipped beside the Optimizer
    [Fact]
    public void NewProgramBehindTheKeyCheckLoadsTheShippedMachine()
    {
        var errors = new RalneVo.OptiCutter.v2.OptiErrors();
        errors.LoadFileError();
        new RalneVo.OptiCutter.v2.TecnoMacchina(errors).CaricaParametriMacchina();

        Assert.Equal(0, errors.NumError);
    }

    [Fact]
    public void CloseSentByTheCncProgramClosesTheWindow()
    {
        var form = new MainForm();
        form.Show();
        var communication = new SinglePrgCommunication { ProgramName = Application.ExecutablePath };
        communication.SendMessage("Close");

        PumpUntil(Task.Run(() => { while (!form.IsDisposed) System.Threading.Thread.Sleep(10); return true; }));
        Assert.True(form.IsDisposed);
    }
}
