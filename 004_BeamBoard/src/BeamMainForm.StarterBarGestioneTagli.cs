/*
 * Handles part of the main form's ribbon. It releases the focused forcing from the ribbon's combo
 * and gallery containers, switches the cut editor between normal and repeated cuts, and measures a
 * font scale ratio on first activation. It also covers the status-bar error reset, the
 * configuration dialog and busy-wait delays. Both mode handlers call SettaTagliRip, which
 * validates the editor's width and length, relabels column 0 of the cut grid, and pushes trims and
 * frame size into the preview. On success the handlers store the mode code AG_sTagliRipetuti ("0"
 * normal, "1" repeated, "2" read as the btnSemiAut mode); on failure they restore the checked
 * button from that code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Resources;
using System.Media;

using DevComponents.DotNetBar;

using RalneVo.ProgList.v2;
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.CadLibrary.v2;
using RalneVo.OptiCutterBase;
using RalneVo.SelveZo;

using BeamBoard.Properties;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Raggruppa Eventi Btn Starter Bar

        /// <summary>
        /// Removes the forcing whose button has focus in _Forzature.panel from the ribbon combos
        /// and galleries, then swaps which of buttonItem21 and buttonItem27 is enabled. At password
        /// level 0 nothing is removed, and a warning is shown only when TestIpc returns true. Any
        /// exception is reported in a message box and not rethrown.
        /// </summary>
        private void buttonItem21_Click(object sender, EventArgs e)
        {
            try
            {
                //--   DIMISSIONE LAVORO FORZATO  --//

                if (_pswManager.CurrentPasswordLevel == 0) //--   Utente  --//
                {
                    //--   Test applicazione supervisore  --//
                    if (TestIpc())
                    {
                        // The message body and caption come from the first synoptic page's
                        // language table, codes 6003 and 0.
                        SynopticPage spg = (SynopticPage)_devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, spg.synoptic.synLang.GetMessage(6003), spg.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else //--   Operatore / Installatore  --//
                {
                    // At most one forcing is handled per click: the break at the end of the
                    // matched branch leaves this scan once the focused control is processed.
                    for (int i = 0; i < _Forzature.panel.Controls.Count; i++)
                    {
                        if (_Forzature.panel.Controls[i].Focused)
                        {
                            stForzatura appo_st = new stForzatura();

                            // Looks up the forcing entry whose sNomeTasto equals the control's
                            // Name; if none matches, appo_st keeps the last entry read from
                            // AG_aForzature.
                            for (int k = 0; k < AG_aForzature.Count; k++)
                            {
                                appo_st = (stForzatura)AG_aForzature[k];

                                if (appo_st.sNomeTasto == _Forzature.panel.Controls[i].Name)
                                {
                                    break;
                                }
                            }

                            // An entry of type 1 leaves the panel scan here: nothing is removed,
                            // buttonItem21 and buttonItem27 keep their state, and only the layouts
                            // below are recalculated.
                            if (appo_st.nTipo == 1)
                            {
                                break;
                            }

                            //--   Cerca la forzatura in "ribbon"  --//

                            for (int j = 0; j < AG_aRibbonForzature.Count; j++)
                            {
                                // Every ribbon entry is visited, so the focused control's Text is
                                // searched and removed in the container named by each entry, not
                                // only in one.
                                stRibbonForzatura appo_ribbonst = (stRibbonForzatura)AG_aRibbonForzature[j];

                                // item ends as the index of the first entry whose Text equals the
                                // control's Text, or as the container's count when none matches;
                                // it stays 0 when nPagina is outside 1 to 6.
                                int item = 0;
                                // nTipo 0 selects a combo (rbForcingN, searched in Items); any
                                // other value selects a gallery (gcForcingN, searched in
                                // SubItems).
                                switch (appo_ribbonst.nTipo)
                                {
                                    case 0:  //--   Combo  --//
                                        // Pages map to combos in reverse for 1 to 5: page 1 is
                                        // rbForcing5, 2 is rbForcing4, 3 is rbForcing3, 4 is
                                        // rbForcing2, 5 is rbForcing1, while page 6 is rbForcing6.
                                        switch (appo_ribbonst.nPagina)
                                        {
                                            case 1:
                                                for (item = 0; item < this.rbForcing5.Items.Count; item++)
                                                {
                                                    if (this.rbForcing5.Items[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 2:
                                                for (item = 0; item < this.rbForcing4.Items.Count; item++)
                                                {
                                                    if (this.rbForcing4.Items[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 3:
                                                for (item = 0; item < this.rbForcing3.Items.Count; item++)
                                                {
                                                    if (this.rbForcing3.Items[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 4:
                                                for (item = 0; item < this.rbForcing2.Items.Count; item++)
                                                {
                                                    if (this.rbForcing2.Items[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 5:
                                                for (item = 0; item < this.rbForcing1.Items.Count; item++)
                                                {
                                                    if (this.rbForcing1.Items[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 6:
                                                for (item = 0; item < this.rbForcing6.Items.Count; item++)
                                                {
                                                    if (this.rbForcing6.Items[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                        }
                                        break;
                                    default:  //--   Bottone  --//
                                        // Galleries use the same reversed mapping: page 1 is
                                        // gcForcing5 through page 5 gcForcing1, and page 6 is
                                        // gcForcing6.
                                        switch (appo_ribbonst.nPagina)
                                        {
                                            case 1:
                                                for (item = 0; item < this.gcForcing5.SubItems.Count; item++)
                                                {
                                                    if (this.gcForcing5.SubItems[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 2:
                                                for (item = 0; item < this.gcForcing4.SubItems.Count; item++)
                                                {
                                                    if (this.gcForcing4.SubItems[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 3:
                                                for (item = 0; item < this.gcForcing3.SubItems.Count; item++)
                                                {
                                                    if (this.gcForcing3.SubItems[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 4:
                                                for (item = 0; item < this.gcForcing2.SubItems.Count; item++)
                                                {
                                                    if (this.gcForcing2.SubItems[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 5:
                                                for (item = 0; item < this.gcForcing1.SubItems.Count; item++)
                                                {
                                                    if (this.gcForcing1.SubItems[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                            case 6:
                                                for (item = 0; item < this.gcForcing6.SubItems.Count; item++)
                                                {
                                                    if (this.gcForcing6.SubItems[item].Text == _Forzature.panel.Controls[i].Text)
                                                    {
                                                        break;
                                                    }
                                                }
                                                break;
                                        }
                                        break;
                                }

                                // Removal uses the index found above for this same entry. Example:
                                // page 2, rbForcing4 holding A, B, C and control text B gives item
                                // 1, so B is removed and the combo stays visible with two items;
                                // with no match item equals the count and the guard skips
                                // RemoveAt.
                                if (appo_ribbonst.nTipo == 0)
                                {
                                    if (appo_ribbonst.nPagina == 1)
                                    {
                                        if (item < this.rbForcing5.Items.Count) this.rbForcing5.Items.RemoveAt(item);
                                        // Automatic item sizing is turned off before the width is
                                        // forced; visibility then follows whether any item is
                                        // left, and Update redraws the combo.
                                        this.rbForcing5.AutoSizeItems = false;
                                        this.rbForcing5.Width = 1000; //--   Imposto 1000 per evitare il too small  --//
                                        if (this.rbForcing5.Items.Count > 0)
                                        {
                                            this.rbForcing5.Visible = true;
                                        }
                                        else
                                        {
                                            this.rbForcing5.Visible = false;
                                        }
                                        this.rbForcing5.Update();
                                    }
                                    if (appo_ribbonst.nPagina == 2)
                                    {
                                        if (item < this.rbForcing4.Items.Count) this.rbForcing4.Items.RemoveAt(item);
                                        this.rbForcing4.AutoSizeItems = false;
                                        this.rbForcing4.Width = 1000; //--   Imposto 1000 per evitare il too small  --//
                                        if (this.rbForcing4.Items.Count > 0)
                                        {
                                            this.rbForcing4.Visible = true;
                                        }
                                        else
                                        {
                                            this.rbForcing4.Visible = false;
                                        }
                                        this.rbForcing4.Update();
                                    }
                                    if (appo_ribbonst.nPagina == 3)
                                    {
                                        if (item < this.rbForcing3.Items.Count) this.rbForcing3.Items.RemoveAt(item);
                                        this.rbForcing3.AutoSizeItems = false;
                                        this.rbForcing3.Width = 1000; //--   Imposto 1000 per evitare il too small  --//
                                        if (this.rbForcing3.Items.Count > 0)
                                        {
                                            this.rbForcing3.Visible = true;
                                        }
                                        else
                                        {
                                            this.rbForcing3.Visible = false;
                                        }
                                        this.rbForcing3.Update();
                                    }
                                    if (appo_ribbonst.nPagina == 4)
                                    {
                                        if (item < this.rbForcing2.Items.Count) this.rbForcing2.Items.RemoveAt(item);
                                        this.rbForcing2.AutoSizeItems = false;
                                        this.rbForcing2.Width = 1000; //--   Imposto 1000 per evitare il too small  --//
                                        if (this.rbForcing2.Items.Count > 0)
                                        {
                                            this.rbForcing2.Visible = true;
                                        }
                                        else
                                        {
                                            this.rbForcing2.Visible = false;
                                        }
                                        this.rbForcing2.Update();
                                    }
                                    if (appo_ribbonst.nPagina == 5)
                                    {
                                        if (item < this.rbForcing1.Items.Count) this.rbForcing1.Items.RemoveAt(item);
                                        this.rbForcing1.AutoSizeItems = false;
                                        this.rbForcing1.Width = 1000; //--   Imposto 1000 per evitare il too small  --//
                                        if (this.rbForcing1.Items.Count > 0)
                                        {
                                            this.rbForcing1.Visible = true;
                                        }
                                        else
                                        {
                                            this.rbForcing1.Visible = false;
                                        }
                                        this.rbForcing1.Update();
                                    }
                                    if (appo_ribbonst.nPagina == 6)
                                    {
                                        if (item < this.rbForcing6.Items.Count) this.rbForcing6.Items.RemoveAt(item);
                                        this.rbForcing6.AutoSizeItems = false;
                                        this.rbForcing6.Width = 1000; //--   Imposto 1000 per evitare il too small  --//
                                        if (this.rbForcing6.Items.Count > 0)
                                        {
                                            this.rbForcing6.Visible = true;
                                        }
                                        else
                                        {
                                            this.rbForcing6.Visible = false;
                                        }
                                        this.rbForcing6.Update();
                                    }
                                }
                                else
                                {
                                    // Galleries are only trimmed and hidden when empty; unlike the
                                    // combos they get no width change or Update call.
                                    if (appo_ribbonst.nPagina == 5)
                                    {
                                        if (item < this.gcForcing1.SubItems.Count) this.gcForcing1.SubItems.RemoveAt(item);
                                        if (this.gcForcing1.SubItems.Count > 0)
                                        {
                                            this.gcForcing1.Visible = true;
                                        }
                                        else
                                        {
                                            this.gcForcing1.Visible = false;
                                        }
                                    }
                                    if (appo_ribbonst.nPagina == 4)
                                    {
                                        if (item < this.gcForcing2.SubItems.Count) this.gcForcing2.SubItems.RemoveAt(item);
                                        if (this.gcForcing2.SubItems.Count > 0)
                                        {
                                            this.gcForcing2.Visible = true;
                                        }
                                        else
                                        {
                                            this.gcForcing2.Visible = false;
                                        }
                                    }
                                    if (appo_ribbonst.nPagina == 3)
                                    {
                                        if (item < this.gcForcing3.SubItems.Count) this.gcForcing3.SubItems.RemoveAt(item);
                                        if (this.gcForcing3.SubItems.Count > 0)
                                        {
                                            this.gcForcing3.Visible = true;
                                        }
                                        else
                                        {
                                            this.gcForcing3.Visible = false;
                                        }
                                    }
                                    if (appo_ribbonst.nPagina == 2)
                                    {
                                        if (item < this.gcForcing4.SubItems.Count) this.gcForcing4.SubItems.RemoveAt(item);
                                        if (this.gcForcing4.SubItems.Count > 0)
                                        {
                                            this.gcForcing4.Visible = true;
                                        }
                                        else
                                        {
                                            this.gcForcing4.Visible = false;
                                        }
                                    }
                                    if (appo_ribbonst.nPagina == 1)
                                    {
                                        if (item < this.gcForcing5.SubItems.Count) this.gcForcing5.SubItems.RemoveAt(item);
                                        if (this.gcForcing5.SubItems.Count > 0)
                                        {
                                            this.gcForcing5.Visible = true;
                                        }
                                        else
                                        {
                                            this.gcForcing5.Visible = false;
                                        }
                                    }
                                    if (appo_ribbonst.nPagina == 6)
                                    {
                                        if (item < this.gcForcing6.SubItems.Count) this.gcForcing6.SubItems.RemoveAt(item);
                                        if (this.gcForcing1.SubItems.Count > 0)//--   Problema con le altre  --//
                                        {
                                            this.gcForcing6.Visible = true;
                                        }
                                        else
                                        {
                                            this.gcForcing6.Visible = false;
                                        }
                                    }
                                }
                            }

                            // After the focused forcing is handled, buttonItem27 becomes enabled
                            // and this button disabled, and the break ends the panel scan.
                            this.buttonItem27.Enabled = true;
                            this.buttonItem21.Enabled = false;
                            break;
                        }
                    }

                    // All seven combos are relaid out on every path past the level check,
                    // including rbForcing7, which this method does not edit, and including the
                    // case where no control had focus.
                    rbForcing1.RecalcLayout();
                    rbForcing2.RecalcLayout();
                    rbForcing3.RecalcLayout();
                    rbForcing4.RecalcLayout();
                    rbForcing5.RecalcLayout();
                    rbForcing6.RecalcLayout();
                    rbForcing7.RecalcLayout();

                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookups or removals is shown with the form's title as
                // caption.
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Gestione Tagli Ext

        /// <summary>
        /// Prepares the cut editor for repeated cuts (bTagliRip true) or normal cuts (false) and
        /// returns whether the mode switch may go on. With positive width and length it reloads
        /// machine parameters, labels every complete grid row in column 0 for the mode, and passes
        /// trims and frame size to the preview. With a zero or unreadable dimension it changes
        /// nothing and still returns true. It returns false when the grid check rejects the switch
        /// or when any step throws.
        /// </summary>
        bool SettaTagliRip(bool bTagliRip)
        {
            //--   Distanza fissa: Ottengo le stringhe dei campi del datagrid.  --//
            String sVal1, sVal2, sVal3;

            try
            {
                // sVal1 is the column 0 label written in repeated mode and sVal3 the one written
                // in normal mode; sVal2 is the error text for a rejected grid. All three are
                // fetched by number in the language AG_sLingua.
                Funzioni.RisorsaStringa(31, AG_sLingua, out sVal1);
                Funzioni.RisorsaStringa(40, AG_sLingua, out sVal2);
                Funzioni.RisorsaStringa(22, AG_sLingua, out sVal3);

                double dLargh = 0;
                double dLung = 0;
                // dAngolo is never changed, so the preview always receives an angle of 0.
                double dAngolo = 0;

                // A failed parse leaves the value at 0, which makes the > 0 tests below skip all
                // setup. Example: an empty width box gives dLargh 0, so the method returns true
                // with grid and preview untouched.
                if (Double.TryParse(_edt.txtLarg.Text, out dLargh))
                {
                    dLargh = Convert.ToDouble(_edt.txtLarg.Text);
                }

                if (Double.TryParse(_edt.txtLung.Text, out dLung))
                {
                    dLung = Convert.ToDouble(_edt.txtLung.Text);
                }
                
                if (bTagliRip)
                {
                    if (dLargh > 0 && dLung > 0)
                    {
                        // Called before the AG_s parameter strings below are converted and passed
                        // to the preview.
                        CaricaParametriMacchina();
                        bool bLarghMin = false;

                        if (dLargh < Convert.ToDouble(AG_sDistanzaMinimaPinze)) bLarghMin = true;

                        bool bRifilo = false;
                        // bRifilo is true whenever btnTagliRip is checked, which is the case when
                        // btnTagliRip_Click calls this, so on that path the width test does not
                        // change the result.
                        if (btnTagliRip.Checked || bLarghMin) bRifilo = true;
                        
                        bool bRipetutoCheck = false;
                        // The scan stops before the last grid row, and rows with any of the first
                        // three cells null are ignored.
                        for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                        {
                            if (_edt.grdTagli.Rows[i].Cells[0].Value != null && _edt.grdTagli.Rows[i].Cells[1].Value != null && _edt.grdTagli.Rows[i].Cells[2].Value != null)
                            {
                                // Any complete row whose column 0 is neither sVal1 nor sVal3
                                // blocks the switch; rows already labelled for either mode pass.
                                if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() != sVal1 && _edt.grdTagli.Rows[i].Cells[0].Value.ToString() != sVal3)
                                {
                                    bRipetutoCheck = true;
                                }
                            }
                        }
                        // Labels are rewritten only after the whole grid passed the check, so a
                        // rejected switch leaves column 0 as it was.
                        if (!bRipetutoCheck)
                        {
                            for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                            {
                                if (_edt.grdTagli.Rows[i].Cells[0].Value != null && _edt.grdTagli.Rows[i].Cells[1].Value != null && _edt.grdTagli.Rows[i].Cells[2].Value != null)
                                {
                                    _edt.grdTagli.Rows[i].Cells[0].Value = sVal1;
                                }
                            }
                        }
                        if (bRipetutoCheck)
                        {
                            MessageBox.Show(sVal2, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        // Blade and trim values go to the preview before the frame size, with the
                        // same arguments in both modes.
                        _edt.prev.SetRifiliLama(AG_sRifiloPretaglio, AG_sRifiloLongitudinale, AG_sRifiloTrasversale, AG_sRifiloZeta,
                                                AG_sSpessoreLama, AG_sSolcoLarghezza, AG_sSolcoProf, AG_sSolcoCorrez, AG_sFinestraCorrez);

                        // The frame gets the parsed width and length, angle 0, the trim flag
                        // computed above and pinze as it stands.
                        _edt.prev.SetFrameDimensions(dLargh, dLung, dAngolo, bRifilo, pinze);
                    }
                }
                else
                {
                    if (dLargh > 0 && dLung > 0)
                    {
                        CaricaParametriMacchina();
                        bool bLarghMin = false;

                        if (dLargh < Convert.ToDouble(AG_sDistanzaMinimaPinze)) bLarghMin = true;

                        bool bRifilo = false;
                        // In normal mode bRifilo follows the inverse of btnTagli; when
                        // btnTagli_Click calls this with the button checked, only a width below
                        // AG_sDistanzaMinimaPinze sets it.
                        if (!btnTagli.Checked || bLarghMin) bRifilo = true;

                        bool bRipetutoCheck = false;

                        // Unlike repeated mode, every complete row is relabelled with sVal3
                        // whatever its current label.
                        for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                        {
                            if (_edt.grdTagli.Rows[i].Cells[0].Value != null && _edt.grdTagli.Rows[i].Cells[1].Value != null && _edt.grdTagli.Rows[i].Cells[2].Value != null)
                            {
                                _edt.grdTagli.Rows[i].Cells[0].Value = sVal3;
                            }
                        }

                        if (bRipetutoCheck)
                        {
                            MessageBox.Show(sVal2, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        _edt.prev.SetRifiliLama(AG_sRifiloPretaglio, AG_sRifiloLongitudinale, AG_sRifiloTrasversale, AG_sRifiloZeta,
                                                AG_sSpessoreLama, AG_sSolcoLarghezza, AG_sSolcoProf, AG_sSolcoCorrez, AG_sFinestraCorrez);

                        _edt.prev.SetFrameDimensions(dLargh, dLung, dAngolo, bRifilo, pinze);                        
                    }
                }
            }
            catch (Exception ex)
            {
                // Conversion or grid errors are shown and reported as failure, which makes the
                // callers restore the previous mode button.
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Switches the editor to normal cuts. It only acts when the click leaves btnTagli checked;
        /// a click that unchecks it checks it again, so the active mode button cannot be turned off
        /// by clicking it. On success the other mode buttons are unchecked and the editor,
        /// simulation and laser controls are set for this mode; on failure the checked state is
        /// restored from AG_sTagliRipetuti.
        /// </summary>
        private void btnTagli_Click(object sender, EventArgs e)
        {
            if (btnTagli.Checked)
            {
                if (SettaTagliRip(false))
                {
                    // AG_bTipoTagli is true while the controls below are reconfigured and is
                    // cleared at the end of the success path.
                    AG_bTipoTagli = true;
                    btnTagliRip.Checked = false;
                    btnSemiAut.Checked = false;

                    if (_edt.grdTagli.Rows.Count > 1)
                    {
                        _edt.ShowIDPezzi();
                    }
                    this.btnOpen.Enabled = true;
                    this.btnSave.Enabled = true;
                    this.btnSaveAs.Enabled = true;
                    this.btnTabPezzi.Enabled = true;
                    // The simulation buttons lose any attached command before their enabled state
                    // is decided below.
                    this.btnSimul5.Command = null;
                    this.btnSimul5Pause.Command = null;
                    this.btnSimul5Stop.Command = null;
                    this._edt.lblLarg.Enabled = true;
                    this._edt.lblLung.Enabled = true;
                    this._edt.txtLarg.Enabled = true;
                    this._edt.txtLung.Enabled = true;

                    bool bAttivato = false;

                    // bAttivato is true only when the lists manager, its list 0 and that list's
                    // programList all exist and ListInStart is true; only when it is false are the
                    // simulation buttons recomputed below.
                    if(this._listsManager != null && this._listsManager.GetListByIndex(0) != null)
                    {
                        if(this._listsManager.GetListByIndex(0).programList != null)
                        {
                           if(this._listsManager.GetListByIndex(0).programList.ListInStart == true)
                           {
                               bAttivato = true;
                           }
                        }
                    }

                    bool bSemiAut = false;
                    // The previous mode code is read before being overwritten with "0", so a
                    // switch from mode "2" can reset both editor panels.
                    if (AG_sTagliRipetuti == "2")
                    {
                        bSemiAut = true;
                    }
                    AG_sTagliRipetuti = "0";

                    if (bSemiAut)
                    {
                        _edt.ResetPannelloTagli();
                        _edt.ResetPannello();
                        _edt.AG_bModificaEditor = false;
                        // After the reset chkRifiloCoda follows AG_sRifiloCoda: "0" unchecks it,
                        // any other value checks it.
                        if (AG_sRifiloCoda == "0")
                        {
                            _edt.chkRifiloCoda.Checked = false;
                        }
                        else
                        {
                            _edt.chkRifiloCoda.Checked = true;
                        }
                    }

                    if (!bAttivato)
                    {
                        bool bSimulAbilitata = false;

                        // Simulation is allowed when the grid has more than one row, or when its
                        // single row has a non-empty Tag in cell 4 or cell 5. Example: one row
                        // whose cell 5 Tag is non-empty enables btnSimul5; with both Tags null or
                        // empty all three simulation buttons are disabled.
                        if (_edt.grdTagli.Rows.Count > 1)
                        {
                            bSimulAbilitata = true;
                        }
                        else
                        {
                            if (_edt.grdTagli.Rows[0].Cells[4].Tag != null && _edt.grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
                            {
                                bSimulAbilitata = true;
                            }

                            if (_edt.grdTagli.Rows[0].Cells[5].Tag != null && _edt.grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
                            {
                                bSimulAbilitata = true;
                            }
                        }

                        if (bSimulAbilitata)
                        {
                            this.btnSimul5.Enabled = true;
                        }
                        else
                        {
                            this.btnSimul5.Enabled = false;
                            this.btnSimul5Pause.Enabled = false;
                            this.btnSimul5Stop.Enabled = false;
                        }
                    }

                    // The laser button is only enabled here, for a grid of at most one row with
                    // AG_sPresenzaLaser "1"; this handler never disables it.
                    if (_edt.grdTagli.Rows.Count <= 1)
                    {
                        if (AG_sPresenzaLaser == "1")
                        {
                            this.btnLaser.Enabled = true;
                        }
                    }

                    // chkInvCarico is enabled in normal mode; btnTagliRip_Click disables it.
                    _edt.chkInvCarico.Enabled = true;

                    _edt.SettaCombo(0);

                    AG_bTipoTagli = false;
                }
                else
                {
                    // The mode code is unchanged on failure and picks the button to restore: "2"
                    // checks btnSemiAut again and disables the file buttons, any other code checks
                    // btnTagliRip and enables them.
                    if (AG_sTagliRipetuti == "2")
                    {
                        btnTagli.Checked = false;
                        btnTagliRip.Checked = false;
                        btnSemiAut.Checked = true;
                        btnOpen.Enabled = false;
                        btnSave.Enabled = false;
                        btnSaveAs.Enabled = false;
                        btnTabPezzi.Enabled = false;
                    }
                    else
                    {
                        this.btnTagli.Checked = false;
                        this.btnTagliRip.Checked = true;
                        btnSemiAut.Checked = false;

                        this.btnOpen.Enabled = true;
                        this.btnSave.Enabled = true;
                        this.btnSaveAs.Enabled = true;
                        this.btnTabPezzi.Enabled = true;
                    }

                    if (_edt.grdTagli.Rows.Count > 1)
                    {
                        _edt.ShowIDPezzi();
                    }
                }

                // The simulation tooltips and rbLaserSimul text are set from string 197 whether or
                // not the switch succeeded.
                String sVal1 = "";
                Funzioni.RisorsaStringa(197, AG_sLingua, out sVal1);

                btnSimul5.Tooltip = sVal1;
                btnSimul5Pause.Tooltip = sVal1;
                btnSimul5Stop.Tooltip = sVal1;
                rbLaserSimul.Text = sVal1;
            }
            else
            {
                this.btnTagli.Checked = true;
            }
        }
      
        /// <summary>
        /// Repeated-cut counterpart of btnTagli_Click, calling SettaTagliRip(true) and storing "1"
        /// as the mode code. It differs in that a switch from mode "2" resets only the main panel,
        /// the laser button is disabled when the grid holds more than one row, and chkInvCarico is
        /// disabled. A click that would uncheck the button checks it again instead.
        /// </summary>
        private void btnTagliRip_Click(object sender, EventArgs e)
        {
            if (btnTagliRip.Checked)
            {
                if (SettaTagliRip(true))
                {
                    AG_bTipoTagli = true;
                    this.btnTagli.Checked = false;
                    btnSemiAut.Checked = false;

                    if (_edt.grdTagli.Rows.Count > 1)
                    {
                        _edt.ShowIDPezzi();
                    }

                    this.btnOpen.Enabled = true;
                    this.btnSave.Enabled = true;
                    this.btnSaveAs.Enabled = true;
                    this.btnTabPezzi.Enabled = true;

                    this.btnSimul5.Command = null;
                    this.btnSimul5Pause.Command = null;
                    this.btnSimul5Stop.Command = null;
                    this._edt.lblLarg.Enabled = true;
                    this._edt.lblLung.Enabled = true;
                    this._edt.txtLarg.Enabled = true;
                    this._edt.txtLung.Enabled = true;

                    bool bAttivato = false;

                    if (this._listsManager != null && this._listsManager.GetListByIndex(0) != null)
                    {
                        if (this._listsManager.GetListByIndex(0).programList != null)
                        {
                            if (this._listsManager.GetListByIndex(0).programList.ListInStart == true)
                            {
                                bAttivato = true;
                            }
                        }
                    }


                    // Enabled first when a laser is present, then possibly disabled below, so with
                    // a laser the final state depends only on the grid's row count.
                    if (AG_sPresenzaLaser == "1")
                    {
                        this.btnLaser.Enabled = true;
                    }

                    bool bSemiAut = false;
                    if (AG_sTagliRipetuti == "2")
                    {
                        bSemiAut = true;
                    }
                    // The previous code was captured in bSemiAut just above, so overwriting it
                    // with "1" still lets a switch from mode "2" reset the panel.
                    AG_sTagliRipetuti = "1";

                    if (bSemiAut)
                    {
                        _edt.ResetPannello();
                        _edt.AG_bModificaEditor = false;
                        if (AG_sRifiloCoda == "0")
                        {
                            _edt.chkRifiloCoda.Checked = false;
                        }
                        else
                        {
                            _edt.chkRifiloCoda.Checked = true;
                        }
                    }

                    if (_edt.grdTagli.Rows.Count <= 1)
                    {
                        if (AG_sPresenzaLaser == "1")
                        {
                            this.btnLaser.Enabled = true;
                        }
                    }
                    else
                    {
                        if (AG_sPresenzaLaser == "1")
                        {
                            this.btnLaser.Enabled = false;
                        }
                        _edt.ShowIDPezzi();
                    }

                    // Same simulation rule as in normal mode: more than one row, or a non-empty
                    // Tag in cell 4 or 5 of the single row, enables btnSimul5.
                    if (!bAttivato)
                    {
                        bool bSimulAbilitata = false;

                        if (_edt.grdTagli.Rows.Count > 1)
                        {
                            bSimulAbilitata = true;
                        }
                        else
                        {
                            if (_edt.grdTagli.Rows[0].Cells[4].Tag != null && _edt.grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
                            {
                                bSimulAbilitata = true;
                            }

                            if (_edt.grdTagli.Rows[0].Cells[5].Tag != null && _edt.grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
                            {
                                bSimulAbilitata = true;
                            }
                        }

                        if (bSimulAbilitata)
                        {
                            this.btnSimul5.Enabled = true;
                        }
                        else
                        {
                            this.btnSimul5.Enabled = false;
                            this.btnSimul5Pause.Enabled = false;
                            this.btnSimul5Stop.Enabled = false;
                        }
                    }

                    _edt.chkInvCarico.Enabled = false;

                    _edt.SettaCombo(0);

                    AG_bTipoTagli = false;
                }
                else
                {
                    // On failure "2" checks btnSemiAut again with the file buttons disabled, and
                    // any other code checks btnTagli again with them enabled.
                    if (AG_sTagliRipetuti == "2")
                    {
                        btnTagli.Checked = false;
                        btnTagliRip.Checked = false;
                        btnSemiAut.Checked = true;
                        btnOpen.Enabled = false;
                        btnSave.Enabled = false;
                        btnSaveAs.Enabled = false;
                        btnTabPezzi.Enabled = false;
                    }
                    else
                    {
                        btnTagli.Checked = true;
                        btnTagliRip.Checked = false;
                        btnSemiAut.Checked = false;

                        btnOpen.Enabled = true;
                        btnSave.Enabled = true;
                        btnSaveAs.Enabled = true;
                        btnTabPezzi.Enabled = true;
                    }

                    if (_edt.grdTagli.Rows.Count > 1)
                    {
                        _edt.ShowIDPezzi();
                    }
                }

                String sVal1 = "";
                Funzioni.RisorsaStringa(197, AG_sLingua, out sVal1);

                btnSimul5.Tooltip = sVal1;
                btnSimul5Pause.Tooltip = sVal1;
                btnSimul5Stop.Tooltip = sVal1;
                rbLaserSimul.Text = sVal1;
            }
            else
            {
                this.btnTagliRip.Checked = true;
            }
        }
                
        #endregion

        #region Estendi Form

        /// <summary>
        /// On the first activation only, measures how the message-bar font scales the AxisControl's
        /// quotaNeg width. The width is read before Show and again after, and their ratio goes into
        /// AG_dRappFontAxis. Example: 80 before and 100 after gives 1.25. The field stays set after
        /// Close, so later activations skip the measurement and only bring the form forward.
        /// </summary>
        private void BeamMainForm_Activated(object sender, EventArgs e)
        {
            if (AG_AxisControl1 == null)
            {
                AG_AxisControl1 = new AxisControl();
                AG_AxisControl1.Font = AG_fontBarraMessaggi;

                // Reference width taken before the control is shown with its new font.
                double rapp = AG_AxisControl1.quotaNeg.Size.Width;

                AG_AxisControl1.Show();
                // The control is shown to get its laid-out width and then hidden at once; Close
                // below ends it after the ratio is read.
                AG_AxisControl1.Visible = false;

                AG_dRappFontAxis = (AG_AxisControl1.quotaNeg.Size.Width) / rapp;
                // AG_bRappFontAxis marks that AG_dRappFontAxis now holds a measured ratio.
                AG_bRappFontAxis = true;

                AG_AxisControl1.Close();
            }

            //--   Rende la Form in primo piano (top level).  --//
            SetForegroundWindow(this.Handle);
        }

        //--   Evento "DoubleClick" della Barra di stato per la reiniziazzione errori di Sistema.   --//
        private void statusStrip1_DoubleClick(object sender, EventArgs e)
        {
            // Nothing happens while the status label is blank or whitespace. If module 0 of the
            // first synoptic page lists errors, the system error view opens; otherwise the user
            // confirms with string 295 and SettaErrSys is called with an empty text and code 0.
            if (toolStripStatusLabel1.Text.Trim() != "")
            {
                String sVal9 = "";
                if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count > 0)
                {
                    ((SynopticPage)_devicesAndMsg.synPageList[0]).openSysErr();
                }
                else
                {
                    Funzioni.RisorsaStringa(295, AG_sLingua, out sVal9);

                    if (MessageBox.Show(this, sVal9, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SettaErrSys("", 0);
                    }
                }
            }
        }

        private void buttonItem2_Click(object sender, EventArgs e)
        {
            // The configuration dialog gets a back reference to this form and the message-bar
            // font, runs modally, and is disposed once it closes.
            frmConfigurazione formConf = new frmConfigurazione();
           
            formConf.BeamMainForm1 = this;

            formConf.Font = AG_fontBarraMessaggi;

            formConf.ShowDialog();
            formConf.Dispose();
        }

        private void office2007StartButton1_Click(object sender, EventArgs e)
        {

        }

        private void buttonItem13_Click(object sender, EventArgs e)
        {
            // Closes the main form from the ribbon.
            this.Close();
        }

        private void btnCopyLines_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region Metodi

        //--   Ritardo.   --//
        public void Ritardo(int nRitardo)
        {
            // Waits about nRitardo seconds while pumping Windows messages, so the UI keeps
            // responding but other event handlers can run in the middle of the caller. When a
            // simulation object exists with SpeedSimulation above 1, the wait is cut to 1 second.
            if (_simul != null)
            {
                if (_simul.SpeedSimulation > 1)
                {
                    nRitardo = 1;
                }
            }

            DateTime starttime = DateTime.Now;
            DateTime checktime;
            TimeSpan datediff;

            // The loop spins on DateTime.Now and keeps a CPU busy for the whole wait; as a
            // do-while it runs at least once, so nRitardo 0 returns after a single DoEvents.
            // Example: nRitardo 2 loops until two whole seconds have elapsed.
            do
            {
                checktime = DateTime.Now;
                datediff = checktime.Subtract(starttime);
                System.Windows.Forms.Application.DoEvents();
            }
            while (datediff.Seconds < nRitardo);
        }

        //--   Ritardo5.   --//
        public void Ritardo5(int nRitardo)
        {
            // Same busy wait with message pumping as Ritardo, but the simulation speed never
            // shortens it.
            DateTime starttime = DateTime.Now;
            DateTime checktime;
            TimeSpan datediff;

            do
            {
                checktime = DateTime.Now;
                datediff = checktime.Subtract(starttime);
                System.Windows.Forms.Application.DoEvents();
            }
            while (datediff.Seconds < nRitardo);
        }
        

        #endregion
    }
}
