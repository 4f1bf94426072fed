/*
 * Lets the user edit a list of label entries, each a code, an Id and a quantity, in a three-column
 * grid, and rebuilds that list when the dialog is accepted. The caller sets BeamMainForm1 and
 * AG_aEtichette before showing the form. The load handler then localizes the captions and writes
 * one grid row per entry. Double-clicking a code cell picks a piece code from frmListaPezzi, and
 * the reset button blanks every code. On OK, rows with a code become new entries and their sizes
 * are checked against the main form's piece list, which may be updated; blank rows can then be
 * filled with the single code in use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RalneVo.CadLibrary.v2;

namespace BeamBoard
{
    public partial class frmInsEtichette : Form
    {
        /// <summary>
        /// Must be set before the form loads: every handler reads the language from it, and OK
        /// reads and writes _edt.AG_aPezzi through it.
        /// </summary>
        public BeamMainForm BeamMainForm1;
        public byte AG_bOrient;
        public double AG_dQIn;
        public double AG_dQFin;
        public double AG_dQBaseT;
        public double AG_dProf;
        public double AG_dLarg;
        public bool AG_bInterr;
        public double AG_dCorrez;

        /// <summary>
        /// Both this field and the next are only filled by the two-argument constructor.
        /// </summary>
        public string AG_sQuota;
        public string AG_sRipetizioni;

        public double AG_dLimite;
        public bool AG_bElimina;

        /// <summary>
        /// Holds Editor.stEtichetta values. It is the input shown by the load handler and is
        /// replaced by the list btnOk_Click rebuilds, or set to null when that rebuild fails.
        /// </summary>
        public System.Collections.ArrayList AG_aEtichette;

        public FunzioniGlobali Funzioni;

        /// <summary>
        /// Starts with an empty list, so the grid shows no rows unless the caller assigns
        /// AG_aEtichette before the form loads.
        /// </summary>
        public frmInsEtichette()
        {
            this.InitializeComponent();
            Funzioni = new FunzioniGlobali();
            AG_aEtichette = new System.Collections.ArrayList();
            AG_bElimina = false;
        }

        /// <summary>
        /// Does not create AG_aEtichette, so the caller has to assign it before the form loads.
        /// </summary>
        public frmInsEtichette(string sQuota, string sRipetizioni)
        {
            this.InitializeComponent();
            Funzioni = new FunzioniGlobali();
            AG_sQuota = sQuota;
            AG_sRipetizioni = sRipetizioni;

        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes after this handler whether the
        /// rebuild succeeded or the catch left the list null.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Keeps the previous entries so each grid row can find its earlier entry by Id,
                // together with the stored AG_dDimX and AG_dDimY that the grid does not show.
                System.Collections.ArrayList aTemp = null;

                if (AG_aEtichette != null)
                {
                    aTemp = new System.Collections.ArrayList();
                    for (int i = 0; i < AG_aEtichette.Count; i++)
                    {
                        Editor.stEtichetta stE = (Editor.stEtichetta)AG_aEtichette[i];
                        aTemp.Add(stE);
                    }
                    AG_aEtichette = null;
                }

                AG_aEtichette = new System.Collections.ArrayList();

                // Codes already handled by the size check, so the resize prompt appears at most
                // once per code even when several rows share it.
                System.Collections.ArrayList aCodici = new System.Collections.ArrayList();

                for (int i = 0; i < grdEtichette.Rows.Count; i++)
                {
                    Editor.stEtichetta stNew = new Editor.stEtichetta();
                    // Rows whose code cell is null or empty produce no entry here; they are only
                    // used by the fill step further down.
                    if (grdEtichette.Rows[i].Cells[0].Value != null)
                    {
                        if (grdEtichette.Rows[i].Cells[0].Value.ToString() != "")
                        {
                            stNew.AG_sCodice = grdEtichette.Rows[i].Cells[0].Value.ToString();
                            stNew.AG_sId = grdEtichette.Rows[i].Cells[1].Value.ToString();
                            // A quantity that is not an integer string makes Convert.ToInt32
                            // throw, and the catch then discards the whole list.
                            stNew.AG_nRip = System.Convert.ToInt32(grdEtichette.Rows[i].Cells[2].Value.ToString());

                            // Stays true unless a piece with this code exists whose size differs
                            // from the stored label size. It only decides whether the prompt is
                            // shown: stNew is added at the end either way.
                            bool bAdd = true;

                            Editor.stEtichetta stEd = new Editor.stEtichetta();
                            stEd.Resetta();
                            if (aTemp != null)
                            {
                                for (int j = 0; j < aTemp.Count; j++)
                                {
                                    Editor.stEtichetta stCand = (Editor.stEtichetta)aTemp[j];
                                    // Matching is by Id, not by row position. The earlier entry
                                    // supplies the dimensions, and the code comes from the grid,
                                    // so a newly picked code is checked against the old size.
                                    if (stCand.AG_sId == stNew.AG_sId)
                                    {
                                        stEd = stCand;
                                        stEd.AG_sCodice = stNew.AG_sCodice;
                                        break;
                                    }
                                }
                                if (stEd.AG_sCodice != "")
                                {
                                    // Every piece with this code is scanned. If a stored dimension
                                    // is zero, as Funzioni.Uguale judges it, the check stops with
                                    // no mismatch. A piece whose Lunghezza or Altezza is empty
                                    // counts as a mismatch.
                                    for (int j = 0; j < BeamMainForm1._edt.AG_aPezzi.Count; j++)
                                    {
                                        Editor.stPezzo stPzDim = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[j];
                                        if (stPzDim.AG_sCodice == stEd.AG_sCodice)
                                        {
                                            if (Funzioni.Uguale(stEd.AG_dDimX, 0, 0.001) || Funzioni.Uguale(stEd.AG_dDimY, 0, 0.001))
                                                break;
                                            bAdd = false;
                                            // Sizes match in either orientation. For example, a
                                            // label of 300 by 200 matches a piece with Lunghezza
                                            // "200" and Altezza "300", while a piece of 250 by 300
                                            // sets bAdd false.
                                            if (stPzDim.AG_sLunghezza != "" && stPzDim.AG_sAltezza != "" && (
                                               (Funzioni.Uguale(stEd.AG_dDimX, System.Convert.ToDouble(stPzDim.AG_sLunghezza), 0.001) &&
                                                Funzioni.Uguale(stEd.AG_dDimY, System.Convert.ToDouble(stPzDim.AG_sAltezza), 0.001))
                                                ||
                                               (Funzioni.Uguale(stEd.AG_dDimX, System.Convert.ToDouble(stPzDim.AG_sAltezza), 0.001) &&
                                                Funzioni.Uguale(stEd.AG_dDimY, System.Convert.ToDouble(stPzDim.AG_sLunghezza), 0.001))
                                                ))
                                            {
                                                bAdd = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // The prompt needs the main form's AG_bAbilitaDimLabel switch as well
                            // as a mismatch.
                            if (bAdd == false && BeamMainForm1.AG_bAbilitaDimLabel)
                            {
                                bool bTrovato = false;
                                for (int j = 0; j < aCodici.Count; j++)
                                {
                                    if ((string)aCodici[j] == stEd.AG_sCodice)
                                        bTrovato = true;
                                }
                                if (!bTrovato)
                                {
                                    string sTitolo = "";
                                    string sMessaggio = "";
                                    Funzioni.RisorsaStringa(304, BeamMainForm1.AG_sLingua, out sTitolo);
                                    Funzioni.RisorsaStringa(305, BeamMainForm1.AG_sLingua, out sMessaggio);
                                    // The prompt joins text 304, the code, a line break and text
                                    // 305. Yes copies the label size onto the piece.
                                    if (MessageBox.Show(this, sTitolo + stEd.AG_sCodice + "\r\n" +
                                                        sMessaggio, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                    {
                                        if (stEd.AG_sCodice != "")
                                        {
                                            // Only the first piece with this code is updated,
                                            // because of the break after the write-back.
                                            for (int j = 0; j < BeamMainForm1._edt.AG_aPezzi.Count; j++)
                                            {
                                                Editor.stPezzo stPz = (Editor.stPezzo)BeamMainForm1._edt.AG_aPezzi[j];
                                                if (stPz.AG_sCodice == stEd.AG_sCodice)
                                                {
                                                    // Empty size strings count as 0 here, so a piece
                                                    // with no size has neither orientation and takes X
                                                    // as Lunghezza and Y as Altezza unchanged.
                                                    double dLungO = stPz.AG_sLunghezza == "" ? 0 : System.Convert.ToDouble(stPz.AG_sLunghezza);
                                                    double dAltO = stPz.AG_sAltezza == "" ? 0 : System.Convert.ToDouble(stPz.AG_sAltezza);
                                                    stPz.AG_sLunghezza = stEd.AG_dDimX.ToString();
                                                    stPz.AG_sAltezza = stEd.AG_dDimY.ToString();
                                                    // Keeps the piece's old orientation. For example, an
                                                    // old piece of 500 by 200 given a label with X=150
                                                    // and Y=400 ends with Lunghezza "400" and Altezza
                                                    // "150".
                                                    if (dLungO > dAltO)
                                                    {
                                                        if (stEd.AG_dDimX < stEd.AG_dDimY)
                                                        {
                                                            stPz.AG_sLunghezza = stEd.AG_dDimY.ToString();
                                                            stPz.AG_sAltezza = stEd.AG_dDimX.ToString();
                                                        }
                                                    }
                                                    else if (dLungO < dAltO)
                                                    {
                                                        
                                                        if (stEd.AG_dDimX > stEd.AG_dDimY)
                                                        {
                                                            stPz.AG_sLunghezza = stEd.AG_dDimY.ToString();
                                                            stPz.AG_sAltezza = stEd.AG_dDimX.ToString();
                                                        }
                                                    }

                                                    // The modified copy is stored back at index j so the
                                                    // main form's piece list holds the new size strings.
                                                    BeamMainForm1._edt.AG_aPezzi[j] = stPz;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Recorded whether the user answered Yes or No, so the same code
                                // is not asked about again for a later row.
                                aCodici.Add(stEd.AG_sCodice);
                            }
                            AG_aEtichette.Add(stNew);
                        }
                    }
                }

                // Compares each entry with the one before it. Only entries with a code are in the
                // list, so bAllO stays true exactly when all of them share one code: codes A, A, B
                // give false.
                bool bAllO = true;
                Editor.stEtichetta stTemp = new Editor.stEtichetta();
                stTemp.Resetta();
                for (int i = 0; i < AG_aEtichette.Count; i++)
                {
                    Editor.stEtichetta stEtOk = (Editor.stEtichetta)AG_aEtichette[i];
                    if (stEtOk.AG_sCodice != "" &&
                        stTemp.AG_sCodice != "" &&
                        stEtOk.AG_sCodice != stTemp.AG_sCodice)
                        bAllO = false;
                    stTemp = stEtOk;
                }

                // True when at least one grid row has a null or empty code.
                bool bPezzoVuoto = false;
                for (int n = 0; n < grdEtichette.Rows.Count; n++)
                {
                    if (grdEtichette.Rows[n].Cells[0].Value != null)
                    {
                        if (grdEtichette.Rows[n].Cells[0].Value.ToString() == "")
                        {
                            bPezzoVuoto = true;
                            break;
                        }
                    }
                    else
                    {
                        bPezzoVuoto = true;
                        break;
                    }
                }

                // Offers to give the blank rows the same code only when a single code is in use,
                // at least one row is blank, the grid has more than one row and at least one entry
                // exists. Text 318 is also the copy-to-all question of the double-click handler.
                if (bAllO == true && bPezzoVuoto == true && grdEtichette.Rows.Count > 1 && AG_aEtichette.Count > 0)
                {
                    Editor.stEtichetta stSingola = (Editor.stEtichetta)AG_aEtichette[0];
                    if (stSingola.AG_sCodice != "" && stSingola.AG_sId != "")
                    {
                        string sTitolo = "";
                        Funzioni.RisorsaStringa(318, BeamMainForm1.AG_sLingua, out sTitolo);
                        if (MessageBox.Show(this, sTitolo, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // Each blank row adds a copy of the first entry carrying that row's
                            // Id. Copies are appended after the rebuilt entries, so rows A/1,
                            // blank/2, A/3 give the order A/1, A/3, A/2.
                            for (int n = 0; n < grdEtichette.Rows.Count; n++)
                            {
                                if (grdEtichette.Rows[n].Cells[0].Value != null)
                                {
                                    if (grdEtichette.Rows[n].Cells[0].Value.ToString() == "")
                                    {
                                        stSingola.AG_sId = grdEtichette.Rows[n].Cells[1].Value.ToString();
                                        AG_aEtichette.Add(stSingola);
                                    }
                                }
                                else
                                {
                                    stSingola.AG_sId = grdEtichette.Rows[n].Cells[1].Value.ToString();
                                    AG_aEtichette.Add(stSingola);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // no list: the caller keeps the cut's labels as they were instead of a list cut short at the failing row
                AG_aEtichette = null;
                Funzioni.ScriveDebug("btnOk_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Precondition: BeamMainForm1 is set, since the language is read from it before any check.
        /// Captions come from Funzioni.RisorsaStringa by number; the OK button keeps its designer
        /// text.
        /// </summary>
        private void frmInsLavorazione_Load(object sender, EventArgs e)
        {
            try
            {
                if (BeamMainForm1 != null)
                {
                    Funzioni.frmMain1 = BeamMainForm1;
                }
                string sTitolo = "";
                Funzioni.RisorsaStringa(133, BeamMainForm1.AG_sLingua, out sTitolo);
                this.Text = sTitolo;
                Funzioni.RisorsaStringa(105, BeamMainForm1.AG_sLingua, out sTitolo);
                gpTagli.Text = sTitolo;
                Funzioni.RisorsaStringa(240, BeamMainForm1.AG_sLingua, out sTitolo);
                btnAnnulla.Text = sTitolo;
                Funzioni.RisorsaStringa(314, BeamMainForm1.AG_sLingua, out sTitolo);
                btnResetta.Text = sTitolo;
                Funzioni.RisorsaStringa(142, BeamMainForm1.AG_sLingua, out sTitolo);
                grdEtichette.Columns[0].HeaderText = sTitolo;
                Funzioni.RisorsaStringa(146, BeamMainForm1.AG_sLingua, out sTitolo);
                grdEtichette.Columns[2].HeaderText = sTitolo;

                // The Id column is only hidden; its values are still filled and read back on OK.
                if (BeamMainForm1.AG_bVisualizzaIdPezzo == false)
                    grdEtichette.Columns[1].Visible = false;

                for (int i = 0; i < AG_aEtichette.Count; i++)
                {
                    Editor.stEtichetta stET = (Editor.stEtichetta)AG_aEtichette[i];
                    // The designer disables user-added rows, so the grid starts empty and the row
                    // just added has index i.
                    grdEtichette.Rows.Add();
                    grdEtichette.Rows[i].Cells[0].Value = stET.AG_sCodice;
                    grdEtichette.Rows[i].Cells[1].Value = stET.AG_sId;
                    grdEtichette.Rows[i].Cells[2].Value = stET.AG_nRip.ToString();
                    // Entries without a code show a quantity of 1 whatever count they carry.
                    if (stET.AG_sCodice.Trim() == "")
                        grdEtichette.Rows[i].Cells[2].Value = "1";
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("btnOk_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        private void superTabControlPanel1_Click(object sender, EventArgs e)
    	{

    	}


    	private void btnFontFamigliaAlt_Click(object sender, EventArgs e)
    	{

    	}


    	private void lblRipetizioni_Click(object sender, EventArgs e)
    	{

    	}

    	/// <summary>
    	/// The button's DialogResult.Cancel and the form's CancelButton close the dialog, and
    	/// AG_aEtichette stays as the caller gave it.
    	/// </summary>
    	private void btnAnnulla_Click(object sender, EventArgs e)
    	{

    	}

    	private void txtQuota_TextChanged(object sender, EventArgs e)
    	{

    	}

        /// <summary>
        /// Only double-clicks on the code column react; a RowIndex below zero means the column
        /// header.
        /// </summary>
        private void grdEtichette_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int nR = e.RowIndex;
                if (e.ColumnIndex != 0 || nR < 0)
                    return;
                int nConta = 0;
                for (int i = 0; i < grdEtichette.Rows.Count; i++)
                {
                    if (grdEtichette.Rows[i].Cells[0].Value != null && grdEtichette.Rows[i].Cells[0].Value.ToString() != "")
                        nConta++;
                }

                frmListaPezzi f = new frmListaPezzi();
                f.BeamMainForm1 = this.BeamMainForm1;
                f.Font = BeamMainForm1.AG_fontBarraMessaggi;
                // Single selection, so SelectedRows[0] below is the one chosen piece.
                f.grdPezzi.MultiSelect = false;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (f.grdPezzi.SelectedRows.Count > 0)       
                    {
                        if (f.grdPezzi.Rows[f.grdPezzi.SelectedRows[0].Index].Cells[0].Value != null)
                        {
                            // With more than one row, Yes to text 318 writes the chosen code into
                            // every row and No writes it only into the clicked row. A single row
                            // is set directly.
                            if (grdEtichette.Rows.Count > 1)
                            {
                                string sMess = "";
                                Funzioni.RisorsaStringa(318, BeamMainForm1.AG_sLingua, out sMess);
                                if (MessageBox.Show(this, sMess, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    for (int i = 0; i < grdEtichette.Rows.Count; i++)
                                    {
                                        grdEtichette.Rows[i].Cells[0].Value = f.grdPezzi.Rows[f.grdPezzi.SelectedRows[0].Index].Cells[0].Value;
                                    }
                                }
                                else
                                {
                                    grdEtichette.Rows[nR].Cells[0].Value = f.grdPezzi.Rows[f.grdPezzi.SelectedRows[0].Index].Cells[0].Value;
                                }
                            }
                            else
                            {
                                grdEtichette.Rows[nR].Cells[0].Value = f.grdPezzi.Rows[f.grdPezzi.SelectedRows[0].Index].Cells[0].Value;
                            }
                        }
                        // Commits the grid's current edit; this runs even when the chosen row's
                        // code cell was null and nothing was written.
                        grdEtichette.EndEdit();
                    }
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("grdEtichette_CellDoubleClick", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// After confirmation through text 315, blanks the code of every row that has one and
        /// leaves Id and quantity unchanged. On OK such rows give no entry unless the fill step
        /// gives them one.
        /// </summary>
        private void btnResetta_Click(object sender, EventArgs e)
        {
            try
            {
                string sMessaggio = "";
                Funzioni.RisorsaStringa(315, BeamMainForm1.AG_sLingua, out sMessaggio);

                if (MessageBox.Show(null, sMessaggio, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    for (int i = 0; i < grdEtichette.Rows.Count; i++)
                    {
                        if (grdEtichette.Rows[i].Cells[0].Value != null && grdEtichette.Rows[i].Cells[0].Value.ToString() != "")
                        {
                            grdEtichette.Rows[i].Cells[0].Value = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("btnResetta_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
    }
}
