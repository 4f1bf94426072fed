/*
 * A WinForms user control for one synoptic tab. The left `panel` holds axis position boxes,
 * message rows and cycle-error rows; a splitter separates it from a `DigitalSynoptic` device view
 * that fills the rest. `Init` must run after construction and builds the panel content, and its
 * layout depends on the static `AssiInManuale` and `DigitalAxisFont` flags, which are shared by
 * every page. Messages and cycle errors are kept in `messList`/`cycleList` and written into their
 * labels through `BeginInvoke`, so the update methods can be called from other threads. Device
 * edits in the synoptic view, after checks on `Notificable` and password level, are sent to
 * `mod.ipc.SendDeviceValue`.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;

namespace BeamBoard {
	/// <summary>
	/// Summary description for SynopticPage.
	/// </summary>
	public class SynopticPage : System.Windows.Forms.UserControl {
		
		/// <summary>
		/// Signature used with `BeginInvoke`, so that label text is always set on the thread that
		/// owns the label.
		/// </summary>
		private delegate void SetLabelText(Label lbl, string text);
		/// <summary>
		/// Created in the constructor; `UpdateMessages`, `UpdateCycleErrors`, `ClearMessages` and
		/// `ClearCycleErrors` all depend on it being non-null.
		/// </summary>
		private SetLabelText labelDelegate; 
		
		private const int QUOTE_BORDER = 2;
		private const int MESS_HEIGTH = 14;

		public System.Windows.Forms.Splitter splitter1;
		private System.ComponentModel.Container components = null;
		public System.Windows.Forms.Panel panel;
		public System.Windows.Forms.Panel panelManuale;
		/// <summary>
		/// One label per `machine.MessageRows`, created by `Init` only when `AssiInManuale` is
		/// false; until then it is null, and the methods that index it need `Init` to have built
		/// it.
		/// </summary>
		private Label[] messLabels;
		/// <summary>
		/// One label per `machine.ErrorRows`, built under the same condition as `messLabels`.
		/// </summary>
		private Label[] cycleLabels;
		private bool _saveDevicesInList;
		/// <summary>
		/// The owning synoptic; supplies `modHash`, `synLang`, `messForm`, `tab` and the
		/// `PasswordLevel` used by the click handlers.
		/// </summary>
		public Synoptic5 synoptic;
		/// <summary>
		/// Created only when `machine.FlashingMessage` is above zero and at least one message row
		/// exists; it is not in `components`, so `Dispose` stops and disposes it directly.
		/// </summary>
		private Timer _tmrMessage;
		private Timer _tmrErrCyc;
		public int _pswLevel;
		public RalneVo.DigitalSynoptic.v2.DigitalSynoptic digitalSynoptic1;
		public Machine machine;
		public Module mod;
		public MessageControl messPage;
		public BeamMainForm BeamMainForm1;
		private int _tabNumber;
		/// <summary>
		/// A new label is created for each axis in `Init`, so afterwards this holds the last one;
		/// `panel_Resize` reads its `Height` to size the axis panels.
		/// </summary>
		private Label AG_lblAxis;
		/// <summary>
		/// Set by `panel_Resize` once every manual axis has been scaled and `AG_bRappFontAxis` is
		/// on. Later resizes then use a ratio of 1 instead of compounding the scale.
		/// </summary>
		private bool AG_bResize;
		/// <summary>
		/// Holds `Message` objects. The label at index `pos - 1` shows the first entry whose `pos`
		/// matches.
		/// </summary>
		public ArrayList messList = new ArrayList();
		public ArrayList cycleList = new ArrayList();
		
		/// <summary>
		/// These colours are static and shared by all pages. `Init` reads them when it builds the
		/// labels, and the flash timers read the fore colours on each tick.
		/// </summary>
		private static Color quoteBackColor = Color.Black;
		private static Color quoteForeColor = Color.GreenYellow;
		private static Color messBackColor = Color.Lime;
		private static Color messForeColor = Color.Black;
		private static Color cycleBackColor = Color.Yellow;
		private static Color cycleForeColor = Color.Black;
		private static Color axisBackColor = Color.Black;
		private static Color trackBarColor = SystemColors.Control;
		private static Color axisBackGradientEndColor = Color.DimGray;
		private static Color axisDecimalColor = Color.Gold;
		private static Color axisDigitColor = Color.White;
		/// <summary>
		/// Cached measured size; it stays zero until `AxisBoxSize` first measures the text.
		/// </summary>
		private static Size _axisBoxSize;
		private static Font _axisFont = null;

		public SynopticPage(Synoptic5 s, int index) {
			synoptic = s;
			_tabNumber = index;
			InitializeComponent();
			labelDelegate = new SetLabelText(SetLabelTextMethod);
			// The swap happens only while the static still holds its default value. A colour set
			// through `MessageBackColor` before the first page is built is therefore kept, and the
			// replacement by the HTML code runs once for all pages.
			if (messBackColor == Color.Lime)
				messBackColor = ColorTranslator.FromHtml("#8BEFA0");
			if (cycleBackColor == Color.Yellow)
				cycleBackColor = ColorTranslator.FromHtml("#FFFFC0");
		}

		/// <summary>
		/// The timers are not part of `components`, so they are stopped and disposed here by hand
		/// before the base dispose.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			if (disposing) {
				if (_tmrMessage != null) {
					_tmrMessage.Stop();
					_tmrMessage.Dispose();
				}
				if (_tmrErrCyc != null) {
					_tmrErrCyc.Stop();
					_tmrErrCyc.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynopticPage));
			this.panel = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.digitalSynoptic1 = new RalneVo.DigitalSynoptic.v2.DigitalSynoptic();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(272, 243);
			this.panel.TabIndex = 0;
			this.panel.Resize += new System.EventHandler(this.panel_Resize);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(272, 0);
			this.splitter1.MinSize = 250;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 243);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// digitalSynoptic1
			// 
			this.digitalSynoptic1.BackColor = System.Drawing.Color.Transparent;
			this.digitalSynoptic1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.digitalSynoptic1.FlagBit = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.FlagBit")));
			this.digitalSynoptic1.FlagOff = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.FlagOff")));
			this.digitalSynoptic1.FlagOn = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.FlagOn")));
			this.digitalSynoptic1.FlagSwitch = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.FlagSwitch")));
			this.digitalSynoptic1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.digitalSynoptic1.GplCheckBox = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.GplCheckBox")));
			this.digitalSynoptic1.GplTrack = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.GplTrack")));
			this.digitalSynoptic1.GplUpDown = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.GplUpDown")));
			this.digitalSynoptic1.GplVariable = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.GplVariable")));
			this.digitalSynoptic1.Input = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.Input")));
			this.digitalSynoptic1.InputOff = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.InputOff")));
			this.digitalSynoptic1.InputOn = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.InputOn")));
			this.digitalSynoptic1.Location = new System.Drawing.Point(275, 0);
			this.digitalSynoptic1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.digitalSynoptic1.Name = "digitalSynoptic1";
			this.digitalSynoptic1.Output = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.Output")));
			this.digitalSynoptic1.OutputOff = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.OutputOff")));
			this.digitalSynoptic1.OutputOn = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.OutputOn")));
			this.digitalSynoptic1.PasswordLevel = 0;
			this.digitalSynoptic1.SelectedTab = 0;
			this.digitalSynoptic1.Selector = ((System.Drawing.Image)(resources.GetObject("digitalSynoptic1.Selector")));
			this.digitalSynoptic1.Size = new System.Drawing.Size(797, 243);
			this.digitalSynoptic1.TabIndex = 2;
			this.digitalSynoptic1.TabVerticalPosition = false;
			this.digitalSynoptic1.UseTabImage = false;
			// 
			// SynopticPage
			// 
			this.Controls.Add(this.digitalSynoptic1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel);
			this.Name = "SynopticPage";
			this.Size = new System.Drawing.Size(1072, 243);
			this.Resize += new System.EventHandler(this.SynopticPage_Resize);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// set/get the synoptic background color
		/// </summary>
		public static Color TrackBarColor {
			get { return trackBarColor; }
			set {
				trackBarColor = value;
                // Also pushes the colour to the static `DeviceStruct.TrackBarColor`, so the device
                // view follows the same value.
                RalneVo.DigitalSynoptic.v2.DeviceStruct.TrackBarColor = value;
			}
		}

		/// <summary>
		/// set/get the axis label background color
		/// </summary>
		public static Color AxisBackColor {
			get { return axisBackColor; }
			set {
				axisBackColor = value;
			}
		}

		/// <summary>
		/// set/get the synoptic background end gradient color
		/// </summary>
		public static Color AxisBackGradientEndColor {
			get { return axisBackGradientEndColor; }
			set {
				axisBackGradientEndColor = value;
			}
		}

		/// <summary>
		/// set/get the decimal part of axis value color
		/// </summary>
		public static Color AxisDecimalColor {
			get { return axisDecimalColor; }
			set {
				axisDecimalColor = value;
			}
		}

		/// <summary>
		/// set/get the axis label integer part of axis value color
		/// </summary>
		public static Color AxisDigitColor {
			get { return axisDigitColor; }
			set {
				axisDigitColor = value;
			}
		}

		/// <summary>
		/// set/get the messages background color
		/// </summary>
		public static Color MessageBackColor {
			get { return messBackColor; }
			set {
				messBackColor = value;
			}
		}

		/// <summary>
		/// set/get the messages text color
		/// </summary>
		public static Color MessageForeColor {
			get { return messForeColor; }
			set {
				messForeColor = value;
			}
		}

		/// <summary>
		/// set/get the cycle errors background color
		/// </summary>
		public static Color CycleErrorBackColor {
			get { return cycleBackColor; }
			set {
				cycleBackColor = value;
			}
		}

		/// <summary>
		/// set/get the cycle errors text color
		/// </summary>
		public static Color CycleErrorForeColor {
			get { return cycleForeColor; }
			set {
				cycleForeColor = value;
			}
		}

		/// <summary>
		/// set the reference to messages page
		/// </summary>
		public MessageControl MessPage {
			set {
				// A null value is ignored and the previous reference is kept. `openMess`,
				// `openCyc` and `openSysErr` need this to be set before they run.
				if (value != null)
					messPage = value;
			}
		}

		/// <summary>
		/// set the tab number referred to synoptic class
		/// </summary>
		public int TabNumber {
			// Read-only; the value comes from the `index` constructor argument.
			get { return _tabNumber; }
		}
		
		/// <summary>
		/// set/get the axis label font
		/// </summary>
		public static Font AxisFont {
			get { 
				// Lazily creates the default font and then measures the box. `_axisFont` is
				// assigned before `AxisBoxSize` is read, so the getter of that property finds a
				// font and does not recurse back here.
				if (_axisFont == null) {
					_axisFont = new Font("Microsoft Sans Serif", 8.25f);
					_axisBoxSize = AxisBoxSize;
				}
				return _axisFont; 
			}
			set {
				// `AxisBoxSize` measures only while its cached width or height is zero, so after
				// the size has been cached a new font keeps the previous box size.
				_axisFont = value;
				_axisBoxSize = AxisBoxSize;
			}
		}
		
		/// <summary>
		/// set/get the axis label size
		/// </summary>
		public static Size AxisBoxSize {
			get {
				if (_axisBoxSize.Height == 0 || _axisBoxSize.Width == 0) {
					// Measures a sample label and adds 4 px each way. For example, a measured
					// 90×13 gives a box of 94×17.
					_axisBoxSize = TextRenderer.MeasureText("XXX 000000.000", AxisFont);
					_axisBoxSize.Width += 4;
					_axisBoxSize.Height += 4;
				}
				return _axisBoxSize;
			}
			set {
				_axisBoxSize = value;
			}
		}
		
		/// <summary>
		/// set/get tlhe axis limits quote forecolor
		/// </summary>
		public static Color QuoteForeColor {
			get { return quoteForeColor; }
			set {
				quoteForeColor = value;
			}
		}
		
		/// <summary>
		/// Static flags shared by every `SynopticPage`. They are read during `Init`, and
		/// `_digitalAxisFont` is read again at click time.
		/// </summary>
		private static bool _digitalAxisFont = false;
		private static bool _AssiInManuale = false;
		
		/// <summary>
		/// set/get the especial axis font, as a demostrator
		/// </summary>
		public static bool DigitalAxisFont {
			get { return _digitalAxisFont; }
			set {
				_digitalAxisFont = value;
			}
		}
		
		/// <summary>
		/// set/get the flag that put axis in manual programma
		/// </summary>
		public static bool AssiInManuale
		{
			get { return _AssiInManuale; }
			set
			{
				_AssiInManuale = value;
			}
		}


		/// <summary>
		/// assign the access password level to the page
		/// </summary>
		public int PasswordLevel {
			get { return _pswLevel; }
			set {
				_pswLevel = value;
				// Forwards the level to the device view. `Init` also pushes `_pswLevel`, so a
				// level set before `Init` is applied there as well.
				digitalSynoptic1.PasswordLevel = _pswLevel;
			}
		}


		/// <summary>
		/// supply a way to save all devices of this page and serialize it
		/// </summary>
		public bool SaveDevicesInList {
			get { return _saveDevicesInList; }
			set { _saveDevicesInList = value; }
		}

		/// <summary>
		/// inizialize the page with a given machine
		/// </summary>
		/// <param name="machine">machine to use</param>
		/// <param name="lang">language</param>
		/// <param name="mod">ipc connection</param>
		/// <param name="numDevices">number of devices</param>
		public void Init(Machine machine, RalneVo.ClassLibraries.TpaLanguage lang, Module mod, int numDevices, BeamMainForm BeamMainForm5)
		{
			// Builds the page in order: device view and tabs, then one position box per visible
			// axis with its hidden control panels, then the message and cycle rows, and finally
			// `SettaPagina(0)`. The numbered `ScriveDebug` calls record which step was reached
			// when `AG_bDebug` is set.
			try
			{
				BeamMainForm1 = BeamMainForm5;
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 1, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}
				this.machine = machine;
				this.mod = mod;
				Label lbl = null;
				LCDAxe LCDAxe1 = null;
				LCDAxe LCDAxeAssi = null;
				// `linesH` maps a `SynLine` to the next free left x on that line, starting at 2.
				// `lineH2` and `lineH3` map a `nIndice` to the x and y used by the manual layout.
				IntHash linesH = new IntHash();
				IntHash lineH2 = new IntHash();
				IntHash lineH3 = new IntHash();
				// Applied before `digitalSynoptic1.Init()`, so the view starts with the page's
				// level.
				digitalSynoptic1.PasswordLevel = _pswLevel;
				digitalSynoptic1.Init();
				digitalSynoptic1.DeviceDoubleClick += new RalneVo.DigitalSynoptic.v2.DeviceDoubleClickManager(digitalSynoptic1_DevDoubleClick);
				digitalSynoptic1.DeviceChange += new RalneVo.DigitalSynoptic.v2.DeviceChangeManager(digitalSynoptic1_DevChange);
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 2, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }

				if (!_AssiInManuale)
				{
					// Non-manual mode only: the machine's devices are shown and the view's fonts
					// are set from the main form.
					digitalSynoptic1.ShowMachine(machine);
					DevComponents.DotNetBar.SuperTabControl tabSynoptic;
					// Casts the view's first child to the tab control; a different first child
					// throws, and the exception ends `Init` through the catch below.
					tabSynoptic = (DevComponents.DotNetBar.SuperTabControl)digitalSynoptic1.Controls[0];
					for (int j = 0; j < digitalSynoptic1.Controls.Count; j++)
					{
						digitalSynoptic1.Controls[j].Font = BeamMainForm1.AG_fontBarraMessaggiBold;
					}
					tabSynoptic.TabFont = BeamMainForm1.AG_fontBarraMessaggiBold;
					tabSynoptic.SelectedTabFont = BeamMainForm1.AG_fontBarraMessaggiBold;
					// Removes the third tab when there are more than two, otherwise the second
					// one.
					if (tabSynoptic.Tabs.Count > 2)
						tabSynoptic.Tabs.RemoveAt(2);
					else
						tabSynoptic.Tabs.RemoveAt(1);
					BeamMainForm1.bar1.Font = BeamMainForm1.AG_fontBarraMessaggiBold;
				}
                if (BeamMainForm1.AG_bDebug)
                {
                    BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 3, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
                }
				// Tracks the lowest bottom edge of the axis boxes. The message rows are stacked
				// from there, and it starts at 2 when no box is placed.
				int tot = 2;
				foreach (Axis ax in machine.AxisArray)
				{
					if (!ax.Visible) //not visible
						continue;
					if (BeamMainForm1.AG_bDebug)
					{
						BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 4, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
					}

					bool bPresente = false;
					bool bCasellaTE = false;
					bool bCasellaTE1=false;
					BeamMainForm.stManualeAsse stAsse = new BeamMainForm.stManualeAsse();
					stAsse.Resetta();
					// Finds the `AG_aManualeAssi` entry whose `nRigaMatriceGpl` equals this axis'
					// `MatrixLine`. When none matches, `stAsse` keeps the last entry read, or the
					// reset value if the list is empty.
					for (int i = 0; i < BeamMainForm1.AG_aManualeAssi.Count; i++)
					{
						stAsse = (BeamMainForm.stManualeAsse)BeamMainForm1.AG_aManualeAssi[i];
						if (stAsse.nRigaMatriceGpl == ax.MatrixLine)
						{
							bPresente = true;
							if (stAsse.nTavolaElev == 1)
							{
								bCasellaTE = true;
								break;
							}
							else if(stAsse.nTavolaElev == 2)
							{
								bCasellaTE1 = true;
								break;
							}
							break;
						}
					}
					if (BeamMainForm1.AG_bDebug)
					{
						BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 5, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
					}
					// An axis whose entry has `nTavolaElev == 1` is skipped only when
					// `AG_sTavolaElevAbil` is "1".
					if (!bCasellaTE || BeamMainForm1.AG_sTavolaElevAbil != "1")
					{
						// In manual mode, only axes that have a matching entry get a box.
						if (!_AssiInManuale || bPresente)
						{
							if (BeamMainForm1.AG_bDebug)
							{
								BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 6, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
							}
							AxisData data = null;
							if (!_AssiInManuale)
							{
								// The kind of box depends on `DigitalAxisFont`: an `LCDAxe` or a
								// plain `Label`, each wrapped in a new `AxisData`.
								if (DigitalAxisFont)
								{
									if (BeamMainForm1.AG_bDebug)
									{
										BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 7, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
									}
									LCDAxe1 = new LCDAxe();
									data = new AxisData(ax, LCDAxe1);
								}
								else
								{
									if (BeamMainForm1.AG_bDebug)
									{
										BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 8, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
									}
									lbl = new Label();
									data = new AxisData(ax, lbl);
								}
							}
							else if (panelManuale != null && panelManuale.Controls.Count>0)
							{
								if (BeamMainForm1.AG_bDebug)
								{
									BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 9, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
								}
								// Manual mode skips `nTavolaElev == 2` axes. Otherwise it reuses
								// the `LCDAxe` at position `nIndice - 1` in `panelManuale` and the
								// `AxisData` stored in its `Tag`.
								if (bCasellaTE1)
									continue;
								LCDAxeAssi = (LCDAxe)panelManuale.Controls[stAsse.nIndice - 1];
								data = (AxisData)LCDAxeAssi.Tag;
							}
							if (data != null)
							{
								if (BeamMainForm1.AG_bDebug)
								{
									BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 10, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
								}
								// Registers the data in the module's axis table, indexed from
								// zero: `MatrixLine` 5 goes into slot 4.
								synoptic.modHash[mod.modNum].axises[ax.MatrixLine - 1] = data;
								if (BeamMainForm1.AG_bDebug)
								{
									BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 11, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
								}
								AxisControl ac = null;
								AxisControl5 ac1 = null;
								this.AG_lblAxis = new Label();


								// For `Type` 0, non-manual mode builds an `AxisControl` and an
								// `AxisControl5`, both disabled and kept in
								// `plancetta`/`plancetta2` for the double-click handler. The
								// `true` flag is passed for axis "RI" or `bCasellaTE1`.
								if (data.axis.Type == 0)
								{
									if (!_AssiInManuale)
									{
										if (BeamMainForm1.AG_bDebug)
										{
											BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 12, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
										}
										if (ax.Name == "RI" || bCasellaTE1)
										{
											ac = new AxisControl(synoptic.synLang, data, mod, true, synoptic, BeamMainForm1.AG_fontBarraMessaggiBold, BeamMainForm1);
										}
										else
										{
											ac = new AxisControl(synoptic.synLang, data, mod, false, synoptic, BeamMainForm1.AG_fontBarraMessaggiBold, BeamMainForm1);
										}
										if (BeamMainForm1.AG_bDebug)
										{
											BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 13, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
										}
										ac.Hide();
										if (BeamMainForm1.AG_bDebug)
										{
											BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 14, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
										}
										data.plancetta = ac;
										if (BeamMainForm1.AG_bDebug)
										{
											BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 15, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
										}
										ac.EnableFields(false);
										if (BeamMainForm1.AG_bDebug)
										{
											BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 16, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
										}
										ac1 = new AxisControl5(synoptic.synLang, data, mod, synoptic, BeamMainForm1.AG_sFontFamiglia, BeamMainForm1.AG_sFontSize, BeamMainForm1.AG_dRappFontAxis, stAsse.nRBAssoluto, stAsse.nRBStep, BeamMainForm1);
                        if (BeamMainForm1.AG_bDebug)
                        {
                            BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 17, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
                        }
                        data.plancetta2 = ac1;
                        ac1.EnableFields(false);
                        // For these axes the first panel is limited to step moves: the movement
                        // and speed fields are hidden, and only `stepRb` is left checked.
                        if (ax.Name == "RI" | bCasellaTE1)
                        {
                            ac.stepRb.Checked = true;
                            ac.movimentoGB.Visible = false;
                            ac.velCap.Visible = false;
                            ac.vel.Visible = false;
                            ac.label5.Visible = false;
                            ac.ea.Visible = false;

                            ac.freeRb.Visible = false;
                            ac.normRb.Visible = false;
                            ac.stato.Visible = false;
                            ac.label2.Visible = false;

                            ac.jogRb.Checked = false;
                            ac.assolRb.Checked = false;
                            ac.stepRb.Checked = true;
										}
										if (BeamMainForm1.AG_bDebug)
										{
											BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 18, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
										}
									}
									else
									{
										if (panelManuale != null)
										{
											// Scans `panelManuale` for `LCDAxe` controls and stops
											// at the one whose axis matches `nRigaMatriceGpl`. If
											// none matches, `ac1` holds the `plancetta2` of the
											// last `LCDAxe` scanned.
											for (int i = 0; i < panelManuale.Controls.Count; i++)
											{
												if (panelManuale.Controls[i].Name == "LCDAxe")
												{
													LCDAxeAssi = (LCDAxe)panelManuale.Controls[i];
													AxisData ADati = (AxisData)LCDAxeAssi.Tag;
													ac1 = (AxisControl5)ADati.plancetta2;
													if (ADati.axis.MatrixLine == stAsse.nRigaMatriceGpl)
													{
														break;
													}
												}
											}
											// Links the panel to the axis name through its `Tag`.
											ac1.Tag = ax.Name;//li associo al proprio nome

											// The label name is what `panel_Resize` later looks up
											// through `sNomeLabel`.
											this.AG_lblAxis.Name = stAsse.sNomeLabel;
											if (BeamMainForm1.AG_bDebug)
											{
												BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 19, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
											}
										}
									}
									// Every axis panel starts disabled, whatever branch built it.
									data.enabled = false;
								}
								else
								{
									if (BeamMainForm1.AG_bDebug)
									{
										BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 20, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
									}
									// Non-zero types get a `StepAxisControl`, hidden and disabled
									// in the same way.
									StepAxisControl sac = new StepAxisControl(synoptic.synLang, data, mod, BeamMainForm1.AG_fontBarraMessaggiBold, BeamMainForm1);
									sac.Hide();
									data.plancetta = sac;
									data.enabled = false;
									sac.EnableFields(false);
								}
								if (BeamMainForm1.AG_bDebug)
								{
									BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 21, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
								}
								// The first box on each line or index starts at x = 2.
								if (!linesH.ContainsKey(ax.SynLine))
									linesH.Add(ax.SynLine, 2);

								if (!lineH2.ContainsKey(stAsse.nIndice))
									lineH2.Add(stAsse.nIndice, 2);
                                if (!lineH3.ContainsKey(stAsse.nIndice))
                                    lineH3.Add(stAsse.nIndice, 2);
                                if (DigitalAxisFont)
								{
									if (!_AssiInManuale)
									{
										// Rows are 2 px apart. With `Height` 30 and `SynLine` 3,
										// `Top` = 2 + 2·32 = 66, and `tot` becomes 2 + 3·32 = 98;
										// the next box on the line moves right by `Width` + 2.
										LCDAxe1.Top = 2 + (ax.SynLine - 1) * (2 + LCDAxe1.Height);
										LCDAxe1.Left = linesH[ax.SynLine];
										linesH[ax.SynLine] += LCDAxe1.Width + 2;
										if (tot < 2 + ax.SynLine * (2 + LCDAxe1.Height))
											tot = (2 + ax.SynLine * (2 + LCDAxe1.Height));
										if (BeamMainForm1.AG_bDebug)
										{
											BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 22, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
										}
									}//_AssiInManuale
									else
									{
										// Manual grid: the label goes above its panel. With
										// `nColonna` 2 and `ac1.Width` 200, x = 2 + 2 + 208 = 212.
										// The y value adds one full row height, made of the label,
										// the panel and the gaps, per `nRiga` above the first.
										this.AG_lblAxis.BorderStyle = BorderStyle.FixedSingle;
										this.AG_lblAxis.Width = ac1.Width;
										this.AG_lblAxis.Height = LCDAxeAssi.Height + 5;
										lineH2[stAsse.nIndice] += 2;
										lineH2[stAsse.nIndice] += (stAsse.nColonna - 1) * (ac1.Width + 8);

										lineH3[stAsse.nIndice] += 2;
										lineH3[stAsse.nIndice] += (stAsse.nRiga - 1) * (4 + LCDAxeAssi.Height + 2 + 5 + ac1.Height + 4);

										AG_lblAxis.Left = lineH2[stAsse.nIndice];
										AG_lblAxis.Top = lineH3[stAsse.nIndice];
										// The panel goes under the label, lower by 2 + the
										// `LCDAxe` height + 5.
										lineH3[stAsse.nIndice] += 2 + LCDAxeAssi.Height + 5;
										string msg;
										// `sMsg` is converted to an integer resource id; the
										// conversion throws if the text is not numeric.
										BeamMainForm1.Funzioni.RisorsaStringa2(Convert.ToInt32(stAsse.sMsg), BeamMainForm1.AG_sLingua, out msg);
										this.AG_lblAxis.Text = msg;
										this.AG_lblAxis.BackColor = System.Drawing.Color.Yellow;
										System.Drawing.Font nuovofont = new System.Drawing.Font("Microsoft Sans Serif", 20);
										this.AG_lblAxis.Font = nuovofont;

										ac1.Top = lineH3[stAsse.nIndice];
										ac1.Left = lineH2[stAsse.nIndice];
										if (BeamMainForm1.AG_bDebug)
										{
											BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 23, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
										}
									}//_AssiInManuale
								}//DigitalAxisFont
								else
								{
									// A label box works like the `LCDAxe` case but uses the cached
									// `AxisBoxSize` for both size and spacing.
									lbl.Font = AxisFont;
									lbl.Text = ax.Name;
									lbl.BackColor = quoteBackColor;
									lbl.ForeColor = quoteForeColor; 
									lbl.BorderStyle = BorderStyle.Fixed3D;
									lbl.TextAlign = ContentAlignment.MiddleLeft;
									lbl.Width = AxisBoxSize.Width;
									lbl.Height = AxisBoxSize.Height;
									lbl.Top = 2 + (ax.SynLine - 1) * (2 + AxisBoxSize.Height);
									lbl.Left = linesH[ax.SynLine];
									linesH[ax.SynLine] += (AxisBoxSize.Width + 2);
									if (tot < 2 + ax.SynLine * (2 + AxisBoxSize.Height))
										tot = (2 + ax.SynLine * (2 + AxisBoxSize.Height));
									if (BeamMainForm1.AG_bDebug)
									{
										BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 24, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
									}
								}
								//**********add controls to panel
								if (DigitalAxisFont)
								{
									if (!_AssiInManuale)
									{
										// A double-click on a box opens the axis panel through
										// `axisLabel_DoubleClick`.
										this.panel.Controls.Add(LCDAxe1);
										LCDAxe1.DoubleClick += new EventHandler(axisLabel_DoubleClick);
									}
									else
									{
										panel.Controls.Add(AG_lblAxis);
										panel.Controls.Add(ac1);
									}
								}
								else
								{
									this.panel.Controls.Add(lbl);
									lbl.DoubleClick += new EventHandler(axisLabel_DoubleClick);
								}
								//***********
								if (BeamMainForm1.AG_bDebug)
								{
									BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 25, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
								}
							}
						}
					}
				}
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 26, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}

				//**************message labels
				if (!_AssiInManuale)
				{
					// Rows stack under `tot`, each `AG_nAltezzaBarraMessaggi` high. With `tot` 98
					// and a height of 20, two message rows sit at 98 and 118, and the cycle rows
					// start at 138.
					messLabels = new Label[machine.MessageRows];
					for (int x = 0; x < machine.MessageRows; x++)
					{
						lbl = new Label();
						panel.Controls.Add(lbl);
						if (BeamMainForm1 != null)
							lbl.Font = BeamMainForm1.AG_fontBarraMessaggi;
						lbl.BackColor = messBackColor;
						lbl.ForeColor = messForeColor;
						lbl.BorderStyle = BorderStyle.Fixed3D;
						lbl.TextAlign = ContentAlignment.MiddleLeft;
						if (BeamMainForm1 != null)
							lbl.Height = BeamMainForm1.AG_nAltezzaBarraMessaggi;
						lbl.Top = tot + x * BeamMainForm1.AG_nAltezzaBarraMessaggi;
						lbl.Left = 2;
						lbl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
						messLabels[x] = lbl;
						lbl.DoubleClick += new EventHandler(Mess_DoubleClick);
						// A single timer flashes all message rows; it is created on the first row
						// only.
						if (machine.FlashingMessage > 0 && _tmrMessage == null)
						{
							_tmrMessage = new Timer();
							_tmrMessage.Interval = machine.FlashingMessage;
							_tmrMessage.Tick += new EventHandler(TmrMessage_Tick);
							_tmrMessage.Enabled = true;
						}
					}

					//***************cycle errors labels
					cycleLabels = new Label[machine.ErrorRows];
					for (int x = 0; x < machine.ErrorRows; x++)
					{
						lbl = new Label();
						panel.Controls.Add(lbl);
						if (BeamMainForm1 != null)
							lbl.Font = BeamMainForm1.AG_fontBarraMessaggi;
						lbl.BackColor = cycleBackColor;
						lbl.ForeColor = cycleForeColor;
						lbl.BorderStyle = BorderStyle.Fixed3D;
						lbl.TextAlign = ContentAlignment.MiddleLeft;
						if (BeamMainForm1 != null)
							lbl.Height = BeamMainForm1.AG_nAltezzaBarraMessaggi;
						// Cycle rows sit below every message row.
						lbl.Top = tot + machine.MessageRows * BeamMainForm1.AG_nAltezzaBarraMessaggi + x * BeamMainForm1.AG_nAltezzaBarraMessaggi;
						lbl.Left = 2;
						lbl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
						cycleLabels[x] = lbl;
						lbl.DoubleClick += new EventHandler(Cycle_DoubleClick);
						if (machine.FlashingErrCyc > 0 && _tmrErrCyc == null)
						{
							_tmrErrCyc = new Timer();
							_tmrErrCyc.Interval = machine.FlashingErrCyc;
							_tmrErrCyc.Tick += new EventHandler(TmrErrCyc_Tick);
							_tmrErrCyc.Enabled = true;
						}
					}
				}
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 27, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}
				// Sends page 0 to the device view once everything is built.
				SettaPagina(0);
				if (BeamMainForm1.AG_bDebug)
				{
					BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 28, 0, "Init", "", "", 1, BeamMainForm1.AG_sLingua, false);
				}
			}
			catch (Exception ex)
			{
				// Any exception ends `Init` and is logged with its stack trace; the controls
				// already added stay on the panel.
				BeamMainForm1.Funzioni.ScriveDebug("SynopticPage", 1, 0, "Init-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false );
			}
		}

		private static string readReg(Microsoft.Win32.RegistryKey key, string name, string def) {
			// Returns `def` when the key is null or the value is missing; otherwise it returns the
			// stored value as text.
			if (key != null && key.GetValue(name) != null)
				return key.GetValue(name).ToString();
			return def;
		}

		/// <summary>
		/// delete from list all messages of given type
		/// </summary>
		/// <param name="type">message type to delete</param>
		public void ClearAllErrors(Message.MessTypeEnum type) {
			// Sets the label text directly rather than through `BeginInvoke`, so this must run on
			// the UI thread. Types other than the two handled here change nothing.
			if (type == Message.MessTypeEnum.Message) {
				foreach (Label lbl in messLabels)
					lbl.Text = "";
				messList.Clear();
			}
			else if (type == Message.MessTypeEnum.CycleError) {
				foreach (Label lbl in cycleLabels)
					lbl.Text = "";
				cycleList.Clear();
			}
		}
		
		/// <summary>
		/// remove from list message with give key
		/// </summary>
		/// <param name="id">message key</param>
		public void removeMessage(int id) {
			// Matches are collected first, because removing from an `ArrayList` while enumerating
			// it throws. The labels are not refreshed here; `UpdateMessages` does that.
			ArrayList toRemove = new ArrayList();
			foreach (Message mess in messList) {
				if (mess.MessId == id)
					toRemove.Add(mess);
			}
			foreach (Message mess in toRemove)
				messList.Remove(mess);
		}
		
		/// <summary>
		/// remove from list cycle errors  with given key
		/// </summary>
		/// <param name="id">cycle errors key </param>
		public void removeCycleErrors(int id) {
			ArrayList toRemove = new ArrayList();
			foreach (Message mess in cycleList) {
				if (mess.MessId == id)
					toRemove.Add(mess);
			}
			foreach (Message mess in toRemove)
				cycleList.Remove(mess);
		}
		
		/// <summary>
		/// force the update of messages inside a given position
		/// </summary>
		/// <param name="pos">index position to show</param>
		public void UpdateMessages(int pos) {
			// An out-of-range position falls back to 1: with 3 labels, `pos` 0 or 5 becomes 1. The
			// first matching message wins; with none, the row is blanked.
			if (pos < 1 || pos > messLabels.Length)
				pos = 1;
			foreach (Message mess in messList) {
				if(mess.pos == pos) {
					// `BeginInvoke` needs the label's window handle to exist already.
					messLabels[pos - 1].BeginInvoke(labelDelegate, new object[] {messLabels[pos - 1], mess.message});
					return;
				}
			}
			messLabels[pos - 1].BeginInvoke(labelDelegate, new object[] {messLabels[pos - 1], ""});
		}
		
		/// <summary>
		/// force the update of cycle errors inside a given position
		/// </summary>
		/// <param name="pos">index position to show</param>
		public void UpdateCycleErrors(int pos) {
			// Same lookup and fallback as `UpdateMessages`, applied to cycle errors.
			if (pos < 1 || pos > cycleLabels.Length)
				pos = 1;
			foreach (Message mess in cycleList) {
				if(mess.pos == pos) {
					cycleLabels[pos - 1].BeginInvoke(labelDelegate, new object[] {cycleLabels[pos - 1], mess.message});
					return;
				}
			}
			cycleLabels[pos - 1].BeginInvoke(labelDelegate, new object[] {cycleLabels[pos - 1], ""});
		}
		
		// sets the text of a label. Needed by the graphic delegate system.
		private void SetLabelTextMethod(Label lbl, String text) {
			lbl.Text = text;
		}
		
		/// <summary>
		/// clear all cycle errors in given position
		/// </summary>
		/// <param name="pos">position to clear (0 means all)</param>
		public void ClearCycleErrors(int pos) {
			// `pos` 0 empties the whole list and blanks every row. Any other out-of-range value
			// falls back to row 1, and only the messages at that position are removed.
			ArrayList toRemove = new ArrayList();
			if (pos == 0) {
				cycleList.Clear();
				foreach(Label lbl in cycleLabels)
					lbl.BeginInvoke(labelDelegate, new object[] {lbl, ""});
				return;
			}
			if (pos < 1 || pos > cycleLabels.Length)
				pos = 1;
			foreach (Message mess in cycleList) {
				if (mess.pos == pos) 
					toRemove.Add(mess);
			}
			foreach (Message mess in toRemove)
				cycleList.Remove(mess);
			cycleLabels[pos - 1].BeginInvoke(labelDelegate, new object[] {cycleLabels[pos - 1], ""});
		}
		
		/// <summary>
		/// clear all messgaes in given position
		/// </summary>
		/// <param name="pos">position to clear (0 means all)</param>
		public void ClearMessages(int pos) {
			// Same rules as `ClearCycleErrors`, applied to messages.
			ArrayList toRemove = new ArrayList();
			if (pos == 0) {
				messList.Clear();
				foreach (Label lbl in messLabels)
					lbl.BeginInvoke(labelDelegate, new object[] {lbl, ""});
				return;
			}
			if (pos < 1 || pos > messLabels.Length)
				pos = 1;
			foreach (Message mess in messList) {
				if (mess.pos == pos) 
					toRemove.Add(mess);
			}
			foreach (Message mess in toRemove)
				messList.Remove(mess);
			messLabels[pos - 1].BeginInvoke(labelDelegate, new object[] {messLabels[pos - 1], ""});
		}

		/// <summary>
		/// visualize a dialog showing all messages
		/// </summary>
		public void openMess() {
			// Syncs the dialog's tab with the current one. The radio button is unchecked and
			// checked again so that a checked-change happens even when it was already selected.
			// The dialog is modal over the parent form.
			synoptic.messForm.tab.SelectedIndex = synoptic.tab.SelectedIndex;
			messPage.messageRb.Checked = false;
			messPage.messageRb.Checked = true;
			synoptic.messForm.ShowDialog(ParentForm);
		}
		
		/// <summary>
		/// visualize a dialog showing all cycle errors
		/// </summary>
		public void openCyc() {
			synoptic.messForm.tab.SelectedIndex = synoptic.tab.SelectedIndex;
			messPage.cycleRb.Checked = false;
			messPage.cycleRb.Checked = true;
			synoptic.messForm.ShowDialog(ParentForm);
		}
		
		/// <summary>
		/// visualize a dialog showing all cysten errors
		/// </summary>
		public void openSysErr() {
			synoptic.messForm.tab.SelectedIndex = synoptic.tab.SelectedIndex;
			messPage.systemRb.Checked = false;
			messPage.systemRb.Checked = true;
			synoptic.messForm.ShowDialog(ParentForm);
		}

		/// <summary>
		/// hide the digital synoptic
		/// </summary>
		public void DisableDevicesView() {
			// Removing the splitter and filling with `panel` gives the whole page to the axis and
			// message area.
			this.SuspendLayout();
			digitalSynoptic1.Visible = false;
			this.Controls.Remove(splitter1);
			panel.Dock = DockStyle.Fill;
			this.ResumeLayout(false);	
		}
		
		private void Mess_DoubleClick(object sender, EventArgs e) {
			openMess();
		}
		
		private void Cycle_DoubleClick(object sender, EventArgs e) {
			openCyc();
		}

		/// <summary>
		/// resize of panel on parent form resize
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panel_Resize(object sender, EventArgs e) {
			// Message and cycle rows are kept 8 px narrower than the panel.
			if (messLabels != null) {
				foreach (Label lbl in messLabels) {
					lbl.Width = panel.Width - (4 * 2);
					lbl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				}
			}
			if (cycleLabels != null) {
				foreach (Label lbl in cycleLabels) {
					lbl.Width = panel.Width - (4 * 2);
					lbl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				}
			}
			if (BeamMainForm1 != null)
			{
				if (!_AssiInManuale)
				{
					// In non-manual mode the splitter is reset to the main form's position on
					// every panel resize.
					splitter1.SplitPosition = BeamMainForm1.AG_nSplitterDigitale;
				}
			}
			// Manual-mode layout, scaled by `AG_dRappFontAxis` until `AG_bResize` is set. It uses
			// the height of the first page in `synPageList`.
			if (BeamMainForm1 != null && BeamMainForm1._devicesAndMsgTaglioManuale != null && BeamMainForm1._devicesAndMsgTaglioManuale.synPageList.Count > 0 && _AssiInManuale)
			{
				SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsgTaglioManuale.synPageList[0];
				if (panelManuale != null)
				{
					int x1 = 1;
					int nNumRighe = 1;
					double dRapp = BeamMainForm1.AG_dRappFontAxis;
					if (AG_bResize)
					{
						dRapp = 1;
					}
					BeamMainForm.stManualeAsse stAsse = new BeamMainForm.stManualeAsse();
					// Finds the number of grid rows: the largest `nRiga` among entries that are
					// not skipped, and at least 1.
					for (int i = 0; i < BeamMainForm1.AG_aManualeAssi.Count; i++)
					{
						stAsse = (BeamMainForm.stManualeAsse)BeamMainForm1.AG_aManualeAssi[i];
						if (stAsse.nTavolaElev == 1 && BeamMainForm1.AG_sTavolaElevAbil != "1")
							continue;
						else if (stAsse.nTavolaElev == 2)
							continue;
						else if (stAsse.nRiga > nNumRighe)
						{
							nNumRighe = stAsse.nRiga;
						}
					}
					// Gives each axis panel an equal share of the page height, minus its label and
					// gaps. With `sp.Height` 600, 2 rows and a label 35 high: 300 − 35 − 13 = 252.
					int nHeightAsse = (sp.Height / nNumRighe) - AG_lblAxis.Height - 4 - 4 - 5;
					for (int i = 0; i < panelManuale.Controls.Count; i++)
					{
						int nNumAssi = 0;
						AxisData Adati;
						AxisControl5 ac1;
						bool bPresente = false;
						// Counts the axes to lay out: entries with `nTavolaElev` 0, or every entry
						// when the flag is "1", except `nTavolaElev` 2.
						for (int j = 0; j < BeamMainForm1.AG_aManualeAssi.Count; j++)
						{
							stAsse = (BeamMainForm.stManualeAsse)BeamMainForm1.AG_aManualeAssi[j];
							if (stAsse.nTavolaElev == 0 || BeamMainForm1.AG_sTavolaElevAbil == "1")
							{
								if (stAsse.nTavolaElev == 2)
								{
									continue;
								}
								nNumAssi++;
							}
						}
						if (panelManuale.Controls[i].Name != "LCDAxe")
						{
							continue;
						}
						LCDAxe LCDAxeAssi = (LCDAxe)panelManuale.Controls[i];
						Adati = (AxisData)LCDAxeAssi.Tag;
						ac1 = (AxisControl5)Adati.plancetta2;
						bPresente = false;
						// After this loop `stAsse` is the entry matching the control's axis, and
						// its `sNomeLabel` and grid cell are used below.
						for (int j = 0; j < BeamMainForm1.AG_aManualeAssi.Count; j++)
						{
							stAsse = (BeamMainForm.stManualeAsse)BeamMainForm1.AG_aManualeAssi[j];
							if (stAsse.nRigaMatriceGpl == Adati.axis.MatrixLine)
							{
								bPresente = true;
								break;
							}
						}
						if (ac1 == null || !bPresente)
						{
							continue;
						}
						ac1.Font = BeamMainForm1.AG_fontBarraMessaggi;
						int nTop = 0, nStaticWidth = 0;
						for (int j = 0; j < panel.Controls.Count; j++)
						{
							if (panel.Controls[j].Name == stAsse.sNomeLabel)
							{
								// Scales the axis label, places it by column, and moves it down by
								// the rows above it. For `nRiga` 2, `Top` = 8 + one label height +
								// 5 + `nHeightAsse`.
								panel.Controls[j].Width = (int)(panel.Controls[j].Width * dRapp);
								panel.Controls[j].Height = (int)(panel.Controls[j].Height * dRapp);
								panel.Controls[j].Left = ((stAsse.nColonna - 1) * (ac1.Width + 8)) + 2;
								panel.Controls[j].Top = 4 * stAsse.nRiga + (stAsse.nRiga - 1) * (panel.Controls[j].Height + 5 + nHeightAsse);
								nStaticWidth = panel.Controls[j].Left;
								nTop = panel.Controls[j].Top + panel.Controls[j].Height;
							}
						}
						// The panel is scaled in width, takes the computed height, and is placed 4
						// px under its label.
						ac1.Width = (int)(ac1.Width * dRapp);
						ac1.Height = nHeightAsse;
						ac1.Left = nStaticWidth;
						ac1.Top = nTop + 4;
						// Children and grandchildren are scaled by the same ratio. Grandchildren
						// first get their size before scaling as a minimum, so they cannot shrink
						// below it.
						for (int j = 0; j < ac1.Controls.Count; j++)
						{
							Control c = ac1.Controls[j];
							c.Left = (int)(c.Left * dRapp);
							c.Top = (int)(c.Top * dRapp);
							c.Width = (int)(c.Width * dRapp);
							c.Height = (int)(c.Height * dRapp);
							for (int k = 0; k < c.Controls.Count; k++)
							{
								Control c1 = c.Controls[k];
								c1.MinimumSize = new Size(c1.Width, c1.Height);
								c1.Left = (int)(c1.Left * dRapp);
								c1.Top = (int)(c1.Top * dRapp);
								c1.Width = (int)(c1.Width * dRapp);
								c1.Height = (int)(c1.Height * dRapp);
							}
						}
						// `x1` counts the axes processed. When it reaches `nNumAssi`, later
						// resizes stop scaling: a 1.5 ratio turns width 200 into 300 once, instead
						// of 450 on the next pass.
						if (x1 == nNumAssi && BeamMainForm1.AG_bRappFontAxis)
						{
							AG_bResize = true;
						}
						x1++;
					}
				}
			}
		}

		/// <summary>
		/// A double-click sends the opposite value: `val` true sends 0, false sends 1. It sends
		/// only when the device is `Notificable` and the synoptic's level is at least
		/// `dev.PassLevel`; otherwise a `synLang` message is shown.
		/// </summary>
		private void digitalSynoptic1_DevDoubleClick(RalneVo.DBConf.v2.Device dev, bool val) {
            if (dev.Notificable)
			{
				if (this.synoptic.PasswordLevel >= dev.PassLevel)
				{
					double dVal;
					if (val)
					{
						dVal = 0;
					}
					else
					{
						dVal = 1;
					}
					this.mod.ipc.SendDeviceValue(dev.MatrixLine, dVal);
				}
				else
				{
					MessageBox.Show(this.ParentForm, this.synoptic.synLang.GetMessage(6003), this.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				MessageBox.Show(this.ParentForm, this.synoptic.synLang.GetMessage(6004), this.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Sends the edited value under the same `Notificable` and password checks as the
		/// double-click handler.
		/// </summary>
		private void digitalSynoptic1_DevChange(RalneVo.DBConf.v2.Device dev, double val) {
            if (dev.Notificable)
			{
				if (this.synoptic.PasswordLevel >= dev.PassLevel)
				{
					this.mod.ipc.SendDeviceValue(dev.MatrixLine, val);
				}
				else
				{
					MessageBox.Show(this.ParentForm, this.synoptic.synLang.GetMessage(6003), this.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				MessageBox.Show(this.ParentForm, this.synoptic.synLang.GetMessage(6004), this.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		
		private void axisLabel_DoubleClick(object sender, EventArgs e) {
			
			//**************
			AxisData data;
			// The sender's type is chosen from the flag at click time, so it must match the kind
			// of box `Init` created.
			if (_digitalAxisFont)
				data = (AxisData)((LCDAxe)sender).Tag;
			else
				data = (AxisData)((Label)sender).Tag;
			//**************
			bool bCasellaTE = false;
			BeamMainForm.stManualeAsse stAsse = new BeamMainForm.stManualeAsse();
			stAsse.Resetta();
			// `bCasellaTE` is set when the matching entry has `nTavolaElev` 2.
			for (int j = 0; j < BeamMainForm1.AG_aManualeAssi.Count; j++)
			{
				stAsse = (BeamMainForm.stManualeAsse)BeamMainForm1.AG_aManualeAssi[j];
				if (stAsse.nRigaMatriceGpl == data.axis.MatrixLine)
				{
					if (stAsse.nTavolaElev == 2)
					{
						bCasellaTE = true;
						break;
					}
					else
					{
						break;
					}
				}
			}
	
			//**************
			if (data.axis.Type == AxisTypeEnum.ANALOGICO)
			{
				if (data.plancetta != null)
				{
					AxisControl ac = (AxisControl)data.plancetta;
					// The panel opens at password level 1 or above, or without a level for axis
					// "RI" or a `bCasellaTE` axis.
					if (synoptic.PasswordLevel >= 1 || data.axis.Name == "RI" | bCasellaTE)
					{
						ac.Show();
						ac.Activate();
					}
					else
						MessageBox.Show(this.ParentForm,
							synoptic.synLang.GetMessage(6003),
							synoptic.synLang.GetMessage(0),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
				}
			}
			else
			{
				// Step axes always need level 1 or above.
				if (synoptic.PasswordLevel >= 1)
				{
					StepAxisControl sac = (StepAxisControl)data.plancetta;
					sac.Show();
					sac.Activate();
				}
				else
					MessageBox.Show(this.ParentForm,
						synoptic.synLang.GetMessage(6003),
						synoptic.synLang.GetMessage(0),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
			}
		}
		
		private void TmrMessage_Tick(Object sender, EventArgs e) {
			foreach (Label lbl in messLabels) {
				// Each tick swaps the text colour between the background, which hides it, and
				// `messForeColor`. With an interval of 500 ms the text shows for 500 ms, then
				// hides for 500 ms.
				lbl.ForeColor = (lbl.ForeColor == lbl.BackColor) ? messForeColor : lbl.BackColor;
			}
		}

		private void TmrErrCyc_Tick(Object sender, EventArgs e) {
			foreach (Label lbl in cycleLabels) {
				// Same flashing for cycle rows, using `cycleForeColor`.
				lbl.ForeColor = (lbl.ForeColor == lbl.BackColor) ? cycleForeColor : lbl.BackColor;
			}
		}

        public void SettaPagina(int nPage)
        {
            try
            {
                int iCount = 0;
                // Sends `nPage` to the first device whose `MatrixLine` is 87 and stops; any
                // failure is shown in a message box.
                foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct ds in this.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.MatrixLine == 87)
                    {
                        mod.ipc.SendDeviceValue(d.MatrixLine, nPage);
                        break;
                    }
                    iCount++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

		/// <summary>
		/// Wired to `Resize` but empty; layout work is done in `panel_Resize`.
		/// </summary>
		private void SynopticPage_Resize(object sender, EventArgs e)
		{
			
		}
	}
}
