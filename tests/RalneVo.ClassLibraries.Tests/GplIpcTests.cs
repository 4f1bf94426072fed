/*
 * Tests the named channels that carry short-integer buffers between processes. Each test points
 * GPLIPC_DIR at a fresh temporary folder so that its channels cannot meet another test's, and
 * deletes the folder at the end. One test starts GplRuntime.exe with that folder and polls for its
 * answer to a start command. The other uses a writer and a reader on one name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using RalneVo.ClassLibraries;
using Xunit;

public class GplIpcTests
{
    /// <summary>Channels of this test only: a folder of its own, which the runtime stand-in inherits</summary>
    static string UseOwnChannelFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "GplIpcTests" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GPLIPC_DIR", folder);
        return folder;
    }

    /// <summary>The GPL runtime stand-in: beside the tests, else where the solution builds it</summary>
    static string RuntimeStandIn()
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GplRuntime.exe");
        // Walks up from the output folder, trying each ancestor's build path, until the file
        // exists or the root is passed; if nothing is found, the last path tried is returned.
        for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); !File.Exists(path) && dir != null; dir = dir.Parent)
            path = Path.Combine(dir.FullName, "stubs", "GplRuntime", "bin", "Debug", "net48", "GplRuntime.exe");
        return path;
    }

    [Fact]
    public void StartSentOnTheBoardChannelIsAnsweredByTheRuntime()
    {
        string folder = UseOwnChannelFolder();
        var info = new ProcessStartInfo(RuntimeStandIn(), "0") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        // Set on the child explicitly, so the runtime opens its channels in this test's folder.
        info.EnvironmentVariables["GPLIPC_DIR"] = folder;
        Process runtime = Process.Start(info);
        try
        {
            Assert.StartsWith("GPL runtime stand-in ready", runtime.StandardOutput.ReadLine());
            var board = new GplIpc(false);
            board.SetName("0:CncBoardMessage");
            var answer = new GplIpc(false);
            answer.SetName("0:GplMessage");
            bool answered = false;
            answer.OnIpc += () => answered = true;

            // VAL_START as BeamBoard's IpcComm writes it: the number, NUL-padded, one byte a character
            byte[] bytes = new byte[1024];
            bytes[0] = (byte)'1';
            short[] command = new short[512];
            // The channel carries shorts, so the 1024 bytes are copied raw into 512 shorts, two
            // bytes to a short.
            Buffer.BlockCopy(bytes, 0, command, 0, bytes.Length);
            board.SendData(0, ref command[0], command.Length);

            // Up to 1000 polls 10 ms apart, about ten seconds; Check is what lets the OnIpc
            // handler fire.
            for (int i = 0; i < 1000 && !answered; i++)
            {
                System.Threading.Thread.Sleep(10);
                answer.Check();
            }
            Assert.True(answered);
            short[] data = new short[512];
            answer.WaitData(ref data[0], data.Length);
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            // Only the first 256-byte field of the answer is compared, with its NUL padding
            // trimmed.
            Assert.Equal("0;;2", Encoding.ASCII.GetString(bytes, 0, 256).TrimEnd('\0'));   // MS_ONSTART
        }
        finally
        {
            runtime.Kill();
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void MessageIsTakenOnceTheLatestWinsAndIntsKeepAllBits()
    {
        string folder = UseOwnChannelFolder();
        try
        {
            var writer = new GplIpc(false);
            writer.SetName("3:Alive");
            var reader = new GplIpc(false);
            reader.SetName("3:Alive");
            int raised = 0;
            reader.OnIpc += () => raised++;
            int value;

            Assert.False(reader.Test(out value));
            writer.Send(0, 70000);
            writer.Send(0, -123456);
            reader.Check();
            // Two sends before one Check raise the event once.
            Assert.Equal(1, raised);
            Assert.True(reader.Test(out value));
            // Only the later value is kept; 70000 and -123456 both need more than 16 bits.
            Assert.Equal(-123456, value);
            // The previous Test took the message, so neither a second Test nor a second Check
            // finds anything.
            Assert.False(reader.Test(out value));
            reader.Check();
            Assert.Equal(1, raised);

            // a shorter reader buffer takes the start of a longer message
            short[] sent = { 1, 2, 3, 4 };
            writer.SendData(0, ref sent[0], sent.Length);
            short[] got = new short[3];
            // Asks for 2 of the 4 shorts sent; the third element stays 0, so nothing past the
            // requested length is written.
            reader.WaitData(ref got[0], 2);
            Assert.Equal(new short[] { 1, 2, 0 }, got);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
