/*
 * Serves one controller module over three named shared-memory channels. A 10 ms form timer polls
 * the incoming command channel; each command arrives as ten NUL-padded ANSI strings, and the code
 * dispatches on the number in the first string. NEWP reads the program info, runs the
 * cutting-sequence computation and replies on the state channel. Each later NEWF sends the next
 * 160 result rows on the frame channel until all rows have gone out. Between NEWP and the last
 * frame the shared IpcManager keeps the other modules locked, and either the last frame or
 * ENDMODULE releases them.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using RalneVo.OptiCutter.v2;
using RalneVo.ClassLibraries;
using Microsoft.Win32;

using System.Collections.Generic;


namespace Optimizer
{
    public class IpcModule
    {
        //************** Gestione comandi
        public enum ModuleState
        {
            moduleOnEnd,
            moduleOnWaitPezzo
        }
        /// <summary>
        /// Incoming buffer holding ten strings of 128 shorts (256 bytes) each, 1,280 shorts in all.
        /// </summary>
        private short[] _commandData;
        /// <summary>
        /// Reply buffer of 128 shorts, one 256-byte string, reused for every answer.
        /// </summary>
        private short[] _commandDataState;
        private string[] _command;
        private string _commandState;
        private int _module;
        private ModuleState _moduleState;
        private IpcManager _ipcManager;
        //Battiti cuore e neVariabili per Shared Memory
        GplIpc _IPC_GplToPC_command;
        GplIpc _IPC_PcToGpl_commandState;
        GplIpc _IPC_PcToGpl_MxPezzoOutFrame;
        /// <summary>
        /// Also used as the polling interval in milliseconds.
        /// </summary>
        const int NUMSTRING_COMMANDROW = 10;
        const string IPCWRITEMXPEZZO = "MxPezzo";
        const string IPCCOMMANDSTATE = "PcCommandState";
        const string IPCCOMMAND = "GplCommand";
        //
        bool _debug;
        string _debugFile;
        //
        const int IPC_STRING_LENGTH = 256;
        const int MAX_SHORT_STRING = IPC_STRING_LENGTH / 2;//128//
        const int IPC_INT_LENGTH = 4;
        const int MAX_SHORT_INT = IPC_INT_LENGTH / 2;//2
        const int IPC_DOUBLE_LENGTH = 8;
        const int MAX_SHORT_DOUBLE = IPC_DOUBLE_LENGTH / 2;//4


        private const int CMD_NULL = 0;
        private const int CMD_GPLTOPC_NEWP = 1;
        private const int CMD_GPLTOPC_NEWF = 2;
        private const int CMD_GPLTOPC_ENDMODULE = 3;
        private const int CMD_GPLTOPC_INITSTATE = 4;
        private const int CMD_GPLTOPC_INITPIECES = 5;
        private const int CMD_GPLTOPC_ENDTPIECES = 6;
        private const int CMD_GPLTOPC_CREATESIMOUTFIT = 7;
        private const int CMD_GPLTOPC_GETNUMMODULE = 8;

        private const int CMD_PCTOGPL_OK = 0;
        private const int CMD_PCTOGPL_ERROR = -1;
        /// <summary>
        /// Debug logging stops for good once the log file grows past this many bytes.
        /// </summary>
        public const int MAX_BYTE_REPORTFILE = 1000000;
        //
        private int _rowSend;
        /// <summary>
        /// Bytes each result row must take in a frame. A frame holds 160 rows, so it is 28,800
        /// bytes or 14,400 shorts.
        /// </summary>
        private const int FIELDS_BYTESSIZE = 180;
        private const int NUMROWS_FOR_FRAME = 160;
        private const int MAX_BYTE_MXPEZZO_FRAME = FIELDS_BYTESSIZE * NUMROWS_FOR_FRAME;
        /// <summary>
        /// Allocated once and reused by every NEWF.
        /// </summary>
        private short[] _frame;
        /// <summary>
        /// Row count of the last successful computation; together with _rowSend it decides how many
        /// frames remain.
        /// </summary>
        private int _totalRecords;
        private bool _keyTested;
        /// <summary>
        /// Filled by program reading or by the computation, then sent after a semicolon in error
        /// replies.
        /// </summary>
        private string _msgError = string.Empty;
        private ElaCutter _elabCustom;
        /// <summary>
        /// A Windows Forms timer, so the polling tick runs on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer _timerIpc = new System.Windows.Forms.Timer();
        private ProgramInfo _pgmInfo;

        public IpcModule(int module, IpcManager ipcManager, ElaCutter ElabCustom,ProgramInfo PgmInfo)
        {
            bool isClipper = TpaIni.IsClipperHW();

            _module = module;
            // For example, module 2 logs to the temp directory as <ProductName>_mod2.log.
            _debugFile = TpaIni.GetDirTmp() + "\\" + Application.ProductName + "_mod" + module.ToString() + ".log";
            _ipcManager = ipcManager;
            _elabCustom = ElabCustom;
            _pgmInfo = PgmInfo;
            
            _moduleState = ModuleState.moduleOnEnd;

            _commandData = new short[NUMSTRING_COMMANDROW * MAX_SHORT_STRING];
            _command = new string[NUMSTRING_COMMANDROW];
            _commandDataState = new short[MAX_SHORT_STRING];
            
            _frame = new short[MAX_BYTE_MXPEZZO_FRAME / 2];

            //Apro IPC verso Gpl per invio IndexOut
            _IPC_PcToGpl_MxPezzoOutFrame = new GplIpc(isClipper);
            // Each channel name is prefixed with the module number, as in "2:MxPezzo", so every
            // module gets its own three channels.
            _IPC_PcToGpl_MxPezzoOutFrame.SetName(_module.ToString() + ":" + IPCWRITEMXPEZZO);

            //Apro IPC verso Gpl per invio risposte
            _IPC_PcToGpl_commandState = new GplIpc(isClipper);
            _IPC_PcToGpl_commandState.SetName(_module.ToString() + ":" + IPCCOMMANDSTATE);

            //Apro IPC verso Gpl per comandi Testo
            _IPC_GplToPC_command = new GplIpc(isClipper);
            _IPC_GplToPC_command.SetName(_module.ToString() + ":" + IPCCOMMAND);
            _IPC_GplToPC_command.TestData(ref _commandData[0], _commandData.Length);

            // The handler runs only when the timer's Check call detects new data.
            _IPC_GplToPC_command.OnIpc += new OnIpcEventHandler(IPC_GplToPC_command_OnIpc);
            _timerIpc.Interval = NUMSTRING_COMMANDROW;
            _timerIpc.Tick += new System.EventHandler(timerIpc_Tick);
            _timerIpc.Enabled = true;
        }

        public ModuleState State
        {
            get
            {
                return _moduleState;
            }
        }
        public int Module
        {
            get
            {
                return _module;
            }
        }
        public bool DebugActive
        {
            get
            {
                return _debug;
            }
            set
            {
                _debug = value;
            }
        }
        #region Gestione Comandi
        private void timerIpc_Tick(object sender, EventArgs e)
        {
            // Polling is the only way commands are noticed, so disabling the timer stops this
            // module's traffic.
            _IPC_GplToPC_command.Check();
        }

        private void IPC_GplToPC_command_OnIpc()
        {
            _IPC_GplToPC_command.WaitData(ref _commandData[0], _commandData.Length);

            // Writing the shorts through a BinaryWriter turns them into little-endian bytes, which
            // are then read back as 256-byte fields.
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            foreach (short val in _commandData)
            {
                bw.Write(val);
            }
            bw.Seek(0, SeekOrigin.Begin);

            BinaryReader br = new BinaryReader(stream);
            int CodePage = Thread.CurrentThread.CurrentCulture.TextInfo.ANSICodePage;
            int returnCode=0;
            //Legge le stringhe del comando
            for (int i = 0; i < NUMSTRING_COMMANDROW; i++)
            {
                byte[] tmpBytes = br.ReadBytes(IPC_STRING_LENGTH);
                _command[i] = System.Text.Encoding.GetEncoding(CodePage).GetString(tmpBytes);
                // Keeps only the text before the first NUL in the field, then trims surrounding
                // spaces.
                _command[i] = _command[i].Split('\0')[0];
                _command[i] = _command[i].Trim();
            }
            // The first string is the command code as decimal text; the remaining strings are
            // passed to ReadProgramInfo.
            int cmd = int.Parse(_command[0]);

            //
            if (_debug && !ReportFileToMaxDimension())
            {
                StreamWriter sr = new StreamWriter(_debugFile, true);
                sr.WriteLine("GplCommand Command:" + infoCommand(cmd) +
                                               " Message:[" + _command[0] + "][" + _command[1] + "][" + _command[2] + "][" + _command[3] + "][" + _command[4] + "][" + _command[5] + "][" + _command[6] + "][" + _command[7] + "][" + _command[8] + "][" + _command[9] + "]");

                sr.Close();
            }
            //
            switch (cmd)
            {
                #region CMD_GPLTOPC_NEWP
                case CMD_GPLTOPC_NEWP://Molare i pezzi
                    // State and locks are set before the computation. If it fails, both remain
                    // until ENDMODULE arrives.
                    _moduleState = ModuleState.moduleOnWaitPezzo;
                    _ipcManager.LockOtherModules(_module);
                    _keyTested = true;
                    // A nonzero result is returned to the controller as the error number, together
                    // with _msgError.
                    returnCode = OptimizeProgram();
                    if (returnCode == 0)
                        SendToGplCommandExecuteOK();
                    else
                        SendToGplCommandExecuteError(returnCode);
                    break;
                #endregion
                #region CMD_GPLTOPC_NEWF
                case CMD_GPLTOPC_NEWF://Invio pezzi
                    // Each NEWF sends one frame. A request after all rows have gone out gets an
                    // error reply.
                    if (SendToGPLProgramFrame())
                        SendToGplCommandExecuteOK();
                    else
                        SendToGplCommandExecuteError(CMD_PCTOGPL_ERROR);

                    break;
                #endregion
                #region CMD_GPLTOPC_ENDMODULE
                case CMD_GPLTOPC_ENDMODULE:
                    // Unlocks only while a job is open, because the last frame has already
                    // unlocked and closed it.
                    if (_moduleState == ModuleState.moduleOnWaitPezzo)
                        _ipcManager.UnlockModules();
                    _moduleState = ModuleState.moduleOnEnd;
                    break;
                #endregion
                #region CMD_GPLTOPC_INITSTATE
                case CMD_GPLTOPC_INITSTATE:
                    break;
                #endregion
                #region CMD_GPLTOPC_INITPIECES
                case CMD_GPLTOPC_INITPIECES:
                    break;
                #endregion
                #region CMD_GPLTOPC_ENDTPIECES
                case CMD_GPLTOPC_ENDTPIECES:
                    break;
                #endregion
                #region CMD_GPLTOPC_CREATESIMOUTFIT
                case CMD_GPLTOPC_CREATESIMOUTFIT:
                    break;
                #endregion
                #region CMD_GPLTOPC_GETNUMMODULE
                case CMD_GPLTOPC_GETNUMMODULE:
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Stopping the timer leaves this module's commands unread until UnlockModule restarts
        /// polling.
        /// </summary>
        public void LockModule()
        {
            _timerIpc.Enabled = false;
        }
        public void UnlockModule()
        {
            _timerIpc.Enabled = true;
        }
        #region Funzioni di test
        /// <summary>
        /// Always returns true and leaves errorDescription unchanged.
        /// </summary>
        private bool CheckMachineHardwareKey(ref string errorDescription)
        {
            bool ret = true;

            return ret;
        }
        #endregion
        #endregion

        #region Comandi invio
        /// <summary>
        /// Replies "0", NUL-padded to 256 characters, converted to ANSI bytes and packed as 128
        /// shorts.
        /// </summary>
        private void SendToGplCommandExecuteOK()
        {
            _commandState = CMD_PCTOGPL_OK.ToString();

            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            _commandState = _commandState.PadRight(IPC_STRING_LENGTH, '\0');
            WriteANSIStringToBinaryWriter(_commandState, bw);
            bw.Seek(0, SeekOrigin.Begin);
            BinaryReader br = new BinaryReader(stream);
            for (int i = 0; i < _commandState.Length / 2; i++)
                _commandDataState[i] = br.ReadInt16();

            _IPC_PcToGpl_commandState.SendData((short)0, ref _commandDataState[0], _commandDataState.Length);
            if (_debug && !ReportFileToMaxDimension())
            {
                StreamWriter sr = new StreamWriter(_debugFile, true);
                sr.WriteLine("PcCommandState Command:CMD_PCTOGPL_OK Message:[" + CMD_PCTOGPL_OK.ToString() + "]");
                sr.Close();
            }
        }
        /// <summary>
        /// The reply is the number, a semicolon and _msgError, for example "-1;IPC Mx Transfer
        /// errror", NUL-padded to 256 characters; the first 256 bytes are sent.
        /// </summary>
        private void SendToGplCommandExecuteError(int NumError)
        {
            _commandState = NumError.ToString() + ";" + _msgError;

            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            _commandState = _commandState.PadRight(IPC_STRING_LENGTH, '\0');
            WriteANSIStringToBinaryWriter(_commandState, bw);
            bw.Seek(0, SeekOrigin.Begin);
            BinaryReader br = new BinaryReader(stream);
            for (int i = 0; i < _commandDataState.Length; i++)
                _commandDataState[i] = br.ReadInt16();

            _IPC_PcToGpl_commandState.SendData((short)0, ref _commandDataState[0], _commandDataState.Length);

            if (_debug && !ReportFileToMaxDimension())
            {
                StreamWriter sr = new StreamWriter(_debugFile, true);
                sr.WriteLine("PcCommandState Command:CMD_PCTOGPL_ERROR Message:[" + CMD_PCTOGPL_ERROR.ToString() + ";" + _msgError + "]");
                sr.Close();
            }
        }
        #endregion
        #region Comandi di Molatura Programma
        /// <summary>
        /// Returns CMD_PCTOGPL_ERROR if the program info cannot be read; otherwise it returns the
        /// computation's own code.
        /// </summary>
        private int OptimizeProgram()
        {
            int returnCode = CMD_PCTOGPL_ERROR;
            List<string> lstAlarm = new List<string>();
            if (_pgmInfo.ReadProgramInfo(_command, ref _msgError))
            {
                // Any alarms collected in lstAlarm stay local and are not sent.
                returnCode = _elabCustom.CreaSequenzaTagli(_pgmInfo.FullPrgName, _pgmInfo.DataGen, ref lstAlarm, ref _msgError);
                if (returnCode == ElaCutter.ERR_ELA_NO_ERROR)
                {
                    // Only a clean computation resets the counters, so the first NEWF that follows
                    // starts at row 0.
                    _totalRecords = _elabCustom.LstRowsOut.Count;
                    _rowSend = 0;
                }
            }

            return returnCode;
        }
        /// <summary>
        /// With 350 rows, the first three NEWF calls send rows 0–159, 160–319 and 320–349. The
        /// third call raises _rowSend to 480, which closes the job.
        /// </summary>
        private bool SendToGPLProgramFrame()
        {
            // Nothing is left to send: no job has been computed, or every frame has already gone
            // out.
            if (_totalRecords - _rowSend <= 0)
            {
                _msgError = "IPC Mx Transfer errror";
                return false;
            }
            CopyRecordsToShortArray(_elabCustom.LstRowsOut, _rowSend, NUMROWS_FOR_FRAME, _frame);
            _IPC_PcToGpl_MxPezzoOutFrame.SendData((short)0, ref _frame[0], _frame.Length);

            // Advances by a full frame even when the last frame is partial, so the remaining count
            // can go negative.
            _rowSend += NUMROWS_FOR_FRAME;

            // The last frame closes the job and releases the other modules without waiting for
            // ENDMODULE.
            if (_totalRecords - _rowSend <= 0)
            {
                _moduleState = ModuleState.moduleOnEnd;
                _ipcManager.UnlockModules();
            }
            return true;
        }
        /// <summary>
        /// Serializes rows StartedRow to StartedRow+NumRows-1 into Frame, stopping early at the end
        /// of the list.
        /// </summary>
        private void CopyRecordsToShortArray(List<RowProgrOut> Records, int StartedRow, int NumRows, short[] Frame)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            //Carica la lista dei recods

            int recordIndex = 0;
            int numRow = 0;
            foreach (RowProgrOut riout in Records)
            {
                // Rows before StartedRow are skipped, but they are still counted.
                if (recordIndex >= StartedRow && recordIndex < StartedRow + NumRows)
                {
                    Write(riout, bw);
                    numRow++;
                }
                
                recordIndex++;
                if (recordIndex >= StartedRow + NumRows)
                    break;
            }

            bw.Seek(0, SeekOrigin.Begin);
            BinaryReader br = new BinaryReader(stream);
            // Each row is 90 shorts. A last frame of 30 rows writes 2,700 of the 14,400 shorts;
            // the rest are not overwritten.
            int maxShortValue = numRow* FIELDS_BYTESSIZE/2;
            for (int i = 0; i < maxShortValue; i++)
                Frame[i] = br.ReadInt16();
        }
        /// <summary>
        /// Writes every longValues entry, then every doubleValues entry; the frame size assumes
        /// this totals 180 bytes per row.
        /// </summary>
        private void Write(RowProgrOut Item, BinaryWriter Bw)
        {
            for (int i = 0; i < Item.longValues.Length; i++)
                Bw.Write(Item.longValues[i]);
            for (int i = 0; i < Item.doubleValues.Length; i++)
                Bw.Write(Item.doubleValues[i]);
        }
        #endregion
        #region Comandi di Inizializzazione
        private void SendToGplInizializationState()
        {
        }
        private void SendToGplNumModule()
        {
        }
        #endregion

        #region Funzioni di supporto
        /// <summary>
        /// Maps a command code to its label for the debug log; any code without its own case gets
        /// the unknown label.
        /// </summary>
        private string infoCommand(int cmd)
        {
            switch (cmd)
            {
                case CMD_NULL:
                    return "CMD_NULL==>";
                case CMD_GPLTOPC_NEWP:
                    return "CMD_GPLTOPC_NEWP==>";
                case CMD_GPLTOPC_NEWF:
                    return "CMD_GPLTOPC_NEWF==>";
                case CMD_GPLTOPC_ENDMODULE:
                    return "CMD_GPLTOPC_ENDMODULE==>";
                case CMD_GPLTOPC_INITSTATE:
                    return "CMD_GPLTOPC_INITSTATE==>";
                case CMD_GPLTOPC_GETNUMMODULE:
                    return "CMD_GPLTOPC_GETNUMMODULE==>";
                case CMD_GPLTOPC_CREATESIMOUTFIT:
                    return "CMD_GPLTOPC_CREATESIMOUTFIT==>";
                default:
                    return "UNKNOW==>";
            }
        }
        /// <summary>
        /// With a single-byte code page each character becomes one byte, so a 256-character reply
        /// fills exactly 128 shorts.
        /// </summary>
        private void WriteANSIStringToBinaryWriter(string chars, BinaryWriter bw)
        {
            int CodePage = Thread.CurrentThread.CurrentCulture.TextInfo.ANSICodePage;
            byte[] bytes = System.Text.Encoding.GetEncoding(CodePage).GetBytes(chars);
            bw.Write(bytes);
        }
        /// <summary>
        /// Returns false when the log file does not exist yet, so logging starts with an empty
        /// history.
        /// </summary>
        private bool ReportFileToMaxDimension()
        {
            if( File.Exists(_debugFile)==true)
            {
                int size = (int)(new FileInfo(_debugFile).Length);
                if (size > MAX_BYTE_REPORTFILE)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
