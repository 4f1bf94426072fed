/*
 * Shows the editor's piece list in an editable 15-column grid and lets the user rename piece
 * codes, switch length and height between editable and zero, edit per-piece parameters and print
 * labels, and on Ok rebuilds the editor's list from the grid. Load adds one grid row per piece
 * whose AG_nPezzo is at least 1, and appends one parameter entry to AG_aPezziParam in the same
 * order, so parameter entry i is read back for grid row i. CellValidating rejects duplicate or
 * blank codes and records a rename in the piece's AG_sCodice5. btnOk_Click uses that marker to
 * call VerificaEtichette before it clears and refills the editor's AG_aPezzi. The caller must set
 * BeamMainForm1 before showing the form, because the handlers reach the editor and the language
 * setting through it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace BeamBoard
{
	/// <summary>
	/// Modal dialog: the caller assigns BeamMainForm1 and shows it. The Ok button has
	/// DialogResult.OK, so the form closes after btnOk_Click has written the grid back. Annulla
	/// only closes it; the editor list then keeps the changes already made by Load, CellValidating
	/// and btnParam_Click.
	/// </summary>
	public class frmListaPezzi : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owning main form. It supplies the language (AG_sLingua), the flags that enable the
		/// parameter and print buttons, and the editor _edt whose AG_aPezzi list this form reads
		/// and rewrites. Load and Ok return early when it is null; the other handlers use it
		/// without a check.
		/// </summary>
		public BeamMainForm BeamMainForm1;
        public frmListaPezzi frmListaPezzi1;
        public byte AG_bOrient;
        public double AG_dQIn;
        public double AG_dQFin;
        public double AG_dQBaseT;
        public double AG_dProf;
        public double AG_dLarg;
        public bool AG_bInterr;
        public double AG_dCorrez;
        public string AG_sQuota;
        public string AG_sRipetizioni;
        public double AG_dLimite;
        /// <summary>
        /// CSV value taken from the AG_sCsv of each piece in turn during Load and btnParam_Click,
        /// so it ends up holding the last piece's value. That includes pieces with AG_nPezzo below
        /// 1. It is then stamped onto every piece written back to the editor.
        /// </summary>
        public string AG_sFileCsv;
        /// <summary>
        /// One parameter entry per grid row, in grid row order. It is filled in Load and rebuilt in
        /// btnParam_Click. Ok and btnParam_Click read entry i for grid row i and skip rows past its
        /// end. It is public, so the parameter dialog can reach it through frmListaPezzi1.
        /// </summary>
        public System.Collections.ArrayList AG_aPezziParam; 
        private DevComponents.DotNetBar.ButtonX btnOk;
        private DevComponents.DotNetBar.ButtonX btnAnnulla;
        private DevComponents.DotNetBar.SuperTabItem tabProduzione;
        /// <summary>
        /// Helper used here for localized strings (RisorsaStringa by numeric resource index plus
        /// AG_sLingua) and for debug logging. Load points its frmMain1 at the owning form.
        /// </summary>
        public FunzioniGlobali Funzioni;
        private System.Windows.Forms.FolderBrowserDialog fldDirettori;
        private FontDialog fontDialog1;
        private ColorDialog colorDialog1;
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.GroupPanel gpTagli;
        /// <summary>
        /// The column order set in InitializeComponent fixes the cell indexes used by every
        /// handler. 0 is the code, 1 the program, 2 length, 3 height, 4 description, 5 material, 6
        /// to 13 alternate edge material and edge thickness for edges 1 to 4, and 14 the client.
        /// </summary>
        public DataGridView grdPezzi;
        private Infragistics.Win.UltraDataGridView.UltraCheckEditorColumn Abilita;
        private DataGridViewTextBoxColumn Codice;
        private DataGridViewTextBoxColumn Prog;
        private DataGridViewTextBoxColumn Lunghezza;
        private DataGridViewTextBoxColumn Altezza;
        private DataGridViewTextBoxColumn Descrizione;
        private DataGridViewTextBoxColumn Materiale;
        private DataGridViewTextBoxColumn MaterialeBordo1;
        private DataGridViewTextBoxColumn SpessoreBordo1;
        private DataGridViewTextBoxColumn MaterialeBordo2;
        private DataGridViewTextBoxColumn SpessoreBordo2;
        private DataGridViewTextBoxColumn MaterialeBordo3;
        private DataGridViewTextBoxColumn SpessoreBordo3;
        private DataGridViewTextBoxColumn MaterialeBordo4;
        private DataGridViewTextBoxColumn SpessoreBordo4;
        private DataGridViewTextBoxColumn Cliente;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkSeleziona;
        private DevComponents.DotNetBar.ButtonX btnParam;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkAbilitaDimLabel;
        private DevComponents.DotNetBar.ButtonX btnStampa;
        /// <summary>
        /// Creates the controls, the helper and an empty parameter list. The grid stays empty until
        /// the Load event fills it from BeamMainForm1.
        /// </summary>
        public frmListaPezzi()
		{
            InitializeComponent();
            Funzioni        = new FunzioniGlobali();
            AG_aPezziParam  = new ArrayList();
        }
        /// <summary>
        /// Same as the parameterless constructor, and also stores the two strings in AG_sQuota and
        /// AG_sRipetizioni.
        /// </summary>
        public frmListaPezzi(string sQuota, string sRipetizioni)
        {
            InitializeComponent();
            Funzioni         = new FunzioniGlobali();
            AG_aPezziParam   = new ArrayList();
            AG_sQuota        = sQuota;
            AG_sRipetizioni  = sRipetizioni;
        }

        #region ULTRA GRID
        /// <summary>
        /// Writes the grid back into the editor in three steps. It first forces length and height
        /// to "0" when sizing is off. It then notifies the editor of renamed codes while the old
        /// list still exists. Finally it clears AG_aPezzi and rebuilds it with one piece per grid
        /// row that has a non-blank code. The rename step must run before the Clear, because it
        /// looks up each piece's old code in the list that the Clear empties.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Without the owning form there is no editor to write to, so the grid is
                // discarded.
                if (null == BeamMainForm1)
                {
                    return;
                }

                if (null != BeamMainForm1._edt)
                {
                    // Saves the sizing choice on the main form. Load reads it back into the
                    // checkbox the next time the dialog opens.
                    BeamMainForm1.AG_bAbilitaDimLabel = chkAbilitaDimLabel.Checked;

                    // Repeats the unchecked branch of chkAbilitaDimLabel_CheckedChanged. This
                    // makes the length and height copied below "0" whenever sizing is off.
                    if (!chkAbilitaDimLabel.Checked)
                    {
                        grdPezzi.Columns[2].ReadOnly = true;
                        grdPezzi.Columns[2].DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                        grdPezzi.Columns[3].ReadOnly = true;
                        grdPezzi.Columns[3].DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;

                        if ((null != BeamMainForm1._edt) && (null != BeamMainForm1._edt.AG_aPezzi) && (BeamMainForm1._edt.AG_aPezzi.Count >= 1))
                        {
                            // k walks the editor list and i walks the grid rows, and i advances
                            // only for pieces that Load put in the grid. For pieces [A n=2, B n=0,
                            // C n=1], k runs 0..2 and rows 0 and 1 get zeroed for A and C.
                            for (int i = 0, k = 0; k < BeamMainForm1._edt.AG_aPezzi.Count; k++)
                            {
                                Editor.stPezzo stPezzoTmp = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[k];

                                if (stPezzoTmp.AG_nPezzo >= 1)
                                {
                                    grdPezzi.Rows[i].Cells[2].Value = "0";
                                    grdPezzi.Rows[i].Cells[3].Value = "0";
                                    i++;
                                }
                            }
                        }
                    }

                    // First pass, which finds pieces whose code was changed in the grid. It only
                    // notifies the editor; the list itself is rebuilt below.
                    for (int i = 0; i < grdPezzi.Rows.Count; i++)
                    {
                        Editor.stPezzo stPezzoTmp = new Editor.stPezzo();

                        stPezzoTmp.Resetta();

                        // Rows with no code are skipped. These include the grid's trailing new-row
                        // entry, whose cells are null.
                        if ((null != grdPezzi.Rows[i].Cells[0].Value) && (grdPezzi.Rows[i].Cells[0].Value.ToString().Trim() != ""))
                        {
                            for (int ndx = 0; ndx < BeamMainForm1._edt.AG_aPezzi.Count; ndx++)
                            {
                                stPezzoTmp = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[ndx];

                                // A row matches a piece by either its current code or the renamed
                                // code stored by CellValidating. This comparison is
                                // case-sensitive, unlike the case-insensitive checks in
                                // CellValidating.
                                if ((stPezzoTmp.AG_sCodice == grdPezzi.Rows[i].Cells[0].Value.ToString()) || (stPezzoTmp.AG_sCodice5 == grdPezzi.Rows[i].Cells[0].Value.ToString()))
                                {
                                    if (stPezzoTmp.AG_sCodice5 == grdPezzi.Rows[i].Cells[0].Value.ToString())
                                    {
                                        // The row carries the new code, so the piece was renamed.
                                        // For example, piece "P1" edited to "P9" has AG_sCodice5
                                        // "P9", and this calls VerificaEtichette("P1", "P9").
                                        BeamMainForm1._edt.VerificaEtichette(stPezzoTmp.AG_sCodice, stPezzoTmp.AG_sCodice5);
                                    }

                                    break;
                                }
                            }
                        }
                    }

                    // From here on the list holds only what the grid shows. Pieces that had no
                    // grid row, such as those with AG_nPezzo below 1, are not carried over.
                    BeamMainForm1._edt.AG_aPezzi.Clear();

					// Second pass: builds a fresh piece from every row with a non-blank code, in
					// grid order.
					for (int i = 0; i < grdPezzi.Rows.Count; i++)
                    {
                        Editor.stPezzo stPezzoTmp = new Editor.stPezzo();

                        stPezzoTmp.Resetta();

                        if ((null != grdPezzi.Rows[i].Cells[0].Value) && (grdPezzi.Rows[i].Cells[0].Value.ToString().Trim() != ""))
                        {
                            stPezzoTmp.AG_sCodice = grdPezzi.Rows[i].Cells[0].Value.ToString();
                            // The rename was already passed on to the editor above, so the marker
                            // is cleared. The grid code becomes the piece's only code.
                            stPezzoTmp.AG_sCodice5 = "";

                            // Each of the 15 cells follows the same rule: a null cell becomes an
                            // empty string, and anything else is stored as its ToString text.
                            if (null != grdPezzi.Rows[i].Cells[1].Value)
                            {
                                stPezzoTmp.AG_sProg = grdPezzi.Rows[i].Cells[1].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sProg = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[2].Value)
                            {
                                stPezzoTmp.AG_sLunghezza = grdPezzi.Rows[i].Cells[2].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sLunghezza = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[3].Value)
                            {
                                stPezzoTmp.AG_sAltezza = grdPezzi.Rows[i].Cells[3].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sAltezza = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[4].Value)
                            {
                                stPezzoTmp.AG_sDescr = grdPezzi.Rows[i].Cells[4].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sDescr = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[5].Value)
                            {
                                stPezzoTmp.AG_sMateriale = grdPezzi.Rows[i].Cells[5].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sMateriale = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[6].Value)
                            {
                                stPezzoTmp.AG_sMatBordo1 = grdPezzi.Rows[i].Cells[6].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sMatBordo1 = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[7].Value)
                            {
                                stPezzoTmp.AG_sSpesBordo1 = grdPezzi.Rows[i].Cells[7].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sSpesBordo1 = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[8].Value)
                            {
                                stPezzoTmp.AG_sMatBordo2 = grdPezzi.Rows[i].Cells[8].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sMatBordo2 = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[9].Value)
                            {
                                stPezzoTmp.AG_sSpesBordo2 = grdPezzi.Rows[i].Cells[9].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sSpesBordo2 = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[10].Value)
                            {
                                stPezzoTmp.AG_sMatBordo3 = grdPezzi.Rows[i].Cells[10].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sMatBordo3 = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[11].Value)
                            {
                                stPezzoTmp.AG_sSpesBordo3 = grdPezzi.Rows[i].Cells[11].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sSpesBordo3 = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[12].Value)
                            {
                                stPezzoTmp.AG_sMatBordo4 = grdPezzi.Rows[i].Cells[12].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sMatBordo4 = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[13].Value)
                            {
                                stPezzoTmp.AG_sSpesBordo4 = grdPezzi.Rows[i].Cells[13].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sSpesBordo4 = "";
                            }

                            if (null != grdPezzi.Rows[i].Cells[14].Value)
                            {
                                stPezzoTmp.AG_sCliente = grdPezzi.Rows[i].Cells[14].Value.ToString();
                            }
                            else
                            {
                                stPezzoTmp.AG_sCliente = "";
                            }

                            // Every rebuilt piece gets the same CSV value, gathered from the
                            // editor list when the form loaded or when parameters were last
                            // opened.
                            stPezzoTmp.AG_sCsv = AG_sFileCsv;

                            // Parameters are paired by row index with AG_aPezziParam. A row past
                            // the end of that list keeps the values Resetta gave the piece.
                            if (AG_aPezziParam.Count > i)
                            {
                                BeamBoard.BeamMainForm.stPiecesParamXml stPiecesParamXmlTmp;

                                stPiecesParamXmlTmp = (BeamBoard.BeamMainForm.stPiecesParamXml)AG_aPezziParam[i];

                                stPezzoTmp.AG_sParam1 = stPiecesParamXmlTmp.sParam1;
                                stPezzoTmp.AG_sParam2 = stPiecesParamXmlTmp.sParam2;
                                stPezzoTmp.AG_sParam3 = stPiecesParamXmlTmp.sParam3;
                                stPezzoTmp.AG_sParam4 = stPiecesParamXmlTmp.sParam4;
                                stPezzoTmp.AG_sParam5 = stPiecesParamXmlTmp.sParam5;
                                stPezzoTmp.AG_sParam6 = stPiecesParamXmlTmp.sParam6;
                                stPezzoTmp.AG_sParam7 = stPiecesParamXmlTmp.sParam7;
                                stPezzoTmp.AG_sParam8 = stPiecesParamXmlTmp.sParam8;
                                stPezzoTmp.AG_sParam9 = stPiecesParamXmlTmp.sParam9;
                                stPezzoTmp.AG_sParam10 = stPiecesParamXmlTmp.sParam10;
                                stPezzoTmp.AG_sParam11 = stPiecesParamXmlTmp.sParam11;
                                stPezzoTmp.AG_sParam12 = stPiecesParamXmlTmp.sParam12;
                                stPezzoTmp.AG_sParam13 = stPiecesParamXmlTmp.sParam13;
                                stPezzoTmp.AG_sParam14 = stPiecesParamXmlTmp.sParam14;
                                stPezzoTmp.AG_sParam15 = stPiecesParamXmlTmp.sParam15;
                            }

                            BeamMainForm1._edt.AG_aPezzi.Add(stPezzoTmp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only written to the debug log, and the dialog still closes with
                // OK. The editor list may then already have been cleared or partly rebuilt.
                Funzioni.ScriveDebug(
                    "btnOk_Click",
                    1,
                    0,
                    ex.Message.ToString() + ex.StackTrace.ToString(),
                    "",
                    "",
                    0,
                    BeamMainForm1.AG_sLingua,
                    false);
            }
        }

        /// <summary>
        /// Localizes the form's texts, sets which buttons are enabled, then fills the grid and
        /// AG_aPezziParam from the editor's pieces. It sets the sizing checkbox last, so the
        /// checkbox handler can adjust the rows that were just added.
        /// </summary>
        private void frmInsLavorazione_Load(object sender, System.EventArgs e)
        {
            string sStringa = "";

            try
            {
                if (null == BeamMainForm1)
                {
                    return;
                }

                // Gives the helper access to the main form before the first resource lookup below.
                Funzioni.frmMain1 = BeamMainForm1;

                // Each caption is read from the string resources by its index in the current
                // language. The designer texts are only the defaults shown when this is skipped.
                Funzioni.RisorsaStringa(193, BeamMainForm1.AG_sLingua, out sStringa);
                Text = sStringa;

                Funzioni.RisorsaStringa(259, BeamMainForm1.AG_sLingua, out sStringa);
                chkSeleziona.Text = sStringa;

                Funzioni.RisorsaStringa(317, BeamMainForm1.AG_sLingua, out sStringa);
                chkAbilitaDimLabel.Text = sStringa;

                Funzioni.RisorsaStringa(7, BeamMainForm1.AG_sLingua, out sStringa);
                gpTagli.Text = sStringa;

                Funzioni.RisorsaStringa(287, BeamMainForm1.AG_sLingua, out sStringa);
                btnStampa.Text = sStringa;

                Funzioni.RisorsaStringa(69, BeamMainForm1.AG_sLingua, out sStringa);
                // The ellipsis suffix marks a button that opens another dialog.
                btnParam.Text = sStringa + " ..";

                // Headers are set by position, so this index order must match the column order in
                // InitializeComponent.
                Funzioni.RisorsaStringa(162, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[0].HeaderText = sStringa;

                Funzioni.RisorsaStringa(163, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[1].HeaderText = sStringa;

                Funzioni.RisorsaStringa(153, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[2].HeaderText = sStringa;

                Funzioni.RisorsaStringa(154, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[3].HeaderText = sStringa;

                Funzioni.RisorsaStringa(164, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[4].HeaderText = sStringa;

                Funzioni.RisorsaStringa(165, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[5].HeaderText = sStringa;

                Funzioni.RisorsaStringa(166, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[6].HeaderText = sStringa;

                Funzioni.RisorsaStringa(167, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[7].HeaderText = sStringa;

                Funzioni.RisorsaStringa(168, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[8].HeaderText = sStringa;

                Funzioni.RisorsaStringa(169, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[9].HeaderText = sStringa;

                Funzioni.RisorsaStringa(170, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[10].HeaderText = sStringa;

                Funzioni.RisorsaStringa(171, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[11].HeaderText = sStringa;

                Funzioni.RisorsaStringa(172, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[12].HeaderText = sStringa;

                Funzioni.RisorsaStringa(173, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[13].HeaderText = sStringa;

                Funzioni.RisorsaStringa(174, BeamMainForm1.AG_sLingua, out sStringa);
                grdPezzi.Columns[14].HeaderText = sStringa;

                // The parameter button is usable only when piece parameters are switched on and
                // the main form holds at least one parameter definition.
                btnParam.Enabled = false;

                if (BeamMainForm1.AG_bPieceParameters && BeamMainForm1.AG_aPiecesParam.Count > 0)
                {
                    btnParam.Enabled = true;
                }

                // The print button starts disabled in the designer, and this is the only place
                // that enables it.
                if (BeamMainForm1.AG_bStampaEtichette)
                {
                    btnStampa.Enabled = true;
                }

                // Each piece in the editor list is visited once; the grid and AG_aPezziParam grow
                // only for pieces that are shown.
                if ((BeamMainForm1._edt != null) && (null != BeamMainForm1._edt.AG_aPezzi) && (BeamMainForm1._edt.AG_aPezzi.Count >= 1))
                {
                    for (int i = 0; i < BeamMainForm1._edt.AG_aPezzi.Count; i++)
                    {
                        Editor.stPezzo stPezzoTmp = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[i];

                        // Assigned for every piece, whether or not it is shown, so the value left
                        // here is the last piece's CSV.
                        AG_sFileCsv = stPezzoTmp.AG_sCsv;

                        // Only pieces with AG_nPezzo of at least 1 get a row. The other handlers
                        // rely on this filter to map grid rows back to list positions.
                        if (stPezzoTmp.AG_nPezzo >= 1)
                        {
                            int nRiga = grdPezzi.Rows.Add();
                            grdPezzi.Rows[nRiga].Cells[0].Value = stPezzoTmp.AG_sCodice;
                            grdPezzi.Rows[nRiga].Cells[1].Value = stPezzoTmp.AG_sProg;
                            grdPezzi.Rows[nRiga].Cells[2].Value = stPezzoTmp.AG_sLunghezza;
                            grdPezzi.Rows[nRiga].Cells[3].Value = stPezzoTmp.AG_sAltezza;
                            grdPezzi.Rows[nRiga].Cells[4].Value = stPezzoTmp.AG_sDescr;
                            grdPezzi.Rows[nRiga].Cells[5].Value = stPezzoTmp.AG_sMateriale;
                            grdPezzi.Rows[nRiga].Cells[6].Value = stPezzoTmp.AG_sMatBordo1;
                            grdPezzi.Rows[nRiga].Cells[7].Value = stPezzoTmp.AG_sSpesBordo1;
                            grdPezzi.Rows[nRiga].Cells[8].Value = stPezzoTmp.AG_sMatBordo2;
                            grdPezzi.Rows[nRiga].Cells[9].Value = stPezzoTmp.AG_sSpesBordo2;
                            grdPezzi.Rows[nRiga].Cells[10].Value = stPezzoTmp.AG_sMatBordo3;
                            grdPezzi.Rows[nRiga].Cells[11].Value = stPezzoTmp.AG_sSpesBordo3;
                            grdPezzi.Rows[nRiga].Cells[12].Value = stPezzoTmp.AG_sMatBordo4;
                            grdPezzi.Rows[nRiga].Cells[13].Value = stPezzoTmp.AG_sSpesBordo4;
                            grdPezzi.Rows[nRiga].Cells[14].Value = stPezzoTmp.AG_sCliente;

                            // Copies the piece's 15 parameters into an entry appended in step with
                            // the grid row just added. Row nRiga and entry nRiga then describe the
                            // same piece.
                            BeamBoard.BeamMainForm.stPiecesParamXml stPiecesParamXmlTmp = new BeamBoard.BeamMainForm.stPiecesParamXml();
                            stPiecesParamXmlTmp.Resetta();

                            stPiecesParamXmlTmp.sParam1 = stPezzoTmp.AG_sParam1;
                            stPiecesParamXmlTmp.sParam2 = stPezzoTmp.AG_sParam2;
                            stPiecesParamXmlTmp.sParam3 = stPezzoTmp.AG_sParam3;
                            stPiecesParamXmlTmp.sParam4 = stPezzoTmp.AG_sParam4;
                            stPiecesParamXmlTmp.sParam5 = stPezzoTmp.AG_sParam5;
                            stPiecesParamXmlTmp.sParam6 = stPezzoTmp.AG_sParam6;
                            stPiecesParamXmlTmp.sParam7 = stPezzoTmp.AG_sParam7;
                            stPiecesParamXmlTmp.sParam8 = stPezzoTmp.AG_sParam8;
                            stPiecesParamXmlTmp.sParam9 = stPezzoTmp.AG_sParam9;
                            stPiecesParamXmlTmp.sParam10 = stPezzoTmp.AG_sParam10;
                            stPiecesParamXmlTmp.sParam11 = stPezzoTmp.AG_sParam11;
                            stPiecesParamXmlTmp.sParam12 = stPezzoTmp.AG_sParam12;
                            stPiecesParamXmlTmp.sParam13 = stPezzoTmp.AG_sParam13;
                            stPiecesParamXmlTmp.sParam14 = stPezzoTmp.AG_sParam14;
                            stPiecesParamXmlTmp.sParam15 = stPezzoTmp.AG_sParam15;

                            AG_aPezziParam.Add(stPiecesParamXmlTmp);
                        }

                        // Clears any rename marker left from an earlier session and stores the
                        // piece back at its index, so only renames made in this dialog reach
                        // VerificaEtichette on Ok.
                        stPezzoTmp.AG_sCodice5 = "";
                        BeamMainForm1._edt.AG_aPezzi[i] = stPezzoTmp;
                    }
                }

                // The designer starts the box checked. If the saved choice is false, this change
                // raises CheckedChanged, which makes length and height read-only and sets them to
                // "0". If it is true, no event fires and the columns stay editable.
                chkAbilitaDimLabel.Checked = BeamMainForm1.AG_bAbilitaDimLabel;
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug(
                    "frmInsLavorazione_Load",
                    1,
                    0,
                    ex.Message.ToString() + ex.StackTrace.ToString(),
                    "",
                    "",
                    0,
                    BeamMainForm1.AG_sLingua,
                    false);
            }
        }

        /// <summary>
        /// Prints labels for the selected grid rows. It asks for a copy count through
        /// frmStampaEtichette and calls the editor's StampaEtichetta5 once per copy. It then
        /// reports how many of those calls returned true.
        /// </summary>
        private void btnStampa_Click(object sender, EventArgs e)
        {
            int nStampate = 0;
            string sTmp = "";

            try
            {
                // The warning text is loaded up front; it is shown only when no row is selected.
                Funzioni.RisorsaStringa(288, BeamMainForm1.AG_sLingua, out sTmp);

                if (grdPezzi.SelectedRows.Count < 1)
                {
                    MessageBox.Show(sTmp, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // The dialog needs the main form, so the reference is passed before it is
                    // shown. It is disposed after the loop.
                    frmStampaEtichette frmStampaEtichetteTmp = new frmStampaEtichette();
                    frmStampaEtichetteTmp.BeamMainForm1 = BeamMainForm1;

                    if (frmStampaEtichetteTmp.ShowDialog() == DialogResult.OK)
                    {
                        for (int i = 0; i < grdPezzi.SelectedRows.Count; i++)
                        {
                            // Skips rows without a code and the last grid row, which is the empty
                            // new-row entry under the grid's default settings. Rows are visited in
                            // the order of the SelectedRows collection.
                            if ((grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[0].Value != null) && (grdPezzi.SelectedRows[i].Index < (grdPezzi.Rows.Count - 1)))
                            {
                                // When an editor panel path is set, the label layout is reloaded
                                // from it before each selected row is printed.
                                if (BeamMainForm1.AG_sPannelloEditor != "")
                                {
                                    BeamMainForm1._edt.LeggePannelloXmlLabel(BeamMainForm1.AG_sPannelloEditor, true, false);
                                }

                                string sCodice = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[0].Value.ToString();
                                string sProg = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[1].Value != null)
                                {
                                    sProg = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[1].Value.ToString();
                                }

                                string sLungh = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[2].Value != null)
                                {
                                    sLungh = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[2].Value.ToString();
                                }

                                string sAlt = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[3].Value != null)
                                {
                                    sAlt = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[3].Value.ToString();
                                }

                                string sDescr = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[4].Value != null)
                                {
                                    sDescr = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[4].Value.ToString();
                                }

                                string sMat = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[5].Value != null)
                                {
                                    sMat = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[5].Value.ToString();
                                }

                                string sMatB1 = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[6].Value != null)
                                {
                                    sMatB1 = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[6].Value.ToString();
                                }

                                string sSpesB1 = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[7].Value != null)
                                {
                                    sSpesB1 = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[7].Value.ToString();
                                }

                                string sMatB2 = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[8].Value != null)
                                {
                                    sMatB2 = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[8].Value.ToString();
                                }

                                string sSpesB2 = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[9].Value != null)
                                {
                                    sSpesB2 = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[9].Value.ToString();
                                }

                                string sMatB3 = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[10].Value != null)
                                {
                                    sMatB3 = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[10].Value.ToString();
                                }

                                string sSpesB3 = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[11].Value != null)
                                {
                                    sSpesB3 = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[11].Value.ToString();
                                }

                                string sMatB4 = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[12].Value != null)
                                {
                                    sMatB4 = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[12].Value.ToString();
                                }

                                string sSpesB4 = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[13].Value != null)
                                {
                                    sSpesB4 = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[13].Value.ToString();
                                }

                                string sCliente = "";

                                if (grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[14].Value != null)
                                {
                                    sCliente = grdPezzi.Rows[grdPezzi.SelectedRows[i].Index].Cells[14].Value.ToString();
                                }

                                double dSpes = 0;

                                if (BeamMainForm1._edt.txtSpes.Text != "")
                                {
                                    dSpes = Convert.ToDouble(BeamMainForm1._edt.txtSpes.Text);
                                }

                                // The copy count typed in the print dialog. Non-numeric text
                                // throws here, and zero or a negative number prints nothing for
                                // that row.
                                int nCopie = Convert.ToInt32(frmStampaEtichetteTmp.txtQuota.Text);

                                // The counter grows once per successful call. For example, 3
                                // selected rows with 2 copies each, all succeeding, gives 6.
                                for (int j = 0; j < nCopie; j++)
                                {
                                    if (BeamMainForm1._edt.StampaEtichetta5(sCodice, dSpes, sProg, sLungh, sAlt, sDescr, sMat, sSpesB1, sMatB1, sSpesB2, sMatB2, sSpesB3, sMatB3, sSpesB4, sMatB4, sCliente, ""))
                                    {
                                        nStampate++;
                                    }
                                }
                            }
                        }
                    }

                    frmStampaEtichetteTmp.Dispose();
                }

                // The summary appears only if at least one label printed. It is the localized text
                // followed by ": " and the count.
                if (nStampate > 0)
                {
                    Funzioni.RisorsaStringa(292, BeamMainForm1.AG_sLingua, out sTmp);
                    MessageBox.Show(sTmp + ": " + nStampate.ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the Load handler's name, together with the message and
                // stack trace.
                Funzioni.ScriveDebug(
                    "frmInsLavorazione_Load",
                    1,
                    0,
                    ex.Message.ToString() + ex.StackTrace.ToString(),
                    "",
                    "",
                    0,
                    BeamMainForm1.AG_sLingua,
                    false);
            }
        }

        /// <summary>
        /// Selects or clears every grid row, the trailing new-row entry included. This sets which
        /// rows btnStampa_Click will consider.
        /// </summary>
        private void chkSeleziona_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSeleziona.Checked)
                {
                    for (int i = 0; i < grdPezzi.Rows.Count; i++)
                    {
                        grdPezzi.Rows[i].Selected = true;
                    }
                }
                else
                {
                    for (int i = 0; i < grdPezzi.Rows.Count; i++)
                    {
                        grdPezzi.Rows[i].Selected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Pushes the grid's edits into the editor list in place and rebuilds AG_aPezziParam from
        /// that list. It then opens the parameter dialog. The dialog opens even when there is no
        /// editor, in which case nothing is written back.
        /// </summary>
        private void btnParam_Click(object sender, EventArgs e)
        {
            try
            {
                if (BeamMainForm1._edt != null)
                {
                    // i walks the grid rows and k walks the editor list. The for-step moves both
                    // forward, and the while below skips pieces that Load did not show. For pieces
                    // [A n=1, B n=0, C n=1] and rows [A, C, new-row]: i=0 pairs with k=0, i=1
                    // skips B and pairs with k=2, and i=2 gets k=3, past the end.
                    for (int i = 0, k = 0; i < grdPezzi.Rows.Count; i++, k++)
                    {
                        Editor.stPezzo stPezzo = new Editor.stPezzo();
                        stPezzo.Resetta();

                        while (k < BeamMainForm1._edt.AG_aPezzi.Count && ((Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[k]).AG_nPezzo < 1) k++;
                        // When no piece is left, the row starts from a reset piece. If the row has
                        // a code, that piece is appended to the list further down.
                        if (k < BeamMainForm1._edt.AG_aPezzi.Count)
                        {
                            stPezzo = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[k];
                        }

                        // A row with a blank code changes nothing, but it still uses up one piece
                        // position k.
                        if ((grdPezzi.Rows[i].Cells[0].Value != null) && (grdPezzi.Rows[i].Cells[0].Value.ToString().Trim() != ""))
                        {
                            // Unlike Ok, only non-null cells overwrite the piece, so null cells
                            // keep its old values. The code, length and height cells are not
                            // copied here.
                            if (grdPezzi.Rows[i].Cells[1].Value != null)
                            {
                                stPezzo.AG_sProg = grdPezzi.Rows[i].Cells[1].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[4].Value != null)
                            {
                                stPezzo.AG_sDescr = grdPezzi.Rows[i].Cells[4].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[5].Value != null)
                            {
                                stPezzo.AG_sMateriale = grdPezzi.Rows[i].Cells[5].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[6].Value != null)
                            {
                                stPezzo.AG_sMatBordo1 = grdPezzi.Rows[i].Cells[6].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[7].Value != null)
                            {
                                stPezzo.AG_sSpesBordo1 = grdPezzi.Rows[i].Cells[7].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[8].Value != null)
                            {
                                stPezzo.AG_sMatBordo2 = grdPezzi.Rows[i].Cells[8].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[9].Value != null)
                            {
                                stPezzo.AG_sSpesBordo2 = grdPezzi.Rows[i].Cells[9].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[10].Value != null)
                            {
                                stPezzo.AG_sMatBordo3 = grdPezzi.Rows[i].Cells[10].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[11].Value != null)
                            {
                                stPezzo.AG_sSpesBordo3 = grdPezzi.Rows[i].Cells[11].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[12].Value != null)
                            {
                                stPezzo.AG_sMatBordo4 = grdPezzi.Rows[i].Cells[12].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[13].Value != null)
                            {
                                stPezzo.AG_sSpesBordo4 = grdPezzi.Rows[i].Cells[13].Value.ToString();
                            }

                            if (grdPezzi.Rows[i].Cells[14].Value != null)
                            {
                                stPezzo.AG_sCliente = grdPezzi.Rows[i].Cells[14].Value.ToString();
                            }

                            stPezzo.AG_sCsv = AG_sFileCsv;

                            // Parameters are again taken from AG_aPezziParam by row index, as in
                            // btnOk_Click.
                            if (AG_aPezziParam.Count > i)
                            {
                                BeamBoard.BeamMainForm.stPiecesParamXml stPiecesParamXmlTmp;

                                stPiecesParamXmlTmp = (BeamBoard.BeamMainForm.stPiecesParamXml)AG_aPezziParam[i];

                                stPezzo.AG_sParam1  = stPiecesParamXmlTmp.sParam1;
                                stPezzo.AG_sParam2  = stPiecesParamXmlTmp.sParam2;
                                stPezzo.AG_sParam3  = stPiecesParamXmlTmp.sParam3;
                                stPezzo.AG_sParam4  = stPiecesParamXmlTmp.sParam4;
                                stPezzo.AG_sParam5  = stPiecesParamXmlTmp.sParam5;
                                stPezzo.AG_sParam6  = stPiecesParamXmlTmp.sParam6;
                                stPezzo.AG_sParam7  = stPiecesParamXmlTmp.sParam7;
                                stPezzo.AG_sParam8  = stPiecesParamXmlTmp.sParam8;
                                stPezzo.AG_sParam9  = stPiecesParamXmlTmp.sParam9;
                                stPezzo.AG_sParam10 = stPiecesParamXmlTmp.sParam10;
                                stPezzo.AG_sParam11 = stPiecesParamXmlTmp.sParam11;
                                stPezzo.AG_sParam12 = stPiecesParamXmlTmp.sParam12;
                                stPezzo.AG_sParam13 = stPiecesParamXmlTmp.sParam13;
                                stPezzo.AG_sParam14 = stPiecesParamXmlTmp.sParam14;
                                stPezzo.AG_sParam15 = stPiecesParamXmlTmp.sParam15;
                            }

                            // A row that was paired with an existing piece replaces it at the same
                            // index, which keeps the list order. An extra row is added at the end.
                            if (k < BeamMainForm1._edt.AG_aPezzi.Count)
                            {
                                BeamMainForm1._edt.AG_aPezzi[k] = stPezzo;
                            }
                            else
                            {
                                BeamMainForm1._edt.AG_aPezzi.Add(stPezzo);
                            }
                        }
                    }

                    // Rebuilds AG_aPezziParam with the same filter and order as Load, so its
                    // entries line up with the grid rows again before the dialog uses them.
                    if ((null != BeamMainForm1._edt.AG_aPezzi) && (BeamMainForm1._edt.AG_aPezzi.Count >= 1))
                    {
                        AG_aPezziParam = null;
                        AG_aPezziParam = new ArrayList();

                        for (int i = 0; i < BeamMainForm1._edt.AG_aPezzi.Count; i++)
                        {
                            Editor.stPezzo stPezzoTmp = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[i];

                            // As in Load, this is assigned for every piece, so the value left here
                            // is the last piece's CSV.
                            AG_sFileCsv = stPezzoTmp.AG_sCsv;

                            if (stPezzoTmp.AG_nPezzo >= 1)
                            {
                                BeamBoard.BeamMainForm.stPiecesParamXml stPiecesParamXmlTmp = new BeamBoard.BeamMainForm.stPiecesParamXml();
                                stPiecesParamXmlTmp.Resetta();

                                stPiecesParamXmlTmp.sParam1 = stPezzoTmp.AG_sParam1;
                                stPiecesParamXmlTmp.sParam2 = stPezzoTmp.AG_sParam2;
                                stPiecesParamXmlTmp.sParam3 = stPezzoTmp.AG_sParam3;
                                stPiecesParamXmlTmp.sParam4 = stPezzoTmp.AG_sParam4;
                                stPiecesParamXmlTmp.sParam5 = stPezzoTmp.AG_sParam5;
                                stPiecesParamXmlTmp.sParam6 = stPezzoTmp.AG_sParam6;
                                stPiecesParamXmlTmp.sParam7 = stPezzoTmp.AG_sParam7;
                                stPiecesParamXmlTmp.sParam8 = stPezzoTmp.AG_sParam8;
                                stPiecesParamXmlTmp.sParam9 = stPezzoTmp.AG_sParam9;
                                stPiecesParamXmlTmp.sParam10 = stPezzoTmp.AG_sParam10;
                                stPiecesParamXmlTmp.sParam11 = stPezzoTmp.AG_sParam11;
                                stPiecesParamXmlTmp.sParam12 = stPezzoTmp.AG_sParam12;
                                stPiecesParamXmlTmp.sParam13 = stPezzoTmp.AG_sParam13;
                                stPiecesParamXmlTmp.sParam14 = stPezzoTmp.AG_sParam14;
                                stPiecesParamXmlTmp.sParam15 = stPezzoTmp.AG_sParam15;

                                AG_aPezziParam.Add(stPiecesParamXmlTmp);
                            }
                        }
                    }
                }

                // The dialog gets the main form and this form, so it can reach AG_aPezziParam
                // through frmListaPezzi1. It uses the main form's message-bar font.
                frmListaPezziParam frmListaPezziParamTmp = new frmListaPezziParam();
                frmListaPezziParamTmp.BeamMainForm1 = BeamMainForm1;
                frmListaPezziParamTmp.frmListaPezzi1 = this;
                frmListaPezziParamTmp.Font = BeamMainForm1.AG_fontBarraMessaggi;
                frmListaPezziParamTmp.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Switches the length and height columns between editable (white background) and read-only
        /// (control color). Checking the box refills all 15 cells of every row from the editor's
        /// pieces, replacing any unsaved grid edits. Unchecking it sets length and height to "0".
        /// </summary>
        private void chkAbilitaDimLabel_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkAbilitaDimLabel.Checked)
                {
                    grdPezzi.Columns[2].ReadOnly                    = false;
                    grdPezzi.Columns[2].DefaultCellStyle.BackColor  = System.Drawing.SystemColors.Window;
                    grdPezzi.Columns[3].ReadOnly                    = false;
                    grdPezzi.Columns[3].DefaultCellStyle.BackColor  = System.Drawing.SystemColors.Window;

                    // Rows are matched to pieces by counting only pieces with AG_nPezzo of at
                    // least 1, the same filter Load used when it added the rows.
                    if ((null != BeamMainForm1._edt) && (null != BeamMainForm1._edt.AG_aPezzi) && (BeamMainForm1._edt.AG_aPezzi.Count >= 1))
                    {
                        for (int i = 0, k = 0; k < BeamMainForm1._edt.AG_aPezzi.Count; k++)
                        {
                            Editor.stPezzo stPezzoTmp = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[k];

                            if (stPezzoTmp.AG_nPezzo >= 1)
                            {
                                // The whole row is reloaded, not just length and height. A code
                                // edited in the grid goes back to the piece's AG_sCodice, although
                                // any AG_sCodice5 marker already set stays on the piece.
                                grdPezzi.Rows[i].Cells[0].Value = stPezzoTmp.AG_sCodice;
                                grdPezzi.Rows[i].Cells[1].Value = stPezzoTmp.AG_sProg;
                                grdPezzi.Rows[i].Cells[2].Value = stPezzoTmp.AG_sLunghezza;
                                grdPezzi.Rows[i].Cells[3].Value = stPezzoTmp.AG_sAltezza;
                                grdPezzi.Rows[i].Cells[4].Value = stPezzoTmp.AG_sDescr;
                                grdPezzi.Rows[i].Cells[5].Value = stPezzoTmp.AG_sMateriale;
                                grdPezzi.Rows[i].Cells[6].Value = stPezzoTmp.AG_sMatBordo1;
                                grdPezzi.Rows[i].Cells[7].Value = stPezzoTmp.AG_sSpesBordo1;
                                grdPezzi.Rows[i].Cells[8].Value = stPezzoTmp.AG_sMatBordo2;
                                grdPezzi.Rows[i].Cells[9].Value = stPezzoTmp.AG_sSpesBordo2;
                                grdPezzi.Rows[i].Cells[10].Value = stPezzoTmp.AG_sMatBordo3;
                                grdPezzi.Rows[i].Cells[11].Value = stPezzoTmp.AG_sSpesBordo3;
                                grdPezzi.Rows[i].Cells[12].Value = stPezzoTmp.AG_sMatBordo4;
                                grdPezzi.Rows[i].Cells[13].Value = stPezzoTmp.AG_sSpesBordo4;
                                grdPezzi.Rows[i].Cells[14].Value = stPezzoTmp.AG_sCliente;
                                i++;
                            }
                        }
                    }
                }
                else
                {
                    grdPezzi.Columns[2].ReadOnly                    = true;
                    grdPezzi.Columns[2].DefaultCellStyle.BackColor  = System.Drawing.SystemColors.Control;
                    grdPezzi.Columns[3].ReadOnly                    = true;
                    grdPezzi.Columns[3].DefaultCellStyle.BackColor  = System.Drawing.SystemColors.Control;

                    if ((null != BeamMainForm1._edt) && (null != BeamMainForm1._edt.AG_aPezzi) && (BeamMainForm1._edt.AG_aPezzi.Count >= 1))
                    {
                        for (int i = 0, k = 0; k < BeamMainForm1._edt.AG_aPezzi.Count; k++)
                        {
                            Editor.stPezzo stPezzoTmp = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[k];

                            if (stPezzoTmp.AG_nPezzo >= 1)
                            {
                                // Length and height are shown as "0" while sizing is off.
                                // btnOk_Click writes the same "0" values into the rebuilt pieces.
                                grdPezzi.Rows[i].Cells[2].Value = "0";
                                grdPezzi.Rows[i].Cells[3].Value = "0";
                                i++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Impedisce di inserire come codice pezzi un valore gia' presente
        /// nella tabella o non valori nulli
        /// </summary>
        private void grdPezzi_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string sTmp = "";

            try
            {
                // Runs when the user leaves any cell. Only the code column (index 0) is checked;
                // other cells pass unchecked.
                int nRigaCorrente = e.RowIndex;

                if (e.ColumnIndex == 0)
                {
                    // Scans every row except the last, which is the new-row entry under the grid's
                    // default settings.
                    for (int i = 0; i < grdPezzi.Rows.Count - 1; i++)
                    {
                        // Rejects the typed code if another row already holds the same code,
                        // ignoring case. It also rejects it if any scanned row, the current one
                        // included, holds a non-null blank code. For example, with rows "P1" and
                        // "P2", typing "p1" into row 1 is refused, and the message shows "P1".
                        if ((grdPezzi.Rows[i].Cells[0].Value != null) && ((e.FormattedValue.ToString().ToUpperInvariant() == grdPezzi.Rows[i].Cells[0].Value.ToString().ToUpperInvariant() && nRigaCorrente != i) || grdPezzi.Rows[i].Cells[0].Value.ToString().Trim() == ""))
                        {
                            Funzioni.RisorsaStringa(248, BeamMainForm1.AG_sLingua, out sTmp);
                            sTmp = sTmp + ": " + grdPezzi.Rows[i].Cells[0].Value.ToString();
                            MessageBox.Show(sTmp, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            // Cancelling keeps the focus in the cell until the user enters a code
                            // that passes.
                            e.Cancel = true;
                            return;
                        }
                    }

                    // Rename tracking applies only to existing rows, not to the new-row entry, and
                    // only when the editor has pieces.
                    if ((nRigaCorrente < grdPezzi.Rows.Count - 1) && (BeamMainForm1._edt != null) && (null != BeamMainForm1._edt.AG_aPezzi) && (BeamMainForm1._edt.AG_aPezzi.Count >= 1))
                    {
                        for (int i = 0; i < BeamMainForm1._edt.AG_aPezzi.Count; i++)
                        {
                            Editor.stPezzo stPezzoTmp = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[i];

                            // Nothing is recorded when the typed code equals the stored one,
                            // ignoring case. So a change that only alters letter case is not
                            // treated as a rename.
                            if (e.FormattedValue.ToString().ToUpperInvariant() != grdPezzi.Rows[nRigaCorrente].Cells[0].Value.ToString().ToUpperInvariant())
                            {
                                // The piece is found by the row's current code, matched against
                                // either its original code or a rename already recorded. Repeated
                                // renames P1→P9→P10 therefore keep updating the same piece.
                                if ((grdPezzi.Rows[nRigaCorrente].Cells[0].Value.ToString().ToUpperInvariant() == stPezzoTmp.AG_sCodice.ToUpperInvariant()) || (grdPezzi.Rows[nRigaCorrente].Cells[0].Value.ToString().ToUpperInvariant() == stPezzoTmp.AG_sCodice5.ToUpperInvariant()))
                                {
                                    // Stores the new code as the rename marker and writes the
                                    // piece back at its index. btnOk_Click later turns this into
                                    // VerificaEtichette(original, new).
                                    stPezzoTmp.AG_sCodice5 = e.FormattedValue.ToString();
                                    BeamMainForm1._edt.AG_aPezzi[i] = stPezzoTmp;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged through the main form's helper, and the edit is not
                // cancelled.
                BeamMainForm1.Funzioni.ScriveDebug("ListaPezzi", 1, 0, "grdPezzi_CellValidating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
		#endregion

        #region Windows.Forms Designer
        #region Codice generato dal progettazione Windows Form
        /// <summary>
        /// Creates the dialog's controls. It fixes the grid's 15 column order that the handlers
        /// index by position, and gives Ok and Annulla dialog results so they close the form. Enter
        /// and Esc are mapped to those two buttons. The sizing checkbox starts checked, the
        /// parameter and print buttons start disabled, and the Load event is wired to
        /// frmInsLavorazione_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListaPezzi));
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.btnAnnulla = new DevComponents.DotNetBar.ButtonX();
            this.tabProduzione = new DevComponents.DotNetBar.SuperTabItem();
            this.fldDirettori = new System.Windows.Forms.FolderBrowserDialog();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.gpTagli = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chkAbilitaDimLabel = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btnParam = new DevComponents.DotNetBar.ButtonX();
            this.chkSeleziona = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.grdPezzi = new System.Windows.Forms.DataGridView();
            this.Codice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Prog = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Lunghezza = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Altezza = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.btnStampa = new DevComponents.DotNetBar.ButtonX();
            this.gpTagli.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPezzi)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(367, 426);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAnnulla.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(458, 426);
            this.btnAnnulla.Margin = new System.Windows.Forms.Padding(2);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(74, 24);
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
            this.gpTagli.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpTagli.BackColor = System.Drawing.Color.Transparent;
            this.gpTagli.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpTagli.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gpTagli.Controls.Add(this.chkAbilitaDimLabel);
            this.gpTagli.Controls.Add(this.btnParam);
            this.gpTagli.Controls.Add(this.chkSeleziona);
            this.gpTagli.Controls.Add(this.grdPezzi);
            this.gpTagli.Location = new System.Drawing.Point(17, 12);
            this.gpTagli.Margin = new System.Windows.Forms.Padding(2);
            this.gpTagli.Name = "gpTagli";
            this.gpTagli.Size = new System.Drawing.Size(517, 393);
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
            // chkAbilitaDimLabel
            // 
            this.chkAbilitaDimLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkAbilitaDimLabel.BackColor = System.Drawing.Color.Transparent;
            this.chkAbilitaDimLabel.BackgroundStyle.Class = BeamBoard.Properties.Resources.String00096;
            this.chkAbilitaDimLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkAbilitaDimLabel.Checked = true;
            this.chkAbilitaDimLabel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAbilitaDimLabel.CheckValue = "Y";
            this.chkAbilitaDimLabel.Location = new System.Drawing.Point(16, 341);
            this.chkAbilitaDimLabel.Margin = new System.Windows.Forms.Padding(2);
            this.chkAbilitaDimLabel.Name = "chkAbilitaDimLabel";
            this.chkAbilitaDimLabel.Size = new System.Drawing.Size(209, 24);
            this.chkAbilitaDimLabel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkAbilitaDimLabel.TabIndex = 114;
            this.chkAbilitaDimLabel.Text = "Abilita dimensioni tabella pezzi";
            this.chkAbilitaDimLabel.CheckedChanged += new System.EventHandler(this.chkAbilitaDimLabel_CheckedChanged);
            // 
            // btnParam
            // 
            this.btnParam.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnParam.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnParam.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnParam.Enabled = false;
            this.btnParam.Location = new System.Drawing.Point(419, 313);
            this.btnParam.Margin = new System.Windows.Forms.Padding(2);
            this.btnParam.Name = "btnParam";
            this.btnParam.Size = new System.Drawing.Size(74, 24);
            this.btnParam.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnParam.TabIndex = 12;
            this.btnParam.Text = "Parametri ..";
            this.btnParam.Click += new System.EventHandler(this.btnParam_Click);
            // 
            // chkSeleziona
            // 
            this.chkSeleziona.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkSeleziona.BackgroundStyle.Class = "";
            this.chkSeleziona.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkSeleziona.Location = new System.Drawing.Point(16, 313);
            this.chkSeleziona.Margin = new System.Windows.Forms.Padding(2);
            this.chkSeleziona.Name = "chkSeleziona";
            this.chkSeleziona.Size = new System.Drawing.Size(100, 24);
            this.chkSeleziona.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkSeleziona.TabIndex = 3;
            this.chkSeleziona.Text = "Seleziona tutti";
            this.chkSeleziona.CheckedChanged += new System.EventHandler(this.chkSeleziona_CheckedChanged);
            // 
            // grdPezzi
            // 
            this.grdPezzi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPezzi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdPezzi.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Codice,
            this.Prog,
            this.Lunghezza,
            this.Altezza,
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
            this.grdPezzi.Location = new System.Drawing.Point(16, 15);
            this.grdPezzi.Margin = new System.Windows.Forms.Padding(2);
            this.grdPezzi.Name = "grdPezzi";
            this.grdPezzi.Size = new System.Drawing.Size(478, 292);
            this.grdPezzi.TabIndex = 2;
            this.grdPezzi.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.grdPezzi_CellValidating);
            // 
            // Codice
            // 
            this.Codice.HeaderText = "Codice";
            this.Codice.Name = "Codice";
            this.Codice.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Codice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Prog
            // 
            this.Prog.HeaderText = "Programma";
            this.Prog.Name = "Prog";
            this.Prog.Width = 125;
            // 
            // Lunghezza
            // 
            this.Lunghezza.HeaderText = "Lunghezza";
            this.Lunghezza.Name = "Lunghezza";
            // 
            // Altezza
            // 
            this.Altezza.HeaderText = "Altezza";
            this.Altezza.Name = "Altezza";
            // 
            // Descrizione
            // 
            this.Descrizione.HeaderText = "Descrizione";
            this.Descrizione.Name = "Descrizione";
            // 
            // Materiale
            // 
            this.Materiale.HeaderText = "Materiale";
            this.Materiale.Name = "Materiale";
            // 
            // MaterialeBordo1
            // 
            this.MaterialeBordo1.HeaderText = "Materiale bordo 1";
            this.MaterialeBordo1.Name = "MaterialeBordo1";
            this.MaterialeBordo1.Width = 125;
            // 
            // SpessoreBordo1
            // 
            this.SpessoreBordo1.HeaderText = "Spessore bordo 1";
            this.SpessoreBordo1.Name = "SpessoreBordo1";
            this.SpessoreBordo1.Width = 125;
            // 
            // MaterialeBordo2
            // 
            this.MaterialeBordo2.HeaderText = "Materiale bordo 2";
            this.MaterialeBordo2.Name = "MaterialeBordo2";
            this.MaterialeBordo2.Width = 125;
            // 
            // SpessoreBordo2
            // 
            this.SpessoreBordo2.HeaderText = "Spessore bordo 2";
            this.SpessoreBordo2.Name = "SpessoreBordo2";
            this.SpessoreBordo2.Width = 125;
            // 
            // MaterialeBordo3
            // 
            this.MaterialeBordo3.HeaderText = "Materiale bordo 3";
            this.MaterialeBordo3.Name = "MaterialeBordo3";
            this.MaterialeBordo3.Width = 125;
            // 
            // SpessoreBordo3
            // 
            this.SpessoreBordo3.HeaderText = "Spessore bordo 3";
            this.SpessoreBordo3.Name = "SpessoreBordo3";
            this.SpessoreBordo3.Width = 125;
            // 
            // MaterialeBordo4
            // 
            this.MaterialeBordo4.HeaderText = "Materiale bordo 4";
            this.MaterialeBordo4.Name = "MaterialeBordo4";
            this.MaterialeBordo4.Width = 125;
            // 
            // SpessoreBordo4
            // 
            this.SpessoreBordo4.HeaderText = "Spessore Bordo 4";
            this.SpessoreBordo4.Name = "SpessoreBordo4";
            this.SpessoreBordo4.Width = 125;
            // 
            // Cliente
            // 
            this.Cliente.HeaderText = "Cliente";
            this.Cliente.Name = "Cliente";
            // 
            // btnStampa
            // 
            this.btnStampa.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnStampa.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnStampa.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnStampa.Enabled = false;
            this.btnStampa.Location = new System.Drawing.Point(275, 426);
            this.btnStampa.Margin = new System.Windows.Forms.Padding(2);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(74, 24);
            this.btnStampa.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnStampa.TabIndex = 8;
            this.btnStampa.Text = "Stampa";
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // frmListaPezzi
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(546, 461);
            this.Controls.Add(this.btnStampa);
            this.Controls.Add(this.gpTagli);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmListaPezzi";
            this.Text = "Pieces list";
            this.Load += new System.EventHandler(this.frmInsLavorazione_Load);
            this.gpTagli.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPezzi)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
