/*
 * Hosts the optimisation input page: a material grid, a main and an extra part grid with the same
 * twenty-column layout, a hidden technology grid and a group of pre-cut options. Load replaces
 * every header and caption with resource strings in BeamMainForm1.AG_sLingua, fits the grids to
 * their columns and places the buttons, and Resize repeats the stretching and placing once
 * AG_bOptimizeLoad is set. Edits pass through CellValidating, which checks single values, and
 * RowValidating, which checks whole rows. Both part grids share BeamMainForm1 limits on code
 * length, total quantity and number of part rows. A Yes on a limit prompt sets AG_bResettaTabelle,
 * which mutes all validation until a grid Paint calls BeamMainForm1.btnNuovoOttim_Click and clears
 * it, and part RowValidating keeps AG_aPartParam and AG_aExtraPartParam aligned with the grid
 * codes.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeamBoard
{
    /// <summary>
    /// The grids, the pre-cut options and both parameter lists are public fields, and every handler
    /// below works directly on them rather than on a separate data model.
    /// </summary>
    public class Optimize : UserControl
    {
        /// <summary>
        /// Helper used for localised strings (RisorsaStringa by numeric id and language), for the
        /// Uguale test in every zero and maximum check, and for error logging through ScriveDebug;
        /// Load links it to BeamMainForm1 through frmMain1.
        /// </summary>
        public FunzioniGlobali Funzioni;

        /// <summary>
        /// Must be assigned before Load, because Load, Resize after loading and every validating
        /// handler read the language, font, limits and layout flags from it.
        /// </summary>
        public BeamMainForm BeamMainForm1;

        /// <summary>
        /// List of BeamMainForm.stPiecesParamXml entries for grdPart; AllineaParamPart adds an
        /// entry for each new code in the grid and drops entries whose code is no longer there.
        /// </summary>
        public ArrayList AG_aPartParam;

        /// <summary>
        /// Same kind of list for grdExtraPart, kept in line by AllineaParamExtraPart.
        /// </summary>
        public ArrayList AG_aExtraPartParam;

        /// <summary>
        /// Reset latch: while true, every CellValidating and RowValidating handler returns at once.
        /// A Yes on a limit prompt sets it, and the grid Paint handlers run the reset and clear it.
        /// </summary>
        public bool AG_bResettaTabelle;

        /// <summary>
        /// False until Load finishes, so Optimize_Resize does nothing on a resize that comes before
        /// Load and never reaches BeamMainForm1 or an unlocalised layout.
        /// </summary>
        public bool AG_bOptimizeLoad;

        private IContainer components = null;

        /// <summary>
        /// Material grid with ten columns: 0 is the code, unique without regard to case; 1-3 must
        /// be positive, with 3 capped by AG_sAltezzaMaxPannelli; 4-5 must be integers; 6-9 must be
        /// decimals.
        /// </summary>
        public DataGridView grdMaterial;

        /// <summary>
        /// Main part grid with twenty columns: 0 is the code, 2-3 positive dimensions, 4 and 6
        /// integers with 6 the quantity, 8/11/14/17 thicknesses and 9/12/15/18 check boxes. Columns
        /// 1, 5, 7, 10, 13, 16 and 19 may stay empty.
        /// </summary>
        public DataGridView grdPart;

        private Label lblMat;

        private Label lblPart;

        /// <summary>
        /// InitializeComponent hides it together with lblTech; Load only sets its font.
        /// </summary>
        public DataGridView grdTech;

        private Label lblTech;

        private Label lblExtra;

        /// <summary>
        /// Has the same column layout as grdPart; its rows count together with grdPart's towards
        /// the quantity and part-type limits.
        /// </summary>
        public DataGridView grdExtraPart;

        private DataGridViewTextBoxColumn BladeThick;

        private DataGridViewTextBoxColumn MaxStackHeight;

        private DataGridViewTextBoxColumn HeadCut;

        /// <summary>
        /// InitializeComponent hides it, yet Load still localises it and aligns it with the
        /// material grid's right edge.
        /// </summary>
        public CheckBox chkPretaglio;

        /// <summary>
        /// Starts disabled and is enabled by AllineaParamPart only when AG_bPieceParameters is set
        /// and AG_aPartParam has entries.
        /// </summary>
        public DevComponents.DotNetBar.ButtonX btnPartParam;

        /// <summary>
        /// Starts disabled and follows AG_aExtraPartParam the same way through
        /// AllineaParamExtraPart.
        /// </summary>
        public DevComponents.DotNetBar.ButtonX btnExtraPartParam;

        private DataGridViewTextBoxColumn Codice;

        private DataGridViewTextBoxColumn Lung;

        private DataGridViewTextBoxColumn Alt;

        private DataGridViewTextBoxColumn Spessore;

        private DataGridViewTextBoxColumn Qta;

        private DataGridViewTextBoxColumn Venatura;

        private DataGridViewTextBoxColumn HeadCutTrim;

        private DataGridViewTextBoxColumn RipCut;

        private DataGridViewTextBoxColumn Cross1CutTrim;

        private DataGridViewTextBoxColumn ZetaWCutTrim;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

        private DataGridViewTextBoxColumn Programma;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;

        private DataGridViewTextBoxColumn Descr;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

        private DataGridViewTextBoxColumn Edge1Mat;

        private DataGridViewTextBoxColumn Edge1Thick;

        private DataGridViewCheckBoxColumn Edge1Calc;

        private DataGridViewTextBoxColumn Edge2Mat;

        private DataGridViewTextBoxColumn Edge2Thick;

        private DataGridViewCheckBoxColumn Edge2Calc;

        private DataGridViewTextBoxColumn Edge3Mat;

        private DataGridViewTextBoxColumn Edge3Thick;

        private DataGridViewCheckBoxColumn Edge3Calc;

        private DataGridViewTextBoxColumn Edge4Mat;

        private DataGridViewTextBoxColumn Edge4Thick;

        private DataGridViewCheckBoxColumn Edge4Calc;

        private DataGridViewTextBoxColumn Cliente;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;

        private DataGridViewTextBoxColumn Column1;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;

        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;

        private DataGridViewTextBoxColumn Column2;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;

        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;

        private DataGridViewTextBoxColumn Column3;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;

        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;

        private DataGridViewTextBoxColumn Column4;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;

        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;

        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;

        /// <summary>
        /// Holds the three mutually exclusive pre-cut options, with rbNoPretagli checked at start;
        /// stand-up mode hides the whole group in Load.
        /// </summary>
        private GroupPanel gpPretagli;

        public RadioButton rbSoloPretagli;

        public RadioButton rbPretagli;

        public RadioButton rbNoPretagli;

        /// <summary>
        /// Upper limit on code length in both part grids. A longer code cancels the edit, and the
        /// message ends with this number, so with the default a 16-character code is refused and 15
        /// characters pass.
        /// </summary>
        public int AG_nMaxCaratteriCodiceArdis = 15;

        /// <summary>
        /// InitializeComponent must run first so the grids exist. Both lists start empty, and the
        /// caller must set BeamMainForm1 before the control loads.
        /// </summary>
        public Optimize()
        {
            InitializeComponent();
            Funzioni = new FunzioniGlobali();
            AG_aPartParam = new ArrayList();
            AG_aExtraPartParam = new ArrayList();
        }

        /// <summary>
        /// Runs once when the control first loads. It links Funzioni, applies the main form's font,
        /// localises texts, sizes and positions grids and buttons, applies stand-up mode, then
        /// marks the control as loaded and runs the resize layout once.
        /// </summary>
        private void Optimize_Load(object sender, EventArgs e)
        {
            // Funzioni is linked to the main form only when one is assigned.
            if (BeamMainForm1 != null)
            {
                Funzioni.frmMain1 = BeamMainForm1;
            }
            // Every grid, label, option control and button takes the main form's message-bar font,
            // so text size is the same across the page.
            grdMaterial.Font = BeamMainForm1.AG_fontBarraMessaggi;
            grdTech.Font = BeamMainForm1.AG_fontBarraMessaggi;
            grdPart.Font = BeamMainForm1.AG_fontBarraMessaggi;
            grdExtraPart.Font = BeamMainForm1.AG_fontBarraMessaggi;
            lblMat.Font = BeamMainForm1.AG_fontBarraMessaggi;
            lblTech.Font = BeamMainForm1.AG_fontBarraMessaggi;
            lblPart.Font = BeamMainForm1.AG_fontBarraMessaggi;
            lblExtra.Font = BeamMainForm1.AG_fontBarraMessaggi;
            chkPretaglio.Font = BeamMainForm1.AG_fontBarraMessaggi;
            gpPretagli.Font = BeamMainForm1.AG_fontBarraMessaggi;
            btnPartParam.Font = BeamMainForm1.AG_fontBarraMessaggi;
            btnExtraPartParam.Font = BeamMainForm1.AG_fontBarraMessaggi;
            // Each RisorsaStringa call writes the text for a numeric id in the current language
            // into message, which is copied straight to one control; the one variable is reused
            // for every lookup.
            string message = "";
            Funzioni.RisorsaStringa(165, BeamMainForm1.AG_sLingua, out message);
            lblMat.Text = message;
            Funzioni.RisorsaStringa(193, BeamMainForm1.AG_sLingua, out message);
            lblPart.Text = message;
            Funzioni.RisorsaStringa(235, BeamMainForm1.AG_sLingua, out message);
            lblExtra.Text = message;
            Funzioni.RisorsaStringa(142, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[0].HeaderText = message;
            Funzioni.RisorsaStringa(143, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[1].HeaderText = message;
            Funzioni.RisorsaStringa(144, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[2].HeaderText = message;
            Funzioni.RisorsaStringa(145, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[3].HeaderText = message;
            Funzioni.RisorsaStringa(146, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[4].HeaderText = message;
            Funzioni.RisorsaStringa(147, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[5].HeaderText = message;
            Funzioni.RisorsaStringa(148, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[6].HeaderText = message;
            Funzioni.RisorsaStringa(149, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[7].HeaderText = message;
            Funzioni.RisorsaStringa(150, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[8].HeaderText = message;
            Funzioni.RisorsaStringa(151, BeamMainForm1.AG_sLingua, out message);
            grdMaterial.Columns[9].HeaderText = message;
            // Part grid headers: the plain columns use their own ids, and the four check box
            // columns (9, 12, 15, 18) all share id 286.
            Funzioni.RisorsaStringa(152, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[0].HeaderText = message;
            Funzioni.RisorsaStringa(163, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[1].HeaderText = message;
            Funzioni.RisorsaStringa(153, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[2].HeaderText = message;
            Funzioni.RisorsaStringa(154, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[3].HeaderText = message;
            Funzioni.RisorsaStringa(155, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[4].HeaderText = message;
            Funzioni.RisorsaStringa(156, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[5].HeaderText = message;
            Funzioni.RisorsaStringa(157, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[6].HeaderText = message;
            Funzioni.RisorsaStringa(166, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[7].HeaderText = message;
            Funzioni.RisorsaStringa(167, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[8].HeaderText = message;
            Funzioni.RisorsaStringa(286, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[9].HeaderText = message;
            Funzioni.RisorsaStringa(168, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[10].HeaderText = message;
            Funzioni.RisorsaStringa(169, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[11].HeaderText = message;
            Funzioni.RisorsaStringa(286, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[12].HeaderText = message;
            Funzioni.RisorsaStringa(170, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[13].HeaderText = message;
            Funzioni.RisorsaStringa(171, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[14].HeaderText = message;
            Funzioni.RisorsaStringa(286, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[15].HeaderText = message;
            Funzioni.RisorsaStringa(172, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[16].HeaderText = message;
            Funzioni.RisorsaStringa(173, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[17].HeaderText = message;
            Funzioni.RisorsaStringa(286, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[18].HeaderText = message;
            Funzioni.RisorsaStringa(174, BeamMainForm1.AG_sLingua, out message);
            grdPart.Columns[19].HeaderText = message;
            // The extra grid uses exactly the same ids as grdPart, so both part grids show
            // identical headers.
            Funzioni.RisorsaStringa(152, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[0].HeaderText = message;
            Funzioni.RisorsaStringa(163, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[1].HeaderText = message;
            Funzioni.RisorsaStringa(153, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[2].HeaderText = message;
            Funzioni.RisorsaStringa(154, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[3].HeaderText = message;
            Funzioni.RisorsaStringa(155, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[4].HeaderText = message;
            Funzioni.RisorsaStringa(156, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[5].HeaderText = message;
            Funzioni.RisorsaStringa(157, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[6].HeaderText = message;
            Funzioni.RisorsaStringa(166, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[7].HeaderText = message;
            Funzioni.RisorsaStringa(167, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[8].HeaderText = message;
            Funzioni.RisorsaStringa(286, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[9].HeaderText = message;
            Funzioni.RisorsaStringa(168, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[10].HeaderText = message;
            Funzioni.RisorsaStringa(169, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[11].HeaderText = message;
            Funzioni.RisorsaStringa(286, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[12].HeaderText = message;
            Funzioni.RisorsaStringa(170, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[13].HeaderText = message;
            Funzioni.RisorsaStringa(171, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[14].HeaderText = message;
            Funzioni.RisorsaStringa(286, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[15].HeaderText = message;
            Funzioni.RisorsaStringa(172, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[16].HeaderText = message;
            Funzioni.RisorsaStringa(173, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[17].HeaderText = message;
            Funzioni.RisorsaStringa(286, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[18].HeaderText = message;
            Funzioni.RisorsaStringa(174, BeamMainForm1.AG_sLingua, out message);
            grdExtraPart.Columns[19].HeaderText = message;
            // One id labels both the hidden check box and the rbPretagli radio button.
            Funzioni.RisorsaStringa(11, BeamMainForm1.AG_sLingua, out message);
            chkPretaglio.Text = message;
            rbPretagli.Text = message;
            Funzioni.RisorsaStringa(339, BeamMainForm1.AG_sLingua, out message);
            rbNoPretagli.Text = message;
            Funzioni.RisorsaStringa(340, BeamMainForm1.AG_sLingua, out message);
            rbSoloPretagli.Text = message;
            // Both parameter buttons share one caption id, with two dots appended.
            Funzioni.RisorsaStringa(69, BeamMainForm1.AG_sLingua, out message);
            btnPartParam.Text = message + " ..";
            Funzioni.RisorsaStringa(69, BeamMainForm1.AG_sLingua, out message);
            btnExtraPartParam.Text = message + " ..";
            // Fits each grid to its columns: row header width plus 2 plus every column's Width.
            // For example, row headers of 40 and two 100-pixel columns give 242.
            int gridWidth = grdMaterial.RowHeadersWidth + 2;
            for (int i = 0; i < grdMaterial.Columns.Count; i++)
            {
                gridWidth += grdMaterial.Columns[i].Width;
            }
            grdMaterial.Size = new System.Drawing.Size(gridWidth, grdMaterial.Height);
            gridWidth = grdPart.RowHeadersWidth + 2;
            for (int j = 0; j < grdPart.Columns.Count; j++)
            {
                gridWidth += grdPart.Columns[j].Width;
            }
            grdPart.Size = new System.Drawing.Size(gridWidth, grdPart.Height);
            gridWidth = grdExtraPart.RowHeadersWidth + 2;
            for (int k = 0; k < grdExtraPart.Columns.Count; k++)
            {
                gridWidth += grdExtraPart.Columns[k].Width;
            }
            grdExtraPart.Size = new System.Drawing.Size(gridWidth, grdExtraPart.Height);
            // The stretch options then replace the fitted width with an equal margin on both
            // sides, width minus twice Left; a 1414-wide control with a grid at Left 17 gives
            // 1380.
            int width = Width;
            if (BeamMainForm1.AG_bOttimAdattaTabMateriale)
            {
                grdMaterial.Width = width - (grdMaterial.Left * 2);
            }
            if (BeamMainForm1.AG_bOttimAdattaTabPezzi)
            {
                grdPart.Width = width - (grdPart.Left * 2);
            }
            if (BeamMainForm1.AG_bOttimAdattaTabExtra)
            {
                grdExtraPart.Width = width - (grdExtraPart.Left * 2);
            }
            // Grid widths must be final before these lines run. The pre-cut controls align with
            // the material grid's right edge, and each parameter button sits 6 pixels below its
            // grid, flush right. With grdPart at Top 216, Height 198, Left 17, Width 1392 and an
            // 83-wide button, the button lands at Top 420, Left 1326.
            chkPretaglio.Left = grdMaterial.Right - chkPretaglio.Width;
            gpPretagli.Left = grdMaterial.Right - gpPretagli.Width;
            btnPartParam.Top = grdPart.Top + grdPart.Height + 6;
            btnPartParam.Left = grdPart.Left + grdPart.Width - btnPartParam.Width;
            btnExtraPartParam.Top = grdExtraPart.Top + grdExtraPart.Height + 6;
            btnExtraPartParam.Left = grdExtraPart.Left + grdExtraPart.Width - btnExtraPartParam.Width;
            // Stand-up mode hides the pre-cut controls and material columns 6 and 9, and lets
            // column 8 fill the leftover width; the Count guards skip any index the grid does not
            // have.
            if (Program.AG_bBeamBoardStandUp)
            {
                chkPretaglio.Visible = false;
                gpPretagli.Visible = false;
                if (grdMaterial.Columns.Count > 6)
                {
                    grdMaterial.Columns[6].Visible = false;
                }
                if (grdMaterial.Columns.Count > 9)
                {
                    grdMaterial.Columns[9].Visible = false;
                    grdMaterial.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
            }
            // The flag is set first so the direct call to Optimize_Resize actually lays out; the
            // null sender and args are never read by that handler.
            AG_bOptimizeLoad = true;
            Optimize_Resize(null, null);
        }

        /// <summary>
        /// Checks one edited value before it is committed, and setting e.Cancel keeps the cell in
        /// edit mode. Codes are compared upper-cased against every other committed row, so 'ab'
        /// clashes with 'AB'. The first clash returns at once.
        /// </summary>
        private void grdMaterial_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string message;
            if (!AG_bResettaTabelle)
            {
                int rowIndex = e.RowIndex;
                int columnIndex = e.ColumnIndex;
                // Leaving a cell of the untouched new-entry row, the last row, is not checked.
                // Once typing starts, the grid adds a fresh new-entry row below, so the edited row
                // falls inside the checked range.
                if (rowIndex >= grdMaterial.Rows.Count - 1)
                {
                    return;
                }
                if (columnIndex == 0)
                {
                    for (int i = 0; i < grdMaterial.Rows.Count - 1; i++)
                    {
                        // Compares with the stored Value of the other rows, skipping the edited
                        // row itself and rows that have no code yet.
                        if (grdMaterial.Rows[i].Cells[0].Value != null && e.FormattedValue.ToString().ToUpperInvariant() == grdMaterial.Rows[i].Cells[0].Value.ToString().ToUpperInvariant() && rowIndex != i)
                        {
                            Funzioni.RisorsaStringa(248, BeamMainForm1.AG_sLingua, out message);
                            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else if (columnIndex == 1 || columnIndex == 2 || columnIndex == 3 || columnIndex == 6 || columnIndex == 7 || columnIndex == 8 || columnIndex == 9)
                {
                    if (!double.TryParse(e.FormattedValue.ToString(), out double result))
                    {
                        Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out message);
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                    else if (columnIndex == 1 || columnIndex == 2 || columnIndex == 3)
                    {
                        // Dimensions must be strictly positive: a negative value, or one that
                        // Funzioni.Uguale matches to 0 with the 0.001 argument, is refused. So 0
                        // and -5 both fail, while 12.5 passes.
                        if (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001))
                        {
                            Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out message);
                            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            e.Cancel = true;
                        }
                        // Column 3 is also capped by AG_sAltezzaMaxPannelli when that text parses.
                        // With a cap of 100, a value of 100 passes and 101 fails; when the cap
                        // does not parse, no upper check is made.
                        if (columnIndex == 3 && double.TryParse(BeamMainForm1.AG_sAltezzaMaxPannelli, out double maxPanelHeight) && result > maxPanelHeight && !Funzioni.Uguale(result, maxPanelHeight, 0.001))
                        {
                            Funzioni.RisorsaStringa(351, BeamMainForm1.AG_sLingua, out message);
                            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            e.Cancel = true;
                        }
                    }
                }
                else if (columnIndex == 4 || columnIndex == 5)
                {
                    if (!int.TryParse(e.FormattedValue.ToString(), out int _))
                    {
                        Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out message);
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same value checks as the material grid, plus the code length limit, a quantity
        /// limit shared by both part grids and a part-type limit. A duplicate code breaks out of
        /// the loop instead of returning, so the length check still runs and one edit can raise
        /// both messages.
        /// </summary>
        private void grdPart_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string message;
            if (!AG_bResettaTabelle)
            {
                int rowIndex = e.RowIndex;
                int columnIndex = e.ColumnIndex;
                if (rowIndex >= grdPart.Rows.Count - 1)
                {
                    return;
                }
                int cellValue;
                if (columnIndex == 0)
                {
                    for (int i = 0; i < grdPart.Rows.Count - 1; i++)
                    {
                        if (grdPart.Rows[i].Cells[0].Value != null && e.FormattedValue.ToString().ToUpperInvariant() == grdPart.Rows[i].Cells[0].Value.ToString().ToUpperInvariant() && rowIndex != i)
                        {
                            Funzioni.RisorsaStringa(248, BeamMainForm1.AG_sLingua, out message);
                            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            e.Cancel = true;
                            break;
                        }
                    }
                    // The length is taken from the upper-cased text, and the limit is appended as
                    // a number to the resource message.
                    if (e.FormattedValue.ToString().ToUpperInvariant().Length > AG_nMaxCaratteriCodiceArdis)
                    {
                        Funzioni.RisorsaStringa(371, BeamMainForm1.AG_sLingua, out message);
                        message += AG_nMaxCaratteriCodiceArdis;
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                }
                else
                {
                    // Columns 2 and 3 are dimensions and must be positive; columns 8, 11, 14 and
                    // 17 only need to parse as a double.
                    if (columnIndex == 2 || columnIndex == 3 || columnIndex == 8 || columnIndex == 11 || columnIndex == 14 || columnIndex == 17)
                    {
                        if (!double.TryParse(e.FormattedValue.ToString(), out double result))
                        {
                            Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out message);
                            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            e.Cancel = true;
                        }
                        else if ((columnIndex == 2 || columnIndex == 3) && (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001)))
                        {
                            Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out message);
                            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            e.Cancel = true;
                        }
                    }
                    // Columns 4 and 6 must be integers, and column 6 then feeds the total quantity
                    // check.
                    if (columnIndex == 4 || columnIndex == 6)
                    {
                        if (!int.TryParse(e.FormattedValue.ToString(), out cellValue))
                        {
                            Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out message);
                            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            e.Cancel = true;
                        }
                        else if (columnIndex == 6 && int.TryParse(e.FormattedValue.ToString(), out int totalQuantity))
                        {
                            for (int j = 0; j < grdPart.Rows.Count - 1; j++)
                            {
                                if (grdPart.Rows[j].Cells[6].Value != null && j != rowIndex)
                                {
                                    if (int.TryParse(grdPart.Rows[j].Cells[6].Value.ToString(), out int nQ)) totalQuantity += nQ;
                                    if (totalQuantity > BeamMainForm1.AG_nMaxPezziArdis)
                                    {
                                        break;
                                    }
                                }
                            }
                            for (int k = 0; k < grdExtraPart.Rows.Count - 1; k++)
                            {
                                if (grdExtraPart.Rows[k].Cells[6].Value != null)
                                {
                                    if (int.TryParse(grdExtraPart.Rows[k].Cells[6].Value.ToString(), out int nQ)) totalQuantity += nQ;
                                    if (totalQuantity > BeamMainForm1.AG_nMaxPezziArdis)
                                    {
                                        break;
                                    }
                                }
                            }
                            // Over the limit, a warning is shown, then a Yes/No question that
                            // defaults to No. Yes sets the latch and invalidates grdPart, so
                            // grdPart_Paint performs the reset after this event returns. No
                            // cancels the edit so the value can be corrected.
                            if (totalQuantity > BeamMainForm1.AG_nMaxPezziArdis)
                            {
                                Funzioni.RisorsaStringa(252, BeamMainForm1.AG_sLingua, out message);
                                MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                Funzioni.RisorsaStringa(364, BeamMainForm1.AG_sLingua, out message);
                                if (MessageBox.Show(message, "BeamBoard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    AG_bResettaTabelle = true;
                                    grdPart.Invalidate();
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                            }
                        }
                    }
                }
                // Runs after every column, not just quantity. The committed rows of both grids,
                // each Count minus its new-entry row, are compared with
                // AG_nMaxTipologiePezziArdis; 3 part rows and 2 extra rows against a limit of 4
                // trip it. The answer is handled as for the quantity prompt.
                if (grdPart.Rows.Count - 1 + (grdExtraPart.Rows.Count - 1) > BeamMainForm1.AG_nMaxTipologiePezziArdis)
                {
                    Funzioni.RisorsaStringa(338, BeamMainForm1.AG_sLingua, out message);
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Funzioni.RisorsaStringa(364, BeamMainForm1.AG_sLingua, out message);
                    if (MessageBox.Show(message, "BeamBoard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        AG_bResettaTabelle = true;
                        grdPart.Invalidate();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same checks to grdExtraPart. The column branches are chained with else-if,
        /// which gives the same result as in grdPart because their column sets do not overlap.
        /// </summary>
        private void grdExtraPart_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string message;
            if (!AG_bResettaTabelle)
            {
                int rowIndex = e.RowIndex;
                int columnIndex = e.ColumnIndex;
                if (rowIndex >= grdExtraPart.Rows.Count - 1)
                {
                    return;
                }
                int cellValue;
                if (columnIndex == 0)
                {
                    for (int i = 0; i < grdExtraPart.Rows.Count - 1; i++)
                    {
                        if (grdExtraPart.Rows[i].Cells[0].Value != null && e.FormattedValue.ToString().ToUpperInvariant() == grdExtraPart.Rows[i].Cells[0].Value.ToString().ToUpperInvariant() && rowIndex != i)
                        {
                            Funzioni.RisorsaStringa(248, BeamMainForm1.AG_sLingua, out message);
                            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            e.Cancel = true;
                            break;
                        }
                    }
                    if (e.FormattedValue.ToString().ToUpperInvariant().Length > AG_nMaxCaratteriCodiceArdis)
                    {
                        Funzioni.RisorsaStringa(371, BeamMainForm1.AG_sLingua, out message);
                        message += AG_nMaxCaratteriCodiceArdis;
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                }
                else if (columnIndex == 2 || columnIndex == 3 || columnIndex == 8 || columnIndex == 11 || columnIndex == 14 || columnIndex == 17)
                {
                    if (!double.TryParse(e.FormattedValue.ToString(), out double result))
                    {
                        Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out message);
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                    else if ((columnIndex == 2 || columnIndex == 3) && (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001)))
                    {
                        Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out message);
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                }
                else if (columnIndex == 4 || columnIndex == 6)
                {
                    if (!int.TryParse(e.FormattedValue.ToString(), out cellValue))
                    {
                        Funzioni.RisorsaStringa(250, BeamMainForm1.AG_sLingua, out message);
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                    else if (columnIndex == 6)
                    {
                        // Here the total starts at the new value, adds the other committed extra
                        // rows, then all committed grdPart rows. Empty or non-integer cells add
                        // nothing, and each loop stops once the limit is passed.
                        int totalQuantity = 0;
                        if (int.TryParse(e.FormattedValue.ToString(), out totalQuantity))
                        {
                            for (int j = 0; j < grdExtraPart.Rows.Count - 1; j++)
                            {
                                if (grdExtraPart.Rows[j].Cells[6].Value != null && j != rowIndex)
                                {
                                    if (int.TryParse(grdExtraPart.Rows[j].Cells[6].Value.ToString(), out int nQ)) totalQuantity += nQ;
                                    if (totalQuantity > BeamMainForm1.AG_nMaxPezziArdis)
                                    {
                                        break;
                                    }
                                }
                            }
                            for (int k = 0; k < grdPart.Rows.Count - 1; k++)
                            {
                                if (grdPart.Rows[k].Cells[6].Value != null)
                                {
                                    if (int.TryParse(grdPart.Rows[k].Cells[6].Value.ToString(), out int nQ)) totalQuantity += nQ;
                                    if (totalQuantity > BeamMainForm1.AG_nMaxPezziArdis)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (totalQuantity > BeamMainForm1.AG_nMaxPezziArdis)
                            {
                                Funzioni.RisorsaStringa(252, BeamMainForm1.AG_sLingua, out message);
                                MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                Funzioni.RisorsaStringa(364, BeamMainForm1.AG_sLingua, out message);
                                // A Yes here invalidates grdPart, so grdPart_Paint carries out the
                                // reset.
                                if (MessageBox.Show(message, "BeamBoard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    AG_bResettaTabelle = true;
                                    grdPart.Invalidate();
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                            }
                        }
                    }
                }
                // Applies the same part-type limit over both grids; a Yes here invalidates
                // grdExtraPart, so its own Paint handler runs the reset.
                if (grdPart.Rows.Count - 1 + (grdExtraPart.Rows.Count - 1) > BeamMainForm1.AG_nMaxTipologiePezziArdis)
                {
                    Funzioni.RisorsaStringa(338, BeamMainForm1.AG_sLingua, out message);
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Funzioni.RisorsaStringa(364, BeamMainForm1.AG_sLingua, out message);
                    if (MessageBox.Show(message, "BeamBoard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        AG_bResettaTabelle = true;
                        grdExtraPart.Invalidate();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when focus leaves a row and can cancel the move. It re-checks the dimensions
        /// because values set in code, such as the zeros written by RowsAdded, never pass through
        /// CellValidating.
        /// </summary>
        private void grdMaterial_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!AG_bResettaTabelle)
            {
                int rowIndex = e.RowIndex;
                int columnIndex = e.ColumnIndex;
                if (rowIndex >= grdMaterial.Rows.Count - 1)
                {
                    return;
                }
                // Every one of the ten cells needs a value. The first empty cell shows one message
                // and ends the scan, but the dimension checks below still run.
                for (int i = 0; i < grdMaterial.Rows[rowIndex].Cells.Count; i++)
                {
                    if (grdMaterial.Rows[rowIndex].Cells[i].Value == null)
                    {
                        Funzioni.RisorsaStringa(251, BeamMainForm1.AG_sLingua, out string message);
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                        break;
                    }
                }
                // Each dimension message is resource 352, ': ', the column's current localised
                // header and a line break, then resource 350. With the designer header, the first
                // line reads '<352>: Dimension X'. Each failing column shows its own box.
                int dimensionColumn = 1;
                if (double.TryParse(grdMaterial.Rows[rowIndex].Cells[dimensionColumn].Value.ToString(), out double result) && (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001)))
                {
                    Funzioni.RisorsaStringa(352, BeamMainForm1.AG_sLingua, out string message);
                    message = message + ": " + grdMaterial.Columns[dimensionColumn].HeaderText + "\r\n";
                    Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out string message2);
                    message += message2;
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
                dimensionColumn = 2;
                if (double.TryParse(grdMaterial.Rows[rowIndex].Cells[dimensionColumn].Value.ToString(), out result) && (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001)))
                {
                    Funzioni.RisorsaStringa(352, BeamMainForm1.AG_sLingua, out string message);
                    message = message + ": " + grdMaterial.Columns[dimensionColumn].HeaderText + "\r\n";
                    Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out string message2);
                    message += message2;
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
                dimensionColumn = 3;
                // Column 3 gets the positivity test and the AG_sAltezzaMaxPannelli cap, with
                // resource 351 as the second line. A value that does not parse skips both checks
                // here.
                if (double.TryParse(grdMaterial.Rows[rowIndex].Cells[dimensionColumn].Value.ToString(), out result))
                {
                    if (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001))
                    {
                        Funzioni.RisorsaStringa(352, BeamMainForm1.AG_sLingua, out string message);
                        message = message + ": " + grdMaterial.Columns[dimensionColumn].HeaderText + "\r\n";
                        Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out string message2);
                        message += message2;
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                    if (double.TryParse(BeamMainForm1.AG_sAltezzaMaxPannelli, out double maxPanelHeight) && result > maxPanelHeight && !Funzioni.Uguale(result, maxPanelHeight, 0.001))
                    {
                        Funzioni.RisorsaStringa(352, BeamMainForm1.AG_sLingua, out string message);
                        message = message + ": " + grdMaterial.Columns[dimensionColumn].HeaderText + "\r\n";
                        Funzioni.RisorsaStringa(351, BeamMainForm1.AG_sLingua, out string message3);
                        message += message3;
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Checks a whole grdPart row: required cells, the part-type limit and positive dimensions.
        /// Then, unless BeamMainForm1.AG_bNoValidating is set, it re-aligns AG_aPartParam with the
        /// grid codes, even when this event has just been cancelled.
        /// </summary>
        private void grdPart_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!AG_bResettaTabelle)
            {
                int rowIndex = e.RowIndex;
                _ = e.ColumnIndex;
                if (rowIndex >= grdPart.Rows.Count - 1)
                {
                    return;
                }
                // Columns 1, 5, 7, 10, 13, 16 and 19 may stay empty (designer headers Program,
                // Description, the four edge materials and Customer). RowsAdded fills most of the
                // other cells, leaving the code in column 0 for the user.
                for (int i = 0; i < grdPart.Rows[rowIndex].Cells.Count; i++)
                {
                    if (grdPart.Rows[rowIndex].Cells[i].Value == null && i != 1 && i != 5 && i != 7 && i != 10 && i != 13 && i != 16 && i != 19)
                    {
                        Funzioni.RisorsaStringa(251, BeamMainForm1.AG_sLingua, out string message);
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                        break;
                    }
                }
                // Shows the same part-type prompt as in CellValidating, with the same Yes and No
                // handling.
                if (grdPart.Rows.Count - 1 + (grdExtraPart.Rows.Count - 1) > BeamMainForm1.AG_nMaxTipologiePezziArdis)
                {
                    Funzioni.RisorsaStringa(338, BeamMainForm1.AG_sLingua, out string message);
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Funzioni.RisorsaStringa(364, BeamMainForm1.AG_sLingua, out message);
                    if (MessageBox.Show(message, "BeamBoard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        AG_bResettaTabelle = true;
                        grdPart.Invalidate();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                // Length and height (columns 2 and 3) must be strictly positive, which catches the
                // zero defaults RowsAdded writes.
                int dimensionColumn = 2;
                if (double.TryParse(grdPart.Rows[rowIndex].Cells[dimensionColumn].Value.ToString(), out double result) && (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001)))
                {
                    Funzioni.RisorsaStringa(352, BeamMainForm1.AG_sLingua, out string s);
                    s = s + ": " + grdPart.Columns[dimensionColumn].HeaderText + "\r\n";
                    Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out string message);
                    s += message;
                    MessageBox.Show(s, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
                dimensionColumn = 3;
                if (double.TryParse(grdPart.Rows[rowIndex].Cells[dimensionColumn].Value.ToString(), out result) && (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001)))
                {
                    Funzioni.RisorsaStringa(352, BeamMainForm1.AG_sLingua, out string s2);
                    s2 = s2 + ": " + grdPart.Columns[dimensionColumn].HeaderText + "\r\n";
                    Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out string message);
                    s2 += message;
                    MessageBox.Show(s2, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
                // AG_bNoValidating suppresses only this re-alignment, not the checks above.
                if (!BeamMainForm1.AG_bNoValidating)
                {
                    AllineaParamPart();
                }
            }
        }

        /// <summary>
        /// Runs the same whole-row checks for grdExtraPart and ends with AllineaParamExtraPart. A
        /// Yes on the part-type prompt invalidates grdPart, whose Paint handler performs the reset.
        /// </summary>
        private void grdExtraPart_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!AG_bResettaTabelle)
            {
                int rowIndex = e.RowIndex;
                _ = e.ColumnIndex;
                if (rowIndex >= grdExtraPart.Rows.Count - 1)
                {
                    return;
                }
                for (int i = 0; i < grdExtraPart.Rows[rowIndex].Cells.Count; i++)
                {
                    if (grdExtraPart.Rows[rowIndex].Cells[i].Value == null && i != 1 && i != 5 && i != 7 && i != 10 && i != 13 && i != 16 && i != 19)
                    {
                        Funzioni.RisorsaStringa(251, BeamMainForm1.AG_sLingua, out string message);
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                        break;
                    }
                }
                if (grdPart.Rows.Count - 1 + (grdExtraPart.Rows.Count - 1) > BeamMainForm1.AG_nMaxTipologiePezziArdis)
                {
                    Funzioni.RisorsaStringa(338, BeamMainForm1.AG_sLingua, out string message);
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Funzioni.RisorsaStringa(364, BeamMainForm1.AG_sLingua, out message);
                    if (MessageBox.Show(message, "BeamBoard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        AG_bResettaTabelle = true;
                        grdPart.Invalidate();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
                int dimensionColumn = 2;
                if (double.TryParse(grdExtraPart.Rows[rowIndex].Cells[dimensionColumn].Value.ToString(), out double result) && (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001)))
                {
                    Funzioni.RisorsaStringa(352, BeamMainForm1.AG_sLingua, out string s);
                    s = s + ": " + grdExtraPart.Columns[dimensionColumn].HeaderText + "\r\n";
                    Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out string message);
                    s += message;
                    MessageBox.Show(s, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
                dimensionColumn = 3;
                if (double.TryParse(grdExtraPart.Rows[rowIndex].Cells[dimensionColumn].Value.ToString(), out result) && (result < 0.0 || Funzioni.Uguale(result, 0.0, 0.001)))
                {
                    Funzioni.RisorsaStringa(352, BeamMainForm1.AG_sLingua, out string s2);
                    s2 = s2 + ": " + grdExtraPart.Columns[dimensionColumn].HeaderText + "\r\n";
                    Funzioni.RisorsaStringa(350, BeamMainForm1.AG_sLingua, out string message);
                    s2 += message;
                    MessageBox.Show(s2, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
                if (!BeamMainForm1.AG_bNoValidating)
                {
                    AllineaParamExtraPart();
                }
            }
        }

        /// <summary>
        /// Aligns AG_aPartParam with the codes of grdPart's committed rows in two passes: drop
        /// entries whose code is gone, then add a fresh entry for each new code. Codes are compared
        /// with case-sensitive ==, so 'ab' and 'AB' differ here although the grid refuses them as
        /// duplicates. Any exception, such as a row with an empty code cell, is logged through
        /// ScriveDebug and leaves the list partly aligned and the button unchanged.
        /// </summary>
        public void AllineaParamPart()
        {
            try
            {
                // A null list is replaced with an empty one so both passes always have a list to
                // work on.
                if (AG_aPartParam == null)
                {
                    AG_aPartParam = new ArrayList();
                }
                // Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
                // Entries A, B, C against grid codes A, C lose B and keep A, C in order.
                for (int paramIndex = AG_aPartParam.Count - 1; paramIndex >= 0; paramIndex--)
                {
                    bool codeInGrid = false;
                    BeamMainForm.stPiecesParamXml stPiecesParamXml = (BeamMainForm.stPiecesParamXml)AG_aPartParam[paramIndex];
                    for (int i = 0; i < grdPart.Rows.Count - 1; i++)
                    {
                        if (stPiecesParamXml.sCodice == grdPart.Rows[i].Cells[0].Value.ToString())
                        {
                            codeInGrid = true;
                            break;
                        }
                    }
                    if (codeInGrid)
                    {
                        continue;
                    }
                    AG_aPartParam.RemoveAt(paramIndex);
                }
                // One template is reset once, and only its code changes per row. It comes from
                // default and has members set without construction, so it is a value type, and
                // each Add or Insert stores its own boxed copy.
                BeamMainForm.stPiecesParamXml value = default(BeamMainForm.stPiecesParamXml);
                value.Resetta();
                for (int j = 0; j < grdPart.Rows.Count - 1; j++)
                {
                    bool codeInParams = false;
                    value.sCodice = grdPart.Rows[j].Cells[0].Value.ToString();
                    for (int k = 0; k < AG_aPartParam.Count; k++)
                    {
                        if (((BeamMainForm.stPiecesParamXml)AG_aPartParam[k]).sCodice == value.sCodice)
                        {
                            codeInParams = true;
                            break;
                        }
                    }
                    // A missing code is inserted at its grid row's index when that index lies
                    // inside the list; otherwise it is appended, which keeps grid order. With list
                    // A, C and rows A, B, C, B is missing at j = 1, which is inside the list, so
                    // it is inserted there, giving A, B, C. An empty list gets every code appended
                    // in row order.
                    if (!codeInParams && j <= AG_aPartParam.Count - 1)
                    {
                        if (AG_aPartParam.Count == 0)
                        {
                            AG_aPartParam.Add(value);
                        }
                        else
                        {
                            AG_aPartParam.Insert(j, value);
                        }
                    }
                    else if (!codeInParams)
                    {
                        AG_aPartParam.Add(value);
                    }
                }
                // The button is enabled only when the main form allows piece parameters and at
                // least one entry, that is at least one committed row, exists.
                btnPartParam.Enabled = false;
                if (BeamMainForm1.AG_bPieceParameters && AG_aPartParam.Count > 0)
                {
                    btnPartParam.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("AllineaParamPart", 1, 0, ex.Message + ex.StackTrace, "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Runs the same two-pass alignment for AG_aExtraPartParam against grdExtraPart, driving
        /// btnExtraPartParam; errors are logged under the label 'AllineaParametri'.
        /// </summary>
        public void AllineaParamExtraPart()
        {
            try
            {
                if (AG_aExtraPartParam == null)
                {
                    AG_aExtraPartParam = new ArrayList();
                }
                for (int paramIndex = AG_aExtraPartParam.Count - 1; paramIndex >= 0; paramIndex--)
                {
                    bool codeInGrid = false;
                    BeamMainForm.stPiecesParamXml stPiecesParamXml = (BeamMainForm.stPiecesParamXml)AG_aExtraPartParam[paramIndex];
                    for (int i = 0; i < grdExtraPart.Rows.Count - 1; i++)
                    {
                        if (stPiecesParamXml.sCodice == grdExtraPart.Rows[i].Cells[0].Value.ToString())
                        {
                            codeInGrid = true;
                            break;
                        }
                    }
                    if (codeInGrid)
                    {
                        continue;
                    }
                    AG_aExtraPartParam.RemoveAt(paramIndex);
                }
                BeamMainForm.stPiecesParamXml value = default(BeamMainForm.stPiecesParamXml);
                value.Resetta();
                for (int j = 0; j < grdExtraPart.Rows.Count - 1; j++)
                {
                    bool codeInParams = false;
                    value.sCodice = grdExtraPart.Rows[j].Cells[0].Value.ToString();
                    for (int k = 0; k < AG_aExtraPartParam.Count; k++)
                    {
                        if (((BeamMainForm.stPiecesParamXml)AG_aExtraPartParam[k]).sCodice == value.sCodice)
                        {
                            codeInParams = true;
                            break;
                        }
                    }
                    if (!codeInParams && j <= AG_aExtraPartParam.Count - 1)
                    {
                        if (AG_aExtraPartParam.Count == 0)
                        {
                            AG_aExtraPartParam.Add(value);
                        }
                        else
                        {
                            AG_aExtraPartParam.Insert(j, value);
                        }
                    }
                    else if (!codeInParams)
                    {
                        AG_aExtraPartParam.Add(value);
                    }
                }
                btnExtraPartParam.Enabled = false;
                if (BeamMainForm1.AG_bPieceParameters && AG_aExtraPartParam.Count > 0)
                {
                    btnExtraPartParam.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("AllineaParametri", 1, 0, ex.Message + ex.StackTrace, "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Fills defaults into a row the user has just started. Typing in the new-entry row commits
        /// it, and the grid adds a fresh new-entry row after it, so e.RowIndex is the new last row
        /// and rowIndex - 1 is the row being edited. An empty column 1 marks that row as not yet
        /// filled, and index 0 is skipped because it has no previous row.
        /// </summary>
        private void grdPart_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int rowIndex = e.RowIndex;
            if (rowIndex == grdPart.Rows.Count - 1 && rowIndex != 0 && grdPart.Rows[rowIndex - 1].Cells[1].Value == null)
            {
                // Numeric columns get '0', the quantity gets '1' and the four check boxes get
                // true. The code and the optional text columns stay empty, so RowValidating still
                // requires a code and refuses the zero length and height until real values are
                // typed.
                grdPart.Rows[rowIndex - 1].Cells[2].Value = "0";
                grdPart.Rows[rowIndex - 1].Cells[3].Value = "0";
                grdPart.Rows[rowIndex - 1].Cells[4].Value = "0";
                grdPart.Rows[rowIndex - 1].Cells[6].Value = "1";
                grdPart.Rows[rowIndex - 1].Cells[8].Value = "0";
                grdPart.Rows[rowIndex - 1].Cells[9].Value = true;
                grdPart.Rows[rowIndex - 1].Cells[11].Value = "0";
                grdPart.Rows[rowIndex - 1].Cells[12].Value = true;
                grdPart.Rows[rowIndex - 1].Cells[14].Value = "0";
                grdPart.Rows[rowIndex - 1].Cells[15].Value = true;
                grdPart.Rows[rowIndex - 1].Cells[17].Value = "0";
                grdPart.Rows[rowIndex - 1].Cells[18].Value = true;
            }
        }

        /// <summary>
        /// Writes the same defaults for grdExtraPart, whose column layout matches grdPart.
        /// </summary>
        private void grdExtraPart_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int rowIndex = e.RowIndex;
            if (rowIndex == grdExtraPart.Rows.Count - 1 && rowIndex != 0 && grdExtraPart.Rows[rowIndex - 1].Cells[1].Value == null)
            {
                grdExtraPart.Rows[rowIndex - 1].Cells[2].Value = "0";
                grdExtraPart.Rows[rowIndex - 1].Cells[3].Value = "0";
                grdExtraPart.Rows[rowIndex - 1].Cells[4].Value = "0";
                grdExtraPart.Rows[rowIndex - 1].Cells[6].Value = "1";
                grdExtraPart.Rows[rowIndex - 1].Cells[8].Value = "0";
                grdExtraPart.Rows[rowIndex - 1].Cells[9].Value = true;
                grdExtraPart.Rows[rowIndex - 1].Cells[11].Value = "0";
                grdExtraPart.Rows[rowIndex - 1].Cells[12].Value = true;
                grdExtraPart.Rows[rowIndex - 1].Cells[14].Value = "0";
                grdExtraPart.Rows[rowIndex - 1].Cells[15].Value = true;
                grdExtraPart.Rows[rowIndex - 1].Cells[17].Value = "0";
                grdExtraPart.Rows[rowIndex - 1].Cells[18].Value = true;
            }
        }

        /// <summary>
        /// Material variant: columns 1-9 get '0', except column 4 (designer header Quantity), which
        /// gets '1'. Column 0 stays empty, so RowValidating's all-cells check still demands a code,
        /// and the zero dimensions are refused there.
        /// </summary>
        private void grdMaterial_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int rowIndex = e.RowIndex;
            if (rowIndex == grdMaterial.Rows.Count - 1 && rowIndex != 0 && grdMaterial.Rows[rowIndex - 1].Cells[1].Value == null)
            {
                grdMaterial.Rows[rowIndex - 1].Cells[1].Value = "0";
                grdMaterial.Rows[rowIndex - 1].Cells[2].Value = "0";
                grdMaterial.Rows[rowIndex - 1].Cells[3].Value = "0";
                grdMaterial.Rows[rowIndex - 1].Cells[4].Value = "1";
                grdMaterial.Rows[rowIndex - 1].Cells[5].Value = "0";
                grdMaterial.Rows[rowIndex - 1].Cells[6].Value = "0";
                grdMaterial.Rows[rowIndex - 1].Cells[7].Value = "0";
                grdMaterial.Rows[rowIndex - 1].Cells[8].Value = "0";
                grdMaterial.Rows[rowIndex - 1].Cells[9].Value = "0";
            }
        }

        /// <summary>
        /// Opens frmListaPezziParam modally with nTipo 1, passing the main form and this control
        /// and using the message-bar font. The button can only be clicked after AllineaParamPart
        /// has enabled it.
        /// </summary>
        private void btnPartParam_Click(object sender, EventArgs e)
        {
            new frmListaPezziParam
            {
                BeamMainForm1 = BeamMainForm1,
                frmOptimize1 = this,
                nTipo = 1,
                Font = BeamMainForm1.AG_fontBarraMessaggi
            }.ShowDialog();
        }

        /// <summary>
        /// Opens the same dialog with nTipo 2 from the extra part grid's button.
        /// </summary>
        private void btnExtraPartParam_Click(object sender, EventArgs e)
        {
            new frmListaPezziParam
            {
                BeamMainForm1 = BeamMainForm1,
                frmOptimize1 = this,
                nTipo = 2,
                Font = BeamMainForm1.AG_fontBarraMessaggi
            }.ShowDialog();
        }

        /// <summary>
        /// Repeats the stretch and placement steps of Load, in the same order: grid widths first,
        /// then the controls placed against them. It does not redo the fit-to-columns sizing, so a
        /// grid without a stretch option keeps its Load width.
        /// </summary>
        private void Optimize_Resize(object sender, EventArgs e)
        {
            if (AG_bOptimizeLoad)
            {
                int width = Width;
                if (BeamMainForm1.AG_bOttimAdattaTabMateriale)
                {
                    grdMaterial.Width = width - (grdMaterial.Left * 2);
                }
                if (BeamMainForm1.AG_bOttimAdattaTabPezzi)
                {
                    grdPart.Width = width - (grdPart.Left * 2);
                }
                if (BeamMainForm1.AG_bOttimAdattaTabExtra)
                {
                    grdExtraPart.Width = width - (grdExtraPart.Left * 2);
                }
                chkPretaglio.Left = grdMaterial.Right - chkPretaglio.Width;
                gpPretagli.Left = grdMaterial.Right - gpPretagli.Width;
                btnPartParam.Top = grdPart.Top + grdPart.Height + 6;
                btnPartParam.Left = grdPart.Left + grdPart.Width - btnPartParam.Width;
                btnExtraPartParam.Top = grdExtraPart.Top + grdExtraPart.Height + 6;
                btnExtraPartParam.Left = grdExtraPart.Left + grdExtraPart.Width - btnExtraPartParam.Width;
            }
        }

        /// <summary>
        /// Carries out a reset that a validating handler requested by setting the latch and
        /// invalidating the grid. BeamMainForm1.btnNuovoOttim_Click runs on the next paint, after
        /// that validating event has returned. The latch is cleared only after the call, so
        /// validation events raised during the reset are skipped.
        /// </summary>
        private void grdPart_Paint(object sender, PaintEventArgs e)
        {
            if (AG_bResettaTabelle)
            {
                BeamMainForm1.btnNuovoOttim_Click(null, null);
                AG_bResettaTabelle = false;
            }
        }

        /// <summary>
        /// Does the same for grdExtraPart. Whichever grid paints first performs the reset and
        /// clears the latch, so one request triggers one reset.
        /// </summary>
        private void grdExtraPart_Paint(object sender, PaintEventArgs e)
        {
            if (AG_bResettaTabelle)
            {
                BeamMainForm1.btnNuovoOttim_Click(null, null);
                AG_bResettaTabelle = false;
            }
        }

        /// <summary>
        /// Disposes the component container together with the control, but only on explicit
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the four grids with their columns in the index order every handler relies on,
        /// applies cell styles, positions the controls, and wires the validating, RowsAdded, Paint,
        /// Load and Resize handlers. It hides grdTech, lblTech and chkPretaglio, starts both
        /// parameter buttons disabled and checks rbNoPretagli. Load replaces the header and caption
        /// texts set here with resource strings.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            grdMaterial = new DataGridView();
            Codice = new DataGridViewTextBoxColumn();
            Lung = new DataGridViewTextBoxColumn();
            Alt = new DataGridViewTextBoxColumn();
            Spessore = new DataGridViewTextBoxColumn();
            Qta = new DataGridViewTextBoxColumn();
            Venatura = new DataGridViewTextBoxColumn();
            HeadCutTrim = new DataGridViewTextBoxColumn();
            RipCut = new DataGridViewTextBoxColumn();
            Cross1CutTrim = new DataGridViewTextBoxColumn();
            ZetaWCutTrim = new DataGridViewTextBoxColumn();
            grdPart = new DataGridView();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            Programma = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            Descr = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            Edge1Mat = new DataGridViewTextBoxColumn();
            Edge1Thick = new DataGridViewTextBoxColumn();
            Edge1Calc = new DataGridViewCheckBoxColumn();
            Edge2Mat = new DataGridViewTextBoxColumn();
            Edge2Thick = new DataGridViewTextBoxColumn();
            Edge2Calc = new DataGridViewCheckBoxColumn();
            Edge3Mat = new DataGridViewTextBoxColumn();
            Edge3Thick = new DataGridViewTextBoxColumn();
            Edge3Calc = new DataGridViewCheckBoxColumn();
            Edge4Mat = new DataGridViewTextBoxColumn();
            Edge4Thick = new DataGridViewTextBoxColumn();
            Edge4Calc = new DataGridViewCheckBoxColumn();
            Cliente = new DataGridViewTextBoxColumn();
            lblMat = new Label();
            lblPart = new Label();
            grdTech = new DataGridView();
            BladeThick = new DataGridViewTextBoxColumn();
            MaxStackHeight = new DataGridViewTextBoxColumn();
            HeadCut = new DataGridViewTextBoxColumn();
            lblTech = new Label();
            lblExtra = new Label();
            grdExtraPart = new DataGridView();
            dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn10 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn11 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn12 = new DataGridViewTextBoxColumn();
            Column1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn13 = new DataGridViewTextBoxColumn();
            dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn14 = new DataGridViewTextBoxColumn();
            dataGridViewCheckBoxColumn2 = new DataGridViewCheckBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn15 = new DataGridViewTextBoxColumn();
            dataGridViewCheckBoxColumn3 = new DataGridViewCheckBoxColumn();
            Column4 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn16 = new DataGridViewTextBoxColumn();
            dataGridViewCheckBoxColumn4 = new DataGridViewCheckBoxColumn();
            dataGridViewTextBoxColumn17 = new DataGridViewTextBoxColumn();
            chkPretaglio = new CheckBox();
            btnPartParam = new DevComponents.DotNetBar.ButtonX();
            btnExtraPartParam = new DevComponents.DotNetBar.ButtonX();
            gpPretagli = new GroupPanel();
            rbSoloPretagli = new RadioButton();
            rbPretagli = new RadioButton();
            rbNoPretagli = new RadioButton();
            ((ISupportInitialize)grdMaterial).BeginInit();
            ((ISupportInitialize)grdPart).BeginInit();
            ((ISupportInitialize)grdTech).BeginInit();
            ((ISupportInitialize)grdExtraPart).BeginInit();
            gpPretagli.SuspendLayout();
            SuspendLayout();
            grdMaterial.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            grdMaterial.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            grdMaterial.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdMaterial.Columns.AddRange(Codice, Lung, Alt, Spessore, Qta, Venatura, HeadCutTrim, RipCut, Cross1CutTrim, ZetaWCutTrim);
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            grdMaterial.DefaultCellStyle = dataGridViewCellStyle2;
            grdMaterial.Location = new System.Drawing.Point(17, 54);
            grdMaterial.Name = "grdMaterial";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            grdMaterial.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            grdMaterial.Size = new System.Drawing.Size(1175, 131);
            grdMaterial.TabIndex = 2;
            grdMaterial.RowValidating += grdMaterial_RowValidating;
            grdMaterial.CellValidating += grdMaterial_CellValidating;
            grdMaterial.RowsAdded += grdMaterial_RowsAdded;
            Codice.HeaderText = "Code";
            Codice.Name = "Codice";
            Codice.Resizable = DataGridViewTriState.True;
            Codice.SortMode = DataGridViewColumnSortMode.NotSortable;
            Codice.Width = 132;
            Lung.HeaderText = "Dimension X";
            Lung.Name = "Lung";
            Alt.HeaderText = "Dimension Y";
            Alt.Name = "Alt";
            Spessore.HeaderText = "Thickness";
            Spessore.Name = "Spessore";
            Qta.HeaderText = "Quantity";
            Qta.Name = "Qta";
            Venatura.HeaderText = "Finish";
            Venatura.Name = "Venatura";
            HeadCutTrim.HeaderText = "Head Cut trim";
            HeadCutTrim.Name = "HeadCutTrim";
            HeadCutTrim.Width = 125;
            RipCut.HeaderText = "Rip Cut trim";
            RipCut.Name = "RipCut";
            RipCut.Width = 125;
            Cross1CutTrim.HeaderText = "Cross1 Cut trim";
            Cross1CutTrim.Name = "Cross1CutTrim";
            Cross1CutTrim.Width = 125;
            ZetaWCutTrim.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ZetaWCutTrim.HeaderText = "Zeta W Cut trim";
            ZetaWCutTrim.MinimumWidth = 125;
            ZetaWCutTrim.Name = "ZetaWCutTrim";
            grdPart.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            grdPart.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            grdPart.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdPart.Columns.AddRange(dataGridViewTextBoxColumn1, Programma, dataGridViewTextBoxColumn2, dataGridViewTextBoxColumn3, dataGridViewTextBoxColumn6, Descr, dataGridViewTextBoxColumn4, Edge1Mat, Edge1Thick, Edge1Calc, Edge2Mat, Edge2Thick, Edge2Calc, Edge3Mat, Edge3Thick, Edge3Calc, Edge4Mat, Edge4Thick, Edge4Calc, Cliente);
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            grdPart.DefaultCellStyle = dataGridViewCellStyle5;
            grdPart.Location = new System.Drawing.Point(17, 216);
            grdPart.Name = "grdPart";
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            grdPart.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            grdPart.Size = new System.Drawing.Size(1392, 198);
            grdPart.TabIndex = 3;
            grdPart.RowValidating += grdPart_RowValidating;
            grdPart.CellValidating += grdPart_CellValidating;
            grdPart.RowsAdded += grdPart_RowsAdded;
            grdPart.Paint += grdPart_Paint;
            dataGridViewTextBoxColumn1.HeaderText = "Code";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.True;
            dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn1.Width = 132;
            Programma.HeaderText = "Program";
            Programma.Name = "Programma";
            Programma.Width = 125;
            dataGridViewTextBoxColumn2.HeaderText = "Length";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.Width = 75;
            dataGridViewTextBoxColumn3.HeaderText = "Height";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.Width = 75;
            dataGridViewTextBoxColumn6.HeaderText = "Finish";
            dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            dataGridViewTextBoxColumn6.Width = 75;
            Descr.HeaderText = "Description";
            Descr.Name = "Descr";
            Descr.Width = 125;
            dataGridViewTextBoxColumn4.HeaderText = "Quantity";
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.Width = 75;
            Edge1Mat.HeaderText = "Edge up material";
            Edge1Mat.Name = "Edge1Mat";
            Edge1Mat.Width = 125;
            Edge1Thick.HeaderText = "Edge up thickness";
            Edge1Thick.Name = "Edge1Thick";
            Edge1Thick.Width = 102;
            Edge1Calc.HeaderText = "Dimensions calculation";
            Edge1Calc.Name = "Edge1Calc";
            Edge1Calc.Resizable = DataGridViewTriState.True;
            Edge1Calc.Width = 75;
            Edge2Mat.HeaderText = "Edge down material";
            Edge2Mat.Name = "Edge2Mat";
            Edge2Mat.Width = 125;
            Edge2Thick.HeaderText = "Edge down thickness";
            Edge2Thick.Name = "Edge2Thick";
            Edge2Thick.Width = 102;
            Edge2Calc.HeaderText = "Dimensions calculation";
            Edge2Calc.Name = "Edge2Calc";
            Edge2Calc.Resizable = DataGridViewTriState.True;
            Edge2Calc.Width = 75;
            Edge3Mat.HeaderText = "Edge right material";
            Edge3Mat.Name = "Edge3Mat";
            Edge3Mat.Width = 125;
            Edge3Thick.HeaderText = "Edge right thickness";
            Edge3Thick.Name = "Edge3Thick";
            Edge3Thick.Width = 102;
            Edge3Calc.HeaderText = "Dimensions calculation";
            Edge3Calc.Name = "Edge3Calc";
            Edge3Calc.Resizable = DataGridViewTriState.True;
            Edge3Calc.Width = 75;
            Edge4Mat.HeaderText = "Edge left material";
            Edge4Mat.Name = "Edge4Mat";
            Edge4Mat.Width = 125;
            Edge4Thick.HeaderText = "Edge left thickness";
            Edge4Thick.Name = "Edge4Thick";
            Edge4Thick.Width = 102;
            Edge4Calc.HeaderText = "Dimensions calculation";
            Edge4Calc.Name = "Edge4Calc";
            Edge4Calc.Resizable = DataGridViewTriState.True;
            Edge4Calc.Width = 75;
            Cliente.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Cliente.HeaderText = "Customer";
            Cliente.MinimumWidth = 125;
            Cliente.Name = "Cliente";
            lblMat.AutoSize = true;
            lblMat.Location = new System.Drawing.Point(14, 35);
            lblMat.Name = "lblMat";
            lblMat.Size = new System.Drawing.Size(44, 13);
            lblMat.TabIndex = 8;
            lblMat.Text = "Material";
            lblPart.AutoSize = true;
            lblPart.Location = new System.Drawing.Point(14, 197);
            lblPart.Name = "lblPart";
            lblPart.Size = new System.Drawing.Size(26, 13);
            lblPart.TabIndex = 9;
            lblPart.Text = "Part";
            grdTech.AllowUserToDeleteRows = false;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
            grdTech.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            grdTech.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdTech.Columns.AddRange(BladeThick, MaxStackHeight, HeadCut);
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.False;
            grdTech.DefaultCellStyle = dataGridViewCellStyle8;
            grdTech.Location = new System.Drawing.Point(17, 604);
            grdTech.Name = "grdTech";
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = DataGridViewTriState.True;
            grdTech.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            grdTech.Size = new System.Drawing.Size(382, 54);
            grdTech.TabIndex = 7;
            grdTech.Visible = false;
            BladeThick.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            BladeThick.HeaderText = "Blade thickness";
            BladeThick.Name = "BladeThick";
            BladeThick.Resizable = DataGridViewTriState.True;
            BladeThick.SortMode = DataGridViewColumnSortMode.NotSortable;
            MaxStackHeight.HeaderText = "Max stack height";
            MaxStackHeight.Name = "MaxStackHeight";
            MaxStackHeight.Width = 125;
            HeadCut.HeaderText = "Head Cut";
            HeadCut.Name = "HeadCut";
            lblTech.AutoSize = true;
            lblTech.Location = new System.Drawing.Point(14, 588);
            lblTech.Name = "lblTech";
            lblTech.Size = new System.Drawing.Size(63, 13);
            lblTech.TabIndex = 11;
            lblTech.Text = "Technology";
            lblTech.Visible = false;
            lblExtra.AutoSize = true;
            lblExtra.Location = new System.Drawing.Point(14, 431);
            lblExtra.Name = "lblExtra";
            lblExtra.Size = new System.Drawing.Size(52, 13);
            lblExtra.TabIndex = 10;
            lblExtra.Text = "Extra part";
            grdExtraPart.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = DataGridViewTriState.True;
            grdExtraPart.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            grdExtraPart.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grdExtraPart.Columns.AddRange(dataGridViewTextBoxColumn5, dataGridViewTextBoxColumn7, dataGridViewTextBoxColumn8, dataGridViewTextBoxColumn9, dataGridViewTextBoxColumn10, dataGridViewTextBoxColumn11, dataGridViewTextBoxColumn12, Column1, dataGridViewTextBoxColumn13, dataGridViewCheckBoxColumn1, Column2, dataGridViewTextBoxColumn14, dataGridViewCheckBoxColumn2, Column3, dataGridViewTextBoxColumn15, dataGridViewCheckBoxColumn3, Column4, dataGridViewTextBoxColumn16, dataGridViewCheckBoxColumn4, dataGridViewTextBoxColumn17);
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = DataGridViewTriState.False;
            grdExtraPart.DefaultCellStyle = dataGridViewCellStyle11;
            grdExtraPart.Location = new System.Drawing.Point(17, 450);
            grdExtraPart.Name = "grdExtraPart";
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = DataGridViewTriState.True;
            grdExtraPart.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            grdExtraPart.Size = new System.Drawing.Size(1392, 131);
            grdExtraPart.TabIndex = 5;
            grdExtraPart.RowValidating += grdExtraPart_RowValidating;
            grdExtraPart.CellValidating += grdExtraPart_CellValidating;
            grdExtraPart.RowsAdded += grdExtraPart_RowsAdded;
            grdExtraPart.Paint += grdExtraPart_Paint;
            dataGridViewTextBoxColumn5.HeaderText = "Code";
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            dataGridViewTextBoxColumn5.Resizable = DataGridViewTriState.True;
            dataGridViewTextBoxColumn5.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewTextBoxColumn5.Width = 132;
            dataGridViewTextBoxColumn7.HeaderText = "Program";
            dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            dataGridViewTextBoxColumn7.Width = 125;
            dataGridViewTextBoxColumn8.HeaderText = "Length";
            dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            dataGridViewTextBoxColumn8.Width = 75;
            dataGridViewTextBoxColumn9.HeaderText = "Height";
            dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            dataGridViewTextBoxColumn9.Width = 75;
            dataGridViewTextBoxColumn10.HeaderText = "Finish";
            dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            dataGridViewTextBoxColumn10.Width = 75;
            dataGridViewTextBoxColumn11.HeaderText = "Description";
            dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            dataGridViewTextBoxColumn11.Width = 125;
            dataGridViewTextBoxColumn12.HeaderText = "Quantity";
            dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            dataGridViewTextBoxColumn12.Width = 75;
            Column1.HeaderText = "Edge up material";
            Column1.Name = "Column1";
            Column1.Width = 125;
            dataGridViewTextBoxColumn13.HeaderText = "Edge up thickness";
            dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            dataGridViewTextBoxColumn13.Width = 102;
            dataGridViewCheckBoxColumn1.HeaderText = "Dimensions calculation";
            dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            dataGridViewCheckBoxColumn1.Resizable = DataGridViewTriState.True;
            dataGridViewCheckBoxColumn1.Width = 75;
            Column2.HeaderText = "Edge down material";
            Column2.Name = "Column2";
            Column2.Width = 125;
            dataGridViewTextBoxColumn14.HeaderText = "Edge down thickness";
            dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
            dataGridViewTextBoxColumn14.Width = 102;
            dataGridViewCheckBoxColumn2.HeaderText = "Dimensions calculation";
            dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            dataGridViewCheckBoxColumn2.Resizable = DataGridViewTriState.True;
            dataGridViewCheckBoxColumn2.Width = 75;
            Column3.HeaderText = "Edge right material";
            Column3.Name = "Column3";
            Column3.Width = 125;
            dataGridViewTextBoxColumn15.HeaderText = "Edge right thickness";
            dataGridViewTextBoxColumn15.Name = "dataGridViewTextBoxColumn15";
            dataGridViewTextBoxColumn15.Width = 102;
            dataGridViewCheckBoxColumn3.HeaderText = "Dimensions calculation";
            dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            dataGridViewCheckBoxColumn3.Resizable = DataGridViewTriState.True;
            dataGridViewCheckBoxColumn3.Width = 75;
            Column4.HeaderText = "Edge left material";
            Column4.Name = "Column4";
            Column4.Width = 125;
            dataGridViewTextBoxColumn16.HeaderText = "Edge left thickness";
            dataGridViewTextBoxColumn16.Name = "dataGridViewTextBoxColumn16";
            dataGridViewTextBoxColumn16.Width = 102;
            dataGridViewCheckBoxColumn4.HeaderText = "Dimensions calculation";
            dataGridViewCheckBoxColumn4.Name = "dataGridViewCheckBoxColumn4";
            dataGridViewCheckBoxColumn4.Resizable = DataGridViewTriState.True;
            dataGridViewCheckBoxColumn4.Width = 75;
            dataGridViewTextBoxColumn17.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn17.HeaderText = "Customer";
            dataGridViewTextBoxColumn17.MinimumWidth = 125;
            dataGridViewTextBoxColumn17.Name = "dataGridViewTextBoxColumn17";
            chkPretaglio.AutoSize = true;
            chkPretaglio.Location = new System.Drawing.Point(1125, 31);
            chkPretaglio.Name = "chkPretaglio";
            chkPretaglio.Size = new System.Drawing.Size(67, 17);
            chkPretaglio.TabIndex = 1;
            chkPretaglio.Text = "Pretaglio";
            chkPretaglio.UseVisualStyleBackColor = true;
            chkPretaglio.Visible = false;
            btnPartParam.AccessibleRole = AccessibleRole.PushButton;
            btnPartParam.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnPartParam.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            btnPartParam.Enabled = false;
            btnPartParam.Location = new System.Drawing.Point(1326, 420);
            btnPartParam.Name = "btnPartParam";
            btnPartParam.Size = new System.Drawing.Size(83, 23);
            btnPartParam.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            btnPartParam.TabIndex = 4;
            btnPartParam.Text = "Parametri ..";
            btnPartParam.Click += btnPartParam_Click;
            btnExtraPartParam.AccessibleRole = AccessibleRole.PushButton;
            btnExtraPartParam.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnExtraPartParam.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            btnExtraPartParam.Enabled = false;
            btnExtraPartParam.Location = new System.Drawing.Point(1326, 588);
            btnExtraPartParam.Name = "btnExtraPartParam";
            btnExtraPartParam.Size = new System.Drawing.Size(83, 23);
            btnExtraPartParam.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            btnExtraPartParam.TabIndex = 6;
            btnExtraPartParam.Text = "Parametri ..";
            btnExtraPartParam.Click += btnExtraPartParam_Click;
            gpPretagli.BackColor = System.Drawing.Color.Transparent;
            gpPretagli.CanvasColor = System.Drawing.SystemColors.Control;
            gpPretagli.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            gpPretagli.Controls.Add(rbSoloPretagli);
            gpPretagli.Controls.Add(rbPretagli);
            gpPretagli.Controls.Add(rbNoPretagli);
            gpPretagli.DrawTitleBox = false;
            gpPretagli.Location = new System.Drawing.Point(422, 14);
            gpPretagli.Name = "gpPretagli";
            gpPretagli.Size = new System.Drawing.Size(393, 34);
            gpPretagli.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            gpPretagli.Style.BackColorGradientAngle = 90;
            gpPretagli.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            gpPretagli.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            gpPretagli.Style.BorderBottomWidth = 1;
            gpPretagli.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            gpPretagli.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            gpPretagli.Style.BorderLeftWidth = 1;
            gpPretagli.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            gpPretagli.Style.BorderRightWidth = 1;
            gpPretagli.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            gpPretagli.Style.BorderTopWidth = 1;
            gpPretagli.Style.Class = "";
            gpPretagli.Style.CornerDiameter = 4;
            gpPretagli.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            gpPretagli.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            gpPretagli.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            gpPretagli.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            gpPretagli.StyleMouseDown.Class = "";
            gpPretagli.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            gpPretagli.StyleMouseOver.Class = "";
            gpPretagli.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            gpPretagli.TabIndex = 13;
            rbSoloPretagli.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            rbSoloPretagli.AutoSize = true;
            rbSoloPretagli.Location = new System.Drawing.Point(299, 3);
            rbSoloPretagli.Name = "rbSoloPretagli";
            rbSoloPretagli.Size = new System.Drawing.Size(83, 17);
            rbSoloPretagli.TabIndex = 2;
            rbSoloPretagli.Text = "Solo pretagli";
            rbSoloPretagli.UseVisualStyleBackColor = true;
            rbPretagli.AutoSize = true;
            rbPretagli.Location = new System.Drawing.Point(151, 3);
            rbPretagli.Name = "rbPretagli";
            rbPretagli.Size = new System.Drawing.Size(60, 17);
            rbPretagli.TabIndex = 1;
            rbPretagli.Text = "Pretagli";
            rbPretagli.UseVisualStyleBackColor = true;
            rbNoPretagli.AutoSize = true;
            rbNoPretagli.Checked = true;
            rbNoPretagli.Location = new System.Drawing.Point(3, 3);
            rbNoPretagli.Name = "rbNoPretagli";
            rbNoPretagli.Size = new System.Drawing.Size(76, 17);
            rbNoPretagli.TabIndex = 0;
            rbNoPretagli.TabStop = true;
            rbNoPretagli.Text = "No pretagli";
            rbNoPretagli.UseVisualStyleBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.ControlLight;
            Controls.Add(gpPretagli);
            Controls.Add(btnExtraPartParam);
            Controls.Add(btnPartParam);
            Controls.Add(chkPretaglio);
            Controls.Add(lblExtra);
            Controls.Add(grdExtraPart);
            Controls.Add(lblTech);
            Controls.Add(grdTech);
            Controls.Add(lblPart);
            Controls.Add(lblMat);
            Controls.Add(grdPart);
            Controls.Add(grdMaterial);
            Name = "Optimize";
            Size = new System.Drawing.Size(1414, 662);
            Load += Optimize_Load;
            Resize += Optimize_Resize;
            ((ISupportInitialize)grdMaterial).EndInit();
            ((ISupportInitialize)grdPart).EndInit();
            ((ISupportInitialize)grdTech).EndInit();
            ((ISupportInitialize)grdExtraPart).EndInit();
            gpPretagli.ResumeLayout(false);
            gpPretagli.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
