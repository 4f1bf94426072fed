// The machine jobs of BeamBoard run as Program.Main runs them: behind its own key check (Program.TestaChiave), then the
// connection to the CNC program (its stand-in stubs/Albatros, started here with its input kept to report messages),
// then the main window on its own UI thread. The GPL runtime stand-in (stubs/GplRuntime GplModule) serves the other end
// of the GplIpc channels in this process, from a channel folder of this run. Modal boxes are closed and counted.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Windows.Forms;
using BeamBoard;
using GplRuntime;
using Xunit;

namespace BeamBoard.Tests
{
    public sealed class MachineHarness : IDisposable
    {
        public const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public readonly GplModule Gpl;
        public BeamMainForm Form;
        public readonly Process Cnc;
        private readonly List<string> mCncOutput = new List<string>();
        private readonly Thread mUi, mPlc, mBoxes;
        private volatile bool mStop;
        private int mBoxCount;
        private readonly HashSet<Form> mSeen = new HashSet<Form>();

        /// <summary>Answers the program's own modal dialogs as a user would, on the dialog's thread</summary>
        public Action<Form> Dialog;

        public MachineHarness()
        {
            string dir = Path.Combine(Path.GetTempPath(), "MachineJobs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("GPLIPC_DIR", dir);
            // the language of non-Unicode programs, which Windows keeps for IpcComm's list data, in a machine registry of this run
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
            using (Microsoft.Win32.RegistryKey language = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Nls\Language"))
                language.SetValue("Default", "0409");
            // Program.Main's first steps: its helpers, its language tables, the language, then its key check
            Type program = typeof(BeamMainForm).Assembly.GetType("BeamBoard.Program");
            program.GetField("Funzioni", Any).SetValue(null, new FunzioniGlobali());
            for (int table = 1; table <= 3; table++)
            {
                FieldInfo field = program.GetField("OptiErrors" + table, Any);
                object errors = Activator.CreateInstance(field.FieldType, true);
                field.FieldType.GetMethod(table == 1 ? "LoadFileError" : "LoadFileError" + table, Any).Invoke(errors, null);
                field.SetValue(null, errors);
            }
            program.GetField("AG_sLingua", Any).SetValue(null, RalneVo.ClassLibraries.TpaIni.GetIniStringInSection("Tpa", "Language", ""));
            Assert.True((bool)program.GetMethod("TestaChiave", Any).Invoke(null, null), "the key check refuses the start");
            Cnc = StartCnc();
            Gpl = new GplModule(0);
            mPlc = new Thread(() => { for (int tick = 0; !mStop; tick++) { lock (Gpl) Gpl.Poll(); if (tick % 100 == 0) Gpl.Beat(); Thread.Sleep(10); } });
            mPlc.IsBackground = true;
            mPlc.Start();
            mBoxes = new Thread(CloseBoxes);
            mBoxes.IsBackground = true;
            mBoxes.Start();
            ManualResetEvent shown = new ManualResetEvent(false);
            Exception failure = null;
            mUi = new Thread(() =>
            {
                try
                {
                    program.GetMethod("ManageAlbatrosObject", Any).Invoke(null, null);
                    Form = new BeamMainForm();
                    Form.Shown += (s, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    shown.Set();
                }
            });
            mUi.SetApartmentState(ApartmentState.STA);
            mUi.IsBackground = true;
            mUi.Start();
            bool opened = shown.WaitOne(120000) && failure == null;
            if (!opened)
            {
                mStop = true;
                Cnc.Kill();
            }
            Assert.True(opened, "the main window does not open: " + failure);
        }

        /// <summary>The CNC program's stand-in, on the entry that it publishes in the temporary folder</summary>
        private Process StartCnc()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Albatros.exe") + "\" M1");
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            Process cnc = Process.Start(start);
            cnc.OutputDataReceived += (s, e) => { lock (mCncOutput) mCncOutput.Add(e.Data); };
            cnc.BeginOutputReadLine();
            Assert.True(WaitForCnc("ready", 30), "the CNC program does not start");
            return cnc;
        }

        /// <summary>Waits for a line that the CNC program prints</summary>
        public bool WaitForCnc(string line, int seconds)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
                lock (mCncOutput)
                    if (mCncOutput.Exists(l => l != null && l.StartsWith(line)))
                        return true;
            return false;
        }

        /// <summary>The modal boxes shown so far</summary>
        public int Boxes
        {
            get { return mBoxCount; }
        }

        private void CloseBoxes()
        {
            while (!mStop)
            {
                Thread.Sleep(200);
                try
                {
                    foreach (Form box in new List<Form>(SnapshotOpenForms()))
                    {
                        Action<Form> dialog = Dialog;
                        if (!box.Modal || !box.IsHandleCreated || mSeen.Contains(box))
                            continue;
                        if (box.GetType().Name == "MessageBoxForm")
                        {
                            Interlocked.Increment(ref mBoxCount);
                            box.BeginInvoke(new MethodInvoker(box.Close));
                        }
                        else if (dialog != null)
                            box.BeginInvoke(new MethodInvoker(() => dialog(box)));
                        else
                            continue;
                        mSeen.Add(box);
                    }
                }
                catch (Exception)
                {
                    // the list of forms, or a box in it, changed while it was read: the closer goes on with the next look
                }
            }
        }

        private static IEnumerable<Form> SnapshotOpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form f in Application.OpenForms)
                forms.Add(f);
            return forms;
        }

        /// <summary>Runs an action on the window's thread, as a user's click runs</summary>
        public void OnUi(Action action)
        {
            Form.Invoke(new MethodInvoker(() => action()));
        }

        /// <summary>Opens a ribbon tab as the user does, checks it, and goes back to the Lister tab</summary>
        public void OnTab(DevComponents.DotNetBar.RibbonTabItem tab, Action check)
        {
            OnUi(() => Form.ribbonControl1.SelectedRibbonTabItem = tab);
            try
            {
                check();
            }
            finally
            {
                OnUi(() => Form.ribbonControl1.SelectedRibbonTabItem = Form.TabMachine);
            }
        }

        public static object Field(object owner, string name)
        {
            Type t = owner as Type ?? owner.GetType();
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null)
                    return f.GetValue(owner is Type ? null : owner);
            }
            throw new MissingFieldException(name);
        }

        public static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, Any).Invoke(owner, args);
        }

        /// <summary>Waits (ten seconds unless told) for a condition that the window's thread makes true</summary>
        public bool WaitFor(Func<bool> condition, int seconds = 10)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
            {
                bool ok = false;
                OnUi(() => ok = condition());
                if (ok)
                    return true;
            }
            return false;
        }

        public void Dispose()
        {
            try
            {
                // a close that the program refuses leaves the window's thread running, which the test domain cannot unload
                OnUi(() =>
                {
                    Form.Close();
                    Application.ExitThread();
                });
            }
            catch (Exception)
            {
                // the window has already gone
            }
            mUi.Join(10000);
            mStop = true;
            Cnc.StandardInput.WriteLine("quit");
            if (!Cnc.WaitForExit(10000))
                Cnc.Kill();
            IChannel tcp = ChannelServices.GetChannel("tcp");
            if (tcp != null)
                ChannelServices.UnregisterChannel(tcp);
        }
    }
}
