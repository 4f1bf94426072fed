/*
 * Connects to a running CNC program through .NET remoting, starting it and its configured helper
 * executables when needed, and re-raises that program's error, cycle-error and message callbacks
 * as events of its own. InitConnection finds or launches the program and reads its automation
 * object from a serialized entry in the GplIpc channel folder. StartNotify then registers an
 * ErrorNotify sink with that object and starts the optimizer and the CUSTOMEXE programs. Setting
 * mObjError moves the three event subscriptions to the new sink. TerminateConnection unregisters
 * the sink, restores the window visibility read at connect time, asks the started helpers to close
 * and kills the auxiliary processes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System.Collections;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using RalneVo.ClassLibraries;  // TpaIni, SinglePrgCommunication

#nullable disable

namespace RalneVo.CncInizialization.v2
{
    public class CncError
    {
        /// <summary>
        /// Backing field of mObjError; assign through the property so the event handlers are
        /// attached and detached together with the sink.
        /// </summary>
        private ErrorNotify _mObjError;
        /// <summary>
        /// Value returned by Notify when mAlbatros32 is set, handed back to UnNotify in place of
        /// the sink.
        /// </summary>
        private int mObjErrorID;
        /// <summary>
        /// Visible value read when the automation object was obtained, written back by
        /// TerminateConnection.
        /// </summary>
        private bool mInitialVisibleState;
        /// <summary>
        /// Set by InitConnection only when an automation object was obtained; most calls on the
        /// remote object are skipped while it is false.
        /// </summary>
        private bool mMelvaraAppConnected;
        private object mAlbatrosApplication;
        /// <summary>
        /// Process returned by the latest launch in RunProcess; CreateCustomExe restores it
        /// afterwards so it keeps referring to the optimizer launch.
        /// </summary>
        private Process mOptimizer;
        /// <summary>
        /// True when the last RunProcess found the program already running; DestroyOptimize sends
        /// Close only when it is false, that is when this instance started the optimizer.
        /// </summary>
        private bool mAlreadyRun;
        private bool mAlbatros24;
        /// <summary>
        /// Selects the calling style for Notify and UnNotify: the sink by reference when false, or
        /// Notify read as a getter that returns an ID, which UnNotify then takes, when true.
        /// </summary>
        private bool mAlbatros32;
        /// <summary>
        /// Executable name without extension run by CreateOptimize and closed by DestroyOptimize;
        /// it becomes OptimizerSim once optimizer arguments are given and keeps that value
        /// afterwards.
        /// </summary>
        private string mOptimizeName;

        /// <summary>
        /// Show commands passed to the remote Show method; the values are those of the Win32
        /// ShowWindow constants with the same names.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_NORMAL = 1;
        private const int SW_MAXIMIZE = 3;
        private const int SW_SHOW = 5;
        private const int SW_MINIMIZE = 6;
        private const int SW_RESTORE = 9;
        /// <summary>
        /// Default wait in milliseconds after each auxiliary program starts, used when its INI
        /// entry gives no seconds value.
        /// </summary>
        private const int AUXILIARY_DELAY = 5000;
        private const string AUXILIARY_NAME = "Auxiliary";
        /// <summary>
        /// Total milliseconds InitConnection polls, in 250 ms steps, for a newly started CNC
        /// program to publish its entry, so at most 40 attempts.
        /// </summary>
        private const int ALBATROS_START_WAIT = 10000;

        /// <summary>
        /// All three delegates share one signature and match the ErrorNotify events they forward
        /// unchanged.
        /// </summary>
        public delegate void NewCycleErrorEventHandler(bool add, short nMod, string task, object code, string msg, int numInfo);
        public delegate void NewErrorEventHandler(bool add, short nMod, string task, object code, string msg, int numInfo);
        public delegate void NewMessageEventHandler(bool add, short nMod, string task, object code, string msg, int numInfo);

        public event NewErrorEventHandler NewError;
        public event NewCycleErrorEventHandler NewCycleError;
        public event NewMessageEventHandler NewMessage;

        /// <summary>
        /// Detaching from the previous sink before storing the new one stops a replaced or cleared
        /// sink from still raising events through this instance; assigning null only detaches.
        /// </summary>
        private ErrorNotify mObjError
        {
            get { return _mObjError; }
            set
            {
                if (_mObjError != null)
                {
                    _mObjError.NewMessage -= mObjError_NewMessage;
                    _mObjError.NewError -= mObjError_NewError;
                    _mObjError.NewCycleError -= mObjError_NewCycleError;
                }
                _mObjError = value;
                if (_mObjError != null)
                {
                    _mObjError.NewMessage += mObjError_NewMessage;
                    _mObjError.NewError += mObjError_NewError;
                    _mObjError.NewCycleError += mObjError_NewCycleError;
                }
            }
        }

        /// <summary>
        /// The connection flag starts false, so the first InitConnection performs the lookup.
        /// </summary>
        public CncError()
        {
            mOptimizeName = "Optimizer";
            mMelvaraAppConnected = false;
        }

        /// <summary>
        /// Connects to the running CNC program, starting it (after the auxiliary programs of an
        /// emulated STOS) when none runs; true once its automation object answers.
        /// </summary>
        public bool InitConnection()
        {
            // Any failure, including the exception CreateAlbatros throws when the executable
            // cannot be started, leaves the instance disconnected and returns false instead of
            // propagating.
            try
            {
                // Once connected, later calls return true without checking whether the program
                // still answers.
                if (!mMelvaraAppConnected)
                {
                    mAlbatrosApplication = GetRunningAlbatros();
                    if (mAlbatrosApplication == null)
                    {
                        // Auxiliary programs are started, each followed by its delay, before the
                        // CNC program, and only when the INI Simulation value is not 0.
                        if (IsStosEmul())
                            StartAuxiliary();
                        CreateAlbatros();
                        // Re-reads the published entry every 250 ms and stops as soon as one
                        // answers or after 10000 ms in total.
                        for (int wait = 0; wait < ALBATROS_START_WAIT && mAlbatrosApplication == null; wait += 250)
                        {
                            System.Threading.Thread.Sleep(250);
                            mAlbatrosApplication = GetRunningAlbatros();
                        }
                    }
                    mMelvaraAppConnected = mAlbatrosApplication != null;
                }
            }
            catch (Exception)
            {
                mAlbatrosApplication = null;
                mMelvaraAppConnected = false;
            }
            return mMelvaraAppConnected;
        }

        /// <summary>
        /// The automation object that the running CNC program has published in its entry
        /// "Albatros.objref" (or Genesis.objref) in the channel folder of GplIpc: the path of its assembly, then its
        /// object reference. Null when none runs or it does not answer.
        /// </summary>
        private object GetRunningAlbatros()
        {
            // Both entry names are tried in turn; the first whose file exists and yields an
            // answering object is returned.
            foreach (string name in new string[] { "Albatros", "Genesis" })
            {
                string entry = Path.Combine(GplIpc.ChannelFolder, name + ".objref");
                if (!File.Exists(entry))
                    continue;
                try
                {
                    // The TCP channel is registered once per process, on a free port (0) bound to
                    // loopback; the Full filter level lets the remote program pass object
                    // references such as the sink.
                    if (ChannelServices.GetChannel("tcp") == null)
                    {
                        // channel on which the CNC program calls back the ErrorNotify sink
                        BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
                        provider.TypeFilterLevel = TypeFilterLevel.Full;
                        Hashtable properties = new Hashtable();
                        properties["port"] = 0;
                        properties["bindTo"] = IPAddress.Loopback.ToString();
                        ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), provider), false);
                    }
                    object application;
                    // The entry holds two serialized values in order: the assembly path, loaded
                    // first so the proxy type can be resolved, and then the object reference.
                    using (FileStream stream = File.OpenRead(entry))
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        Assembly.LoadFrom((string)formatter.Deserialize(stream));
                        application = formatter.Deserialize(stream);
                    }
                    // Reading Visible both records the initial window state and proves the remote
                    // object answers; a program that has ended throws here and the next name is
                    // tried.
                    mInitialVisibleState = Conversions.ToBoolean(NewLateBinding.LateGet(application, null, "Visible", new object[0], null, null, null));
                    return application;
                }
                catch (Exception)
                {
                    // the entry of a program that has ended
                }
            }
            return null;
        }

        public bool TerminateConnection()
        {
            // status names the step in progress, so the message box shown on failure tells where
            // teardown stopped.
            string status = null;
            bool result = false;
            try
            {
                if (mMelvaraAppConnected && mAlbatrosApplication != null)
                {
                    if (mObjError != null)
                    {
                        status = "Albatros.UnNotify(mObjError)";
                        // copyBack asks late binding to write the by-reference argument back into
                        // args, from where it is copied back into the field.
                        bool[] copyBack = { true };
                        if (!mAlbatros32)
                        {
                            object[] args = { mObjError };
                            NewLateBinding.LateCall(mAlbatrosApplication, null, "UnNotify", args, null, null, copyBack, true);
                            if (copyBack[0])
                                mObjError = (ErrorNotify)Conversions.ChangeType(args[0], typeof(ErrorNotify));
                        }
                        else
                        {
                            object[] args = { mObjErrorID };
                            NewLateBinding.LateCall(mAlbatrosApplication, null, "UnNotify", args, null, null, copyBack, true);
                            if (copyBack[0])
                                mObjErrorID = (int)Conversions.ChangeType(args[0], typeof(int));
                        }
                        // Clearing the property also detaches the three event handlers.
                        status = "mObjError = Nothing";
                        mObjError = null;
                    }
                    status = "Albatros.Visible = previusVisible";
                    NewLateBinding.LateSet(mAlbatrosApplication, null, "Visible", new object[] { mInitialVisibleState }, null, null);
                    status = "Albatros = Nothing";
                    mAlbatrosApplication = null;
                    mMelvaraAppConnected = false;
                    status = "DestroyOptimize()";
                    // Helpers are asked to close only after the connection fields are cleared; if
                    // either call throws, result stays false and the auxiliary processes are not
                    // killed.
                    DestroyOptimize();
                    DestroyCustomExe();
                }
                // result is set before TerminateAuxiliary, which runs even when no connection was
                // open, so a failure there still returns true after the message box.
                result = true;
                TerminateAuxiliary();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("UNKNOW ERROR in CNCERROR:TerminateConnection status=" + status + " err=" + ex.Message, MsgBoxStyle.OkOnly, null);
            }
            return result;
        }

        public bool StartNotify()
        {
            return StartNotify(null);
        }

        public bool StartNotify(string OptimizerArgs)
        {
            bool result = false;
            try
            {
                // Requires an object from InitConnection whose Connected property is true;
                // otherwise nothing is registered or started and false is returned.
                if (mAlbatrosApplication != null && Conversions.ToBoolean(NewLateBinding.LateGet(mAlbatrosApplication, null, "Connected", new object[0], null, null, null)))
                {
                    // A new sink replaces any earlier one; the property setter moves the event
                    // subscriptions onto it.
                    mObjError = new ErrorNotify();
                    object[] args = { mObjError };
                    bool[] copyBack = { true };
                    if (!mAlbatros32)
                    {
                        NewLateBinding.LateCall(mAlbatrosApplication, null, "Notify", args, null, null, copyBack, true);
                        if (copyBack[0])
                            mObjError = (ErrorNotify)Conversions.ChangeType(args[0], typeof(ErrorNotify));
                    }
                    else
                    {
                        // In this mode Notify is read as a property with the sink as argument, and
                        // its return value is kept as the ID that UnNotify later needs.
                        object id = NewLateBinding.LateGet(mAlbatrosApplication, null, "Notify", args, null, null, copyBack);
                        if (copyBack[0])
                            mObjError = (ErrorNotify)Conversions.ChangeType(args[0], typeof(ErrorNotify));
                        mObjErrorID = Conversions.ToInteger(id);
                    }
                    // Helpers start only after the sink is registered; an exception from
                    // RunProcess is reported in the message box below and false is returned while
                    // the sink stays registered.
                    CreateOptimize(OptimizerArgs);
                    CreateCustomExe();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("UNKNOW ERROR in CNCERROR:StartNotify err=" + ex.Message, MsgBoxStyle.OkOnly, null);
            }
            return result;
        }

        /// <summary>
        /// Forwards a Show command to the remote object; does nothing before InitConnection has
        /// succeeded.
        /// </summary>
        private void ShowAlbatrosWindow(int showCommand)
        {
            if (mMelvaraAppConnected)
                NewLateBinding.LateCall(mAlbatrosApplication, null, "Show", new object[] { showCommand }, null, null, null, true);
        }

        public void HideAlbatros()
        {
            ShowAlbatrosWindow(SW_HIDE);
        }

        public void NormalAlbatros()
        {
            ShowAlbatrosWindow(SW_NORMAL);
        }

        public void ShowAlbatros()
        {
            ShowAlbatrosWindow(SW_SHOW);
        }

        public void RestoreAlbatros()
        {
            ShowAlbatrosWindow(SW_RESTORE);
        }

        public void MinimizeAlbatros()
        {
            ShowAlbatrosWindow(SW_MINIMIZE);
        }

        public void MaximizeAlbatros()
        {
            ShowAlbatrosWindow(SW_MAXIMIZE);
        }

        /// <summary>
        /// Returns the DispName of configuration item nModule when nModule is below
        /// Configuration.Count, else an empty string; with Count 3, modules 0 to 2 give names and 3
        /// gives an empty string.
        /// </summary>
        public string ModuleName(int nModule)
        {
            string name = string.Empty;
            if (mMelvaraAppConnected)
            {
                object configuration = NewLateBinding.LateGet(mAlbatrosApplication, null, "Configuration", new object[0], null, null, null);
                if (Operators.ConditionalCompareObjectLess(nModule, NewLateBinding.LateGet(configuration, null, "Count", new object[0], null, null, null), false))
                {
                    object module = NewLateBinding.LateGet(configuration, null, "Item", new object[] { nModule }, null, null, null);
                    name = Conversions.ToString(NewLateBinding.LateGet(module, null, "DispName", new object[0], null, null, null));
                }
            }
            return name;
        }

        public bool Albatros32
        {
            get { return mAlbatros32; }
            set { mAlbatros32 = value; }
        }

        /// <summary>
        /// Reads or writes Visible on the remote object directly; when not connected it reads false
        /// and ignores writes.
        /// </summary>
        public bool AlbatrosVisible
        {
            get
            {
                if (mMelvaraAppConnected)
                    return Conversions.ToBoolean(NewLateBinding.LateGet(mAlbatrosApplication, null, "Visible", new object[0], null, null, null));
                return false;
            }
            set
            {
                if (mMelvaraAppConnected)
                    NewLateBinding.LateSet(mAlbatrosApplication, null, "Visible", new object[] { value }, null, null);
            }
        }

        public string OptimizerName
        {
            get { return mOptimizeName; }
            set { mOptimizeName = value; }
        }

        /// <summary>
        /// Late-bound automation object, null before a successful InitConnection and after
        /// TerminateConnection.
        /// </summary>
        public object AlbatrosObject
        {
            get { return mAlbatrosApplication; }
        }

        private void mObjError_NewCycleError(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            // Copying the event into a local before the null check keeps a subscriber that removes
            // itself between the check and the call from causing a null call.
            NewCycleErrorEventHandler handler = NewCycleError;
            if (handler != null)
                handler(add, nMod, task, code, msg, numInfo);
        }

        private void mObjError_NewError(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            NewErrorEventHandler handler = NewError;
            if (handler != null)
                handler(add, nMod, task, code, msg, numInfo);
        }

        private void mObjError_NewMessage(bool add, short nMod, string task, object code, string msg, int numInfo)
        {
            NewMessageEventHandler handler = NewMessage;
            if (handler != null)
                handler(add, nMod, task, code, msg, numInfo);
        }

        private bool IsWindowsNT()
        {
            return Environment.OSVersion.Version.Major >= 4;
        }

        /// <summary>
        /// Reads Auxiliary1 to Auxiliary10 from CNCBOARD and stops at the first empty entry; the
        /// part before the first ';' names the executable whose process is killed.
        /// </summary>
        private void TerminateAuxiliary()
        {
            string[] separators = { ";" };
            for (int index = 1; index <= 10; index++)
            {
                string entry = TpaIni.GetIniStringInSection("CNCBOARD", AUXILIARY_NAME + index.ToString(), string.Empty);
                if (entry.Equals(string.Empty))
                    return;
                string[] parts = entry.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 1)
                    entry = parts[0];
                // ProcessKill strips the folder and extension before comparing, so only the bare
                // name matters here.
                ProcessKill(TpaIni.GetDirExe() + Path.DirectorySeparatorChar + entry + ".exe");
            }
        }

        /// <summary>
        /// Compares names case-insensitively and kills at most the first match; other instances
        /// keep running, and an exception from Kill propagates to the caller.
        /// </summary>
        private void ProcessKill(string processName)
        {
            processName = processName.ToUpperInvariant();
            foreach (Process process in Process.GetProcesses())
            {
                if (Path.GetFileNameWithoutExtension(processName) == process.ProcessName.ToUpperInvariant())
                {
                    process.Kill();
                    return;
                }
            }
        }

        /// <summary>
        /// Entry form is name;seconds: "Tool;3" starts Tool.exe from the exe folder and waits 3000
        /// ms, while "Tool" or "Tool;x" waits the default 5000 ms. The first empty key ends the
        /// loop, so later numbers after a gap are never read.
        /// </summary>
        private void StartAuxiliary()
        {
            string[] separators = { ";" };
            for (int index = 1; index <= 10; index++)
            {
                int delay = AUXILIARY_DELAY;
                string entry = TpaIni.GetIniStringInSection("CNCBOARD", AUXILIARY_NAME + index.ToString(), string.Empty);
                if (entry.Equals(string.Empty))
                    return;
                string[] parts = entry.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 1)
                    entry = parts[0];
                int seconds;
                if (parts.Length >= 2 && int.TryParse(parts[1], out seconds))
                    delay = checked(seconds * 1000);
                // RunProcess skips a program that is already running or missing from the exe
                // folder, but the delay is still waited.
                RunProcess(entry, null);
                System.Threading.Thread.Sleep(delay);
            }
        }

        private bool IsRtxArdenceInstalled()
        {
            try
            {
                object version = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Ardence").OpenSubKey("RTX").GetValue("ProductVersion");
                return version != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool IsRtxIzeroInstalled()
        {
            try
            {
                object version = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("IntervalZero").OpenSubKey("RTX").GetValue("ProductVersion");
                return version != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool IsStosEmul()
        {
            // Case-sensitive comparison; a missing key reads as "0" and so counts as not emulated.
            string simulation = TpaIni.GetIniStringInSection("cnctpa", "Simulation", "0");
            return Operators.CompareString(simulation, "0", false) != 0;
        }

        /// <summary>
        /// Starts the CNC executable from the exe folder unless a process of either name already
        /// runs, preferring Albatros.exe when it exists there and otherwise starting Genesis.exe.
        /// Failures are rethrown with the executable name; the return value is always false.
        /// </summary>
        private bool CreateAlbatros()
        {
            string exeName = Path.DirectorySeparatorChar + "Albatros.exe";
            try
            {
                Process[] processes = Process.GetProcessesByName("Albatros");
                if (processes.Length == 0)
                    processes = Process.GetProcessesByName("Genesis");
                bool found = false;
                if (File.Exists(TpaIni.GetDirExe() + Path.DirectorySeparatorChar + "Albatros.exe"))
                    exeName = Path.DirectorySeparatorChar + "Albatros.exe";
                else
                    exeName = Path.DirectorySeparatorChar + "Genesis.exe";
                foreach (Process process in processes)
                {
                    if (process.ProcessName == "Albatros" || process.ProcessName == "Genesis")
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    Process.Start(TpaIni.GetDirExe() + exeName);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to start " + exeName + " Process:" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// RunProcess overwrites mOptimizer and mAlreadyRun, so saving and restoring them in
        /// finally keeps DestroyOptimize deciding on the optimizer's own launch. Unlike the
        /// auxiliary loop, this one does not stop at an empty key.
        /// </summary>
        private bool CreateCustomExe()
        {
            Process optimizer = mOptimizer;
            bool alreadyRun = mAlreadyRun;
            try
            {
                for (int index = 1; index <= 10; index++)
                {
                    string exeName = TpaIni.GetIniStringInSection("CNCBOARD", "CUSTOMEXE" + index.ToString(), "");
                    RunProcess(exeName, null);
                }
            }
            finally
            {
                mOptimizer = optimizer;
                mAlreadyRun = alreadyRun;
            }
            return false;
        }

        /// <summary>
        /// mAlreadyRun is cleared first, then RunProcess sets it from the process search; non-empty
        /// arguments switch the name to the simulated optimizer before launch.
        /// </summary>
        private bool CreateOptimize(string OptimizerArgs)
        {
            mAlreadyRun = false;
            if (!string.IsNullOrEmpty(OptimizerArgs))
                mOptimizeName = "OptimizerSim";
            RunProcess(mOptimizeName, OptimizerArgs);
            return false;
        }

        /// <summary>
        /// Starts processName.exe from the exe folder unless a process with exactly that name runs,
        /// recording this in mAlreadyRun and the started Process in mOptimizer. A missing file is
        /// skipped and leaves mOptimizer unchanged; failures are rethrown with the path. Always
        /// returns false.
        /// </summary>
        public bool RunProcess(string processName, string OptimizerArgs)
        {
            string path = string.Empty;
            try
            {
                Process[] processes = Process.GetProcessesByName(processName);
                mAlreadyRun = false;
                foreach (Process process in processes)
                {
                    if (process.ProcessName == processName)
                    {
                        mAlreadyRun = true;
                        break;
                    }
                }
                if (!mAlreadyRun)
                {
                    path = TpaIni.GetDirExe() + Path.DirectorySeparatorChar + processName + ".exe";
                    if (File.Exists(path))
                    {
                        if (string.IsNullOrEmpty(OptimizerArgs))
                            mOptimizer = Process.Start(path);
                        else
                            mOptimizer = Process.Start(path, OptimizerArgs);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to start Optimizer(" + path + ") Process:" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Sends Close through SinglePrgCommunication to mOptimizeName only when this instance
        /// started the optimizer; it neither waits for the exit nor kills the process.
        /// </summary>
        private bool DestroyOptimize()
        {
            SinglePrgCommunication communication = new SinglePrgCommunication();
            try
            {
                if (mOptimizer != null && !mAlreadyRun)
                {
                    communication.ProgramName = mOptimizeName;
                    communication.SendMessage("Close");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to kill Optimizer Process:" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Sends Close to every non-empty CUSTOMEXE entry, whether or not this instance started it;
        /// the first failure ends the loop and propagates.
        /// </summary>
        private bool DestroyCustomExe()
        {
            for (int index = 1; index <= 10; index++)
            {
                string exeName = TpaIni.GetIniStringInSection("CNCBOARD", "CUSTOMEXE" + index.ToString(), "");
                try
                {
                    if (!string.IsNullOrEmpty(exeName))
                    {
                        SinglePrgCommunication communication = new SinglePrgCommunication();
                        communication.ProgramName = exeName;
                        communication.SendMessage("Close");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Failed to kill Optimizer Process:" + ex.Message);
                }
            }
            return false;
        }
    }
}
