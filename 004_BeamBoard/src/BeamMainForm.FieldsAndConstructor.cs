/*
 * Builds the main ribbon form's state and runs its whole startup sequence. Field initializers
 * create helper objects and default values before the constructor body starts. The constructor
 * then works out folders and file names and checks that the password component can be created. It
 * applies hard-coded defaults, lets the XML configuration override them, and fills the forcing,
 * axis, ribbon and maintenance tables with built-in entries when the configuration left them
 * empty. Only after InitializeComponent does it push localized text, tags, images and layout into
 * the controls, so the tables, language and font must be settled before those loops run.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Principal;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		#region Private Dialog
		/// <summary>
		/// One dialog instance per file kind (lists, editor files, optimizations) is created with
		/// the form and kept for its whole lifetime.
		/// </summary>
		private OpenFileDialog				openList			= new OpenFileDialog();
		private OpenFileDialog				openEditor			= new OpenFileDialog();
		private OpenFileDialog				openOttim			= new OpenFileDialog();
		
		private SaveFileDialog				saveEditor			= new SaveFileDialog();
		private SaveFileDialog				saveOttim			= new SaveFileDialog();
		#endregion

		#region Private Timer
		/// <summary>
		/// Both timers are created here but not started in this code; the interval values the
		/// constructor later assigns to AG_nTimerMain and the IPC fields are plain integers kept in
		/// separate fields.
		/// </summary>
		private System.Windows.Forms.Timer	tmrNotifyStart		= new System.Windows.Forms.Timer();
		private System.Windows.Forms.Timer	timerMain			= new System.Windows.Forms.Timer();
		#endregion

		#region Private Class
		/// <summary>
		/// Field initializers like these run before the constructor body. These objects therefore
		/// already exist when the password check and the configuration reading start, and an
		/// exception thrown while creating any of them surfaces before that code runs.
		/// </summary>
		private CommandsList				_cmdList			= new CommandsList();
		private RalneVo.WSC.v2.Simul3D_Settings	_simulSett		= new RalneVo.WSC.v2.Simul3D_Settings();
		#endregion

		#region Public Class

		internal RalneVo.DBConf.v2.Line		line				= new RalneVo.DBConf.v2.Line();
		private RalneVo.ClassLibraries.TpaLanguage _langManager	= new RalneVo.ClassLibraries.TpaLanguage();
		private RalneVo.ClassLibraries.TpaLanguage _langLine		= new RalneVo.ClassLibraries.TpaLanguage();
		private RalneVo.ClassLibraries.TpaLanguage _langList		= new RalneVo.ClassLibraries.TpaLanguage();
		private RalneVo.ClassLibraries.TpaLanguage _langDevices	= new RalneVo.ClassLibraries.TpaLanguage();

		public Synoptic5					_devicesAndMsg		= new Synoptic5();

		private MachineState				_stateMachine		= new MachineState();
		private Stopwatch					_stopWatch			= new Stopwatch();
		#endregion

		#region Global Variables

		/// <summary>
		/// Defaults of the global AG_ settings. The constructor and the XML readers it calls may
		/// assign many of them again, so a value written here holds only when no later step
		/// overwrites it.
		/// </summary>
		public bool AG_bSimulatore = true;
		public bool AG_bLancioSimul = true;

		public bool AG_bAnteprimaDimensioni = true;
		public bool AG_bAnteprimaCodice = true;
		public bool AG_bAutoPieceName = true;
		/// <summary>
		/// Language code passed to every resource-string lookup. It starts as ENU and is replaced,
		/// part way through the constructor, by the Language entry of the Tpa section of the
		/// general ini file. Lookups and debug calls made before that point use this default or
		/// whatever the configuration reading put here.
		/// </summary>
		public string AG_sLingua = "ENU";
		public TpaUBQ.HWKeysQuery _keyHw = new TpaUBQ.HWKeysQueryClass();
		public string AG_sOptim = "";
		public int AG_nDecimaliDouble = 3;
		public DateTime dtPrima = DateTime.Now;
		public double AG_dRappFontAxis = 1;
		public string AG_sPannelloListe = "";
		public string AG_sPannelloEditor = "";
		public string AG_sListaOptim = "";
		public string AG_sDirPannelloEditor = "";
		public string AG_sSplitInPresaHomepage = "";
		public bool AG_bVisualizzaIdPezzo = true;
		public bool AG_bAbilitaDimLabel = true;
		public bool AG_bPrelievoScarico2D = true;
		public bool AG_bDescrColumnTabPieces = true;

		public int AG_nRitardoPosizione = 7500;
		public int AG_nRitardoArdis = 4000;
		public int AG_nRitardoArdis2 = 25;
		public int AG_nMaxPezziArdis = 400;
		public int AG_nMaxTipologiePezziArdis = 40;
		public int AG_nRigaMatriceEsecuzioneTagli = 51;
		public int AG_nRigaMatriceXmlReportPower = 60;
		public int AG_nRigaMatriceEsecuzioneTagliMan = 53;
		public int AG_nColumnTabPieces = 1;

		/// <summary>
		/// A seven by seven block of timestamps, named by R1 to R7 and C1 to C7, all set to the
		/// moment the form object is created.
		/// </summary>
		public DateTime AG_dtR1C1 = DateTime.Now;
		public DateTime AG_dtR1C2 = DateTime.Now;
		public DateTime AG_dtR1C3 = DateTime.Now;
		public DateTime AG_dtR1C4 = DateTime.Now;
		public DateTime AG_dtR1C5 = DateTime.Now;
		public DateTime AG_dtR1C6 = DateTime.Now;
		public DateTime AG_dtR1C7 = DateTime.Now;

		public DateTime AG_dtR2C1 = DateTime.Now;
		public DateTime AG_dtR2C2 = DateTime.Now;
		public DateTime AG_dtR2C3 = DateTime.Now;
		public DateTime AG_dtR2C4 = DateTime.Now;
		public DateTime AG_dtR2C5 = DateTime.Now;
		public DateTime AG_dtR2C6 = DateTime.Now;
		public DateTime AG_dtR2C7 = DateTime.Now;

		public DateTime AG_dtR3C1 = DateTime.Now;
		public DateTime AG_dtR3C2 = DateTime.Now;
		public DateTime AG_dtR3C3 = DateTime.Now;
		public DateTime AG_dtR3C4 = DateTime.Now;
		public DateTime AG_dtR3C5 = DateTime.Now;
		public DateTime AG_dtR3C6 = DateTime.Now;
		public DateTime AG_dtR3C7 = DateTime.Now;

		public DateTime AG_dtR4C1 = DateTime.Now;
		public DateTime AG_dtR4C2 = DateTime.Now;
		public DateTime AG_dtR4C3 = DateTime.Now;
		public DateTime AG_dtR4C4 = DateTime.Now;
		public DateTime AG_dtR4C5 = DateTime.Now;
		public DateTime AG_dtR4C6 = DateTime.Now;
		public DateTime AG_dtR4C7 = DateTime.Now;

		public DateTime AG_dtR5C1 = DateTime.Now;
		public DateTime AG_dtR5C2 = DateTime.Now;
		public DateTime AG_dtR5C3 = DateTime.Now;
		public DateTime AG_dtR5C4 = DateTime.Now;
		public DateTime AG_dtR5C5 = DateTime.Now;
		public DateTime AG_dtR5C6 = DateTime.Now;
		public DateTime AG_dtR5C7 = DateTime.Now;

		public DateTime AG_dtR6C1 = DateTime.Now;
		public DateTime AG_dtR6C2 = DateTime.Now;
		public DateTime AG_dtR6C3 = DateTime.Now;
		public DateTime AG_dtR6C4 = DateTime.Now;
		public DateTime AG_dtR6C5 = DateTime.Now;
		public DateTime AG_dtR6C6 = DateTime.Now;
		public DateTime AG_dtR6C7 = DateTime.Now;

		public DateTime AG_dtR7C1 = DateTime.Now;
		public DateTime AG_dtR7C2 = DateTime.Now;
		public DateTime AG_dtR7C3 = DateTime.Now;
		public DateTime AG_dtR7C4 = DateTime.Now;
		public DateTime AG_dtR7C5 = DateTime.Now;
		public DateTime AG_dtR7C6 = DateTime.Now;
		public DateTime AG_dtR7C7 = DateTime.Now;

		/// <summary>
		/// Stays at DateTime.MinValue unless the constructor has to build the default forcing
		/// table, in which case it is set to the current time. Within the constructor this is the
		/// only change, so a value other than MinValue after startup shows that no forcing entries
		/// came from the configuration.
		/// </summary>
		public DateTime AG_dtPerdeConfigurazione = DateTime.MinValue;
		public DateTime AG_dtScriveConfigurazioneOk = DateTime.MinValue;

		public double AG_dLimiteCaricoMacchinaX = 3875; //mm
		public int AG_nAngoloPosizione = 45;
		public double AG_dQuotaYPosizione = -2500;
		public double AG_dQuotaEspulsione = -1500;
		public double AG_dQuotaEspulsioneX = -2500; //mm
		public double AG_dQuotaYTavolaElev = 5000; //mm
		public bool AG_bMsgEspulsione = true;
		public int AG_dRitardoManuten = 10;
		public int AG_nVelSimul = 1; //m/Min
		public int AG_nRitardoCmdGpl3D = 50;
		public int AG_nRitardoCmdGpl3DMin = 40;

		public string AG_sVelocitaMov = "7500";
		public string AG_sVelocitaMovAsseY = "7500";
		public string AG_sVelocitaPercentuale = "50";
		public string AG_sVelocitaRotazione = "1";

		public double AG_dCatastaElementiX = -750;
		public double AG_dCatastaStrisceX = 750;
		public double AG_dCatastaElementiY = -1700;
		public double AG_dCatastaStrisceY = -1700;

		public double AG_dLogoRatioX = 1.0;
		public double AG_dLogoRatioY = 1.0;

		public string AG_sColorePezzo = "DEBD7A";

		public int AG_nWidth = 500;
		public int AG_nHeight = 500;
		public int AG_nItemSpacingRF = 1;
		public int AG_nItemSpacingGC = 1;

		public int AG_nGiorniPuliziaReport = 5;

		public bool AG_bPrimaVoltaArdis = true;
		public string AG_sXmlReportDataSeparator = "/";
		public string AG_sXmlReportHourSeparator = ":";
		public int AG_nSetExecRowPann = 1;
		public string AG_sCutsManIndexPrec = "";
		/// <summary>
		/// Defaults to true. With that value the constructor hides the cuts-manager ribbon bar as
		/// its very last step, unless a configuration read has set it to false first.
		/// </summary>
		public bool AG_bSelectCutsManDisable = true;

		public AxisControl AG_AxisControl1;
		public RalneVo.OptiCutter.v2.ElaCutter AG_Cutter;
		/// <summary>
		/// These lists start empty. The constructor adds built-in entries only when the
		/// configuration reading left a list without items; otherwise it keeps the configured
		/// entries and, for the axis list, only renames their labels.
		/// </summary>
		public ArrayList AG_aManualeAssi = new ArrayList();
		public ArrayList AG_aRibbonForzature = new ArrayList();
		public ArrayList AG_aTagliLama = new ArrayList();
		public bool AG_bAnticipoTaglio;
		public bool AG_bCaricaParametriMacchina;
		public bool AG_bChiudeArdis;
		public bool AG_bCutsManIndexModifica;
		public bool AG_bFineSimulazione;
		public bool AG_bFormClosing;
		public bool AG_bForzaRotazionePezzo;
		public bool AG_bIniziaSimulazione;
		public bool AG_bIpc;
		public bool AG_bLeggeTutteLeEtichette;
		public bool AG_bLoadingCutsMan;
		public int AG_bLogo;
		public bool AG_bManutenzione;
		public bool AG_bNoHomePage;
		public bool AG_bNoValidating;
		public bool AG_bOttimAdattaTabExtra;
		public bool AG_bOttimAdattaTabMateriale;
		public bool AG_bOttimAdattaTabPezzi;
		public bool AG_bOttimizzazioneArdis;
		public bool AG_bOttimizzazioneArdisRipetDimX;
		public bool AG_bOttimizzazioneArdisRipetDimY;
		public bool AG_bOttimizzazioneArdisRipetDimY5;
		public bool AG_bOttimizzazioneArdisRipetTrasversaliX;
		public bool AG_bOttimizzazioneArdisRipetTrasversaliX2;
		public bool AG_bOttimizzazioneArdisRipetTrasversaliY;
		public bool AG_bPanelLabel;
		public bool AG_bPannelloEditor;
		public bool AG_bPezzoCaricato;
		public bool AG_bPieceParameters;
		public bool AG_bPreviewPrima;
		public bool AG_bRappFontAxis;
		public bool AG_bRepetitionsPieceLabel;
		public bool AG_bRibbonForzature;
		public bool AG_bRicorsivo;
		public bool AG_bRipresaPezzo;
		public bool AG_bSpegnePC;
		public bool AG_bSplitterSimul3D;
		public bool AG_bStampaEtichette;
		public bool AG_bStampaEtichetteDescrBordo;
		public bool AG_bStartSemiAutomatici;
		public bool AG_bTagliLama;
		public bool AG_bTagliRipEditor;
		public bool AG_bTagliRipLister;
		public bool AG_bTipoTagli;
		public bool AG_bUltimoPezzo;
		public bool AG_bUscita;
		public bool AG_bUserRegistry;
		public bool AG_bVisualizzaTagli3D;
		public bool AG_bXmlReport;
		public bool AG_bXmlReportProgramma;
		/// <summary>
		/// Set by the constructor from AG_sFontFamiglia and AG_sFontSize. The bold field may refer
		/// to the very same Font object as the regular one, so disposing one of them also affects
		/// the other.
		/// </summary>
		public Font AG_fontBarraMessaggi;
		public Font AG_fontBarraMessaggiBold;
		public frmListaXml AG_frmListaXml1;
		public int AG_nAltezzaAssiDispositivi;
		public int AG_nAltezzaBarraMessaggi;
		public int AG_nAltezzaRibbon;
		public int AG_nAngoloPosizioneY;
		public int AG_nAngoloPosizioneZ;
		public int AG_nAngoloUp;
		public int AG_nAngoloUpY;
		public int AG_nAngoloUpZ;
		public int AG_nRigaMatriceCaricoTavolaElev;
		public int AG_nRigaMatriceEsecuzione;
		public int AG_nRigaMatriceEsecuzioneTagliMan5;
		public int AG_nRigaPannello;
		public int AG_nRigaPannelloTagliMan;
		public int AG_nRitardoCncOk;
		public int AG_nRitardoIpc;
		public int AG_nRitardoMain;
		public int AG_nSetExecRow;
		public int AG_nSetExecRowRep;
		public int AG_nSplitterDigitale;
		public int AG_nSplitterListe;
		public int AG_nSplitterSimul3D;
		public int AG_nTagliManMax;
		public int AG_nTimerIpcComm;
		public int AG_nTimerIpcSyn;
		public int AG_nTimerMain;
		public int AG_nXmlReportPowerOn;
		public int AG_nXmlReportProg;
		public int AG_nXmlReportRigaEsecuzione;
		public int AG_nXmlReportRigaRipetizEsecuzione;
		public string AG_sAltezzaMaxPannelli;
		public string AG_sDirArdisExport;
		public string AG_sDirErrorsPdf;
		public string AG_sDirEseguibile;
		public string AG_sDirHomePage;
		public string AG_sDirIcone;
		public string AG_sDirManuten;
		public string AG_sDirPannelli;
		public string AG_sDirPieceParameters;
		public string AG_sDistanzaMinimaPinze;
		public string AG_sFileAvvisi;
		public string AG_sFileErrori;
		public string AG_sFinestraCorrez;
		public string AG_sFontFamiglia;
		public string AG_sFontSize;
		public string AG_sFontSizeEtichetta;
		public string AG_sIngombroLama;
		public string AG_sIngombroMinimoStrisciaY;
		public string AG_sIngombroPinzeX;
		public string AG_sIngombroPinzeY;
		public string AG_sInvCarico;
		public string AG_sLamaMotorizzata;
		public string AG_sLarghezzaMaxPannello;
		public string AG_sLarghezzaPannello;
		public string AG_sLunghezzaMaxPannello;
		public string AG_sLunghezzaPannello;
		/// <summary>
		/// AG_sManutenAbil turns on the maintenance file when it equals "1". The numbered
		/// AG_sManutenAbil1 to AG_sManutenAbil10 are parsed as numbers, one per maintenance tag
		/// from 71 to 80, to hide single maintenance buttons.
		/// </summary>
		public string AG_sManutenAbil;
		public string AG_sManutenAbil1;
		public string AG_sManutenAbil10;
		public string AG_sManutenAbil2;
		public string AG_sManutenAbil3;
		public string AG_sManutenAbil4;
		public string AG_sManutenAbil5;
		public string AG_sManutenAbil6;
		public string AG_sManutenAbil7;
		public string AG_sManutenAbil8;
		public string AG_sManutenAbil9;
		public string AG_sNumPann;
		public string AG_sPresenzaLaser;
		public string AG_sRifiloCoda;
		public string AG_sRifiloLongitudinale;
		public string AG_sRifiloPretaglio;
		public string AG_sRifiloSinistroArdis;
		public string AG_sRifiloSuperioreArdis;
		public string AG_sRifiloTrasversale;
		public string AG_sRifiloZeta;
		public string AG_sRotazionePezzo;
		public string AG_sSolcoCorrez;
		public string AG_sSolcoLarghezza;
		public string AG_sSolcoProf;
		public string AG_sSovrapEscl;
		public string AG_sSpessoreLama;
		public string AG_sSpessorePannello;
		public string AG_sSplitInPresa;
		public string AG_sSplitInPresaPrima;
		public string AG_sStepSimulazione;
		public string AG_sTagliRipetuti;
		public string AG_sTavolaElevAbil;
		public string AG_sVelTaglio;

		public Editor _edt;
		public Manutenzione _Manutenzione;
		public ListsManager _listsManager;
		public RalneVo.Password.v2.TpaPassword _pswManager;
		public SimulatorCtrl _simul;
		public Synoptic5 _devicesAndMsgTaglioManuale;
		internal IpcComm _moduleIpcComm;
		public MelvaraDiagnostic _melvaraDiagn;
		public RalneVo.CadLibrary.v2.CadInvokeCOM _compTecnoStd;
		private MxMacHeader _header;
		private double[,] _mxCnfMac;
		public Point[] pinze;
		public bool _loaded;
		public bool _loadedSimul;
		public int _newDocuments;
		public bool _albatrosConnection;
		private bool _debug;
		private bool _offLine;
		public DataObject doCBOptimMaterial;
		public DataObject doCBOptimPart;
		public DataObject doCBOptimExtraPart;
		public SetSystemErrorTextDel SetSystemErrorTextDelegate;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Win32 message number of WM_SETREDRAW.
		/// </summary>
		private const int WM_SETREDRAW = 11;

		// Porta in primo piano la finestra del form: Form.Activate fa la stessa chiamata di sistema
		private static bool SetForegroundWindow(IntPtr hWnd)
		{
			// Control.FromHandle only finds windows that belong to controls of this process. Any
			// other handle, or a control that is not a Form, makes the method return false without
			// activating anything.
			Form form = Control.FromHandle(hWnd) as Form;
			if(form == null)
				return false;
			form.Activate();
			return true;
		}

		/// <summary>
		/// Shorthand that switches the list buttons off by calling enableListButtons with false.
		/// </summary>
		internal void DisableListButtons() { enableListButtons(false); }
		#endregion

		#region Constructor
		/// <summary>
		/// Runs the whole startup in a fixed order: paths, password component, defaults,
		/// configuration, tables, controls, images and final layout. When the password component
		/// cannot be created and the helper executable exists, it closes the form and returns
		/// early, and every later step is skipped.
		/// </summary>
		public BeamMainForm()
		{
			// Cuts the executable path at its last directory separator, so a path ending in
			// \Prog\BeamBoard.exe keeps only the part up to \Prog. If no separator is found, the
			// full path is kept unchanged.
			AG_sDirEseguibile = Application.ExecutablePath;
			int posSlash = AG_sDirEseguibile.LastIndexOf(Path.DirectorySeparatorChar);
			if(posSlash >= 0)
				AG_sDirEseguibile = AG_sDirEseguibile.Substring(0, posSlash);
			// Funzioni must exist and point back to this form before any helper call. Every later
			// step, from AggiungeSep to resource lookups and debug logging, goes through this
			// object.
			Funzioni = new FunzioniGlobali();
			Funzioni.frmMain1 = this;
			Funzioni.AggiungeSep(ref AG_sDirEseguibile);
			// The product, system and report folders each pass through AggiungeSep before file
			// names are appended to them. Every concatenation below relies on that.
			string dir = RalneVo.ClassLibraries.TpaIni.GetDirProduct();
			Funzioni.AggiungeSep(ref dir);
			string dirSist = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
			Funzioni.AggiungeSep(ref dirSist);
			string dirRep = RalneVo.ClassLibraries.TpaIni.GetDirReport();
			Funzioni.AggiungeSep(ref dirRep);
			// The configuration file is looked up in the system folder first. The copy beside the
			// executable is used only when the system copy is missing and the local one exists.
			// When neither exists, the system path is kept, and the file-exists checks further
			// down then fail.
			AG_strFileXml = dirSist + "BeamBoard.Xml";
			if(!File.Exists(AG_strFileXml))
				if(File.Exists(AG_sDirEseguibile + "BeamBoard.Xml"))
					AG_strFileXml = AG_sDirEseguibile + "BeamBoard.Xml";
			// Report file names carry the date as year, month and day, padded to 4, 2 and 2
			// digits, so month 3 becomes "03" and the name always ends with eight digits. This
			// gives one report file and one backup per day in the report folder.
			DateTime nNow = System.DateTime.Now;
			string sNomeFileReport = "BeamBoard_Report_";
			string sYear = nNow.Year.ToString().PadLeft(4, '0');
			string sMonth = nNow.Month.ToString().PadLeft(2, '0');
			string sDay = nNow.Day.ToString().PadLeft(2, '0');
			sNomeFileReport = sNomeFileReport + sYear + sMonth + sDay;
			AG_strFileXmlReport = dirRep + sNomeFileReport + ".Xml";
			AG_strFileXmlReportBackup = dirRep + sNomeFileReport + "_Backup.Xml";
			// Error and warning log names use ToShortDateString with slashes turned into dashes.
			// That format follows the current culture, so the order of the fields depends on
			// regional settings, and separators other than slashes stay as they are.
			AG_sFileErrori = dirRep;
			Funzioni.AggiungeSep(ref AG_sFileErrori);
			AG_sFileErrori = AG_sFileErrori + "BeamBoard_Errori_" + System.DateTime.Today.ToShortDateString().Replace("/","-") + ".Txt";
			AG_sFileAvvisi = dirRep;
			Funzioni.AggiungeSep(ref AG_sFileAvvisi);
			AG_sFileAvvisi = AG_sFileAvvisi + "BeamBoard_Avvisi_" + System.DateTime.Today.ToShortDateString().Replace("/","-") + ".Txt";
			// Copied once at construction. As a bool this is a value copy, so later changes to
			// Program.AlbatrosConnection are not seen through this field.
			this._albatrosConnection = Program.AlbatrosConnection;
			// The numbered ScriveDebug calls mark each stage reached when AG_bDebug is on. They
			// run 1 to 25 in order, with 131 between 13 and 14, so the last number logged shows
			// where startup stopped.
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 1, 0, "", "", "", 1, AG_sLingua, false);
			// Creating the password component gates the rest of startup. On success construction
			// continues. On failure, if the helper executable exists, the helper processes are
			// restarted and the constructor ends; if it does not exist, the original error is
			// rethrown.
			try
			{
				this._pswManager = new RalneVo.Password.v2.TpaPassword();
			}
			catch(Exception eAccKey)
			{
				// Every running process named TpaPass32 or HookMe is killed before the restart.
				// The reverse loop is only an iteration order; it visits each element once.
				Process[] p = Process.GetProcessesByName("TpaPass32");
				if(p.Length >= 1)
				{
					for(int i = p.Length - 1; i >= 0; i--)
						p[i].Kill();
				}
				p = Process.GetProcessesByName("HookMe");
				if(p.Length >= 1)
				{
					for(int i = p.Length - 1; i >= 0; i--)
						p[i].Kill();
				}
				// TpaPass32.exe is looked for in the executable folder reported by TpaIni. When
				// the file is absent, the bare throw further down rethrows the original exception
				// and keeps its stack trace.
				string sProgPzzElements = RalneVo.ClassLibraries.TpaIni.GetDirExe();
				Funzioni.AggiungeSep(ref sProgPzzElements);
				sProgPzzElements += @"TpaPass32.exe";
				if(File.Exists(sProgPzzElements))
				{
					// The helper is started through the shell with the runas verb, which asks
					// Windows for elevation. If the prompt is declined, Start throws, and that new
					// exception leaves the catch block in place of the original one.
					Process procPz = new Process();
					procPz.StartInfo.FileName = sProgPzzElements;
					procPz.StartInfo.UseShellExecute = true;
					procPz.StartInfo.Verb = "runas";
					procPz.Start();
					// Waits one second, then shows resource string 336 in a modal message box. The
					// helper keeps running until the user dismisses the box.
					Thread.Sleep(1000);
					string sMsg = "";
					Funzioni.RisorsaStringa(336, AG_sLingua, out sMsg);
					MessageBox.Show(sMsg);
					// After the message, the same two process names are killed again, so no
					// instance started a moment ago is left running.
					p = Process.GetProcessesByName("TpaPass32");
					if(p.Length >= 1)
					{
						for(int i = p.Length - 1; i >= 0; i--)
							p[i].Kill();
					}
					p = Process.GetProcessesByName("HookMe");
					if(p.Length >= 1)
					{
						for(int i = p.Length - 1; i >= 0; i--)
							p[i].Kill();
					}
					// fine
					this.Close();
					// Logs the original exception's message and stack trace. The return then ends
					// the constructor, leaving every later initialization step undone,
					// InitializeComponent included.
					Funzioni.ScriveDebug("BeamMainForm", 1, 0, "_pswManager-" + eAccKey.Message.ToString() + eAccKey.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
					return;
				}
				throw;
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 2, 0, "", "", "", 1, AG_sLingua, false);
			// Hard-coded defaults for heights, delays, timer intervals, folders and machine
			// parameters are assigned before LeggeXml runs. Any value the configuration supplies
			// therefore replaces them, while unconfigured values keep these numbers.
			AG_nAltezzaAssiDispositivi	= 237;
			AG_nRitardoCncOk			= 0;
			AG_nRitardoIpc				= 0;
			AG_nRitardoMain				= 0;
			AG_nTimerIpcComm			= 100;
			AG_nTimerIpcSyn				= 150;
			AG_nTimerMain				= 250;
			AG_nRigaMatriceCaricoTavolaElev = 52;

			// Panel and export folders are built under the product folder, the two Ardis folders
			// are fixed absolute paths, and the icon, home-page, maintenance and piece-parameter
			// folders sit under the system folder.
			AG_sDirPannelli				= dir;
			Funzioni.AggiungeSep(ref AG_sDirPannelli);
			AG_sDirArdis				= @"C:\Ardis\Settings";
			Funzioni.AggiungeSep(ref AG_sDirArdis);
			AG_sDirArdisConf			= @"C:\Ardis";
			Funzioni.AggiungeSep(ref AG_sDirArdisConf);
			AG_sDirArdisExport			= dir + @"Export";
			Funzioni.AggiungeSep(ref AG_sDirArdisExport);
			AG_sDirErrorsPdf			= dir;
			Funzioni.AggiungeSep(ref AG_sDirErrorsPdf);
			AG_sDirIcone				= dirSist + "Icone";
			Funzioni.AggiungeSep(ref AG_sDirIcone);
			AG_sDirHomePage				= dirSist + "HomePage";
			Funzioni.AggiungeSep(ref AG_sDirHomePage);
			// The maintenance folder is tried first under the spelling Manteinance. Only when that
			// folder is missing does the path switch to Maintenance, and at this point that second
			// folder is neither checked nor created.
			AG_sDirManuten				= dirSist + "Manteinance";
			Funzioni.AggiungeSep(ref AG_sDirManuten);
			if(!Directory.Exists(AG_sDirManuten))
			{
				AG_sDirManuten = dirSist + "Maintenance";
				Funzioni.AggiungeSep(ref AG_sDirManuten);
			}
			AG_sDirPieceParameters		= dirSist + "PieceParameters";
			Funzioni.AggiungeSep(ref AG_sDirPieceParameters);
			
			AG_sImmagineManuten			= "";
			AG_sLarghezzaPannello		= "2000";
			AG_sLunghezzaPannello		= "1500";
			AG_sPresenzaLaser			= "1";
			AG_sLarghezzaMaxPannello	= "5000";
			AG_sLunghezzaMaxPannello	= "3000";
			AG_sAltezzaMaxPannelli		= "100";
			AG_sDistanzaMinimaPinze		= "1000";
			AG_sIngombroPinzeX			= "0";
			AG_sIngombroPinzeY			= "0";
			AG_sIngombroLama			= "0";
			AG_sIngombroMinimoStrisciaY	= "0";

			AG_sSpessorePannello		= "20";
			AG_sTagliRipetuti			= "0";
			AG_sNumPann					= "1";
			AG_sVelTaglio				= "15";
			AG_sInvCarico				= "0";
			AG_sSovrapEscl				= "0";
			AG_sRifiloCoda				= "0";
			AG_sRifiloPretaglio			= "8";
			AG_sRifiloLongitudinale		= "10";
			AG_sRifiloTrasversale		= "5";
			AG_sRifiloZeta				= "2";
			AG_sRifiloSuperioreArdis	= "0";
			AG_sRifiloSinistroArdis		= "0";
			AG_nSplitterListe			= 1010;
			AG_nSplitterSimul3D			= 1010;
			AG_bSplitterSimul3D			= false;
			AG_nSplitterDigitale		= 512;
			AG_nAltezzaBarraMessaggi	= 29;
			AG_nAltezzaRibbon			= 175;
			AG_sStepSimulazione			= "2";
			AG_sFontFamiglia			= "Microsoft Sans Serif";
			AG_sFontSize				= "9.75";
			AG_sFontSizeEtichetta		= "24";
			AG_bXmlReportProgramma		= false;

			// Debug logging is switched off here. Checkpoints after this line log only if a
			// configuration read turns AG_bDebug back on; checkpoints 1 and 2 above depended on
			// the value the field had before.
			AG_bDebug					= false;
			AG_bPreviewPrima			= true;
			AG_bUserRegistry			= false;
			AG_bXmlReport				= true;
			AG_bIpc						= true;
			AG_sRotazionePezzo			= "603";
			AG_bForzaRotazionePezzo		= false;
			AG_bChiudeArdis				= false;
			AG_bCaricaParametriMacchina = true;
			AG_bPanelLabel				= false;
			AG_bRepetitionsPieceLabel	= false;

			// LeggeXml reports through bCreaXml whether a second pass is needed, and the result of
			// that second call is not checked again. When no second pass is needed and the file
			// exists, it is copied to BeamBoard_Backup.Xml in the system folder. Any older backup
			// is deleted first, because File.Copy without the overwrite flag fails when the target
			// exists.
			bool bCreaXml;
			LeggeXml(null, out bCreaXml);
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 3, 0, "", "", "", 1, AG_sLingua, false);
			if(bCreaXml)
				LeggeXml(null, out bCreaXml);
			else
			{
				if(File.Exists(AG_strFileXml))
				{
					Funzioni.AggiungeSep(ref dirSist);
					string percorsobackup = dirSist + "BeamBoard_Backup.Xml";
					if(File.Exists(percorsobackup))
						File.Delete(percorsobackup);
					File.Copy(AG_strFileXml, percorsobackup);
				}
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 4, 0, "", "", "", 1, AG_sLingua, false);
			// CaricaParametriMacchina runs unconditionally once the configuration has been read,
			// whatever AG_bCaricaParametriMacchina holds at that point.
			CaricaParametriMacchina();
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 5, 0, "", "", "", 1, AG_sLingua, false);
			// Lettura file xml delle manutenzioni:
			if(AG_sManutenAbil == "1")
			{
				// When the maintenance folder chosen earlier is missing, the path falls back to
				// Maintenance under the system folder and that folder is created. CreateDirectory
				// does nothing if the folder already exists, and its return value is not used.
				string DirectoryReportOUt = AG_sDirManuten;
				Funzioni.AggiungeSep(ref DirectoryReportOUt);
				if(!Directory.Exists(DirectoryReportOUt))
				{
					AG_sDirManuten = dirSist + "Maintenance";
					Funzioni.AggiungeSep(ref AG_sDirManuten);
					DirectoryReportOUt = AG_sDirManuten;
					Funzioni.AggiungeSep(ref DirectoryReportOUt);
					DirectoryInfo di = Directory.CreateDirectory(DirectoryReportOUt);
				}
				// The file name prefers BeamBoardMantenaince.Xml when that file exists, and
				// otherwise uses BeamBoardMaintenance.Xml. A folder that holds only the second
				// file therefore reads that one, and a folder holding both reads the first.
				AG_strFileXmlManuten = DirectoryReportOUt + "BeamBoardMantenaince.Xml";
				if(!File.Exists(DirectoryReportOUt + "BeamBoardMantenaince.Xml"))
				{
					AG_strFileXmlManuten = DirectoryReportOUt + "BeamBoardMaintenance.Xml";
				}
				// In this code AG_aManutenzione is created only on this path, as an empty list.
				// LeggeXmlManutenzione runs only when the chosen file exists, so a missing file
				// leaves the list empty and the defaults further down fill it.
				AG_aManutenzione = new ArrayList();
				if(File.Exists(AG_strFileXmlManuten))
				{
					LeggeXmlManutenzione(null);
				}
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 6, 0, "", "", "", 1, AG_sLingua, false);
			// lettura file xml dei pieceParameters
			string sAppDir = AG_sDirPieceParameters;
			// Piece parameters are turned on only when the folder, BeamBoardPieceParameters.Xml
			// and its .xmlng companion all exist. In that case the XML is read,
			// Program.OptiErrors4 is replaced by a new object loaded from the .xmlng file, and
			// AG_bPieceParameters is set. Otherwise the flag keeps its previous value.
			Funzioni.AggiungeSep(ref sAppDir);
			AG_strFileXmlPieceParameters = sAppDir + "BeamBoardPieceParameters.Xml";
			if(Directory.Exists(sAppDir) && File.Exists(AG_strFileXmlPieceParameters) && File.Exists(sAppDir + "BeamBoardPieceParameters.xmlng"))
			{
				LeggeXmlPieceParameters(null);
				Program.OptiErrors4 = new RalneVo.OptiCutterBase.OptiErrors();
				Program.OptiErrors4.LoadFileError4(sAppDir + "BeamBoardPieceParameters.xmlng");
				AG_bPieceParameters = true;
			}

			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 7, 0, "", "", "", 1, AG_sLingua, false);
			// lettura file xml report
			if(AG_bXmlReport)
			{
				// The daily report follows the same pattern as the configuration: a second read
				// when bCreaXml is set, otherwise a backup copy that replaces the previous one.
				// ScriveXmlReportOnStart runs in both cases, after any backup has been taken, and
				// the whole block is skipped when AG_bXmlReport is false.
				LeggeXmlReport(null, out bCreaXml);
				if(bCreaXml)
					LeggeXmlReport(null, out bCreaXml);
				else
				{
					if(File.Exists(AG_strFileXmlReport))
					{
						if(File.Exists(AG_strFileXmlReportBackup))
							File.Delete(AG_strFileXmlReportBackup);
						File.Copy(AG_strFileXmlReport, AG_strFileXmlReportBackup);
					}
				}
				ScriveXmlReportOnStart();
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 8, 0, "", "", "", 1, AG_sLingua, false);

			#region Lettura lingua da confGeneral

			// The ini language always overwrites AG_sLingua, including a value LeggeXml may have
			// set. Every resource lookup from here on uses it, while checkpoints logged earlier
			// used the previous value.
			string sLingua = RalneVo.ClassLibraries.TpaIni.GetIniStringInSection("Tpa", "Language", "");
			AG_sLingua = sLingua;

			#endregion

			/*	Lettura degli stForzatura relative ai tasti della tastiera virtuale.
				
				Pagina 1:
					Riga 1:
						btnTastiFunP1R2F3 - Cut Panel
						btnTastiFunP1R1F6 - Choose Machine
						btnTastiFunP1R1F7 - Shuttle BW
						btnTastiFunP1R1F9 - Shuttle FW
						btnTastiFunP1R2F5 - Clamps movement
						btnTastiFunP1R2F2 - Close program
						btnTastiFunNewP1R1F7 - PlcSw

					Riga 2:
						btnTastiFunP1R1F5 - PC
						btnTastiFunP1R2F4 - Calibrate CNC
						btnTastiFunP1R1F8 - Leave Machine
						btnTastiFunP1R4F7 - Push Pannel 2D
						btnTastiFunP1R4F6 - Pull Pannel 3D
						btnTastiFunNewP1R2F6 - TrappolaBW
						btnTastiFunNewP1R2F7 - TrappolaFW

					Riga 3:
						btnTastiFunP1R2F6 - Table
						btnTastiFunP1R3F4 - Left waste belt
						btnTastiFunP1R1F3 - Reset
						btnTastiFunNewP1R3F4 - VentosePoggiaPezzo

					Riga 4:
						btnTastiFunP1R2F8 - Aspiration Base
						btnTastiFunP1R2F9 - Aspiration Knives
						btnTastiFunP1R3F2 - Aspiration Plant
						btnTastiFunP1R3F3 - Vacuum Cups Lifting Spline Y
						btnTastiFunP1R3F5 - Priority Shuttle
						btnTastiFunP1R4F2 - Enable / Disable Gantry
						btnTastiFunP1R4F5 - Asse X zone zero

					Riga 5:
						btnTastiFunP1R4F3 - Grab sheet from purchasing zone
						btnTastiFunP1R4F4 - Goto diagonal point
						btnTastiFunP2R1F2 - Extra Plants
						btnTastiFunP2R1F3 - Knives vs Grabs
						btnTastiFunP2R1F4 - Modify settings
						btnTastiFunP2R1F5 - Vacuum Cup Management Plant
						btnTastiFunNewP1R5F7 - Vacum Cups
			*/ 
			if(AG_aForzature.Count <= 0)
			{
				//Pagina 1 Riga 1:
				AG_dtPerdeConfigurazione = DateTime.Now;
				// With no configured forcing entries, 29 defaults are built for page 1: six in row
				// 1, five in row 2, four in row 3 and seven each in rows 4 and 5. Rows 1 to 3 use
				// type 0 and carry a bitmap text; rows 4 and 5 use type 1 and have none. Each
				// entry is a new object, reset before its fields are set.
				stForzatura forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 1;
				forzp1r1.nColonna = 1;
				// Button names do not follow grid positions: row 1, column 1 is bound to
				// btnTastiFunP1R2F3. The same name is listed for that position in the rename table
				// of the else branch, and the two must stay in step.
				forzp1r1.sNomeTasto = "btnTastiFunP1R2F3";
				forzp1r1.nTipo = 0;
				// sTag ends up as the button's Tag. sMsg is parsed with Convert.ToInt32 as a
				// resource number for the caption in the binding loop after InitializeComponent,
				// so it must stay numeric.
				forzp1r1.sTag = "8";
				forzp1r1.sMsg = "1273";
				forzp1r1.sBmp = "10 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 1;
				forzp1r1.nColonna = 2;
				forzp1r1.sNomeTasto = "btnTastiFunP1R1F6";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "3";
				forzp1r1.sMsg = "1266";
				forzp1r1.sBmp = "5 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 1;
				forzp1r1.nColonna = 3;
				forzp1r1.sNomeTasto = "btnTastiFunP1R1F7";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "4";
				forzp1r1.sMsg = "1274";
				forzp1r1.sBmp = "6 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 1;
				forzp1r1.nColonna = 4;
				forzp1r1.sNomeTasto = "btnTastiFunP1R1F9";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "7";
				forzp1r1.sMsg = "1272";
				forzp1r1.sBmp = "8 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 1;
				forzp1r1.nColonna = 5;
				forzp1r1.sNomeTasto = "btnTastiFunP1R2F5";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "10";
				forzp1r1.sMsg = "1268";
				forzp1r1.sBmp = "12 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 1;
				forzp1r1.nColonna = 6;
				forzp1r1.sNomeTasto = "btnTastiFunP1R2F2";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "5";
				forzp1r1.sMsg = "1271";
				forzp1r1.sBmp = "9 -";
				AG_aForzature.Add(forzp1r1);
  
				//Pagina 1 Riga 2:
				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 2;
				forzp1r1.nColonna = 1;
				forzp1r1.sNomeTasto = "btnTastiFunP1R1F5";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "2";
				forzp1r1.sMsg = "1267";
				forzp1r1.sBmp = "4 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 2;
				forzp1r1.nColonna = 2;
				forzp1r1.sNomeTasto = "btnTastiFunP1R2F4";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "9";
				forzp1r1.sMsg = "1276";
				forzp1r1.sBmp = "11 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 2;
				forzp1r1.nColonna = 3;
				forzp1r1.sNomeTasto = "btnTastiFunP1R1F8";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "6";
				forzp1r1.sMsg = "1270";
				forzp1r1.sBmp = "7 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 2;
				forzp1r1.nColonna = 4;
				forzp1r1.sNomeTasto = "btnTastiFunP1R4F7";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "26";
				forzp1r1.sMsg = "1280";
				forzp1r1.sBmp = "30 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 2;
				forzp1r1.nColonna = 5;
				forzp1r1.sNomeTasto = "btnTastiFunP1R4F6";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "25";
				forzp1r1.sMsg = "1279";
				forzp1r1.sBmp = "29 -";
				AG_aForzature.Add(forzp1r1);

				//Pagina 1 Riga 3:
				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 3;
				forzp1r1.nColonna = 1;
				forzp1r1.sNomeTasto = "btnTastiFunP1R2F6";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "11";
				forzp1r1.sMsg = "1284";
				forzp1r1.sBmp = "13 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 3;
				forzp1r1.nColonna = 2;
				forzp1r1.sNomeTasto = "btnTastiFunP1R3F4";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "17";
				forzp1r1.sMsg = "1289";
				forzp1r1.sBmp = "15 -";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 3;
				forzp1r1.nColonna = 3;
				forzp1r1.sNomeTasto = "btnTastiFunP1R1F3";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "1";
				forzp1r1.sMsg = "1269";
				// This is the only default entry whose bitmap text is STEP rather than a number
				// followed by a dash.
				forzp1r1.sBmp = "STEP";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 3;
				forzp1r1.nColonna = 4;
				forzp1r1.sNomeTasto = "btnTastiFunNewP1R3F4";
				forzp1r1.nTipo = 0;
				forzp1r1.sTag = "12";
				forzp1r1.sMsg = "1297";
				forzp1r1.sBmp = "14 -";
				AG_aForzature.Add(forzp1r1);

				//Pagina 1 Riga 4:
				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 4;
				forzp1r1.nColonna = 1;
				forzp1r1.sNomeTasto = "btnTastiFunP1R2F8";
				// From row 4 on, the defaults use type 1 and leave sBmp as it is after Resetta.
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "13";
				forzp1r1.sMsg = "1285";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 4;
				forzp1r1.nColonna = 2;
				forzp1r1.sNomeTasto = "btnTastiFunP1R2F9";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "14";
				forzp1r1.sMsg = "1286";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 4;
				forzp1r1.nColonna = 3;
				forzp1r1.sNomeTasto = "btnTastiFunP1R3F2";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "15";
				forzp1r1.sMsg = "1287";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 4;
				forzp1r1.nColonna = 4;
				forzp1r1.sNomeTasto = "btnTastiFunP1R3F3";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "16";
				forzp1r1.sMsg = "1288";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 4;
				forzp1r1.nColonna = 5;
				forzp1r1.sNomeTasto = "btnTastiFunP1R3F5";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "18";
				forzp1r1.sMsg = "1290";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 4;
				forzp1r1.nColonna = 6;
				forzp1r1.sNomeTasto = "btnTastiFunP1R4F2";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "22";
				forzp1r1.sMsg = "1282";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 4;
				forzp1r1.nColonna = 7;
				forzp1r1.sNomeTasto = "btnTastiFunP1R4F5";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "21";
				forzp1r1.sMsg = "1281";
				AG_aForzature.Add(forzp1r1);

				//Pagina 1 Riga 5:
				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 5;
				forzp1r1.nColonna = 1;
				forzp1r1.sNomeTasto = "btnTastiFunP1R4F3";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "23";
				forzp1r1.sMsg = "1277";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 5;
				forzp1r1.nColonna = 2;
				forzp1r1.sNomeTasto = "btnTastiFunP1R4F4";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "24";
				forzp1r1.sMsg = "1278";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 5;
				forzp1r1.nColonna = 3;
				forzp1r1.sNomeTasto = "btnTastiFunP2R1F2";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "27";
				forzp1r1.sMsg = "1291";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 5;
				forzp1r1.nColonna = 4;
				forzp1r1.sNomeTasto = "btnTastiFunP2R1F3";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "28";
				forzp1r1.sMsg = "1292";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 5;
				forzp1r1.nColonna = 5;
				forzp1r1.sNomeTasto = "btnTastiFunP2R1F4";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "29";
				forzp1r1.sMsg = "1293";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 5;
				forzp1r1.nColonna = 6;
				forzp1r1.sNomeTasto = "btnTastiFunP2R1F5";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "30";
				forzp1r1.sMsg = "1294";
				AG_aForzature.Add(forzp1r1);

				forzp1r1 = new stForzatura();
				forzp1r1.Resetta();
				forzp1r1.nPagina = 1;
				forzp1r1.nRiga = 5;
				forzp1r1.nColonna = 7;
				forzp1r1.sNomeTasto = "btnTastiFunNewP1R5F7";
				forzp1r1.nTipo = 1;
				forzp1r1.sTag = "31";
				forzp1r1.sMsg = "1298";
				AG_aForzature.Add(forzp1r1);
			}
			else
			{
				// When entries came from the configuration, only sNomeTasto is rewritten, chosen
				// by page 1 plus row and column, and every other field is kept. Entries on other
				// pages, or with a row or column outside 1 to 7, keep the name they had. For
				// example, page 1, row 2, column 6 becomes btnTastiFunNewP1R2F6.
				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura forzp = (stForzatura)AG_aForzature[i];
					if(forzp.nPagina == 1)
					{
						if(forzp.nRiga == 1)
						{
							if(forzp.nColonna == 1)
							{
								forzp.sNomeTasto = "btnTastiFunP1R2F3";
								// The changed entry is stored back in the list. If stForzatura is
								// a value type, the cast produced a copy, and without this
								// assignment the new name would be lost.
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 2)
							{
								forzp.sNomeTasto = "btnTastiFunP1R1F6";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 3)
							{
								forzp.sNomeTasto = "btnTastiFunP1R1F7";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 4)
							{
								forzp.sNomeTasto = "btnTastiFunP1R1F9";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 5)
							{
								forzp.sNomeTasto = "btnTastiFunP1R2F5";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 6)
							{
								forzp.sNomeTasto = "btnTastiFunP1R2F2";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 7)
							{
								// Column 7 of row 1 has a name here but no default entry, so that
								// position is filled only from the configuration.
								forzp.sNomeTasto = "btnTastiFunNewP1R1F7";
								AG_aForzature[i] = forzp;
							}
						}
						else if(forzp.nRiga == 2)
						{
							if(forzp.nColonna == 1)
							{
								forzp.sNomeTasto = "btnTastiFunP1R1F5";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 2)
							{
								forzp.sNomeTasto = "btnTastiFunP1R2F4";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 3)
							{
								forzp.sNomeTasto = "btnTastiFunP1R1F8";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 4)
							{
								forzp.sNomeTasto = "btnTastiFunP1R4F7";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 5)
							{
								forzp.sNomeTasto = "btnTastiFunP1R4F6";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 6)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R2F6";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 7)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R2F7";
								AG_aForzature[i] = forzp;
							}
						}
						else if(forzp.nRiga == 3)
						{
							if(forzp.nColonna == 1)
							{
								forzp.sNomeTasto = "btnTastiFunP1R2F6";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 2)
							{
								forzp.sNomeTasto = "btnTastiFunP1R3F4";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 3)
							{
								forzp.sNomeTasto = "btnTastiFunP1R1F3";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 4)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R3F4";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 5)
							{
								// Row 3 columns 5 to 7, and all of rows 6 and 7, map to
								// btnTastiFunNew names that the default table never uses. They
								// apply only to entries read from the configuration.
								forzp.sNomeTasto = "btnTastiFunNewP1R3F5";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 6)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R3F6";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 7)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R3F7";
								AG_aForzature[i] = forzp;
							}
						}
						else if(forzp.nRiga == 4)
						{
							if(forzp.nColonna == 1)
							{
								forzp.sNomeTasto = "btnTastiFunP1R2F8";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 2)
							{
								forzp.sNomeTasto = "btnTastiFunP1R2F9";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 3)
							{
								forzp.sNomeTasto = "btnTastiFunP1R3F2";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 4)
							{
								forzp.sNomeTasto = "btnTastiFunP1R3F3";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 5)
							{
								forzp.sNomeTasto = "btnTastiFunP1R3F5";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 6)
							{
								forzp.sNomeTasto = "btnTastiFunP1R4F2";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 7)
							{
								forzp.sNomeTasto = "btnTastiFunP1R4F5";
								AG_aForzature[i] = forzp;
							}
						}
						else if(forzp.nRiga == 5)
						{
							if(forzp.nColonna == 1)
							{
								forzp.sNomeTasto = "btnTastiFunP1R4F3";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 2)
							{
								forzp.sNomeTasto = "btnTastiFunP1R4F4";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 3)
							{
								forzp.sNomeTasto = "btnTastiFunP2R1F2";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 4)
							{
								forzp.sNomeTasto = "btnTastiFunP2R1F3";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 5)
							{
								forzp.sNomeTasto = "btnTastiFunP2R1F4";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 6)
							{
								forzp.sNomeTasto = "btnTastiFunP2R1F5";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 7)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R5F7";
								AG_aForzature[i] = forzp;
							}
						}
						else if(forzp.nRiga == 6)
						{
							if(forzp.nColonna == 1)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R6F1";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 2)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R6F2";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 3)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R6F3";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 4)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R6F4";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 5)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R6F5";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 6)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R6F6";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 7)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R6F7";
								AG_aForzature[i] = forzp;
							}
						}
						else if(forzp.nRiga == 7)
						{
							if(forzp.nColonna == 1)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R7F1";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 2)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R7F2";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 3)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R7F3";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 4)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R7F4";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 5)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R7F5";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 6)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R7F6";
								AG_aForzature[i] = forzp;
							}
							else if(forzp.nColonna == 7)
							{
								forzp.sNomeTasto = "btnTastiFunNewP1R7F7";
								AG_aForzature[i] = forzp;
							}
						}
					}
				}
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 9, 0, "", "", "", 1, AG_sLingua, false);

			/*	Lettura degli stManualeAsse relative ai tasti della pagina manuale assi.
				
				Riga 1:
					btnManualCommands1 - Asse nr. 1
					btnManualCommands2 - Asse nr. 2
			*/ 
			if(AG_aManualeAssi.Count <= 0)
			{
				//Riga 1:
				stManualeAsse manuAss = new stManualeAsse();
				// The default axis table holds two axes in row 1, labelled LabelAsse1 and
				// LabelAsse2 and bound to matrix rows 1 and 2. Both have nPsw set to 1.
				manuAss.Resetta();
				manuAss.nIndice		= 1;
				manuAss.nRiga		= 1;
				manuAss.nColonna	= 1;
				manuAss.sNomeLabel	= "LabelAsse1";
				manuAss.nRigaMatriceGpl = 1;
				manuAss.sMsg		= "1";
				// Only the first axis gets 1 for nRBAssoluto and nRBStep; the second gets 0 for
				// both.
				manuAss.nRBAssoluto = 1;
				manuAss.nRBStep		= 1;
				manuAss.nPsw		= 1;
				AG_aManualeAssi.Add(manuAss);

				manuAss = new stManualeAsse();
				manuAss.Resetta();
				manuAss.nIndice		= 2;
				manuAss.nRiga		= 1;
				manuAss.nColonna	= 2;
				manuAss.sNomeLabel	= "LabelAsse2";
				manuAss.nRigaMatriceGpl = 2;
				manuAss.sMsg		= "2";
				manuAss.nRBAssoluto = 0;
				manuAss.nRBStep		= 0;
				manuAss.nPsw		= 1;
				AG_aManualeAssi.Add(manuAss);

			}
			else
			{
				// Configured axes get their label name from list position alone, so index 0
				// becomes LabelAsse1 and index 4 becomes LabelAsse5, whatever nIndice or the row
				// and column hold.
				for(int i = 0; i < AG_aManualeAssi.Count; i++)
				{
					stManualeAsse manuAss = (stManualeAsse)AG_aManualeAssi[i];
					manuAss.sNomeLabel = "LabelAsse" + (i + 1).ToString();
					AG_aManualeAssi[i] = manuAss;
				}
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 10, 0, "", "", "", 1, AG_sLingua, false);

			/*	Lettura dei aRibbonForzature, descrizioni del ribbon forzature 
				Scorre gli aRibbonForzature
				Pagina 1 descrizione - "Cut panels" packs 2
				Pagina 2 descrizione - "Cut strip" packs 2
				Pagina 3 descrizione - "Logistics forcing" packs 15
				Pagina 4 descrizione - "Working plane forcings" packs 15 
				Pagina 5 descrizione - "I/O Forcing" packs 15 
				Pagina 6 descrizione - "Tools forcing" packs 15
			*/ 
			string sStabilimento = "";
			// Default ribbon pages 1 to 6 are all type 0. Pages 1 and 2 get 2 forcing buttons and
			// pages 3 to 6 get 15. Descriptions come from resource strings 97, 98, 100, 99, 101
			// and 102 in page order. Unlike the other tables, configured entries are left
			// untouched.
			if(AG_aRibbonForzature.Count <= 0)
			{
				stRibbonForzatura forzPag1;
				forzPag1 = new stRibbonForzatura();
				forzPag1.Resetta();
				forzPag1.nPagina = 1;
				forzPag1.nTipo = 0;
				forzPag1.nPulsantiForzature = 2;
				// sStabilimento is a scratch buffer reused for every resource lookup from here to
				// the end of the constructor. Each RisorsaStringa call overwrites it before it is
				// read.
				Funzioni.RisorsaStringa(97, AG_sLingua, out sStabilimento);
				forzPag1.sDescr = sStabilimento;
				AG_aRibbonForzature.Add(forzPag1);

				forzPag1 = new stRibbonForzatura();
				forzPag1.Resetta();
				forzPag1.nPagina = 2;
				forzPag1.nTipo = 0;
				forzPag1.nPulsantiForzature = 2;
				Funzioni.RisorsaStringa(98, AG_sLingua, out sStabilimento);
				forzPag1.sDescr = sStabilimento;
				AG_aRibbonForzature.Add(forzPag1);

				forzPag1 = new stRibbonForzatura();
				forzPag1.Resetta();
				forzPag1.nPagina = 3;
				forzPag1.nTipo = 0;
				forzPag1.nPulsantiForzature = 15;
				Funzioni.RisorsaStringa(100, AG_sLingua, out sStabilimento);
				forzPag1.sDescr = sStabilimento;
				AG_aRibbonForzature.Add(forzPag1);

				forzPag1 = new stRibbonForzatura();
				forzPag1.Resetta();
				forzPag1.nPagina = 4;
				forzPag1.nTipo = 0;
				forzPag1.nPulsantiForzature = 15;
				Funzioni.RisorsaStringa(99, AG_sLingua, out sStabilimento);
				forzPag1.sDescr = sStabilimento;
				AG_aRibbonForzature.Add(forzPag1);

				forzPag1 = new stRibbonForzatura();
				forzPag1.Resetta();
				forzPag1.nPagina = 5;
				forzPag1.nTipo = 0;
				forzPag1.nPulsantiForzature = 15;
				Funzioni.RisorsaStringa(101, AG_sLingua, out sStabilimento);
				forzPag1.sDescr = sStabilimento;
				AG_aRibbonForzature.Add(forzPag1);

				forzPag1 = new stRibbonForzatura();
				forzPag1.Resetta();
				forzPag1.nPagina = 6;
				forzPag1.nTipo = 0;
				forzPag1.nPulsantiForzature = 15;
				Funzioni.RisorsaStringa(102, AG_sLingua, out sStabilimento);
				forzPag1.sDescr = sStabilimento;
				AG_aRibbonForzature.Add(forzPag1);
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 11, 0, "", "", "", 1, AG_sLingua, false);
			/*
					Lettura dei aManutenzione, descrizioni relative ai tasti della pagina manutenzione.
					
					Riga 1:
						btnTastiManR1C1
						btnTastiManR1C5
					
					Riga 2
						btnTastiManR2C1
						btnTastiManR2C5
						...
				*/ 
			if(AG_aManutenzione != null)
			{
				// Maintenance setup runs only when the list was created above. The defaults are
				// ten buttons in columns 1 and 5 of rows 1 to 5, with tags 71 to 80 and messages
				// 271 to 280, going down column 1 first and then column 5.
				if(AG_aManutenzione.Count <= 0)
				{
					stManutenzione manut;
					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 1;
					manut.nColonna = 1;
					manut.sNomeTasto = "btnTastiManR1C1";
					manut.sTag = "71";
					manut.sMsg = "271";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 2;
					manut.nColonna = 1;
					manut.sNomeTasto = "btnTastiManR2C1";
					manut.sTag = "72";
					manut.sMsg = "272";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 3;
					manut.nColonna = 1;
					manut.sNomeTasto = "btnTastiManR3C1";
					manut.sTag = "73";
					manut.sMsg = "273";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 4;
					manut.nColonna = 1;
					manut.sNomeTasto = "btnTastiManR4C1";
					manut.sTag = "74";
					manut.sMsg = "274";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 5;
					manut.nColonna = 1;
					manut.sNomeTasto = "btnTastiManR5C1";
					manut.sTag = "75";
					manut.sMsg = "275";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 1;
					manut.nColonna = 5;
					manut.sNomeTasto = "btnTastiManR1C5";
					manut.sTag = "76";
					manut.sMsg = "276";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 2;
					manut.nColonna = 5;
					manut.sNomeTasto = "btnTastiManR2C5";
					manut.sTag = "77";
					manut.sMsg = "277";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 3;
					manut.nColonna = 5;
					manut.sNomeTasto = "btnTastiManR3C5";
					manut.sTag = "78";
					manut.sMsg = "278";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 4;
					manut.nColonna = 5;
					manut.sNomeTasto = "btnTastiManR4C5";
					manut.sTag = "79";
					manut.sMsg = "279";
					AG_aManutenzione.Add(manut);

					manut = new stManutenzione();
					manut.Resetta();
					manut.nRiga = 5;
					manut.nColonna = 5;
					manut.sNomeTasto = "btnTastiManR5C5";
					manut.sTag = "80";
					manut.sMsg = "280";
					AG_aManutenzione.Add(manut);
				}
				else
				{
					// Configured entries are renamed btnTastiManR followed by the row, C and the
					// column, for rows and columns 1 to 7. For example, row 6, column 2 gives
					// btnTastiManR6C2, and positions outside that range keep their name.
					for(int i = 0; i < AG_aManutenzione.Count; i++)
					{
						stManutenzione manut = (stManutenzione)AG_aManutenzione[i];
						if(manut.nRiga == 1)
						{
							if(manut.nColonna == 1)
							{
								manut.sNomeTasto = "btnTastiManR1C1";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 2)
							{
								manut.sNomeTasto = "btnTastiManR1C2";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 3)
							{
								manut.sNomeTasto = "btnTastiManR1C3";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 4)
							{
								manut.sNomeTasto = "btnTastiManR1C4";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 5)
							{
								manut.sNomeTasto = "btnTastiManR1C5";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 6)
							{
								manut.sNomeTasto = "btnTastiManR1C6";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 7)
							{
								manut.sNomeTasto = "btnTastiManR1C7";
								AG_aManutenzione[i] = manut;
							}
						}
						else if(manut.nRiga == 2)
						{
							if(manut.nColonna == 1)
							{
								manut.sNomeTasto = "btnTastiManR2C1";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 2)
							{
								manut.sNomeTasto = "btnTastiManR2C2";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 3)
							{
								manut.sNomeTasto = "btnTastiManR2C3";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 4)
							{
								manut.sNomeTasto = "btnTastiManR2C4";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 5)
							{
								manut.sNomeTasto = "btnTastiManR2C5";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 6)
							{
								manut.sNomeTasto = "btnTastiManR2C6";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 7)
							{
								manut.sNomeTasto = "btnTastiManR2C7";
								AG_aManutenzione[i] = manut;
							}
						}
						else if(manut.nRiga == 3)
						{
							if(manut.nColonna == 1)
							{
								manut.sNomeTasto = "btnTastiManR3C1";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 2)
							{
								manut.sNomeTasto = "btnTastiManR3C2";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 3)
							{
								manut.sNomeTasto = "btnTastiManR3C3";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 4)
							{
								manut.sNomeTasto = "btnTastiManR3C4";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 5)
							{
								manut.sNomeTasto = "btnTastiManR3C5";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 6)
							{
								manut.sNomeTasto = "btnTastiManR3C6";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 7)
							{
								manut.sNomeTasto = "btnTastiManR3C7";
								AG_aManutenzione[i] = manut;
							}
						}
						else if(manut.nRiga == 4)
						{
							if(manut.nColonna == 1)
							{
								manut.sNomeTasto = "btnTastiManR4C1";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 2)
							{
								manut.sNomeTasto = "btnTastiManR4C2";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 3)
							{
								manut.sNomeTasto = "btnTastiManR4C3";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 4)
							{
								manut.sNomeTasto = "btnTastiManR4C4";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 5)
							{
								manut.sNomeTasto = "btnTastiManR4C5";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 6)
							{
								manut.sNomeTasto = "btnTastiManR4C6";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 7)
							{
								manut.sNomeTasto = "btnTastiManR4C7";
								AG_aManutenzione[i] = manut;
							}
						}
						else if(manut.nRiga == 5)
						{
							if(manut.nColonna == 1)
							{
								manut.sNomeTasto = "btnTastiManR5C1";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 2)
							{
								manut.sNomeTasto = "btnTastiManR5C2";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 3)
							{
								manut.sNomeTasto = "btnTastiManR5C3";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 4)
							{
								manut.sNomeTasto = "btnTastiManR5C4";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 5)
							{
								manut.sNomeTasto = "btnTastiManR5C5";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 6)
							{
								manut.sNomeTasto = "btnTastiManR5C6";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 7)
							{
								manut.sNomeTasto = "btnTastiManR5C7";
								AG_aManutenzione[i] = manut;
							}
						}
						else if(manut.nRiga == 6)
						{
							if(manut.nColonna == 1)
							{
								manut.sNomeTasto = "btnTastiManR6C1";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 2)
							{
								manut.sNomeTasto = "btnTastiManR6C2";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 3)
							{
								manut.sNomeTasto = "btnTastiManR6C3";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 4)
							{
								manut.sNomeTasto = "btnTastiManR6C4";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 5)
							{
								manut.sNomeTasto = "btnTastiManR6C5";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 6)
							{
								manut.sNomeTasto = "btnTastiManR6C6";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 7)
							{
								manut.sNomeTasto = "btnTastiManR6C7";
								AG_aManutenzione[i] = manut;
							}
						}
						else if(manut.nRiga == 7)
						{
							if(manut.nColonna == 1)
							{
								manut.sNomeTasto = "btnTastiManR7C1";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 2)
							{
								manut.sNomeTasto = "btnTastiManR7C2";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 3)
							{
								manut.sNomeTasto = "btnTastiManR7C3";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 4)
							{
								manut.sNomeTasto = "btnTastiManR7C4";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 5)
							{
								manut.sNomeTasto = "btnTastiManR7C5";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 6)
							{
								manut.sNomeTasto = "btnTastiManR7C6";
								AG_aManutenzione[i] = manut;
							}
							else if(manut.nColonna == 7)
							{
								manut.sNomeTasto = "btnTastiManR7C7";
								AG_aManutenzione[i] = manut;
							}
						}
					}
				}
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 12, 0, "", "", "", 1, AG_sLingua, false);
			if(AG_sFontFamiglia != "" && AG_sFontSize != "")
			{
				AG_fontBarraMessaggi = new Font(AG_sFontFamiglia, (float)Convert.ToDouble(AG_sFontSize));
				if(Convert.ToDouble(AG_sFontSize) < 9)
					AG_fontBarraMessaggiBold = new Font(AG_sFontFamiglia, (float)Convert.ToDouble(AG_sFontSize), FontStyle.Bold);
				else
					AG_fontBarraMessaggiBold = AG_fontBarraMessaggi;
			}
			else
			{
				// Without a configured font, the system default font is used, its size truncated
				// to whole points and written back as a string. A default of 8.25 points becomes
				// "8", and since 8 is below 9 a separate bold font is created.
				AG_sFontFamiglia	= SystemFonts.DefaultFont.Name.ToString();
				AG_sFontSize		= Convert.ToString(Math.Truncate((double)SystemFonts.DefaultFont.SizeInPoints));
				AG_fontBarraMessaggi = new Font(AG_sFontFamiglia, (float)Convert.ToDouble(AG_sFontSize));
				if(Convert.ToDouble(AG_sFontSize) < 9)
					AG_fontBarraMessaggiBold = new Font(AG_sFontFamiglia, (float)Convert.ToDouble(AG_sFontSize), FontStyle.Bold);
				else
					AG_fontBarraMessaggiBold = AG_fontBarraMessaggi;
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 13, 0, "", "", "", 1, AG_sLingua, false);
			// InitBeamEditor runs before InitializeComponent and InitBeamEditor5 after it, both
			// only when AG_bPreviewPrima is set. Moving either call across InitializeComponent
			// changes whether the designer controls exist when it runs.
			if(AG_bPreviewPrima)
				InitBeamEditor();
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 131, 0, "", "", "", 1, AG_sLingua, false);
			// Designer controls exist only from here on. Every access to form controls below
			// depends on this call.
			InitializeComponent();
			// A LogoSplash.jpg in the system folder becomes the splash logo before the splash is
			// shown. Progress then moves through 10, 20 and 80 as the main initialization steps
			// run, and the splash closes before the first ribbon tab is selected.
			string appDir = dirSist + "LogoSplash.jpg";
			if(File.Exists(appDir))
				RalneVo.SplashAbout.v2.SplashScreen.ExternalLogo = Image.FromFile(appDir);
			RalneVo.SplashAbout.v2.SplashScreen.Show();
			RalneVo.SplashAbout.v2.SplashScreen.Status = "Initialize General Component ...";
			RalneVo.SplashAbout.v2.SplashScreen.Progress = 10;
			if(AG_bPreviewPrima)
				InitBeamEditor5();
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 14, 0, "", "", "", 1, AG_sLingua, false);
			tabOptim.Enabled			= false;
			btnOptim.Enabled			= false;
			RalneVo.SplashAbout.v2.SplashScreen.Status = "Initialize Tpa Component ...";
			RalneVo.SplashAbout.v2.SplashScreen.Progress = 20;
			InitializeTpaComponents();
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 15, 0, "", "", "", 1, AG_sLingua, false);
			RalneVo.SplashAbout.v2.SplashScreen.Status = "Initialize Toolbar Commands ...";
			RalneVo.SplashAbout.v2.SplashScreen.Progress = 80;
			InitToolbarCommands();
			this.ribbonControl1.Font	= AG_fontBarraMessaggi;
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 16, 0, "", "", "", 1, AG_sLingua, false);
			RalneVo.SplashAbout.v2.SplashScreen.Close();
			// After the machine tab is selected, the tab-change handler is called directly with
			// null sender and arguments, so it must work without them.
			this.ribbonControl1.SelectedRibbonTabItem = this.TabMachine;
			this.ribbonControl1_SelectedRibbonTabChanged(null, null);
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 17, 0, "", "", "", 1, AG_sLingua, false);

			#region Lettura risorse stringa

			// Captions and tooltips come from numbered resource strings in AG_sLingua. Several
			// numbers serve more than one control: 175 is used for btnNewList, btnNew and
			// btnNuovoOttim, and 189 for all six forcing bars.
			Funzioni.RisorsaStringa(175, AG_sLingua, out sStabilimento); btnNewList.Text = sStabilimento;
			Funzioni.RisorsaStringa(176, AG_sLingua, out sStabilimento); btnOpenList.Text = sStabilimento;
			Funzioni.RisorsaStringa(177, AG_sLingua, out sStabilimento); btnCloseList.Text = sStabilimento;
			Funzioni.RisorsaStringa(178, AG_sLingua, out sStabilimento); btnSaveList.Text = sStabilimento;
			Funzioni.RisorsaStringa(179, AG_sLingua, out sStabilimento); btnSaveListAs.Text = sStabilimento;
			Funzioni.RisorsaStringa(186, AG_sLingua, out sStabilimento); this.ribbonBar1.Text = sStabilimento;
			Funzioni.RisorsaStringa(187, AG_sLingua, out sStabilimento); this.ribbonBar7.Text = sStabilimento;
			Funzioni.RisorsaStringa(188, AG_sLingua, out sStabilimento); this.ribClipBoard.Text = sStabilimento;
			Funzioni.RisorsaStringa(181, AG_sLingua, out sStabilimento); btnCutLines.Text = sStabilimento; btnCutLines.Tooltip = sStabilimento;
			Funzioni.RisorsaStringa(182, AG_sLingua, out sStabilimento); btnCopyLines.Text = sStabilimento; btnCopyLines.Tooltip = sStabilimento;
			Funzioni.RisorsaStringa(183, AG_sLingua, out sStabilimento); btnPasteLines.Text = sStabilimento; btnPasteLines.Tooltip = sStabilimento;
			Funzioni.RisorsaStringa(184, AG_sLingua, out sStabilimento); btnAddLineBefore.Text = sStabilimento; btnAddLineBefore.Tooltip = sStabilimento;
			Funzioni.RisorsaStringa(185, AG_sLingua, out sStabilimento); btnAddLineAfter.Text = sStabilimento; btnAddLineAfter.Tooltip = sStabilimento;
			Funzioni.RisorsaStringa(357, AG_sLingua, out sStabilimento); this.rbCutsMan.Text = sStabilimento;
			Funzioni.RisorsaStringa(358, AG_sLingua, out sStabilimento); this.btnCutsManForward.Text = sStabilimento;
			Funzioni.RisorsaStringa(359, AG_sLingua, out sStabilimento); this.btnCutsManBack.Text = sStabilimento;
			Funzioni.RisorsaStringa(189, AG_sLingua, out sStabilimento); this.rbForcing1.Text = sStabilimento;
			Funzioni.RisorsaStringa(189, AG_sLingua, out sStabilimento); this.rbForcing2.Text = sStabilimento;
			Funzioni.RisorsaStringa(189, AG_sLingua, out sStabilimento); this.rbForcing3.Text = sStabilimento;
			Funzioni.RisorsaStringa(189, AG_sLingua, out sStabilimento); this.rbForcing4.Text = sStabilimento;
			Funzioni.RisorsaStringa(189, AG_sLingua, out sStabilimento); this.rbForcing5.Text = sStabilimento;
			Funzioni.RisorsaStringa(189, AG_sLingua, out sStabilimento); this.rbForcing6.Text = sStabilimento;
			Funzioni.RisorsaStringa(175, AG_sLingua, out sStabilimento); btnNew.Text = sStabilimento;
			Funzioni.RisorsaStringa(176, AG_sLingua, out sStabilimento); btnOpen.Text = sStabilimento;
			Funzioni.RisorsaStringa(178, AG_sLingua, out sStabilimento); btnSave.Text = sStabilimento;
			Funzioni.RisorsaStringa(179, AG_sLingua, out sStabilimento); btnSaveAs.Text = sStabilimento;
			Funzioni.RisorsaStringa(177, AG_sLingua, out sStabilimento); btnClose.Text = sStabilimento;
			Funzioni.RisorsaStringa(194, AG_sLingua, out sStabilimento); this.RibFile.Text = sStabilimento;
			Funzioni.RisorsaStringa(191, AG_sLingua, out sStabilimento); btnTagli.Text = sStabilimento;
			Funzioni.RisorsaStringa(192, AG_sLingua, out sStabilimento); btnTagliRip.Text = sStabilimento;
			Funzioni.RisorsaStringa(284, AG_sLingua, out sStabilimento); btnSemiAut.Text = sStabilimento;
			Funzioni.RisorsaStringa(196, AG_sLingua, out sStabilimento); this.rbTagliRip.Text = sStabilimento;
			Funzioni.RisorsaStringa(190, AG_sLingua, out sStabilimento); btnLaser.Text = sStabilimento;
			Funzioni.RisorsaStringa(195, AG_sLingua, out sStabilimento); this.rbLaser.Text = sStabilimento;
			Funzioni.RisorsaStringa(18, AG_sLingua, out sStabilimento); this.ribbonBar4.Text = sStabilimento;
			Funzioni.RisorsaStringa(193, AG_sLingua, out sStabilimento); btnTabPezzi.Text = sStabilimento;
			Funzioni.RisorsaStringa(197, AG_sLingua, out sStabilimento); this.rbLaserSimul.Text = sStabilimento;
			Funzioni.RisorsaStringa(199, AG_sLingua, out sStabilimento); this.ribbonBar2.Text = sStabilimento;
			Funzioni.RisorsaStringa(200, AG_sLingua, out sStabilimento); buttonItem27.Text = sStabilimento;
			Funzioni.RisorsaStringa(201, AG_sLingua, out sStabilimento); buttonItem21.Text = sStabilimento;
			Funzioni.RisorsaStringa(202, AG_sLingua, out sStabilimento); this.rbEnable.Text = sStabilimento;
			Funzioni.RisorsaStringa(186, AG_sLingua, out sStabilimento); this.ribbonBar6.Text = sStabilimento;
			Funzioni.RisorsaStringa(208, AG_sLingua, out sStabilimento); this.btnSimulFront.Tooltip = sStabilimento;
			Funzioni.RisorsaStringa(207, AG_sLingua, out sStabilimento); this.btnSimulUp.Tooltip = sStabilimento;
			Funzioni.RisorsaStringa(203, AG_sLingua, out sStabilimento); this.ribBarSimulaView.Text = sStabilimento;
			Funzioni.RisorsaStringa(205, AG_sLingua, out sStabilimento); this.ribbonBar3.Text = sStabilimento;
			Funzioni.RisorsaStringa(175, AG_sLingua, out sStabilimento); btnNuovoOttim.Text = sStabilimento;
			Funzioni.RisorsaStringa(176, AG_sLingua, out sStabilimento); btnApreOttim.Text = sStabilimento;
			Funzioni.RisorsaStringa(204, AG_sLingua, out sStabilimento); btnSalvaOttim.Text = sStabilimento;
			Funzioni.RisorsaStringa(179, AG_sLingua, out sStabilimento); btnSalvaOttim5.Text = sStabilimento;
			Funzioni.RisorsaStringa(264, AG_sLingua, out sStabilimento); btnImport.Text = sStabilimento;
			Funzioni.RisorsaStringa(299, AG_sLingua, out sStabilimento); btnOptimCut.Text = sStabilimento;
			Funzioni.RisorsaStringa(300, AG_sLingua, out sStabilimento); btnOptimCopy.Text = sStabilimento;
			Funzioni.RisorsaStringa(301, AG_sLingua, out sStabilimento); btnOptimPaste.Text = sStabilimento;

			#endregion

			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 18, 0, "", "", "", 1, AG_sLingua, false);
			// Binds each forcing entry to the panel control whose Name equals sNomeTasto. The
			// first match gets its caption and tooltip from RisorsaStringa2 using sMsg, takes sTag
			// as its Tag and is made visible; entries with no matching control are skipped. The
			// matched control is cast to ButtonX, and Convert.ToInt32 throws on an sMsg that is
			// not a number.
			for(int nIndex = 0; nIndex < AG_aForzature.Count; nIndex++)
			{
				stForzatura forzPag1 = (stForzatura)AG_aForzature[nIndex];
				for(int i = 0; i < _Forzature.panel.Controls.Count; i++)
				{
					if(_Forzature.panel.Controls[i].Name == forzPag1.sNomeTasto)
					{
						Funzioni.RisorsaStringa2(Convert.ToInt32(forzPag1.sMsg), AG_sLingua, out sStabilimento);
						DevComponents.DotNetBar.ButtonX appBtn;
						appBtn = (DevComponents.DotNetBar.ButtonX)_Forzature.panel.Controls[i];
						appBtn.Text = sStabilimento;
						appBtn.Tooltip = sStabilimento;
						_Forzature.panel.Controls[i].Tag = forzPag1.sTag;
						_Forzature.panel.Controls[i].Visible = true;
						break;
					}
				}
			}
			// Maintenance buttons are bound the same way, with captions from RisorsaStringa3. This
			// happens only when both the maintenance control and the maintenance list exist.
			if(_Manutenzione != null && AG_aManutenzione != null)
			{
				for(int nIndex = 0; nIndex < AG_aManutenzione.Count; nIndex++)
				{
					stManutenzione manut = (stManutenzione)AG_aManutenzione[nIndex];
					for(int i = 0; i < _Manutenzione.panel.Controls.Count; i++)
					{
						if(_Manutenzione.panel.Controls[i].Name == manut.sNomeTasto)
						{
							//Escludo i tasti manutenzione con valore disabilitazione
							bool bEscludiManutenzione = false;
							double dManutenSimulMacchina = 0;
							// Tags 71 to 80 each check AG_sManutenAbil1 to 10 in order. A value
							// that parses as a number and is negative, or within 0.001 of zero as
							// judged by Funzioni.Uguale, excludes the button. For example, "0" or
							// "-1" hides the tag 73 button, while "5" or text that does not parse
							// keeps it. Other tags are never excluded.
							switch(manut.sTag)
							{
								case "71":
									if(double.TryParse(AG_sManutenAbil1, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "72":
									if(double.TryParse(AG_sManutenAbil2, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "73":
									if(double.TryParse(AG_sManutenAbil3, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "74":
									if(double.TryParse(AG_sManutenAbil4, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "75":
									if(double.TryParse(AG_sManutenAbil5, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "76":
									if(double.TryParse(AG_sManutenAbil6, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "77":
									if(double.TryParse(AG_sManutenAbil7, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "78":
									if(double.TryParse(AG_sManutenAbil8, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "79":
									if(double.TryParse(AG_sManutenAbil9, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
								case "80":
									if(double.TryParse(AG_sManutenAbil10, out dManutenSimulMacchina) &&
										(dManutenSimulMacchina < 0 || Funzioni.Uguale(dManutenSimulMacchina, 0, 0.001)))
										bEscludiManutenzione = true;
									break;
							}
							// An excluded button keeps the state InitializeComponent gave it. The
							// break also ends the search, so a second control with the same name
							// would not be bound either.
							if(bEscludiManutenzione)
								break;
							Funzioni.RisorsaStringa3(Convert.ToInt32(manut.sMsg), AG_sLingua, out sStabilimento);
							DevComponents.DotNetBar.ButtonX appBtn;
							appBtn = (DevComponents.DotNetBar.ButtonX)_Manutenzione.panel.Controls[i];
							appBtn.Text = sStabilimento;
							appBtn.Tooltip = sStabilimento;
							_Manutenzione.panel.Controls[i].Tag = manut.sTag;
							_Manutenzione.panel.Controls[i].Visible = true;
							break;
						}
					}
				}
			}
			#region Lettura di varie proprietà del form principale dal file BeamBoard.xml

			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 19, 0, "", "", "", 1, AG_sLingua, false);
			// LeggeXml5 reads further form settings once the controls exist. The assignments right
			// after it then fix AG_sSplitInPresa to LISTER and reset AG_sDirPannelli to the
			// product folder, whatever the file held.
			LeggeXml5(null);
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 20, 0, "", "", "", 1, AG_sLingua, false);
			AG_sSplitInPresa = "LISTER";
			AG_sDirPannelli = RalneVo.ClassLibraries.TpaIni.GetDirProduct();
			Funzioni.AggiungeSep(ref AG_sDirPannelli);
			
			// The height of the axes-and-devices dock comes from AG_nAltezzaAssiDispositivi, which
			// is 237 unless the configuration changed it.
			dockSite4.Height = AG_nAltezzaAssiDispositivi;
			
			// For cut mode, "0" checks btnTagli, "1" checks btnTagliRip, and "2" checks btnSemiAut
			// only when AG_sPresenzaLaser is "1". Any other value, including "2" without the
			// laser, leaves the three check states as the designer set them.
			if(AG_sTagliRipetuti == "0")
			{
				btnTagli.Checked		= true;
				btnTagliRip.Checked		= false;
				btnSemiAut.Checked		= false;
			}
			else if(AG_sTagliRipetuti == "1")
			{
				btnTagli.Checked		= false;
				btnTagliRip.Checked		= true;
				btnSemiAut.Checked		= false;
			}
			else if(AG_sTagliRipetuti == "2" && AG_sPresenzaLaser == "1")
			{
				btnTagli.Checked		= false;
				btnTagliRip.Checked		= false;
				btnSemiAut.Checked		= true;
			}
			// This test looks only at "2", without the laser check. Semi-automatic mode therefore
			// always clears the three simulation tooltips and titles the simulation bar with
			// resource 186, while any other mode uses resource 197 for both the tooltips and the
			// title.
			if(AG_sTagliRipetuti == "2")
			{
				//Se tagli semiautomatici tolgo i tooltip dei tasti per avvio, pausa e stop della simul5
				this.btnSimul5.Tooltip		= "";
				this.btnSimul5Pause.Tooltip	= "";
				this.btnSimul5Stop.Tooltip	= "";
				Funzioni.RisorsaStringa(186, AG_sLingua, out sStabilimento);
				rbLaserSimul.Text = sStabilimento;
			}
			else
			{
				Funzioni.RisorsaStringa(197, AG_sLingua, out sStabilimento);
				this.btnSimul5.Tooltip		= sStabilimento;
				this.btnSimul5Pause.Tooltip	= sStabilimento;
				this.btnSimul5Stop.Tooltip	= sStabilimento;
				this.rbLaserSimul.Text		= sStabilimento;
			}
			
			// Automatic overflow is off on all six forcing bars when AG_bRibbonForzature is set,
			// and on otherwise.
			rbForcing1.AutoOverflowEnabled	= !AG_bRibbonForzature;
			rbForcing2.AutoOverflowEnabled	= !AG_bRibbonForzature;
			rbForcing3.AutoOverflowEnabled	= !AG_bRibbonForzature;
			rbForcing4.AutoOverflowEnabled	= !AG_bRibbonForzature;
			rbForcing5.AutoOverflowEnabled	= !AG_bRibbonForzature;
			rbForcing6.AutoOverflowEnabled	= !AG_bRibbonForzature;

			// the entry with nPagina 1 to 6 lays out rbForcing5, 4, 3, 2, 1, 6, the bar it fills (9.cs, 15.cs)
			DevComponents.DotNetBar.RibbonBar[] aRbForcing = { rbForcing5, rbForcing4, rbForcing3, rbForcing2, rbForcing1, rbForcing6 };
			// Pages outside 1 to 6 are ignored. Type 0 gives a horizontal, top-aligned bar and any
			// other type a vertical, middle-aligned one. Every default page has type 0, so only
			// configured pages can turn vertical, and when several entries name the same page the
			// last one decides.
			for(int nIndex = 0; nIndex < AG_aRibbonForzature.Count; nIndex++)
			{
				stRibbonForzatura ribForz = (stRibbonForzatura)AG_aRibbonForzature[nIndex];
				if(ribForz.nPagina < 1 || ribForz.nPagina > aRbForcing.Length)
					continue;
				DevComponents.DotNetBar.RibbonBar rbPag = aRbForcing[ribForz.nPagina - 1];
				if(ribForz.nTipo == 0)
				{
					rbPag.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Horizontal;
					rbPag.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Top;
				}
				else
				{
					rbPag.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
					rbPag.VerticalItemAlignment = DevComponents.DotNetBar.eVerticalItemsAlignment.Middle;
				}
			}
			// All six ribbon bars share AG_nItemSpacingRF as their item spacing, and all six
			// gcForcing containers share AG_nItemSpacingGC; both are 1 unless the configuration
			// changed them.
			rbForcing1.ItemSpacing			= AG_nItemSpacingRF;
			rbForcing2.ItemSpacing			= AG_nItemSpacingRF;
			rbForcing3.ItemSpacing			= AG_nItemSpacingRF;
			rbForcing4.ItemSpacing			= AG_nItemSpacingRF;
			rbForcing5.ItemSpacing			= AG_nItemSpacingRF;
			rbForcing6.ItemSpacing			= AG_nItemSpacingRF;

			gcForcing1.ItemSpacing			= AG_nItemSpacingGC;
			gcForcing2.ItemSpacing			= AG_nItemSpacingGC;
			gcForcing3.ItemSpacing			= AG_nItemSpacingGC;
			gcForcing4.ItemSpacing			= AG_nItemSpacingGC;
			gcForcing5.ItemSpacing			= AG_nItemSpacingGC;
			gcForcing6.ItemSpacing			= AG_nItemSpacingGC;

			#endregion
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 21, 0, "", "", "", 1, AG_sLingua, false);
			// For the start-button image, the home-page folder is searched for the first .jpg,
			// then .png, then .bmp whose upper-cased name contains HOME. A later extension is
			// scanned only when the earlier ones found nothing. GetFiles returns names in no
			// guaranteed order, so with two matching files of one kind either may be picked;
			// nothing changes when the folder is missing or no file matches.
			string sFilepng = "";
			bool bTrovat = false;
			string sDirInput = AG_sDirHomePage;
			Funzioni.AggiungeSep(ref sDirInput);
			if(Directory.Exists(sDirInput))
			{
				DirectoryInfo nfold = new DirectoryInfo(sDirInput);
				foreach (FileInfo NextFile in nfold.GetFiles("*.jpg"))
				{
					if(NextFile.Name.ToUpperInvariant().IndexOf("HOME") >= 0)
					{
						sFilepng = NextFile.Name;
						bTrovat = true;
						break;
					}
				}
				if(!bTrovat)
				{
					nfold = new DirectoryInfo(sDirInput);
					foreach (FileInfo NextFile in nfold.GetFiles("*.png"))
					{
						if(NextFile.Name.ToUpperInvariant().IndexOf("HOME") >= 0)
						{
							sFilepng = NextFile.Name;
							bTrovat = true;
							break;
						}
					}
				}
				if(!bTrovat)
				{
					nfold = new DirectoryInfo(sDirInput);
					foreach (FileInfo NextFile in nfold.GetFiles("*.bmp"))
					{
						if(NextFile.Name.ToUpperInvariant().IndexOf("HOME") >= 0)
						{
							sFilepng = NextFile.Name;
							bTrovat = true;
							break;
						}
					}

				}
				if(bTrovat)
				{
					// MainPreview.LoadBMP receives the folder plus the matched file name, whatever
					// the extension of that file.
					Bitmap logo = MainPreview.LoadBMP(sDirInput + sFilepng);
					this.office2007StartButton1.Image = logo;
				}
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 22, 0, "", "", "", 1, AG_sLingua, false);
			// The start-up background image is found the same way, matching ACCENSIONE or START
			// instead of HOME, and is set on superTabControl1. A file whose name holds both HOME
			// and START would serve as both images.
			string sFilepngAccensione = "";
			bool bTrovatAccensione = false;
			if(Directory.Exists(sDirInput))
			{
				DirectoryInfo nfold = new DirectoryInfo(sDirInput);
				foreach (FileInfo NextFile in nfold.GetFiles("*.jpg"))
				{
					if(NextFile.Name.ToUpperInvariant().IndexOf("ACCENSIONE") >= 0 ||
						NextFile.Name.ToUpperInvariant().IndexOf("START") >= 0)
					{
						sFilepngAccensione = NextFile.Name;
						bTrovatAccensione = true;
						break;
					}
				}
				if(!bTrovatAccensione)
				{
					nfold = new DirectoryInfo(sDirInput);
					foreach (FileInfo NextFile in nfold.GetFiles("*.png"))
					{
						if(NextFile.Name.ToUpperInvariant().IndexOf("ACCENSIONE") >= 0||
							NextFile.Name.ToUpperInvariant().IndexOf("START") >= 0)
						{
							sFilepngAccensione = NextFile.Name;
							bTrovatAccensione = true;
							break;
						}
					}
				}
				if(!bTrovatAccensione)
				{
					nfold = new DirectoryInfo(sDirInput);
					foreach (FileInfo NextFile in nfold.GetFiles("*.bmp"))
					{
						if(NextFile.Name.ToUpperInvariant().IndexOf("ACCENSIONE") >= 0 ||
							NextFile.Name.ToUpperInvariant().IndexOf("START") >= 0)
						{
							sFilepngAccensione = NextFile.Name;
							bTrovatAccensione = true;
							break;
						}
					}
				}
				if(bTrovatAccensione)
				{
					Bitmap logoAcc = MainPreview.LoadBMP(sDirInput + sFilepngAccensione);
					this.superTabControl1.BackgroundImage = logoAcc;
				}
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 23, 0, "", "", "", 1, AG_sLingua, false);
			// For localized button images, a file qualifies only when its upper-cased name
			// contains space, dash, space and the language code, as in "Lister - ENU.png" for ENU.
			// Within one extension, every qualifying file is examined without stopping, so the
			// last file matching a keyword wins. Png files are searched only when no jpg qualified
			// at all, and bmp only when neither did, even if those qualifying files matched no
			// keyword.
			bool bTrovatBtn = false;
			//variabili bottoni
			string sFilepngBtnLister = "";
			bool bTrovatBtnLister = false;
			string sFilepngBtnEditor = "";
			bool bTrovatBtnEditor = false;
			string sFilepngBtnDiagn = "";
			bool bTrovatBtnDiagn = false;
			string sFilepngBtnManual = "";
			bool bTrovatBtnManual = false;
			string sFilepngBtnForcing = "";
			bool bTrovatBtnForcing = false;
			string sFilepngBtnSimul = "";
			bool bTrovatBtnSimul = false;
			string sFilepngBtnOptimizer = "";
			bool bTrovatBtnOptimizer = false;
			string sFilepngBtnEspul = "";
			bool bTrovatBtnEspul = false;
			if(Directory.Exists(sDirInput))
			{
				DirectoryInfo nfold = new DirectoryInfo(sDirInput);
				foreach (FileInfo NextFile in nfold.GetFiles("*.jpg"))
				{
					//Se la condizione è verificata allora prendo questa lingua altrimenti mantengo inglese
					if(NextFile.Name.ToUpperInvariant().IndexOf(" - " + AG_sLingua.ToUpperInvariant()) >= 0)
					{
						if(NextFile.Name.ToUpperInvariant().IndexOf("LISTER") >= 0)
						{
							sFilepngBtnLister = NextFile.Name;
							bTrovatBtnLister = true;
						}
						if(NextFile.Name.ToUpperInvariant().IndexOf("EDITOR") >= 0)
						{
							sFilepngBtnEditor = NextFile.Name;
							bTrovatBtnEditor = true;
						}
						if(NextFile.Name.ToUpperInvariant().IndexOf("DIAGNOSTIC") >= 0)
						{
							sFilepngBtnDiagn = NextFile.Name;
							bTrovatBtnDiagn = true;
						}
						if(NextFile.Name.ToUpperInvariant().IndexOf("MANUAL") >= 0)
						{
							sFilepngBtnManual = NextFile.Name;
							bTrovatBtnManual = true;
						}
						if(NextFile.Name.ToUpperInvariant().IndexOf("FORCING") >= 0)
						{
							sFilepngBtnForcing = NextFile.Name;
							bTrovatBtnForcing = true;
						}
						// The 3D keyword is a plain substring test, so any qualifying name
						// containing 3D anywhere is taken for the simulator button; one file can
						// also match several keywords at once.
						if(NextFile.Name.ToUpperInvariant().IndexOf("3D") >= 0)
						{
							sFilepngBtnSimul = NextFile.Name;
							bTrovatBtnSimul = true;
						}
						if(NextFile.Name.ToUpperInvariant().IndexOf("OPTIMIZER") >= 0)
						{
							sFilepngBtnOptimizer = NextFile.Name;
							bTrovatBtnOptimizer = true;
						}
						// Either SPEGNIMENTO or TURNOFF in the name selects the image for the exit
						// button.
						if(NextFile.Name.ToUpperInvariant().IndexOf("SPEGNIMENTO") >= 0 ||
							NextFile.Name.ToUpperInvariant().IndexOf("TURNOFF") >= 0)
						{
							sFilepngBtnEspul = NextFile.Name;
							bTrovatBtnEspul = true;
						}
						sLingua = AG_sLingua;
						bTrovatBtn = true;
					}
				}
				if(!bTrovatBtn)
				{
					nfold = new DirectoryInfo(sDirInput);
					foreach (FileInfo NextFile in nfold.GetFiles("*.png"))
					{
						if(NextFile.Name.ToUpperInvariant().IndexOf(" - " + AG_sLingua.ToUpperInvariant()) >= 0)
						{
							if(NextFile.Name.ToUpperInvariant().IndexOf("LISTER") >= 0)
							{
								sFilepngBtnLister = NextFile.Name;
								bTrovatBtnLister = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("EDITOR") >= 0)
							{
								sFilepngBtnEditor = NextFile.Name;
								bTrovatBtnEditor = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("DIAGNOSTIC") >= 0)
							{
								sFilepngBtnDiagn = NextFile.Name;
								bTrovatBtnDiagn = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("MANUAL") >= 0)
							{
								sFilepngBtnManual = NextFile.Name;
								bTrovatBtnManual = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("FORCING") >= 0)
							{
								sFilepngBtnForcing = NextFile.Name;
								bTrovatBtnForcing = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("3D") >= 0)
							{
								sFilepngBtnSimul = NextFile.Name;
								bTrovatBtnSimul = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("OPTIMIZER") >= 0)
							{
								sFilepngBtnOptimizer = NextFile.Name;
								bTrovatBtnOptimizer = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("SPEGNIMENTO") >= 0 ||
								NextFile.Name.ToUpperInvariant().IndexOf("TURNOFF") >= 0)
							{
								sFilepngBtnEspul = NextFile.Name;
								bTrovatBtnEspul = true;
							}
							sLingua = AG_sLingua;
							bTrovatBtn = true;
						}
					}
				}
				if(!bTrovatBtn)
				{
					nfold = new DirectoryInfo(sDirInput);
					foreach (FileInfo NextFile in nfold.GetFiles("*.bmp"))
					{
						if(NextFile.Name.ToUpperInvariant().IndexOf(" - " + AG_sLingua.ToUpperInvariant()) >= 0)
						{
							if(NextFile.Name.ToUpperInvariant().IndexOf("LISTER") >= 0)
							{
								sFilepngBtnLister = NextFile.Name;
								bTrovatBtnLister = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("EDITOR") >= 0)
							{
								sFilepngBtnEditor = NextFile.Name;
								bTrovatBtnEditor = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("DIAGNOSTIC") >= 0)
							{
								sFilepngBtnDiagn = NextFile.Name;
								bTrovatBtnDiagn = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("MANUAL") >= 0)
							{
								sFilepngBtnManual = NextFile.Name;
								bTrovatBtnManual = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("FORCING") >= 0)
							{
								sFilepngBtnForcing = NextFile.Name;
								bTrovatBtnForcing = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("3D") >= 0)
							{
								sFilepngBtnSimul = NextFile.Name;
								bTrovatBtnSimul = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("OPTIMIZER") >= 0)
							{
								sFilepngBtnOptimizer = NextFile.Name;
								bTrovatBtnOptimizer = true;
							}
							if(NextFile.Name.ToUpperInvariant().IndexOf("SPEGNIMENTO") >= 0 ||
								NextFile.Name.ToUpperInvariant().IndexOf("TURNOFF") >= 0)
							{
								sFilepngBtnEspul = NextFile.Name;
								bTrovatBtnEspul = true;
							}
							sLingua = AG_sLingua;
							bTrovatBtn = true;
						}
					}
				}
				// Each found image is loaded with MainPreview.LoadBMP, and its tooltip is set from
				// a resource string: lister 97, editor 98, diagnostics 100, manual 99, forcing
				// 101, simulator 102, optimizer 103 and exit 104. The first six numbers match the
				// default ribbon page descriptions, and the forcing image goes on btnForcing5.
				if(bTrovatBtn)
				{
					if(bTrovatBtnLister)
					{
						Bitmap logoBtn = MainPreview.LoadBMP(sDirInput + sFilepngBtnLister);
						this.btnLister.Image = logoBtn;
						string sApp = "";
						Funzioni.RisorsaStringa(97, AG_sLingua, out sApp);
						this.btnLister.Tooltip = sApp;
					}
					if(bTrovatBtnEditor)
					{
						Bitmap logoBtn = MainPreview.LoadBMP(sDirInput + sFilepngBtnEditor);
						this.btnEditor.Image = logoBtn;
						string sApp = "";
						Funzioni.RisorsaStringa(98, AG_sLingua, out sApp);
						this.btnEditor.Tooltip = sApp;
					}
					if(bTrovatBtnDiagn)
					{
						Bitmap logoBtn = MainPreview.LoadBMP(sDirInput + sFilepngBtnDiagn);
						this.btnDiagn.Image = logoBtn;
						string sApp = "";
						Funzioni.RisorsaStringa(100, AG_sLingua, out sApp);
						this.btnDiagn.Tooltip = sApp;
					}
					if(bTrovatBtnManual)
					{
						Bitmap logoBtn = MainPreview.LoadBMP(sDirInput + sFilepngBtnManual);
						this.btnManual.Image = logoBtn;
						string sApp = "";
						Funzioni.RisorsaStringa(99, AG_sLingua, out sApp);
						this.btnManual.Tooltip = sApp;
					}
					if(bTrovatBtnForcing)
					{
						Bitmap logoBtn = MainPreview.LoadBMP(sDirInput + sFilepngBtnForcing);
						this.btnForcing5.Image = logoBtn;
						string sApp = "";
						Funzioni.RisorsaStringa(101, AG_sLingua, out sApp);
						this.btnForcing5.Tooltip = sApp;
					}
					if(bTrovatBtnSimul)
					{
						Bitmap logoBtn = MainPreview.LoadBMP(sDirInput + sFilepngBtnSimul);
						this.btnSimul.Image = logoBtn;
						string sApp = "";
						Funzioni.RisorsaStringa(102, AG_sLingua, out sApp);
						this.btnSimul.Tooltip = sApp;
					}
					if(bTrovatBtnOptimizer)
					{
						Bitmap logoBtn = MainPreview.LoadBMP(sDirInput + sFilepngBtnOptimizer);
						this.btnOptim.Image = logoBtn;
						string sApp = "";
						Funzioni.RisorsaStringa(103, AG_sLingua, out sApp);
						this.btnOptim.Tooltip = sApp;
					}
					if(bTrovatBtnEspul)
					{
						Bitmap logoBtn = MainPreview.LoadBMP(sDirInput + sFilepngBtnEspul);
						this.btnUscita.Image = logoBtn;
						string sApp = "";
						Funzioni.RisorsaStringa(104, AG_sLingua, out sApp);
						this.btnUscita.Tooltip = sApp;
					}
				}
			}
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 24, 0, "", "", "", 1, AG_sLingua, false);
			// With AG_bNoHomePage set, the start button is hidden. Otherwise its popup is opened
			// at (-100, -100) and superTabControl1 is moved to (0, 50).
			if(AG_bNoHomePage)
			{
				this.office2007StartButton1.Visible = false;
			}
			else
			{
				this.office2007StartButton1.Popup(-100, -100);
				this.superTabControl1.Location = new Point(0, 50);
			}
			// In stand-up mode, AG_sRifiloPretaglio and AG_sRifiloZeta become "0", AG_sNumPann
			// becomes "1", and the cuts-manager bar is hidden, overriding whatever the
			// configuration held.
			if(Program.AG_bBeamBoardStandUp)
			{
				AG_sRifiloPretaglio	= "0";
				AG_sRifiloZeta		= "0";
				AG_sNumPann			= "1";
				this.rbCutsMan.Visible	= false;
			}
			//Se non uso cuts manager lo disabilito
			if(AG_bSelectCutsManDisable)
				this.rbCutsMan.Visible		= false;
			// fine
			if(AG_bDebug)
				Funzioni.ScriveDebug("BeamMainForm", 25, 0, "", "", "", 1, AG_sLingua, false);
		}

		#endregion
	}
}
