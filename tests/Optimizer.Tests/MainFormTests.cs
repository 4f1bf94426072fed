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
