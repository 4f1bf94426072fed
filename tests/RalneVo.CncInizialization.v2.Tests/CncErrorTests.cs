/*
 * Tests the CNC error link. Each test instance points GPLIPC_DIR at a new temporary folder, so the
 * entry published by a CNC program one test starts is not seen by another. The first test starts
 * the CNC program found beside the test binaries and waits for its ready line. It then connects,
 * reads a module name and checks that an error line written to the program's input comes back
 * through NewError. The second test expects the connection to fail when no program runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Threading;
using RalneVo.CncInizialization.v2;
using Xunit;

public class CncErrorTests
{
    public CncErrorTests()
    {
        // the CNC program's entry stays between this test and the stand-in it starts
        Environment.SetEnvironmentVariable("GPLIPC_DIR", Path.Combine(Path.GetTempPath(), "CncErrorTests" + Guid.NewGuid().ToString("N")));
    }

    [Fact]
    public void InitConnectionReachesTheCncAndItsErrorsReachTheSubscriber()
    {
        // the CNC program stand-in beside the tests; "ready" once it has published its object
        var info = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Albatros.exe"), "Head1 Head2")
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        Process cnc = Process.Start(info);
        try
        {
            string line;
            // Output lines before "ready" are skipped. If the process ends first, ReadLine gives
            // null and the assert below fails instead of the loop waiting forever.
            while ((line = cnc.StandardOutput.ReadLine()) != null && line != "ready") { }
            Assert.Equal("ready", line);
            var error = new CncError { Albatros32 = true };
            var received = new ManualResetEvent(false);
            string got = null;
            error.NewError += (add, nMod, task, code, msg, numInfo) =>
            {
                // The fields are joined with spaces, so the line "error 1 T3 12 Emergency stop" is
                // expected as "True 1 T3 12 Emergency stop", with the add flag first.
                got = add + " " + nMod + " " + task + " " + code + " " + msg;
                received.Set();
            };

            Assert.True(error.InitConnection());
            // Module index 1 gives the second program argument, Head2.
            Assert.Equal("Head2", error.ModuleName(1));
            Assert.True(error.StartNotify());
            cnc.StandardInput.WriteLine("error 1 T3 12 Emergency stop");

            // The event may come on another thread, so the test waits on the event for up to ten
            // seconds instead of reading got at once.
            Assert.True(received.WaitOne(10000));
            Assert.Equal("True 1 T3 12 Emergency stop", got);
            Assert.True(error.TerminateConnection());
            Assert.Null(error.AlbatrosObject);
        }
        finally
        {
            // The process is asked to quit and is killed if it has not exited within five seconds.
            // Channels are dropped so later tests start with none.
            cnc.StandardInput.WriteLine("quit");
            if (!cnc.WaitForExit(5000))
                cnc.Kill();
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
                ChannelServices.UnregisterChannel(channel);
        }
    }

    [Fact]
    public void InitConnectionIsFalseWhenNoCncRunsOrCanBeStarted()
    {
        var error = new CncError();
        try
        {
            Assert.False(error.InitConnection());
            Assert.Null(error.AlbatrosObject);
            // Without a connection, ModuleName is expected to give an empty string rather than
            // throw.
            Assert.Equal("", error.ModuleName(0));
        }
        finally
        {
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
                ChannelServices.UnregisterChannel(channel);
        }
    }
}
