/*
 * Validates the panel's width, length, thickness, cut speed and panel count as the user edits them
 * in the editor, and redraws the preview when a width or length check passes. Most handlers first
 * return in read mode (AG_bLettura) or before AG_bEditorLoad is set, then parse the dimension
 * textboxes and compare rounded values with limits read from BeamMainForm1. The width and length
 * checks also sum rows of grdTagli, grouped by the label in column 0, and compare the largest
 * total with the panel size. A failing check shows a localized message and sets that field's error
 * flag (AG_bDimX, AG_bDimY, AG_bVelTaglio, AG_bNumPann or AG_bSpessore). KeyUp handlers also set
 * AG_bEnter, which turns the next Enter or Escape key-up into a no-op. Accepted changes set
 * AG_bModificaEditor and store the text in a *Prec field, which Escape restores.
 */
#region using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Media;
using System.Data.SqlClient;

using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;

#endregion

namespace BeamBoard
{
    public partial class Editor : System.Windows.Forms.UserControl
    {
        #region Methods

        /// <summary>
        /// Rechecks the width in txtLarg against the machine maximum and against the widest
        /// accumulated run of cuts in grdTagli, then passes trims and frame dimensions to prev and
        /// redraws. It is public, takes no key event and does not touch AG_bEnter or any *Prec
        /// field. On a cut overflow it sets AG_bDimX, which makes later calls stop at the second
        /// guard.
        /// </summary>
        public void txtLargAggiorna()
        {
            try
            {
                // Read mode skips every check and leaves all flags as they are.
                if (AG_bLettura == true)
                {
                    return;
                }

                // While a previous cut overflow is flagged in AG_bDimX, no recheck is made and the
                // preview is not touched.
                if (AG_bDimX == true)
                {
                    return;
                }

                // The stored width is captured before parsing so that the change test at the end
                // compares the new width with it.
                string sPrecLarghezzaPannello = AG_sLarghezzaPannello;
                AG_bDimX = false;

                string sLarghezzaMaxPannello = "";
                // This localized text is the prefix of both width error messages; the limit or the
                // computed total is appended to it directly.
                Funzioni.RisorsaStringa(41, BeamMainForm1.AG_sLingua, out sLarghezzaMaxPannello);

				string sRifili = "";
				string sRifiliLong = "";
                string sRifiliTrasv = "";

				// Column 0 of each grdTagli row is compared with these three localized labels by
				// exact string equality, so a row whose label text differs in any way counts
				// toward no total.
				Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sRifili);
				Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sRifiliLong);
				Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sRifiliTrasv);

                // The resources above are fetched even while the editor is still loading, because
                // this guard comes after them.
                if (AG_bEditorLoad == false)
                {
                    return;
                }

                // The parsed values stay 0 when their text does not parse, which leads to the
                // silent <= 0 returns below for width and length.
                double dLarghezza = 0d;
                double dLunghezza = 0d;
                double dSpessore = 0d;

                if (System.Double.TryParse(txtLarg.Text, out dLarghezza) == true)
                {
                    dLarghezza = System.Convert.ToDouble(txtLarg.Text);
                }

                if (System.Double.TryParse(txtLung.Text, out dLunghezza) == true)
                {
                    dLunghezza = System.Convert.ToDouble(txtLung.Text);
                }

                // Thickness has no guard, so an unparsable value reaches SetFrameDimensions as 0.
                if (System.Double.TryParse(txtSpes.Text, out dSpessore) == true)
                {
                    dSpessore = System.Convert.ToDouble(txtSpes.Text);
                }

                // With no BeamMainForm1, nothing after the parsing runs.
                if (BeamMainForm1 != null)
                {
                    // A zero or negative width or length ends the update without a message.
                    if (dLarghezza <= 0)
                    {
                        return;
                    }

                    if (dLunghezza <= 0)
                    {
                        return;
                    }

                    // Called before any limit field of BeamMainForm1 is read in the checks below.
                    BeamMainForm1.CaricaParametriMacchina();

                    bool bAttivaMin = false;

                    // Example: with AG_sDistanzaMinimaPinze at 300 and a width of 250, bAttivaMin
                    // becomes true.
                    if (dLarghezza < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    {
                        bAttivaMin = true;
                    }

                    bool bInterrottoMin = false;

                    // bInterrottoMin is true when btnTagli is unchecked or the width is below the
                    // minimum distance. It is passed to SetFrameDimensions together with
                    // BeamMainForm1.pinze.
                    if (BeamMainForm1.btnTagli.Checked == false || bAttivaMin == true)
                    {
                        bInterrottoMin = true;
                    }

                    // Both sides are rounded to AG_nDecimaliDouble decimals, so only a difference
                    // visible at that precision fails. With 2 decimals, 2800.004 against a limit
                    // of 2800 rounds to 2800.00 and passes. This message appends the limit, not
                    // the entered width.
                    if (Math.Round(dLarghezza, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(System.Convert.ToDouble(BeamMainForm1.AG_sLarghezzaMaxPannello), BeamMainForm1.AG_nDecimaliDouble))
                    {
                        System.Windows.Forms.MessageBox.Show(sLarghezzaMaxPannello + BeamMainForm1.AG_sLarghezzaMaxPannello, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }

                    // dCalcTotTRasv is the running total of the current run of cuts and
                    // dMaxCalcTotTRasv the largest total reached. bTagliPrimaBordatura records
                    // whether any sRifiliTrasv or sRifiliLong row has been counted yet.
                    double dCalcTotTRasv = System.Convert.ToDouble(this.AG_sRifiloTrasversale);
                    double dMaxCalcTotTRasv = 0d;
                    bool bTagliPrimaBordatura = false;
                    // The Count - 1 bound leaves the last grid row out of the sums.
                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {

                        // Rows with a null in any of the first three cells are skipped entirely.
                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            // Only the first row labelled sRifiliTrasv restarts the total from
                            // AG_sRifiloPretaglio. Later rows with this label keep adding to the
                            // current total unless an sRifili row has reset it.
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifiliTrasv)
                            {
                                if (bTagliPrimaBordatura == false)
                                {
                                    dCalcTotTRasv = System.Convert.ToDouble(this.AG_sRifiloPretaglio);
                                }

                                // Each counted row adds cell 1 times cell 2, plus one blade
                                // thickness per unit of cell 2. Example: AG_sRifiloPretaglio 5,
                                // blade 4, row 100 x 2 gives 5 + 200 + 8 = 213, which becomes the
                                // maximum.
                                dCalcTotTRasv = dCalcTotTRasv + (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                                bTagliPrimaBordatura = true;

                                if (dCalcTotTRasv > dMaxCalcTotTRasv)
                                {
                                    dMaxCalcTotTRasv = dCalcTotTRasv;
                                }

                            }
                            // Rows labelled sRifiliLong add to the same running total. Continuing
                            // the example, a row 50 x 1 gives 213 + 50 + 4 = 267, the new maximum.
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifiliLong)
                            {
                                dCalcTotTRasv = dCalcTotTRasv + (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                                bTagliPrimaBordatura = true;

                                if (dCalcTotTRasv > dMaxCalcTotTRasv)
                                {
                                    dMaxCalcTotTRasv = dCalcTotTRasv;
                                }
                            }
                            // A row labelled sRifili restarts the running total from
                            // AG_sRifiloTrasversale and leaves the maximum as it is, so the rows
                            // after it begin a new run.
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifili)
                            {
                                dCalcTotTRasv = System.Convert.ToDouble(this.AG_sRifiloTrasversale);
                            }
                        }

                    }

                    // One blade thickness is taken off the maximum once any row has been counted.
                    // In the example, 267 - 4 = 263 is compared with the width.
                    if (bTagliPrimaBordatura == true)
                    {
                        dMaxCalcTotTRasv = dMaxCalcTotTRasv - System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                    }

                    //se il totale dei tagli trasversali supera la larghezza del pannello lancio il messaggio
                    if (Math.Round(dMaxCalcTotTRasv, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dLarghezza, BeamMainForm1.AG_nDecimaliDouble))
                    {
                        // The flag is set before the message. It stops the preview refresh in the
                        // length handlers and makes this method return at its second guard on
                        // later calls.
                        AG_bDimX = true;

                        // This message shows the computed maximum after the prefix, not the
                        // machine limit.
                        System.Windows.Forms.MessageBox.Show(sLarghezzaMaxPannello + dMaxCalcTotTRasv, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }


                    // The preview is rebuilt only when no length overflow is flagged in AG_bDimY.
                    // Trim and blade values go to prev as raw textbox text, while the dimensions
                    // go as the parsed doubles.
                    if (this.AG_bDimY == false)
                    {
                        prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama,
                                           BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);
                        prev.SetFrameDimensions(dLarghezza, dLunghezza, dSpessore, bInterrottoMin, BeamMainForm1.pinze);
                        // Show(-1, false) and ShowIDPezzi run only after both prev setters have
                        // received the current values.
                        this.Show(-1, false);

                        this.ShowIDPezzi();


                        // AG_bModificaEditor is set only when Funzioni.Uguale, given a tolerance
                        // of 0.001, reports that the width differs from the value captured at
                        // entry. A non-numeric stored width throws here into the catch.
                        if (Funzioni.Uguale(dLarghezza, System.Convert.ToDouble(sPrecLarghezzaPannello), 0.001) == false)
                        {
                            this.AG_bModificaEditor = true;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtLargAggiorna-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles Enter and Escape in the length box. Escape restores AG_sLungPrec; Enter
        /// validates the length against the machine maximum and the accumulated cuts in grdTagli,
        /// then refreshes the preview. Every failing check sets both AG_bEnter and AG_bDimY before
        /// returning, and AG_sLungPrec changes only after a successful refresh.
        /// </summary>
        private void txtLung_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Any other key returns at once, so typing does not trigger validation.
                if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)
                {
                    return;
                }

                if (AG_bLettura == true)
                {
                    return;
                }

                // After an error message AG_bEnter is set, so the first Enter or Escape key-up
                // that follows only clears it and returns. It neither restores nor revalidates.
                if (AG_bEnter == true)
                {
                    AG_bEnter = false;
                    return;
                }

                // Escape puts back the last accepted length text and skips every check; AG_bDimY
                // keeps its current value.
                if (e.KeyCode == Keys.Escape)
                {
                    txtLung.Text = AG_sLungPrec;
                    return;
                }

                string sPrecLungPannello = AG_sLunghezzaPannello;
                // The flag is cleared here and set again by each failing check below, so
                // txtLungAggiorna can run again after a successful Enter.
                AG_bDimY = false;

                string sLunghezzaMaxPannello = "";
                Funzioni.RisorsaStringa(42, BeamMainForm1.AG_sLingua, out sLunghezzaMaxPannello);

                string sRifili = "";
                string sRifiliLong = "";
                string sRifiliTrasv = "";
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sRifili);
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sRifiliLong);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sRifiliTrasv);

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                double dLarghezza = 0d;
                double dLunghezza = 0d;
                double dSpessore = 0d;

                if (System.Double.TryParse(txtLarg.Text, out dLarghezza) == true)
                {
                    dLarghezza = System.Convert.ToDouble(txtLarg.Text);
                }


                // Unlike width and thickness, an unparsable length is reported. The message text
                // is replaced by resource 249 and shown alone, and both flags are set.
                if (System.Double.TryParse(txtLung.Text, out dLunghezza) == true)
                {
                    dLunghezza = System.Convert.ToDouble(txtLung.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sLunghezzaMaxPannello);
                    System.Windows.Forms.MessageBox.Show(sLunghezzaMaxPannello, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bEnter = true;
                    AG_bDimY = true;
                    return;
                }


                if (System.Double.TryParse(txtSpes.Text, out dSpessore) == true)
                {
                    dSpessore = System.Convert.ToDouble(txtSpes.Text);
                }

                if (BeamMainForm1 != null)
                {
                    // A parse that failed for width still stops here silently.
                    if (dLarghezza <= 0)
                    {
                        return;
                    }

                    if (dLunghezza <= 0)
                    {
                        return;
                    }

                    // Called before the length limit and blade thickness are read.
                    BeamMainForm1.CaricaParametriMacchina();

                    bool bAttivaMin = false;

                    if (dLarghezza < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    {
                        bAttivaMin = true;
                    }

                    bool bInterrottoMin = false;

                    if (BeamMainForm1.btnTagli.Checked == false || bAttivaMin == true)
                    {
                        bInterrottoMin = true;
                    }

                    // The length and AG_sLunghezzaMaxPannello are both rounded to
                    // AG_nDecimaliDouble decimals. The message appends the limit to the localized
                    // prefix.
                    if (Math.Round(dLunghezza, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(System.Convert.ToDouble(BeamMainForm1.AG_sLunghezzaMaxPannello), BeamMainForm1.AG_nDecimaliDouble))
                    {
                        System.Windows.Forms.MessageBox.Show(sLunghezzaMaxPannello + BeamMainForm1.AG_sLunghezzaMaxPannello, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AG_bEnter = true;
                        AG_bDimY = true;
                        return;
                    }


                    // Both totals start from AG_sRifiloLong. dCalcTotTLong accumulates every
                    // sRifili row over the whole grid. dCalcTotTRasv accumulates sRifiliLong rows
                    // and restarts at each sRifiliTrasv row, and its peak is kept in
                    // dMaxCalcTotTRasv.
                    double dCalcTotTLong = System.Convert.ToDouble(this.AG_sRifiloLong);
                    double dCalcTotTRasv = System.Convert.ToDouble(this.AG_sRifiloLong);
                    double dMaxCalcTotTRasv = 0d;
                    // As in the width check, the last grid row is excluded and rows with a null
                    // cell are skipped.
                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {

                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifiliLong)
                            {
                                // Each matching row adds cell 1 times cell 2 plus the blade
                                // thickness times cell 2. Example with AG_sRifiloLong 10 and blade
                                // 4: a row 300 x 1 gives 10 + 300 + 4 = 314.
                                dCalcTotTRasv = dCalcTotTRasv + (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                                if (dCalcTotTRasv > dMaxCalcTotTRasv)
                                {
                                    dMaxCalcTotTRasv = dCalcTotTRasv;
                                }
                            }
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifiliTrasv)
                            {
                                // A row labelled sRifiliTrasv starts a new run for dCalcTotTRasv
                                // without lowering the stored peak.
                                dCalcTotTRasv = System.Convert.ToDouble(this.AG_sRifiloLong);
                            }
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifili)
                            {
                                // Continuing the example, a row labelled sRifili with 200 x 3
                                // gives 10 + 600 + 12 = 622.
                                dCalcTotTLong = dCalcTotTLong + (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                            }
                        }


                    }

                    // The larger of the two results is kept. In the example, 622 is greater than
                    // the peak of 314, so it stays.
                    if (dMaxCalcTotTRasv > dCalcTotTLong)
                    {
                        dCalcTotTLong = dMaxCalcTotTRasv;
                    }

                    // The blade is subtracted only when the total exceeds the starting trim, so an
                    // empty grid compares AG_sRifiloLong itself with the length. In the example,
                    // 622 - 4 = 618.
                    if (dCalcTotTLong > System.Convert.ToDouble(this.AG_sRifiloLong))
                    {
                        dCalcTotTLong = dCalcTotTLong - System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                    }
                    //se il totale dei tagli longitudinali supera la lunghezza del pannello lancio il messaggio
                    if (Math.Round(dCalcTotTLong, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dLunghezza, BeamMainForm1.AG_nDecimaliDouble))
                    {
                        // The computed total, not the machine limit, follows the prefix in this
                        // message.
                        System.Windows.Forms.MessageBox.Show(sLunghezzaMaxPannello + dCalcTotTLong, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AG_bEnter = true;
                        AG_bDimY = true;
                        return;
                    }


                    // While a width overflow is flagged in AG_bDimX, the refresh is skipped and
                    // AG_sLungPrec keeps its earlier value, even though the length passed every
                    // check.
                    if (AG_bDimX == false)
                    {
                        prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama,
                                           BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);
                        prev.SetFrameDimensions(dLarghezza, dLunghezza, dSpessore, bInterrottoMin, BeamMainForm1.pinze);
                        this.Show(-1, false);

                        this.ShowIDPezzi();

                        // A change beyond the 0.001 tolerance marks the editor as modified.
                        if (Funzioni.Uguale(dLunghezza, System.Convert.ToDouble(sPrecLungPannello), 0.001) == false)
                        {
                            this.AG_bModificaEditor = true;
                        }

                        // The accepted text becomes the value that the next Escape restores.
                        AG_sLungPrec = txtLung.Text;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged with the handler name and swallowed. AG_bEnter is not set
                // on this path.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtLung_KeyUp-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Runs the same length checks and cut totals as txtLung_KeyUp, without key handling. It
        /// returns early while AG_bDimY is set, reports nothing for an unparsable length, sets
        /// AG_bDimY only on a cut overflow and never updates AG_sLungPrec.
        /// </summary>
        public void txtLungAggiorna()
        {
            try
            {
                if (AG_bLettura == true)
                {
                    return;
                }

                // A flagged length overflow makes each call return here until the flag is cleared,
                // for example by txtLung_KeyUp, which clears it before its own checks.
                if (AG_bDimY == true)
                {
                    return;
                }

                // The stored length is captured for the change test at the end.
                string sPrecLunghezzaPannello = AG_sLunghezzaPannello;
                AG_bDimY = false;

                string sLunghezzaMaxPannello = "";
                Funzioni.RisorsaStringa(42, BeamMainForm1.AG_sLingua, out sLunghezzaMaxPannello);

                string sRifili = "";
                string sRifiliLong = "";
                string sRifiliTrasv = "";
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sRifili);
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sRifiliLong);
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sRifiliTrasv);

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                double dLarghezza = 0d;
                double dLunghezza = 0d;
                double dSpessore = 0d;

                if (System.Double.TryParse(txtLarg.Text, out dLarghezza) == true)
                {
                    dLarghezza = System.Convert.ToDouble(txtLarg.Text);
                }

                // A length that does not parse stays 0 and ends at the guard below without a
                // message, unlike in the key handler.
                if (System.Double.TryParse(txtLung.Text, out dLunghezza) == true)
                {
                    dLunghezza = System.Convert.ToDouble(txtLung.Text);
                }

                if (System.Double.TryParse(txtSpes.Text, out dSpessore) == true)
                {
                    dSpessore = System.Convert.ToDouble(txtSpes.Text);
                }

                if (BeamMainForm1 != null)
                {
                    if (dLarghezza <= 0)
                    {
                        return;
                    }

                    if (dLunghezza <= 0)
                    {
                        return;
                    }

                    // Called before the length limit and blade thickness are read.
                    BeamMainForm1.CaricaParametriMacchina();

                    bool bAttivaMin = false;

                    if (dLarghezza < System.Convert.ToDouble(BeamMainForm1.AG_sDistanzaMinimaPinze))
                    {
                        bAttivaMin = true;
                    }

                    bool bInterrottoMin = false;

                    if (BeamMainForm1.btnTagli.Checked == false || bAttivaMin == true)
                    {
                        bInterrottoMin = true;
                    }

                    // Exceeding the machine maximum shows the limit but leaves AG_bDimY unset, so
                    // the next call checks again.
                    if (Math.Round(dLunghezza, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(System.Convert.ToDouble(BeamMainForm1.AG_sLunghezzaMaxPannello), BeamMainForm1.AG_nDecimaliDouble))
                    {
                        System.Windows.Forms.MessageBox.Show(sLunghezzaMaxPannello + BeamMainForm1.AG_sLunghezzaMaxPannello, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }

                    // Same accumulation as in txtLung_KeyUp: sRifili rows sum into dCalcTotTLong,
                    // and sRifiliLong rows form runs that restart at sRifiliTrasv rows. The larger
                    // result, less one blade when it exceeds AG_sRifiloLong, is compared with the
                    // length.
                    double dCalcTotTLong = System.Convert.ToDouble(this.AG_sRifiloLong);
                    double dCalcTotTRasv = System.Convert.ToDouble(this.AG_sRifiloLong);
                    double dMaxCalcTotTRasv = 0d;
                    for (int i = 0; i < grdTagli.Rows.Count - 1; i++)
                    {

                        if (grdTagli.Rows[i].Cells[0].Value != null && grdTagli.Rows[i].Cells[1].Value != null && grdTagli.Rows[i].Cells[2].Value != null)
                        {
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifiliLong)
                            {
                                dCalcTotTRasv = dCalcTotTRasv + (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                                if (dCalcTotTRasv > dMaxCalcTotTRasv)
                                {
                                    dMaxCalcTotTRasv = dCalcTotTRasv;
                                }
                            }
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifiliTrasv)
                            {
                                dCalcTotTRasv = System.Convert.ToDouble(this.AG_sRifiloLong);
                            }
                            if (grdTagli.Rows[i].Cells[0].Value.ToString() == sRifili)
                            {
                                dCalcTotTLong = dCalcTotTLong + (System.Convert.ToDouble(grdTagli.Rows[i].Cells[1].Value.ToString()) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString())) + + (System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama) * System.Convert.ToDouble(grdTagli.Rows[i].Cells[2].Value.ToString()));
                            }
                        }


                    }

                    if (dMaxCalcTotTRasv > dCalcTotTLong)
                    {
                        dCalcTotTLong = dMaxCalcTotTRasv;
                    }

                    if (dCalcTotTLong > System.Convert.ToDouble(this.AG_sRifiloLong))
                    {
                        dCalcTotTLong = dCalcTotTLong - System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                    }
                   //se il totale dei tagli longitudinali supera la lunghezza del pannello lancio il messaggio
                    if (Math.Round(dCalcTotTLong, BeamMainForm1.AG_nDecimaliDouble) > Math.Round(dLunghezza, BeamMainForm1.AG_nDecimaliDouble))
                    {
                        // Setting AG_bDimY makes the next call return at the second guard and
                        // blocks the preview refresh in txtLargAggiorna.
                        AG_bDimY = true;

                        System.Windows.Forms.MessageBox.Show(sLunghezzaMaxPannello + dCalcTotTLong, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }


                    // The preview is rebuilt only while no width overflow is flagged.
                    if (AG_bDimX == false)
                    {
                        prev.SetRifiliLama(txtRifiloPretaglio.Text, txtRifiloLong.Text, txtRifiloTrasversale.Text, txtRifiloZeta.Text, BeamMainForm1.AG_sSpessoreLama,
                                           BeamMainForm1.AG_sSolcoLarghezza, BeamMainForm1.AG_sSolcoProf, BeamMainForm1.AG_sSolcoCorrez, BeamMainForm1.AG_sFinestraCorrez);
                        prev.SetFrameDimensions(dLarghezza, dLunghezza, dSpessore, bInterrottoMin, BeamMainForm1.pinze);
                        this.Show(-1, false);

                        this.ShowIDPezzi();

                        // Only a change beyond the 0.001 tolerance marks the editor as modified.
                        if (Funzioni.Uguale(dLunghezza, System.Convert.ToDouble(sPrecLunghezzaPannello), 0.001) == false)
                        {
                            this.AG_bModificaEditor = true;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are logged with the method name and swallowed.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtLungAggiorna-" + e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }



        /// <summary>
        /// Checks the cut speed when focus leaves txtVelTaglio. Non-numeric text shows a message,
        /// sets AG_bVelTaglio and sets Cancel, which keeps focus in the box. A numeric value clears
        /// the flag and marks the editor modified if it differs from AG_sVelTaglio.
        /// </summary>
        private void txtVelTaglio_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (AG_bLettura == true)
                {
                    return;
                }

                double dVelTaglio = 0d;

                // The parse comes before the load check, so a bad value is rejected even while the
                // editor is loading.
                if (System.Double.TryParse(txtVelTaglio.Text, out dVelTaglio) == true)
                {
                    dVelTaglio = System.Convert.ToDouble(txtVelTaglio.Text);
                }
                else
                {
                    string sVelTaglio = "";
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sVelTaglio);
                    System.Windows.Forms.MessageBox.Show(sVelTaglio, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // Only this failure path sets the flag and cancels; later exceptions do not
                    // cancel.
                    AG_bVelTaglio = true;

                    e.Cancel = true;

                    return;
                }

                // No positive width or length is required here, unlike in the other handlers.
                string sPrecVelTaglio = AG_sVelTaglio;
                AG_bVelTaglio = false;

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                if (BeamMainForm1 != null)
                {
                    // A non-numeric stored AG_sVelTaglio throws here into the catch. The textbox
                    // value still stands, because Cancel stays false.
                    if (Funzioni.Uguale(dVelTaglio, System.Convert.ToDouble(sPrecVelTaglio), 0.001) == false)
                    {
                        this.AG_bModificaEditor = true;
                    }

                    // This is the value that Escape in txtVelTaglio_KeyUp restores.
                    AG_sVelTaglioPrec = txtVelTaglio.Text;
                }

            }
            catch (System.Exception ex)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtVelTaglio_Validating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Enter and Escape handling for the cut speed, with the same AG_bEnter and escape-restore
        /// pattern as txtLung_KeyUp. Enter needs a numeric speed and a positive width and length
        /// before AG_sVelTaglioPrec is updated. The preview is not redrawn.
        /// </summary>
        private void txtVelTaglio_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)
                {
                    return;
                }

                if (AG_bLettura == true)
                {
                    return;
                }

                if (AG_bEnter == true)
                {
                    AG_bEnter = false;
                    return;
                }

                // Escape puts back the last accepted speed text without any check.
                if (e.KeyCode == Keys.Escape)
                {
                    txtVelTaglio.Text = AG_sVelTaglioPrec;
                    return;
                }

                string sPrecVelTaglio = AG_sVelTaglio;
                AG_bVelTaglio = false;

                string sErrore = "";
                Funzioni.RisorsaStringa(43, BeamMainForm1.AG_sLingua, out sErrore);

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                double dLarghezza = 0d;
                double dLunghezza = 0d;
                double dSpessore = 0d;
                double dVelTaglio = 0d;

                if (System.Double.TryParse(txtLarg.Text, out dLarghezza) == true)
                {
                    dLarghezza = System.Convert.ToDouble(txtLarg.Text);
                }

                if (System.Double.TryParse(txtLung.Text, out dLunghezza) == true)
                {
                    dLunghezza = System.Convert.ToDouble(txtLung.Text);
                }

                if (System.Double.TryParse(txtSpes.Text, out dSpessore) == true)
                {
                    dSpessore = System.Convert.ToDouble(txtSpes.Text);
                }

                // Only the speed is reported when it does not parse. Resource 249 replaces the
                // text fetched earlier, and both AG_bEnter and AG_bVelTaglio are set.
                if (System.Double.TryParse(txtVelTaglio.Text, out dVelTaglio) == true)
                {
                    dVelTaglio = System.Convert.ToDouble(txtVelTaglio.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sErrore);
                    System.Windows.Forms.MessageBox.Show(sErrore, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bEnter = true;
                    AG_bVelTaglio = true;
                    return;
                }

                if (BeamMainForm1 != null)
                {
                    // If the width or length is missing or non-positive, the speed is neither
                    // compared nor stored.
                    if (dLarghezza <= 0)
                    {
                        return;
                    }

                    if (dLunghezza <= 0)
                    {
                        return;
                    }

                    // This comparison is exact, with no tolerance, so any numeric difference from
                    // AG_sVelTaglio marks the editor modified. A non-numeric stored value throws
                    // into the catch before AG_sVelTaglioPrec is updated.
                    if (dVelTaglio != System.Convert.ToDouble(sPrecVelTaglio))
                    {
                        this.AG_bModificaEditor = true;
                    }

                    AG_sVelTaglioPrec = txtVelTaglio.Text;
                }



            }
            catch (System.Exception ex)
            {
                // Exceptions are written to the debug log and swallowed, leaving AG_sVelTaglioPrec
                // unchanged.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtNumPann_KeyUp-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Checks the panel count on leaving txtNumPann. The count must be an integer, and the
        /// stack height (thickness times count) must not exceed AG_sAltezzaMaxPannelli. Each
        /// failure sets AG_bNumPann and cancels validation so that focus stays in the box.
        /// </summary>
        private void txtNumPann_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (AG_bLettura == true)
                {
                    return;
                }

                string sPrecNumPann = AG_sNumPann;
                AG_bNumPann = false;

                string sErrore = "";
                Funzioni.RisorsaStringa(43, BeamMainForm1.AG_sLingua, out sErrore);
                // A copy of the resource 43 text is kept because sErrore may be overwritten below
                // by the parse-error text. The height message uses this copy.
                string sAltezzaMaxPannelli = sErrore;

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                double dLarghezza = 0d;
                double dLunghezza = 0d;
                double dSpessore = 0d;
                int iNumPann = 0;

                if (System.Double.TryParse(txtLarg.Text, out dLarghezza) == true)
                {
                    dLarghezza = System.Convert.ToDouble(txtLarg.Text);
                }

                if (System.Double.TryParse(txtLung.Text, out dLunghezza) == true)
                {
                    dLunghezza = System.Convert.ToDouble(txtLung.Text);
                }

                if (System.Double.TryParse(txtSpes.Text, out dSpessore) == true)
                {
                    dSpessore = System.Convert.ToDouble(txtSpes.Text);
                }

                // Int32.TryParse rejects decimals and empty text, so "3.5" or "" shows the error
                // and cancels.
                if (System.Int32.TryParse(txtNumPann.Text, out iNumPann) == true)
                {
                    iNumPann = System.Convert.ToInt32(txtNumPann.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sErrore);
                    System.Windows.Forms.MessageBox.Show(sErrore, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    AG_bNumPann = true;

                    return;
                }



                if (BeamMainForm1 != null)
                {
                    // Width and length must be positive; otherwise the count is accepted without a
                    // height check and AG_sNumPannPrec is not updated.
                    if (dLarghezza <= 0)
                    {
                        return;
                    }

                    if (dLunghezza <= 0)
                    {
                        return;
                    }

                    // Example: thickness 18 with 40 panels gives 720, which fails against a
                    // maximum of 700. A thickness that did not parse stays 0, so the product is 0
                    // and passes.
                    if (Math.Round((dSpessore * iNumPann), BeamMainForm1.AG_nDecimaliDouble) > Math.Round(System.Convert.ToDouble(BeamMainForm1.AG_sAltezzaMaxPannelli), BeamMainForm1.AG_nDecimaliDouble))
                    {
                        System.Windows.Forms.MessageBox.Show(sAltezzaMaxPannelli + BeamMainForm1.AG_sAltezzaMaxPannelli, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AG_bNumPann = true;
                        e.Cancel = true;

                        return;
                    }

                    // The stored AG_sNumPann must hold integer text; otherwise Convert.ToInt32
                    // throws and the catch logs it without cancelling.
                    if (iNumPann != System.Convert.ToInt32(sPrecNumPann))
                    {
                        this.AG_bModificaEditor = true;
                    }

                    // AG_sNumPannPrec becomes the value that Escape restores in txtNumPann_KeyUp.
                    AG_sNumPannPrec = txtNumPann.Text;
                }

            }
            catch (System.Exception ex)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtNumPann_Validating-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Key-up counterpart of txtNumPann_Validating. Enter runs the same integer and
        /// stack-height checks, but on failure it sets AG_bEnter and AG_bNumPann instead of
        /// cancelling. Escape restores AG_sNumPannPrec.
        /// </summary>
        private void txtNumPann_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)
                {
                    return;
                }

                if (AG_bLettura == true)
                {
                    return;
                }

                // The first Enter or Escape after an error message only clears AG_bEnter.
                if (AG_bEnter == true)
                {
                    AG_bEnter = false;
                    return;
                }

                if (e.KeyCode == Keys.Escape)
                {
                    txtNumPann.Text = AG_sNumPannPrec;
                    return;
                }



                string sPrecNumPann = AG_sNumPann;
                AG_bNumPann = false;

                string sErrore = "";
                Funzioni.RisorsaStringa(43, BeamMainForm1.AG_sLingua, out sErrore);
                string sAltezzaMaxPannelli = sErrore;

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                double dLarghezza = 0d;
                double dLunghezza = 0d;
                double dSpessore = 0d;
                int iNumPann = 0;

                if (System.Double.TryParse(txtLarg.Text, out dLarghezza) == true)
                {
                    dLarghezza = System.Convert.ToDouble(txtLarg.Text);
                }

                if (System.Double.TryParse(txtLung.Text, out dLunghezza) == true)
                {
                    dLunghezza = System.Convert.ToDouble(txtLung.Text);
                }

                if (System.Double.TryParse(txtSpes.Text, out dSpessore) == true)
                {
                    dSpessore = System.Convert.ToDouble(txtSpes.Text);
                }

                if (System.Int32.TryParse(txtNumPann.Text, out iNumPann) == true)
                {
                    iNumPann = System.Convert.ToInt32(txtNumPann.Text);
                }
                else
                {
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sErrore);
                    System.Windows.Forms.MessageBox.Show(sErrore, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // AG_bEnter makes the next Enter or Escape key-up a no-op.
                    AG_bEnter = true;
                    AG_bNumPann = true;
                    return;
                }

                if (BeamMainForm1 != null)
                {
                    if (dLarghezza <= 0)
                    {
                        return;
                    }

                    if (dLunghezza <= 0)
                    {
                        return;
                    }

                    // Same stack-height test as the Validating handler: an unparsable thickness
                    // counts as 0, and both sides are rounded to AG_nDecimaliDouble decimals.
                    if (Math.Round((dSpessore * iNumPann), BeamMainForm1.AG_nDecimaliDouble) > Math.Round(System.Convert.ToDouble(BeamMainForm1.AG_sAltezzaMaxPannelli), BeamMainForm1.AG_nDecimaliDouble))
                    {
                        System.Windows.Forms.MessageBox.Show(sAltezzaMaxPannelli + BeamMainForm1.AG_sAltezzaMaxPannelli, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AG_bEnter = true;
                        AG_bNumPann = true;
                        return;
                    }

                    // Exact integer comparison with the stored count.
                    if (iNumPann != System.Convert.ToInt32(sPrecNumPann))
                    {
                        this.AG_bModificaEditor = true;
                    }

                    AG_sNumPannPrec = txtNumPann.Text;
                }

            }
            catch (System.Exception ex)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtNumPann_KeyUp-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        /// <summary>
        /// Enter validates the thickness in txtSpes: it must parse, and thickness times the panel
        /// count must stay within AG_sAltezzaMaxPannelli. Escape restores AG_sSpesPrec. Failures
        /// set AG_bEnter and AG_bSpessore. Success compares the thickness with AG_sSpessorePannello
        /// using a 0.001 tolerance and stores the text in AG_sSpesPrec, without redrawing the
        /// preview.
        /// </summary>
        private void txtSpes_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape)
                {
                    return;
                }

                if (AG_bLettura == true)
                {
                    return;
                }

                if (AG_bEnter == true)
                {
                    AG_bEnter = false;
                    return;
                }

                // Escape puts back the last accepted thickness text without any check.
                if (e.KeyCode == Keys.Escape)
                {
                    txtSpes.Text = AG_sSpesPrec;
                    return;
                }



                string sPrecSpessorePannello = AG_sSpessorePannello;
                AG_bSpessore = false;

                string sErrore = "";
                Funzioni.RisorsaStringa(43, BeamMainForm1.AG_sLingua, out sErrore);
                string sAltezzaMaxPannelli = sErrore;

                if (AG_bEditorLoad == false)
                {
                    return;
                }

                double dLarghezza = 0d;
                double dLunghezza = 0d;
                double dSpessore = 0d;
                int iNumPann = 0;

                if (System.Double.TryParse(txtLarg.Text, out dLarghezza) == true)
                {
                    dLarghezza = System.Convert.ToDouble(txtLarg.Text);
                }

                if (System.Double.TryParse(txtLung.Text, out dLunghezza) == true)
                {
                    dLunghezza = System.Convert.ToDouble(txtLung.Text);
                }

                if (System.Double.TryParse(txtSpes.Text, out dSpessore) == true)
                {
                    dSpessore = System.Convert.ToDouble(txtSpes.Text);
                }
                else
                {
                    // The message text is replaced by resource 249 and shown alone.
                    Funzioni.RisorsaStringa(249, BeamMainForm1.AG_sLingua, out sErrore);
                    System.Windows.Forms.MessageBox.Show(sErrore, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bEnter = true;
                    AG_bSpessore = true;
                    return;
                }

                // An unparsable panel count leaves iNumPann at 0, so the height product is 0 and
                // the check below passes without a message.
                if (System.Int32.TryParse(txtNumPann.Text, out iNumPann) == true)
                {
                    iNumPann = System.Convert.ToInt32(txtNumPann.Text);
                }

                if (BeamMainForm1 != null)
                {
                    if (dLarghezza <= 0)
                    {
                        return;
                    }

                    if (dLunghezza <= 0)
                    {
                        return;
                    }

                    // Example: thickness 25 with 30 panels gives 750, which is above a maximum of
                    // 700, so the message appends the limit and both flags are set.
                    if (Math.Round((dSpessore * iNumPann), BeamMainForm1.AG_nDecimaliDouble) > Math.Round(System.Convert.ToDouble(BeamMainForm1.AG_sAltezzaMaxPannelli), BeamMainForm1.AG_nDecimaliDouble))
                    {
                        System.Windows.Forms.MessageBox.Show(sAltezzaMaxPannelli + BeamMainForm1.AG_sAltezzaMaxPannelli, "BeamBoard", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AG_bEnter = true;
                        AG_bSpessore = true;
                        return;
                    }

                    // A change beyond the 0.001 tolerance marks the editor as modified. A
                    // non-numeric stored thickness throws into the catch before AG_sSpesPrec is
                    // updated.
                    if (Funzioni.Uguale(dSpessore, System.Convert.ToDouble(sPrecSpessorePannello), 0.001) == false)
                    {
                        this.AG_bModificaEditor = true;
                    }

                    AG_sSpesPrec = txtSpes.Text;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged with the handler name and swallowed; no flag is set.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "txtSpes_KeyUp-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        #endregion Methods
    }
}
