/*
 * Four Validating handlers check the number typed into txtRifiloPretaglio, txtRifiloLong,
 * txtRifiloTrasversale or txtRifiloZeta against txtLarg, txtLung and the rows of grdTagli, then
 * refresh the prev preview. Each one returns early when AG_bLettura is set or AG_bEditorLoad is
 * false, parses the sizes, and replays the grid rows. Each grid row adds Cells[1] × Cells[2] plus
 * AG_sSpessoreLama × Cells[2] to a running total. A failed parse or a total over its limit shows a
 * message, sets the handler's own AG_bRifilo... flag and sets e.Cancel. Otherwise the handler
 * pushes all four boxes to prev, redraws, and updates AG_bModificaEditor and the matching ...Prec
 * field.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace BeamBoard
{
    public partial class Editor : UserControl 
    {
        /// <summary>
        /// Replays the grid to check the edited value. While no TD or TL row has been counted yet,
        /// a TD row restarts the run at dT; every TD or TL row then adds to it, and a TO row resets
        /// it to AG_sRifiloTrasversale. The largest run, less one AG_sSpessoreLama, must not exceed
        /// dXC. Example: dT=10, AG_sSpessoreLama=4, one TD row 100×3 gives 10+300+12=322.
        /// Subtracting 4 gives 318, which passes for dXC=320 but is rejected for dXC=300.
        /// </summary>
        private void txtRifiloPretaglio_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // This returns before the error flag is cleared, so the flag keeps whatever value
                // it had.
                if (AG_bLettura)
                {
                    return;
                }

                // The stored value is captured here so that the end of the method can tell whether
                // the edit really changed it. This method never writes AG_sRifiloPretaglio itself;
                // it writes only AG_sRifiloPretaglioPrec.
                String sTmpRifiloPretagOld = AG_sRifiloPretaglio;

                // The flag is cleared up front, so it ends true only when one of the cancel paths
                // below sets it again.
                AG_bRifiloPretaglio = false;

                string sErrorMessage = "";

                // The text loaded here becomes the prefix of the "too large" message; the computed
                // size is appended to it when shown.
                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sErrorMessage);

                string sMessaggioOut = sErrorMessage;

                string sStrTO = "";
                string sStrTL = "";
                string sStrTD = "";

                // The grid rows are recognised by comparing Cells[0] text with these localized
                // strings. The grid must therefore hold text in the same AG_sLingua language, or
                // its rows are silently ignored.
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStrTO);
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sStrTL);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStrTD);

                // Until the editor has finished loading, any text is accepted without checks and
                // without a preview refresh.
                if (AG_bEditorLoad == false)
                {
                    return;
                }

                // bisogna aggiornare la preview

                double dXC = 0;
                double dX = 0;
                double dY = 0;

                // When a box does not parse, TryParse leaves the value at 0. For dXC and dX that
                // makes the guard below skip all checks and the refresh.
                if (double.TryParse(txtLarg.Text, out dXC))
                {
                    dXC = Convert.ToDouble(txtLarg.Text);
                }

                if (double.TryParse(txtLung.Text, out dX))
                {
                    dX = Convert.ToDouble(txtLung.Text);
                }

                if (double.TryParse(txtSpes.Text, out dY))
                {
                    dY = Convert.ToDouble(txtSpes.Text);
                }

                double dT = 0;

                // Only the box being validated must parse. A bad entry shows message 249, sets the
                // flag and cancels, so focus stays on the box.
                if (double.TryParse(txtRifiloPretaglio.Text, out dT))
                {
                    dT = Convert.ToDouble(txtRifiloPretaglio.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sErrorMessage);

                    MessageBox.Show(sErrorMessage, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    AG_bRifiloPretaglio = true;

                    e.Cancel = true;

                    return;
                }

                // With a missing main form, or with dXC or dX not positive, a valid entry is
                // accepted but nothing below runs. That means no range check, no preview update,
                // and no change to AG_bModificaEditor or AG_sRifiloPretaglioPrec.
                if (BeamMainForm1 != null && dXC > 0 && dX > 0)
                {
                    // The run starts from the stored transverse value, which is the same value a
                    // TO row resets it to.
                    double dR = Convert.ToDouble(AG_sRifiloTrasversale);
                    double dRMax = 0;

                    bool bTotalSizeProgram = false;

                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTD)
                            {
                                if (!bTotalSizeProgram)
                                {
                                    dR = dT;
                                }

                                // One AG_sSpessoreLama is charged for each repeat in Cells[2]. A
                                // row 50×2 with AG_sSpessoreLama=4 therefore adds 100+8=108.
                                dR = dR + Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());

                                bTotalSizeProgram = true;

                                // Only the longest run matters, because the limit applies to the
                                // largest run and not to the sum over all runs.
                                if (dR > dRMax)
                                {
                                    dRMax = dR;
                                }
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTL)
                            {
                                dR = dR + Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());

                                bTotalSizeProgram = true;

                                if (dR > dRMax)
                                {
                                    dRMax = dR;
                                }
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTO)
                            {
                                dR = Convert.ToDouble(AG_sRifiloTrasversale);
                            }
                        }
                    }

                    // One AG_sSpessoreLama is removed once, only when some TD or TL row
                    // contributed. A run of n repeats is thus charged n−1 AG_sSpessoreLama.
                    if (bTotalSizeProgram)
                    {
                        dRMax = dRMax - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                    }

                    // Both sides are rounded to AG_nDecimaliDouble places, so a difference smaller
                    // than that precision does not raise the error.
                    if (Math.Round(dRMax, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dXC, BeamMainForm1.AG_nDecimaliDouble))
                    {
                        MessageBox.Show(sMessaggioOut + dRMax, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        AG_bRifiloPretaglio = true;

                        e.Cancel = true;

                        return;
                    }

                    // Machine parameters are reloaded before AG_sDistanzaMinimaPinze and pinze are
                    // read just below.
                    BeamMainForm1.CaricaParametriMacchina();

                    bool bCondPinza = false;

                    // A dXC smaller than AG_sDistanzaMinimaPinze forces bShowPinza on, whatever
                    // the state of btnTagli.
                    if (dXC < Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    {
                        bCondPinza = true;
                    }

                    bool bShowPinza = false;

                    // The single | evaluates both operands, but both are plain booleans, so this
                    // gives the same result as ||.
                    if ((!BeamMainForm1.btnTagli.Checked) | bCondPinza)
                    {
                        bShowPinza = true;
                    }

                    // The current text of all four boxes is passed, not just the edited one, so
                    // the preview reflects every value on screen.
                    prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);

                    prev.SetFrameDimensions(dXC, dX, dY, bShowPinza, BeamMainForm1.pinze);

                    // These redraw calls come after prev has received the new values and
                    // dimensions.
                    Show(-1, false);
                    ShowIDPezzi();

                    // AG_bModificaEditor is set only when Funzioni.Uguale with tolerance 0.001
                    // says the new value differs from the one captured at entry. If the stored
                    // string does not convert, this throws into the catch and
                    // AG_sRifiloPretaglioPrec is not updated.
                    if (!Funzioni.Uguale(dT, Convert.ToDouble(sTmpRifiloPretagOld), 0.001))
                    {
                        AG_bModificaEditor = true;
                    }

                    // The ...Prec value is written only on this fully successful path.
                    AG_sRifiloPretaglioPrec = txtRifiloPretaglio.Text;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the method name, message and stack trace, and
                // nothing is rethrown. Every cancel path returns right after setting e.Cancel, so
                // an exception always leaves e.Cancel false and the entry is accepted.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", int.Parse("1"), int.Parse("0"), "txtRifiloPretaglio_Validating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
        /// <summary>
        /// Checks the edited value against dX in two passes. In the first pass the run starts at
        /// dL, each TL row adds to it, and a TD row resets it to dL. In the second pass dF starts
        /// at dL and every TO row in the grid adds to it, with no reset. In both passes one
        /// AG_sSpessoreLama is removed only when the result exceeds dL. Example: dL=5,
        /// AG_sSpessoreLama=4, TO rows 200×2 and 100×1 give 5+408+104=517. Subtracting 4 gives 513,
        /// so dX=500 is rejected.
        /// </summary>
        private void txtRifiloLong_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (AG_bLettura)
                {
                    return;
                }

                String sTmpRifiloLongOld = AG_sRifiloLong;

                AG_bRifiloLong = false;

                string sErrorMessage = "";

                // This handler loads sStrTL from resource 27, whereas the other handlers in this
                // class load sStrTL from 24.
                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sErrorMessage);

                string sMessaggioOut = sErrorMessage;

                string sStrTO = "";
                string sStrTL = "";
                string sStrTD = "";

                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStrTO);
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sStrTL);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStrTD);

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                // bisogna aggiornare la preview

                double dXC = 0;
                double dX = 0;
                double dY = 0;

                if (double.TryParse(txtLarg.Text, out dXC))
                {
                    dXC = Convert.ToDouble(txtLarg.Text);
                }

                if (double.TryParse(txtLung.Text, out dX))
                {
                    dX = Convert.ToDouble(txtLung.Text);
                }

                if (double.TryParse(txtSpes.Text, out dY))
                {
                    dY = Convert.ToDouble(txtSpes.Text);
                }

                double dL = 0;

                if (double.TryParse(txtRifiloLong.Text, out dL))
                {
                    dL = Convert.ToDouble(txtRifiloLong.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sErrorMessage);

                    MessageBox.Show(sErrorMessage, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    AG_bRifiloLong = true;

                    e.Cancel = true;

                    return;
                }

                if (BeamMainForm1 != null && dXC > 0 && dX > 0)
                {
                    // With no matching rows, dF stays equal to dL, so the check simply compares
                    // the value alone with dX.
                    double dF = dL;
                    double dR = dL;
                    double dFMax = 0;

                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTL)
                            {
                                dR = dR + Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());
                                if (dR > dFMax)
                                    dFMax = dR;
                            }
                            // A TD row ends the current TL run, so the lengths of separate runs
                            // are never added together.
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTD)
                            {
                                dR = dL;
                            }
                        }
                    }

                    // Only the largest TL run replaces the starting value, and only when it is
                    // larger than that value.
                    if (dFMax > dF)
                        dF = dFMax;

                    // The AG_sSpessoreLama deduction needs dF > dL, meaning rows actually added
                    // something. A value with no rows is never reduced below what was typed.
                    if (dF > dL)
                        dF = dF - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);

                    // Both sides are rounded to AG_nDecimaliDouble places before comparing, as in
                    // the other handlers.
                    if (Math.Round(dF, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dX, BeamMainForm1.AG_nDecimaliDouble))
                    {
                        MessageBox.Show(sMessaggioOut + dF, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        AG_bRifiloLong = true;

                        e.Cancel = true;

                        return;
                    }

                    // The second pass starts again from the edited value so that its total is
                    // independent of the first pass.
                    dF = dL;
                    dR = dL;
                    dFMax = 0;

                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            // TO rows accumulate over the whole grid; a TD row does not end a TO
                            // run here.
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTO)
                            {
                                dF = dF + Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());
                            }
                        }
                    }

                    if (dFMax > dF)
                        dF = dFMax;

                    if (dF > dL)
                        dF = dF - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);

                    if (Math.Round(dF, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dX, BeamMainForm1.AG_nDecimaliDouble))
                    {
                        MessageBox.Show(sMessaggioOut + dF, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        AG_bRifiloLong = true;

                        e.Cancel = true;

                        return;
                    }

                    // Machine parameters are reloaded just before AG_sDistanzaMinimaPinze and
                    // pinze are read.
                    BeamMainForm1.CaricaParametriMacchina();

                    bool bCondPinza = false;

                    if (dXC < Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    {
                        bCondPinza = true;
                    }

                    bool bShowPinza = false;

                    if ((!BeamMainForm1.btnTagli.Checked) | bCondPinza)
                    {
                        bShowPinza = true;
                    }

                    prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);

                    prev.SetFrameDimensions(dXC, dX, dY, bShowPinza, BeamMainForm1.pinze);

                    Show(-1, false);
                    ShowIDPezzi();

                    // The 0.001 tolerance keeps re-entering the same number from marking the
                    // editor modified.
                    if (!Funzioni.Uguale(dL, Convert.ToDouble(sTmpRifiloLongOld), 0.001))
                    {
                        AG_bModificaEditor = true;
                    }

                    AG_sRifiloLongPrec = txtRifiloLong.Text;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the value stays accepted.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", int.Parse("1"), int.Parse("0"), "txtRifiloLong_Validating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Runs two passes and checks after every row, so the first row at which the running
        /// maximum overshoots cancels validation. The first pass adds TG rows from dE, lets TO
        /// reset the run, and uses dX1 as the limit: dXC at first, then Cells[1] of the most recent
        /// TD row. The second pass adds TL rows and compares them against XMaxValidateLarg, which
        /// shrinks with each TD row. One AG_sSpessoreLama is removed from the maximum once any row
        /// has been added.
        /// </summary>
        private void txtRifiloTrasversale_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (AG_bLettura)
                {
                    return;
                }

                String sTmpRifiloTraOld = AG_sRifiloTrasversale;

                AG_bRifiloTrasversale = false;

                string sErrorMessage = "";

                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sErrorMessage);

                string sMessaggioOut = sErrorMessage;

                string sStrTO = "";
                string sStrTL = "";
                // sStrTG is compared in the first pass and sStrTL in the second; both passes
                // recognise TO and TD rows.
                string sStrTG = "";
                string sStrTD = "";

                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStrTO);
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sStrTL);
                Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sStrTG);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStrTD);

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                // bisogna aggiornare la preview

                double dXC = 0;
                double dX = 0;
                double dY = 0;

                if (double.TryParse(txtLarg.Text, out dXC))
                {
                    dXC = Convert.ToDouble(txtLarg.Text);
                }

                if (double.TryParse(txtLung.Text, out dX))
                {
                    dX = Convert.ToDouble(txtLung.Text);
                }

                if (double.TryParse(txtSpes.Text, out dY))
                {
                    dY = Convert.ToDouble(txtSpes.Text);
                }

                double dE = 0;

                if (double.TryParse(txtRifiloTrasversale.Text, out dE))
                {
                    dE = Convert.ToDouble(txtRifiloTrasversale.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sErrorMessage);

                    MessageBox.Show(sErrorMessage, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    AG_bRifiloTrasversale = true;

                    e.Cancel = true;

                    return;
                }

                if (BeamMainForm1 != null && dXC > 0 && dX > 0)
                {
                    //verifica se viene superato il massimo
                    double dR = dE;
                    // dRMax is the largest run seen so far and is never reduced within a pass, so
                    // a single early long run fails every later row's check.
                    double dRMax = 0;

                    bool bTotalSizeProgram = false;

                    double dX1;

                    // The limit starts at the panel width from txtLarg and changes only when a TD
                    // row is met.
                    dX1 = dXC;

                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTD)
                            {
                                // From here on, runs are compared with the Cells[1] of this TD row
                                // instead of dXC.
                                dX1 = Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString());
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTO)
                            {
                                dR = dE;
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTG)
                            {
                                dR = dR + Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());

                                bTotalSizeProgram = true;

                                if (dR > dRMax)
                                {
                                    dRMax = dR;
                                }
                            }

                            // dRMaxNetto is recomputed on every row, including rows that changed
                            // nothing. The check therefore also catches a limit that dropped
                            // because of a later TD row.
                            double dRMaxNetto = dRMax;

                            if (bTotalSizeProgram)
                            {
                                dRMaxNetto = dRMaxNetto - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                            }

                            // Example: dE=5, AG_sSpessoreLama=4, a TD row with Cells[1]=300, then
                            // a TG row 145×2. The run is 5+290+8=303, minus 4 gives 299, which
                            // does not exceed 300 and passes.
                            if (Math.Round(dRMaxNetto, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dX1, BeamMainForm1.AG_nDecimaliDouble))
                            {
                                MessageBox.Show(sMessaggioOut + dRMaxNetto, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                AG_bRifiloTrasversale = true;

                                e.Cancel = true;

                                return;
                            }
                        }
                    }

                    //verifica se viene superato il massimo

                    dR = dE;
                    dRMax = 0;

                    bTotalSizeProgram = false;

                    // XMaxValidateLarg starts at dXC and loses whatever each TD row uses up.
                    double XMaxValidateLarg = dXC;

                    bool bCalcPretag = true;

                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTD)
                            {
                                // Example: dXC=1000, AG_sSpessoreLama=4, a TD row 300×2 removes
                                // 600+8, and the pretaglio subtraction just below then removes
                                // AG_sRifiloPretaglio.
                                XMaxValidateLarg = XMaxValidateLarg - (Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));

                                // AG_sRifiloPretaglio is subtracted only once, at the first TD
                                // row. It is taken from the stored field, not from the
                                // txtRifiloPretaglio box.
                                if (bCalcPretag)
                                {
                                    XMaxValidateLarg = XMaxValidateLarg - Convert.ToDouble(AG_sRifiloPretaglio);

                                    bCalcPretag = false;
                                }
                            }
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTO)
                            {
                                dR = dE;
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTL)
                            {
                                dR = dR + Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());

                                bTotalSizeProgram = true;

                                if (dR > dRMax)
                                {
                                    dRMax = dR;
                                }
                            }

                            double dRMaxNetto = dRMax;

                            if (bTotalSizeProgram)
                            {
                                dRMaxNetto = dRMaxNetto - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                            }

                            // Continuing the example: with AG_sRifiloPretaglio=10 the limit is
                            // 382. A TL run of 5+380+8=393, minus 4, gives 389, which is more than
                            // 382 and is rejected. A result within 0.001 of the limit is accepted
                            // even if rounding would make it larger.
                            if (Math.Round(dRMaxNetto, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(XMaxValidateLarg, BeamMainForm1.AG_nDecimaliDouble) && !(Funzioni.Uguale(dRMaxNetto, XMaxValidateLarg, 0.001)))
                            {
                                MessageBox.Show(sMessaggioOut + dRMaxNetto, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                AG_bRifiloTrasversale = true;

                                e.Cancel = true;

                                return;
                            }
                        }
                    }

                    // The success path is the same as in the other handlers: reload parameters,
                    // set up prev, redraw.
                    BeamMainForm1.CaricaParametriMacchina();

                    bool bCondPinza = false;

                    if (dXC < Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    {
                        bCondPinza = true;
                    }

                    bool bShowPinza = false;

                    if ((!BeamMainForm1.btnTagli.Checked) | bCondPinza)
                    {
                        bShowPinza = true;
                    }

                    prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);

                    prev.SetFrameDimensions(dXC, dX, dY, bShowPinza, BeamMainForm1.pinze);

                    Show(-1, false);
                    ShowIDPezzi();

                    // The change test compares the parsed dE with the stored AG_sRifiloTrasversale
                    // captured at entry.
                    if (!Funzioni.Uguale(dE, Convert.ToDouble(sTmpRifiloTraOld), 0.001))
                    {
                        AG_bModificaEditor = true;
                    }

                    // AG_sRifiloTrasversalePrec is written only after both passes have accepted
                    // the value.
                    AG_sRifiloTrasversalePrec = txtRifiloTrasversale.Text;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so validation passes.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", int.Parse("1"), int.Parse("0"), "txtRifiloTrasversale_Validating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Runs two passes whose checks are armed only by the accumulating row kind. The first pass
        /// takes its limit dX1 from the latest TO row, restarts at TS and adds TG rows. The second
        /// pass takes its limit from the latest TS row, restarts at TG and adds TD rows. A TO or TS
        /// row clears bCalcRifil, so rows that only set the limit or restart are never checked. dX1
        /// starts at 0, so an accumulating row met before any limit row is compared with 0.
        /// </summary>
        private void txtRifiloZeta_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (AG_bLettura)
                {
                    return;
                }

                String sTmpRifiloZetaOld = AG_sRifiloZeta;

                AG_bRifiloZeta = false;

                string sErrorMessage = "";

                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sErrorMessage);

                string sMessaggioOut = sErrorMessage;

                string sStrTO = "";
                string sStrTL = "";
                string sStrTG = "";
                string sStrTA = "";
                string sStrTD = "";
                string sStrTS = "";

                // In this handler the names map to other resource ids than elsewhere: sStrTS is
                // 24, sStrTG is 25 and sStrTD is 26.
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sStrTO);
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sStrTL);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sStrTA);
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sStrTS);
                Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sStrTG);
                Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out sStrTD);

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                // bisogna aggiornare la preview

                double dXC = 0;
                double dX = 0;
                double dY = 0;

                if (double.TryParse(txtLarg.Text, out dXC))
                {
                    dXC = Convert.ToDouble(txtLarg.Text);
                }

                if (double.TryParse(txtLung.Text, out dX))
                {
                    dX = Convert.ToDouble(txtLung.Text);
                }

                if (double.TryParse(txtSpes.Text, out dY))
                {
                    dY = Convert.ToDouble(txtSpes.Text);
                }

                double dZt = 0;

                if (double.TryParse(txtRifiloZeta.Text, out dZt))
                {
                    dZt = Convert.ToDouble(txtRifiloZeta.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sErrorMessage);

                    MessageBox.Show(sErrorMessage, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    AG_bRifiloZeta = true;

                    e.Cancel = true;

                    return;
                }

                if (BeamMainForm1 != null && dXC > 0 && dX > 0)
                {
                    //verifica se viene superato il massimo
                    double dR = dZt;
                    double dRMax = 0;

                    double dX1 = 0;

                    bool bCalcRifil = false;

                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTO)
                            {
                                dX1 = Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString());
                                bCalcRifil = false;
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTS)
                            {
                                dR = dZt;
                                bCalcRifil = false;
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTG)
                            {
                                dR = dR + Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());

                                bCalcRifil = true;
                            }

                            // dColoMin takes the larger of the current run and dRMax, then loses
                            // one AG_sSpessoreLama if that exceeds dZt.
                            double dColoMin = dR;

                            if (dRMax > dColoMin)
                            {
                                dColoMin = dRMax;
                            }

                            if (dColoMin > dZt)
                            {
                                dColoMin = dColoMin - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                            }

                            // Example: dZt=3, AG_sSpessoreLama=4, a TO row with Cells[1]=500, then
                            // a TG row 120×4. The run is 3+480+16=499, minus 4 gives 495, which
                            // does not exceed 500 and passes.
                            if (bCalcRifil && Math.Round(dColoMin, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dX1, BeamMainForm1.AG_nDecimaliDouble))
                            {
                                MessageBox.Show(sMessaggioOut + dColoMin, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                AG_bRifiloZeta = true;

                                e.Cancel = true;

                                return;
                            }
                        }
                    }

                    //verifica se viene superato il massimo

                    dR = dZt;
                    dRMax = 0;

                    bCalcRifil = false;

                    dX1 = 0;

                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {
                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTS)
                            {
                                // Cells[1] of the TS row becomes the limit for the TD rows that
                                // follow it.
                                dX1 = Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString());
                                bCalcRifil = false;
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTG)
                            {
                                dR = dZt;
                                bCalcRifil = false;
                            }

                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sStrTD)
                            {
                                dR = dR + Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())
                                        + Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString());

                                // Unlike the first pass, the run maximum here is tracked, and one
                                // AG_sSpessoreLama is subtracted whenever the check is armed.
                                bCalcRifil = true;

                                if (dR > dRMax)
                                {
                                    dRMax = dR;
                                }
                            }

                            double dColoMax = dRMax;

                            if (bCalcRifil)
                            {
                                dColoMax = dColoMax - Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                            }

                            // Example: dZt=3, AG_sSpessoreLama=4, a TS row with Cells[1]=495, a TG
                            // row, then a TD row 60×8. The run is 3+480+32=515, minus 4 gives 511,
                            // which is over 495 and is rejected.
                            if (bCalcRifil && Math.Round(dColoMax, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dX1, BeamMainForm1.AG_nDecimaliDouble))
                            {
                                MessageBox.Show(sMessaggioOut + dColoMax, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                AG_bRifiloZeta = true;

                                e.Cancel = true;

                                return;
                            }
                        }
                    }

                    // This line is reached only when neither pass cancelled; the preview update
                    // follows the same order as in the other handlers.
                    BeamMainForm1.CaricaParametriMacchina();

                    bool bCondPinza = false;

                    if (dXC < Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    {
                        bCondPinza = true;
                    }

                    bool bShowPinza = false;

                    if ((!BeamMainForm1.btnTagli.Checked) | bCondPinza)
                    {
                        bShowPinza = true;
                    }

                    prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);

                    prev.SetFrameDimensions(dXC, dX, dY, bShowPinza, BeamMainForm1.pinze);

                    Show(-1, false);
                    ShowIDPezzi();

                    // The new value is compared with AG_sRifiloZeta captured at entry, using the
                    // same 0.001 tolerance.
                    if (!Funzioni.Uguale(dZt, Convert.ToDouble(sTmpRifiloZetaOld), 0.001))
                    {
                        AG_bModificaEditor = true;
                    }

                    AG_sRifiloZetaPrec = txtRifiloZeta.Text;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the value in txtRifiloZeta stays
                // accepted.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", int.Parse("1"), int.Parse("0"), "txtRifiloZeta_Validating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
    }
}
