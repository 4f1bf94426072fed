/*
 * Lets the user pick names from a grid and batch-process them, either as groups of XML panel files
 * in the export directory or as CSV files in the panels directory. The caller fills AG_aListaXml
 * and sets BeamMainForm1 before showing the form. Load localizes the texts and copies the list
 * into grid column 0, so grid row i corresponds to AG_aListaXml[i]. Toggling chkCsv after load
 * rebuilds both the list and the grid from disk. On Ok, each selected name is processed through
 * BeamMainForm1 and its editor, and a processed count is reported.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using RalneVo.ProgList.v2;

namespace BeamBoard
{
	/// <summary>
	/// Summary description for frmListaXml.
	/// </summary>
	public class frmListaXml : System.Windows.Forms.Form
	{
		#region Variabili private

		private System.ComponentModel.IContainer components;
		#endregion

		#region Variabili pubbliche

		/// <summary>
		/// Main form that supplies directories, language, flags and the editor and cutter objects;
		/// Load and the click handlers dereference it, so it must be set before the form is shown.
		/// </summary>
		public BeamMainForm BeamMainForm1;
		public byte    AG_bOrient;                                     // 0=Orizzontale, 1=Verticale
		public double  AG_dQIn;                                        // Quota di inizio ripetizione schema in pannello
		public double  AG_dQFin;                                       // Quota di fine ripetizione schema in pannello
		public double  AG_dQBaseT;                                     // Quota base tagli orizzontali in schema
		public double  AG_dProf;                                       // Profondita' pannello
		public double  AG_dLarg;                                       // Larghezza pannello
		public bool    AG_bInterr;                                     // Abilita taglio interrotto
		public double  AG_dCorrez;                                     // Correzione lama
		public string  AG_sQuota;                                      // Quote tagli orizzontali
		public string  AG_sRipetizioni;                                // Ripetizioni tagli orizzontali
		public double  AG_dLimite;                                     // Limite distanza taglio trinciante
		public string  AG_sFileCsv;                                     // File csv gia scelto
		public bool    AG_bFileCsv;                                     // Ho scelto un file csv
		/// <summary>
		/// Stays false until Load finishes, so chkCsv_CheckedChanged ignores the Checked change
		/// that Load itself makes.
		/// </summary>
		public bool AG_bLoad;
		/// <summary>
		/// Names shown in grid column 0, in row order; grid row indexes are used directly as
		/// indexes into this list, so both must always be cleared and filled together.
		/// </summary>
		public ArrayList AG_aListaXml;
		#endregion

		#region Variabile tipi Ini

		/// <summary>
		/// Helper for localized strings, path separators and debug logging; Load points it at
		/// BeamMainForm1.
		/// </summary>
		public FunzioniGlobali Funzioni;
		#endregion

		#region Variabili Design
		private DevComponents.DotNetBar.ButtonX btnOk;
		private DevComponents.DotNetBar.ButtonX btnAnnulla;
		private DevComponents.DotNetBar.SuperTabItem tabProduzione;
		private System.Windows.Forms.FolderBrowserDialog fldDirettori;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private DevComponents.DotNetBar.Controls.GroupPanel gpTagli;
		/// <summary>
		/// Users cannot add or delete rows and column 0 is not sortable, which keeps row indexes
		/// aligned with AG_aListaXml.
		/// </summary>
		public System.Windows.Forms.DataGridView grdPezzi;
		private Infragistics.Win.UltraDataGridView.UltraCheckEditorColumn Abilita;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkSeleziona;
		private System.Windows.Forms.DataGridViewTextBoxColumn Codice;
		private System.Windows.Forms.DataGridViewTextBoxColumn Prog;
		private System.Windows.Forms.DataGridViewTextBoxColumn Descrizione;
		private System.Windows.Forms.DataGridViewTextBoxColumn Materiale;
		private System.Windows.Forms.DataGridViewTextBoxColumn MaterialeBordo1;
		private System.Windows.Forms.DataGridViewTextBoxColumn SpessoreBordo1;
		private System.Windows.Forms.DataGridViewTextBoxColumn MaterialeBordo2;
		private System.Windows.Forms.DataGridViewTextBoxColumn SpessoreBordo2;
		private System.Windows.Forms.DataGridViewTextBoxColumn MaterialeBordo3;
		private System.Windows.Forms.DataGridViewTextBoxColumn SpessoreBordo3;
		private System.Windows.Forms.DataGridViewTextBoxColumn MaterialeBordo4;
		private System.Windows.Forms.DataGridViewTextBoxColumn SpessoreBordo4;
		private System.Windows.Forms.DataGridViewTextBoxColumn Cliente;
		/// <summary>
		/// Shows the XML file currently being processed during the Ok loop.
		/// </summary>
		private DevComponents.DotNetBar.LabelX lblXml;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkCsv;
		#endregion

		#region frmListaXml - Costruttori
		/// <summary>
		/// Leaves AG_sQuota and AG_sRipetizioni unset; the other constructor differs only in
		/// storing them.
		/// </summary>
		public frmListaXml()
		{
			InitializeComponent();
			Funzioni = new FunzioniGlobali();
			AG_aListaXml = new ArrayList();
			AG_bFileCsv = false;
			AG_bLoad = false;
		}

		public frmListaXml(string sQuota,string sRipetizioni)
		{
			InitializeComponent();
			Funzioni = new FunzioniGlobali();
			AG_aListaXml = new ArrayList();
			AG_sQuota = sQuota;
			AG_sRipetizioni = sRipetizioni;
			AG_bFileCsv = false;
			AG_bLoad = false;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// btnOk carries DialogResult.OK, so the dialog closes after its click handler unless the
		/// handler sets DialogResult to None. Only column 0 is visible; columns 1 to 12 are hidden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListaXml));
			this.btnOk = new DevComponents.DotNetBar.ButtonX();
			this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
			this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
			this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.gpTagli = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.chkCsv = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.lblXml = new DevComponents.DotNetBar.LabelX();
			this.chkSeleziona = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.grdPezzi = new System.Windows.Forms.DataGridView();
			this.Codice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Prog = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Descrizione = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Materiale = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.MaterialeBordo1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SpessoreBordo1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.MaterialeBordo2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SpessoreBordo2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.MaterialeBordo3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SpessoreBordo3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.MaterialeBordo4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SpessoreBordo4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Cliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gpTagli.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdPezzi)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(367, 428);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnAnnulla
			// 
			this.btnAnnulla.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAnnulla.Location = new System.Drawing.Point(459, 428);
			this.btnAnnulla.Name = "btnAnnulla";
			this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
			this.btnAnnulla.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnAnnulla.TabIndex = 7;
			this.btnAnnulla.Text = "Annulla";
			// 
			// tabProduzione
			// 
			this.tabProduzione.GlobalItem = false;
			this.tabProduzione.Name = "tabProduzione";
			this.tabProduzione.Text = "Produzione";
			// 
			// gpTagli
			// 
			this.gpTagli.BackColor = System.Drawing.Color.Transparent;
			this.gpTagli.CanvasColor = System.Drawing.SystemColors.Control;
			this.gpTagli.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.gpTagli.Controls.Add(this.chkCsv);
			this.gpTagli.Controls.Add(this.lblXml);
			this.gpTagli.Controls.Add(this.chkSeleziona);
			this.gpTagli.Controls.Add(this.grdPezzi);
			this.gpTagli.Location = new System.Drawing.Point(17, 12);
			this.gpTagli.Name = "gpTagli";
			this.gpTagli.Size = new System.Drawing.Size(517, 404);
			this.gpTagli.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.gpTagli.Style.BackColorGradientAngle = 90;
			this.gpTagli.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.gpTagli.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTagli.Style.BorderBottomWidth = 1;
			this.gpTagli.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.gpTagli.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTagli.Style.BorderLeftWidth = 1;
			this.gpTagli.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTagli.Style.BorderRightWidth = 1;
			this.gpTagli.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.gpTagli.Style.BorderTopWidth = 1;
			this.gpTagli.Style.Class = "";
			this.gpTagli.Style.CornerDiameter = 4;
			this.gpTagli.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.gpTagli.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.gpTagli.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.gpTagli.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.gpTagli.StyleMouseDown.Class = "";
			this.gpTagli.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.gpTagli.StyleMouseOver.Class = "";
			this.gpTagli.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.gpTagli.TabIndex = 3;
			this.gpTagli.Text = "Impostazioni";
			// 
			// chkCsv
			// 
			this.chkCsv.BackColor = System.Drawing.Color.Transparent;
			this.chkCsv.BackgroundStyle.Class = BeamBoard.Properties.Resources.String00096;
			this.chkCsv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.chkCsv.Location = new System.Drawing.Point(16, 357);
			this.chkCsv.Name = "chkCsv";
			this.chkCsv.Size = new System.Drawing.Size(210, 23);
			this.chkCsv.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.chkCsv.TabIndex = 130;
			this.chkCsv.Text = "File Csv";
			this.chkCsv.CheckedChanged += new System.EventHandler(this.chkCsv_CheckedChanged);
			// 
			// lblXml
			// 
			this.lblXml.BackColor = System.Drawing.Color.Transparent;
			this.lblXml.BackgroundStyle.Class = BeamBoard.Properties.Resources.String00096;
			this.lblXml.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblXml.Location = new System.Drawing.Point(253, 329);
			this.lblXml.Name = "lblXml";
			this.lblXml.Size = new System.Drawing.Size(241, 25);
			this.lblXml.TabIndex = 129;
			// 
			// chkSeleziona
			// 
			this.chkSeleziona.BackColor = System.Drawing.Color.Transparent;
			this.chkSeleziona.BackgroundStyle.Class = BeamBoard.Properties.Resources.String00096;
			this.chkSeleziona.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.chkSeleziona.Location = new System.Drawing.Point(16, 329);
			this.chkSeleziona.Name = "chkSeleziona";
			this.chkSeleziona.Size = new System.Drawing.Size(210, 23);
			this.chkSeleziona.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.chkSeleziona.TabIndex = 128;
			this.chkSeleziona.Text = "Seleziona tutti";
			this.chkSeleziona.CheckedChanged += new System.EventHandler(this.chkSeleziona_CheckedChanged);
			// 
			// grdPezzi
			// 
			this.grdPezzi.AllowUserToAddRows = false;
			this.grdPezzi.AllowUserToDeleteRows = false;
			this.grdPezzi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.grdPezzi.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.grdPezzi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdPezzi.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Codice,
			this.Prog,
			this.Descrizione,
			this.Materiale,
			this.MaterialeBordo1,
			this.SpessoreBordo1,
			this.MaterialeBordo2,
			this.SpessoreBordo2,
			this.MaterialeBordo3,
			this.SpessoreBordo3,
			this.MaterialeBordo4,
			this.SpessoreBordo4,
			this.Cliente});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.grdPezzi.DefaultCellStyle = dataGridViewCellStyle2;
			this.grdPezzi.Location = new System.Drawing.Point(16, 15);
			this.grdPezzi.Name = "grdPezzi";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.grdPezzi.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.grdPezzi.Size = new System.Drawing.Size(478, 308);
			this.grdPezzi.TabIndex = 2;
			// 
			// Codice
			// 
			this.Codice.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Codice.HeaderText = "Xml";
			this.Codice.Name = "Codice";
			this.Codice.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Codice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Prog
			// 
			this.Prog.HeaderText = "Programma";
			this.Prog.Name = "Prog";
			this.Prog.Visible = false;
			this.Prog.Width = 125;
			// 
			// Descrizione
			// 
			this.Descrizione.HeaderText = "Descrizione";
			this.Descrizione.Name = "Descrizione";
			this.Descrizione.Visible = false;
			// 
			// Materiale
			// 
			this.Materiale.HeaderText = "Materiale";
			this.Materiale.Name = "Materiale";
			this.Materiale.Visible = false;
			// 
			// MaterialeBordo1
			// 
			this.MaterialeBordo1.HeaderText = "Materiale bordo 1";
			this.MaterialeBordo1.Name = "MaterialeBordo1";
			this.MaterialeBordo1.Visible = false;
			this.MaterialeBordo1.Width = 125;
			// 
			// SpessoreBordo1
			// 
			this.SpessoreBordo1.HeaderText = "Spessore bordo 1";
			this.SpessoreBordo1.Name = "SpessoreBordo1";
			this.SpessoreBordo1.Visible = false;
			this.SpessoreBordo1.Width = 125;
			// 
			// MaterialeBordo2
			// 
			this.MaterialeBordo2.HeaderText = "Materiale bordo 2";
			this.MaterialeBordo2.Name = "MaterialeBordo2";
			this.MaterialeBordo2.Visible = false;
			this.MaterialeBordo2.Width = 125;
			// 
			// SpessoreBordo2
			// 
			this.SpessoreBordo2.HeaderText = "Spessore bordo 2";
			this.SpessoreBordo2.Name = "SpessoreBordo2";
			this.SpessoreBordo2.Visible = false;
			this.SpessoreBordo2.Width = 125;
			// 
			// MaterialeBordo3
			// 
			this.MaterialeBordo3.HeaderText = "Materiale bordo 3";
			this.MaterialeBordo3.Name = "MaterialeBordo3";
			this.MaterialeBordo3.Visible = false;
			this.MaterialeBordo3.Width = 125;
			// 
			// SpessoreBordo3
			// 
			this.SpessoreBordo3.HeaderText = "Spessore bordo 3";
			this.SpessoreBordo3.Name = "SpessoreBordo3";
			this.SpessoreBordo3.Visible = false;
			this.SpessoreBordo3.Width = 125;
			// 
			// MaterialeBordo4
			// 
			this.MaterialeBordo4.HeaderText = "Materiale bordo 4";
			this.MaterialeBordo4.Name = "MaterialeBordo4";
			this.MaterialeBordo4.Visible = false;
			this.MaterialeBordo4.Width = 125;
			// 
			// SpessoreBordo4
			// 
			this.SpessoreBordo4.HeaderText = "Spessore Bordo 4";
			this.SpessoreBordo4.Name = "SpessoreBordo4";
			this.SpessoreBordo4.Visible = false;
			this.SpessoreBordo4.Width = 125;
			// 
			// Cliente
			// 
			this.Cliente.HeaderText = "Cliente";
			this.Cliente.Name = "Cliente";
			this.Cliente.Visible = false;
			// 
			// frmListaXml
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnAnnulla;
			this.ClientSize = new System.Drawing.Size(546, 463);
			this.Controls.Add(this.gpTagli);
			this.Controls.Add(this.btnAnnulla);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListaXml";
			this.Text = "Xml list";
			this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
			this.gpTagli.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdPezzi)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Returns before any check; because btnOk's DialogResult is OK, the form still closes
			// with OK and nothing is processed.
			if (BeamMainForm1.AG_bOttimizzazioneArdis)
			{
				return;
			}

			string RIS_sRis = "";
			// Resource 261 is the error text for an empty selection; RIS_sRis is reused later for
			// the result message.
			Funzioni.RisorsaStringa(261, BeamMainForm1.AG_sLingua, out RIS_sRis);

			if (grdPezzi.SelectedRows.Count < 1)
			{
				MessageBox.Show(RIS_sRis, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Overrides the button's OK result so the dialog stays open and the user can
                // select rows.
                this.DialogResult = DialogResult.None;
                return;
			}

			// Export file
            if(!chkCsv.Checked)
            {
		        string sDirExport = BeamMainForm1.AG_sDirArdisExport;
		        Funzioni.AggiungeSep(ref sDirExport);
			
		        int nContatore = 0;
                for(int i=0; i< grdPezzi.SelectedRows.Count; i++)
                {
                    bool bRes = true;
		            // Maps the selected row back to its name through the row index, relying on the
		            // list and grid being filled in the same order.
		            string sFile = (string)AG_aListaXml[grdPezzi.SelectedRows[i].Index];
			        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(sDirExport);
        			// Collects every file of the group; for sFile "ORD1" the pattern matches
        			// "ORD1_1.Xml" and "ORD1_2.Xml".
        			System.IO.FileInfo[] files = di.GetFiles(sFile + "_*.Xml");
			        System.Collections.Generic.List<string> tmpList = new System.Collections.Generic.List<string>();
			        string tmpErrMsg = "";
			
			        foreach (System.IO.FileInfo fi in files)
			        {
                        string sName = sDirExport + fi.Name;
				        // Skips entries that were removed from disk after GetFiles built the
				        // array, for instance a "_2" file deleted at a previous step.
				        if(System.IO.File.Exists(sName))
				        {
                            // Completo nome dell'xml
    				        lblXml.Text = System.IO.Path.GetFileNameWithoutExtension(fi.Name);
				            lblXml.Refresh();
				            // Lets the label repaint while this loop blocks the UI thread.
				            Application.DoEvents();
                            BeamMainForm1._edt.ResetPannelloTagli();
				            string sDatiTaglio = "";
				            string sPezzi      = "";
                            string sOpt        = "";
        				    BeamMainForm1.AG_bLeggeTutteLeEtichette = true;
                            bool bPezzoStPl = false;
				            // A read failure marks the whole name as failed, which suppresses its
				            // list file below, but the remaining files of the group are still
				            // processed.
				            if(!BeamMainForm1._edt.LeggePannelloXml(sDirExport + fi.Name, true, false, false, true, ref sDatiTaglio, ref sPezzi, ref sOpt, ref bPezzoStPl))
					            bRes = false;
					        else
					        {
                                BeamMainForm1.AG_sOptim = sOpt;
                                BeamMainForm1._edt.SettaTagliRip();
                                // AG_bRicorsivo is raised only while ShowIDPezzi runs.
                                BeamMainForm1.AG_bRicorsivo = true;
                                BeamMainForm1._edt.ShowIDPezzi();
                                BeamMainForm1.AG_bRicorsivo = false;
					        
					            // Elimino file xml
					            System.IO.File.Delete(sDirExport + fi.Name);
					            System.Threading.Thread.Sleep(150);
					        
					            // Salvataggio pannello e creazione sequenza di taglio
                                int nPage = 1;
                                int nMaxNumPezzi = 0;
					            int nNumPageAvail = 1;
					            int nMaxForzaPz = 0;
					            // Fills nPage, nNumPageAvail, nMaxNumPezzi and nMaxForzaPz from
					            // the cutting data just read; the first two drive the main save.
					            BeamMainForm1._edt.CalcolaRipetizioni(sDatiTaglio, sPezzi, bPezzoStPl, ref nPage,  ref nNumPageAvail, ref nMaxNumPezzi, ref nMaxForzaPz);
					            BeamMainForm1._edt.SalvaPannelloXml(sDirExport + fi.Name, sFile + ".Csv", true, true, ref nPage, ref nNumPageAvail, false);
                                System.Threading.Thread.Sleep(150);
					            
                                // No cut sequence is created while a simulation is on: with both
                                // _simul and _edt present, either the 2D or the 3D flag disables
                                // it; with only _edt, the 2D flag does.
                                bool bCreaSeq = true;
					            if(BeamMainForm1._simul != null && BeamMainForm1._edt != null)
					            {
						            if(BeamMainForm1._edt.AG_bSimul2D || BeamMainForm1._simul.AG_bSimul3D)
							            bCreaSeq = false;
					            }
					            else if(BeamMainForm1._edt != null && BeamMainForm1._edt.AG_bSimul2D)
				                    bCreaSeq = false;
						        if(bCreaSeq)	
						        {
							        if(BeamMainForm1.AG_bDebug) Funzioni.ScriveDebug("BeamMainForm",19,0,"btnSave_Click-Optim");
							        // A non-zero return means failure; tmpErrMsg is shown and
							        // logged, and the loop continues.
							        if(BeamMainForm1.AG_Cutter.CreaSequenzaTagli(sDirExport + fi.Name, "", ref tmpList, ref tmpErrMsg) != 0)
							        {
								        MessageBox.Show(tmpErrMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        if(BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListaXml",1,0,"btnOk_Click-" + tmpErrMsg);
							        }
							        if(BeamMainForm1.AG_bDebug) Funzioni.ScriveDebug("BeamMainForm",20,0,"btnSave_Click-Optim");
						        }
						        // A second panel file is written when either leftover value is
						        // positive; "ORD1_1.Xml" gives "ORD1_1_2.Xml", and any existing
						        // file with that name is deleted first.
						        if(nMaxNumPezzi > 0 || nMaxForzaPz > 0)
						        {
							        string sName2 = System.IO.Path.GetFileNameWithoutExtension(sDirExport + fi.Name);
							        sName2 = sName2 + "_2.Xml";
							        if(System.IO.File.Exists(sDirExport + sName2))
								        System.IO.File.Delete(sDirExport + sName2);
                                    System.Threading.Thread.Sleep(150);
							        // nMaxNumPezzi and nMaxForzaPz are passed in the positions
							        // that the main save fills with nPage and nNumPageAvail.
							        BeamMainForm1._edt.SalvaPannelloXml(sDirExport + sName2, sFile + ".Csv", true, true, ref nMaxNumPezzi, ref nMaxForzaPz, false);
						            System.Threading.Thread.Sleep(150);
							        if(bCreaSeq)
							        {    
								        // Empties the output list so that the second sequence does
								        // not append to the first.
								        tmpList.Clear();
								        if(BeamMainForm1.AG_bDebug) Funzioni.ScriveDebug("BeamMainForm",17,0,"btnSave_Click-Optim");
									    if(BeamMainForm1.AG_Cutter.CreaSequenzaTagli(sDirExport + sName2, "", ref tmpList, ref tmpErrMsg) != 0)
									    {
										    MessageBox.Show(tmpErrMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            if(BeamMainForm1.AG_bDebug) BeamMainForm1.Funzioni.ScriveDebug("ListaXml",1,0,"btnOk_Click-" + tmpErrMsg);
									    }
							            if(BeamMainForm1.AG_bDebug) Funzioni.ScriveDebug("BeamMainForm",18,0,"btnSave_Click-Optim");
							        }
						        }
                                // Counts every XML file read successfully, not every selected
                                // name: two names with three files each give 6.
                                nContatore++;
                            }
                        }
			        }
				    // Creo file lista
    				if(bRes)
                    {
				        string sDirExportList = BeamMainForm1.AG_sDirPannelli;
				        Funzioni.AggiungeSep(ref sDirExportList);
				        sDirExportList = sDirExportList + "Lsx";
				        Funzioni.AggiungeSep(ref sDirExportList);
				        sDirExportList = sDirExportList + sFile + ".Xmlst";
                        BeamMainForm1._edt.SalvaLista(sDirExportList, sFile);
                    }
                 }
                
			    // The reported count is appended after resource 265.
			    Funzioni.RisorsaStringa(265, BeamMainForm1.AG_sLingua, out RIS_sRis);
			    MessageBox.Show(RIS_sRis + " " + nContatore, "BeamBoard", MessageBoxButtons.OK);
            }
            else
            {
                // In CSV mode the list holds file names without extension (see the rebuild below),
                // so ".Csv" is appended again here; the count is one per selected row.
                int nContatore = 0;
                for(int i=0; i< grdPezzi.SelectedRows.Count; i++)
                {
                    string sFile = (string)AG_aListaXml[grdPezzi.SelectedRows[i].Index];
                    BeamMainForm1.ApreOttimizzazione(BeamMainForm1.AG_sDirPannelli + sFile + ".Csv");
                    BeamMainForm1.Ottimizzazione(BeamMainForm1.AG_sDirPannelli + sFile + ".Csv", false);
                    nContatore++;
                }
                
			    Funzioni.RisorsaStringa(344, BeamMainForm1.AG_sLingua, out RIS_sRis);
			    MessageBox.Show(RIS_sRis + " " + nContatore, "BeamBoard", MessageBoxButtons.OK);
            }
		}

		/// <summary>
		/// Does nothing when BeamMainForm1 is null, which leaves the grid empty and the texts
		/// untranslated.
		/// </summary>
		private void frmInsLavorazione_Load(object sender, System.EventArgs e)
		{
			if(BeamMainForm1 == null) return;

			if(BeamMainForm1 != null) Funzioni.frmMain1 = BeamMainForm1;

			string RIS_sRis = "";
			Funzioni.RisorsaStringa(264, BeamMainForm1.AG_sLingua, out RIS_sRis);
			this.Text = RIS_sRis;
            Funzioni.RisorsaStringa(259, BeamMainForm1.AG_sLingua, out RIS_sRis);
            chkSeleziona.Text = RIS_sRis;
            Funzioni.RisorsaStringa(343, BeamMainForm1.AG_sLingua, out RIS_sRis);
            chkCsv.Text = RIS_sRis;

		    Funzioni.RisorsaStringa(260, BeamMainForm1.AG_sLingua, out RIS_sRis);
            // Column 0 uses resource 260 for XML names, or resource 343 (also the chkCsv caption)
            // when the list passed in is CSV.
            if(AG_bFileCsv) Funzioni.RisorsaStringa(343, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[0].HeaderText = RIS_sRis;

            // Resources 163 to 174 map in order onto hidden columns 1 to 12.
            Funzioni.RisorsaStringa(163, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[1].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(164, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[2].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(165, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[3].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(166, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[4].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(167, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[5].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(168, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[6].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(169, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[7].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(170, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[8].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(171, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[9].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(172, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[10].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(173, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[11].HeaderText = RIS_sRis;

            Funzioni.RisorsaStringa(174, BeamMainForm1.AG_sLingua, out RIS_sRis);
            grdPezzi.Columns[12].HeaderText = RIS_sRis;

			// The grid starts empty and cannot add rows itself, so Rows[i] is the row just added
			// for AG_aListaXml[i].
			if(AG_aListaXml.Count > 0)
			{
			    for(int i=0; i< AG_aListaXml.Count; i++)
			    {
			        string sFile = (string)AG_aListaXml[i];
			        grdPezzi.Rows.Add();
    			    grdPezzi.Rows[i].Cells[0].Value = sFile;
                }
            }
            // Setting Checked raises chkCsv_CheckedChanged, but AG_bLoad is still false, so the
            // list supplied by the caller is kept instead of being rescanned.
            if(AG_bFileCsv) chkCsv.Checked = true;
            // CSV mode is offered only when Program.AG_bChiaveOptim is set and the main form's
            // btnSalvaOttim is enabled.
            if(!Program.AG_bChiaveOptim || !BeamMainForm1.btnSalvaOttim.Enabled) chkCsv.Enabled = false;
		    AG_bLoad = true;
		}

		/// <summary>
		/// Selecting rows, not ticking cells, is what btnOk_Click reads, so this toggles the
		/// selection of every row; exceptions are only logged.
		/// </summary>
		private void chkSeleziona_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (chkSeleziona.Checked)
				{
                    for(int i=0; i< grdPezzi.Rows.Count; i++)
				        grdPezzi.Rows[i].Selected = true;
				}
				else
				{
                    for(int i=0; i< grdPezzi.Rows.Count; i++)
				        grdPezzi.Rows[i].Selected = false;
				}
			}
			catch (Exception ex)
			{
				Funzioni.ScriveDebug("ListaXml",1,0,"chkSeleziona_CheckedChanged-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
			}
		}

        /// <summary>
        /// Rebuilds the list and the grid from disk for the mode just chosen; both are cleared
        /// together to keep indexes aligned.
        /// </summary>
        private void chkCsv_CheckedChanged(object sender, System.EventArgs e)
        {
            if(!AG_bLoad) return;
            if(!chkCsv.Checked)
            {
                AG_aListaXml.Clear();
                grdPezzi.Rows.Clear();
                string RIS_sRis = "";
			    Funzioni.RisorsaStringa(260, BeamMainForm1.AG_sLingua, out RIS_sRis);
                grdPezzi.Columns[0].HeaderText = RIS_sRis;
		        string sDirExport = BeamMainForm1.AG_sDirArdisExport;
		        Funzioni.AggiungeSep(ref sDirExport);
			    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(sDirExport);
        		// Each XML file is grouped by the part of its name before the last underscore.
        		foreach (System.IO.FileInfo fi in di.GetFiles("*.Xml"))
			    {
                    // For "A_B_3.Xml" the group name is "A_B"; files without an underscore are
                    // skipped.
                    int nPos = fi.Name.LastIndexOf("_");
                    if(nPos >= 0)
                    {
                        // Controllo nome file
                        bool bTrovato = false;
                        string sNomeFile = fi.Name.Substring(0, nPos);
                        // Linear search so that each group name is added at most once.
                        for(int i=0; i< AG_aListaXml.Count; i++)
                        {
                            string sFileName = (string)AG_aListaXml[i];
                            if(sFileName == sNomeFile)
                            {
                                bTrovato = true;
                                break;
                            }
                        }
                        if(!bTrovato)
                        {
                            // Leggo intero file
				            string sCommessa   = "";
				            string sNomeSagoma = "";
				            string sFlag       = "";
				            bool   bSoloTaglio = false;
                            // Imports the whole file just to read its flag and bSoloTaglio.
                            BeamMainForm1._edt.ImportaPannelloXml(sDirExport + fi.Name, true, true, ref sCommessa, ref sNomeSagoma, ref sFlag, ref bSoloTaglio);
				            // Se flag '2', taglio sagoma
				            if(sFlag == "2" && !bSoloTaglio)
				            {
				                AG_aListaXml.Add(sNomeFile);
				            }
                        }
                  }
				}
                // Rows are added in list order, so row i shows AG_aListaXml[i].
                if(AG_aListaXml.Count > 0)
                {
			        for(int i=0; i< AG_aListaXml.Count; i++)
			        {
			            string sFile = (string)AG_aListaXml[i];
			            grdPezzi.Rows.Add();
    			        grdPezzi.Rows[i].Cells[0].Value = sFile;
                    }
                }
            }
            else
            {
                AG_aListaXml.Clear();
                grdPezzi.Rows.Clear();
                string RIS_sRis = "";
			    Funzioni.RisorsaStringa(343, BeamMainForm1.AG_sLingua, out RIS_sRis);
                grdPezzi.Columns[0].HeaderText = RIS_sRis;
			    // Lists every CSV file in AG_sDirPannelli: the list keeps the name without
			    // extension for btnOk_Click, while the grid shows the full file name.
			    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(BeamMainForm1.AG_sDirPannelli);
        		foreach (System.IO.FileInfo fi in di.GetFiles("*.Csv"))
			    {
                    AG_aListaXml.Add(System.IO.Path.GetFileNameWithoutExtension(fi.Name));
                    grdPezzi.Rows.Add();
                    // The row just added is the last one, so its index equals the index of the
                    // name just added to the list.
                    grdPezzi.Rows[grdPezzi.Rows.Count - 1].Cells[0].Value = fi.Name;
                }
            }
        }
	}
}
