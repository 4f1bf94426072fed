/*
 * Edits the grdTagli cut grid and reads a semicolon-separated program file. The key handler
 * refreshes the grid on F5, inserts a blank row on Insert, and deletes a row on Delete unless the
 * row below has a label the code treats as tied to it. After each change it sets
 * AG_bModificaEditor, disables btnLaser and refreshes row numbering through ShowIDPezzi.
 * AggiornaTrasversali rewrites blocks of rows by their localized label in the first cell, and is
 * run before the F5 refresh. The remaining methods find a 1-based line number in the file by its
 * record code in the first field, or answer a yes/no question about the records after a given
 * line.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;

namespace BeamBoard
{
    public partial class Editor : UserControl
    {

        #region CONDIZIONI

        /// <summary>
        /// Runs only for Delete, Insert and F5; any other key just loads the labels and returns.
        /// Every exception is caught and written to the debug log, so a failing grid operation
        /// never reaches the caller.
        /// </summary>
        private void grdTagli_KeyUp(object sender, KeyEventArgs e)
        {
            #region TRY
            try
            {
                // Loads the localized labels that identify row kinds in cell 0 of the grid;
                // comparisons below are plain string equality against these, so they follow the
                // active language AG_sLingua.
                string sXL = "";
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sXL);
                string sLungDefault = sXL;
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sXL);
                string sAltezzaDefault = sXL;
                Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sXL);
                string sDestraDefault = sXL;
                Funzioni.RisorsaStringa(29, BeamMainForm1.AG_sLingua, out sXL);
                string sSinistraDefault = sXL;
                Funzioni.RisorsaStringa(30, BeamMainForm1.AG_sLingua, out sXL);
                string sParallDefault = sXL;
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDefault = sXL;
                Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDebordoOpposto = sXL;
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvEsasingle = sXL;
                Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDebordoOppEsaSing = sXL;
                Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDenti = sXL;
                Funzioni.RisorsaStringa(31, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDentiopposti = sXL;
                Funzioni.RisorsaStringa(32, BeamMainForm1.AG_sLingua, out sXL);
                string sMsg1 = sXL;

                #region TABELLA

                if (e.KeyCode == Keys.Delete ||
                    e.KeyCode == Keys.Insert ||
                    e.KeyCode == Keys.F5)
                {

                    if (e.KeyCode == Keys.F5)
                    {
                        // The rows are rewritten first, so Show and ShowIDPezzi redraw and
                        // renumber the already updated grid.
                        AggiornaTrasversali();
                        Show(-1, false);
                        // AG_bRicorsivo is raised only around ShowIDPezzi and lowered straight
                        // after, so ShowIDPezzi always runs with it set and other code sees it
                        // cleared again.
                        BeamMainForm1.AG_bRicorsivo = true;
                        ShowIDPezzi();
                        BeamMainForm1.AG_bRicorsivo = false;
                    }
                    else
                    {

                        // Delete and Insert both act on the first selected row; with no selection
                        // nothing changes.
                        if (grdTagli.SelectedRows.Count < 1)
                        {
                            return;
                        }

                        bool bOK = true;

                        // Only the first selected row is used, even when several rows are
                        // selected.
                        int nRigaCorrente = grdTagli.SelectedRows[0].Index;

                        //canc
                        if (e.KeyCode == Keys.Delete)
                        {

                            //utilizzo delle righe dell`ultimo foglio, non fare controlli su trasversali
                            if (nRigaCorrente >= grdTagli.Rows.Count - 2)
                            {

                                // A row in the last two positions of the grid is removed without
                                // the label check below; that check reads the next row, which
                                // these positions may not have.
                                grdTagli.Rows.RemoveAt(nRigaCorrente);

                                // Renumbers the remaining rows and marks the editor as changed,
                                // the same steps the checked delete takes.
                                BeamMainForm1.AG_bRicorsivo = true;
                                ShowIDPezzi();
                                BeamMainForm1.AG_bRicorsivo = false;

                                //primo editor
                                //lista1
                                //attiva pagina 2						
                                AG_bModificaEditor = true;
                                //inizio calcoli
                                BeamMainForm1.btnLaser.Enabled = false;

                                bool bListInStart = false;
                                // Each link of the chain is tested for null before ListInStart is
                                // read; when list 0 is in start, btnSimul5 keeps whatever state it
                                // had.
                                if (BeamMainForm1._listsManager != null &&
                                    BeamMainForm1._listsManager.GetListByIndex(0) != null &&
                                    BeamMainForm1._listsManager.GetListByIndex(0).programList != null &&
                                    BeamMainForm1._listsManager.GetListByIndex(0).programList.ListInStart == true)
                                {
                                    bListInStart = true;
                                }
                                if (!bListInStart)
                                {
                                    //vedo se la lista è da fare
                                    bool bListaDaFare = false;

                                    // The list counts as having work when more than one row is
                                    // left, or when the single row 0 has a non-empty Tag in cell 4
                                    // or cell 5. With zero rows left, reading Rows[0] throws and
                                    // the handler ends in the catch block.
                                    if (grdTagli.Rows.Count > 1)
                                    {
                                        bListaDaFare = true;
                                    }
                                    else if ((grdTagli.Rows[0].Cells[4].Tag != null && grdTagli.Rows[0].Cells[4].Tag.ToString() != "") ||
                                       (grdTagli.Rows[0].Cells[5].Tag != null && grdTagli.Rows[0].Cells[5].Tag.ToString() != ""))
                                    {
                                        bListaDaFare = true;
                                    }

                                    if (bListaDaFare)
                                    {
                                        BeamMainForm1.btnSimul5.Enabled = true;
                                    }
                                    else
                                    {
                                        BeamMainForm1.btnSimul5.Enabled = false;
                                    }
                                }
                            }
                            else //canc
                            {

                                // Checked delete: the row may not be removed when the label of the
                                // row below is the one the chain below pairs with the current
                                // label. For example, a row labelled sLungDefault followed by a
                                // row labelled sAltezzaDefault shows sMsg1 and is kept.
                                string sCampo = "";
                                string sCampoSuccessivo = "";

                                if (grdTagli.Rows[nRigaCorrente].Cells[0].Value != null)
                                {
                                    sCampo = grdTagli.Rows[nRigaCorrente].Cells[0].Value.ToString();
                                }

                                if (grdTagli.Rows[nRigaCorrente].Cells[1].Value != null)
                                {
                                    string sLungCorrente = grdTagli.Rows[nRigaCorrente].Cells[1].Value.ToString();
                                }

                                if (grdTagli.Rows[nRigaCorrente].Cells[2].Value != null)
                                {
                                    string sAltCorrente = grdTagli.Rows[nRigaCorrente].Cells[2].Value.ToString();
                                }

                                // Rows[nRigaCorrente + 1] always exists here, because this branch
                                // runs only when nRigaCorrente is below Rows.Count - 2.
                                if (grdTagli.Rows[nRigaCorrente + 1].Cells[0].Value != null)
                                    sCampoSuccessivo = grdTagli.Rows[nRigaCorrente + 1].Cells[0].Value.ToString();

                                // A row whose label matches none of these cases, or whose next row
                                // has another label, is always deleted.
                                if (sCampo == sLungDefault)
                                {
                                    if (sCampoSuccessivo == sAltezzaDefault)
                                    {
                                        MessageBox.Show(sMsg1, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        bOK = false;
                                    }

                                }
                                else if (sCampo == sAltezzaDefault)
                                {

                                    if (sCampoSuccessivo == sDestraDefault)
                                    {
                                        MessageBox.Show(sMsg1, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        bOK = false;
                                    }

                                }
                                else if (sCampo == sDestraDefault)
                                {
                                    if (sCampoSuccessivo == sSinistraDefault)
                                    {
                                        MessageBox.Show(sMsg1, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        bOK = false;
                                    }
                                }
                                else if (sCampo == sSinistraDefault)
                                {
                                    if (sCampoSuccessivo == sParallDefault)
                                    {
                                        MessageBox.Show(sMsg1, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        bOK = false;
                                    }

                                }
                                else if (sCampo == sTrasvDefault)
                                {
                                    // A row labelled sTrasvDefault is blocked by either of two
                                    // following labels, sTrasvEsasingle or sTrasvDebordoOpposto.
                                    if (sCampoSuccessivo == sTrasvEsasingle)
                                    {
                                        MessageBox.Show(sMsg1, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        bOK = false;
                                    }
                                    else if (sCampoSuccessivo == sTrasvDebordoOpposto)
                                    {
                                        MessageBox.Show(sMsg1, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        bOK = false;
                                    }
                                }
                                else if (sCampo == sTrasvEsasingle ||
                                    sCampo == sTrasvDebordoOpposto)
                                {
                                    // Both sTrasvEsasingle and sTrasvDebordoOpposto rows are
                                    // blocked by a following sTrasvDebordoOppEsaSing row.
                                    if (sCampoSuccessivo == sTrasvDebordoOppEsaSing)
                                    {
                                        MessageBox.Show(sMsg1, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        bOK = false;
                                    }
                                }
                                else if (sCampo == sTrasvDebordoOppEsaSing)
                                {
                                    if (sCampoSuccessivo == sTrasvDenti)
                                    {
                                        MessageBox.Show(sMsg1, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        bOK = false;

                                    }
                                }

                                // Unlike the delete at the end of the grid, this path does not
                                // recompute btnSimul5.
                                if (bOK)
                                {

                                    grdTagli.Rows.RemoveAt(nRigaCorrente);

                                    BeamMainForm1.AG_bRicorsivo = true;
                                    ShowIDPezzi();
                                    BeamMainForm1.AG_bRicorsivo = false;

                                    // primo editor
                                    // lista1
                                    //attiva pagina 2						
                                    AG_bModificaEditor = true;
                                    //inizio calcoli
                                    BeamMainForm1.btnLaser.Enabled = false;
                                }
                            }
                        }
                        else //inserimento
                        {

                            // Inserts an empty row at the selected index, so the new row appears
                            // above the selection and the selected row moves down by one.
                            grdTagli.Rows.Insert(nRigaCorrente, new System.Object[] { });

                            //primo editor
                            //lista1
                            //attiva pagina 2						
                            AG_bModificaEditor = true;
                            //inizio calcoli
                            BeamMainForm1.btnLaser.Enabled = false;


                            bool bListInStart = false;
                            if (BeamMainForm1._listsManager != null &&
                                BeamMainForm1._listsManager.GetListByIndex(0) != null &&
                                BeamMainForm1._listsManager.GetListByIndex(0).programList != null &&
                                BeamMainForm1._listsManager.GetListByIndex(0).programList.ListInStart == true)
                            {
                                bListInStart = true;
                            }
                            if (!bListInStart)
                            {
                                //vedo se la lista è da fare
                                bool bListaDaFare = false;

                                if (grdTagli.Rows.Count > 1)
                                {
                                    bListaDaFare = true;
                                }
                                else if ((grdTagli.Rows[0].Cells[4].Tag != null && grdTagli.Rows[0].Cells[4].Tag.ToString() != "") ||
                                   (grdTagli.Rows[0].Cells[5].Tag != null && grdTagli.Rows[0].Cells[5].Tag.ToString() != ""))
                                {
                                    bListaDaFare = true;
                                }

                                if (bListaDaFare)
                                {
                                    BeamMainForm1.btnSimul5.Enabled = true;
                                }
                                else
                                {
                                    BeamMainForm1.btnSimul5.Enabled = false;
                                }
                            }

                            // When AG_sTagliRipetuti is anything other than "2", the command bound
                            // to btnSimul5Stop is cleared after an insert.
                            if (BeamMainForm1.AG_sTagliRipetuti != "2")
                            {
                                BeamMainForm1.btnSimul5Stop.Command = null;
                            }
                        }
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // The log entry carries the method name plus the exception message and stack
                // trace.
                BeamMainForm1.Funzioni.ScriveDebug
                   ("Editor", 1, 0, "grdTagli_KeyUp-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
            #endregion
        }

        #endregion


        #region FUNZIONI

        /// <summary>
        /// aggiorna i pezzi trasversali 
        /// serve per fixaggio iniziale alla lista1
        /// </summary>
        public void AggiornaTrasversali()
        {
            #region TRY

            // Rewrites each contiguous block of rows labelled sTrasvDebordoOpposto. Every
            // sTrasvDefault row directly above the block, except the lowest one, gets its own copy
            // of the block inserted under it, and the original block is relabelled
            // sTrasvEsasingle. Example: rows D,D,D,O,O (D is sTrasvDefault, O is
            // sTrasvDebordoOpposto) become D,E,E,D,E,E,D,E,E, where E is sTrasvEsasingle.
            try
            {

                // Re-entry guard. A call made while the flag is set returns at once; the flag is
                // cleared both at the normal end and in the catch block, so a failure does not
                // leave it stuck.
                if (AG_bAggiornaTrasversali)
                {
                    return;
                }
                AG_bAggiornaTrasversali = true;

                //ottengo le risorse della lingua
                string sXL = "";
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sXL);
                string sLungDefault = sXL;
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sXL);
                string sAltezzaDefault = sXL;
                Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sXL);
                string sDestraDefault = sXL;
                Funzioni.RisorsaStringa(29, BeamMainForm1.AG_sLingua, out sXL);
                string sSinistraDefault = sXL;
                Funzioni.RisorsaStringa(30, BeamMainForm1.AG_sLingua, out sXL);
                string sParallDefault = sXL;
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDefault = sXL;
                Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDebordoOpposto = sXL;
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvEsasingle = sXL;
                Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDebordoOppEsaSing = sXL;
                Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out sXL);
                string sTrasvDenti = sXL;
                Funzioni.RisorsaStringa(31, BeamMainForm1.AG_sLingua, out sXL);

                //solo di tipo trasversale
                //cicla per cambio programma
                while (true)
                {
                    // Each pass of the outer loop handles one block. The relabelling at the end
                    // takes that block out of the next scan, as long as the sTrasvEsasingle and
                    // sTrasvDebordoOpposto resource strings differ. The loop stops when no block
                    // is left.
                    bool bCambioProgramma = false;

                    int numPezziTrasversali = 0;
                    int numRigaTrasvDefault = 0;

                    //cicla righe tabella
                    for (int i = 0; i < grdTagli.Rows.Count; i++)
                    {
                        // Rows with an empty code, length or height cell are skipped entirely, so
                        // they neither count toward a block nor end one.
                        if (grdTagli.Rows[i].Cells[0].Value != null &&
                            grdTagli.Rows[i].Cells[1].Value != null &&
                            grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            string sTrasv = grdTagli.Rows[i].Cells[0].Value.ToString();

                            // Once a block has started, the first complete row with another label
                            // ends the scan, so only the topmost block is taken in this pass.
                            if (bCambioProgramma && sTrasv != sTrasvDebordoOpposto)
                            {
                                break;
                            }

                            // numRigaTrasvDefault keeps the index of the first row of the block
                            // and numPezziTrasversali its length. Example: O rows at 3 and 4 give
                            // start 3 and length 2.
                            if (sTrasv == sTrasvDebordoOpposto)
                            {
                                numPezziTrasversali++;
                                if (bCambioProgramma == false)
                                {
                                    numRigaTrasvDefault = i;
                                }
                                bCambioProgramma = true;
                            }
                        }
                    }
                    if (bCambioProgramma == false)
                    {
                        break;
                    }

                    // Counts the sTrasvDefault rows directly above the block, walking upward from
                    // the row just before it. Rows at or below the block fail the index test and
                    // are passed over, and the first complete row with another label stops the
                    // count. In the example, rows 2, 1 and 0 give 3.
                    int numPezziDopo = 0;

                    //verso il basso
                    //cicla righe tabella
                    for (int i = grdTagli.Rows.Count - 1; i >= 0; i--)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null &&
                            grdTagli.Rows[i].Cells[1].Value != null &&
                            grdTagli.Rows[i].Cells[2].Value != null && i < numRigaTrasvDefault)
                        {

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sTrasvDefault)
                            {
                                numPezziDopo++;
                            }
                            else
                            {
                                break;
                            }
                        }

                    }

                    // nRipetoDefault counts the sTrasvDefault rows handled so far, walking upward.
                    // Because inserts happen below the current index i, rows still to visit above
                    // i keep their indices.
                    int nRipetoDefault = 0;

                    //cicla righe tabella
                    for (int i = grdTagli.Rows.Count - 1; i >= 0; i--)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null && //codice
                            grdTagli.Rows[i].Cells[1].Value != null && 	// lunghezza
                            grdTagli.Rows[i].Cells[2].Value != null &&	//altezza
                            i < numRigaTrasvDefault)
                        {

                            // Stops at the first complete row above the block that is not
                            // sTrasvDefault, or once numPezziDopo rows have been handled.
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sTrasvDefault &&
                                nRipetoDefault < numPezziDopo)
                            {
                                //per ogni campo nel foglio che deve uscire
                                int nAggiuntaRighe = 1;
                                for (int sCampoProf = numRigaTrasvDefault; sCampoProf < numRigaTrasvDefault + numPezziTrasversali; sCampoProf++)
                                {
                                    // The lowest sTrasvDefault row (nRipetoDefault 0) gets no
                                    // copy, because the original block already sits under it; only
                                    // the rows above it get copies.
                                    if (nRipetoDefault > 0)
                                    {
                                        // Every insert above the block pushes the block down by
                                        // one row, so its original row sCampoProf is now at
                                        // sCampoProf + nAggiuntaRighe, counting the row just
                                        // inserted. Example: with the block at 3 and an insert at
                                        // 2, source row 3 is read at 4; after a second insert at
                                        // 3, source row 4 is read at 6.
                                        grdTagli.Rows.Insert(i + nAggiuntaRighe, new System.Object[] { });
                                        //codice
                                        grdTagli.Rows[i + nAggiuntaRighe].Cells[0].Value = sTrasvEsasingle;
                                        //lunghezza
                                        grdTagli.Rows[i + nAggiuntaRighe].Cells[1].Value = grdTagli.Rows[sCampoProf + nAggiuntaRighe].Cells[1].Value;
                                        //altezza							
                                        grdTagli.Rows[i + nAggiuntaRighe].Cells[2].Value = grdTagli.Rows[sCampoProf + nAggiuntaRighe].Cells[2].Value;
                                        // Cells 3 to 5 are copied as well, so each copy carries
                                        // every value of its source row; only the label is
                                        // replaced by sTrasvEsasingle.
                                        grdTagli.Rows[i + nAggiuntaRighe].Cells[3].Value = grdTagli.Rows[sCampoProf + nAggiuntaRighe].Cells[3].Value;
                                        grdTagli.Rows[i + nAggiuntaRighe].Cells[4].Value = grdTagli.Rows[sCampoProf + nAggiuntaRighe].Cells[4].Value;
                                        grdTagli.Rows[i + nAggiuntaRighe].Cells[5].Value = grdTagli.Rows[sCampoProf + nAggiuntaRighe].Cells[5].Value;
                                        nAggiuntaRighe++;
                                    }
                                }

                                // nAggiuntaRighe - 1 is the number of rows just inserted, so
                                // numRigaTrasvDefault keeps pointing at the block's first row. In
                                // the example it moves from 3 to 5 and then to 7.
                                numRigaTrasvDefault = numRigaTrasvDefault + nAggiuntaRighe - 1;
                                nRipetoDefault++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    //si numera il default uguale per tutti
                    for (int i = numRigaTrasvDefault; i < numRigaTrasvDefault + numPezziTrasversali; i++)
                    {
                        // Relabels the original block at its shifted position, which also takes it
                        // out of the next pass's scan.
                        grdTagli.Rows[i].Cells[0].Value = sTrasvEsasingle;
                    }
                }

                // Reached only when the outer loop ends because no sTrasvDebordoOpposto block is
                // left.
                AG_bAggiornaTrasversali = false;


            }
            catch (Exception ex)
            {
                BeamMainForm1.Funzioni.ScriveDebug
                   ("Editor", 1, 0, "AggiornaTrasversali-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
                // Clears the guard so a later call is not turned away after a failure.
                AG_bAggiornaTrasversali = false;
            }

            #endregion

        }//aggiornatrasversali

        #endregion

        /// <summary>
        /// Acts only when AG_sSplitInPresa is "EDITOR". It stores the new check state in
        /// AG_sInvCaricoInit as "1" or "0" and marks the editor as modified. If the stored value
        /// already matches the box, or holds anything other than "0" or "1", nothing changes.
        /// </summary>
        private void chkInvCarico_CheckedChanged(object sender, EventArgs e)
        {
            if (BeamMainForm1 != null && BeamMainForm1.AG_sSplitInPresa == "EDITOR")
            {
                if ((AG_sInvCaricoInit == "1" && !chkInvCarico.Checked) ||
                                (AG_sInvCaricoInit == "0" && chkInvCarico.Checked))
                {


                    if (!chkInvCarico.Checked)
                    {
                        AG_sInvCaricoInit = "0";
                    }
                    else
                    {
                        AG_sInvCaricoInit = "1";
                    }

                    AG_bModificaEditor = true;
                }
            }
        }

        #region INIZIO PROGRAMMA

        public void CalcolaRigaMatricePezzo(string fileName, ref int nRigaCutsMan, Byte bAvantiIndietro, bool bPrelievo)
        {
            #region TRY
            try
            {

                FileStream fs = null;
                StreamReader sr = null;
                // FileShare.ReadWrite lets the file be read while another writer or reader still
                // holds it open.
                fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);
                string sRecord = "";
                // Line numbers start at 1 and advance once per line read, matching the convention
                // of nRigaCutsMan.
                int nRigaRicercata = 1;
                if (nRigaCutsMan > 0)
                {
                    bool bTrovato = false;
                    // Forward search: the first record coded "10" or "30" on or after line
                    // nRigaCutsMan wins, including the start line itself.
                    if (bAvantiIndietro == 0 || bAvantiIndietro == 1)
                    {
                        bool bInizia = false;
                        while ((sRecord = sr.ReadLine()) != null)
                        {
                            if (nRigaRicercata == nRigaCutsMan)
                            {
                                bInizia = true;
                            }
                            if (bInizia)
                            {
                                string[] vsValore = sRecord.Split(';');
                                if (vsValore[0] == "10" || vsValore[0] == "30")
                                {
                                    nRigaCutsMan = nRigaRicercata;
                                    bTrovato = true;
                                    break;
                                }
                            }
                            nRigaRicercata++;
                        }
                        // When forward search (mode 1) finds nothing, nRigaCutsMan becomes the
                        // line count plus one. Example: a 12-line file with no match after the
                        // start line gives 13.
                        if (bAvantiIndietro == 1 && !bTrovato)
                        {
                            nRigaCutsMan = nRigaRicercata;
                            bTrovato = true;
                        }

                        if (sr != null)
                        {
                            sr.Close();
                        }
                        if (fs != null)
                        {
                            fs.Close();
                        }

                        // The file is reopened so that the backward pass can read from the first
                        // line again.
                        fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        sr = new StreamReader(fs);
                        nRigaRicercata = 1;
                    }

                    // Because && binds tighter than ||, this reads as (mode 0 and nothing found
                    // forward) or mode 2.
                    if (bAvantiIndietro == 0 && !bTrovato || bAvantiIndietro == 2)
                    {

                        bool bInizia = false;
                        // nRigaPezzo tracks the latest piece line read so far, -1 until one
                        // appears.
                        int nRigaPezzo = -1;
                        while ((sRecord = sr.ReadLine()) != null)
                        {

                            if (nRigaRicercata == nRigaCutsMan)
                            {
                                bInizia = true;
                            }

                            string[] vsValore = sRecord.Split(';');
                            // With bPrelievo only "10" records count as pieces in the backward
                            // search; otherwise "30" records count too. The forward search above
                            // always accepts both.
                            if (bPrelievo)
                            {
                                if (vsValore[0] == "10")
                                {
                                    nRigaPezzo = nRigaRicercata;
                                }
                            }
                            else
                            {
                                if (vsValore[0] == "10" || vsValore[0] == "30")
                                {
                                    nRigaPezzo = nRigaRicercata;
                                }
                            }

                            // The test first holds on the start line itself, so the result is the
                            // last piece line at or before nRigaCutsMan. If none precedes it, any
                            // later piece line lies beyond nRigaCutsMan and never matches.
                            if (bInizia && nRigaPezzo >= 0 && nRigaPezzo <= nRigaCutsMan)
                            {
                                nRigaCutsMan = nRigaPezzo;
                                bTrovato = true;
                                break;
                            }


                            nRigaRicercata++;
                        }

                        // Backward search (mode 2) with no piece line at or before the start sets
                        // nRigaCutsMan to 0. In mode 0 it is left unchanged.
                        if (bAvantiIndietro == 2 && !bTrovato)
                        {
                            nRigaCutsMan = 0;
                            bTrovato = true;
                        }
                    }
                }

                // The reader and stream are closed here only on the normal path.
                if (sr != null)
                {
                    sr.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                BeamMainForm1.Funzioni.ScriveDebug
                   ("Editor", 1, 0, "CalcolaRigaMatricePezzo-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
            #endregion

        }//calcolarigamatricepezzo

        public void CalcolaRigaMatricePezzoPrelievo(string fileName, ref int nRigaCutsMan, Byte bAvantiIndietro)
        {
            #region TRY
            try
            {

                FileStream fs = null;
                StreamReader sr = null;
                fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);
                string sRecord = "";
                int nRigaRicercata = 1;
                if (nRigaCutsMan > 0)
                {
                    bool bTrovato = false;
                    if (bAvantiIndietro == 0 || bAvantiIndietro == 1)
                    {
                        bool bInizia = false;
                        while ((sRecord = sr.ReadLine()) != null)
                        {
                            if (nRigaRicercata == nRigaCutsMan)
                            {
                                bInizia = true;
                            }
                            if (bInizia)
                            {
                                string[] vsValore = sRecord.Split(';');
                                // A "30" record is passed over here, unlike in
                                // CalcolaRigaMatricePezzo without bPrelievo.
                                if (vsValore[0] == "10")
                                {
                                    nRigaCutsMan = nRigaRicercata;
                                    bTrovato = true;
                                    break;
                                }
                            }
                            nRigaRicercata++;
                        }
                        // No "10" record on or after the start line: in mode 1 the result is the
                        // line count plus one.
                        if (bAvantiIndietro == 1 && !bTrovato)
                        {
                            nRigaCutsMan = nRigaRicercata;
                            bTrovato = true;
                        }

                        if (sr != null)
                        {
                            sr.Close();
                        }
                        if (fs != null)
                        {
                            fs.Close();
                        }

                        fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        sr = new StreamReader(fs);
                        nRigaRicercata = 1;
                    }

                    if (bAvantiIndietro == 0 && !bTrovato || bAvantiIndietro == 2)
                    {

                        bool bInizia = false;
                        int nRigaPezzo = -1;
                        while ((sRecord = sr.ReadLine()) != null)
                        {

                            if (nRigaRicercata == nRigaCutsMan)
                            {
                                bInizia = true;
                            }

                            string[] vsValore = sRecord.Split(';');
                            if (vsValore[0] == "10")
                            {
                                nRigaPezzo = nRigaRicercata;
                            }

                            if (bInizia && nRigaPezzo >= 0 && nRigaPezzo <= nRigaCutsMan)
                            {
                                nRigaCutsMan = nRigaPezzo;
                                bTrovato = true;
                                break;
                            }


                            nRigaRicercata++;
                        }

                        if (bAvantiIndietro == 2 && !bTrovato)
                        {
                            nRigaCutsMan = 0;
                            bTrovato = true;
                        }
                    }
                }

                if (sr != null)
                {
                    sr.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                BeamMainForm1.Funzioni.ScriveDebug
                   ("Editor", 1, 0, "CalcolaRigaMatricePezzo-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
            #endregion

        }//calcolarigamatricepezzo

        /// <summary>
        /// true ultimo pezzo non lavorato
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="nRigaCutsMan"></param>
        /// <returns></returns>
        public bool CalcolaUltimoPezzo(string fileName, int nRigaCutsMan)
        {
            #region TRY
            // Counts "40" records from line nRigaCutsMan to the end of the file whose second field
            // equals 1. It returns false when there are two or more, and true when there are zero
            // or one. An nRigaCutsMan of 0 or less reads nothing and returns true.
            try
            {

                FileStream fs = null;
                StreamReader sr = null;
                fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);
                string sRecord = "";
                int nRigaRicercata = 1;
                int nEliminati = 0;
                if (nRigaCutsMan > 0)
                {
                    if (nRigaCutsMan > 5000)
                    {
                        nRigaCutsMan -= 5000;
                    }

                    bool bInizia = false;

                    // The whole rest of the file is read; there is no early exit.
                    while ((sRecord = sr.ReadLine()) != null)
                    {
                        if (nRigaRicercata == nRigaCutsMan)
                        {
                            bInizia = true;
                        }
                        if (bInizia)
                        {
                            string[] vsValore = sRecord.Split(';');

                            // A "40" record with an empty second field is not counted. A missing
                            // or non-numeric field throws, and the method then returns false
                            // through the catch block.
                            if (vsValore[0] == "40")
                            {

                                string sValore = vsValore[1];
                                if (sValore != "")
                                {
                                    if (Convert.ToInt32(sValore) == 1)
                                    {
                                        nEliminati++;
                                    }
                                }
                            }

                        }
                        nRigaRicercata++;
                    }



                }

                if (sr != null)
                {
                    sr.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }

                // Example: two "40" records with a second field of 1 after the start line give
                // false; exactly one gives true.
                if (nEliminati > 1)
                {
                    return (false);
                }
                else
                {
                    return (true);
                }
            }
            catch (Exception ex)
            {
                BeamMainForm1.Funzioni.ScriveDebug
                   ("Editor", 1, 0, "CalcolaRigaMatricePezzo-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
                // Any failure, such as an unopenable file or a non-numeric field, is logged and
                // reported as false.
                return (false);
            }
            #endregion

        }

        /// <summary>
        /// true ultimo pezzo non lavorato
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="nRigaCutsMan"></param>
        /// <returns></returns>
        public bool CalcolaUltimoPezzoCodice(string fileName, int nRigaCutsMan, string sID5)
        {
            #region TRY
            // Returns false when, after line nRigaCutsMan, a "40" record with execution value 1
            // follows a "30" or "50" record and its piece code resolves through CercaPezzo2D to
            // the same code as sID5; otherwise it returns true. If CercaPezzo2D cannot resolve
            // sID5, the file is not scanned and the result is true.
            try
            {

                FileStream fs = null;
                StreamReader sr = null;
                // The first "40" record after the start line is skipped; only the records after it
                // are checked. The continue also skips the line counter, which no longer matters
                // once bInizia is set.
                bool bPrimo = true;
                fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs);
                string sRecord = "";
                int nRigaRicercata = 1;
                int nEsecuzione = 0;
                if (nRigaCutsMan > 0)
                {
                    if (nRigaCutsMan > 5000)
                    {
                        nRigaCutsMan -= 5000;
                    }

                    bool bInizia = false;
                    bool bEseguito = false;

                    string sCodiceOk = "";
                    string sCodicePezzo = "";
                    string sCodiceDiConfronto = "";
                    double dLunghezza = 0;
                    double dAltezza = 0;

                    // sCodiceOk, the code sID5 resolves to, is the value every later record is
                    // compared with; dLunghezza and dAltezza are only filled in and are
                    // overwritten by later calls.
                    if (CercaPezzo2D(sID5, ref dLunghezza, ref dAltezza, ref sCodiceOk))
                    {

                        while ((sRecord = sr.ReadLine()) != null)
                        {
                            if (nRigaRicercata == nRigaCutsMan)
                            {
                                bInizia = true;
                            }

                            if (bInizia)
                            {

                                string[] vsValore = sRecord.Split(';');

                                // A "30" or "50" record seen after the first "40" sets bEseguito,
                                // and it stays set for the rest of the scan.
                                if (!bPrimo)
                                {
                                    if (vsValore[0] == "30" ||
                                       vsValore[0] == "50")
                                    {
                                        //esecuzione avvenuta
                                        bEseguito = true;
                                    }
                                }

                                if (vsValore[0] == "40")
                                {

                                    if (bPrimo)
                                    {
                                        bPrimo = false;
                                        continue;
                                    }

                                    string sValore = vsValore[1];

                                    if (sValore != "")
                                    {
                                        // An empty second field keeps the execution value of the
                                        // previous "40" record.
                                        nEsecuzione = Convert.ToInt32(sValore);
                                    }

                                    sCodicePezzo = "";
                                    // Field 15 holds the piece code; a record with fewer fields
                                    // throws, and the method returns false through the catch
                                    // block.
                                    sValore = vsValore[15];
                                    if (sValore != "")
                                    {
                                        sCodicePezzo = sValore;
                                        //codice esecuzione non spaiato, come viene rispedito da simlua
                                    }

                                    // Odd-length codes get one leading zero to reach an even
                                    // length, for example "123" becomes "0123".
                                    if (sCodicePezzo.Length % 2 > 0)
                                    {
                                        sCodicePezzo = sCodicePezzo.PadLeft(sCodicePezzo.Length + 1, '0');
                                    }

                                    // The && chain short-circuits, so CercaPezzo2D is called only
                                    // when the execution value is 1 and a "30" or "50" record has
                                    // already been seen.
                                    if (nEsecuzione == 1 && bEseguito &&
                                        CercaPezzo2D(sCodicePezzo, ref dLunghezza, ref dAltezza, ref sCodiceDiConfronto) &&
                                        sCodiceOk == sCodiceDiConfronto)
                                    {
                                        sr.Close();
                                        fs.Close();
                                        return (false);
                                    }

                                }

                            }

                            nRigaRicercata++;
                        }
                    }

                }

                if (sr != null)
                {
                    sr.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }

                // Also reached when nRigaCutsMan is 0 or less, or when no record met the
                // condition.
                return (true);

            }
            catch (Exception ex)
            {
                BeamMainForm1.Funzioni.ScriveDebug
                   ("Editor", 1, 0, "CalcolaRigaMatricePezzo-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
                // An exception is logged and reported as false, the same answer as a matching
                // executed piece.
                return (false);
            }
            #endregion
        }

        #endregion

    }//chiusura

    //end namespace
}
