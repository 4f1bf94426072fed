/*
 * Validates an edited trim value in one of four text boxes when Return is released and, if it
 * fits, passes all four trims and the machine blade and groove settings to the preview and
 * redraws. Each handler reads the panel width, length and thickness boxes and walks the rows of
 * grdTagli. It matches the text of column 0 against localized resource strings and adds column 1
 * times column 2 plus one blade per repetition, starting from the edited trim. A total over its
 * limit shows an error and sets AG_bEnter, so the next Return or Escape key-up is swallowed. The
 * check box handler keeps AG_sRifiloCodaInit in step with chkRifiloCoda.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Tao.Platform.Windows;
using Tao.OpenGl;
using Infragistics.Win.UltraWinGrid;
using DevComponents.DotNetBar;

namespace BeamBoard
{
    public partial class Editor : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Runs the check-and-apply sequence for txtRifiloPretaglio; the limit enforced here is the
        /// panel width from txtLarg, and the other three trims are read back only as text when the
        /// preview is updated.
        /// </summary>
        private void txtRifiloPretaglio_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Only Return and Escape releases go further; every other key returns at once, so
                // typing never triggers validation.
                if ((e.KeyCode != System.Windows.Forms.Keys.Return) && (e.KeyCode != System.Windows.Forms.Keys.Escape))
                    return;
                // No key is handled while AG_bLettura is true.
                if (AG_bLettura == true)
                    return;
                // AG_bEnter is set on every error path below; the next Return or Escape release
                // only clears it and returns, so the one key release after an error message does
                // no work.
                if (AG_bEnter == true)
                {
                    AG_bEnter = false;
                    return;
                }
                // Escape discards the typed text by restoring AG_sRifiloPretaglioPrec, which is
                // updated only at the end of a successful pass.
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    txtRifiloPretaglio.Text = AG_sRifiloPretaglioPrec;
                    return;
                }
                // sValorePrec comes from the stored field AG_sRifiloPretaglio, not from the
                // previous text, and is compared with the new value at the end to decide whether
                // the editor counts as modified. AG_bRifiloPretaglio is cleared here and set back
                // to true only on the failure paths.
                string sValorePrec = AG_sRifiloPretaglio;
                AG_bRifiloPretaglio = false;

                string sMessaggio = "";
                // Resource 41 is the prefix of the over-limit message, with the overflowing value
                // appended to it. Resources 21, 22 and 24 are compared with the text in column 0
                // of each cut row, so row labels must match the current language exactly.
                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sMessaggio);
                string sMessaggioLarg = sMessaggio;
                string sBocciaTrasversale = "";
                string sBocciaTrasversaleLama = "";
                string sBocciaPretaglio = "";
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sBocciaTrasversale);
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sBocciaTrasversaleLama);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sBocciaPretaglio);
                // The strings are loaded before this test, but nothing is validated or applied
                // until AG_bEditorLoad is true.
                if (AG_bEditorLoad == false)
                    return;
                double dListL, dListLung, dSpessEB, dRifiloPretaglio;

                dListL = 0;
                dListLung = 0;
                dSpessEB = 0;
                dRifiloPretaglio = 0;
                // double.TryParse leaves 0 in the out variable when the text does not parse, so an
                // empty or invalid width, length or thickness becomes 0 and later skips the whole
                // check and preview update.
                if (double.TryParse(txtLarg.Text, out dListL) == true)
                    dListL = System.Convert.ToDouble(txtLarg.Text);
                if (double.TryParse(txtLung.Text, out dListLung) == true)
                    dListLung = System.Convert.ToDouble(txtLung.Text);
                if (double.TryParse(txtSpes.Text, out dSpessEB) == true)
                    dSpessEB = System.Convert.ToDouble(txtSpes.Text);
                // Unlike the panel sizes, an unparsable trim is rejected with message 249 and the
                // failure flags, leaving the preview unchanged.
                if (double.TryParse(txtRifiloPretaglio.Text, out dRifiloPretaglio) == true)
                    dRifiloPretaglio = System.Convert.ToDouble(txtRifiloPretaglio.Text);
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMessaggio);
                    System.Windows.Forms.MessageBox.Show(sMessaggio, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    // Sets AG_bEnter so that the key release after this message is ignored.
                    AG_bEnter = true;
                    AG_bRifiloPretaglio = true;
                    return;
                }

                if (BeamMainForm1 != null)
                {
                    // Both panel sizes must be positive; with either at 0 the handler ends without
                    // checking, updating the preview or recording the value in
                    // AG_sRifiloPretaglioPrec.
                    if ((BeamMainForm1 != null) && (dListL > 0) && (dListLung > 0))
                    {
                        ////LINEA DA TERRA
                        ////Controlla se ci sta il taglio trasversale+Pretaglio in mezzo alle pinze.
                        ////Ogni taglio L taglio e T riparte da zero a meno di non metterli tutti sotto il lato T in tal caso bisogna sommare tutto.
                        double dDimMax = System.Convert.ToDouble(AG_sRifiloTrasversale);
                        // dDimMax is the running total of the current group and dDimMaxTemp the
                        // largest total seen; the running total starts from the stored
                        // AG_sRifiloTrasversale field.
                        double dDimMaxTemp = 0;
                        // bSomma turns true at the first row that adds to the total and stays
                        // true, so only the first resource-21 row restarts the total from the new
                        // trim value; later resource-21 rows keep adding.
                        bool bSomma = false;//SOMMA TUTTI I VALORI NEGATIVI
                        // The loop stops one row short of Rows.Count, so the last grid row is
                        // never checked, and rows with any of the first three cells null are
                        // skipped.
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if ((grdTagli.Rows[i].Cells[0].Value != null) && (grdTagli.Rows[i].Cells[1].Value != null) && (grdTagli.Rows[i].Cells[2].Value != null))
                            {
                                //Somma tutte le L perchè DB12 le mette sempre sotto il lato Trasversale.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sBocciaPretaglio)
                                {
                                    if (bSomma == false)
                                        dDimMax = dRifiloPretaglio;
                                    // Each row adds column 2 repetitions of its column 1 size plus
                                    // one blade thickness per repetition. Example: trim 10, a
                                    // resource-21 row of size 100 repeated 2 times and blade 4
                                    // give 10 + 200 + 8 = 218.
                                    dDimMax += (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));//siccome non è da terra devo sommare anche la lama
                                    bSomma = true;
                                    if (dDimMax > dDimMaxTemp)
                                    {
                                        dDimMaxTemp = dDimMax;
                                    }
                                }
                                // Resource-24 rows add to the running total in the same way but
                                // never restart it.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sBocciaTrasversaleLama)
                                {
                                    dDimMax += (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));//siccome non è da terra devo sommare anche la lama
                                    bSomma = true;
                                    if (dDimMax > dDimMaxTemp)
                                    {
                                        dDimMaxTemp = dDimMax;
                                    }
                                }
                                // A resource-22 row restarts the running total from
                                // AG_sRifiloTrasversale, so rows after it form a new group
                                // measured against the same width; the maximum already reached is
                                // kept.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sBocciaTrasversale)//Ultima indica il taglio da terra
                                {
                                    dDimMax = System.Convert.ToDouble(AG_sRifiloTrasversale);
                                }
                            }
                        }
                        // One blade is taken off the maximum once after summing, since the total
                        // counts a blade after every repetition. Continuing the example, 218 - 4 =
                        // 214.
                        if (bSomma == true)
                            dDimMaxTemp = dDimMaxTemp - System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);//tolgo l'ultima lama perchè se ho solo pretaglio e quota trasversale zero ci mette anche la prima lama
                        // Both sides are rounded to AG_nDecimaliDouble places first, so
                        // differences below that precision never raise the error. With width 200
                        // the example total 214 fails and the message shows 214; when no row added
                        // anything, dDimMaxTemp stays 0 and any positive width passes.
                        if (System.Math.Round(dDimMaxTemp, BeamMainForm1.AG_nDecimaliDouble) > System.Math.Round(dListL, BeamMainForm1.AG_nDecimaliDouble))
                        {
                            System.Windows.Forms.MessageBox.Show(sMessaggioLarg + dDimMaxTemp, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                            // A failed check leaves AG_sRifiloPretaglioPrec unchanged, so Escape
                            // afterwards goes back to the last accepted text.
                            AG_bEnter = true;
                            AG_bRifiloPretaglio = true;
                            return;
                        }

                        // Machine parameters are reloaded before the blade, groove and
                        // AG_sDistanzaMinimaPinze values are read for the preview; the check above
                        // used the values BeamMainForm1 already held.
                        BeamMainForm1.CaricaParametriMacchina();
                        bool bSemiAut = false;
                        // A width below AG_sDistanzaMinimaPinze sets bSemiAut; that, or an
                        // unchecked btnTagli, sets bUnicoPezzo for the preview frame.
                        if (dListL < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                            bSemiAut = true;
                        bool bUnicoPezzo = false;
                        if ((BeamMainForm1.btnTagli.Checked == false) || (bSemiAut == true))
                            bUnicoPezzo = true;
                        // The preview always receives all four trim texts, so confirming one box
                        // redraws with the current text of the other three as well.
                        prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza,
                                            BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);
                        prev.SetFrameDimensions(dListL, dListLung, dSpessEB, bUnicoPezzo, BeamMainForm1.pinze);
                        // Redrawing happens only after the new trim passed its check.
                        Show(-1,false);
                        ShowIDPezzi();
                        if (Funzioni.Uguale(dRifiloPretaglio, System.Convert.ToDouble(sValorePrec), 0.001) == false)//se dreamy ritorna un valore diverso di quello scritto lo forza nel raffronto.
                        {
                            AG_bModificaEditor = true;
                        }

                        // Stores the accepted text as the value Escape restores next time.
                        AG_sRifiloPretaglioPrec = txtRifiloPretaglio.Text;
                    }
                }
            }
            catch (Exception ex1)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtRifiloPretaglio_KeyUp-" + ex1.Message.ToString() + ex1.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }


        /// <summary>
        /// Same key handling and preview update as the pretaglio handler, but the trim from
        /// txtRifiloLong is checked against the panel length from txtLung in two separate passes
        /// over grdTagli.
        /// </summary>
        private void txtRifiloLong_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if ((e.KeyCode != System.Windows.Forms.Keys.Return) && (e.KeyCode != System.Windows.Forms.Keys.Escape))
                    return;
                if (AG_bLettura == true)
                    return;
                if (AG_bEnter == true)
                {
                    AG_bEnter = false;
                    return;
                }
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    txtRifiloLong.Text = AG_sRifiloLongPrec;
                    return;
                }
                // The stored field AG_sRifiloLong supplies the reference for the modified-flag
                // test at the end.
                string sValorePrec = AG_sRifiloLong;
                AG_bRifiloLong = false;

                string sMessaggio = "";
                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sMessaggio);
                string sMessaggioLarg = sMessaggio;
                string sCaricoTrasversaleTot = "";
                string sQuotaLungo = "";
                string sPretaglio = "";
                // Resource 27 labels the rows summed in the first pass, 21 the rows that restart
                // that sum, and 22 the rows summed in the second pass.
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sCaricoTrasversaleTot);
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sQuotaLungo);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sPretaglio);

                if (AG_bEditorLoad == false)
                    return;
                double dListL, dListLung, dSpessEB, dRifiloLongMezzo;

                dListL = 0;
                dListLung = 0;
                dSpessEB = 0;
                dRifiloLongMezzo = 0;
                if (double.TryParse(txtLarg.Text, out dListL) == true)
                    dListL = System.Convert.ToDouble(txtLarg.Text);
                if (double.TryParse(txtLung.Text, out dListLung) == true)
                    dListLung = System.Convert.ToDouble(txtLung.Text);
                if (double.TryParse(txtSpes.Text, out dSpessEB) == true)
                    dSpessEB = System.Convert.ToDouble(txtSpes.Text);
                // An unparsable trim gets message 249 and both failure flags, as in the other
                // handlers.
                if (double.TryParse(txtRifiloLong.Text, out dRifiloLongMezzo) == true)
                    dRifiloLongMezzo = System.Convert.ToDouble(txtRifiloLong.Text);
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMessaggio);
                    System.Windows.Forms.MessageBox.Show(sMessaggio, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    AG_bEnter = true;
                    AG_bRifiloLong = true;
                    return;
                }

                if (BeamMainForm1 != null)
                {
                    if ((BeamMainForm1 != null) && (dListL > 0) && (dListLung > 0))
                    {
                        ////LINEA DA TERRA
                        ////Controlla se ci sta il taglio trasversale+Pretaglio in mezzo alle pinze.
                        ////Ogni taglio L taglio e T riparte da zero a meno di non metterli tutti sotto il lato T in tal caso bisogna sommare tutto.
                        double dDimMax = dRifiloLongMezzo;
                        // First pass: dDimMaxTemp is the running total starting at the trim,
                        // dDimMaxValori the largest total reached, and dDimMax ends as the larger
                        // of the trim and that maximum.
                        double dDimMaxTemp = dRifiloLongMezzo;
                        double dDimMaxValori = 0;
                        double dSpessLama = System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if ((grdTagli.Rows[i].Cells[0].Value != null) && (grdTagli.Rows[i].Cells[1].Value != null) && (grdTagli.Rows[i].Cells[2].Value != null))
                            {
                                //Somma tutte le L perchè DB12 le mette sempre sotto il lato Trasversale.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sQuotaLungo)
                                {
                                    // Adds repetitions times size plus one blade per repetition.
                                    // Example: trim 5, a resource-27 row of 500 repeated 2 times
                                    // and blade 4 give 5 + 1000 + 8 = 1013.
                                    dDimMaxTemp += (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));//siccome non è da terra devo sommare anche la lama
                                    if (dDimMaxTemp > dDimMaxValori)
                                    {
                                        dDimMaxValori = dDimMaxTemp;
                                    }
                                }
                                // A resource-21 row restarts the running total at the trim; the
                                // maximum already reached is kept.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sPretaglio)
                                {
                                    dDimMaxTemp = dRifiloLongMezzo;
                                }
                            }
                        }
                        if (dDimMaxValori > dDimMax)
                            dDimMax = dDimMaxValori;
                        // The blade is taken off only when rows raised the total above the trim,
                        // so with no matching rows the trim itself is compared. In the example
                        // 1013 - 4 = 1009, which fails against a length of 1000.
                        if (dDimMax > dRifiloLongMezzo)
                            dDimMax = dDimMax - dSpessLama;//tolgo l'ultima lama perchè se ho solo pretaglio e quota trasversale zero ci mette anche la prima lama

                        // Rounded to AG_nDecimaliDouble places on both sides and checked against
                        // the length, not the width.
                        if (System.Math.Round(dDimMax, BeamMainForm1.AG_nDecimaliDouble) > System.Math.Round(dListLung, BeamMainForm1.AG_nDecimaliDouble))
                        {
                            System.Windows.Forms.MessageBox.Show(sMessaggioLarg + dDimMax, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                            AG_bEnter = true;
                            AG_bRifiloLong = true;
                            return;
                        }
                        // Second pass: resource-22 rows are summed from the trim with no restart;
                        // dDimMaxValori stays 0 here, so dDimMax is the plain cumulative total.
                        dDimMax = dRifiloLongMezzo;
                        dDimMaxTemp = dRifiloLongMezzo;
                        dDimMaxValori = 0;
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if ((grdTagli.Rows[i].Cells[0].Value != null) && (grdTagli.Rows[i].Cells[1].Value != null) && (grdTagli.Rows[i].Cells[2].Value != null))
                            {
                                //Somma tutte le L perchè DB12 le mette sempre sotto il lato Trasversale.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sCaricoTrasversaleTot)
                                {
                                    dDimMax += (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));//siccome non è da terra devo sommare anche la lama
                                }
                            }
                        }
                        if (dDimMaxValori > dDimMax)
                            dDimMax = dDimMaxValori;
                        // Same single-blade deduction and rounded comparison against the length as
                        // the first pass; a value that fits both passes goes on to the preview
                        // update.
                        if (dDimMax > dRifiloLongMezzo)
                            dDimMax = dDimMax - dSpessLama;

                        if (System.Math.Round(dDimMax, BeamMainForm1.AG_nDecimaliDouble) > System.Math.Round(dListLung, BeamMainForm1.AG_nDecimaliDouble))
                        {
                            System.Windows.Forms.MessageBox.Show(sMessaggioLarg + dDimMax, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                            AG_bEnter = true;
                            AG_bRifiloLong = true;
                            return;
                        }

                        // From here the handler matches the pretaglio one: reload machine
                        // parameters, work out bUnicoPezzo, push all four trims and the frame size
                        // to prev, redraw, compare with the stored AG_sRifiloLong and record the
                        // accepted text for Escape.
                        BeamMainForm1.CaricaParametriMacchina();
                        bool bSemiAut = false;
                        if (dListL < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                            bSemiAut = true;
                        bool bUnicoPezzo = false;
                        if ((BeamMainForm1.btnTagli.Checked == false) || (bSemiAut == true))
                            bUnicoPezzo = true;
                        prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza,
                                            BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);
                        prev.SetFrameDimensions(dListL, dListLung, dSpessEB, bUnicoPezzo, BeamMainForm1.pinze);
                        Show(-1, false);
                        ShowIDPezzi();
                        if (Funzioni.Uguale(dRifiloLongMezzo, System.Convert.ToDouble(sValorePrec), 0.001) == false)//se dreamy ritorna un valore diverso di quello scritto lo forza nel raffronto.
                        {
                            AG_bModificaEditor = true;
                        }

                        AG_sRifiloLongPrec = txtRifiloLong.Text;
                    }
                }
            }
            catch (Exception ex1)
            {
                // Exceptions are only logged, tagged with this handler's name.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtRifiloLong_KeyUp-" + ex1.Message.ToString() + ex1.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Checks the trim from txtRifiloTrasversale in two passes; in each the limit starts at the
        /// panel width and is changed by resource-21 rows, and the test is made after every row
        /// rather than once after the loop.
        /// </summary>
        private void txtRifiloTrasversale_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if ((e.KeyCode != System.Windows.Forms.Keys.Return) && (e.KeyCode != System.Windows.Forms.Keys.Escape))
                    return;
                if (AG_bLettura == true)
                    return;
                if (AG_bEnter == true)
                {
                    AG_bEnter = false;
                    return;
                }
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    txtRifiloTrasversale.Text = AG_sRifiloTrasversalePrec;
                    return;
                }
                string sValorePrec = AG_sRifiloTrasversale;
                AG_bRifiloTrasversale = false;

                string sMessaggio = "";
                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sMessaggio);
                string sMessaggioLarg = sMessaggio;
                string sCaricoTrasversaleTot = "";
                string sBocciaTrasversale = "";
                string sBocciaTrasversaleLama = "";
                string sPretaglio = "";
                // Resource 22 restarts the running total, 28 adds to it in the first pass and 24
                // in the second, and 21 sets or reduces the limit.
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sCaricoTrasversaleTot);
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sBocciaTrasversale);
                Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sBocciaTrasversaleLama);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sPretaglio);

                if (AG_bEditorLoad == false)
                    return;
                double dListL, dListLung, dSpessEB, dRifiloLongMezzo;

                dListL = 0;
                dListLung = 0;
                dSpessEB = 0;
                dRifiloLongMezzo = 0;
                if (double.TryParse(txtLarg.Text, out dListL) == true)
                    dListL = System.Convert.ToDouble(txtLarg.Text);
                if (double.TryParse(txtLung.Text, out dListLung) == true)
                    dListLung = System.Convert.ToDouble(txtLung.Text);
                if (double.TryParse(txtSpes.Text, out dSpessEB) == true)
                    dSpessEB = System.Convert.ToDouble(txtSpes.Text);
                // The edited trim is parsed into dRifiloLongMezzo here; failure shows message 249
                // and sets both failure flags.
                if (double.TryParse(txtRifiloTrasversale.Text, out dRifiloLongMezzo) == true)
                    dRifiloLongMezzo = System.Convert.ToDouble(txtRifiloTrasversale.Text);
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMessaggio);
                    System.Windows.Forms.MessageBox.Show(sMessaggio, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    AG_bEnter = true;
                    AG_bRifiloTrasversale = true;
                    return;
                }

                if (BeamMainForm1 != null)
                {
                    if ((BeamMainForm1 != null) && (dListL > 0) && (dListLung > 0))
                    {
                        ////LINEA DA TERRA
                        ////Controlla se ci sta il taglio trasversale+Pretaglio in mezzo alle pinze.
                        ////Ogni taglio L taglio e T riparte da zero a meno di non metterli tutti sotto il lato T in tal caso bisogna sommare tutto.
                        double dDimMax = dRifiloLongMezzo;
                        // First pass: dDimMax restarts at the trim on each resource-22 row,
                        // dDimMaxTemp holds the largest total, and dMolt is the limit, beginning
                        // at the width.
                        double dDimMaxTemp = 0;
                        bool bSomma = false;//SOMMA TUTTI I VALORI NEGATIVI
                        double dMolt = dListL;
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if ((grdTagli.Rows[i].Cells[0].Value != null) && (grdTagli.Rows[i].Cells[1].Value != null) && (grdTagli.Rows[i].Cells[2].Value != null))
                            {
                                // A resource-21 row replaces the limit with its own column 1 size,
                                // not multiplied by repetitions, so groups after it are checked
                                // against that size instead of the width.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sPretaglio)
                                {
                                    dMolt = System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString());
                                }
                                //Somma tutte le L perchè DB12 le mette sempre sotto il lato Trasversale.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sCaricoTrasversaleTot)
                                {
                                    dDimMax = dRifiloLongMezzo;
                                }
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sBocciaTrasversaleLama)//Ultima indica il taglio da terra
                                {
                                    // Repetitions times size plus one blade per repetition is
                                    // added to the running total, and the maximum is tracked in
                                    // dDimMaxTemp.
                                    dDimMax += (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                                    bSomma = true;
                                    if (dDimMax > dDimMaxTemp)
                                    {
                                        dDimMaxTemp = dDimMax;
                                    }
                                }
                                if (bSomma == true)
                                    dDimMaxTemp = dDimMaxTemp - System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);//tolgo l'ultima lama perchè se ho solo pretaglio e quota trasversale zero ci mette anche la prima lama
                                // Because this test sits inside the loop, the first row at which
                                // the rounded maximum exceeds the rounded limit ends the handler
                                // with the error.
                                if (System.Math.Round(dDimMaxTemp, BeamMainForm1.AG_nDecimaliDouble) > System.Math.Round(dMolt, BeamMainForm1.AG_nDecimaliDouble))
                                {
                                    System.Windows.Forms.MessageBox.Show(sMessaggioLarg + dDimMaxTemp, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                                    AG_bEnter = true;
                                    AG_bRifiloTrasversale = true;
                                    return;
                                }
                            }
                        }
                        // The second pass starts from the same values and adds bUnaVolta, so the
                        // stored pretaglio trim is subtracted from the limit only once.
                        dDimMax = dRifiloLongMezzo;
                        dDimMaxTemp = 0;
                        bSomma = false;//SOMMA TUTTI I VALORI NEGATIVI
                        dMolt = dListL;
                        bool bUnaVolta = true;
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if ((grdTagli.Rows[i].Cells[0].Value != null) && (grdTagli.Rows[i].Cells[1].Value != null) && (grdTagli.Rows[i].Cells[2].Value != null))
                            {
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sPretaglio)
                                {
                                    // Each resource-21 row shrinks the limit by its full length,
                                    // repetitions times size plus blades, and the first one also
                                    // removes AG_sRifiloPretaglio. Example: width 1000, stored
                                    // trim 10 and one row of 200 repeated 2 times with blade 4
                                    // leave 1000 - 408 - 10 = 582.
                                    dMolt -= (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                                    if (bUnaVolta == true)
                                    {
                                        dMolt -= System.Convert.ToDouble(AG_sRifiloPretaglio);
                                        bUnaVolta = false;
                                    }
                                }
                                //Somma tutte le L perchè DB12 le mette sempre sotto il lato Trasversale.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sCaricoTrasversaleTot)
                                {
                                    dDimMax = dRifiloLongMezzo;
                                }
                                // In this pass resource-24 rows are the ones summed into the
                                // running total.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sBocciaTrasversale)//Ultima indica il taglio da terra
                                {
                                    dDimMax += (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                                    bSomma = true;
                                    if (dDimMax > dDimMaxTemp)
                                    {
                                        dDimMaxTemp = dDimMax;
                                    }
                                }
                                if (bSomma == true)
                                    dDimMaxTemp = dDimMaxTemp - System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);//tolgo l'ultima lama perchè se ho solo pretaglio e quota trasversale zero ci mette anche la prima lama
                                // Exceeding the limit after rounding is an error only when
                                // Funzioni.Uguale with tolerance 0.001 also reports the two values
                                // as not equal, so totals within that tolerance of the limit are
                                // accepted.
                                if (System.Math.Round(dDimMaxTemp, BeamMainForm1.AG_nDecimaliDouble) > System.Math.Round(dMolt, BeamMainForm1.AG_nDecimaliDouble))
                                {
                                    if (Funzioni.Uguale(dDimMaxTemp, dMolt, 0.001) == false)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sMessaggioLarg + dDimMaxTemp, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                                        AG_bEnter = true;
                                        AG_bRifiloTrasversale = true;
                                        return;
                                    }
                                }
                            }
                        }

                        // Reached only when neither pass found a row over its limit; the rest
                        // follows the pretaglio handler.
                        BeamMainForm1.CaricaParametriMacchina();
                        bool bSemiAut = false;
                        if (dListL < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                            bSemiAut = true;
                        bool bUnicoPezzo = false;
                        if ((BeamMainForm1.btnTagli.Checked == false) || (bSemiAut == true))
                            bUnicoPezzo = true;
                        prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza,
                                            BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);
                        prev.SetFrameDimensions(dListL, dListLung, dSpessEB, bUnicoPezzo, BeamMainForm1.pinze);
                        Show(-1, false);
                        ShowIDPezzi();
                        if (Funzioni.Uguale(dRifiloLongMezzo, System.Convert.ToDouble(sValorePrec), 0.001) == false)//se dreamy ritorna un valore diverso di quello scritto lo forza nel raffronto.
                        {
                            AG_bModificaEditor = true;
                        }

                        AG_sRifiloTrasversalePrec = txtRifiloTrasversale.Text;
                    }
                }
            }
            catch (Exception ex1)
            {
                // Exceptions are only logged, tagged with this handler's name.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtRifiloTrasversale_KeyUp-" + ex1.Message.ToString() + ex1.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Checks the trim from txtRifiloZeta in two passes where the limit dMolt is not a panel
        /// size but the column 1 size of the most recent limit-setting row, and 0 before one is
        /// seen.
        /// </summary>
        private void txtRifiloZeta_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if ((e.KeyCode != System.Windows.Forms.Keys.Return) && (e.KeyCode != System.Windows.Forms.Keys.Escape))
                    return;
                if (AG_bLettura == true)
                    return;
                if (AG_bEnter == true)
                {
                    AG_bEnter = false;
                    return;
                }
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    txtRifiloZeta.Text = AG_sRifiloZetaPrec;
                    return;
                }
                string sValorePrec = AG_sRifiloZeta;
                AG_bRifiloZeta = false;

                string sMessaggio = "";
                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sMessaggio);
                string sMessaggioLarg = sMessaggio;
                string sCaricoTrasversaleTot = "";
                string sQuotaLungo = "";
                string sCaricoTrasversaleTotConz = "";
                string sQuotaLungoConz = "";
                string sQuotaTrasvConz = "";
                string sCarTrasvConz="";
                // First pass: resource 22 sets the limit, 24 restarts the total and 25 is summed.
                // Second pass: 24 sets the limit, 25 restarts and 26 is summed.
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sCaricoTrasversaleTot);
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sQuotaLungo);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sQuotaLungoConz);
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sCaricoTrasversaleTotConz);
                Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sQuotaTrasvConz);
                Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out sCarTrasvConz);
                if (AG_bEditorLoad == false)
                    return;
                double dListL, dListLung, dSpessEB, dRifiloLongMezzo;

                dListL = 0;
                dListLung = 0;
                dSpessEB = 0;
                dRifiloLongMezzo = 0;
                if (double.TryParse(txtLarg.Text, out dListL) == true)
                    dListL = System.Convert.ToDouble(txtLarg.Text);
                if (double.TryParse(txtLung.Text, out dListLung) == true)
                    dListLung = System.Convert.ToDouble(txtLung.Text);
                if (double.TryParse(txtSpes.Text, out dSpessEB) == true)
                    dSpessEB = System.Convert.ToDouble(txtSpes.Text);
                if (double.TryParse(txtRifiloZeta.Text, out dRifiloLongMezzo) == true)
                    dRifiloLongMezzo = System.Convert.ToDouble(txtRifiloZeta.Text);
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sMessaggio);
                    System.Windows.Forms.MessageBox.Show(sMessaggio, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    AG_bEnter = true;
                    AG_bRifiloZeta = true;
                    return;
                }

                if (BeamMainForm1 != null)
                {
                    if ((BeamMainForm1 != null) && (dListL > 0) && (dListLung > 0))
                    {
                        ////LINEA DA TERRA ZETA
                        ////Controlla se ci sta il taglio trasversale+Pretaglio in mezzo alle pinze.
                        ////Ogni taglio L taglio e T riparte da zero a meno di non metterli tutti sotto il lato T in tal caso bisogna sommare tutto.
                        double dDimMax = dRifiloLongMezzo;
                        // First pass state: running total from the trim, limit 0 and no group to
                        // check yet.
                        double dDimMaxTemp = 0;
                        bool bSomma = false;//SOMMA TUTTI I VALORI NEGATIVI
                        double dMolt = 0;
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if ((grdTagli.Rows[i].Cells[0].Value != null) && (grdTagli.Rows[i].Cells[1].Value != null) && (grdTagli.Rows[i].Cells[2].Value != null))
                            {
                                // A resource-22 row sets the limit to its column 1 size and clears
                                // bSomma, so no error can be raised until a summed row follows.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sCaricoTrasversaleTot)
                                {
                                    dMolt = System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString());
                                    bSomma = false;
                                }
                                // A resource-24 row restarts the running total at the trim and
                                // also clears bSomma.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sCaricoTrasversaleTotConz)
                                {
                                    dDimMax = dRifiloLongMezzo;
                                    bSomma = false;
                                }
                                //Somma tutte le L perchè DB12 le mette sempre sotto il lato Trasversale.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sQuotaTrasvConz)
                                {
                                    // Adds repetitions times size plus a blade per repetition;
                                    // bSomma marks that the current group now has something to
                                    // check.
                                    dDimMax += (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()) + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));//siccome non è da terra devo sommare anche la lama
                                    bSomma = true;
                                }
                                // dAcc is the running total, less one blade when it is above the
                                // trim. Example: limit 300 from a resource-22 row, trim 10 and a
                                // resource-25 row of 100 repeated 2 times with blade 4 give 10 +
                                // 208 - 4 = 214, which fits.
                                double dAcc = dDimMax;
                                if (dDimMaxTemp > dAcc)
                                    dAcc = dDimMaxTemp;
                                if (dAcc > dRifiloLongMezzo)
                                    dAcc -= System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);//tolgo l'ultima lama perchè se ho solo pretaglio e quota trasversale zero ci mette anche la prima lama
                                // Compared after every row, rounded to AG_nDecimaliDouble places;
                                // while bSomma is false nothing is checked.
                                if ((bSomma == true) && (System.Math.Round(dAcc, BeamMainForm1.AG_nDecimaliDouble) > System.Math.Round(dMolt, BeamMainForm1.AG_nDecimaliDouble)))
                                {
                                    System.Windows.Forms.MessageBox.Show(sMessaggioLarg + dAcc, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                                    AG_bEnter = true;
                                    AG_bRifiloZeta = true;
                                    return;
                                }
                            }
                        }
                        ////LINEA DA TERRA " ZETA
                        dDimMax = dRifiloLongMezzo;
                        // Second pass: the largest summed total is kept in dDimMaxTemp across the
                        // whole grid, not per group.
                        dDimMaxTemp = 0;
                        bSomma = false;//SOMMA TUTTI I VALORI NEGATIVI
                        dMolt = 0;
                        for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                        {
                            if ((grdTagli.Rows[i].Cells[0].Value != null) && (grdTagli.Rows[i].Cells[1].Value != null) && (grdTagli.Rows[i].Cells[2].Value != null))
                            {
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sCaricoTrasversaleTotConz)
                                {
                                    dMolt = System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString());
                                    bSomma = false;
                                }
                                //Somma tutte le L perchè DB12 le mette sempre sotto il lato Trasversale.
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sQuotaTrasvConz)
                                {
                                    dDimMax = dRifiloLongMezzo;
                                    bSomma = false;
                                }
                                if (grdTagli.Rows[i].Cells[0].Value.ToString() == sCarTrasvConz)
                                {
                                    dDimMax += (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()) + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));//siccome non è da terra devo sommare anche la lama
                                    bSomma = true;
                                    if (dDimMax > dDimMaxTemp)
                                    {
                                        dDimMaxTemp = dDimMax;
                                    }
                                }
                                // Here the compared value is the largest total so far, less one
                                // blade once a row has been summed in the current group.
                                double dAcc = dDimMaxTemp;
                                if (bSomma == true)
                                    dAcc -= System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);//tolgo l'ultima lama perchè se ho solo pretaglio e quota trasversale zero ci mette anche la prima lama
                                if ((bSomma == true) && (System.Math.Round(dAcc, BeamMainForm1.AG_nDecimaliDouble) > System.Math.Round(dMolt, BeamMainForm1.AG_nDecimaliDouble)))
                                {
                                    System.Windows.Forms.MessageBox.Show(sMessaggioLarg + dAcc, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                                    AG_bEnter = true;
                                    AG_bRifiloZeta = true;
                                    return;
                                }
                            }
                        }
                        // Reached only when both passes passed; the preview update and
                        // modified-flag test match the other handlers, using AG_sRifiloZeta as the
                        // reference.
                        BeamMainForm1.CaricaParametriMacchina();
                        bool bSemiAut = false;
                        if (dListL < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                            bSemiAut = true;
                        bool bUnicoPezzo = false;
                        if ((BeamMainForm1.btnTagli.Checked == false) || (bSemiAut == true))
                            bUnicoPezzo = true;
                        prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama, BeamMainForm1.AG_sSolcoLarghezza,
                                            BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);
                        prev.SetFrameDimensions(dListL, dListLung, dSpessEB, bUnicoPezzo, BeamMainForm1.pinze);
                        Show(-1, false);
                        ShowIDPezzi();
                        if (Funzioni.Uguale(dRifiloLongMezzo, System.Convert.ToDouble(sValorePrec), 0.001) == false)//se dreamy ritorna un valore diverso di quello scritto lo forza nel raffronto.
                        {
                            AG_bModificaEditor = true;
                        }

                        AG_sRifiloZetaPrec = txtRifiloZeta.Text;
                    }
                }
            }
            catch (Exception ex1)
            {
                // Exceptions are only logged, tagged with this handler's name.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtRifiloZeta_KeyUp-" + ex1.Message.ToString() + ex1.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Keeps AG_sRifiloCodaInit, held as "1" or "0", in step with chkRifiloCoda, and calls
        /// AggiornaTrasversali and redraws when they differ.
        /// </summary>
        private void chkRifiloCoda_CheckedChanged(object sender, EventArgs e)
        {
            if (BeamMainForm1 != null)
            {
                // With AG_sTagliRipetuti equal to "2" the box cannot be cleared: unchecking it
                // checks it again and stores "1". Setting Checked raises CheckedChanged again
                // before AG_sRifiloCodaInit is assigned, so if the stored value was "0" the nested
                // call runs the refresh below whenever its EDITOR or AG_bPrimaVoltaSemiAut
                // condition holds.
                if (BeamMainForm1.AG_sTagliRipetuti == "2")
                {
                    if (chkRifiloCoda.Checked == false)
                    {
                        chkRifiloCoda.Checked = true;
                        AG_sRifiloCodaInit = "1";
                        return;
                    }
                }
                // Changes are applied only when AG_sSplitInPresa is "EDITOR" or while
                // AG_bPrimaVoltaSemiAut is set; otherwise the box changes without touching the
                // stored value or the views.
                if ((BeamMainForm1.AG_sSplitInPresa == "EDITOR") || (AG_bPrimaVoltaSemiAut == true))
                {
                    // Acts only when the box and the stored string disagree, so a repeated event
                    // with no real change does nothing; a stored value other than "0" or "1" never
                    // matches either case.
                    if (((AG_sRifiloCodaInit == "1") && (chkRifiloCoda.Checked == false)) || ((AG_sRifiloCodaInit == "0") && (chkRifiloCoda.Checked == true)))
                    {
                        if (chkRifiloCoda.Checked == false)
                        {
                            AG_sRifiloCodaInit = "0";
                        }
                        else
                        {
                            AG_sRifiloCodaInit = "1";
                        }
                        // The stored value is updated before AggiornaTrasversali and the redraw
                        // run.
                        AggiornaTrasversali();
                        Show(-1, false);
                        ShowIDPezzi();
                        // The editor is marked modified only when AG_sTagliRipetuti is not "2" and
                        // AG_bTipoTagli is false.
                        if ((BeamMainForm1.AG_sTagliRipetuti != "2") && (BeamMainForm1.AG_bTipoTagli == false))
                        {
                            AG_bModificaEditor = true;
                        }
                        // AG_bPrimaVoltaSemiAut is cleared after the first applied change, so from
                        // then on only the EDITOR setting lets changes through.
                        AG_bPrimaVoltaSemiAut = false;
                    }
                }
            }
        }
    }
}
