/*
 * Hosts a 3D simulation control and drives it from GPL runtime data. The constructor checks for a
 * key. Inizializza then reads the settings, adds the AxSimulation child, opens the GplIpc channels
 * unless IPCDisabled is set, and loads the world. LoadingStatus records where this stopped, and
 * each public method that acts on the simulator or the settings returns false unless it is Loaded.
 * A Forms timer polls the axis, drill and command channels. Their handlers unpack raw short
 * buffers and feed MoveAxes, MoveDrills or CmdFromGPL, which replies on the response channel.
 * LoadWorld builds joints, drill handles, collisions and tools; pieces and tools live in the
 * workspace, so they are removed before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using pellator;
using Axddd;

namespace RalneVo.SelveZo
{
    /// <summary>
    /// The 3D simulator control: it hosts the simulator (AxSimulation), loads the world that Simul3D.ini names,
    /// drives its joints from the GPL runtime (axis data, drill masks, commands) and from CmdFromGPL.
    /// </summary>
    public class Simulator : UserControl
    {
        /// <summary>
        /// Records how far setup got: KeyNotFound when the key check in the constructor fails,
        /// SettingsNotLoaded when the settings cannot be read, and Loaded once the simulator
        /// exists. CmdFromGPL returns the name of a non-Loaded state as its response.
        /// </summary>
        public enum LoadingState
        {
            NotLoaded,
            KeyNotFound,
            SettingsNotLoaded,
            Loaded
        }

        /// <summary>
        /// Event data carrying the new Status value; the Status setter creates it only when the
        /// value actually changes.
        /// </summary>
        public class OnMachineStateChangeArgs : EventArgs
        {
            private readonly int _status;
            public int Status { get { return _status; } }
            public OnMachineStateChangeArgs(int status)
            {
                _status = status;
            }
        }

        public delegate void OnMachineStateChangeHandler(object sender, OnMachineStateChangeArgs macStatusEA);
        public event OnMachineStateChangeHandler onMachineStateChange;

        /// <summary>Set before creating the control to keep it off the GPL channels.</summary>
        public static bool IPCDisabled;

        internal const int STATUS_ENDED = 0;
        internal const int STATUS_RUNNING = 1;
        internal const int STATUS_STOPPED = 2;
        /// <summary>
        /// 6 shorts are 12 bytes per axis: an 8-byte double followed by a 4-byte float, read in
        /// that order by IpcAxis_OnIpc.
        /// </summary>
        private const int AXIS_SHORTS = 6;      // double position, float feed
        /// <summary>
        /// 20 shorts are 40 bytes per drill group: five 8-byte masks read by IpcDrill_OnIpc.
        /// </summary>
        private const int DRILL_SHORTS = 20;    // five Int64 masks
        /// <summary>
        /// The command and the response both use this fixed 128-short (256-byte) buffer, padded
        /// with zero bytes.
        /// </summary>
        private const int CMD_SHORTS = 128;     // 256 characters

        /// <summary>
        /// Starts as NotLoaded; the public operations check that it equals Loaded before touching
        /// the simulator.
        /// </summary>
        private LoadingState _loadingStatus = LoadingState.NotLoaded;
        private SimulData _data;
        private AxSimulation _simulation;
        private Workspace _workspace;
        /// <summary>
        /// True only between a successful _simulation.Load and UnloadWorld; ticking, view changes,
        /// collisions and tools require it.
        /// </summary>
        private bool _worldLoaded;
        /// <summary>
        /// Indexed like _data.MxAssi: entry i is the joint of axis i, or null when a removable
        /// joint is absent from the model.
        /// </summary>
        private ClsJoint[] _axisJoints = new ClsJoint[0];
        /// <summary>
        /// Joints by name; the joint commands of CmdFromGPL look them up here, and End stops each
        /// of them.
        /// </summary>
        private readonly Dictionary<string, ClsJoint> _joints = new Dictionary<string, ClsJoint>();
        /// <summary>
        /// Pieces by name, so SetPiece can replace a piece and RemovePiece and SplitPiece can find
        /// it.
        /// </summary>
        private readonly Dictionary<string, ClsPiece> _pieces = new Dictionary<string, ClsPiece>();
        private readonly List<ClsTool> _tools = new List<ClsTool>();
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread.
        /// </summary>
        private readonly Timer _timer = new Timer();
        private GplIpc _ipcAxis;
        private GplIpc _ipcDrill;
        private GplIpc _ipcCmd;
        private GplIpc _ipcResponse;

        private int _status;
        /// <summary>
        /// These defaults hold only until Inizializza copies the values from the settings.
        /// </summary>
        private int _speed = 1;
        private int _resolution = 2;
        private int _timerPeriod = 20;
        private int _frameRate = 1;
        private int _aaLevel;
        private int _bufferType;
        private int _mask;
        private double _toolOrthoTolerance = 0.01;
        private double _precision = 1;
        private long _collisionsColor;

        public Simulator()
        {
            // The timer is hooked first. Without a key, the constructor returns with KeyNotFound
            // and creates no simulator and no channels, so later operations return false.
            _timer.Tick += new EventHandler(Timer_Tick);
            int keyType, version;
            bool professional;
            if (!new GestioneChiave().ExistKey(out keyType, out version, out professional))
            {
                _loadingStatus = LoadingState.KeyNotFound;
                return;
            }
            Inizializza();
        }

        /// <summary>Reads Simul3D.ini, creates the simulator, opens the GPL channels and loads the world.</summary>
        internal void Inizializza()
        {
            string error = "";
            _data = new SimulData(ref error);
            // If the settings fail, the control stays empty: no simulator child is created and no
            // channels are opened.
            if (!_data.LoadOK)
            {
                _loadingStatus = LoadingState.SettingsNotLoaded;
                return;
            }
            // The values are copied into fields so the properties can change them and SaveSettings
            // can write them back.
            _speed = _data.GlSpeed;
            _resolution = _data.GlResolution;
            _timerPeriod = _data.GlTmrPeriod;
            _frameRate = _data.GlFrameRate;
            _aaLevel = _data.GlAALevel;
            _bufferType = _data.GlBufferType;
            _mask = _data.MaskAbilitazioni;
            _toolOrthoTolerance = _data.GlToolOrthoTolerance;
            _precision = _data.GlPrecision;
            _collisionsColor = _data.GlColorCollision;
            _simulation = new AxSimulation();
            _simulation.Dock = DockStyle.Fill;
            Controls.Add(_simulation);
            // With IPCDisabled the channel fields stay null, and Timer_Tick checks for that before
            // polling.
            if (!IPCDisabled)
            {
                bool clipper = PrinefenIni.IsClipperHW();
                // Each channel is sized for its whole frame; for example, 4 axes give 4 × 6 = 24
                // shorts.
                _ipcAxis = OpenChannel(clipper, _data.IPCAxisName, _data.NumAssi * AXIS_SHORTS);
                _ipcDrill = OpenChannel(clipper, _data.IPCDrillName, _data.NumDrill * DRILL_SHORTS);
                _ipcCmd = OpenChannel(clipper, _data.IPCCmdName, CMD_SHORTS);
                // The response channel is only written to, by IpcCmd_OnIpc, so it gets no handler
                // and no test buffer.
                _ipcResponse = new GplIpc(clipper);
                _ipcResponse.SetName(_data.IPCAlbatros);
                _ipcAxis.OnIpc += new OnIpcEventHandler(IpcAxis_OnIpc);
                _ipcDrill.OnIpc += new OnIpcEventHandler(IpcDrill_OnIpc);
                _ipcCmd.OnIpc += new OnIpcEventHandler(IpcCmd_OnIpc);
            }
            // Loaded must be set before LoadWorld, which returns false otherwise.
            _loadingStatus = LoadingState.Loaded;
            LoadWorld();
        }

        private static GplIpc OpenChannel(bool clipper, string name, int length)
        {
            GplIpc ipc = new GplIpc(clipper);
            ipc.SetName(name);
            // The buffer has at least one element so buffer[0] can be passed by ref even when the
            // count is zero, for example with no drill groups.
            short[] buffer = new short[Math.Max(length, 1)];
            ipc.TestData(ref buffer[0], buffer.Length);
            return ipc;
        }

        #region Properties

        public LoadingState LoadingStatus { get { return _loadingStatus; } }

        public int Status
        {
            get { return _status; }
            set
            {
                // The setter raises onMachineStateChange only on a real change, so setting the
                // same value twice notifies once.
                if (_status == value)
                {
                    return;
                }
                _status = value;
                if (onMachineStateChange != null)
                {
                    onMachineStateChange(this, new OnMachineStateChangeArgs(value));
                }
            }
        }

        public int Speed { get { return _speed; } }
        public int Resolution { get { return _resolution; } }
        /// <summary>
        /// A new TimerPeriod takes effect at the next Start, which copies it into the timer
        /// interval.
        /// </summary>
        public int TimerPeriod { get { return _timerPeriod; } set { _timerPeriod = value; } }
        public int FrameRate { get { return _frameRate; } set { _frameRate = value; } }
        public int AALevel { get { return _aaLevel; } set { _aaLevel = value; } }
        public int BufferType { get { return _bufferType; } set { _bufferType = value; } }
        public double ToolOrthoTolerance { get { return _toolOrthoTolerance; } set { _toolOrthoTolerance = value; } }
        public double Precision { get { return _precision; } set { _precision = value; } }
        public long CollisionsColor { get { return _collisionsColor; } set { _collisionsColor = value; } }

        /// <summary>
        /// Each flag is one bit of _mask (the Abilitation setting), read by Abilitato and changed
        /// by Abilita. Changes stay in memory until SaveSettings writes them.
        /// </summary>
        public bool CollisionsManagementEnabled { get { return Abilitato(EnableMask.ABI_COLLISION); } set { Abilita(EnableMask.ABI_COLLISION, value); } }
        public bool TimerManagementEnabled { get { return Abilitato(EnableMask.ABI_TMR); } set { Abilita(EnableMask.ABI_TMR, value); } }
        public bool ToolsLoadingManagementEnabled { get { return Abilitato(EnableMask.ABI_LOADTOOLS); } set { Abilita(EnableMask.ABI_LOADTOOLS, value); } }
        public bool CollisionsHighlightManagementEnabled { get { return Abilitato(EnableMask.ABI_HIGHLIGHTCOLL); } set { Abilita(EnableMask.ABI_HIGHLIGHTCOLL, value); } }
        public bool MemoryManagementEnabled { get { return Abilitato(EnableMask.ABI_MEMORY); } set { Abilita(EnableMask.ABI_MEMORY, value); } }
        public bool SpeedManagementEnabled { get { return Abilitato(EnableMask.ABI_SPEED); } set { Abilita(EnableMask.ABI_SPEED, value); } }

        private bool Abilitato(EnableMask bit)
        {
            // Tests bit number (int)bit: for bit 3 the test mask is 1 << 3 = 8.
            return (_mask & (1 << (int)bit)) != 0;
        }

        private void Abilita(EnableMask bit, bool value)
        {
            // Sets or clears only that bit; for example, with _mask 13 (binary 1101), clearing bit
            // 2 gives 9 (1001).
            _mask = value ? _mask | (1 << (int)bit) : _mask & ~(1 << (int)bit);
        }

        #endregion

        #region Simulation

        /// <summary>
        /// Writes the current values back through SimulData under CONFIG and SIMULA. Returns false
        /// before loading, or when a write throws, in which case the message goes to the log.
        /// </summary>
        public bool SaveSettings()
        {
            if (_loadingStatus != LoadingState.Loaded)
            {
                return false;
            }
            try
            {
                _data.IniWriteValueString("CONFIG", "ModifierPrecision", _precision.ToString());
                _data.IniWriteValueString("CONFIG", "ModifierResolution", _resolution.ToString());
                _data.IniWriteValueString("CONFIG", "TickDuration", _timerPeriod.ToString());
                _data.IniWriteValueString("CONFIG", "FrameRate", _frameRate.ToString());
                _data.IniWriteValueString("CONFIG", "Speed", _speed.ToString());
                _data.IniWriteValueString("CONFIG", "Abilitation", _mask.ToString());
                _data.IniWriteValueString("CONFIG", "ColorCollision", _collisionsColor.ToString());
                _data.IniWriteValueString("CONFIG", "ToolOrthoTolerance", _toolOrthoTolerance.ToString());
                _data.IniWriteValueString("SIMULA", "AALevel", _aaLevel.ToString());
                _data.IniWriteValueString("SIMULA", "BufferType", _bufferType.ToString());
                return true;
            }
            catch (Exception exc)
            {
                Utilities.AppendToLog("> [SaveSettings] " + exc.Message);
                return false;
            }
        }

        public bool Start()
        {
            if (_loadingStatus != LoadingState.Loaded)
            {
                return false;
            }
            // The interval is read here, so period changes made while running wait for the next
            // Start.
            _timer.Interval = _timerPeriod;
            _timer.Start();
            Status = STATUS_RUNNING;
            return true;
        }

        public bool Stop()
        {
            if (_loadingStatus != LoadingState.Loaded)
            {
                return false;
            }
            // Stop only halts the timer; unlike End, it does not call StopAxis on the joints.
            _timer.Stop();
            Status = STATUS_STOPPED;
            return true;
        }

        public bool End()
        {
            if (_loadingStatus != LoadingState.Loaded)
            {
                return false;
            }
            _timer.Stop();
            // Only the joints in _joints are stopped; drill handles are not in that dictionary.
            foreach (ClsJoint joint in _joints.Values)
            {
                _simulation.StopAxis(joint.JointHnd);
            }
            Status = STATUS_ENDED;
            return true;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Checking _ipcAxis alone is enough, because the three channels are opened together or
            // not at all.
            if (_ipcAxis != null)
            {
                _ipcAxis.Check();
                _ipcDrill.Check();
                _ipcCmd.Check();
            }
            // Without the timer bit or a loaded world the channels are still polled, but the
            // simulator is not ticked.
            if (TimerManagementEnabled && _worldLoaded)
            {
                _simulation.Tick();
            }
        }

        /// <summary>Loads the model, makes the joints of the axes and drills, then collisions and tools where enabled.</summary>
        public bool LoadWorld()
        {
            if (_loadingStatus != LoadingState.Loaded)
            {
                return false;
            }
            try
            {
                // Unloading first makes a reload start from an empty world; UnloadWorld returns at
                // once when nothing is loaded.
                UnloadWorld();
                _simulation.Load(_data.GlModelPath);
                _worldLoaded = true;
                _simulation.SetRefreshRate(_resolution);
                _workspace = _simulation.CreateWorkspace(_precision);
                // One slot per configured axis, including null slots for missing removable joints.
                _axisJoints = new ClsJoint[_data.NumAssi];
                for (int i = 0; i < _data.NumAssi; i++)
                {
                    _axisJoints[i] = NewJoint(_data.MxAssiName[i].ModelName);
                    _data.MxAssi[i].QuotaReale = Double.NaN;    // the next axis data moves it, whatever it holds
                }
                for (int i = 0; i < _data.NumDrill; i++)
                {
                    int first, last;
                    // A range such as "1-32" makes handles for ModelName1 through ModelName32,
                    // stored in columns 0 to 31 of row i of MxDrillsHnd.
                    Range(_data.MxDrillName[i].Range, out first, out last);
                    for (int n = first; n <= last; n++)
                    {
                        int handle = _simulation.CreateHandle(_data.MxDrillName[i].ModelName + n);
                        // Negative handles are stored too; MoveDrills skips them.
                        _data.MxDrillsHnd[i, n - 1] = handle;
                        if (handle >= 0)
                        {
                            _data.GlHndJoint[handle] = _data.MxDrillName[i].ModelName + n;
                        }
                    }
                }
                if (CollisionsManagementEnabled)
                {
                    UpdateCollisions();
                }
                if (ToolsLoadingManagementEnabled)
                {
                    UpdateOutfit();
                }
                return true;
            }
            catch (Exception exc)
            {
                Utilities.AppendToLog("> [LoadWorld] " + exc.Message);
                // Clears whatever part of the world was built before the failure, for example
                // after NewJoint throws for a required joint.
                UnloadWorld();
                return false;
            }
        }

        /// <summary>The joint of a model name; a removable one ('#') may be missing from the model.</summary>
        private ClsJoint NewJoint(string modelName)
        {
            // Returns null for a missing removable joint and throws for a missing required one,
            // which LoadWorld catches. Otherwise it records the handle's name in GlHndJoint and
            // the joint in _joints.
            ClsJoint joint = new ClsJoint();
            joint.JointName = ClsJoint.RicavaNomeGiunto(modelName);
            joint.Removable = ClsJoint.GiuntoRimovibile(modelName);
            joint.JointHnd = _simulation.CreateHandle(joint.JointName);
            if (joint.JointHnd < 0)
            {
                if (joint.Removable)
                {
                    return null;
                }
                throw new ArgumentException("joint " + joint.JointName + " not in " + _data.GlModelPath);
            }
            joint.JointState = ClsJoint.S_QUOTA;
            _data.GlHndJoint[joint.JointHnd] = joint.JointName;
            _joints[joint.JointName] = joint;
            return joint;
        }

        private static void Range(string range, out int first, out int last)
        {
            // "1-32" gives first 1 and last 32; "5" has no dash, so first and last are both 5.
            // Non-numeric text throws a FormatException to the caller.
            string[] limits = range.Split('-');
            first = Int32.Parse(limits[0]);
            last = Int32.Parse(limits[limits.Length - 1]);
        }

        public bool UnloadWorld()
        {
            if (_loadingStatus != LoadingState.Loaded)
            {
                return false;
            }
            // Returns true when nothing is loaded, so LoadWorld can always call it first.
            if (!_worldLoaded)
            {
                return true;
            }
            // Pieces and tools belong to the workspace, so they are removed before the workspace
            // itself.
            if (_workspace != null)
            {
                RemovePieces();
                RemoveTools();
                _simulation.RemoveWorkspace(_workspace);
            }
            _simulation.UnloadCollision();
            _simulation.Unload();
            _workspace = null;
            _worldLoaded = false;
            // _tools and _pieces are emptied by RemoveTools and RemovePieces, which run only while
            // a workspace exists.
            _joints.Clear();
            _axisJoints = new ClsJoint[0];
            return true;
        }

        public bool UpdateCollisions()
        {
            if (_loadingStatus != LoadingState.Loaded || !_worldLoaded || !CollisionsManagementEnabled)
            {
                return false;
            }
            // Collisions are reloaded from GlCollisionPath; success means LoadCollision returned
            // zero.
            _simulation.UnloadCollision();
            return _simulation.LoadCollision(_data.GlCollisionPath) == 0;
        }

        /// <summary>Makes the tools of the workspace from the bodies named Tool + number, number in ToolRange.</summary>
        public bool UpdateOutfit()
        {
            if (_loadingStatus != LoadingState.Loaded || !_worldLoaded || !ToolsLoadingManagementEnabled)
            {
                return false;
            }
            // Old tools are removed first, so calling this twice does not duplicate them.
            RemoveTools();
            // An empty tool name or range means no tools, which still counts as success.
            if (_data.GlToolName.Length == 0 || _data.GlToolRange.Length == 0)
            {
                return true;
            }
            int first, last;
            Range(_data.GlToolRange, out first, out last);
            // With GlToolName "Tool" and range "1-3", this looks for the bodies Tool1, Tool2 and
            // Tool3 and skips any that is missing.
            for (int n = first; n <= last; n++)
            {
                SimObject body = _simulation.GetBody(_data.GlToolName + n);
                if (body != null)
                {
                    ClsTool tool = new ClsTool();
                    tool.ToolName = _data.GlToolName + n;
                    tool.SimObj = body;
                    tool.ToolObj = _workspace.CreateTool(body);
                    _tools.Add(tool);
                }
            }
            return true;
        }

        private void RemoveTools()
        {
            foreach (ClsTool tool in _tools)
            {
                _workspace.RemoveTool(tool.ToolObj);
            }
            _tools.Clear();
        }

        public bool SetSpeed(int speed)
        {
            // A speed below 1, or any speed while speed management is off, is refused. The value
            // is not sent to the simulator here; later JointSetVel, JointSetAcc and JointSetDec
            // calls pass it.
            if (_loadingStatus != LoadingState.Loaded || !SpeedManagementEnabled || speed < 1)
            {
                return false;
            }
            _speed = speed;
            return true;
        }

        public bool SetResolution(int resolution)
        {
            if (_loadingStatus != LoadingState.Loaded || resolution < 1)
            {
                return false;
            }
            _resolution = resolution;
            // Unlike speed, the resolution is applied to the simulator at once, as the refresh
            // rate.
            _simulation.SetRefreshRate(resolution);
            return true;
        }

        public bool DefaultView()
        {
            if (_loadingStatus != LoadingState.Loaded || !_worldLoaded)
            {
                return false;
            }
            _simulation.Fit();
            return true;
        }

        /// <summary>Turns the view by the angles (degrees) about X, then Y, then Z and moves it by x, y, z.</summary>
        public bool ChangeView(double angleX, double angleY, double angleZ, double x, double y, double z)
        {
            return SetView(new double[] { angleX, angleY, angleZ }, x, y, z);
        }

        /// <summary>As ChangeView, with the rotation made as one matrix about Z, then Y, then X.</summary>
        public bool ChangeView_RotationMatrix(double angleX, double angleY, double angleZ, double x, double y, double z)
        {
            return SetView(new double[] { angleZ, angleY, angleX }, x, y, z, true);
        }

        /// <summary>
        /// Builds one matrix: the translation first, then the three rotations multiplied in loop
        /// order. ChangeView applies X, Y, Z. The RotationMatrix variant passes the angles reversed
        /// with fromZ, so i = 0 picks case 2 and applies Z with angleZ, and i = 2 applies X with
        /// angleX.
        /// </summary>
        private bool SetView(double[] angles, double x, double y, double z, bool fromZ = false)
        {
            if (_loadingStatus != LoadingState.Loaded || !_worldLoaded)
            {
                return false;
            }
            SimMatrix view = _simulation.CreateMatrix();
            view.SetTranslation(x, y, z);
            for (int i = 0; i < 3; i++)
            {
                SimMatrix rotation = _simulation.CreateMatrix();
                switch (fromZ ? 2 - i : i)
                {
                    case 0: rotation.SetRotationX(angles[i]); break;
                    case 1: rotation.SetRotationY(angles[i]); break;
                    default: rotation.SetRotationZ(angles[i]); break;
                }
                view.Multiply(rotation);
            }
            // The combined matrix moves the model object named "camera"; MoveObject's result is
            // returned.
            return _simulation.MoveObject("camera", view);
        }

        #endregion

        #region GPL

        private void IpcAxis_OnIpc()
        {
            short[] buffer = new short[Math.Max(_data.NumAssi * AXIS_SHORTS, 1)];
            // Waits for the full frame the channel was sized for in Inizializza.
            _ipcAxis.WaitData(ref buffer[0], buffer.Length);
            BinaryReader reader = Reader(buffer);
            AxisData[] axes = new AxisData[_data.NumAssi];
            for (int i = 0; i < axes.Length; i++)
            {
                // Field order must match the sender: for each axis, a position double then a feed
                // float. With 2 axes, bytes 0–7 are position 0, 8–11 feed 0, 12–19 position 1 and
                // 20–23 feed 1.
                axes[i] = new AxisData(reader.ReadDouble(), reader.ReadSingle());
            }
            MoveAxes(axes);
        }

        private void IpcDrill_OnIpc()
        {
            short[] buffer = new short[Math.Max(_data.NumDrill * DRILL_SHORTS, 1)];
            _ipcDrill.WaitData(ref buffer[0], buffer.Length);
            BinaryReader reader = Reader(buffer);
            DrillsData[] drills = new DrillsData[_data.NumDrill];
            for (int i = 0; i < drills.Length; i++)
            {
                // Five masks per drill group, in the order Mask32, Mask64, Mask96, Mask128,
                // Mask160.
                drills[i] = new DrillsData(reader.ReadInt64(), reader.ReadInt64(), reader.ReadInt64(), reader.ReadInt64(), reader.ReadInt64());
            }
            MoveDrills(drills);
        }

        private void IpcCmd_OnIpc()
        {
            short[] buffer = new short[CMD_SHORTS];
            _ipcCmd.WaitData(ref buffer[0], buffer.Length);
            // The 256 bytes are read as ASCII and trailing NULs are dropped, so "LoadWorld"
            // followed by zeros becomes "LoadWorld".
            string command = Encoding.ASCII.GetString(Reader(buffer).ReadBytes(CMD_SHORTS * 2)).TrimEnd('\0');
            string response = "";
            // A failure that gives no reason, such as LoadWorld returning false, answers "KO". A
            // success leaves the response empty, which is sent as all zeros.
            if (!CmdFromGPL(command, ref response) && response.Length == 0)
            {
                response = "KO";
            }
            byte[] bytes = new byte[CMD_SHORTS * 2];
            // Responses longer than 256 characters are cut; shorter ones are padded with zero
            // bytes.
            Encoding.ASCII.GetBytes(response, 0, Math.Min(response.Length, bytes.Length), bytes, 0);
            short[] answer = new short[CMD_SHORTS];
            Buffer.BlockCopy(bytes, 0, answer, 0, bytes.Length);
            _ipcResponse.SendData(0, ref answer[0], answer.Length);
        }

        private static BinaryReader Reader(short[] buffer)
        {
            // Copies the shorts to bytes in memory order; BinaryReader then reads the values
            // little-endian.
            byte[] bytes = new byte[buffer.Length * 2];
            Buffer.BlockCopy(buffer, 0, bytes, 0, bytes.Length);
            return new BinaryReader(new MemoryStream(bytes));
        }

        /// <summary>Moves each axis of the world whose position or feed (CNC units) changed.</summary>
        internal void MoveAxes(AxisData[] axes)
        {
            // Covers only as many axes as both the frame and the joint array have.
            for (int i = 0; i < Math.Min(axes.Length, _axisJoints.Length); i++)
            {
                StrAsseGPL last = _data.MxAssi[i];
                // An axis is skipped when its joint is null or neither position nor feed changed.
                // After LoadWorld QuotaReale is NaN, which equals nothing, so the first frame
                // always moves each axis.
                if (_axisJoints[i] == null || (last.QuotaReale == axes[i].Position && last.VelocitaReale == axes[i].Feed))
                {
                    continue;
                }
                // The feed is set before the move so the move runs at the new feed, scaled with
                // _speed.
                _axisJoints[i].JointSetVel(ref _simulation, _speed, axes[i].Feed, EnumUnit.ALBATROS);
                _axisJoints[i].JointMove(ref _simulation, axes[i].Position, EnumUnit.ALBATROS);
                last.QuotaReale = axes[i].Position;
                last.VelocitaReale = axes[i].Feed;
            }
        }

        /// <summary>Sends down (to its max) each drill whose bit is set, the others up (to their min).</summary>
        internal void MoveDrills(DrillsData[] drills)
        {
            for (int i = 0; i < Math.Min(drills.Length, _data.NumDrill); i++)
            {
                long[] masks = { drills[i].Mask32, drills[i].Mask64, drills[i].Mask96, drills[i].Mask128, drills[i].Mask160 };
                // The received masks are also kept in _data.MxDrills.
                _data.MxDrills[i].Mask32 = masks[0];
                _data.MxDrills[i].Mask64 = masks[1];
                _data.MxDrills[i].Mask96 = masks[2];
                _data.MxDrills[i].Mask128 = masks[3];
                _data.MxDrills[i].Mask160 = masks[4];
                // Column n lives in mask n / NumDrillsForMask at bit n % NumDrillsForMask; with 32
                // per mask, column 70 is bit 6 of the third mask (Mask96). The loop ends at 160
                // columns or past the fifth mask.
                for (int n = 0; n < 160 && n / _data.NumDrillsForMask < masks.Length; n++)
                {
                    int handle = _data.MxDrillsHnd[i, n];
                    if (handle >= 0)
                    {
                        bool down = ((masks[n / _data.NumDrillsForMask] >> (n % _data.NumDrillsForMask)) & 1) != 0;
                        // A set bit drives the drill to its handle's maximum; a clear bit drives
                        // it to its minimum.
                        _simulation.MoveAxis(handle, down ? _simulation.GetMax(handle) : _simulation.GetMin(handle));
                    }
                }
            }
        }

        /// <summary>
        /// Runs a command of the GPL or of the program: "Command;…" for the world, pieces and attachments,
        /// "joint;Command;value;value" for a joint (values in CNC units). On failure response holds the reason.
        /// </summary>
        public bool CmdFromGPL(string command, ref string response)
        {
            if (_loadingStatus != LoadingState.Loaded)
            {
                response = _loadingStatus.ToString();
                return false;
            }
            try
            {
                // World commands are matched first; any other first field is taken as a joint
                // name, with the joint command in field 1.
                string[] fields = command.Split(';');
                switch (fields[0])
                {
                    case "LoadWorld":
                        return LoadWorld();
                    case "UnloadWorld":
                        return UnloadWorld();
                    case "SetPiece":
                    case "SetBox":
                        // SetBox builds the same box without a workspace piece, so tools do not
                        // cut it.
                        return SetPiece(fields, fields[0] == "SetPiece");
                    case "RemovePiece":
                    case "RemoveBox":
                        return RemovePiece(fields[1]);
                    case "UnloadPiece":
                        RemovePieces();
                        return true;
                    case "SplitPiece":
                        return SplitPiece(fields);
                    case "Attach":
                        _simulation.Attach(fields[1], fields[2]);
                        return true;
                    case "Detach":
                        _simulation.Detach(fields[1], fields[2]);
                        return true;
                }
                ClsJoint joint;
                if (!_joints.TryGetValue(fields[0], out joint))
                {
                    response = "joint " + fields[0] + " not in world";
                    return false;
                }
                // For example, "X;MoveQuote;100;5000" sets joint X's velocity from 5000 and then
                // moves it to 100, both in CNC units.
                switch (fields[1])
                {
                    case "MoveQuote":
                        joint.JointSetVel(ref _simulation, _speed, Number(fields[3]), EnumUnit.ALBATROS);
                        joint.JointMove(ref _simulation, Number(fields[2]), EnumUnit.ALBATROS);
                        return true;
                    case "MoveSetQuote":
                        joint.JointSetQuote(ref _simulation, Number(fields[2]), EnumUnit.ALBATROS);
                        return true;
                    case "SetAcc":
                        joint.JointSetAcc(ref _simulation, _speed, Number(fields[2]), Number(fields[3]), EnumUnit.ALBATROS);
                        return true;
                    case "SetDec":
                        joint.JointSetDec(ref _simulation, _speed, Number(fields[2]), Number(fields[3]), EnumUnit.ALBATROS);
                        return true;
                    case "MovePos":
                    case "MoveNeg":
                        joint.JointSetVel(ref _simulation, _speed, Number(fields[2]), EnumUnit.ALBATROS);
                        // MovePos and MoveNeg run the joint at the given feed toward the maximum
                        // or minimum of its handle.
                        _simulation.MoveAxis(joint.JointHnd, fields[1] == "MovePos" ? _simulation.GetMax(joint.JointHnd) : _simulation.GetMin(joint.JointHnd));
                        return true;
                    case "MoveSetHome":
                        // Places the joint directly at its home value with SetPos.
                        _simulation.SetPos(joint.JointHnd, _simulation.GetHome(joint.JointHnd));
                        return true;
                }
                response = "unknown command " + fields[1];
                return false;
            }
            catch (Exception exc)
            {
                // Missing fields or bad numbers throw; for example, "X;MoveQuote;100" throws on
                // fields[3]. The message becomes the response and is logged together with the
                // command.
                response = exc.Message;
                Utilities.AppendToLog("> [CmdFromGPL] " + command + ": " + exc.Message);
                return false;
            }
        }

        private static double Number(string value)
        {
            // The text passes through Utilities.DecimalSeparatorManagement before Double.Parse;
            // any parse error reaches the caller's catch.
            return Double.Parse(Utilities.DecimalSeparatorManagement(value));
        }

        /// <summary>
        /// "SetPiece;frame#diffuse,o#ambient,o#emissive,o#transparency,o#name,active;length#height#thickness#turn;x#y#z":
        /// a box of that size and appearance at x, y, z in the frame; SetPiece also makes it a piece that tools cut.
        /// </summary>
        private bool SetPiece(string[] fields, bool cut)
        {
            string[] look = fields[1].Split('#');
            string[] size = fields[2].Split('#');
            string[] offset = fields[3].Split('#');
            // The name is the last '#' field up to its comma: "Panel,1" gives "Panel".
            string name = look[look.Length - 1].Split(',')[0];
            // Any piece with the same name is removed first, so SetPiece replaces it.
            RemovePiece(name);
            SimAppearance appearance = _simulation.CreateAppearance();
            string[] diffuse = look[1].Split(',');
            string[] ambient = look[2].Split(',');
            string[] emissive = look[3].Split(',');
            string[] transparency = look[4].Split(',');
            // Colours are hexadecimal, so "FF8000" gives 16744448; the overlay after the comma is
            // parsed as a decimal number.
            appearance.SetDiffuse(Convert.ToInt32(diffuse[0], 16));
            appearance.SetDiffuseOverlay(Number(diffuse[1]));
            appearance.SetAmbient(Convert.ToInt32(ambient[0], 16));
            appearance.SetAmbientOverlay(Number(ambient[1]));
            appearance.SetEmissive(Convert.ToInt32(emissive[0], 16));
            appearance.SetEmissiveOverlay(Number(emissive[1]));
            appearance.SetTransparency(Number(transparency[0]));
            appearance.SetTransparencyOverlay(Number(transparency[1]));
            ClsPiece piece = new ClsPiece();
            piece.PieceName = name;
            piece.SimObj = _simulation.CreateBox(name, Number(size[0]), Number(size[1]), Number(size[2]), appearance);
            SimMatrix position = _simulation.CreateMatrix();
            position.SetTranslation(Number(offset[0]), Number(offset[1]), Number(offset[2]));
            piece.SimObj.Move(position);
            // The box is attached to the frame named in look[0].
            _simulation.Attach(look[0], name);
            if (cut)
            {
                // Only a cut piece gets a PieceObj; RemovePiece and SplitPiece depend on that.
                piece.PieceObj = _workspace.CreatePiece(piece.SimObj);
            }
            _pieces[name] = piece;
            return true;
        }

        private bool RemovePiece(string name)
        {
            ClsPiece piece;
            // Unknown names return false. The workspace piece is removed before the simulator
            // object.
            if (!_pieces.TryGetValue(name, out piece))
            {
                return false;
            }
            if (piece.PieceObj != null)
            {
                _workspace.RemovePiece(piece.PieceObj);
            }
            _simulation.RemoveObject(name, true);
            _pieces.Remove(name);
            return true;
        }

        private void RemovePieces()
        {
            // The keys are copied because RemovePiece changes the dictionary, which would throw
            // during a live enumeration.
            foreach (string name in new List<string>(_pieces.Keys))
            {
                RemovePiece(name);
            }
        }

        /// <summary>"SplitPiece;piece#newPiece#cut;nx#ny#nz;px#py#pz": splits the piece along the plane (normal, point).</summary>
        private bool SplitPiece(string[] fields)
        {
            string[] names = fields[1].Split('#');
            string[] normal = fields[2].Split('#');
            string[] point = fields[3].Split('#');
            ClsPiece piece;
            // A split needs a piece that tools cut, one with a PieceObj; otherwise false is
            // returned.
            if (!_pieces.TryGetValue(names[0], out piece) || piece.PieceObj == null)
            {
                return false;
            }
            ClsPiece split = new ClsPiece();
            split.PieceName = names[1];
            // The third name is compared with "1", and the result is passed as the last argument
            // of SplitPlane.
            split.PieceObj = piece.PieceObj.SplitPlane(names[1], Number(normal[0]), Number(normal[1]), Number(normal[2]),
                Number(point[0]), Number(point[1]), Number(point[2]), names[2] == "1");
            // The new body is looked up by the new name, and the new piece is registered in
            // _pieces so later commands can find it.
            split.SimObj = _simulation.GetBody(names[1]);
            _pieces[names[1]] = split;
            return true;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only the timer is disposed here; the simulator child is disposed with Controls by
            // base.Dispose.
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
