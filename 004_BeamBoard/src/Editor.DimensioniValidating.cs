/*
 * Handles edits to the panel's size fields and the cut grid grdTagli in the Editor. Width, length
 * and thickness are checked against machine maximums from BeamMainForm1. Width and length are also
 * checked against the extent that the grid rows add up to. When a check passes, the preview is
 * rebuilt through prev.SetRifiliLama, prev.SetFrameDimensions, Show(-1, false) and ShowIDPezzi,
 * which round-trips the grid through a temporary XML file. The flags AG_bDimX and AG_bDimY link
 * the width and length handlers: each clears its own flag on entry, sets it on failure, and
 * redraws only while the other flag is false. Every grid loop stops before the last row, so that
 * row is never counted.
 */
namespace BeamBoard
{
    using DevComponents.DotNetBar;
    using Infragistics.Win.UltraWinGrid;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;

    public partial class Editor : UserControl
    {
        /// <summary>
        /// Handles entry into a grid row. When the last row is entered, the first column's
        /// drop-down is refilled. A row whose first three cells all hold values is shown and the
        /// panel XML IDs are read; an incomplete last row redraws a generic piece instead. The
        /// one-based row number is then passed to prev. Any exception is reported to the user in a
        /// message box.
        /// </summary>
        private void dataGridView1_RowEnter(object sender,
            DataGridViewCellEventArgs e)
        {
            try
            {
                // While AG_bModificaRiga is true, row entry does nothing, including the
                // prev.RowSelectedId update at the end.
                if (AG_bModificaRiga)
                {
                    return;
                }

                string sRisorsa = "";
                int nIndiceRiga = e.RowIndex;
                // The items belong to the column, so clearing and refilling them here changes the
                // list for every row. Clear comes first so that entering the last row again does
                // not add the items twice.
                if (nIndiceRiga == grdTagli.Rows.Count - 1)
                {
                    // Setto le combobox delle macro
                    DataGridViewComboBoxColumn combo;
                    combo = (DataGridViewComboBoxColumn)grdTagli.Columns[0];
                    combo.Items.Clear();
                    // Each RisorsaStringa call puts the text for a numeric id in language
                    // AG_sLingua into sRisorsa, which is then appended. The Add order sets the
                    // drop-down order: ids 21, 27, 28, 22, 24, 23, 25, 29, 26, 30, 31, eleven
                    // entries in all.
                    Funzioni.RisorsaStringa(
                        21,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Riquadro
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        27,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Riquadro lungo
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        28,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Riquadro vincolato lungo
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        22,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Riquadro vincolato
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        24,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Riquadro vincolato
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        23,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        25,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        29,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        26,
                        BeamMainForm1.AG_sLingua,
                        out sRisorsa);	//Rettangolo tagliato
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        30,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);
                    combo.Items.Add(sRisorsa);
                    Funzioni.RisorsaStringa(
                        31,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Pezzo Libero
                    combo.Items.Add(sRisorsa);
                }

                // A row counts as complete only when cells 0, 1 and 2 are all non-null; their
                // content is not checked here.
                if (grdTagli.Rows[nIndiceRiga].Cells[0].Value
                    != null
                    && grdTagli.Rows[nIndiceRiga].Cells[1].Value
                    != null
                    && grdTagli.Rows[nIndiceRiga].Cells[2].Value
                    != null)
                {
                    // Leggo e mostro pannello
                    Show(
                        nIndiceRiga,
                        false);

                    // Leggo un pannello Xml
                    string sDirPannelli = BeamMainForm1.AG_sPannelloEditor;
                    // An empty AG_sPannelloEditor falls back to the bare file name below.
                    if (BeamMainForm1.AG_sPannelloEditor == "")
                    {
                        sDirPannelli = "Pannello.Xml";
                    }

                    LeggePannelloXmlID(sDirPannelli);
                }
                else
                {

                    // An incomplete row is redrawn only when it is the last row and not the first.
                    // For example, a grid whose only row is index 0 redraws nothing.
                    if (nIndiceRiga == grdTagli.Rows.Count - 1 && nIndiceRiga > 0)
                    {
                        Show(-1, false);
                        // AG_bRicorsivo is true only for the duration of ShowIDPezzi. ShowIDPezzi
                        // catches its own exceptions, so the flag is normally cleared again.
                        BeamMainForm1.AG_bRicorsivo = true;
                        ShowIDPezzi(); // Visualizzo un pezzo generico
                        BeamMainForm1.AG_bRicorsivo = false;


                    }
                }

                // Runs on every path that reaches this point, complete row or not; for example,
                // row index 0 becomes id 1.
                prev.RowSelectedId = e.RowIndex + 1;
            }
            catch (Exception p)
            {
                MessageBox.Show(p.Message);
            }
        }

        // Visualizza su preview pannello funzione di dimensione, numero pannelli
        // ripetuti, rifili lama e rifili ZTAA
        private void chkTagliRipetuti_CheckedChanged(object sender, EventArgs e)
        {
            // Runs when the check box changes. It rebuilds the preview from the width, length and
            // thickness boxes. While btnTagli is checked, it first refuses any complete grid row
            // whose type text differs from the id 31 text, showing the id 40 text as the error.
            // sRega1 is the text compared against cell 0; sRega2 is only used as that error
            // message.
            string sRisorsa = "";
            Funzioni.RisorsaStringa(
                31,
            BeamMainForm1.AG_sLingua,
            out sRisorsa);	//Pezzo Libero
            string sRega1 = sRisorsa;
            Funzioni.RisorsaStringa(
                40,
            BeamMainForm1.AG_sLingua,
            out sRisorsa);	//Pannello Libero
            string sRega2 = sRisorsa;

            // The three values start at 0 and stay 0 when TryParse fails, so unparsable text makes
            // the width and length gates below skip all work.
            double dLarg = 0;
            double dLung = 0;
            double dSpess = 0;
            if (Double.TryParse(
                txtLarg.Text,
                out dLarg))
            {
                dLarg = System.Convert.ToDouble(txtLarg.Text);
            }

            if (Double.TryParse(
                txtLung.Text,
                out dLung))
            {
                dLung = System.Convert.ToDouble(txtLung.Text);
            }

            if (Double.TryParse(
                txtSpes.Text,
                out dSpess))
            {
                dSpess = System.Convert.ToDouble(txtSpes.Text);
            }

            // The two branches differ only in the grid check before the redraw; both need width
            // and length greater than zero.
            if (BeamMainForm1 != null)
            {
                if (BeamMainForm1.btnTagli.Checked)
                {
                    if (dLarg > 0 && dLung > 0)
                    {
                        // Carico i parametri rifili
                        BeamMainForm1.CaricaParametriMacchina();

                        // Copro il caso che la larghezza pannello sia
                        // > distanza pinze
                        bool bVerificaPinze = false;
                        // The minimum grip distance is stored as text and converted each time. For
                        // example, with a minimum of 300, a width of 250 sets bVerificaPinze and a
                        // width of 300 does not.
                        if (dLarg
                            < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                        {
                            bVerificaPinze = true;
                        }

                        bool bMacroPinze = false;
                        // Inside this branch btnTagli.Checked is already true, so bMacroPinze ends
                        // up true whatever bVerificaPinze holds. The single | evaluates both
                        // operands.
                        if (BeamMainForm1.btnTagli.Checked | bVerificaPinze)
                        {
                            bMacroPinze = true;
                        }

                        //Verifico se ci sono pezzi inseriti, se presenti, non metto
                        //pannello libero
                        bool bCheckPannelloLibero = false;
                        // Scans every row except the last. A single complete row whose cell 0 text
                        // is not the id 31 text is enough to set the flag; incomplete rows are
                        // ignored.
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value != null
                                && grdTagli.Rows[i].Cells[1].Value != null
                                && grdTagli.Rows[i].Cells[2].Value != null)
                            {
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() != sRega1)
                                {
                                    bCheckPannelloLibero = true;
                                }
                            }
                        }

                        // CheckedChanged cannot cancel, so the check box keeps its new state. Only
                        // the message is shown; the preview is not rebuilt and AG_bModificaEditor
                        // is not set. chkTagliRipetuti_Validating repeats the same check with
                        // e.Cancel.
                        if (bCheckPannelloLibero)
                        {
                            //Impongo una scelta sul pannello libero
                            MessageBox.Show(
                                sRega2,
                                "BeamBoard",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                            return;
                        }

                        // The four trim boxes are passed as raw text together with blade and
                        // groove values read from BeamMainForm1 after CaricaParametriMacchina has
                        // run in this branch.
                        prev.SetRifiliLama(
                            txtRifiloPretaglio.Text,
                            txtRifiloLong.Text,
                            txtRifiloTrasversale.Text,
                        txtRifiloZeta.Text,
                        BeamMainForm1.AG_sSpessoreLama,
                        BeamMainForm1.AG_sSolcoLarghezza,
                        BeamMainForm1.AG_sSolcoProf,
                        BeamMainForm1.AG_sSolcoCorrez,
                        BeamMainForm1.AG_sFinestraCorrez);

                        // Setto le dimensioni del pannello
                        prev.SetFrameDimensions(
                            dLarg,
                            dLung,
                            dSpess,
                            bMacroPinze,
                            BeamMainForm1.pinze);

                        // Show(-1, false) runs after both prev setters, and ShowIDPezzi runs after
                        // that.
                        Show(
                            -1,
                            false);

                        // Visualizzo un pezzo generico
                        ShowIDPezzi();

                        // Reaching this point with positive width and length always marks the
                        // editor as modified, whether or not any value changed.
                        AG_bModificaEditor = true;
                    }
                }
                else
                {
                    // Same sequence as the checked branch, without the grid check.
                    if (dLarg > 0 && dLung > 0)
                    {
                        // Carico i parametri rifili
                        BeamMainForm1.CaricaParametriMacchina();

                        // Copro il caso che la larghezza pannello sia
                        // > distanza pinze
                        bool bVerificaPinze = false;
                        if (dLarg
                            < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                        {
                            bVerificaPinze = true;
                        }

                        bool bMacroPinze = false;
                        // Here btnTagli.Checked is false, so bMacroPinze simply equals
                        // bVerificaPinze.
                        if (BeamMainForm1.btnTagli.Checked | bVerificaPinze)
                        {
                            bMacroPinze = true;
                        }

                        // Setto le macro nel pannello
                        prev.SetRifiliLama(
                            txtRifiloPretaglio.Text,
                            txtRifiloLong.Text,
                            txtRifiloTrasversale.Text,
                            txtRifiloZeta.Text,
                            BeamMainForm1.AG_sSpessoreLama,
                            BeamMainForm1.AG_sSolcoLarghezza,
                            BeamMainForm1.AG_sSolcoProf,
                            BeamMainForm1.AG_sSolcoCorrez,
                            BeamMainForm1.AG_sFinestraCorrez);

                        // Setto le dimensioni del pannello
                        prev.SetFrameDimensions(
                            dLarg,
                            dLung,
                            dSpess,
                            bMacroPinze,
                            BeamMainForm1.pinze);

                        Show(
                            -1,
                            false);

                        // Visualizzo un pezzo generico
                        ShowIDPezzi();

                        AG_bModificaEditor = true;
                    }
                }
            }
        }

        // Controllo dimensione
        // Il valore massimo degli elementi inseriti al variare della dimensione
        // non deve superare tale dimensione
        private void txtLarg_Validating(object sender, CancelEventArgs e)
        {
            // Validates the width box. Unparsable text, a width above AG_sLarghezzaMaxPannello, or
            // a width smaller than the extent of the grid rows shows an error, sets AG_bDimX and
            // cancels, which keeps focus in the box. A valid width rebuilds the preview only while
            // AG_bDimY is false. Exceptions go to ScriveDebug without a message and without
            // cancelling, so focus can leave the box.
            try
            {
                // While AG_bLettura is true, validation is skipped entirely and AG_bDimX keeps its
                // previous value.
                if (AG_bLettura)
                {
                    return;
                }

                string sRisorsa = "";
                // Snapshot of the stored width, compared at the end with the new value to decide
                // whether the editor changed.
                string sLarg0 = AG_sLarghezzaPannello;
                // Cleared on every validation pass; each failure path below sets it back to true,
                // and txtLung_Validating reads it before redrawing.
                AG_bDimX = false;
                Funzioni.RisorsaStringa(
                    41,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);
                string sRisorsa0 = sRisorsa;
                string sLarg1 = "";
                string sLarg2 = "";
                string sLarg3 = "";
                // Row types are recognised by comparing the localized text in cell 0 with these
                // three strings: id 22 (sLarg1), id 24 (sLarg2) and id 21 (sLarg3).
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sLarg1);
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sLarg2);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sLarg3);

                // Setto init editor a false
                if (!AG_bEditorLoad)
                {
                    // Before the editor has loaded, the handler returns here with AG_bDimX already
                    // cleared, so an earlier width failure no longer blocks the length handler's
                    // redraw.
                    return;
                }

                double dLarg = 0;
                double dLung = 0;
                double dSpess = 0;
                // Only a bad width is reported; bad length or thickness text silently becomes 0,
                // which skips the checks below.
                if (Double.TryParse(
                    txtLarg.Text,
                    out dLarg))
                {
                    dLarg = System.Convert.ToDouble(txtLarg.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(
                        249,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Errore
                    MessageBox.Show(
                        sRisorsa,
                        "BeamBoard",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    // The flag is set before cancelling so that txtLung_Validating will not redraw
                    // the preview while the width is invalid.
                    AG_bDimX = true;
                    e.Cancel = true;
                    return;
                }

                if (Double.TryParse(
                    txtLung.Text,
                    out dLung))
                {
                    dLung = System.Convert.ToDouble(txtLung.Text);
                }

                if (Double.TryParse(
                    txtSpes.Text,
                    out dSpess))
                {
                    dSpess = System.Convert.ToDouble(txtSpes.Text);
                }

                if (BeamMainForm1 != null)
                {
                    // A width or length of zero or less skips every check and leaves e.Cancel
                    // false, so such values are accepted without a redraw.
                    if (dLarg > 0 && dLung > 0)
                    {
                        // Copro il caso che la larghezza pannello sia
                        // > distanza pinze
                        BeamMainForm1.CaricaParametriMacchina();
                        bool bVerificaPinze = false;
                        if (dLarg
                            < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                        {
                            bVerificaPinze = true;
                        }

                        bool bMacroPinze = false;
                        // Unlike chkTagliRipetuti_CheckedChanged, this test uses
                        // !btnTagli.Checked: bMacroPinze is true when btnTagli is unchecked or the
                        // width is below the minimum grip distance.
                        if (!BeamMainForm1.btnTagli.Checked | bVerificaPinze)
                        {
                            bMacroPinze = true;
                        }

                        // Both sides are rounded to AG_nDecimaliDouble decimals before comparing.
                        // With 2 decimals and a maximum of 2200, a width of 2200.004 rounds to
                        // 2200.00 and passes, while 2200.006 rounds to 2200.01 and fails.
                        if (System.Math.Round(
                     dLarg,
                     BeamMainForm1.AG_nDecimaliDouble)
                            > System.Math.Round(
                        System.Convert.ToDouble(BeamMainForm1.AG_sLarghezzaMaxPannello),
                        BeamMainForm1.AG_nDecimaliDouble))
                        {
                            // The message is the id 41 text followed by the maximum width as
                            // stored.
                            MessageBox.Show(
                                sRisorsa0
                            + BeamMainForm1.AG_sLarghezzaMaxPannello,
                                "BeamBoard",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            e.Cancel = true;
                            AG_bDimX = true;
                            return;
                        }

                        // dRifX is the running extent of the current run of rows, starting from
                        // the transverse trim; dRifXFin keeps the largest run seen.
                        double dRifX = System.Convert.ToDouble(AG_sRifiloTrasversale);
                        double dRifXFin = 0;
                        bool bFine = false;
                        // Rows are read in grid order, and that order matters. An sLarg3 row
                        // restarts the run from the pre-cut trim only while bFine is still false.
                        // sLarg3 and sLarg2 rows both add to the current run. An sLarg1 row resets
                        // the run to the transverse trim without clearing bFine.
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value != null
                                && grdTagli.Rows[i].Cells[1].Value != null
                                && grdTagli.Rows[i].Cells[2].Value != null)
                            {
                                if ((grdTagli.Rows[i].Cells[0].Value.ToString() == sLarg3))
                                {
                                    if (bFine == false)
                                    {
                                        dRifX = System.Convert.ToDouble(AG_sRifiloPretaglio);
                                    }

                                    // Adds cell 1 times cell 2 plus one blade thickness per piece.
                                    // With a pre-cut trim of 10, a blade of 4 and a row of 500 by
                                    // 2: 10 + 1000 + 8 = 1018. Non-numeric cell text throws here
                                    // and ends in the catch block.
                                    dRifX = dRifX
                                    + System.Convert.ToDouble(
                                        grdTagli.Rows[i].Cells[1].Value.ToString())
                                    * System.Convert.ToDouble(
                                        grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama)
                                        * System.Convert.ToDouble(
                                        grdTagli.Rows[i].Cells[2].Value.ToString());
                                    // bFine stays true for the rest of the loop, so later sLarg3
                                    // rows add onto the current run instead of restarting it.
                                    bFine = true;
                                    if (dRifX > dRifXFin)
                                    {
                                        dRifXFin = dRifX;
                                    }
                                }

                                // Continues from whatever dRifX currently holds, which is the
                                // transverse trim if no sLarg3 row has restarted the run.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sLarg2) //Riquadro vincolato
                                {
                                    dRifX = dRifX
                                    + System.Convert.ToDouble(
                                    grdTagli.Rows[i].Cells[1].Value.ToString())
                                        * System.Convert.ToDouble(
                                        grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama)
                                        * System.Convert.ToDouble(
                                        grdTagli.Rows[i].Cells[2].Value.ToString());
                                    bFine = true;
                                    if (dRifX > dRifXFin)
                                    {
                                        dRifXFin = dRifX;
                                    }
                                }

                                // Starts a new run; the next sLarg3 or sLarg2 row builds on the
                                // transverse trim, unless bFine is still false and an sLarg3 row
                                // resets it to the pre-cut trim.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sLarg1) //Riquadro
                                {
                                    dRifX = System.Convert.ToDouble(AG_sRifiloTrasversale);
                                }
                            }
                        }

                        // One blade thickness is removed from the largest run, so 1018 in the
                        // example becomes 1014. When no row matched, dRifXFin stays 0 and any
                        // positive width passes the next check.
                        if (bFine)
                        {
                            dRifXFin = dRifXFin - System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                        }

                        // Same rounding as the maximum check. The message appends the computed
                        // extent as a number, for example the id 41 text followed by 1014.
                        if (System.Math.Round(
                        dRifXFin,
                        BeamMainForm1.AG_nDecimaliDouble)
                        > System.Math.Round(
                            dLarg,
                            BeamMainForm1.AG_nDecimaliDouble))
                        {
                            MessageBox.Show(
                                sRisorsa0 + dRifXFin,
                                "BeamBoard",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            AG_bDimX = true;
                            e.Cancel = true;
                        }
                        else
                        {
                            // While the length is flagged invalid, a valid width is accepted but
                            // the preview is not rebuilt and AG_sLargPrec is not updated.
                            if (!AG_bDimY)
                            {
                                // Setto le macro nel pannello
                                prev.SetRifiliLama(
                                    txtRifiloPretaglio.Text,
                                    txtRifiloLong.Text,
                                    txtRifiloTrasversale.Text,
                                    txtRifiloZeta.Text,
                                    BeamMainForm1.AG_sSpessoreLama,
                                    BeamMainForm1.AG_sSolcoLarghezza,
                                    BeamMainForm1.AG_sSolcoProf,
                                    BeamMainForm1.AG_sSolcoCorrez,
                                    BeamMainForm1.AG_sFinestraCorrez);

                                // Setto le dimensioni del pannello
                                prev.SetFrameDimensions(
                                    dLarg,
                                    dLung,
                                    dSpess,
                                    bMacroPinze,
                                    BeamMainForm1.pinze);

                                Show(
                                    -1,
                                    false);

                                // Visualizzo un pezzo generico
                                ShowIDPezzi();
                                // AG_bModificaEditor is set only when the new width differs from
                                // the snapshot by more than 0.001; for example, 1000 against
                                // 1000.0005 leaves it unchanged.
                                if (!Funzioni.Uguale(dLarg, System.Convert.ToDouble(sLarg0), 0.001))
                                {
                                    AG_bModificaEditor = true;
                                }

                                // AG_sLargPrec is updated only on this redraw path, never on
                                // failures or when AG_bDimY blocks the redraw.
                                AG_sLargPrec = txtLarg.Text;
                            }
                        }
                    }
                }
            }
            catch (Exception s)
            {
                // Logs the message and stack trace through ScriveDebug; the user sees nothing.
                BeamMainForm1.Funzioni.ScriveDebug(
                    "Editor",
                    1,
                    0,
                    "txtLarg_Validating-" + s.Message.ToString() + s.StackTrace.ToString(),
                    "",
                    "",
                    0,
                    BeamMainForm1.AG_sLingua,
                    false);
            }
        }

        // Controllo lunghezza 
        // Il valore massimo degli elementi inseriti al variare della lunghezza
        // non deve superare tale lunghezza
        private void txtLung_Validating(object sender, CancelEventArgs e)
        {
            // Validates the length box with the same structure as txtLung's width counterpart:
            // parse, compare with AG_sLunghezzaMaxPannello, then compare with the extent of the
            // grid rows. On failure it sets AG_bDimY and cancels. A valid length rebuilds the
            // preview only while AG_bDimX is false.
            try
            {
                if (AG_bLettura)
                {
                    return;
                }

                string sRisorsa = "";
                string sLung0 = AG_sLunghezzaPannello;
                // Cleared on each pass and set again by each failure below; txtLarg_Validating
                // reads it before redrawing.
                AG_bDimY = false;
                Funzioni.RisorsaStringa(
                    42,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);
                string sRisorsa0 = sRisorsa;
                string sLung1 = "";
                string sLung2 = "";
                string sLung3 = "";
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sLung1);
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sLung2);
                // Row types for length: id 22 (sLung1), id 27 (sLung2) and id 21 (sLung3),
                // compared against cell 0 text.
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sLung3);

                // Setto init editor a false
                if (!AG_bEditorLoad)
                {
                    // Returns with AG_bDimY already cleared, as the width handler does with
                    // AG_bDimX.
                    return;
                }

                double dLarg = 0;
                double dLung = 0;
                double dSpess = 0;
                // An unparsable width silently becomes 0 and skips all checks below; only a bad
                // length is reported.
                if (Double.TryParse(
                    txtLarg.Text,
                    out dLarg))
                {
                    dLarg = System.Convert.ToDouble(txtLarg.Text);
                }

                if (Double.TryParse(
                    txtLung.Text,
                    out dLung))
                {
                    dLung = System.Convert.ToDouble(txtLung.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(
                        249,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Errore
                    MessageBox.Show(
                        sRisorsa,
                        "BeamBoard",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    AG_bDimY = true;
                    e.Cancel = true;
                    return;
                }

                if (Double.TryParse(
                    txtSpes.Text,
                    out dSpess))
                {
                    dSpess = System.Convert.ToDouble(txtSpes.Text);
                }

                if (BeamMainForm1 != null)
                {
                    if (dLarg > 0 && dLung > 0)
                    {
                        // Carico i parametri rifili
                        BeamMainForm1.CaricaParametriMacchina();

                        // Copro il caso che la larghezza pannello sia
                        // > distanza pinze
                        bool bVerificaPinze = false;
                        if (dLarg
                            < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                        {
                            bVerificaPinze = true;
                        }

                        bool bMacroPinze = false;
                        // Same rule as in the width handler: true when btnTagli is unchecked or
                        // the width is below the minimum grip distance.
                        if (!BeamMainForm1.btnTagli.Checked | bVerificaPinze)
                        {
                            bMacroPinze = true;

                        }
                        // Rounded to AG_nDecimaliDouble decimals on both sides. On failure there
                        // is no return, but the extent check sits in the else branch and is
                        // skipped.
                        if (System.Math.Round(
                        dLung,
                        BeamMainForm1.AG_nDecimaliDouble)
                            > System.Math.Round(
                        System.Convert.ToDouble(BeamMainForm1.AG_sLunghezzaMaxPannello),
                        BeamMainForm1.AG_nDecimaliDouble))
                        {
                            MessageBox.Show(
                                sRisorsa0
                            + BeamMainForm1.AG_sLunghezzaMaxPannello,
                                "BeamBoard",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            AG_bDimY = true;
                            e.Cancel = true;
                        }
                        else
                        {
                            // Two accumulators. dRifY sums every sLung1 row from the long trim and
                            // is never reset. dRifTemp sums sLung2 rows and goes back to the long
                            // trim at each sLung3 row, with dRifYFin keeping its largest value.
                            double dRifY = System.Convert.ToDouble(AG_sRifiloLong);
                            double dRifTemp = System.Convert.ToDouble(AG_sRifiloLong);
                            double dRifYFin = 0;
                            for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                            {
                                if (grdTagli.Rows[i].Cells[0].Value != null
                                    && grdTagli.Rows[i].Cells[1].Value != null
                                    && grdTagli.Rows[i].Cells[2].Value != null)
                                {
                                    if (grdTagli.Rows[i].Cells[0].Value.ToString()
                                        == sLung2)
                                    { //Riquadro lungo
                                        // With a long trim of 5, a blade of 4 and an sLung2 row of
                                        // 400 by 1: 5 + 400 + 4 = 409, so dRifYFin becomes 409.
                                        dRifTemp = dRifTemp
                                        + System.Convert.ToDouble(
                                        grdTagli.Rows[i].Cells[1].Value.ToString())
                                            * System.Convert.ToDouble(
                                            grdTagli.Rows[i].Cells[2].Value.ToString())
                                            + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama)
                                            * System.Convert.ToDouble(
                                            grdTagli.Rows[i].Cells[2].Value.ToString());
                                        if (dRifTemp > dRifYFin)
                                        {
                                            dRifYFin = dRifTemp;
                                        }
                                    }
                                    // An sLung3 row ends the current sLung2 run; the run's maximum
                                    // is already held in dRifYFin.
                                    if (grdTagli.Rows[i].Cells[0].Value.ToString() == sLung3)
                                    {
                                        dRifTemp = System.Convert.ToDouble(AG_sRifiloLong);
                                    }
                                    if (grdTagli.Rows[i].Cells[0].Value.ToString() == sLung1)//Riquadro
                                    {
                                        // With a long trim of 5, a blade of 4 and an sLung1 row of
                                        // 300 by 2: 5 + 600 + 8 = 613.
                                        dRifY = dRifY
                                        + System.Convert.ToDouble(
                                        grdTagli.Rows[i].Cells[1].Value.ToString())
                                            * System.Convert.ToDouble(
                                            grdTagli.Rows[i].Cells[2].Value.ToString())
                                            + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama)
                                            * System.Convert.ToDouble(
                                            grdTagli.Rows[i].Cells[2].Value.ToString());
                                    }
                                }
                            }

                            // The larger of the two sums is used; with the numbers above, max(613,
                            // 409) = 613.
                            if (dRifYFin > dRifY)
                            {
                                dRifY = dRifYFin;
                            }

                            // One blade thickness is removed only when rows added to the starting
                            // trim, so 613 becomes 609. With no matching rows dRifY stays equal to
                            // the long trim: a trim of 5 and a length of 4 is rejected.
                            if (dRifY > System.Convert.ToDouble(AG_sRifiloLong))
                            {
                                dRifY = dRifY - System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                            }

                            // The message appends the computed extent, for example the id 42 text
                            // followed by 609.
                            if (System.Math.Round(
                        dRifY,
                        BeamMainForm1.AG_nDecimaliDouble)
                            > System.Math.Round(
                                dLung,
                                BeamMainForm1.AG_nDecimaliDouble))
                            {
                                MessageBox.Show(
                                    sRisorsa0 + dRifY,
                                    "BeamBoard",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                AG_bDimY = true;
                                e.Cancel = true;
                            }
                            else
                            {
                                // While the width is flagged invalid, a valid length is accepted
                                // without a redraw and AG_sLungPrec is left unchanged.
                                if (!AG_bDimX)
                                {
                                    // Setto le macro nel pannello
                                    prev.SetRifiliLama(
                                        txtRifiloPretaglio.Text,
                                        txtRifiloLong.Text,
                                        txtRifiloTrasversale.Text,
                                        txtRifiloZeta.Text,
                                        BeamMainForm1.AG_sSpessoreLama,
                                        BeamMainForm1.AG_sSolcoLarghezza,
                                        BeamMainForm1.AG_sSolcoProf,
                                        BeamMainForm1.AG_sSolcoCorrez,
                                        BeamMainForm1.AG_sFinestraCorrez);

                                    // Setto le dimensioni del pannello
                                    prev.SetFrameDimensions(
                                        dLarg,
                                        dLung,
                                        dSpess,
                                        bMacroPinze,
                                        BeamMainForm1.pinze);

                                    Show(
                                        -1,
                                        false);

                                    // Visualizzo un pezzo generico
                                    ShowIDPezzi();
                                    // Marks the editor modified only when the length differs from
                                    // the snapshot by more than 0.001.
                                    if (!Funzioni.Uguale(dLung, System.Convert.ToDouble(sLung0), 0.001))
                                    {
                                        AG_bModificaEditor = true;
                                    }

                                    AG_sLungPrec = txtLung.Text;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception s)
            {
                // Exceptions are logged only and do not cancel, so focus can leave the box.
                BeamMainForm1.Funzioni.ScriveDebug(
                    "Editor",
                    1,
                    0,
                    "txtLung_Validating-" + s.Message.ToString() + s.StackTrace.ToString(),
                    "",
                    "",
                    0,
                    BeamMainForm1.AG_sLingua,
                    false);
            }
        }

        // Controllo che sia attivo se non si macrofila se ho inserito un pezzo ripetuto
        private void chkTagliRipetuti_Validating(object sender, CancelEventArgs e)
        {
            // Le descrizioni in grdTagli da evitare
            string sRisorsa = "";
            // Runs the same grid check as chkTagliRipetuti_CheckedChanged, but as validation:
            // while btnTagli is checked and width and length are positive, any complete grid row
            // whose type text is not the id 31 text shows the id 40 text and cancels, so focus
            // stays on the check box.
            Funzioni.RisorsaStringa(
                31,
            BeamMainForm1.AG_sLingua,
            out sRisorsa);	//Pezzo Libero
            string sRega1 = sRisorsa;
            Funzioni.RisorsaStringa(
                40,
            BeamMainForm1.AG_sLingua,
            out sRisorsa);	//Pannello Libero
            string sRega2 = sRisorsa;

            // Unparsable width or length stays 0 and skips the check, so validation then succeeds.
            double dLarg = 0;
            double dLung = 0;
            if (Double.TryParse(
                txtLarg.Text,
                out dLarg))
            {
                dLarg = System.Convert.ToDouble(txtLarg.Text);
            }

            if (Double.TryParse(
                txtLung.Text,
                out dLung))
            {
                dLung = System.Convert.ToDouble(txtLung.Text);
            }

            // Evaluated left to right, so btnTagli is read only when BeamMainForm1 is not null.
            if (BeamMainForm1 != null && BeamMainForm1.btnTagli.Checked)
            {
                if (dLarg > 0 && dLung > 0)
                {
                    // Carico i parametri rifili
                    BeamMainForm1.CaricaParametriMacchina();

                    // Copro il caso che la larghezza pannello sia
                    // > distanza pinze
                    bool bVerificaPinze = false;
                    if (dLarg
                        < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    {
                        bVerificaPinze = true;
                    }

                    bool bMacroPinze = false;
                    if (BeamMainForm1.btnTagli.Checked | bVerificaPinze)
                    {
                        bMacroPinze = true;
                    }

                    //Verifico se ci sono pezzi inseriti, se presenti, non metto
                    //pannello libero
                    bool bCheckPannelloLibero = false;
                    // Scans all rows but the last; only complete rows are tested.
                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null
                            && grdTagli.Rows[i].Cells[1].Value != null
                            && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() != sRega1)
                            {
                                bCheckPannelloLibero = true;
                            }
                        }
                    }
                    if (bCheckPannelloLibero)
                    {
                        //Impongo una scelta sul pannello libero
                        MessageBox.Show(
                            sRega2,
                            "BeamBoard",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        // Unlike the CheckedChanged handler, this keeps the user on the check box
                        // instead of only warning.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Validates the thickness box. Unparsable thickness is reported and cancelled. When width
        /// and length are positive, thickness times the panel count from txtNumPann is compared
        /// with AG_sAltezzaMaxPannelli. For example, 18 × 5 = 90 against a maximum of 80 is
        /// rejected. No preview is rebuilt here; AG_bSpessore records the failure state.
        /// </summary>
        private void txtSpes_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (AG_bLettura)
                {
                    return;
                }

                string sRisorsa = "";
                // Snapshot of the stored thickness, used to decide whether the editor changed.
                string sSpess0 = AG_sSpessorePannello;
                // Cleared on each pass and set again by each failure path.
                AG_bSpessore = false;
                Funzioni.RisorsaStringa(
                    43,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);
                string sRisorsa0 = sRisorsa;

                // Setto init editor a false
                if (!AG_bEditorLoad)
                {
                    // Returns before parsing while the editor is not loaded.
                    return;
                }

                double dLarg = 0;
                double dLung = 0;
                double dSpess = 0;
                int nNumPann = 0;
                if (Double.TryParse(
                    txtLarg.Text,
                    out dLarg))
                {
                    dLarg = System.Convert.ToDouble(txtLarg.Text);
                }

                if (Double.TryParse(
                    txtLung.Text,
                    out dLung))
                {
                    dLung = System.Convert.ToDouble(txtLung.Text);
                }

                // Only the thickness is reported when unparsable; width and length fall back to 0.
                if (Double.TryParse(
                    txtSpes.Text,
                    out dSpess))
                {
                    dSpess = System.Convert.ToDouble(txtSpes.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(
                        249,
                    BeamMainForm1.AG_sLingua,
                    out sRisorsa);	//Errore
                    MessageBox.Show(
                        sRisorsa,
                        "BeamBoard",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    AG_bSpessore = true;
                    e.Cancel = true;
                    return;
                }

                // An unparsable or empty panel count leaves nNumPann at 0, so the product is 0 and
                // the height check always passes.
                if (Int32.TryParse(
                    txtNumPann.Text,
                    out nNumPann))
                {
                    nNumPann = System.Convert.ToInt32(txtNumPann.Text);
                }

                if (BeamMainForm1 != null)
                {
                    // With width or length at zero or less, the thickness is accepted without the
                    // height check.
                    if (dLarg > 0 && dLung > 0)
                    {

                        // Both sides are rounded to AG_nDecimaliDouble decimals; the message
                        // appends the maximum height as stored.
                        if (System.Math.Round(
                         dSpess * nNumPann,
                         BeamMainForm1.AG_nDecimaliDouble)
                        > System.Math.Round(
                        System.Convert.ToDouble(BeamMainForm1.AG_sAltezzaMaxPannelli),
                        BeamMainForm1.AG_nDecimaliDouble))
                        {
                            MessageBox.Show(
                                sRisorsa0 + BeamMainForm1.AG_sAltezzaMaxPannelli,
                                "BeamBoard",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            AG_bSpessore = true;
                            e.Cancel = true;
                            return;
                        }
                        // Marks the editor modified only when the thickness differs from the
                        // snapshot by more than 0.001.
                        if (!Funzioni.Uguale(dSpess, System.Convert.ToDouble(sSpess0), 0.001))
                        {
                            AG_bModificaEditor = true;
                        }

                        // AG_sSpesPrec is updated after every passing check, changed or not.
                        AG_sSpesPrec = txtSpes.Text;
                    }
                }
            }
            catch (Exception s)
            {
                BeamMainForm1.Funzioni.ScriveDebug(
                    "Editor",
                    1,
                    0,
                    "txtSpes_Validating-" + s.Message.ToString() + s.StackTrace.ToString(),
                    "",
                    "",
                    0,
                    BeamMainForm1.AG_sLingua,
                    false);
            }
        }

        /// <summary>
        /// Resizes the grid only after the editor has loaded. The height formula reduces to
        /// gpDimensioni.Top - 10, so a Top of 400 gives 390. The grid is kept at least
        /// gpRifili.Width + 26 wide.
        /// </summary>
        private void Editor_Resize(object sender, EventArgs e)
        {
            if (!AG_bEditorLoad)
            {
                return;
            }

            grdTagli.Height = this.Height - (this.Height - gpDimensioni.Top) - 10;

            // With gpRifili 300 wide and the grid 310, the minimum is 326: column 0 grows by 16
            // and the grid becomes 326. A wider grid is left as it is.
            if (grdTagli.Width < (gpRifili.Width + 26))
            {
                // The column is widened by the same amount before the grid, so the extra space
                // goes to the first column.
                grdTagli.Columns[0].Width += (gpRifili.Width - grdTagli.Width + 26);
                grdTagli.Width = gpRifili.Width + 26;
            }
        }

        /// <summary>
        /// Redraws the panel from the current grid through a temporary XML file. It deletes any old
        /// file, writes the panel with SalvaPannelloXml, reads it back with LeggePannelloXml and
        /// LeggePannelloXmlLabel, calls Show(-1, false), reads the IDs with LeggePannelloXmlID,
        /// then deletes the file. The order matters because each read depends on the file just
        /// written. Exceptions are logged only.
        /// </summary>
        public void ShowIDPezzi()
        {
            try
            {
                // Without BeamMainForm1 there is no target folder, so nothing is done.
                if (BeamMainForm1 == null)
                {
                    return;
                }

                // Salvo e valorizzo in xml TEST_12345 con i pezzi che ho inserito
                // per mostrare le etichette fantoccio.
                string sDir = "TEST_12345";
                string sDirPannelli;
                // The path is built by plain string concatenation, so AG_sDirPannelli must already
                // end with a directory separator for the file to land inside that folder.
                sDirPannelli = BeamMainForm1.AG_sDirPannelli + sDir + ".Xml";

                // Also removes a file left behind by an earlier call that failed before its final
                // delete.
                if (System.IO.File.Exists(sDirPannelli))
                {
                    System.IO.File.Delete(sDirPannelli);
                }

                // Scrivo un pannello Xml
                int nSfridi = 0;
                // SalvaPannelloXml receives both counters by ref.
                int nTagliRipetuti = 0;
                SalvaPannelloXml(
                    sDirPannelli,
                    "",
                    false,
                    false,
                    ref nSfridi,
                    ref nTagliRipetuti,
                    false);


                // Leggo il file
                string sNomePezzo = "";
                string sNomeFile = "";
                string sListaPezzi = "";
                bool bLibero = false;

                // The four false flags and the ref strings are passed as LeggePannelloXml
                // requires; their results are not used later in this method.
                LeggePannelloXml(
                    sDirPannelli,
                    false,
                    false,
                    false,
                    false,
                    ref sNomePezzo,
                    ref sNomeFile,
                    ref sListaPezzi,
                    ref bLibero);

                // Leggo un pannello xml per le label ausiliarie
                LeggePannelloXmlLabel(
                    sDirPannelli,
                    false,
                    false);

                // Runs after both XML reads and before LeggePannelloXmlID, the same order used in
                // dataGridView1_RowEnter.
                Show(
                    -1,
                    false);

                // Leggo un pannello Xml
                LeggePannelloXmlID(sDirPannelli);

                // Rimuovo Xml
                if (System.IO.File.Exists(sDirPannelli))
                {
                    // If anything above throws, this delete is skipped and the file stays until
                    // the next call's opening delete.
                    System.IO.File.Delete(sDirPannelli);
                }
            }

            catch (Exception s)
            {
                // Logs to ScriveDebug without telling the user.
                BeamMainForm1.Funzioni.ScriveDebug(
                    "Editor",
                    1,
                    0,
                    "ShowIDPezzi-" + s.Message.ToString() + s.StackTrace.ToString(),
                    "",
                    "",
                    0,
                    BeamMainForm1.AG_sLingua,
                    false);
            }
        }
    }
}
