/*
 * Drives the optimization dialog. The constructor restores the saved field choices from the
 * current user's registry. It then builds either the sixteen standard field checkboxes plus any
 * fictitious fields, or, in compact mode, Normal/Mirror boxes with a drive picker, and connects to
 * the controller when it is running. The Optimize button passes each checked field to
 * OptimizeOnFieldWithTimeEditor and appends a green or red row to the bound results table, while
 * the queue button writes one line per checked field into the controller's active list. chkField
 * and mArrayFields are parallel arrays indexed alike, and closing the form saves the checked boxes
 * as bit masks and drops the connection.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Collections.Specialized;
using System.Diagnostics;
using RalneVo.FictitiousFields.v2;
using Infragistics.Win.UltraWinGrid;
using RalneVo.ClassLibraries;
using Microsoft.Win32;
using System.Globalization;
using RalneVo.CncBoardNet.v2;
using RalneVo.Controls;

namespace RalneVo.Elaborator.v2
{
	/// <summary>
	/// Summary description for OptimizeForm.
	/// </summary>
	///
	#region Class Optimize Form
	internal partial class OptimizeForm : System.Windows.Forms.Form
	{
		#region Data Members

        private const string IP_ADDR = "localhost";
        /// <summary>
        /// Prefixes of the two parts of each line queued into the controller list; the file part
        /// and the field part are joined by a semicolon.
        /// </summary>
        private const string DTT_FILENAME = "#161=";
        private const string DTT_FIELD = "#171=";
        /// <summary>
        /// Field values below this are standard fields and are sent to the controller one higher;
        /// values at or above it are sent unchanged.
        /// </summary>
        private const int FIRST_FICT_FIELD_ID = 100;
        /// <summary>
        /// Count of designer checkboxes; chkField entries from this index on are fictitious fields.
        /// </summary>
        private const int NUM_STANDARDCHECK = 16;
        private const int PORT = 1500;
        /// <summary>
        /// GetActiveList returns this when no list is open, and the queue handler then creates one.
        /// </summary>
        private const int NO_OPENED_LIST = 0;
        /// <summary>
        /// GetUpperBound(0) of an empty process array, meaning no process of that name exists.
        /// </summary>
        private const int PROC_NOT_FOUND = -1;

        /// <summary>
        /// Checkboxes in the order used for the saved bit masks; in standard mode entry k optimizes
        /// mArrayFields[k].
        /// </summary>
        private CheckBox[]			chkField;
        private ExeField[]			mArrayFields;
        private string				_fileName = String.Empty;
        private string              _driveCompact = String.Empty;
        /// <summary>
        /// Bit k set means chkField[k] was checked; restored when the form is built and rewritten
        /// on close.
        /// </summary>
        private int					_fieldsMask;
        /// <summary>
        /// Same scheme for fictitious fields, where bit 0 belongs to chkField[NUM_STANDARDCHECK].
        /// </summary>
        private int					_fictitiusFieldsMask;
        private RegistryKey			_reg;
        private Optimize			_opti;
        private CncBoardServer		_cncServer;
        private ComboBox            _drives;
        /// <summary>
        /// True when Optimize.CompactEnabled; then chkField holds only the Normal/Mirror boxes and
        /// mArrayFields is not built.
        /// </summary>
        private bool                _tpaCompact;
        /// <summary>
        /// Created only on MT machines in standard mode; it is null otherwise, which the optimize
        /// and close handlers check.
        /// </summary>
        private EditBox             edtSpoil;
        private Label               lblSpoil;
        private WscSettings.v2.Settings     _wscSettings;
        #endregion
        #region Constructor

		public OptimizeForm(Optimize opti, string fileName, RalneVo.WscSettings.v2.Settings WscSettings)
		{
			this._opti = opti;
			_fileName = fileName;
			_wscSettings = WscSettings;
			
			// CreateSubKey opens each key if it already exists, so saved choices carry over
			// between sessions.
			using (RegistryKey softKey = Registry.CurrentUser.CreateSubKey("Software"))
			using (RegistryKey companyKey = softKey.CreateSubKey("T.P.A. S.p.A."))
			using (RegistryKey formKey = companyKey.CreateSubKey("OptimizeForm"))
				_reg = formKey.CreateSubKey("ProgramInfo");
			this.Disposed += delegate { _reg.Close(); };
				
			// Masks are read before InitializeComponent and the field setup below, because that
			// setup checks boxes from them.
			_fieldsMask = Int32.Parse(ReadReg(_reg, "OptFields", "0"));
			_fictitiusFieldsMask = Int32.Parse(ReadReg(_reg, "OptFictitiusFields", "0"));

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            opti.lang.ApplyMessagesToForm(this);

            // Removes mnemonic ampersands from the caption after messages are applied.
            this.Text = this.Text.Replace("&","");

            // Each header caption holds a message key from the designer and is replaced by the
            // text GetMessage returns for it.
            this.grid.DisplayLayout.Bands[0].Columns[0].Header.Caption = opti.lang.GetMessage(this.grid.DisplayLayout.Bands[0].Columns[0].Header.Caption);
            this.grid.DisplayLayout.Bands[0].Columns[1].Header.Caption = opti.lang.GetMessage(this.grid.DisplayLayout.Bands[0].Columns[1].Header.Caption);
            this.grid.DisplayLayout.Bands[0].Columns[2].Header.Caption = opti.lang.GetMessage(this.grid.DisplayLayout.Bands[0].Columns[2].Header.Caption);


            if (_opti.CompactEnabled)
            {
                _tpaCompact = true;
                CompileFormForCompact();
            }
            else
            {
                CompileFieldsArray();

                // The spoilboard thickness box is added only in standard mode on MT machines.
                if ( Optimize.IsMTMachine())
                    AddSpoilbordTick();
            }

            // connection to WSC
            btnToWsc.Enabled = ConnectToWsc();
		}

		#endregion
		#region Events

		/// <summary>
		/// The button is enabled only when ConnectToWsc succeeded, so _cncServer is set whenever
		/// this runs.
		/// </summary>
		private void btnToWsc_Click(object sender, System.EventArgs e)
		{
            this.Cursor = Cursors.WaitCursor;

			int listId = _cncServer.GetActiveList();
			if (listId == NO_OPENED_LIST)
			{
				_cncServer.NewExeList();
				listId = _cncServer.GetActiveList();
			}
				
			for(int i = 0; i <= chkField.GetUpperBound(0); i++)
			{
				if(chkField[i].Checked)
				{
                    // For example, a standard field whose value is 3 is sent as 4, while a
                    // fictitious field of value 105 is sent as 105.
                    ExeField queued = _tpaCompact ? ExeField.N_Field : mArrayFields[i];
                    int fieldNum = ((short)queued) < FIRST_FICT_FIELD_ID ? ((short)queued) + 1 : ((short)queued);
                    // Each line holds the prefix, the file name with the product directory
                    // stripped, a semicolon, the second prefix and the field number.
                    _cncServer.AddLine(listId, DTT_FILENAME + CompactFileName(_fileName) + ";" + DTT_FIELD + fieldNum.ToString());
				}
			}
			// Ends the list connection once all lines are added.
			_cncServer.ListConnectionTerminate(listId);
      
            this.Cursor = Cursors.Default;
		}

        
		/// <summary>
		/// Runs the checked fields one after another on the UI thread under the wait message,
		/// appending one row each; earlier rows stay until the form is shown again.
		/// </summary>
		private void btnOptimize_Click(object sender, System.EventArgs e)
		{
            this.Cursor = Cursors.WaitCursor;
            Optimize.MsgWait.Text = "Optimizing Process ...";
            Optimize.MsgWait.Show();
            
            double elabTime;
            string errMsg;

            // for each field
            for (int i = 0; i < chkField.Length; i++)
            {
                if (chkField[i].Checked)
                {
                    elabTime = 0;
                    errMsg = "";
                    // In compact mode every box optimizes N_Field and the box index picks the
                    // area: 0 (Normal) gives Area_Normal, 1 (Mirror) gives Area_Mirror. Standard
                    // mode leaves the area undefined and uses the field paired with the box.
                    ExeField field = _tpaCompact ? ExeField.N_Field : mArrayFields[i];
                    AreaMode mode = (i == 0) ? AreaMode.Area_Normal : AreaMode.Area_Mirror;
                    AreaMode areaMode = _tpaCompact ? mode : AreaMode.Area_NoDefined;

                    // Hands the drive picked in the combo box to the optimizer; in standard mode
                    // it stays empty.
                    _opti.DriveCompact = _driveCompact;

                    // Thickness is 0 unless the spoilboard box exists and holds a value.
                    double spoil = 0.0;
                    if (edtSpoil != null && edtSpoil.Value != null)
                        spoil = (double)edtSpoil.Value;

                    // elabTime is divided by 1000 and shown with up to three decimals, so 2500 is
                    // shown as 2.5.
                    if (_opti.OptimizeOnFieldWithTimeEditor(_fileName, field, areaMode, false, out elabTime, spoil, out errMsg) == true)
                    {
						dtOptRes.Rows.Add(new object[]
									{
										chkField[i].Text,
										"OK",
										(elabTime / 1000).ToString("0.###")
									});
						// The grid is bound to dtOptRes, so the row just added is the last grid
						// row and is the one colored.
						grid.Rows[grid.Rows.Count-1].CellAppearance.ForeColor = Color.Green;
                    }
                    else
                    {
						// On failure the row carries the optimizer's error message and a zero
						// time.
						dtOptRes.Rows.Add(new object[]
									{
										chkField[i].Text,
										errMsg,
										"0.000"
									});
						grid.Rows[grid.Rows.Count-1].CellAppearance.ForeColor = Color.Red;
                    }
                }
            }
            this.Cursor = Cursors.Default;
            Optimize.MsgWait.Close();
		}


		/// <summary>
		/// Rebuilds the masks from the current boxes. CreateMask() gives 1 and each CreateMask(i)
		/// doubles it, so box k maps to 2^k; with boxes 0 and 3 checked the stored value is 9.
		/// </summary>
		private void OptimizeForm_Closed(object sender, System.EventArgs e)
		{
			_fieldsMask = 0;
			_reg.SetValue("OptFields", _fieldsMask);
            // Standard mode stores only the sixteen designer boxes here; compact mode stores its
            // one or two boxes into the same value.
            int itemNum = _tpaCompact ? chkField.Length : NUM_STANDARDCHECK;
            int i = BitVector32.CreateMask();
			for(int item = 0; item < itemNum; item++)
			{
				if (chkField[item].Checked)	
					_fieldsMask |= i;
				i = BitVector32.CreateMask(i);
			}
			_reg.SetValue("OptFields", _fieldsMask); 
						
            // spoilbordtick memorize
            if (edtSpoil != null && edtSpoil.Value != null)
                _reg.SetValue("SpoilTick", edtSpoil.Value.ToString());

            // fictitius fields save
            if (chkField.Length > NUM_STANDARDCHECK)
            {
                // Fictitious boxes get their own mask starting again at bit 0, so their order must
                // match the order CompileFictitusFieldsArray creates them in.
                _fictitiusFieldsMask = 0;
                _reg.SetValue("OptFictitiusFields", _fictitiusFieldsMask);
                int j = BitVector32.CreateMask();
                for (int item = NUM_STANDARDCHECK; item < chkField.Length; item++)
                {
                    if (chkField[item].Checked)
                        _fictitiusFieldsMask |= j;
                    j = BitVector32.CreateMask(j);
                }
                _reg.SetValue("OptFictitiusFields", _fictitiusFieldsMask);
            }

			// Drops the controller connection opened by the constructor.
			DisconnectFromWsc();
		}

		/// <summary>
		/// Each time the dialog is shown, hidden boxes are unchecked so they are neither optimized
		/// nor saved, and previous results are cleared.
		/// </summary>
		private void OptimizeForm_VisibleChanged(object sender, System.EventArgs e)
		{
			if(this.Visible)
			{
				foreach(CheckBox chk in chkField)
				{
                    if(!chk.Visible )
						chk.Checked = false;
				}

				dtOptRes.Rows.Clear();
			}
		}
        /// <summary>
        /// Items read "Label (Name)". For "DATA (E:\)" the split gives "DATA ", "E:\" and an empty
        /// piece. The trailing space is cut from the label, the label is saved for next time, and
        /// E:\ becomes the compact drive.
        /// </summary>
        private void _drives_SelectedIndexChanged(object sender, EventArgs e)
        {
            // save the last selected drive
            string selected = (string)this._drives.SelectedItem;
            if (selected != null && selected != "")
            {
                string[] unit = selected.Split('(', ')');
                unit[0] = unit[0].Remove(unit[0].Length - 1);
                if (unit.Length > 1)
                {
                    _reg.SetValue("driveLblSelected", unit[0]);
                    _driveCompact = unit[1];
                }
            }
        }

		#endregion
		#region Methods

        /// <summary>
        /// Connects only when a controller process runs and the settings enable network connection.
        /// Any exception during setup leaves _cncServer null and returns false, which disables the
        /// queue button.
        /// </summary>
        private bool ConnectToWsc()
		{
            bool wscRun = WSCRunning();

            if (!wscRun || !_wscSettings.EnabledNetConnection)
                return false;

            try
            {
                _cncServer = new CncBoardServer();
                _cncServer.Settings(IP_ADDR, PORT);
                _cncServer.ServerConnection = true;
                return true;
            }
            catch
            {
                _cncServer = null;
                return false;
            }
		}

        /// <summary>
        /// True if any process named WSC, WSCM or WSCF exists.
        /// </summary>
        private bool WSCRunning()
        {
            Process[] p = Process.GetProcessesByName("WSC");
            Process[] pm = Process.GetProcessesByName("WSCM");
            Process[] pf = Process.GetProcessesByName("WSCF");
            return ((p.GetUpperBound(0) != PROC_NOT_FOUND) || (pm.GetUpperBound(0) != PROC_NOT_FOUND) || (pf.GetUpperBound(0) != PROC_NOT_FOUND));       
        }

		/// <summary>
		/// Does nothing when no connection was made.
		/// </summary>
		private void DisconnectFromWsc()
		{
			if(_cncServer != null)
			{
				_cncServer.ServerConnection = false;
				_cncServer = null;
			}
		}
        
		/// <summary>
		/// When the file lies under the product directory, that prefix is removed and the result is
		/// upper-cased: product dir C:\Prod and file C:\Prod\Jobs\a.pgm give JOBS\A.PGM. Other
		/// files keep their full path and case.
		/// </summary>
		private string CompactFileName(string fileName)
		{
            string fileDir = Path.GetDirectoryName(fileName);
            string dirProduct = TpaIni.GetDirProduct();

            if (fileDir.ToUpper(CultureInfo.InvariantCulture).Contains(dirProduct.ToUpper(CultureInfo.InvariantCulture)))
                fileName = fileName.ToUpper(CultureInfo.InvariantCulture).Replace(dirProduct.ToUpper(CultureInfo.InvariantCulture) + "\\", string.Empty);
			
			return fileName;
		}

        /// <summary>
        /// Returns def when the key or the value is missing; otherwise returns the stored value
        /// through ToString.
        /// </summary>
        private string ReadReg(RegistryKey key, string name, string def)
        {
            if (key != null && key.GetValue(name) != null)
                return key.GetValue(name).ToString();
            else
                return def;             
        }

        #region Compile Fields Array
        /// <summary>
        /// Sizes both parallel arrays to sixteen plus the fictitious count and fills the standard
        /// slots. CompileFictitusFieldsArray then fills the rest before the array is handed to the
        /// optimizer.
        /// </summary>
        private void CompileFieldsArray()
        {
            if ((_opti.FictitiousField != null) && (_opti.FictitiousField.FictitiousFields != null) && (_opti.FictitiousField.FictitiousFields.Count > 0))
            {
                mArrayFields = new ExeField[NUM_STANDARDCHECK + _opti.FictitiousField.FictitiousFields.Count];
                chkField = new CheckBox[NUM_STANDARDCHECK + _opti.FictitiousField.FictitiousFields.Count];
            }
            else
            {
                mArrayFields = new ExeField[NUM_STANDARDCHECK];
                chkField = new CheckBox[NUM_STANDARDCHECK];
            }

            //
            // chkField_0 and chkField_1 are Vertical
            // chkField_2 and chkField_3 are Horinzontal
            // chkField_4 and chkField_5 are Angular
            // chkField_6 and chkField_7 are Null
            //

            chkField[0] = this.chk_R;
            // The index order fixes both the field paired with each box and the mask bit it uses,
            // so reordering changes what saved masks restore.
            chkField[1] = this.chk_R2;
            chkField[2] = this.chk_T2;
            chkField[3] = this.chk_T;
            chkField[4] = this.chk_A;
            chkField[5] = this.chk_A2;
            chkField[6] = this.chk_S2;
            chkField[7] = this.chk_S;
            chkField[8] = this.chk_R1;
            chkField[9] = this.chk_R12;
            chkField[10] = this.chk_T12;
            chkField[11] = this.chk_T1;
            chkField[12] = this.chk_A1;
            chkField[13] = this.chk_A12;
            chkField[14] = this.chk_S12;
            chkField[15] = this.chk_S1;


            mArrayFields[0] = ExeField.R_Field;
            mArrayFields[1] = ExeField.Rbis_Field;
            mArrayFields[2] = ExeField.Tbis_Field;
            mArrayFields[3] = ExeField.T_Field;
            mArrayFields[4] = ExeField.A_Field;
            mArrayFields[5] = ExeField.Abis_Field;
            mArrayFields[6] = ExeField.Sbis_Field;
            mArrayFields[7] = ExeField.S_Field;
            mArrayFields[8] = ExeField.R1_Field;
            mArrayFields[9] = ExeField.R1bis_Field;
            mArrayFields[10] = ExeField.T1bis_Field;
            mArrayFields[11] = ExeField.T1_Field;
            mArrayFields[12] = ExeField.A1_Field;
            mArrayFields[13] = ExeField.A1bis_Field;
            mArrayFields[14] = ExeField.S1bis_Field;
            mArrayFields[15] = ExeField.S1_Field;

            // if the vertical field is not visible then it hasn't second field and so it is not displayed
            this.chkField[1].Visible = (_opti.tecno.tecPar.ParMachine[0].Fields[0].M2Field.OffSetX != 0);
            // if the horizontal field is not visible then it hasn't second field and so it is not displayed
            this.chkField[2].Visible = (_opti.tecno.tecPar.ParMachine[0].Fields[0].T2Field.OffSetX != 0);
            // if the angular field is not visible then it hasn't second field and so it is not displayed
            this.chkField[5].Visible = (_opti.tecno.tecPar.ParMachine[0].Fields[0].A2Field.OffSetX != 0);
            // if the null field is not visible then it hasn't second field and so it is not displayed
            this.chkField[6].Visible = (_opti.tecno.tecPar.ParMachine[0].Fields[0].N2Field.OffSetX != 0);

            // the same strategy for the mirror fields. The operations done for the normal field are done again for the mirror field
            this.chkField[9].Visible = (_opti.tecno.tecPar.ParMachine[0].Fields[1].M2Field.OffSetX != 0);
            // A second-field box stays visible only when that field's OffSetX is nonzero.
            this.chkField[10].Visible = (_opti.tecno.tecPar.ParMachine[0].Fields[1].T2Field.OffSetX != 0);
            this.chkField[13].Visible = (_opti.tecno.tecPar.ParMachine[0].Fields[1].A2Field.OffSetX != 0);
            this.chkField[14].Visible = (_opti.tecno.tecPar.ParMachine[0].Fields[1].N2Field.OffSetX != 0);

            // initialize the array of the fictitious fiels
            CompileFictitusFieldsArray();

            // Assigned after the fictitious entries are filled, so the optimizer receives the full
            // array.
            _opti.ArrayFields = mArrayFields;

            // set the check box value with the memorized vlaues
            int i = BitVector32.CreateMask();
            // Restores the sixteen standard boxes from bits 0 to 15.
            for (int item = 0; item < NUM_STANDARDCHECK; item++)
            {
                if ((_fieldsMask & i) == i)
                    chkField[item].Checked = true;
                i = BitVector32.CreateMask(i);
            }
        }

        /// <summary>
        /// Adds one auto-sized checkbox per fictitious field, tagged with its FieldsData, in rows
        /// below the S1 row.
        /// </summary>
        private void CompileFictitusFieldsArray()
        {
            if ((_opti.FictitiousField != null) && (_opti.FictitiousField.FictitiousFields != null) && (_opti.FictitiousField.FictitiousFields.Count > 0))
            {
                // display line separator
                lineSepFields.Visible = true;

                CheckBox[] chkFldTemp = new System.Windows.Forms.CheckBox[_opti.FictitiousField.FictitiousFields.Count];

                int i = 0;

                // The first row starts 24 pixels below S1, at x = 12.
                int top = chk_S1.Top + 24;
                Point PointCb = new Point(12, top);
                foreach( RalneVo.FictitiousFields.v2.FieldsData fld in _opti.FictitiousField.FictitiousFields)
                {
                    // fictitius fields creation and array file
                    chkFldTemp[i] = new System.Windows.Forms.CheckBox();
                    chkFldTemp[i].AutoSize = true;
                    chkFldTemp[i].Tag = fld;
                    this.grpFields.Controls.Add(chkFldTemp[i]);
                    chkFldTemp[i].Location = new System.Drawing.Point(PointCb.X, PointCb.Y);
                    chkFldTemp[i].Name = "chk_" + fld.Name;
                    chkFldTemp[i].Size = new System.Drawing.Size(44, 24);
                    chkFldTemp[i].TabIndex = 0;
                    chkFldTemp[i].Text = fld.Name;
                    // calc the next position
                    PointCb.X += chkFldTemp[i].Size.Width * 2;
                    // Each box moves X on by twice the box width, and the layout wraps to a new
                    // row once X passes the R column.
                    if (PointCb.X > chk_R.Location.X)
                    {
                        PointCb.X = 12;
                        PointCb.Y += 24;
                    }
                    // The field value is cast through short to ExeField.
                    mArrayFields[NUM_STANDARDCHECK + i] = (ExeField)(short)fld.Value;
                    chkField[NUM_STANDARDCHECK + i] =  chkFldTemp[i];

                    i++;
                }

                // grpReport adjust perimeters
                grpReport.Top = grpReport.Top + PointCb.Y + 30 - grpFields.Height;
                // The field group grows to the last row's Y plus 30, and the report group moves
                // down and shrinks by the same amount. With one row at Y = 64 the group becomes 94
                // high, so the report moves down 26 and loses 26 in height.
                grpReport.Height = grpReport.Height - (PointCb.Y + 30 - grpFields.Height);
                grpFields.Height = PointCb.Y + 30;
                // set the check box value with the memorized vlaues
                int j = BitVector32.CreateMask();
                // Bit 0 of the fictitious mask maps to the first fictitious box.
                for (i = NUM_STANDARDCHECK; i < chkField.Length; i++)
                {
                    if ((_fictitiusFieldsMask & j) == j)
                        chkField[i].Checked = true;
                    j = BitVector32.CreateMask(j);
                }
            }
        }
        #endregion
        #region Compile Form For Compact

        /// <summary>
        /// Replaces the sixteen designer boxes with a Normal box and, when the ini key
        /// MirrorEnabled is 1, a Mirror box, then adds a combo box of ready drives.
        /// </summary>
        private void CompileFormForCompact()
        {
            DriveInfo[] drivers = DriveInfo.GetDrives();

            string mirror = TpaIni.GetIniStringInSection("Optimizer", "MirrorEnabled", "1");
            
            // label selected
            string lastDrive = this.ReadReg(_reg, "driveLblSelected", "");

            // set check box for compact and hide the rest
            HideCheckBoxes();

            if (mirror == "1")
            {
                chkField = new CheckBox[2];
                chkField[1] = new CheckBox();
                chkField[1].Location = this.chk_A.Location;
                chkField[1].Text = "Mirror";
            }
            else
            {
                chkField = new CheckBox[1];
            }
            
            chkField[0] = new CheckBox();
            chkField[0].Location = this.chk_S.Location;
            chkField[0].Text = "Normal";

            // The compact boxes reuse bits 0 and 1 of OptFields.
            int fldMsk = BitVector32.CreateMask();
            int i;
            for (i = 0; i < chkField.Length; i++)
            {
                if ((_fieldsMask & fldMsk) == fldMsk)
                    chkField[i].Checked = true;
                fldMsk = BitVector32.CreateMask(fldMsk);
                this.grpFields.Controls.Add(chkField[i]);
            }

            // set combobox for the compact drivers
            Label labelDriver = new Label();
            labelDriver.Text = "USB drive: ";
            labelDriver.Size = new Size(70, 12);
            labelDriver.Location = new Point(chk_S1.Location.X, chk_S1.Location.Y + 4);
            this.grpFields.Controls.Add(labelDriver);

            _drives = new ComboBox();
            _drives.Location = new Point(chk_S1.Location.X + labelDriver.Width, chk_S1.Location.Y);
            _drives.SelectedIndexChanged += new System.EventHandler(this._drives_SelectedIndexChanged);
            this.grpFields.Controls.Add(_drives);

            i = 0;
            int index = 0;
            // Only ready drives are listed, and index counts listed drives only, so the saved
            // label still selects the right item when drives before it are skipped.
            foreach (DriveInfo driver in drivers)
            {
                if (driver.IsReady)
                {
                    _drives.Items.Add(driver.VolumeLabel + " (" + driver.Name + ")");
                    if (lastDrive == driver.VolumeLabel)
                        index = i;
                    i++;
                }
            }
            // Setting SelectedIndex raises SelectedIndexChanged, which sets _driveCompact; with no
            // saved match the first drive is chosen.
            _drives.SelectedIndex = index;
        }
        #endregion
        #region Utilities
        /// <summary>
        /// Hides every designer box; compact mode shows its own boxes instead.
        /// </summary>
        private void HideCheckBoxes()
        {
            this.chk_R.Visible = false;
            this.chk_R2.Visible = false;
            this.chk_T2.Visible = false;
            this.chk_T.Visible = false;
            this.chk_A.Visible = false;
            this.chk_A2.Visible = false;
            this.chk_S2.Visible = false;
            this.chk_S.Visible = false;
            this.chk_R1.Visible = false;
            this.chk_R12.Visible = false;
            this.chk_T12.Visible = false;
            this.chk_T1.Visible = false;
            this.chk_A1.Visible = false;
            this.chk_A12.Visible = false;
            this.chk_S12.Visible = false;
            this.chk_S1.Visible = false;
        }

        /// <summary>
        /// Places the thickness box where the report group began and restores its last saved value.
        /// The report group is then pushed below the box and shrunk by the box height plus 30.
        /// </summary>
        private void AddSpoilbordTick()
        {
            Point p = this.grpReport.Location;

            edtSpoil = new EditBox();
            lblSpoil = new Label();

            // spoil bord tick
            this.edtSpoil.Location = new System.Drawing.Point(p.X + 150, p.Y + 3);
            this.edtSpoil.DecimalDigits = 2;
            this.edtSpoil.ContentType = EditBoxContentType.DecimalPositiveNumber;
            // The value is stored as text on close and parsed back here with Double.Parse.
            this.edtSpoil.Value = Double.Parse(ReadReg(_reg, "SpoilTick", "0"));
            this.Controls.Add(this.edtSpoil);

            this.lblSpoil.Location = new System.Drawing.Point(p.X, p.Y + 6);
            this.lblSpoil.Size = new System.Drawing.Size(150, lblSpoil.Height);
            this.lblSpoil.Text = _opti.lang.GetMessage("!306Spoilboard Tickness");
            this.Controls.Add(this.lblSpoil);

            grpReport.Top = edtSpoil.Location.Y + 30;
            grpReport.Height = grpReport.Height - (edtSpoil.Height + 30);
            
        }
        #endregion
		#endregion
	}
	#endregion
}
