/*
 * Runs the key-check window on a real message loop and checks that, with no licence key present,
 * it disposes itself and leaves no licence files in either folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CheckOptimKey;
using Xunit;

public class MainFormTests
{
    [Fact]
    public void WithoutCodeMeterTheCheckRefusesAndTheFormClosesByItself()
    {
        var form = new MainForm();
        Application.Run(form);

        Assert.True(form.IsDisposed);
        foreach (string dir in new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(Application.ExecutablePath) })
            Assert.Empty(Directory.GetFiles(dir, "ArdisLicense*"));
    }
}
