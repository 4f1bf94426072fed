/*
 * Hosts the cut-list editor: a grid of cut rows beside a MainPreview, with panel size, trim and
 * option fields filled from the main form's settings. The constructor builds the designer
 * controls, creates its own FunzioniGlobali bound to the main form and hooks the grid's editing
 * event. Editor_Load then sets every caption through RisorsaStringa, copies the main form's values
 * into the text boxes and checkboxes, configures the preview, and enables, hides or locks controls
 * according to the repeat-cut mode, laser presence and the stand-up build. While a type cell is
 * edited, its drop-down list is rebuilt from the type chosen on the row above, so each row offers
 * only the types allowed to follow the previous one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeamBoard
{
    public partial class Editor : UserControl
    {
        /// <summary>
        /// Record list that Editor_Load replaces with a new empty list on every load, so anything
        /// stored before the control loads is dropped.
        /// </summary>
        public System.Collections.Generic.List<MxRecord> mx;
        public string AG_sLarghezzaPannello;
        public string AG_sLunghezzaPannello;
        public string AG_sSpessorePannello;
        /// <summary>
        /// String copies of the editor's settings; the text boxes hold the live values and these
        /// fields are kept as text, not parsed numbers.
        /// </summary>
        public string AG_sVelTaglio;
        public string AG_sNumPann;
        /// <summary>
        /// Editor_Load always resets this to "1" on load.
        /// </summary>
        public string AG_sRipetizioniPann;
        public string AG_sRifiloPretaglio;
        public string AG_sRifiloLong;
        public string AG_sRifiloTrasversale;
        public string AG_sRifiloZeta;
        /// <summary>
        /// Snapshots of the main form's load-direction, overlap and tail-trim flags, taken in
        /// Editor_Load as "0"/"1" strings so they can be compared with the checkbox states later.
        /// </summary>
        public string AG_sInvCaricoInit;
        public string AG_sSovrapEsclInit;
        /// <summary>
        /// Assigned up to three times in Editor_Load: first from the checkbox branch, then from the
        /// main form's value, and finally forced to "1" in repeat-cut mode 2 with a laser, so the
        /// last assignment wins.
        /// </summary>
        public string AG_sRifiloCodaInit;
        public double AG_dInfoPrelievoDimX5 = 0.0;
        public bool AG_bPrimaVolta;
        public FunzioniGlobali Funzioni;
        public int AG_nRigaSimulazione;
        public int AG_nRifiloCoda = 0;
        public bool AG_bModificaEditor = false;
        /// <summary>
        /// False while the constructor and Editor_Load run and set to true only at the very end of
        /// Editor_Load, just before the first resize call.
        /// </summary>
        public bool AG_bEditorLoad = false;
        public bool AG_bPaginaListe = false;
        public bool AG_bPaginaEditor = false;
        public bool AG_bPaginaSimul3D = false;
        public bool AG_bPrimaRiga = false;
        public bool AG_bSimul2D = false;
        public bool AG_bCaricaMatricePezzo = false;
        public bool AG_bPannelloNoSimulazione = false;
        public bool AG_bPannelloNoSimulazioneStep = false;
        public bool AG_bLettura = false;
        public bool AG_bModificaRiga = false;
        public bool AG_bAggiornaTrasversali = false;
        public bool AG_bDimX;
        public bool AG_bDimY;
        public bool AG_bSpessore;
        public bool AG_bNumPann;
        public bool AG_bVelTaglio = false;
        public bool AG_bRifiloPretaglio = false;
        public bool AG_bRifiloLong;
        public bool AG_bRifiloTrasversale = false;
        public bool AG_bRifiloZeta = false;
        public bool AG_bEnter;
        /// <summary>
        /// Untyped ArrayList collections, so every element read from them needs a cast.
        /// </summary>
        public System.Collections.ArrayList AG_aPezzi;
        public System.Collections.ArrayList AG_aPezzoEtichetta;
        public System.Collections.ArrayList AG_aPezziOttimizzati;
        public BeamMainForm BeamMainForm1;
        public bool Simulazione2D;
        public string AG_sErroreImportazione = "";
        public bool AG_bPrimaVoltaSemiAut = true;
        public int AG_nErroreLeggePannelloXml = 0;
        private IContainer components;
        /// <summary>
        /// Cut grid: column 0 holds the cut type as its displayed text, and column 2 gets "1" as
        /// its default whenever a type cell is edited and it is still empty.
        /// </summary>
        public DataGridView grdTagli;
        /// <summary>
        /// Preview drawn to the right of the grid; Editor_Load hands it this editor, the trim and
        /// blade settings, and the panel frame.
        /// </summary>
        public MainPreview prev;
        private DevComponents.DotNetBar.Controls.GroupPanel gpDimensioni;
        public DevComponents.DotNetBar.LabelX lblLung;
        public DevComponents.DotNetBar.LabelX lblSpes;
        public DevComponents.DotNetBar.Controls.TextBoxX txtSpes;
        public DevComponents.DotNetBar.LabelX lblLarg;
        private DevComponents.DotNetBar.Controls.GroupPanel gpRifili;
        public DevComponents.DotNetBar.LabelX lblRifiloLong;
        public DevComponents.DotNetBar.LabelX lblRifiloPretaglio;
        public DevComponents.DotNetBar.LabelX lblRifiloTrasversale;
        public DevComponents.DotNetBar.LabelX lblRifiloZeta;
        public DevComponents.DotNetBar.LabelX lblVelTaglio;
        public DevComponents.DotNetBar.Controls.TextBoxX txtVelTaglio;
        private DevComponents.DotNetBar.Controls.GroupPanel gpVarie;
        public DevComponents.DotNetBar.LabelX lblNumPann;
        public DevComponents.DotNetBar.Controls.TextBoxX txtNumPann;
        public DevComponents.DotNetBar.Controls.TextBoxX txtLung;
        public DevComponents.DotNetBar.Controls.TextBoxX txtLarg;
        public DevComponents.DotNetBar.Controls.TextBoxX txtRifiloLong;
        public DevComponents.DotNetBar.Controls.TextBoxX txtRifiloPretaglio;
        public DevComponents.DotNetBar.Controls.TextBoxX txtRifiloTrasversale;
        public DevComponents.DotNetBar.Controls.TextBoxX txtRifiloZeta;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkInvCarico;
        /// <summary>
        /// Values shown when Editor_Load ran, stored as the text of each box right after it was
        /// filled, so they are exact text and not normalized numbers.
        /// </summary>
        public string AG_sLungPrec = "";
        public string AG_sLargPrec = "";
        public string AG_sSpesPrec = "";
        public string AG_sNumPannPrec = "";
        public string AG_sVelTaglioPrec = "";
        public string AG_sRifiloPretaglioPrec = "";
        public string AG_sRifiloLongPrec = "";
        public string AG_sRifiloTrasversalePrec = "";
        public string AG_sRifiloZetaPrec = "";
        public DevComponents.DotNetBar.LabelX lblSimulazione;
        public DevComponents.DotNetBar.LabelX lblSimulOper;
        public DevComponents.DotNetBar.LabelX lblSimulPezzo;
        public DevComponents.DotNetBar.LabelX lblSimulDim;
        public DevComponents.DotNetBar.LabelX lblSimulPannelli;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkSovrapEscl;
        private DataGridViewComboBoxColumn Tipo;
        private DataGridViewTextBoxColumn Quota;
        private DataGridViewTextBoxColumn Ripetizioni;
        private DataGridViewTextBoxColumn colEtichette;
        private DataGridViewTextBoxColumn colSolchi;
        private DataGridViewTextBoxColumn colFinestre;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkRifiloCoda;

        /// <summary>
        /// Each stage is followed by a numbered debug trace (steps 1 to 6) when the main form's
        /// debug flag is on, so a trace that stops early shows which stage failed. The main form's
        /// own FunzioniGlobali writes the traces, because this editor's instance does not exist
        /// until step 3.
        /// </summary>
        public Editor(BeamMainForm BeamMainForm5)
        {
            BeamMainForm1 = BeamMainForm5;

            if (BeamMainForm1.AG_bDebug)
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            // Must run before the grid event is hooked below, because grdTagli is created here.
            InitializeComponent();

            if (BeamMainForm1.AG_bDebug)
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 2, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            // A separate FunzioniGlobali for this editor; it is bound to the main form just below
            // so its resource lookups and helpers can reach the main form.
            Funzioni = new FunzioniGlobali();

            if (BeamMainForm1.AG_bDebug)
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 3, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            if (BeamMainForm1 != null)
                Funzioni.frmMain1 = BeamMainForm1;

            if (BeamMainForm1.AG_bDebug)
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 4, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            AG_bEditorLoad = false;

            if (BeamMainForm1.AG_bDebug)
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 5, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
            // Hooks the grid editing event, which rebuilds the type drop-down each time a combo
            // cell enters edit mode.
            grdTagli.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridView1_EditingControlShowing);

            if (BeamMainForm1.AG_bDebug)
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 6, 0, "", "", "", 1, BeamMainForm1.AG_sLingua, false);
        }

        /// <summary>
        /// Limits the cut types offered in the row being edited. The previous row's type text is
        /// compared with localized strings, so the grid is matched by displayed text in the current
        /// language: text saved under another language matches no branch and the list is left as it
        /// was.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Loads once, in the current language, each type label that can appear in the row
            // above; the s-names follow no numeric order (s03 is resource 21, s08 is 22, s99 is
            // 31).
            string sStr = "";
            Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStr); string s03 = sStr;
            Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sStr); string s04 = sStr;
            Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sStr); string s05 = sStr;
            Funzioni.RisorsaStringa(29, BeamMainForm1.AG_sLingua, out sStr); string s06 = sStr;
            Funzioni.RisorsaStringa(30, BeamMainForm1.AG_sLingua, out sStr); string s07 = sStr;
            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); string s08 = sStr;
            Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sStr); string s09 = sStr;
            Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sStr); string s10 = sStr;
            Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sStr); string s11 = sStr;
            Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out sStr); string s12 = sStr;
            Funzioni.RisorsaStringa(31, BeamMainForm1.AG_sLingua, out sStr); string s99 = sStr;

            // Only combo-box editors are handled; text cells of the other columns give null here
            // and skip everything.
            ComboBox comboBox1 = e.Control as ComboBox;
            if (comboBox1 != null)
            {
                double dLarg = 0.0;
                double dLung = 0.0;
                // A width or length that doesn't parse stays 0.0 from TryParse, and 0 disables the
                // width test below.
                if (double.TryParse(txtLarg.Text, out dLarg))
                    dLarg = Convert.ToDouble(txtLarg.Text);
                if (double.TryParse(txtLung.Text, out dLung))
                    dLung = Convert.ToDouble(txtLung.Text);
                double dDimX = dLarg;
                double dDistMin = Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze);
                bool pinzePres = false;
                // Clamp rows are forced when the btnTagli button is off, or when the panel width
                // is positive but under the minimum clamp distance. Example: button on, width 300,
                // minimum 500 gives true; width 0 (empty or unparsable box) leaves only the button
                // state to decide.
                if ((BeamMainForm1.btnTagli.Checked == false) || ((dDimX > 0.0) && (dDimX < dDistMin)))
                    pinzePres = true;

                // Saved because Items.Clear below drops the current selection; the text is put
                // back after the list is rebuilt.
                string sSelected = comboBox1.Text;
                int i = grdTagli.CurrentRow.Index;
                // The first row has no predecessor, so its list depends only on the clamp
                // condition and the stand-up build.
                if (i == 0) // Prima riga
                {
                    if (pinzePres)
                    {
                        // With clamps forced, resource 31 is the only type offered for the first
                        // row.
                        comboBox1.Items.Clear();
                        Funzioni.RisorsaStringa(31, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                    }
                    else
                    {
                        comboBox1.Items.Clear();
                        // The stand-up build leaves out resource 21, so only resource 22 is
                        // offered.
                        if (!Program.AG_bBeamBoardStandUp)
                        {
                            Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                        }

                        Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                    }
                }
                else
                {
                    // If the row above has no type yet, no branch runs and the combo keeps
                    // whatever items it already had.
                    if (grdTagli.Rows[i - 1].Cells[0].Value != null)
                    {
                        string sValue = grdTagli.Rows[i - 1].Cells[0].Value.ToString();

                        // Each case clears the list and adds the allowed followers in display
                        // order. The first five cases grow one step at a time: after 21 comes {21,
                        // 27, 22}, after 27 type 28 is added, after 28 type 29, and after 29 or 30
                        // type 30.
                        if (sValue == s03) // Dopo Taglio longitudinale Dx
                        {
                            comboBox1.Items.Clear();
                            Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                        }
                        else if (sValue == s04) // Dopo Taglio longitudinale Sx
                        {
                            comboBox1.Items.Clear();
                            Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                        }
                        else if (sValue == s05) // Dopo Taglio longitudinale Pinze
                        {
                            comboBox1.Items.Clear();
                            Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(29, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                        }
                        else if ((sValue == s06) || (sValue == s07)) // Dopo Taglio trasversale dx e sx
                        {
                            comboBox1.Items.Clear();
                            Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(29, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(30, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                        }
                        else if (sValue == s08) // Dopo Step
                        {
                            comboBox1.Items.Clear();
                            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                        }
                        else if (sValue == s99) // Dopo Kerf
                        {
                            // After resource 31, forced clamps allow only another 31; otherwise
                            // the list matches the one offered after resource 22.
                            if (pinzePres)
                            {
                                comboBox1.Items.Clear();
                                Funzioni.RisorsaStringa(31, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            }
                            else
                            {
                                comboBox1.Items.Clear();
                                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                                Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            }
                        }
                        else if (sValue == s10) // Dopo solco longitudinale
                        {
                            comboBox1.Items.Clear();
                            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                        }
                        else if (sValue == s09) // Dopo solco trasversale frontale
                        {
                            comboBox1.Items.Clear();
                            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                        }
                        else if ((sValue == s11) || (sValue == s12)) // Dopo solco trasversale frontale e finestra
                        {
                            comboBox1.Items.Clear();
                            Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            // The stand-up build leaves out resources 25 and 26 here, so it offers
                            // only 22, 24 and 23.
                            if (!Program.AG_bBeamBoardStandUp)
                            {
                                Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                                Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out sStr); comboBox1.Items.Add(sStr);
                            }
                        }
                    }
                }
                // Puts back the text captured before the rebuild, so entering edit mode does not
                // blank an existing choice.
                comboBox1.Text = sSelected;

                // Gives a new row a default of "1" in column 2 the first time its type cell is
                // edited; a value already present is not touched.
                if (grdTagli.Rows[i].Cells[2].Value == null)
                {
                    grdTagli.Rows[i].Cells[2].Value = "1";
                }
            }
        }

        /// <summary>
        /// Leaves the sending combo box with a single item, resource 21, whenever its text is not
        /// null; whatever was selected is cleared with the old items.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sStr = "";
            ComboBox cmb = (ComboBox)sender;
            if (cmb.Text != null)
            {
                cmb.Items.Clear();

                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStr); cmb.Items.Add(sStr);
            }
        }

        /// <summary>
        /// Runs once the control loads and must run after the constructor: it relies on grdTagli,
        /// prev and the main form's settings being in place, and it sets the load flag only at the
        /// end.
        /// </summary>
        private void Editor_Load(object sender, EventArgs e)
        {
            AG_bEditorLoad = false;
            if (BeamMainForm1 != null)
                Funzioni.frmMain1 = BeamMainForm1;

            string s = "";
            // The grid and all three group panels share the main form's message-bar font.
            grdTagli.Font = BeamMainForm1.AG_fontBarraMessaggi;
            gpDimensioni.Font = BeamMainForm1.AG_fontBarraMessaggi;
            gpVarie.Font = BeamMainForm1.AG_fontBarraMessaggi;
            gpRifili.Font = BeamMainForm1.AG_fontBarraMessaggi;

            grdTagli.Rows.Clear();
            // The grid is sized to fit its row headers plus columns 0 to 2 and 5 pixels of margin,
            // and the preview fills the rest of the width. Example: headers 40 and columns 100, 80
            // and 60 give a width of 285, so in a 1000-wide editor the preview starts at 285 and
            // is 715 wide.
            grdTagli.Width = grdTagli.RowHeadersWidth + grdTagli.Columns[0].Width + grdTagli.Columns[1].Width + grdTagli.Columns[2].Width + 5;
            // Gives the preview a reference back to this editor before its frame is set up below.
            prev._edt = this;
            prev.Left = grdTagli.Width;
            prev.Width = this.Width - prev.Left;
            //metti le intestazioni delle colonne anche in inglese
            if (BeamMainForm1 != null)
            {
                Funzioni.RisorsaStringa(6, BeamMainForm1.AG_sLingua, out s); gpDimensioni.Text = s;
                Funzioni.RisorsaStringa(3, BeamMainForm1.AG_sLingua, out s); lblLarg.Text = s;
                Funzioni.RisorsaStringa(4, BeamMainForm1.AG_sLingua, out s); lblLung.Text = s;
                Funzioni.RisorsaStringa(5, BeamMainForm1.AG_sLingua, out s); lblSpes.Text = s;

                Funzioni.RisorsaStringa(7, BeamMainForm1.AG_sLingua, out s); gpVarie.Text = s;
                Funzioni.RisorsaStringa(8, BeamMainForm1.AG_sLingua, out s); lblNumPann.Text = s;
                Funzioni.RisorsaStringa(9, BeamMainForm1.AG_sLingua, out s); lblVelTaglio.Text = s;
                Funzioni.RisorsaStringa(266, BeamMainForm1.AG_sLingua, out s); chkInvCarico.Text = s;
                Funzioni.RisorsaStringa(268, BeamMainForm1.AG_sLingua, out s); chkSovrapEscl.Text = s;
                Funzioni.RisorsaStringa(273, BeamMainForm1.AG_sLingua, out s); chkRifiloCoda.Text = s;

                Funzioni.RisorsaStringa(10, BeamMainForm1.AG_sLingua, out s); gpRifili.Text = s;
                Funzioni.RisorsaStringa(11, BeamMainForm1.AG_sLingua, out s); lblRifiloPretaglio.Text = s;
                Funzioni.RisorsaStringa(12, BeamMainForm1.AG_sLingua, out s); lblRifiloLong.Text = s;
                Funzioni.RisorsaStringa(13, BeamMainForm1.AG_sLingua, out s); lblRifiloTrasversale.Text = s;
                Funzioni.RisorsaStringa(14, BeamMainForm1.AG_sLingua, out s); lblRifiloZeta.Text = s;

                // Headers of grid columns 0 to 5 come from resources 15 to 20, in order.
                Funzioni.RisorsaStringa(15, BeamMainForm1.AG_sLingua, out s); grdTagli.Columns[0].HeaderText = s;
                Funzioni.RisorsaStringa(16, BeamMainForm1.AG_sLingua, out s); grdTagli.Columns[1].HeaderText = s;
                Funzioni.RisorsaStringa(17, BeamMainForm1.AG_sLingua, out s); grdTagli.Columns[2].HeaderText = s;
                Funzioni.RisorsaStringa(18, BeamMainForm1.AG_sLingua, out s); grdTagli.Columns[3].HeaderText = s;
                Funzioni.RisorsaStringa(19, BeamMainForm1.AG_sLingua, out s); grdTagli.Columns[4].HeaderText = s;
                Funzioni.RisorsaStringa(20, BeamMainForm1.AG_sLingua, out s); grdTagli.Columns[5].HeaderText = s;

                txtLarg.Text = BeamMainForm1.AG_sLarghezzaPannello;
                txtLung.Text = BeamMainForm1.AG_sLunghezzaPannello;
                txtSpes.Text = BeamMainForm1.AG_sSpessorePannello;
                // In repeat-cut mode "2" the maximum panel sizes replace the width and length just
                // set; thickness is kept.
                if (BeamMainForm1.AG_sTagliRipetuti == "2")
                {
                    txtLarg.Text = BeamMainForm1.AG_sLarghezzaMaxPannello;
                    txtLung.Text = BeamMainForm1.AG_sLunghezzaMaxPannello;
                }

                // Only "0" and "1" are recognized here; any other value leaves the checkbox in its
                // designer state.
                if (BeamMainForm1.AG_sInvCarico == "0")
                    chkInvCarico.Checked = false;
                else if (BeamMainForm1.AG_sInvCarico == "1")
                    chkInvCarico.Checked = true;

                if (BeamMainForm1.AG_sSovrapEscl == "0")
                    chkSovrapEscl.Checked = false;
                else if (BeamMainForm1.AG_sSovrapEscl == "1")
                    chkSovrapEscl.Checked = true;

                if (BeamMainForm1.AG_sRifiloCoda == "0")
                {
                    AG_sRifiloCodaInit = "0";
                    chkRifiloCoda.Checked = false;
                }
                else if (BeamMainForm1.AG_sRifiloCoda == "1")
                {
                    AG_sRifiloCodaInit = "1";
                    chkRifiloCoda.Checked = true;
                }

                txtNumPann.Text = BeamMainForm1.AG_sNumPann;
                txtVelTaglio.Text = BeamMainForm1.AG_sVelTaglio;
                txtRifiloPretaglio.Text = BeamMainForm1.AG_sRifiloPretaglio;
                txtRifiloLong.Text = BeamMainForm1.AG_sRifiloLongitudinale;
                txtRifiloTrasversale.Text = BeamMainForm1.AG_sRifiloTrasversale;
                txtRifiloZeta.Text = BeamMainForm1.AG_sRifiloZeta;
                // Everything below is taken from the text boxes after they are filled, so the Prec
                // fields match exactly what the user first sees.
                AG_sRipetizioniPann = "1";
                AG_sLargPrec = txtLarg.Text;
                AG_sLungPrec = txtLung.Text;
                AG_sSpesPrec = txtSpes.Text;
                AG_sNumPannPrec = txtNumPann.Text;
                AG_sVelTaglioPrec = txtVelTaglio.Text;
                AG_sRifiloPretaglioPrec = txtRifiloPretaglio.Text;
                AG_sRifiloLongPrec = txtRifiloLong.Text;
                AG_sRifiloTrasversalePrec = txtRifiloTrasversale.Text;
                AG_sRifiloZetaPrec = txtRifiloZeta.Text;
            }
            // Parsed again from the boxes, so the repeat-cut max sizes are used when they replaced
            // the normal ones. Any box that does not parse counts as 0.0.
            double dLarg = 0.0;
            double dLung = 0.0;
            double dSpess = 0.0;
            if (double.TryParse(txtLarg.Text, out dLarg))
                dLarg = Convert.ToDouble(txtLarg.Text);
            if (double.TryParse(txtLung.Text, out dLung))
                dLung = Convert.ToDouble(txtLung.Text);
            if (double.TryParse(txtSpes.Text, out dSpess))
                dSpess = Convert.ToDouble(txtSpes.Text);

            // The preview is configured only when both width and length are positive; otherwise it
            // keeps its earlier trim and frame settings.
            if ((BeamMainForm1 != null) && (dLarg > 0.0) && (dLung > 0.0))
            {
                bool pinzeLungPres = false;
                // Same rule as in the grid editor: a panel narrower than the minimum clamp
                // distance needs clamps.
                if (dLarg < Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    pinzeLungPres = true;

                bool pinzePres = false;
                // This reads btnTagli before the repeat-cut block below may uncheck it, so the
                // frame set here reflects the button's earlier state.
                if ((BeamMainForm1.btnTagli.Checked == false) || (pinzeLungPres == true))
                    pinzePres = true;

                // Trims, blade thickness and groove and window settings go straight from the main
                // form's strings to the preview, before the frame dimensions are set.
                prev.SetRifiliLama(BeamMainForm1.AG_sRifiloPretaglio, BeamMainForm1.AG_sRifiloLongitudinale, BeamMainForm1.AG_sRifiloTrasversale,
                                   BeamMainForm1.AG_sRifiloZeta, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf,
                                   BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);

                prev.SetFrameDimensions(dLarg, dLung, dSpess, pinzePres, BeamMainForm1.pinze);
            }

            mx = new System.Collections.Generic.List<MxRecord>();

            // Works out to the top of the dimensions panel minus 10, so the grid ends just above
            // it. Example: editor height 600 with the panel at 450 gives 600 - 150 - 10 = 440.
            grdTagli.Height = this.Height - (this.Height - gpDimensioni.Top) - 10;
            // btnSimul5 stays off after every load; nothing in this method turns it back on.
            BeamMainForm1.btnSimul5.Enabled = false;
            AG_sInvCaricoInit = BeamMainForm1.AG_sInvCarico;
            AG_sSovrapEsclInit = BeamMainForm1.AG_sSovrapEscl;
            AG_sRifiloCodaInit = BeamMainForm1.AG_sRifiloCoda;

            // Without a laser the semi-automatic button is turned off; with one, its state is left
            // unchanged.
            if (BeamMainForm1.AG_sPresenzaLaser == "0")
            {
                BeamMainForm1.btnSemiAut.Enabled = false;
            }

            // Repeat-cut mode 2 with a laser locks the file and piece-table buttons, unchecks
            // btnTagli, turns off btnLaser, and deletes any TpaCutsAutom.xml already in the report
            // folder. It also forces tail trimming on and stops editing of the panel width and
            // length, which now hold the maximum sizes.
            if ((BeamMainForm1.AG_sTagliRipetuti == "2") && (BeamMainForm1.AG_sPresenzaLaser == "1"))
            {
                BeamMainForm1.btnOpen.Enabled = false;
                BeamMainForm1.btnSave.Enabled = false;
                BeamMainForm1.btnSaveAs.Enabled = false;
                BeamMainForm1.btnTabPezzi.Enabled = false;

                BeamMainForm1.btnTagli.Checked = false;
                BeamMainForm1.btnLaser.Enabled = false;

                string sPath = RalneVo.ClassLibraries.TpaIni.GetDirReport();
                // Adds a path separator to the report folder before the file name is appended.
                Funzioni.AggiungeSep(ref sPath);
                if (System.IO.File.Exists(sPath + "TpaCutsAutom.xml"))
                    System.IO.File.Delete(sPath + "TpaCutsAutom.xml");

                AG_sRifiloCodaInit = "1";
                chkRifiloCoda.Checked = true;

                lblLarg.Enabled = false;
                lblLung.Enabled = false;
                txtLarg.Enabled = false;
                txtLung.Enabled = false;
            }

            // The load-direction checkbox can be edited only in repeat-cut mode "0"; in every
            // other mode it shows the loaded value but is read-only.
            if ((BeamMainForm1.AG_sTagliRipetuti == "0"))
                chkInvCarico.Enabled = true;
            else
                chkInvCarico.Enabled = false;

            // The stand-up build hides the option checkboxes and the pre-cut and Z trim fields,
            // and locks the panel count. The longitudinal trim label and box then move into the
            // pre-cut field's spot so no gap is left.
            if (Program.AG_bBeamBoardStandUp)
            {
                chkInvCarico.Visible = false;
                chkSovrapEscl.Visible = false;
                chkRifiloCoda.Visible = false;

                lblNumPann.Enabled = false;
                txtNumPann.Enabled = false;

                lblRifiloPretaglio.Visible = false;
                txtRifiloPretaglio.Visible = false;
                lblRifiloZeta.Visible = false;
                txtRifiloZeta.Visible = false;

                lblRifiloLong.Location = lblRifiloPretaglio.Location;
                txtRifiloLong.Location = txtRifiloPretaglio.Location;

                // These radio buttons belong to the main form, so loading this editor hides them
                // on the main window too.
                BeamMainForm1.rbLaser.Visible = false;
                BeamMainForm1.rbTagliRip.Visible = false;
            }

            // The flag goes up before the resize handler is called, and the handler is called
            // directly with null sender and args, so it must not read either one.
            AG_bEditorLoad = true;
            Editor_Resize(null, null);
        }
    }
}
