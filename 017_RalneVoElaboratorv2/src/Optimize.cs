/*
 * Prepares a piece program for machining and, separately, builds the tool model files the
 * simulator reads. The public entry points fill the shared ProgramInfo (pgmInfo) with name, field,
 * execution mode, dimensions, offsets and variables, then call the Compiler in a fixed order: load
 * piece info or MxPezzoIn, compile, and sometimes re-sequence or write the MxPezzoOut list to
 * report files. Fictitious field numbers, which are not ExeField values, are first mapped to a
 * real field plus extra X/Y/Z offsets by ProcessFictitiusFields. The simulator part clears the
 * tools and collision folders, then writes one set of XML, WRL and CSX files per tool position
 * from the technology data. Errors pass back through pgmInfo.compileError.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.IO;

using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using RalneVo.ClassLibraries;
using RalneVo.FictitiousFields.v2;
using RalneVo.WscSettings.v2;
using RalneVo.Elaborator.v2;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// gestisce la fase di ottimizzazione pezzo
	/// </summary>
    [ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    public class Optimize
    {
		/// <summary>
		/// Report-folder file names for the normal run; each has a _SIMULATION twin below that is
		/// used instead when SimulatedSystem is true.
		/// </summary>
		public const string FILETAB_OPTI_N="TABOPTIN.BIN";
		public const string FILETAB_OPTI_M="TABOPTIM.BIN";
		public const string DEF_FILEPIECE="PIECE.BIN";
		/// <summary>
		/// "%1" is replaced by numPieceOptimized, so the third piece optimized in a row is written
		/// as PIECEOPTI3.BIN.
		/// </summary>
		public const string DEF_FILEPIECELIST="PIECEOPTI%1.BIN";
        public const string DEF_MXPEZZOOUT = "MXPEZZOOUT.TXN";
		public const string DEF_FILEPIECEBENCH="BENCHOPTI.BIN";

		/// <summary>
		/// Names chosen in place of the ones above whenever SimulatedSystem is set, so simulation
		/// output never overwrites the normal files.
		/// </summary>
		public const string FILETAB_OPTI_N_SIM="TABOPTIN_SIMULATION.BIN";
		public const string FILETAB_OPTI_M_SIM="TABOPTIM_SIMULATION.BIN";
		public const string DEF_FILEPIECE_SIM="PIECE_SIMULATION.BIN";
		public const string DEF_FILEPIECELIST_SIM="PIECEOPTI%1_SIMULATION.BIN";
        public const string DEF_MXPEZZOOUT_SIM = "MXPEZZOOUT_SIMULATION.TXN";
        public const string DEF_FILEPIECEBENCH_SIM="BENCHOPTI_SIMULATION.BIN";

        /// <summary>
        /// ReportWrite stops appending once the debug log is longer than this many bytes.
        /// </summary>
        public const int MAX_BYTE_REPORTFILE = 1000000;

        /// <summary>
        /// Compared as text with the CustomerCode ini value in ReadCustomerType to pick
        /// CustomerType.Bratelix; DEF_PRIVERA_CODE does the same for Privera.
        /// </summary>
        public const string DEF_BRATELIX_CODE = "634";

        public const string DEF_PRIVERA_CODE = "721";

        // messaggio da visualizzare in attesa conclusione processo
        public const string WAIT_MSG_OPT = "Optimizing Process ...";

        /// <summary>
        /// Result of CheckCompiledProgram. This class returns only PgmCompiledFileMissing and
        /// PgmLoadError itself; every other value comes from HeaderCompile.CheckHeaderDifference.
        /// </summary>
        public enum SaveCompiledError
        {
            PgmEqual,
            PgmCompiledFileMissing,
            PgmChanged,
            PgmDimensionsChanged,
            PgmOffsetChanged,
            PgmVarsChanged,
            PgmOutfitChanged,
            PgmOptimizeCriteriaDifferent,
            ParamatersChanged,
            PgmLoadError
        }

        // Error Codes messages
        // Invalid Quota Beta (to long or to short)
        internal const int QUOTA_BETA_NON_AMM = 1;
        // Invalid Quota
        internal const int QUOTA_NON_AMM = 2;
        // Invalid Quota Tipo LNR
        internal const int Q_RALLE_NON_AMM = 3;
        // Invalid Quota Tipo LNR
        internal const int Q_RALLU_NON_AMM = 4;
        // Invalid change of Field
        internal const int OP_NON_AMMESSA = 5;
        // Invalid Face
        internal const int OP_FACCIA_NON_AMM = 6;
        // Velocity of feed not close to values
        internal const int VEL_FOR_NON_IMP = 7;
        // To match stock rotation
        internal const int GIRI_NONOK = 8;
        // Work outside of profile
        internal const int LAVOR_FUORI_PEZZO = 9;
        // Unknow maximum number of spindle rotation for pass depth johns can not be collocated
        internal const int MAXGIRI_NON_DEFIN = 10;
        // Velocity of plunge not close to feed
        internal const int VEL_INS_NON_IMP = 11;
        // To match tool with work
        internal const int ATTREZZAGGIO_NOK = 12;
        // Header offset out of setupplane
        internal const int FORI_FUORI_PANN = 13;
        // Error too lines
        internal const int TROPPE_LINEE = 14;
        // No active 5 axis motion for a work
        internal const int ERR_NOFIVEMOTION = 45;
        internal const int ERR_SAFETY_RPM_FILE = 46;
        internal const int ERR_SAFETY_RPM_ERROR = 47;

        // Debug File (optimization log file)
        internal const int FILE_DEBUG = 15;

        // Off Limits codes
        internal const int FUORI_LIM_ORIZ = 16;
        internal const int FUORI_LIM_LATE = 17;
        internal const int FUORI_LIM_FRES = 18;
        internal const int FUORI_LIM_LAMA = 19;
        internal const int FUORI_LIM_VERT = 20;
        // Invalid Alfa Beta Quota
        internal const int QUOTE_ALFABETA_NON_AMM = 21;

	    internal const int ERR_OPENPARGRU = 36;
	    internal const int ERR_TOOL_NOTFOUND = 37;
		internal const int ERR_PUNTA_NOTSPECIFIED = 38;
        internal const int ERR_QUOTA_TROPPO_PROFONDA = 39;
        internal const int ERR_NOCRF_INTERP4ASSI = 40;
        internal const int ROTAZIONE_NOK = 41;
        internal const int ERR_INVALID_SPINDLE = 42;
        internal const int ERR_WORK_OUTMAX_DEPTH = 43;

        internal const int FUORI_LIM_X = 100;
        internal const int FUORI_LIM_Y = 101;
        internal const int FUORI_LIM_Z = 102;
        internal const int FUORI_LIM_Z_HEAD = 103;
        internal const int FUORI_LIM_C = 104;
        internal const int FUORI_LIM_A = 105;

        internal const int FUORI_LIM_BACK_MACHINE = 106;
        internal const int COLLISION_BACK_MACHINE = 107;

        internal const int ERR_AREA_NOK = 150;

        internal const int ERR_PROGDIAM_SIDENOK = 200;

        internal const int ERR_NOPIECEROT_IN5AXIS = 201;
        internal const int ERR_NOPIECEROT_ORIZDRILL = 202;
        internal const int ERR_NOPIECEROT_ORIZDRILL_ONFITSIDE = 203;
        internal const int ERR_NOPIECEROT_ONFIXEDBLADE = 204;
        internal const int ERR_NOPIECEROT_MISUREL_MISUREH = 205;

        internal const int ERR_INCORRECT_HEAD_TYPE = 206;

        internal const int ERR_FILE_NOTFOUND = 1000;
        internal const int ERR_FILE_NOTLOAD = 1001;

        internal const string KEY_SLOW_MATCH_MODE = "SlowMatchMode";

        internal const string SECTION_OPTIMIZE = "OPTIM32";

        internal const double EpsilonQuota = 0.25d;
        internal const double EpsilonFeed = 0.1d;
        /// <summary>
        /// Lower bound used by CreateSingleToolModel: a length or diameter at or below 0.001 is
        /// treated as no tool and no model file is written for it.
        /// </summary>
        internal const double EpsilonStep = 0.001d;

        internal const int Matchato = 9999;

		/// <summary>
		/// Set through DebugActive; when true, each public load/compile entry point appends a line
		/// to _debugFile through ReportWrite before it starts work.
		/// </summary>
		private bool _debug=false;

        /// <summary>
        /// Static, so it is shared by every instance; Ottimizza and Compute set it to true before
        /// they open the optimize dialog, and nothing in this class sets it back.
        /// </summary>
        internal static bool fromEditor = false;
        /// <summary>
        /// Static and shared by all instances. ReadCustomerType changes it only when the ini code
        /// matches one of the two known codes, so otherwise it keeps its last value, which starts
        /// as General.
        /// </summary>
        internal static CustomerType customerID = CustomerType.General;

		/// <summary>
		/// Log path built in the constructor from the tmp folder and the application product name.
		/// </summary>
		private string _debugFile;
        private string _driveCompact="";
        /// <summary>
        /// Static switch read by every save and tab method to choose the _SIMULATION file names.
        /// </summary>
        public static Boolean SimulatedSystem = false;    // indica che siamo in modalità simulazione

        /// <summary>
        /// Simulator folders computed once, at construction, from the system folder.
        /// CreateSimulatorOutfit does nothing when the root folder is missing, and creates the
        /// subfolders when they are missing.
        /// </summary>
        private string _simulFolder = PrinefenIni.GetDirSystem() + @"\SimulModel\";							// simulation folder
		private string _simulToolsFolder = PrinefenIni.GetDirSystem() + @"\SimulModel\Tools";				// folder for tools sample
		private string _simulModelFolder = PrinefenIni.GetDirSystem() + @"\SimulModel\UnitModel";			// folder for tools sample
		private string _simulCollisionModelFolder = PrinefenIni.GetDirSystem() + @"\SimulModel\CollisionModel";		// folder for collision model
		private string _simulCollisionFolder = PrinefenIni.GetDirSystem() + @"\SimulModel\Collision";		// folder for collision model

        /// <summary>
        /// Copied from _compiler.sideCustom at the end of CreateTabOptiExp, and exposed through
        /// SideCustom.
        /// </summary>
        private Hashtable sideCustom;

        /// <summary>
        /// Program state shared with the Compiler (created with this object) and read through the
        /// internal field. Every entry point must fill it before calling _compiler, because the
        /// compiler takes name, field, offsets and modes from it rather than from parameters.
        /// </summary>
        internal ProgramInfo pgmInfo;

        /// <summary>
        /// Fictitious field definitions, loaded in the constructor; ProcessFictitiusFields and
        /// ConvertOffsetY look fields up by number here.
        /// </summary>
        private Fields _fields;

        /// <summary>
        /// Field list set by callers through ArrayFields; ConvertOffsetY scans its bounds to find
        /// whether the requested field index exists.
        /// </summary>
        private ExeField[] mArrayFields;

        // gestore Settings Worksuite
        private Settings _wscSettings;

		/// <summary>
		/// Does the actual loading, matching and compiling; it is built with a reference to this
		/// object, so it must be created after pgmInfo, tecno and piece.
		/// </summary>
		internal Compiler       _compiler;
		internal Technology		tecno;
		internal Piece          piece;
		internal RalneVo.ClassLibraries.PrinefenLanguage lang;

        /// <summary>
        /// Counter of pieces compiled in a row by OptimizeOnFieldExp2; it supplies the %1 number in
        /// the PIECEOPTI file names.
        /// </summary>
        internal int numPieceOptimized;

        /// <summary>
        /// Costruisce Oggetto Ottimizzatore
        /// </summary>
		public Optimize()
		{
            // The thread culture is cloned and changed so that numbers format with "." and no
            // group separator. Only the constructing thread is affected. ResolveExpressionToolData
            // turns doubles into text for the expression evaluator, and ReportWrite does the same
            // for its log, so both depend on this format.
            System.Globalization.CultureInfo ci = (System.Globalization.CultureInfo) System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            ci.NumberFormat.NumberGroupSeparator = "";
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // pgmInfo is created first because the Piece built below and the Compiler both receive
            // or read it.
            pgmInfo = new ProgramInfo();

            // Reads the customer code from the ini before anything else, so customerID is set for
            // the rest of construction.
            ReadCustomerType();

            // Log file in the tmp folder, named after the hosting application, for example
            // MyApp.log.
            _debugFile = PrinefenIni.GetDirTmp() + @"\" + Application.ProductName + ".log";

			lang = new RalneVo.ClassLibraries.PrinefenLanguage();
			lang.OpenRead("Optim32");

			// Technology and Piece share the same language table; Piece also holds a reference to
			// pgmInfo.
			tecno = new Technology(0,lang);
			piece = new Piece(tecno, pgmInfo, 0, lang);

			// Creates the report folder because every save method later writes into it without
			// checking for it.
			if(!Directory.Exists(PrinefenIni.GetDirReport()))
			{
				Directory.CreateDirectory(PrinefenIni.GetDirReport());
			}

			// Compiler receives this whole object and reads pgmInfo, tecno and piece from it, so
			// those three must already exist at this point.
			_compiler = new Compiler(this);

			_fields = new Fields();
			_fields.LoadFields();

            // Publishes the ExeField names as the set of valid similar fields. ConvertOffsetY
            // compares field numbers with the length of this array to tell real fields from
            // fictitious ones.
            RalneVo.FictitiousFields.v2.FieldsData.PossibleSimilFields = Enum.GetNames(typeof(ExeField)); 

			// carico le impostazioni Wsc
			_wscSettings = new Settings();
			// Wsc settings hold OffsetYBehaviorLikeX, which ConvertOffsetY checks; the same object
			// is passed to OptimizeForm.
			_wscSettings.LoadSettings();

            // Each construction also initialises the shared optimizer library through the static
            // InitOpt.
            InitOpt();
        }


        /// <summary>
        /// Write-only; ConvertOffsetY needs it set whenever a real field is converted, because it
        /// reads the bounds of this array.
        /// </summary>
        public ExeField[] ArrayFields
        {
            set
            {
                mArrayFields = value;
            }
        }

        /// <summary>
        /// Filled by CreateTabOptiExp from the compiler after loading; callers may also replace it.
        /// </summary>
        public Hashtable SideCustom
        {
            get 
            {
                return sideCustom;
            }
            set
            {
                sideCustom = value;
            }
        }

		public Fields FictitiousField
		{
			get				{ return _fields; }
		}

        public ProgramInfo ProgramInfo
		{
			get
			{
				return pgmInfo;
			}
            set
            {
                pgmInfo = value;
            }
        }

        /// <summary>
        /// Reads the ini again on every access; true only when PrinefenCompact in section Optimizer
        /// is exactly "1".
        /// </summary>
        public bool CompactEnabled
		{
			get
			{
				return PrinefenIni.GetIniStringInSection("Optimizer", "PrinefenCompact", "0") == "1";
			}
		}

		public string DriveCompact
		{
			get				{ return _driveCompact; }
			set				{ _driveCompact=value; }
		}


		/// <summary>
		/// The setter also forwards the flag to piece, so Piece logging follows this object's
		/// setting.
		/// </summary>
		public bool DebugActive
		{
			get
			{
				return _debug;
			}
			set
			{
				_debug = value;
				piece.DebugActive = _debug;
			}
		}

        /// <summary>
        /// Empty means the compiler's list is null or has no rows; the three similar properties
        /// test the other compiler lists in the same way.
        /// </summary>
        public bool IsMxPezzoInEmpty
        {
            get
            {
                return (_compiler.mxPezzoIn == null || _compiler.mxPezzoIn.Count == 0);
            }
        }

        public bool IsMxPezzoInObjectEmpty
        {
            get
            {
                return (_compiler.mxPezzoInObject == null);
            }
        }

		public bool IsMxPezzoOutEmpty
		{
			get
			{
				return (_compiler.mxPezzoOut == null || _compiler.mxPezzoOut.Count == 0);
			}
		}

		public bool IsMxPezzoTabEmpty
		{
			get
			{
				return (_compiler.mxPezzoTab == null || _compiler.mxPezzoTab.Count == 0);
			}
		}

        /// <summary>
        /// These list properties are hidden from COM because generic lists cannot be exposed
        /// through the AutoDual interface.
        /// </summary>
        [ComVisible(false)]
        public List<RecOperaTab> MxPezzoTab
        {
            get
            {
                return _compiler.mxPezzoTab;
            }
        }


        [ComVisible(false)]
        public List<RecMxPezzoOut> MxPezzoOut
		{
			get
			{
				return _compiler.mxPezzoOut;
			}
		}

        /// <summary>
        /// Returns the list held by piece rather than the one held by the compiler.
        /// </summary>
        [ComVisible(false)]
        public List<RecMxPezzoIn> MxPezzoIn
        {
            get
            {
                return piece.MxPezzoIn;
            }
        }

        [ComVisible(false)]
        public object MxPezzoInObject
        {
            get
            {
                return piece.MxPezzoInObject;
            }
        }

        /// <summary>
        /// These read-only timings come straight from the compiler and reflect its last load,
        /// compile or save.
        /// </summary>
        public TimeSpan ArrangeTime
		{
			get
			{
				return _compiler.ArrangeTime;
			}
		}

		public TimeSpan LoadPieceInfoTime
		{
			get
			{
				return _compiler.LoadPieceInfoTime;
			}
		}

		public TimeSpan LoadMxPezzoInTime
		{
			get
			{
				return _compiler.LoadMxPezzoInTime;
			}
		}


		public TimeSpan CompileTime
		{
			get
			{
				return _compiler.CompileTime;
			}
		}


		public TimeSpan SaveMxPezzoOutTime
		{
			get
			{
				return _compiler.SaveMxPezzoOutTime;
			}
		}


		public TimeSpan SaveMxPezzoOutTextTime
		{
			get
			{
				return _compiler.SaveMxPezzoOutTextTime;
            }
        }

        /// <summary>
        /// Runs OptimizeOnField and, only on success, estimates the machining time from the
        /// compiler's MxPezzoOut; on failure nTime stays 0 and errorMessage holds the compile
        /// error.
        /// </summary>
        internal bool OptimizeOnFieldWithTimeEditor(string fileName, ExeField nField, AreaMode execMode, bool mirrorY, out double nTime, double spoilTick, out string errorMessage)
        {
            errorMessage = "";
            nTime = 0d;
            if (OptimizeOnField(fileName, nField, execMode, mirrorY, spoilTick, out errorMessage))
            {
                nTime = ComputeProgramTime();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Appends one line describing the current pgmInfo to the debug log, prefixed by the
        /// caller's tag. Once the log is over MAX_BYTE_REPORTFILE bytes, for example 1,000,001, the
        /// method returns and writes nothing further.
        /// </summary>
        internal void ReportWrite(string report)
        {
	        int FileLeng;

	        // A missing file is allowed: StreamWriter with append true creates it.
	        if(File.Exists(_debugFile))
	        {
		        FileInfo fi = new System.IO.FileInfo(_debugFile);

		        FileLeng = (int)fi.Length;
		        if (FileLeng > MAX_BYTE_REPORTFILE)
			        return;
	        }

	        // Field order is fixed: tag, name, L x H x S, field, execution mode, mirrorY, offsets
	        // X;Y;Z, vices, Gpl vices, variables and the current compile error.
	        string strToWrite = report + ":"
		        +" NAME=" + pgmInfo.pgmName
		        +" DIM=" +   pgmInfo.L + "x" + pgmInfo.H + "x" + pgmInfo.S
		        +" FIELD=" + pgmInfo.pgmField.ToString()
		        +" MIRROR=" + pgmInfo.gplExecutionMode
		        +" MIRROR_Y=" + pgmInfo.mirrorY.ToString()
		        +" OFFSET=" + pgmInfo.pgmOffsetPiece.X + ";" + pgmInfo.pgmOffsetPiece.Y + ";" + pgmInfo.pgmOffsetPiece.Z 
		        +" VICES=" +  pgmInfo.enabledVices 
                + " GPLVICES" + pgmInfo.gplEnabledVices
		        +" VAR=" +  pgmInfo.pgmVariables
		        +" ERR=" +  pgmInfo.compileError;

            // Opened and closed for each call, so every line reaches the disk even if the process
            // stops later.
            StreamWriter sw = new System.IO.StreamWriter(_debugFile, true);
	        sw.WriteLine(strToWrite);
	        sw.Close();
        }

        /// <summary>
        /// Writes the compiler's MxPezzoOut, together with pgmInfo, to PIECE.BIN (or its simulation
        /// twin) in the report folder; returns the writer's result.
        /// </summary>
        private bool SavePieceFile()
		{
			string fileName = PrinefenIni.GetDirReport() + @"\" + DEF_FILEPIECE;

			if (SimulatedSystem)
				fileName = PrinefenIni.GetDirReport() + @"\" + DEF_FILEPIECE_SIM;

			return RecMxPezzoOut.WriteListToFile(fileName,_compiler.mxPezzoOut, pgmInfo);
		}

        /// <summary>
        /// Writes the current output to PIECEOPTI&lt;n&gt;.BIN, where n is numPieceOptimized, which
        /// OptimizeOnFieldExp2 increments before calling.
        /// </summary>
        private bool SaveSingleOptimizedBenchFile()
        {
            string fileName = PrinefenIni.GetDirReport() + @"\" + DEF_FILEPIECELIST.Replace("%1", numPieceOptimized.ToString());

            if (SimulatedSystem)
                fileName = PrinefenIni.GetDirReport() + @"\" + DEF_FILEPIECELIST_SIM.Replace("%1", numPieceOptimized.ToString());

            return RecMxPezzoOut.WriteListToFile(fileName, _compiler.mxPezzoOut, pgmInfo);
        }


        /// <summary>
        /// Renames the numbered piece file to BENCHOPTI.BIN, so it must run after
        /// SaveSingleOptimizedBenchFile with the same numPieceOptimized. File.Move throws if the
        /// source file is missing.
        /// </summary>
        private bool SaveOptimizedBenchFile()
        {
            string fileNameSource = PrinefenIni.GetDirReport() + @"\" + DEF_FILEPIECELIST.Replace("%1", numPieceOptimized.ToString());
            string fileNameDest = PrinefenIni.GetDirReport() + @"\" + DEF_FILEPIECEBENCH;

            if (SimulatedSystem)
            {
                fileNameSource = PrinefenIni.GetDirReport() + @"\" + DEF_FILEPIECELIST_SIM.Replace("%1", numPieceOptimized.ToString());
                fileNameDest = PrinefenIni.GetDirReport() + @"\" + DEF_FILEPIECEBENCH_SIM;
            }

            // File.Move will not overwrite, so any earlier bench file is deleted first.
            if (System.IO.File.Exists(fileNameDest))
                System.IO.File.Delete(fileNameDest);
            System.IO.File.Move(fileNameSource, fileNameDest);

            return true;
        }

        /// <summary>
        /// Timing uses a static Technology reference, so it is set to this object's tecno before
        /// each computation.
        /// </summary>
        private double ComputeProgramTime()
        {
            Timing.Technology = tecno;
            return Timing.ComputeWorksTiming( _compiler.mxPezzoOut );
        }
        /// <summary>
        /// Copy of a model file with no tool data, so lines containing tooldata( are left as they
        /// are.
        /// </summary>
        private bool CopySimulatorModel(string sourceFile, string destFolder, string destPrefixName, string pos)
        {
            return CopySimulatorModel(sourceFile, destFolder, destPrefixName, pos, null);
        }

        /// <summary>
        /// Copies one model file into destFolder as prefix+pos+extension. For example, a source
        /// named head_XXX.xml with prefix unit_ and pos 007 gives unit_007.xml. On any I/O error
        /// the exception message goes to pgmInfo.compileError and false is returned.
        /// </summary>
        private bool CopySimulatorModel(string sourceFile, string destFolder, string destPrefixName, string pos, RalneVo.Tecno.v2.Tool tool)
        {
            // The extension is lower-cased, so .WRL and .wrl take the same path and the
            // destination always gets a lower-case extension.
            var f = new System.IO.FileInfo(sourceFile);
            string ext = f.Extension.ToLower(CultureInfo.InvariantCulture);
            int pos1;

            // The "_XXX" part of the source name is not carried over; the name is rebuilt from the
            // prefix and position.
            string destFile = destFolder + @"\" + destPrefixName + pos + ext;

            // poi modifico la stringa XXX-> pos
            string buffer;
            try
            {
                // gestisco differentemente il caso di file wrl perchè non esso contiene la descrizione dell'utensile
                if (ext == ".wrl")
                {
                    // WRL geometry is copied byte for byte, overwriting any existing file; only
                    // text models are rewritten line by line.
                    File.Copy(sourceFile, destFile, true);
                }
                else
                {
                    // The old destination is deleted because StreamWriter would otherwise replace
                    // its content without any check.
                    if (File.Exists(destFile))
                    {
                        File.Delete(destFile);
                    }
                    // Reads to the end, line by line; Peek returns -1 at end of stream.
                    using (var file = new FileStream(sourceFile, FileMode.Open))
                    {
                        using (var sr = new StreamReader(file))
                        {
                            using (var sw = new StreamWriter(destFile))
                            {
                                while (sr.Peek() >= 0)
                                {
                                    buffer = sr.ReadLine();
                                    // Each placeholder "_XXX" becomes "_" plus the three-digit
                                    // position, tying the model to the tool slot.
                                    if (buffer.Contains("_XXX"))
                                    {
                                        buffer = buffer.Replace("_XXX", "_" + pos);
                                        // tolgo il tag lUnit perchè altrimenti causa problemi nella lettura XML (mettere CDATA)
                                        if (buffer.Contains("lUnit"))
                                        {
                                            // The line is cut where lUnit starts and closed with "
                                            // >", dropping that attribute and everything after it
                                            // on the line, so the result can still be read as XML.
                                            pos1 = buffer.IndexOf("lUnit", 0);
                                            buffer = buffer.Substring(0, pos1) + " >";
                                        }
                                    }
                                    // Only lines containing "tooldata(" in any letter case are
                                    // evaluated, and only when a tool was passed in.
                                    if (tool != null && buffer.ToLower(CultureInfo.InvariantCulture).Contains("tooldata("))
                                    {
                                        buffer = ResolveExpressionToolData(buffer, tool);
                                    }
                                    sw.WriteLine(buffer);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller learns of the failure only through this message and the false return.
                pgmInfo.compileError = ex.Message;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Replaces the expression between the first &lt;x&gt;, &lt;y&gt;, &lt;z&gt; or &lt;w&gt;
        /// tag pair with its numeric value. For example,
        /// "&lt;x&gt;tooldata(diameter[1])/2&lt;/x&gt;" with diameter[1] = 12 becomes
        /// "&lt;x&gt;6&lt;/x&gt;". The whole line comes back lower-cased, including when no tag is
        /// found.
        /// </summary>
        private string ResolveExpressionToolData(string buffer, RalneVo.Tecno.v2.Tool tool)
        {
            string directive;
            string code;
            string field = "";
            string indexText = "";
            int index = -1;

            // Lower-casing makes the tag and function search case-blind, but it also means tool
            // fields are looked up by lower-case names.
            buffer = buffer.ToLower(CultureInfo.InvariantCulture);
            // Only the first tag kind found, in the order x, y, z, w, is processed; any other tags
            // on the line keep their text.
            if (buffer.Contains("<x>"))
                directive = "x";
            else if (buffer.Contains("<y>"))
                directive = "y";
            else if (buffer.Contains("<z>"))
                directive = "z";
            else if (buffer.Contains("<w>"))
                directive = "w";
            else
                return buffer;

            // pos is the first character after the opening tag.
            int pos = buffer.IndexOf("<"+directive+">") + ("<" + directive + ">").Length;

            // end is the last character before the closing tag, so the Substring below takes
            // exactly the inner text.
            int end = buffer.IndexOf("</" + directive + ">") - 1;

            // exp keeps the original inner text for the final Replace, while code is rewritten as
            // each tooldata call is swapped for its value.
            string exp = code = buffer.Substring(pos, (end - pos) + 1);

            // Each pass resolves the first tooldata(...) left in code, so nested or repeated calls
            // are handled one at a time until none remain.
            while (code.Contains("tooldata("))
            {
                int startField = code.IndexOf("tooldata(") + "tooldata(".Length;
                int i;
                field = indexText = "";
                // Scans from just after "tooldata(": a "[" marks an indexed array field, and a ")"
                // ends the call.
                for (i = startField; i < code.Length; i++)
                {
                    // For "diameter[1]" the field becomes "diameter"; the inner loop then moves i
                    // to "]" and indexText becomes "1".
                    if (code[i] == '[')
                    {
                        field = code.Substring(startField, i - startField);
                        int j = i + 1;
                        // This loop shares i with the outer scan, so after the break the outer
                        // loop continues from the "]" and the next ")" ends the call.
                        for (; i < code.Length; i++)
                        {
                            if (code[i] == ']')
                            {
                                indexText = code.Substring(j, i - j);
                                break;
                            }
                        }
                    }
                    else if (code[i] == ')')
                    {
                        // When an index was already read, the ")" only ends the scan; the field
                        // name set at "[" is kept.
                        if (indexText != "")
                            break;
                        field = code.Substring(startField, i - startField);
                        break;
                    }

                }
                // toReplace is the whole argument text, for example "diameter[1]", so the full
                // "tooldata(diameter[1])" is replaced below.
                string toReplace = code.Substring(startField, i - startField);

                double value;

                // Indexed form reads one element of a double[] field, and int.Parse throws on text
                // that is not an integer; the plain form casts the field value to double.
                if (indexText != "")
                {
                    index = int.Parse(indexText);
                    value = ((double[])tool[field].Value)[index];
                }
                else
                    value = (double)tool[field].Value;

                // The value is formatted with the thread culture, which the constructor set to use
                // ".", so the evaluator receives for example "12.5".
                code = code.Replace("tooldata(" + toReplace + ")", value.ToString());
            }

            // The expression, now holding only numbers, is evaluated, for example "12/2" gives 6.
            double val = RegularExpressionCalc.EvaluateWithPrec(code);

            // Replaces every occurrence of the original inner text on the line, not only the one
            // inside the tag.
            buffer = buffer.Replace(exp, val.ToString());

            return buffer;
        }
        /// <summary>
        /// Maps the ini CustomerCode (default "0") to a CustomerType; codes other than "634" and
        /// "721" leave customerID unchanged.
        /// </summary>
        private void ReadCustomerType()
        {
            string customer = PrinefenIni.GetIniStringInSection("OPTIMIZER", "CustomerCode", "0");

            if (customer == DEF_BRATELIX_CODE)
            {
                Optimize.customerID = CustomerType.Bratelix;
            }
            else if (customer == DEF_PRIVERA_CODE)
            {
                Optimize.customerID = CustomerType.Privera;
            }
        }

        /// <summary>
        /// Copies the head model pair for a cylindrical unit: the XML, with tooldata expressions
        /// resolved, and the WRL geometry, both as unit_&lt;pos&gt;. An empty unit name falls back
        /// to the "default" models.
        /// </summary>
        private bool CopyHskSimulatorModel(string unitName, string pos, RalneVo.Tecno.v2.Tool tool)
        {
            // Model files are looked up as <unit>_XXX.xml and <unit>_XXX.wrl in the UnitModel
            // folder.
            string def = "default";
            if(unitName!="")
                def=unitName;

            // nomi file
            string sourceXmlFile = _simulModelFolder + @"\" + def + @"_XXX.xml"; // xml con parametri lunghezza e diametro
            string sourceWrlFile = _simulModelFolder + @"\" + def + @"_XXX.wrl"; // wrl con geometria testa hsk

            // Both files are required; nothing is copied unless both exist.
            if (!File.Exists(sourceWrlFile) || !File.Exists(sourceXmlFile))
            {
                pgmInfo.compileError="Missing file " + sourceXmlFile + " or " + sourceWrlFile;
                return false;
            }
            // per punte
            if(!CopySimulatorModel(sourceXmlFile, _simulToolsFolder, "unit_", pos, tool))
                return false;
            // The WRL is copied without a tool because the path for that extension copies bytes
            // and never evaluates expressions.
            if (!CopySimulatorModel(sourceWrlFile, _simulToolsFolder, "unit_", pos))
                return false;

            return true;
        }
        /// <summary>
        /// Copies every model file for a universal unit that exists. The XML is required; WRL parts
        /// go to the tools folder and CSX collision parts to the collision folder, with prefixes
        /// unit_, unita_, unitb_, unitc_ and unitbase_. The first failed copy stops the method, and
        /// copies already made stay in place.
        /// </summary>
        private bool CopyUniverSimulatorModel(string unitName, string pos, string id, RalneVo.Tecno.v2.Tool tool)
        {
            // The error names the tool id, since without a unit name no model file can be located.
            if (unitName == "")
            {
                pgmInfo.compileError="Assigned Unit not specified to toolID="+id;
                return false;
            }

            // nomi file
            string sourceXmlFile = _simulModelFolder + "\\" + unitName + @"_XXX.xml"; // xml con parametri lunghezza e diametro
            string sourceWrlFile = _simulModelFolder + "\\" + unitName + @"_XXX.wrl";
            string sourceWrlaFile = _simulModelFolder + "\\" + unitName + @"_a_XXX.wrl";
            string sourceWrlbFile = _simulModelFolder + "\\" + unitName + @"_b_XXX.wrl";
            string sourceWrlcFile = _simulModelFolder + "\\" + unitName + @"_c_XXX.wrl";
            string sourceWrlbaseFile = _simulModelFolder + "\\" + unitName + @"_base_XXX.wrl";

            string sourceCsxFile = _simulModelFolder + "\\" + unitName + @"_XXX.csx";
            string sourceCsxaFile = _simulModelFolder + "\\" + unitName + @"_a_XXX.csx";
            string sourceCsxbFile = _simulModelFolder + "\\" + unitName + @"_b_XXX.csx";
            string sourceCsxcFile = _simulModelFolder + "\\" + unitName + @"_c_XXX.csx";
            string sourceCsxbaseFile = _simulModelFolder + "\\" + unitName + @"_base_XXX.csx";

            // The message mentions WRL, but only the XML is required here; the WRL and CSX parts
            // are optional.
            if (!File.Exists(sourceXmlFile))
            {
                pgmInfo.compileError = "Missing file " + sourceXmlFile + " or wrl relative";
                return false;
            }

            // Only the XML copy gets the tool, so only it has tooldata expressions resolved.
            if (!CopySimulatorModel(sourceXmlFile, _simulToolsFolder, "unit_", pos, tool))
                return false;

            // Each optional part is copied only when its source exists; a missing part is skipped
            // without any error.
            if (File.Exists(sourceWrlFile))
                if(!CopySimulatorModel(sourceWrlFile, _simulToolsFolder, "unit_", pos))
                    return false;

            if (File.Exists(sourceWrlaFile))
                if (!CopySimulatorModel(sourceWrlaFile, _simulToolsFolder, "unita_", pos))
                    return false;

            if (File.Exists(sourceWrlbFile))
                if (!CopySimulatorModel(sourceWrlbFile, _simulToolsFolder, "unitb_", pos))
                    return false;

            if (File.Exists(sourceWrlcFile))
                if (!CopySimulatorModel(sourceWrlcFile, _simulToolsFolder, "unitc_", pos))
                    return false;

            if (File.Exists(sourceWrlbaseFile))
                if (!CopySimulatorModel(sourceWrlbaseFile, _simulToolsFolder, "unitbase_", pos))
                    return false;

            //alias per enti verifica collisioni.
            if (File.Exists(sourceCsxFile))
                if(!CopySimulatorModel(sourceCsxFile, _simulCollisionFolder, "unit_", pos))
                    return false;

            // CSX parts use the same letter prefixes as the WRL parts, but land in the collision
            // folder.
            if (File.Exists(sourceCsxaFile))
                if (!CopySimulatorModel(sourceCsxaFile, _simulCollisionFolder, "unita_", pos))
                    return false;

            if (File.Exists(sourceCsxbFile))
                if (!CopySimulatorModel(sourceCsxbFile, _simulCollisionFolder, "unitb_", pos))
                    return false;

            if (File.Exists(sourceCsxcFile))
                if (!CopySimulatorModel(sourceCsxcFile, _simulCollisionFolder, "unitc_", pos))
                    return false;

            if (File.Exists(sourceCsxbaseFile))
                if (!CopySimulatorModel(sourceCsxbaseFile, _simulCollisionFolder, "unitbase_", pos))
                    return false;

            // Reaching here means the XML and every optional part that exists were copied.
            return true;
        }

        /// <summary>
        /// Writes the simulator files for the tool in slot nT, named with the position padded to
        /// three digits (nT = 7 gives "007"). It branches on codWork: 1 is drill, 2 is universal
        /// unit, 3 is single cut. Within each branch it branches on codSide. A null tool, or a
        /// codWork or codSide combination not listed, writes nothing and returns true. Only the
        /// universal-unit and single-cut copies can return false.
        /// </summary>
        private bool CreateSingleToolModel(RalneVo.Tecno.v2.Tool tool, int nT)
        {
            System.Drawing.Color col=System.Drawing.Color.Red;
            double length=0.0;
            double diameter=0.0;
            double unitLength = 0.0;

            // Three-digit padding matches the "_XXX" placeholder width used in the model
            // templates.
            string pos = nT.ToString("000");

            // An empty slot gives no tool, and the slot is simply skipped.
            if (tool != null)
            {
                // Drills are codWork 1 with codSubWork from 0 to 10 inclusive.
                if ((short)tool["codWork"].Value == 1 && (short)tool["codSubWork"].Value >= 0 && (short)tool["codSubWork"].Value <= 10) // drill
                {
                    // caso dei mandrini vertcali o self piu probabile
                    if ((short)tool["codSide"].Value == 1)
                    {
                        // The vertical drill uses length and diameter index 0, drill_<pos>.xml for
                        // the shape and drill_<pos>1.csx for the collision cylinder.
                        string destFile = _simulToolsFolder + "\\drill_" + pos + ".xml";
                        // generazione nome utensile nel simulatore
                        // == nom simulatore fisso
                        string toolName = "drill_" + pos;
                        // file per verifica collisioni stub
                        string destCollFile = _simulCollisionFolder + "\\drill_" + pos + "1.csx";

                        // A non-empty profile gives the exact shape; otherwise a plain cylinder is
                        // written from length and diameter.
                        if (tool.Profiles[0] != null && !tool.Profiles[0].IsEmpty())
                        {
                            Tecno.v2.Tool.WriteToTTSXml(destFile, tool.Profiles[0]);
                        }
                        else
                        {
                            // Colours alternate with slot parity (even slots black, odd slots
                            // red), so neighbouring drills can be told apart in the simulator.
                            if (nT % 2 == 0)
                                col = System.Drawing.Color.Black;
                            else
                                col = System.Drawing.Color.Red;
                            // modello realistico di drill
                            // xml file
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, ((double[])tool["toolLength"].Value)[0], ((double[])tool["diameter"].Value)[0], col);
                        }

                        // alias file di collisione
                        RalneVo.Tecno.v2.Tool.WriteCylinderToTTSCsx(destCollFile, toolName.ToLower(CultureInfo.InvariantCulture), ((double[])tool["toolLength"].Value)[0], ((double[])tool["diameter"].Value)[0]);
                    }
                    // self orizz asse inferiore
                    else if ((short)tool["codSide"].Value == FUORI_LIM_VERT)
                    {
                        // codSide equal to FUORI_LIM_VERT's value 20 writes two drills:
                        // odrill_<pos>2 from index 2 with profile 0, and odrill_<pos>1 from index
                        // 4 with profile 1.
                        string destFile = _simulToolsFolder + "\\odrill_" + pos + "2.xml";
                        // generazione nome utensile nel simulatore
                        // == nom simulatore fisso
                        string toolName = "odrill_" + pos + "2";

                        string destCollFile = _simulCollisionFolder + "\\odrill_" + pos + "2.csx";
                        if (tool.Profiles[0] != null && !tool.Profiles[0].IsEmpty())
                        {
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, tool.Profiles[0]);
                        }
                        else
                        {
                            if (nT % 2 == 0)
                                col = System.Drawing.Color.Black;
                            else
                                col = System.Drawing.Color.Red;
                            // modello realistico di drill
                            // xml file
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, ((double[])tool["toolLength"].Value)[2], ((double[])tool["diameter"].Value)[2], col);
                        }
                        // alias file di collisione
                        RalneVo.Tecno.v2.Tool.WriteCylinderToTTSCsx(destCollFile, toolName.ToLower(CultureInfo.InvariantCulture), ((double[])tool["toolLength"].Value)[2], ((double[])tool["diameter"].Value)[2]);

                        // Second drill of the pair; its fallback colours are the reverse of the
                        // first, so the two ends differ.
                        destFile = _simulToolsFolder + "\\odrill_" + pos + "1.xml";
                        // generazione nome utensile nel simulatore
                        // == nom simulatore fisso
                        toolName = "odrill_" + pos + "1";
                        destCollFile = _simulCollisionFolder + "\\odrill_" + pos + "1.csx";
                        if (tool.Profiles[1] != null && !tool.Profiles[1].IsEmpty())
                        {
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, tool.Profiles[1]);
                        }
                        else
                        {
                            // Here even slots are red and odd slots are black, the reverse of the
                            // first drill in this branch.
                            if (nT % 2 == 0)
                                col = System.Drawing.Color.Red;
                            else
                                col = System.Drawing.Color.Black;
                            // modello realistico di drill
                            // xml file
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, ((double[])tool["toolLength"].Value)[4], ((double[])tool["diameter"].Value)[4], col);
                        }
                        // alias file di collisione
                        RalneVo.Tecno.v2.Tool.WriteCylinderToTTSCsx(destCollFile, toolName.ToLower(CultureInfo.InvariantCulture), ((double[])tool["toolLength"].Value)[4], ((double[])tool["diameter"].Value)[4]);
                    }
                    // self orizz asse superiore
                    else if ((short)tool["codSide"].Value == ERR_NOCRF_INTERP4ASSI)
                    {
                        // codSide equal to ERR_NOCRF_INTERP4ASSI's value 40 mirrors the case above
                        // with other indexes: odrill_<pos>1 from index 3 with profile 0, and
                        // odrill_<pos>2 from index 5 with profile 1.
                        string destFile = _simulToolsFolder + "\\odrill_" + pos + "1.xml";
                        // generazione nome utensile nel simulatore
                        // == nom simulatore fisso
                        string toolName = "odrill_" + pos + "1";

                        string destCollFile = _simulCollisionFolder + "\\odrill_" + pos + "1.csx";
                        if (tool.Profiles[0] != null && !tool.Profiles[0].IsEmpty())
                        {
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, tool.Profiles[0]);
                        }
                        else
                        {
                            if (nT % 2 == 0)
                                col = System.Drawing.Color.Red;
                            else
                                col = System.Drawing.Color.Black;
                            // modello realistico di drill
                            // xml file
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, ((double[])tool["toolLength"].Value)[3], ((double[])tool["diameter"].Value)[3], col);
                        }
                        // alias file di collisione
                        RalneVo.Tecno.v2.Tool.WriteCylinderToTTSCsx(destCollFile, toolName.ToLower(CultureInfo.InvariantCulture), ((double[])tool["toolLength"].Value)[3], ((double[])tool["diameter"].Value)[3]);

                        destFile = _simulToolsFolder + "\\odrill_" + pos + "2.xml";
                        // generazione nome utensile nel simulatore
                        // == nom simulatore fisso
                        toolName = "odrill_" + pos + "2";

                        destCollFile = _simulCollisionFolder + "\\odrill_" + pos + "2.csx";
                        if (tool.Profiles[1] != null && !tool.Profiles[1].IsEmpty())
                        {
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, tool.Profiles[1]);
                        }
                        else
                        {
                            if (nT % 2 == 0)
                                col = System.Drawing.Color.Black;
                            else
                                col = System.Drawing.Color.Red;
                            // modello realistico di drill
                            // xml file
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, ((double[])tool["toolLength"].Value)[5], ((double[])tool["diameter"].Value)[5], col);
                        }
                        // alias file di collisione
                        RalneVo.Tecno.v2.Tool.WriteCylinderToTTSCsx(destCollFile, toolName.ToLower(CultureInfo.InvariantCulture), ((double[])tool["toolLength"].Value)[5], ((double[])tool["diameter"].Value)[5]);
                    }
                }
                else if ((short)tool["codWork"].Value == 2) // universal machining units
                {
                    // Universal units all use red for fallback cylinders.
                    col = System.Drawing.Color.Red;

                    // caso cilindrica (solo verticale in positivo)
                    if ((short)tool["codSide"].Value == 1)
                    {
                        string destFile = _simulToolsFolder + "\\unit_" + pos + "1.xml";
                        // generazione nome utensile nel simulatore
                        // == nom simulatore fisso
                        string toolName = "unit_" + pos + "1";
                        
                        // file per verifica collisioni stub
                        string destCollFile = _simulCollisionFolder + "\\unit_" + pos + "1.csx";

                        // The modelled stub length is the tool length minus the unit length. The
                        // unit length comes from Utility.GetToolUnit when it succeeds, otherwise
                        // from toolUnitLength. For example, 120 minus 40 gives 80.
                        length = ((double[])tool["toolLength"].Value)[0];
                        if (RalneVo.ClassLibraries.Utility.GetToolUnit(tool.UnitName, 1, out unitLength))
                            length -= unitLength;
                        else if (tool.ContainsField("toolUnitLength"))
                            length -= ((double[])tool["toolUnitLength"].Value)[0];
                        diameter = ((double[])tool["diameter"].Value)[0];

                        //aggiorno diametro e lunghezza per utilizzare quelli di Stub per le verie verifiche
                        if (tool.ContainsField("colldiameter") && (double)tool["colldiameter"].Value > 0)
                        {
                            // A positive colldiameter replaces the diameter, but only for the
                            // collision cylinder; the shape XML below still uses diameter[0].
                            diameter = (double)tool["colldiameter"].Value;
                        }

                        // Files are written only when both sizes are above EpsilonStep; the head
                        // model below is copied in any case.
                        if (diameter > EpsilonStep && length > EpsilonStep)
                        {
                            if (tool.Profiles[0] != null && !tool.Profiles[0].IsEmpty())
                            {
                                RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, tool.Profiles[0]);
                            }
                            else
                            {
                                // The shape uses the stub length but the original diameter, unlike
                                // the CSX on the next call.
                                RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, length, ((double[])tool["diameter"].Value)[0], col);
                            }

                            // alias file di collisione
                            RalneVo.Tecno.v2.Tool.WriteCylinderToTTSCsx(destCollFile, toolName.ToLower(CultureInfo.InvariantCulture), length, diameter, tool.Profiles[0]);
                        }

                        // Single vertical units also get their head model, with any tooldata
                        // expressions resolved against this tool.
                        if (!CopyHskSimulatorModel(tool.UnitName, pos, tool))
                            return false;
                    }
                    else
                    {
                        // Multi-spindle units: nTools counts the spindles, and 0 is read as one.
                        int nTools = (short)tool["nTools"].Value;
                        if (nTools == 0) nTools = 1;

                        // il caso con frese o mandrini a doppio blocco sia in X che in Y
                        // devo trattarli come un caso particolare da 2 pezzi e non 4 o 6 pz
                        if ((short)tool["codSide"].Value == FUORI_LIM_VERT || (short)tool["codSide"].Value == ERR_NOCRF_INTERP4ASSI)
                        {
                            // caso dell'asse doppio
                            if ((short)tool["codSubWork"].Value != 56)  // asse non doppio
                                nTools = 2;
                        }

                        // Spindle i writes unit_<pos><i+1>, for example unit_0073 for i = 2.
                        for (int i = 0; i < nTools; i++)
                        {
                            // salto dummy sidekole
                            if ((short)tool["codSubWork"].Value == 57)  // asse 4 montato singolo in Y
                            {
                                // For codSubWork 57 the odd indexes 1, 3 and 5 are skipped, so
                                // only spindles 1, 3 and 5 (i = 0, 2, 4) get models.
                                switch (i)
                                {
                                    case 1:
                                    case 3:
                                    case 5:
                                        continue;
                                }
                            }

                            // A spindle with no diameter is skipped; the assignment also keeps the
                            // diameter for the model below.
                            if ((diameter = ((double[])tool["diameter"].Value)[i]) <= EpsilonStep)
                                continue;

                            // nomi file
                            string destFile = _simulToolsFolder + "\\unit_" + pos + (i + 1) + ".xml";
                            string toolName = "unit_" + pos + (i + 1);
                            // file per verifica collisioni stub
                            string destCollFile = _simulCollisionFolder + "\\unit_" + pos + (i + 1) + ".csx";
                            
                            // Same stub length rule as the single unit, applied to index i and
                            // unit position i+1.
                            length = ((double[])tool["toolLength"].Value)[i];
                            if (RalneVo.ClassLibraries.Utility.GetToolUnit(tool.UnitName, i + 1, out unitLength))
                                length -= unitLength;
                            else if (tool.ContainsField("toolUnitLength"))
                                length -= ((double[])tool["toolUnitLength"].Value)[i];

                            // A stub with no length after the unit is removed gets no model.
                            if (length <= EpsilonStep)
                                continue;
                            
                            // Profile i, when present and not empty, gives the exact spindle
                            // shape.
                            if (tool.Profiles[i] != null && !tool.Profiles[i].IsEmpty())
                            {
                                RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, tool.Profiles[i]);
                            }
                            else
                            {
                                // For codSubWork 54 and 51 the second spindle (i == 1) has length
                                // and diameter swapped. The swapped values also reach the
                                // collision cylinder written after this block.
                                if ((short)tool["codSubWork"].Value == 54 || (short)tool["codSubWork"].Value == 51) //mandrini self e self magnet
                                {
                                    // Only index 1 is swapped; other spindles keep their values.
                                    if (i == 1)//lati opposti
                                    {
                                        double val = length;
                                        length = diameter;
                                        diameter = val;
                                    }
                                }

                                // Fallback cylinder for spindle i, using the stub length.
                                RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, length, diameter, col);
                            }
                            // The collision cylinder is written for every spindle kept, with
                            // profile i passed along.
                            RalneVo.Tecno.v2.Tool.WriteCylinderToTTSCsx(destCollFile, toolName.ToLower(CultureInfo.InvariantCulture), length, diameter, tool.Profiles[i]);
                        }
                        // separo caso speciale unit orizzontali (asse di rotazione in Y sia singole che accoppiate)
                        if ((short)tool["codSide"].Value != FUORI_LIM_VERT &&
                            (short)tool["codSide"].Value != ERR_NOCRF_INTERP4ASSI &&
                            (short)tool["codSide"].Value != 4 &&   // front
                            (short)tool["codSide"].Value != 8 &&   // back
                            (short)tool["codSide"].Value != FUORI_LIM_ORIZ &&   // destro
                            (short)tool["codSide"].Value != 32)    // sinistro
                        {
                            // Units whose side is not 20, 40, 4, 8, 16 or 32 also get their
                            // universal head model copied; for those side codes this step is left
                            // out.
                            if (!CopyUniverSimulatorModel(tool.UnitName, pos, tool["toolID"].Value.ToString(), tool))
                                return false;
                        }


                    }
                }
                else if ((short)tool["codWork"].Value == 3) // singlecut
                {
                    // Single cut writes one model, unit_<pos>1.
                    string destFile = _simulToolsFolder + "\\unit_" + pos + "1.xml";
                    // generazione nome utensile nel simulatore
                    // == nom simulatore fisso
                    string toolName = "unit_" + pos + "1";
                    string destCollFile = _simulCollisionFolder + "\\unit_" + pos + "1.csx";

                    length = ((double[])tool["toolLength"].Value)[0];
                    diameter = ((double[])tool["diameter"].Value)[0];
                    // Unlike the other branches, the unit model is copied before the tool files,
                    // and a failure stops before any cylinder is written.
                    if(!CopyUniverSimulatorModel(tool.UnitName, pos, tool["toolID"].Value.ToString(), tool))
                        return false;

                    if (diameter > EpsilonStep && length > EpsilonStep)
                    {
                        if (tool.Profiles[0] != null && !tool.Profiles[0].IsEmpty())
                        {
                            Tecno.v2.Tool.WriteToTTSXml(destFile, tool.Profiles[0]);
                        }
                        else
                        {
                            // The fallback cylinder here is yellow-green, and both calls below
                            // pass the diameter before the length, the reverse of the other
                            // branches.
                            col = System.Drawing.Color.YellowGreen;
                            // xml file 
                            RalneVo.Tecno.v2.Tool.WriteToTTSXml(destFile, diameter, length, col);
                        }
                        // alias file di collisione
                        RalneVo.Tecno.v2.Tool.WriteCylinderToTTSCsx(destCollFile, toolName.ToLower(CultureInfo.InvariantCulture), diameter, length);
                    }
                }
            }
            // Also reached for a null tool or an unmatched tool type, so a false result only ever
            // means a model copy failed.
            return true;
        }

        /// <summary>
        /// Uses the field list last given through ArrayFields.
        /// </summary>
        private void ConvertOffsetY(int NField)
        {
            ConvertOffsetY(NField, mArrayFields);
        }

        /// <summary>
        /// When the Wsc setting OffsetYBehaviorLikeX is on, flips the sign of
        /// pgmInfo.pgmOffsetPiece.Y for fields whose Y origin counts as zero. For example, 150
        /// becomes -150 on such a field and stays 150 on others. With the setting off nothing
        /// changes.
        /// </summary>
        private void ConvertOffsetY(int NField, ExeField[] Fields)
        {
            // se abbiamo il flag da Wsc attivo allora trasformiamo l'offsetY come OffsetX
            if(!_wscSettings.OffsetYBehaviorLikeX)
            {
        		// Setting off: the Y offset stays exactly as computed.
        		return;
            }

            // Stays false, so the offset is left alone, unless one of the branches below finds a
            // zero-origin field.
            Boolean IsZeroArea = false;
            // Numbers at or beyond the count of ExeField names are fictitious fields, so their
            // definition decides the case.
            if (RalneVo.FictitiousFields.v2.FieldsData.PossibleSimilFields != null && RalneVo.FictitiousFields.v2.FieldsData.PossibleSimilFields.Length > 0 && NField >= RalneVo.FictitiousFields.v2.FieldsData.PossibleSimilFields.Length)
            {
                // The fictitious definition is fetched by number from the loaded fields.
                RalneVo.FictitiousFields.v2.FieldsData field = _fields.GetFictitiusField(NField);

                // A fictitious field that does not pull references is treated as zero origin.
                IsZeroArea = (field.PullingReferences == false);
            }
            else
            { 
                //il campo 0 è l'ex 1 e quello 1 è l'ex 0
                Boolean zQuotaMainZero = (this.tecno.tecPar.ParMachine[0].Fields[0].YField == 0);    //zero nella quota Y del 1 campo
                // These two flags record whether machine field 0 and field 1 have a Y origin of 0.
                // IsZeroFieldArea then chooses which flag applies to the requested field.
                Boolean zQuotaMainOne = (this.tecno.tecPar.ParMachine[0].Fields[1].YField == 0);      //zero nella quota Y del 2 campo
             
                // Reads the bounds of the given array, so ArrayFields must be set; if NField is
                // outside that range IsZeroArea stays false.
                for (int kField = 0; kField <= Fields.GetUpperBound(0); kField++)
                {
                    if (kField == NField)
                    {
                        // Fields in the IsZeroFieldArea list take field 0's flag; all others take
                        // field 1's flag.
                        IsZeroArea = (IsZeroFieldArea(NField) ? zQuotaMainZero : zQuotaMainOne);
                        break;
                    }
                }

            }

            // Rewrites pgmInfo in place; Compile saves and restores the offset around this call,
            // while OptimizeOnField keeps the result.
            pgmInfo.pgmOffsetPiece.Y = IsZeroArea ? -pgmInfo.pgmOffsetPiece.Y : pgmInfo.pgmOffsetPiece.Y;
        }

        /// <summary>
        /// True for the N, M, S, A, T, R families (with C, C0 and bis variants), which
        /// ConvertOffsetY ties to machine field 0.
        /// </summary>
        private Boolean IsZeroFieldArea(int nField)
        {
            // The int goes through short to the enum, so a number outside short range wraps before
            // the match.
            switch ((ExeField)(short)nField)
            {
                case ExeField.N_Field:
                case ExeField.M_Field:
                case ExeField.S_Field:
                case ExeField.A_Field:
                case ExeField.T_Field:
                case ExeField.R_Field:
                case ExeField.NC_Field:
                case ExeField.MC_Field:
                case ExeField.SC_Field:
                case ExeField.AC_Field:
                case ExeField.TC_Field:
                case ExeField.RC_Field:
                case ExeField.NC0_Field:
                case ExeField.MC0_Field:
                case ExeField.SC0_Field:
                case ExeField.AC0_Field:
                case ExeField.TC0_Field:
                case ExeField.RC0_Field:
                case ExeField.Nbis_Field:
                case ExeField.Mbis_Field:
                case ExeField.Sbis_Field:
                case ExeField.Abis_Field:
                case ExeField.Tbis_Field:
                case ExeField.Rbis_Field:
                case ExeField.NCbis_Field:
                case ExeField.MCbis_Field:
                case ExeField.SCbis_Field:
                case ExeField.ACbis_Field:
                case ExeField.TCbis_Field:
                case ExeField.RCbis_Field:
                case ExeField.NC0bis_Field:
                case ExeField.MC0bis_Field:
                case ExeField.SC0bis_Field:
                case ExeField.AC0bis_Field:
                case ExeField.TC0bis_Field:
                case ExeField.RC0bis_Field:
                    // All listed fields share the same answer; any other value, fictitious numbers
                    // included, falls to false.
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Copies every file from CollisionModel into Collision. File.Copy without overwrite throws
        /// if a file of the same name is already there, so CreateSimulatorOutfit empties the folder
        /// first.
        /// </summary>
        public bool CopySimulatorCollisionModel()
        {
            var dir = new DirectoryInfo(_simulCollisionModelFolder);
            FileInfo[] files = dir.GetFiles("*.*");
            foreach (var fi in files)
            {
                // Exceptions are not caught here and reach the caller.
                File.Copy(fi.FullName, _simulCollisionFolder + "\\" + fi.Name);
            }
            return true;
        }

        /// <summary>
        /// Deletes every file in the tools folder, and every collision file except those whose name
        /// starts with "pod_" in any case.
        /// </summary>
        public bool RemoveSimulatorOutfits()
        {
            var dir = new DirectoryInfo(_simulToolsFolder);
            FileInfo[] files = dir.GetFiles("*.*");
            foreach (var fi in files)
            {
                File.Delete(fi.FullName);
            }

            dir = new DirectoryInfo(_simulCollisionFolder);
            files = dir.GetFiles("*.*");
            foreach (var fi in files)
            {
                // Files starting with pod_ survive a reset; the collision model copy that follows
                // must not hold a file of the same name, or File.Copy throws.
                if(!fi.Name.ToLower(CultureInfo.InvariantCulture).StartsWith("pod_"))
                    File.Delete(fi.FullName);
            }
            return true;
        }

        /// <summary>
        /// Looks a tool up by id and writes its models into slot nPos; a tool that is not found
        /// writes nothing and still returns true.
        /// </summary>
        public bool CreateSingleToolModelFromID(int nTool, int nPos)
        {
            // Only the tool lookup differs from CreateSingleToolModelFromDescr.
            RalneVo.Tecno.v2.Tool tool = tecno.tecnoManager.GetToolFromId(nTool);

            if (!CreateSingleToolModel(tool, nPos))
                return false;

            return true;
        }

        /// <summary>
        /// Same as CreateSingleToolModelFromID, but the tool is found by its description.
        /// </summary>
        public bool CreateSingleToolModelFromDescr(string description, int nPos)
        {
            RalneVo.Tecno.v2.Tool tool = tecno.tecnoManager.GetTool(description);

            if (!CreateSingleToolModel(tool, nPos))
                return false;

            return true;
        }

        /// <summary>
        /// Rebuilds all simulator tool files for one outfit. It validates the outfit, ensures the
        /// folders exist, clears old models, copies the collision templates, then writes models for
        /// slots 1 to 999.
        /// </summary>
        public bool CreateSimulatorOutfit(short outfit)
        {
            // An outfit rejected by the technology stops here, before any file is touched.
            if (!tecno.CheckOutfit(outfit))
                return false;

            // No simulator installed: success with no work, so callers can run this on any system.
            if (!Directory.Exists(_simulFolder)) return true;

			// se non esiste la directory dei modelli la creo
			if(!Directory.Exists(_simulToolsFolder))
			{
				// These folders are created on demand; an empty model folder just means later
				// copies find no source.
				Directory.CreateDirectory(_simulToolsFolder);
			}
			// se non esiste la directory dei modelli la creo
			if(!Directory.Exists(_simulModelFolder))
			{
				Directory.CreateDirectory(_simulModelFolder);
			}
			// se non esiste la directory dei modelli di collisione la creo
			if(!Directory.Exists(_simulCollisionModelFolder))
			{
				Directory.CreateDirectory(_simulCollisionModelFolder);
			}
			// se non esiste la directory delle sagome di collisione la creo
			if(!Directory.Exists(_simulCollisionFolder))
			{
				Directory.CreateDirectory(_simulCollisionFolder);
			}

			// rimuovo tutto quello che c'era nella directory
			RemoveSimulatorOutfits();
			// copio nella directory e ridenomino le sagome di collisione
			CopySimulatorCollisionModel();

			// The loop covers slots 1 to 999, matching the three-digit position names; the first
			// failing slot stops the run, so later slots keep no models.
			for (int nT=1; nT< 1000; nT++)
			{
                // The first two arguments of GetTool are fixed at 1 for every slot.
                RalneVo.Tecno.v2.Tool tool = tecno.tecnoManager.GetTool(1, 1, nT);

                if (!CreateSingleToolModel(tool, nT))
                    return false;

            }

            return true;
        }
        /// <summary>
        /// Finds the outfit number used by a program file, then rebuilds the simulator outfit for
        /// it. CNC files are read through FileEvolutionInfo; any other file through its ATTR data.
        /// A failed read returns false.
        /// </summary>
        public bool CreateSimulatorOutfit(string fileName)
        {
            // Stays 0 when no ATTR field is found, and that 0 is then passed on to CheckOutfit.
            int outfit=0;
            RalneVo.ClassLibraries.VariableList varList = new RalneVo.ClassLibraries.VariableList();
            double[] progEvoInfo = new double[6];
            string modelType;

            // programmi cnc
            if (Path.GetExtension(fileName).ToUpper(CultureInfo.InvariantCulture) == ".CNC")
            {
                RalneVo.ClassLibraries.measureUnit unit;
                // Only the outfit out value is used afterwards; the dimensions and variables are
                // read but not used here.
                if (RalneVo.ClassLibraries.Utility.FileEvolutionInfo(fileName, out modelType, out progEvoInfo[0], out progEvoInfo[1], out progEvoInfo[2],
                    out progEvoInfo[3], out progEvoInfo[4], out progEvoInfo[5], out outfit, out unit, varList) == false)
                    return false;
            }
            // programmi universali
            else
            {
                // ReadDataFieldSpec is asked for the ATTR data block; any non-zero result counts
                // as failure.
                string dataStr="ATTR";
                string buffer=string.Empty;

                // ReadDataFieldSpec fills buffer, and dataStr is then parsed into field specs.
                if (RalneVo.StandardOptim.v2.CadOptiClass.ReadDataFieldSpec(fileName, ref dataStr, ref buffer)!=0)
                  return false;

                List<RalneVo.StandardOptim.v2.FieldSpec> specFields;
                // Any non-zero return means the spec list could not be built.
                if (RalneVo.StandardOptim.v2.CadOptiClass.GetSpecFields(dataStr, out specFields) != 0)
                    return false;
                if (specFields.Count > 0)
                {
                    foreach (RalneVo.StandardOptim.v2.FieldSpec field in specFields)
                    {
                        // If several fields contain ATTR in their name, the last one wins;
                        // short.Parse throws on a value that is not a number.
                        if (field.name.Contains("ATTR"))
                            outfit = short.Parse(field.value.ToString());
                    }
                }
            }

            // The int is narrowed to short for the outfit overload.
            return CreateSimulatorOutfit((short)outfit);
        }


        /// <summary>
        /// Loads the program header through LoadPieceInfo, which resets pgmInfo, then loads the
        /// piece rows into the compiler. The compile error text comes back as errorMessage.
        /// </summary>
        public bool LoadPieceIn(string fileName, out string errorMessage)
        {
            // A header failure returns early with its own message, before the rows are loaded.
            if (!LoadPieceInfo(fileName, out errorMessage))
                return false;

            if (_debug)
                ReportWrite("LoadPieceIn");

            // The wait cursor covers only the compiler load; it is restored before returning on
            // both outcomes.
            Cursor.Current = Cursors.WaitCursor;

            // Works on the pgmInfo just set up by LoadPieceInfo.
            bool result = _compiler.LoadMxPezzoIn();

            Cursor.Current = Cursors.Default;

            // Empty when loading worked, unless the compiler put a warning into compileError.
            errorMessage = pgmInfo.compileError;

            return result;
        }

		/// <summary>
		/// Same sequence as LoadPieceIn, but the compiler loads the object form of the piece. It
		/// logs under the same "LoadPieceIn" tag.
		/// </summary>
		public bool LoadPieceInObject(string fileName, out string errorMessage)
		{
			if(!LoadPieceInfo(fileName, out errorMessage))
				return false;

			if (_debug)
				ReportWrite("LoadPieceIn");

        	Cursor.Current = Cursors.WaitCursor;

			bool result = _compiler.LoadMxPezzoInObject();

        	Cursor.Current = Cursors.Default;

			errorMessage = pgmInfo.compileError;

			return result;
		}

        /// <summary>
        /// Only clears the object held by piece.
        /// </summary>
        public void FreePieceInObject()
        {
            piece.MxPezzoInObject = null;
        }

        /// <summary>
        /// Resets pgmInfo and sets name, N_Field and Area_Normal as defaults before the header is
        /// read, so no value from an earlier program carries over.
        /// </summary>
        public bool LoadPieceInfo(string fileName, out string errorMessage)
        {
            errorMessage = "";
			// Reset must come first; the assignments after it would be wiped otherwise.
			pgmInfo.Reset();
            pgmInfo.pgmName = fileName;
            pgmInfo.pgmField = ExeField.N_Field;
			pgmInfo.compileMode = AreaMode.Area_Normal;

			if (_debug)
				ReportWrite("LoadPieceInfo");

        	Cursor.Current = Cursors.WaitCursor;

			// The compiler reads the program named in pgmInfo and fills the rest of pgmInfo from
			// the file.
			bool result = _compiler.LoadPieceInfo();

        	Cursor.Current = Cursors.Default;

			errorMessage = pgmInfo.compileError;

			return result;
        }


        /// <summary>
        /// Loads a stored MxPezzoOut from a binary file into the compiler, with no other
        /// preparation.
        /// </summary>
        public bool ReadMxPezzoOutBinary(string fileName)
        {
            return _compiler.ReadMxPezzoOutBinary(fileName);
        }

		/// <summary>
		/// Builds the optimization work table for a program on a field. It resolves fictitious
		/// fields, fills pgmInfo, removes old tab files and loads the rows. Programs set up for
		/// diameter are matched to tools. Then the work tab is created, compiled, extended with
		/// 4-axis and wrap profiles, and re-sequenced. Any failure returns false with
		/// pgmInfo.compileError as the message.
		/// </summary>
		public bool CreateTabOptiExp(string fileName, ExeField nField, AreaMode execMode, double dimL, double dimH, double dimS,
			double offsetX, double offsetY, double offsetZ, string varList,  PieceRotation rotationPiece, out string errorMessage)
		{
			// Fresh pgmInfo, so only the values assigned below apply.
			pgmInfo.Reset();

			double offsetXfield = 0;
			double offsetYfield = 0;
			double offsetZfield = 0;

			// Fictitious numbers become the similar real field, and their offsets are added to the
			// given ones.
			if(!ProcessFictitiusFields (ref nField, execMode, dimL, dimH, ref offsetXfield, ref offsetYfield, ref offsetZfield, fileName))
			{
				errorMessage = "Invalid fictitius field [" + (short)nField + "]";
				return false;
			}

            // compileWithNames is set to true only on this path.
            pgmInfo.rotationPiece = rotationPiece;
			pgmInfo.L                            = dimL;
			pgmInfo.H                            = dimH;
			pgmInfo.S                            = dimS;
			pgmInfo.pgmOffsetPiece.X             = offsetX + offsetXfield;
			pgmInfo.pgmOffsetPiece.Y             = offsetY + offsetYfield;
			pgmInfo.pgmOffsetPiece.Z             = offsetZ + offsetZfield;
			pgmInfo.pgmVariables                 = varList;
			pgmInfo.gplOrderMode                 = 0;
			pgmInfo.gplExecutionMode             = execMode;
			pgmInfo.mirrorY                      = false;
			pgmInfo.pgmName					     = fileName;
			pgmInfo.pgmField                     = nField;
			// Offsets are the caller's values plus the fictitious field offsets, for example
			// offsetX 10 plus field X 500 gives 510.
			pgmInfo.compileWithNames			 = true;

			// Both tab files, the N and M ones, are deleted first so a failed run cannot leave
			// stale tables behind.
			string _fileTabOpti = PrinefenIni.GetDirReport() + @"\" + FILETAB_OPTI_N;
			string _fileTabOptiMinus = PrinefenIni.GetDirReport() + @"\" + FILETAB_OPTI_M;
			if (SimulatedSystem)
			{
				_fileTabOpti = PrinefenIni.GetDirReport() + @"\" + FILETAB_OPTI_N_SIM;
                _fileTabOptiMinus = PrinefenIni.GetDirReport() + @"\" + FILETAB_OPTI_M_SIM;
			}
			// Deleting before compiling leaves no tab file at all if any step below fails.
			if (File.Exists(_fileTabOpti))
				File.Delete(_fileTabOpti);
			if (File.Exists(_fileTabOptiMinus))
				File.Delete(_fileTabOptiMinus);

        	Cursor.Current = Cursors.WaitCursor;

			// tupla > 0 signals failure from here on; it is the 1-based row the matcher stopped
			// on, or 1 when loading failed.
			int tupla	= 0;

			// caricamento files pezzo
            if (_compiler.LoadMxPezzoIn(true, false))
			{
                // Tool matching runs only for programs set up for diameter; otherwise tupla stays
                // 0 and the run goes on to CreateWorkTab.
                bool diameter = RecMxPezzoIn.IsProgrammedForDiameter(_compiler.mxPezzoIn);
                if (diameter)
                {
                    // Field offsets and totals are computed first, because DoMatching needs them.
                    tecno.SetOffsetExeField(pgmInfo, 1);
                    tecno.CalcolateTotalOffset(pgmInfo, 1);
                    // DoMatching returns 0 when every row matched, otherwise the 1-based index of
                    // the failing row.
                    tupla = _compiler.DoMatching();
                    // In the message, $1 becomes the failing row's Side and $2 its NProg, taken
                    // from mxPezzoIn[tupla - 1]. When the compiler gave no message, the
                    // ERR_TOOL_NOTFOUND text is used.
                    if (!string.IsNullOrEmpty(pgmInfo.compileError))
                        pgmInfo.compileError = pgmInfo.compileError.Replace("$1", _compiler.mxPezzoIn[tupla - 1].Side.ToString()).Replace("$2", _compiler.mxPezzoIn[tupla - 1].NProg.ToString());
                    else if (tupla > 0)
                        pgmInfo.compileError = lang.GetMessage(ERR_TOOL_NOTFOUND).Replace("$1", _compiler.mxPezzoIn[tupla - 1].Side.ToString()).Replace("$2", _compiler.mxPezzoIn[tupla - 1].NProg.ToString());
                }
			}
			else
				tupla = 1;

            // Taken even when loading failed, so SideCustom reflects this attempt.
            sideCustom = _compiler.sideCustom;

			errorMessage = pgmInfo.compileError;

			if (_debug)
				ReportWrite("SaveTabOptiExp");

        	// Any failure up to here stops before a work tab is built.
        	if (tupla > 0)
			{
				Cursor.Current = Cursors.Default;
				return false;
			}

			// creazione Work Tab
			if (!_compiler.CreateWorkTab())
			{
				errorMessage = pgmInfo.compileError;
				Cursor.Current = Cursors.Default;
				return false;
			}

			// esecuzione compilazione per creazione Tab Opti
            pgmInfo.skipNextErrorBackMachine = true;
            // skipNextErrorBackMachine is set so this compile does not stop on the next
            // back-machine error.
            tupla = _compiler.Compile() ? 0 : 1;
            if (tupla > 0)
			{
				errorMessage = pgmInfo.compileError;
				Cursor.Current = Cursors.Default;
				return false;
			}

			// Runs after compiling, because it appends to the work tab that compiling fills.
			if (!_compiler.Add4AxisAndWrapProfileToWorkTab())
			{
				errorMessage = pgmInfo.compileError;
				Cursor.Current = Cursors.Default;
				return false;
			}

            // Re-sequencing is the last step; its result is not checked.
            _compiler.ReSequenceWorkTab();

			errorMessage = pgmInfo.compileError;

        	Cursor.Current = Cursors.Default;
			return true;
		}

        /// <summary>
        /// Reports whether the stored compiled file still matches the program and its parameters.
        /// It fills pgmInfo as a compile would, loads the rows, builds the expected header, reads
        /// the header stored in the compiled file and compares the two.
        /// </summary>
        public SaveCompiledError CheckCompiledProgram(string fileName, ExeField nField, AreaMode execMode, double dimL, double dimH, double dimS,
            double offsetX, double offsetY, double offsetZ, string varList, bool mirrorY, out string errorMessage)
        {
            errorMessage = "";

            // Reset and set in the same way as the optimize calls, so the expected header matches
            // what a compile of these values would produce.
            pgmInfo.Reset();

            double offsetXfield = 0;
            double offsetYfield = 0;
            double offsetZfield = 0;

            // An unknown fictitious field is reported as a load error.
            if (!ProcessFictitiusFields(ref nField, execMode, dimL, dimH, ref offsetXfield, ref offsetYfield, ref offsetZfield, fileName))
            {
                errorMessage = "Invalid fictitius field [" + (short)nField + "]";
                return SaveCompiledError.PgmLoadError;
            }

            pgmInfo.L = dimL;
            pgmInfo.H = dimH;
            pgmInfo.S = dimS;
            pgmInfo.pgmOffsetPiece.X = offsetX + offsetXfield;
            pgmInfo.pgmOffsetPiece.Y = offsetY + offsetYfield;
            pgmInfo.pgmOffsetPiece.Z = offsetZ + offsetZfield;
            pgmInfo.pgmVariables = varList;
            pgmInfo.gplOrderMode = 0;
            pgmInfo.gplExecutionMode = execMode;
            pgmInfo.mirrorY = mirrorY;
            pgmInfo.pgmName = fileName;
            pgmInfo.pgmField = nField;

            if (_debug)
                ReportWrite("CheckCompiledProgram");

            Cursor.Current = Cursors.WaitCursor;

            // Will hold the header read from disk; the expected header belongs to the compiler.
            HeaderCompile headerRead = new HeaderCompile();
            // Rows must be loaded before AssignHeader, which builds the header from them.
            bool result = _compiler.LoadMxPezzoIn();
            if (result)
            {
                // pgmCompiledName is tested only after this call, which builds the expected header
                // from the loaded rows and pgmInfo.
                _compiler._headerCompile.AssignHeader ( _compiler.mxPezzoIn, pgmInfo );

                // No compiled file means it must be compiled again.
                if (!File.Exists(pgmInfo.pgmCompiledName))
                {
                    Cursor.Current = Cursors.Default;
                    return SaveCompiledError.PgmCompiledFileMissing;
                }
                else
                {
                    // A compiled file with an unreadable header counts as a load error.
                    if (!headerRead.ReadHeader(pgmInfo.pgmCompiledName))
                    {
                        Cursor.Current = Cursors.Default;
                        return SaveCompiledError.PgmLoadError;
                    }
                }
            }
            else
            {
                Cursor.Current = Cursors.Default;
                errorMessage = pgmInfo.compileError;
                return SaveCompiledError.PgmLoadError;
            }

            // controlla se sono uguali nell'header
            SaveCompiledError resp = HeaderCompile.CheckHeaderDifference(headerRead, _compiler._headerCompile);

            // The value comes from CheckHeaderDifference, for example PgmEqual when nothing
            // changed.
            Cursor.Current = Cursors.Default;

            return resp;
        }

        /// <summary>
        /// Static setup of the shared optimizer library. After InitOpt, Optmize is called once with
        /// all empty inputs as an initialization call. The constructor runs this, so each new
        /// instance runs it again.
        /// </summary>
        public static void InitOpt()
        {
            object o = null;
	        string strTmp = String.Empty;

            // Must come before the Optmize call below.
            RalneVo.StandardOptim.v2.CadOptiClass.InitOpt();

	        // per chiamata di inizializzazione
	        RalneVo.StandardOptim.v2.CadOptiClass.Optmize( String.Empty, String.Empty,
										            String.Empty, String.Empty, 
										            String.Empty, String.Empty, 
										            String.Empty, String.Empty,
										            String.Empty, ref strTmp, ref o );
        }
        /// <summary>
        /// Static reset of the shared optimizer library.
        /// </summary>
        public static void ResetOpt()
        {
            RalneVo.StandardOptim.v2.CadOptiClass.ResetOpt();
	        
        }

        /// <summary>
        /// Opens the optimize dialog modally on pathFile with the Wsc settings and returns 0 once
        /// it closes; the other parameters are not passed on.
        /// </summary>
        public int Ottimizza(string pathFile, string args, short modoOpti, short modoStoreMx,
							string modoEsec, string dimens, string varsO, string varsV, string varsR,
							string settSpec, string settOpti, string settVinc, string info,
							short modoCampoL, string esclCampoL, short modoCampoK, string esclCampoK, ref string msgError)
        {
        	// The dialog gets this object, so it works on the same pgmInfo and compiler.
        	OptimizeForm formDlg = new OptimizeForm(this, pathFile, _wscSettings);
            // Set before ShowDialog so the dialog sees that it was opened from the editor.
            fromEditor = true;
            formDlg.ShowDialog();
            formDlg.Dispose();

            return 0;            
        }

        /// <summary>
        /// These methods forward straight to the shared optimizer library.
        /// </summary>
        public void DisposeOpt(int idTh)
        {
            RalneVo.StandardOptim.v2.CadOptiClass.DisposeOpt(idTh);
        }


        /// <summary>
        /// Releases the shared library state, not this object's own fields.
        /// </summary>
        public void Dispose()
        {
            RalneVo.StandardOptim.v2.CadOptiClass.Dispose();
        }

        /// <summary>
        /// Result comes straight from the library.
        /// </summary>
        public bool UpdateAll(string newFolder, string newMachine)
        {
            return RalneVo.StandardOptim.v2.CadOptiClass.UpdateAll(newFolder, newMachine);
        }

        /// <summary>
        /// Result comes straight from the library.
        /// </summary>
        public bool InitMode(string szSetting, string szSettingRun, string szSettingMatrix)
        {
            return RalneVo.StandardOptim.v2.CadOptiClass.InitMode(szSetting, szSettingRun, szSettingMatrix);
        }

		/// <summary>
		/// Single wait message created when the type loads and shared by all instances.
		/// </summary>
		public static RalneVo.SplashAbout.v2.Message MsgWait = new RalneVo.SplashAbout.v2.Message();

        /// <summary>
        /// Same behaviour as Ottimizza: it shows the dialog for szPathFile and returns 0; the ref
        /// parameters are left unchanged.
        /// </summary>
        public short Compute(string szPathFile, string szArgs, ref string szModeExe, ref string szDims,
						ref string szVarsO, ref string szVarsV, ref string szVarsR, ref string szCstSpec, 
						ref string szCstOpti, ref string szCstLink, ref string szCstInfo, 
						string szEsclude, ref string szError)
        {
        	OptimizeForm formDlg = new OptimizeForm(this, szPathFile, _wscSettings);
            fromEditor = true;
            formDlg.ShowDialog();
            formDlg.Dispose();

            return 0;            
        }


		/// <summary>
		/// Compiles with no disabled or re-sequenced works.
		/// </summary>
		public bool OptimizeProgram()
		{
			return OptimizeProgram(new List<int>(), new List<int>());
		}

        /// <summary>
        /// Compiles the program already described in pgmInfo, without calling Reset. Disabled works
        /// are removed from the rows and also from sequencedWorks, and a fictitious field is
        /// resolved. After a successful compile the given order is applied.
        /// </summary>
        public bool OptimizeProgram(List<int> disabledWorks, List<int> sequencedWorks)
        {
			// Clears the previous error so compileError refers only to this run.
			pgmInfo.compileError = "";

			if (_debug)
				ReportWrite("OptimizeProgram");

        	Cursor.Current = Cursors.WaitCursor;

			// Loads the rows of pgmInfo.pgmName; if that fails, nothing else runs and false comes
			// back.
			bool result = _compiler.LoadMxPezzoIn();

			if (result)
			{
                // Removes disabled codes from the caller's sequencedWorks list itself, so the
                // caller sees the change.
                foreach (int workCode in disabledWorks)
                {
                    if (sequencedWorks.Contains(workCode))
                        sequencedWorks.Remove(workCode);
                }
                // With no disabled works the compiler rows stay as loaded.
                if (disabledWorks.Count > 0)
                {
                    _compiler.RemoveDisabledWorks(disabledWorks);
                }
				// Only fictitious fields need resolving; a defined ExeField passes straight to
				// Compile.
				if (!Enum.IsDefined(typeof(ExeField), pgmInfo.pgmField))
				{
					double offsetXfield = 0;
					double offsetYfield = 0;
					double offsetZfield = 0;

					// When the program is in inches, L and H are divided by INCH2MM.
					// ProcessFictitiusFields multiplies them back when it finds the file is in
					// inches, and returns its offsets divided by INCH2MM.
					double L = pgmInfo.L;
					double H = pgmInfo.H;
                    // The offsets returned are converted back to millimetres below, so the same
                    // unit ends up in pgmInfo.
                    if (pgmInfo.unit == RalneVo.ClassLibraries.measureUnit.Inch)
			        {
				        L /= RalneVo.ClassLibraries.Conversion.INCH2MM;
				        H /= RalneVo.ClassLibraries.Conversion.INCH2MM;
                    }

					// pgmInfo.pgmField is passed by ref, so it becomes the real similar field from
					// here on.
					if (!ProcessFictitiusFields(ref pgmInfo.pgmField, pgmInfo.gplExecutionMode, L, H, ref offsetXfield, ref offsetYfield, ref offsetZfield, pgmInfo.pgmName))
					{
						pgmInfo.compileError = "Invalid fictitius field [" + (short)pgmInfo.pgmField + "]";

						Cursor.Current = Cursors.Default;
						return false;
					}
                    // Reverses the division done in ProcessFictitiusFields for inch programs.
                    if (pgmInfo.unit == RalneVo.ClassLibraries.measureUnit.Inch)
                    {
                        offsetXfield *= RalneVo.ClassLibraries.Conversion.INCH2MM;
                        offsetYfield *= RalneVo.ClassLibraries.Conversion.INCH2MM;
                        offsetZfield *= RalneVo.ClassLibraries.Conversion.INCH2MM;
                    }
					// Added to the stored offsets and never restored, so calling again without
					// reloading adds them a second time.
					pgmInfo.pgmOffsetPiece.X += offsetXfield;
					pgmInfo.pgmOffsetPiece.Y += offsetYfield;
					pgmInfo.pgmOffsetPiece.Z += offsetZfield;
				}

				// Compiles with the resolved field and offsets.
				result = _compiler.Compile();

                if (result)
                {
                    // Re-sequencing runs only after a successful compile and only when an order
                    // was given.
                    if(sequencedWorks != null && sequencedWorks.Count > 0)
                        result = _compiler.ReSequenceWorks(sequencedWorks);
                }
			}

        	Cursor.Current = Cursors.Default;

			return result;
        }

		/// <summary>
		/// Compiles with the given execution and vices modes. It saves field and offsets, resolves
		/// a fictitious field and adjusts the Y offset, compiles, then puts field and offsets back.
		/// Repeated calls therefore start from the same values.
		/// </summary>
		public bool Compile(ref string errorMessage,
							AreaMode       gplExecution,
							VicesMode      vicesModeSet)
		{
			// Error cleared and order mode set to 0 before any log is written.
			pgmInfo.compileError    = "";
		    pgmInfo.gplOrderMode    = 0;
		    pgmInfo.gplExecutionMode     = gplExecution;
		    pgmInfo.gplEnabledVices = vicesModeSet;

            if(_debug)
				ReportWrite("Compile");

        	Cursor.Current = Cursors.WaitCursor;

			// Without rows nothing is compiled and the loader's error is returned.
			bool result = _compiler.LoadMxPezzoIn();

			if (result)
			{
                // Saved so the changes made below last only for this one compile.
                ExeField nField = pgmInfo.pgmField;
                double offsetX = pgmInfo.pgmOffsetPiece.X;
                double offsetY = pgmInfo.pgmOffsetPiece.Y;
                double offsetZ = pgmInfo.pgmOffsetPiece.Z;
                // Same fictitious-field handling as OptimizeProgram, including the INCH2MM round
                // trip.
                if (!Enum.IsDefined(typeof(ExeField), pgmInfo.pgmField))
                {
                    double offsetXfield = 0;
                    double offsetYfield = 0;
                    double offsetZfield = 0;

                    double L = pgmInfo.L;
                    double H = pgmInfo.H;

                    // Divides to inches here; ProcessFictitiusFields multiplies back for inch
                    // files.
                    if (pgmInfo.unit == RalneVo.ClassLibraries.measureUnit.Inch)
                    {
                        L /= RalneVo.ClassLibraries.Conversion.INCH2MM;
                        H /= RalneVo.ClassLibraries.Conversion.INCH2MM;
                    }

                    if (!ProcessFictitiusFields(ref pgmInfo.pgmField, pgmInfo.gplExecutionMode, L, H,
                                                ref offsetXfield, ref offsetYfield, ref offsetZfield, pgmInfo.pgmName))
                    {
                        errorMessage = "Invalid fictitius field [" + (short)pgmInfo.pgmField + "]";

                        Cursor.Current = Cursors.Default;
                        return false;
                    }

                    // Brings the offsets returned by ProcessFictitiusFields back to millimetres.
                    if (pgmInfo.unit == RalneVo.ClassLibraries.measureUnit.Inch)
                    {
                        offsetXfield *= RalneVo.ClassLibraries.Conversion.INCH2MM;
                        offsetYfield *= RalneVo.ClassLibraries.Conversion.INCH2MM;
                        offsetZfield *= RalneVo.ClassLibraries.Conversion.INCH2MM;
                    }

                    pgmInfo.pgmOffsetPiece.X += offsetXfield;
                    pgmInfo.pgmOffsetPiece.Y += offsetYfield;
                    pgmInfo.pgmOffsetPiece.Z += offsetZfield;
                }

                // Uses the field number saved before resolving, so a fictitious number is checked
                // against its own definition; the negated Y offset is undone below.
                ConvertOffsetY((short)nField, mArrayFields);
                // Compiles with the resolved field and adjusted offsets.
                result = _compiler.Compile();


                // Restoring after the compile means pgmInfo keeps the caller's field and offsets
                // whether or not the compile succeeded.
                pgmInfo.pgmField = nField;
                pgmInfo.pgmOffsetPiece.X = offsetX;
                pgmInfo.pgmOffsetPiece.Y = offsetY;
                pgmInfo.pgmOffsetPiece.Z = offsetZ;
            }

			errorMessage = pgmInfo.compileError;

        	Cursor.Current = Cursors.Default;

			return result;
        }

		/// <summary>
		/// Compiles a fully described program and can write PIECE.BIN. It resets the piece counter
		/// and pgmInfo, fills pgmInfo from the arguments, then loads the rows and compiles.
		/// </summary>
		public bool OptimizeOnFieldExp(string fileName, ExeField nField, AreaMode execMode, double dimL, double dimH, double dimS, double offsetX, double offsetY, double offsetZ, 
										string varList,  PieceRotation rotationPiece,  bool savePieceOut, bool mirroY, out string errorMessage)
		{
			// Starts a new PIECEOPTI numbering, unlike OptimizeOnFieldExp2.
			numPieceOptimized = 0;
			// Nothing from the previous program survives.
			pgmInfo.Reset();

			double offsetXfield = 0;
			double offsetYfield = 0;
			double offsetZfield = 0;

			// For a fictitious field, nField is changed to the real similar field and the extra
			// offsets are returned.
			if(!ProcessFictitiusFields (ref nField, execMode, dimL, dimH, ref offsetXfield, ref offsetYfield, ref offsetZfield, fileName))
			{
				errorMessage = "Invalid fictitius field [" + (short)nField + "]";
				return false;
			}

            pgmInfo.rotationPiece = rotationPiece;
			pgmInfo.L                            = dimL;
			pgmInfo.H                            = dimH;
			pgmInfo.S                            = dimS;
			pgmInfo.pgmOffsetPiece.X             = offsetX + offsetXfield;
			pgmInfo.pgmOffsetPiece.Y             = offsetY + offsetYfield;
			pgmInfo.pgmOffsetPiece.Z             = offsetZ + offsetZfield;
			pgmInfo.pgmVariables                 = varList;
			pgmInfo.gplOrderMode                 = 0;
			pgmInfo.gplExecutionMode             = execMode;
			pgmInfo.mirrorY                      = mirroY;
			pgmInfo.pgmName					     = fileName;
			pgmInfo.pgmField                     = nField;

			if (_debug)
				ReportWrite("OptimizeOnFieldExp");

        	Cursor.Current = Cursors.WaitCursor;

			// Load and compile share one result; a load failure skips compiling.
			bool result = _compiler.LoadMxPezzoIn();

			if (result)
			{
				result = _compiler.Compile();
			}

			errorMessage = pgmInfo.compileError;

			if (!result)
			{
				Cursor.Current = Cursors.Default;
				return false;
			}

			// Output is saved only after a successful compile and only when asked.
			if (savePieceOut)
			{
				result = SavePieceFile();
			}

        	Cursor.Current = Cursors.Default;

			return result;
		}

		/// <summary>
		/// Compiles one piece of a batch for the bench. It does not reset pgmInfo, counts successes
		/// in numPieceOptimized, and when savePieceOut is true writes PIECEOPTI&lt;n&gt;.BIN.
		/// Unless hookOptimization is set, that file is then renamed to BENCHOPTI.BIN.
		/// </summary>
		public bool OptimizeOnFieldExp2(string fileName, ExeField nField, AreaMode execMode, double dimL, double dimH, double dimS, double offsetX, double offsetY, double offsetZ, 
								string varList,  PieceRotation rotationPiece,  bool hookOptimization, bool savePieceOut, bool mirrorY, out string errorMessage)
		{
            // No Reset here: fields not set below keep their values from the previous piece.
            errorMessage = "";
			double offsetXfield = 0;
			double offsetYfield = 0;
			double offsetZfield = 0;

			// Resolves a fictitious field as in the other entry points.
			if(!ProcessFictitiusFields (ref nField, execMode, dimL, dimH, ref offsetXfield, ref offsetYfield, ref offsetZfield, fileName))
			{
				errorMessage = "Invalid fictitius field [" + (short)nField + "]";
				return false;
			}

            pgmInfo.rotationPiece = rotationPiece;
			pgmInfo.L                            = dimL;
			pgmInfo.H                            = dimH;
			pgmInfo.S                            = dimS;
			pgmInfo.pgmOffsetPiece.X             = offsetX + offsetXfield;
			pgmInfo.pgmOffsetPiece.Y             = offsetY + offsetYfield;
			pgmInfo.pgmOffsetPiece.Z             = offsetZ + offsetZfield;
			pgmInfo.pgmVariables                 = varList;
			pgmInfo.gplOrderMode                 = 0;
			pgmInfo.gplExecutionMode             = execMode;
			pgmInfo.mirrorY                      = mirrorY;
			pgmInfo.pgmName					     = fileName;
			pgmInfo.pgmField                     = nField;
			// The error is cleared so a leftover message from the previous piece is not reported.
			pgmInfo.compileError				 = "";

			if (_debug)
				ReportWrite("OptimizeOnFieldExp2");

        	Cursor.Current = Cursors.WaitCursor;

			// Load and compile share one result.
			bool result = _compiler.LoadMxPezzoIn();

			if (result)
			{
				result = _compiler.Compile();
			}

			errorMessage = pgmInfo.compileError;

			if (!result)
			{
				// A failed piece resets the counter, so the batch numbering starts again.
				numPieceOptimized = 0;
				Cursor.Current = Cursors.Default;
				return false;
			}

			// Counts only successful compiles; for example, two in a row give PIECEOPTI2.BIN.
			numPieceOptimized++;

			// Without saving, the counter keeps growing for the next call.
			if (savePieceOut)
			{
				// A failed write resets the counter and skips the rename.
				result = SaveSingleOptimizedBenchFile();
				if (!result)
				{
					numPieceOptimized = 0;
				}
				
				else if (!hookOptimization)
				{
					// Without a hook the numbered file becomes the bench file at once.
					result = SaveOptimizedBenchFile();
				}
				// The counter goes back to 0 after every save attempt, so the next saved piece is
				// number 1 again.
				numPieceOptimized = 0;
			}

        	Cursor.Current = Cursors.Default;

			return result;
		}

		/// <summary>
		/// Optimizes a program using the dimensions and offsets stored in its own file. It reads
		/// the header first, then resolves the field, adds field offsets and the spoilboard height
		/// to Z, adjusts Y, and finally loads the rows and compiles.
		/// </summary>
		public bool OptimizeOnField(string fileName, ExeField nField, AreaMode execMode, bool mirrorY, double Spoilboard, out string errorMessage)
		{
            
			errorMessage = "";

            // Reset first so only the values set here and those read from the file apply.
            pgmInfo.Reset();
			pgmInfo.pgmName					= fileName;
			pgmInfo.pgmField				= nField;
			pgmInfo.gplExecutionMode		= execMode;
			pgmInfo.mirrorY					= mirrorY;

			if (_debug)
				ReportWrite("OptimizeOnField");

        	Cursor.Current = Cursors.WaitCursor;

			// The header must be read before resolving the field, because that step uses pgmInfo.L
			// and pgmInfo.H as loaded from the file.
			bool result = _compiler.LoadPieceInfo();

			if (result)
			{
				double offsetXfield = 0;
				double offsetYfield = 0;
				double offsetZfield = 0;

				// A fictitious field error returns its own message here, not compileError.
				if(!ProcessFictitiusFields (ref nField, execMode, pgmInfo.L, pgmInfo.H, ref offsetXfield, ref offsetYfield, ref offsetZfield, fileName))
				{
					errorMessage = "Invalid fictitius field [" + (short)nField + "]";
					Cursor.Current = Cursors.Default;
					return false;
				}

				// Field offsets are added to those read from the file.
				pgmInfo.pgmOffsetPiece.X   += offsetXfield;
				pgmInfo.pgmOffsetPiece.Y   += offsetYfield;
				// Spoilboard raises Z, for example 18 added to a stored Z of 0 gives 18.
				pgmInfo.pgmOffsetPiece.Z   += offsetZfield + Spoilboard;
				pgmInfo.pgmField            = nField;

                // Uses the resolved field, not the original fictitious number, and the changed Y
                // offset is kept.
                ConvertOffsetY((int) nField);

				// Rows are loaded only after pgmInfo is complete.
				result = _compiler.LoadMxPezzoIn();
				if (result)
				{
                    result = _compiler.Compile();
                }

			}

        	Cursor.Current = Cursors.Default;
			errorMessage = pgmInfo.compileError;
		
			return result;
		}

		public bool SavePiece(string fileName, ExeField nField, AreaMode execMode, out double dimL, out double dimH, out double dimS, out double OffsetX, out double OffsetY, out double OffsetZ,
								 out short nOutfit, out string errorMessage)
		{
			dimL = 0;
			dimH = 0;
			dimS = 0;

			OffsetX = 0;
			OffsetY = 0;
			OffsetZ = 0;
			nOutfit = 0;
			errorMessage = "";

			bool result = true;

			return result;
		}

        /// <summary>
        /// Overload with no file name: File.Exists("") is false, so the inch check is skipped and
        /// sizes are taken as given.
        /// </summary>
        public bool ProcessFictitiusFields(ref ExeField nField, AreaMode executionMode, double lengthPanel, double heightPanel,
											ref double offsetXfield, ref double offsetYfield, ref double offsetZfield)
        {
            return ProcessFictitiusFields(ref nField, executionMode, lengthPanel, heightPanel, ref offsetXfield, ref offsetYfield, ref offsetZfield, "");
        }
        /// <summary>
        /// Turns a fictitious field into the real field it copies. It returns the field's X/Y/Z
        /// offsets, with Y shifted by the panel height when the pull/push sense of the area and the
        /// field differ. A defined ExeField passes through unchanged with the offsets left as they
        /// are. The result is false when the definition is missing or names no field.
        /// </summary>
        public bool ProcessFictitiusFields(ref ExeField nField, AreaMode executionMode, double lengthPanel, double heightPanel,
											ref double offsetXfield, ref double offsetYfield, ref double offsetZfield, string filename)
		{
            // Real fields need no work and the method returns true at once.
            if (!Enum.IsDefined(typeof(ExeField), nField))
            {
                // verifico se il programma è in pollici
                bool isInch = false;
                // The inch check needs the program file; a missing file means millimetres.
                if (File.Exists(filename))
                {
                    string name = string.Empty;
                    string type = string.Empty;
                    string matDescr = string.Empty;
                    string assDescr = string.Empty;
                    string wrkDescr = string.Empty;
                    string parDescr = string.Empty;
                    string outfitName = string.Empty;
                    string pathNameIni = string.Empty;
                    string attrCmpName = string.Empty;
                    string _clampDescr = string.Empty;
                    string colDescr = string.Empty;
                    string pathNameCol = string.Empty;
                    short measureUnit;
                    double pLenght;
                    double pHeight;
                    double pSpessore;

                    // Only the material description is used, to read the measure unit.
                    if (RalneVo.StandardOptim.v2.CadOptiClass.ReadDataField(filename, ref name, ref type, ref assDescr, ref matDescr, ref wrkDescr, ref parDescr,
                                        ref outfitName, ref pathNameIni, ref attrCmpName, ref _clampDescr, ref colDescr, ref pathNameCol) == 0)
                    {
                        RalneVo.StandardOptim.v2.CadOptiClass.GetDims(matDescr, out measureUnit, out pLenght, out pHeight, out pSpessore);
                        // Unit 1 is taken as inches; any other value, or a failed read, means
                        // millimetres.
                        isInch = (measureUnit == 1);
                    }
                
                    // Panel sizes are scaled by INCH2MM so they match the millimetre field data.
                    if (isInch)
                    {
                        // il programma è in pollici
                        lengthPanel *= RalneVo.ClassLibraries.Conversion.INCH2MM;
                        heightPanel *= RalneVo.ClassLibraries.Conversion.INCH2MM;
                    }
                }

                // Definitions are looked up by the fictitious number.
                RalneVo.FictitiousFields.v2.FieldsData field = _fields.GetFictitiusField((int)nField);

                // Unknown numbers give false, and callers report "Invalid fictitius field".
                if(field == null)
                    return false;

                // Offsets start from the definition; only Y may be changed below.
                offsetXfield = field.OffsetX;
                offsetYfield = field.OffsetY;
                offsetZfield = field.OffsetZ;

                // SimilFields must be an exact, case-sensitive ExeField name, even though the
                // parse below ignores case.
                if (!Enum.IsDefined(typeof(ExeField), field.SimilFields))
                    return false;

                // Of the values GetFieldInfo returns, only areaType is used below.
                AreaMode retExecMode = AreaMode.Area_NoDefined;
                bool     retLocalYmirror = false;
                double   retDimL = 0.0;
                double   retDimH = 0.0;
                AreaType areaType = AreaType.Field_Push;
                // The area type is asked for the similar real field, given the panel size and
                // execution mode.
                tecno.GetFieldInfo((ExeField)Enum.Parse(typeof(ExeField), field.SimilFields, true),
                                    1, 
                                    executionMode,
                                    lengthPanel,
                                    heightPanel,
                                    ref retExecMode,
                                    ref retLocalYmirror,
                                    ref retDimL,
                                    ref retDimH,
                                    ref areaType);
            
                // Callers receive the real field through the ref parameter.
                nField = (ExeField)Enum.Parse(typeof(ExeField), field.SimilFields, true);

                // Y is shifted by the panel height when the area and the field disagree. For
                // example, with a panel H of 600, a Field_Pull area and a field that does not pull
                // references, an OffsetY of 10 becomes -590. A Field_Push area with a pulling
                // field adds 600 instead.
                if (areaType == AreaType.Field_Pull && field.PullingReferences == false)
                    offsetYfield -= heightPanel;
                else if (areaType == AreaType.Field_Push && field.PullingReferences == true)
                    offsetYfield += heightPanel;

                // Offsets go back to the program's unit, so inch programs get inch offsets;
                // callers multiply them back to millimetres.
                if (isInch)
                {
                    // il programma è in pollici
                    offsetXfield /= RalneVo.ClassLibraries.Conversion.INCH2MM;
                    offsetYfield /= RalneVo.ClassLibraries.Conversion.INCH2MM;
                    offsetZfield /= RalneVo.ClassLibraries.Conversion.INCH2MM;
                }
            }
		
		    // Also reached for real fields, which need no change.
		    return true;
        }

		/// <summary>
		/// True only when the bench data loads and the SA and TR rail counts add up to 0. A failed
		/// load or any exception gives false.
		/// </summary>
		public static bool IsMTMachine()
		{
			RalneVo.WorkBed.v2.BenchData mWbc;

			try
			{
				// BenchData reads its own configuration when Load is called.
				mWbc = new RalneVo.WorkBed.v2.BenchData();

				if (!mWbc.Load())
					return false;

				// For example, 0 SA rails and 0 TR rails give true; any rail at all gives false.
				return (mWbc.GlobalBenchParameters.RailsNumber_SA + mWbc.GlobalBenchParameters.RailsNumber_TR == 0);

			}
			catch
			{
				// Any exception is treated as "not MT" instead of being passed on.
				return false;
			}
		}

		/// <summary>
		/// Looks the message up in piece's table by index; an index that is not there gives an
		/// empty string.
		/// </summary>
		public string GetMessageString(int msgIndex)
		{
			if (piece.MsgTable.ContainsKey(msgIndex))
				return (string)piece.MsgTable[msgIndex];
			else
				return "";
		}

    }
}
