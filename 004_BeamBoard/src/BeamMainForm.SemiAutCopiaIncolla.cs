/*
 * Handlers on the main ribbon form that switch the editor into semi-automatic cut mode, hide and
 * restore the ribbon tabs around the start-button popup, and duplicate or cut rows in the
 * material, part and extra-part optimisation grids. Entering semi-automatic mode depends on
 * SettaTagliRip(true): on success the form locks file commands and panel dimensions and decides
 * whether simulation may start, on refusal the previous cut-mode button is re-checked from
 * AG_sTagliRipetuti. The popup-open handler empties AG_sSplitInPresaHomepage, and the close
 * handler compares AG_sSplitInPresa against it to choose which tab to reselect. Copy and cut act
 * only on whichever grid holds keyboard focus, and neither ever copies or removes the last row of
 * a grid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Resources;
using System.Xml.Serialization;
using System.Xml.Schema;
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using RalneVo.CadLibrary.v2;

namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm
    {
        // TASTO SEMIAUTOMATISMO
        private void btnSemiAut_Click(object sender, EventArgs e)
        {
            // The click has already toggled Checked, so true here means the user is turning
            // semi-automatic on; when it reads false the else branch re-checks it, so a second
            // click does not leave the mode from this handler.
            if (btnSemiAut.Checked == true)
            {
                string message;
                // SettaTagliRip(true) decides whether the switch is allowed: true reconfigures the
                // form for semi-automatic cuts, false restores the cut-mode buttons from
                // AG_sTagliRipetuti and re-enables file commands.
                if (SettaTagliRip(true))
                {
                    // AG_bTipoTagli stays true only while the controls below are reconfigured and
                    // is set back to false at the end of this branch.
                    AG_bTipoTagli = true;
                    btnTagli.Checked = false;
                    btnTagliRip.Checked = false;
                    // File open and save commands and the pieces table are disabled in this mode;
                    // the refusal branch below re-enables the same four buttons.
                    btnOpen.Enabled = false;
                    btnSave.Enabled = false;
                    btnSaveAs.Enabled = false;
                    btnTabPezzi.Enabled = false;
                    // Binds the start, pause and stop simulation buttons to the start, hold and
                    // end commands of _cmdList.
                    btnSimul5.Command = _cmdList.cmdStart;
                    btnSimul5Pause.Command = _cmdList.cmdHold;
                    btnSimul5Stop.Command = _cmdList.cmdEnd;
                    // Width and length cannot be edited from these fields while semi-automatic
                    // mode is on.
                    _edt.lblLarg.Enabled = false;
                    _edt.lblLung.Enabled = false;
                    _edt.txtLarg.Enabled = false;
                    _edt.txtLung.Enabled = false;
                    // bCicloInStart becomes true only when the first list of _listsManager exists,
                    // has a programList, and that list reports ListInStart; each null test
                    // short-circuits before the next member access.
                    bool bCicloInStart = false;
                    if ((_listsManager != null) && (_listsManager.GetListByIndex(0) != null) && (_listsManager.GetListByIndex(0).programList != null) && (_listsManager.GetListByIndex(0).programList.ListInStart == true))
                    {
                        bCicloInStart = true;
                    }
                    // "2" is the value this handler stores for semi-automatic mode;
                    // btnSimul5_Click, btnSimul5Pause_Click and btnSimul5Stop_Click test
                    // AG_sTagliRipetuti for it, while "1" selects the repeated-cuts button in the
                    // refusal branch.
                    AG_sTagliRipetuti = "2";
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
                    _edt.chkInvCarico.Enabled = false;
                    _edt.chkRifiloCoda.Checked = true;
                    _edt.SettaCombo(0);
                    if (_edt.grdTagli.Rows.Count <= 1)
                    {
                        _edt.ResetPannello();
                    }
                    // The simulation buttons are adjusted only when no program list is running;
                    // during a running cycle their enabled state is left unchanged.
                    if (bCicloInStart == false)
                    {
                        bool bAutorizzaSimul = false;
                        // More than one row in grdTagli allows simulation; with a single row it is
                        // allowed only if the Tag of that row's fifth or sixth cell holds a
                        // non-empty string. Example: one row, cell 4 Tag null and cell 5 Tag ""
                        // keeps bAutorizzaSimul false, so start, pause and stop are all disabled.
                        if (_edt.grdTagli.Rows.Count > 1)
                        {
                            bAutorizzaSimul = true;
                        }
                        else
                        {
                            if ((_edt.grdTagli.Rows[0].Cells[4].Tag != null) && (_edt.grdTagli.Rows[0].Cells[4].Tag.ToString() != ""))
                            {
                                bAutorizzaSimul = true;
                            }
                            if ((_edt.grdTagli.Rows[0].Cells[5].Tag != null) && (_edt.grdTagli.Rows[0].Cells[5].Tag.ToString() != ""))
                            {
                                bAutorizzaSimul = true;
                            }
                        }
                        if (bAutorizzaSimul == true)
                        {
                            btnSimul5.Enabled = true;
                        }
                        else
                        {
                            btnSimul5.Enabled = false;
                            btnSimul5Pause.Enabled = false;
                            btnSimul5Stop.Enabled = false;
                        }
                    }
                    // With AG_sPresenzaLaser equal to "1" the laser button is disabled while this
                    // mode is on.
                    if (AG_sPresenzaLaser == "1")
                    {
                        btnLaser.Enabled = false;
                    }
                    // Clears the panel file name; btnSimul5_Click reads AG_sPannelloEditor only
                    // when AG_sTagliRipetuti is not "2".
                    AG_sPannelloEditor = "";
                    _edt.AG_bModificaEditor = false;
                    AG_bTipoTagli = false;
                }
                else
                {
                    // On refusal the mode recorded in AG_sTagliRipetuti is shown again: "1" checks
                    // the repeated-cuts button, any other value checks the plain cuts button, and
                    // semi-automatic is unchecked in both cases.
                    if (AG_sTagliRipetuti == "1")
                    {
                        btnTagli.Checked = false;
                        btnTagliRip.Checked = true;
                        btnSemiAut.Checked = false;
                    }
                    else
                    {
                        btnTagli.Checked = true;
                        btnTagliRip.Checked = false;
                        btnSemiAut.Checked = false;
                    }

                    btnOpen.Enabled = true;
                    btnSave.Enabled = true;
                    btnSaveAs.Enabled = true;
                    btnTabPezzi.Enabled = true;
                    // Piece IDs are redrawn only when the cuts grid has more than one row.
                    if (_edt.grdTagli.Rows.Count > 1)
                    {
                        _edt.ShowIDPezzi();
                    }
                }
                // Runs after both success and refusal: clears the three simulation tooltips and
                // sets rbLaserSimul's caption from string resource 186 in the current language.
                btnSimul5.Tooltip = "";
                btnSimul5Pause.Tooltip = "";
                btnSimul5Stop.Tooltip = "";
                message = "";
                Funzioni.RisorsaStringa(186, AG_sLingua, out message);
                rbLaserSimul.Text = message;
            }
            else
            {
                // Re-checks the button that the click just unchecked, keeping semi-automatic
                // selected.
                btnSemiAut.Checked = true;
            }
        }

        // Ripristina i menu grafici dopo la chiusura dell'ultramenu
        private void office2007StartButton1_PopupClose(object sender, EventArgs e)
        {
            // Restores every ribbon tab and the configuration button hidden by the popup-open
            // handler; the maintenance tab uses the same AG_sManutenAbil / AG_bNoHomePage
            // condition as when it was hidden.
            TabMachine.Visible = true;
            TabEditor.Visible = true;
            TabDiagnostic.Visible = true;
            TabSynoptic.Visible = true;
            tabForcing.Visible = true;
            TabSimulator.Visible = true;
            tabForcing.Visible = true;
            tabOptim.Visible = true;
            btnConf.Visible = true;

            if ((AG_sManutenAbil == "1") && (AG_bNoHomePage == false))
            {
                tabManutenzione.Visible = true;
            }
            ribbonControl1.Visible = true;
            ribbonControl1.Refresh();
            // Reselects the tab for the view named in AG_sSplitInPresa when it differs from
            // AG_sSplitInPresaHomepage; "MANUTENZIONE" and unknown names leave the ribbon's
            // current selection as it is.
            if (AG_sSplitInPresa != AG_sSplitInPresaHomepage)
            {
                switch (AG_sSplitInPresa)
                {
                    case "LISTER": ribbonControl1.SelectedRibbonTabItem = TabMachine; break;
                    case "DIAGNOSTIC": ribbonControl1.SelectedRibbonTabItem = TabDiagnostic; break;
                    case "MANUAL": ribbonControl1.SelectedRibbonTabItem = TabSynoptic; break;
                    case "EDITOR": ribbonControl1.SelectedRibbonTabItem = TabEditor; break;
                    case "OPTIMIZE": ribbonControl1.SelectedRibbonTabItem = tabOptim; break;
                    case "FORCING": ribbonControl1.SelectedRibbonTabItem = tabForcing; break;
                    case "SIMULATOR3D": ribbonControl1.SelectedRibbonTabItem = TabSimulator; break;
                    case "MANUTENZIONE": break;
                    default: break;
                }
            }
        }

        // Rende invisibili i menu grafici prima di aprire l'ultramenu
        private void office2007StartButton1_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Hides the ribbon tabs and the configuration button while the start-button popup is
            // open; the close handler makes them visible again.
            TabMachine.Visible = false;
            TabEditor.Visible = false;
            TabDiagnostic.Visible = false;
            TabSynoptic.Visible = false;
            tabForcing.Visible = false;
            TabSimulator.Visible = false;
            tabForcing.Visible = false;
            tabOptim.Visible = false;
            btnConf.Visible = false;
            if ((AG_sManutenAbil == "1") && (AG_bNoHomePage == false))
            {
                tabManutenzione.Visible = false;
            }
            // Emptied here so that on close AG_sSplitInPresa is compared against an empty value
            // unless it is set again meanwhile.
            AG_sSplitInPresaHomepage = "";
        }

        /// <summary>
        /// Esegue la copia dei dati di un materiale o di un pezzo o di un pezzo extra, ecc.
        /// </summary>        
        /// <param name="">Evento di cilk</param>
        /// <returns>Nessuno</returns>
        private void btnCopiaIncolla_Click(object sender, System.EventArgs e)
        {
            string message;
            DataGridViewCell cellClonata;
            message = "";
            // The text of resource 293 is the single error shown by this handler, both for a wrong
            // selection count and when none of the three grids has focus.
            Funzioni.RisorsaStringa(293, AG_sLingua, out message);
            // The grids are tested in the order material, part, extra part; the first one with
            // focus is handled and the method returns.
            if (this._optimize.grdMaterial.Focused == true)
            {
                // Exactly one selected row is required; zero or several rows show the error and
                // nothing is copied.
                if (this._optimize.grdMaterial.SelectedRows.Count != 1)
                {
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                for (int i = 0; i < this._optimize.grdMaterial.SelectedRows.Count; i++)
                {
                    int index = this._optimize.grdMaterial.SelectedRows[i].Index;
                    // The row is cloned only when its first cell has a value and it is not the
                    // grid's last row. Example: in a 5-row grid, selecting row 4 does nothing and
                    // shows no message.
                    if ((this._optimize.grdMaterial.Rows[index].Cells[0] != null) && (this._optimize.grdMaterial.Rows[index].Cells[0].Value != null) && (index < this._optimize.grdMaterial.Rows.Count - 1))
                    {
                        string clonaName = this._optimize.grdMaterial.Rows[index].Cells[0].Value.ToString();

                        // The clone is inserted directly below the source; its first cell gets the
                        // source name plus "_" (for instance "P1" becomes "P1_"), and every other
                        // cell copies the source cell's Value.
                        this._optimize.grdMaterial.Rows.Insert(index + 1);
                        this._optimize.grdMaterial.Rows[index + 1].Cells[0].Value = clonaName + "_";
                        for (int j = 1; j < this._optimize.grdMaterial.Rows[index].Cells.Count; j++)
                        {
                            cellClonata = this._optimize.grdMaterial.Rows[index].Cells[j];
                            this._optimize.grdMaterial.Rows[index + 1].Cells[j].Value = cellClonata.Value;
                        }
                        // Deselecting the source row leaves the selection off the row just copied.
                        this._optimize.grdMaterial.Rows[index].Selected = false;
                    }
                }
                return;
            }
            // Same duplication as the material branch, applied to the part grid.
            if (this._optimize.grdPart.Focused == true)
            {
                if (this._optimize.grdPart.SelectedRows.Count != 1)
                {
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                for (int k = 0; k < this._optimize.grdPart.SelectedRows.Count; k++)
                {
                    int index = this._optimize.grdPart.SelectedRows[k].Index;
                    if ((this._optimize.grdPart.Rows[index].Cells[0] != null) && (this._optimize.grdPart.Rows[index].Cells[0].Value != null) && (index < (this._optimize.grdPart.Rows.Count - 1)))
                    {
                        string clonaName = this._optimize.grdPart.Rows[index].Cells[0].Value.ToString();
                        this._optimize.grdPart.Rows.Insert(index + 1);
                        this._optimize.grdPart.Rows[index + 1].Cells[0].Value = clonaName + "_";
                        for (int m = 1; m < this._optimize.grdPart.Rows[index].Cells.Count; m++)
                        {
                            cellClonata = this._optimize.grdPart.Rows[index].Cells[m];
                            this._optimize.grdPart.Rows[index + 1].Cells[m].Value = cellClonata.Value;
                        }
                        this._optimize.grdPart.Rows[index].Selected = false;
                    }
                }
                return;
            }
            // Same duplication applied to the extra-part grid.
            if (this._optimize.grdExtraPart.Focused == true)
            {
                if (this._optimize.grdExtraPart.SelectedRows.Count != 1)
                {
                    MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                for (int n = 0; n < this._optimize.grdExtraPart.SelectedRows.Count; n++)
                {
                    int index = this._optimize.grdExtraPart.SelectedRows[n].Index;
                    if ((this._optimize.grdExtraPart.Rows[index].Cells[0] != null) && (this._optimize.grdExtraPart.Rows[index].Cells[0].Value != null) && (index < (this._optimize.grdExtraPart.Rows.Count - 1)))
                    {
                        string clonaName = this._optimize.grdExtraPart.Rows[index].Cells[0].Value.ToString();
                        this._optimize.grdExtraPart.Rows.Insert(index + 1);
                        this._optimize.grdExtraPart.Rows[index + 1].Cells[0].Value = clonaName + "_";
                        for (int j = 1; j < this._optimize.grdExtraPart.Rows[index].Cells.Count; j++)
                        {
                            cellClonata = this._optimize.grdExtraPart.Rows[index].Cells[j];
                            this._optimize.grdExtraPart.Rows[index + 1].Cells[j].Value = cellClonata.Value;
                        }
                        this._optimize.grdExtraPart.Rows[index].Selected = false;
                    }
                }
                return;
            }
            // Reached only when none of the three grids has focus.
            MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Esegue il cut dei dati di un materiale o di un pezzo o di un pezzo extra, ecc.
        /// </summary>        
        /// <param name="">Evento di cilk</param>
        /// <returns>Nessuno</returns>
        private void btnOptimCut_Click(object sender, System.EventArgs e)
        {
        
            // Any exception raised while cutting is shown to the user as a message box with its
            // text.
            try
            {
                string message;
                message = "";
                Funzioni.RisorsaStringa(293, AG_sLingua, out message);
                if (this._optimize.grdMaterial.Focused == true)
                {
                    // At least one selected row is required; unlike copy, several rows can be cut
                    // in one go.
                    if (this._optimize.grdMaterial.SelectedRows.Count < 1)
                    {
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (doCBOptimMaterial == null)
                    {
                        doCBOptimMaterial = new DataObject();
                    }
                    // GetClipboardContent builds a DataObject from the selected cells; it is kept
                    // in doCBOptimMaterial and only its comma-separated-values form is put on the
                    // system clipboard.
                    this.doCBOptimMaterial = this._optimize.grdMaterial.GetClipboardContent();
                    Clipboard.SetDataObject(this.doCBOptimMaterial.GetData(DataFormats.CommaSeparatedValue));
                    // Removing from the bottom up keeps the indexes of rows not yet visited valid,
                    // and starting at Rows.Count - 2 never removes the last row. Example: 4 rows
                    // with rows 0 and 2 selected removes row 2, skips row 1, then removes row 0.
                    for (int i = this._optimize.grdMaterial.Rows.Count - 2; i >= 0; i--)
                    {
                        if (this._optimize.grdMaterial.Rows[i].Selected)
                        {
                            this._optimize.grdMaterial.Rows.RemoveAt(i);
                        }
                    }
                    return;
                }
                // Same cut as for materials, followed by AllineaParamPart on the optimisation
                // view; the material branch makes no such call.
                if (this._optimize.grdPart.Focused == true)
                {
                    if (this._optimize.grdPart.SelectedRows.Count < 1)
                    {
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (doCBOptimPart == null)
                    {
                        doCBOptimPart = new DataObject();
                    }
                    this.doCBOptimPart = this._optimize.grdPart.GetClipboardContent();
                    Clipboard.SetDataObject(this.doCBOptimPart.GetData(DataFormats.CommaSeparatedValue));
                    for (int j = this._optimize.grdPart.Rows.Count - 2; j >= 0; j--)
                    {
                        if (this._optimize.grdPart.Rows[j].Selected)
                        {
                            this._optimize.grdPart.Rows.RemoveAt(j);
                        }
                    }
                    // Aggiorno Il grafico
                    this._optimize.AllineaParamPart();
                    return;
                }
                // Same cut for the extra-part grid, followed by AllineaParamExtraPart.
                if (this._optimize.grdExtraPart.Focused == true)
                {
                    if (this._optimize.grdExtraPart.SelectedRows.Count < 1)
                    {
                        MessageBox.Show(message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (doCBOptimExtraPart == null)
                    {
                        doCBOptimExtraPart = new DataObject();
                    }
                    this.doCBOptimExtraPart = this._optimize.grdExtraPart.GetClipboardContent();
                    Clipboard.SetDataObject(this.doCBOptimExtraPart.GetData(DataFormats.CommaSeparatedValue));
                    for (int k = this._optimize.grdExtraPart.Rows.Count - 2; k >= 0; k--)
                    {
                        if (this._optimize.grdExtraPart.Rows[k].Selected)
                        {
                            this._optimize.grdExtraPart.Rows.RemoveAt(k);
                        }
                    }
                    // Aggiorno Il grafico
                    this._optimize.AllineaParamExtraPart();
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

    
    }
}
