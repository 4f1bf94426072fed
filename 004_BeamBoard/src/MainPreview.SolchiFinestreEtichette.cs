/*
 * Click handlers edit three kinds of per-row data kept as semicolon-separated text in the Tag of
 * cells of the grdTagli row at AG_nIndiceTagli: cell 4 for frmInsSolchi records, cell 5 for
 * frmInsFinestre, cell 3 for frmInsEtichette. Each handler parses any stored text, seeds its
 * dialog from it or from current values, shows the dialog modally, and on OK rewrites the Tag and
 * refreshes the editor. Print, PrintDimX and PrintDimY measure text with the gmf glyph metrics and
 * draw it through the OpenGL display lists based at _fontBase, only when it fits the given
 * rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace BeamBoard
{
    public partial class MainPreview : UserControl
    {
        private void cmsSolchi_Click(object sender, EventArgs e)
        {
            // sMsg (resource 57) is the text of the Yes/No prompt shown when a stored record's box
            // size differs from the current one.
            string sMessage = "";
            Funzioni.RisorsaStringa(57, _edt.BeamMainForm1.AG_sLingua, out sMessage);
            string sMsg = sMessage;
            byte bOr = 0;
            // Becomes true if any _mxExec record for this row is a Longitudinale cut; it
            // suppresses the box-size prompt for records with AG_bOrient 1.
            bool bLongitudinaleCorrente = false;
            foreach (MxRecord mx in _mxExec)
            {
                if (mx.AG_nIndiceTagli == AG_nIndiceTagli && mx.CutType == CuttingType.Longitudinale)
                {
                    bLongitudinaleCorrente = true;
                }
            }
            frmInsSolchi frmSolchi = new frmInsSolchi();
            // With no editor the handler returns before any dialog setup or display.
            if (_edt == null) return;
            frmSolchi.BeamMainForm1 = _edt.BeamMainForm1;
            frmSolchi.Font = _edt.BeamMainForm1.AG_fontBarraMessaggi;
            frmSolchi.SetFrameDimensions(AG_dLungBox, AG_dAltBox, false, null);
            string[] sVal = null;
            // A null Tag leaves sVal null, so parsing is skipped and a default record is built
            // instead.
            if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[4].Tag != null)
            {
                sVal = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[4].Tag.ToString().Split(';');
            }
            int nInit = 0, nRecords = 0;
            string sPress = "";
            Funzioni.RisorsaStringa(22, _edt.BeamMainForm1.AG_sLingua, out sPress);
            string sCutLong = "";
            Funzioni.RisorsaStringa(27, _edt.BeamMainForm1.AG_sLingua, out sCutLong);
            string sPressZeta = "";
            Funzioni.RisorsaStringa(31, _edt.BeamMainForm1.AG_sLingua, out sPressZeta);
            Piece stPie = null;
            // A cleared Tag ("") splits into one empty element, so Length > 1 treats it as holding
            // no records.
            if (sVal != null && sVal.Length > 1)
            {
                // nInit 1 marks that stored records were loaded; it stops the default record being
                // added and selects the box-length rules used at save time.
                nInit = 1;
                // Each record is 17 fields and the saved text ends with ";", so Split leaves one
                // trailing empty element; two records give 35 elements and 35 / 17 = 2, the
                // integer division dropping the extra one.
                nRecords = sVal.Length / 17;
                for (int i = 0 ; i < nRecords ; i++)
                {
                    frmInsSolchi.stRecord st = new frmInsSolchi.stRecord();
                    st.Resetta();
                    st.AG_nSolco = Convert.ToInt32(sVal[i * 17 + 0]);
                    st.AG_bOrient = Convert.ToByte(sVal[1 + i * 17]);
                    // bOr ends up holding the orientation of the last parsed record and drives the
                    // save-time length adjustments.
                    bOr = st.AG_bOrient;
                    st.AG_dQIn = Convert.ToDouble(sVal[2 + i * 17]);
                    st.AG_dQFin = Convert.ToDouble(sVal[3 + i * 17]);
                    st.AG_dQBaseT = Convert.ToDouble(sVal[4 + i * 17]);
                    st.AG_dProf = Convert.ToDouble(sVal[5 + i * 17]);
                    st.AG_dLarg = Convert.ToDouble(sVal[6 + i * 17]);
                    byte bInterr;
                    // Fields 7 and 16 go through TryParse, so text that is not a byte keeps the
                    // value left by Resetta instead of throwing.
                    if (byte.TryParse(sVal[7 + i * 17], out bInterr))
                    {
                        st.AG_bInterr = Convert.ToByte(sVal[7 + i * 17]);
                    }
                    st.AG_dCorrez = Convert.ToDouble(sVal[8 + i * 17]);
                    // Empty fields 9 to 15 are skipped and keep their Resetta defaults.
                    if (sVal[9 + i * 17] != "")
                    {
                        st.AG_dDistanza = Convert.ToDouble(sVal[9 + i * 17]);
                    }
                    if (sVal[10 + i * 17] != "")
                    {
                        st.AG_nRipetizioni = Convert.ToInt32(sVal[10 + i * 17]);
                    }
                    if (sVal[11 + i * 17] != "")
                    {
                        st.AG_nRecord = Convert.ToInt32(sVal[11 + i * 17]);
                    }
                    if (sVal[12 + i * 17] != "")
                    {
                        st.AG_dLungBox = Convert.ToDouble(sVal[12 + i * 17]);
                    }
                    if (sVal[13 + i * 17] != "")
                    {
                        st.AG_dAltBox = Convert.ToDouble(sVal[13 + i * 17]);
                    }
                    if (sVal[14 + i * 17] != "")
                    {
                        st.AG_dOffsetSx = Convert.ToDouble(sVal[14 + i * 17]);
                    }
                    if (sVal[15 + i * 17] != "")
                    {
                        st.AG_dOffsetDx = Convert.ToDouble(sVal[15 + i * 17]);
                    }
                    byte bAuto;
                    if (byte.TryParse(sVal[16 + i * 17], out bAuto))
                    {
                        st.AG_bAutoCorrez = Convert.ToByte(sVal[16 + i * 17]);
                    }
                    // Unless orientation is 1 on a row with a longitudinal cut, a stored box that
                    // differs from the current one by more than 0.001 (e.g. 2500 stored vs 2480
                    // current) triggers the prompt; Yes adopts the current size, No keeps the
                    // stored one.
                    if (!(st.AG_bOrient == 1 & bLongitudinaleCorrente))
                    {
                        if (!(Funzioni.Uguale(st.AG_dLungBox, AG_dLungBox, 0.001) && Funzioni.Uguale(st.AG_dAltBox, AG_dAltBox, 0.001)))
                        {
                            if (MessageBox.Show(this, sMsg, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                st.AG_dLungBox = AG_dLungBox;
                                st.AG_dAltBox = AG_dAltBox;
                            }
                        }
                    }
                    // Every parsed record is added whatever the prompt's answer.
                    frmSolchi.AG_aRecord.Add(st);
                }
            }
            // stPie becomes the first piece of the first matching MxRecord; it stays null if there
            // is no match or PieceOk is empty.
            foreach (MxRecord mx in _mxExec)
            {
                if (mx.AG_nIndiceTagli == AG_nIndiceTagli)
                {
                    foreach (Piece st in mx.PieceOk)
                    {
                        stPie = st;
                        break;
                    }
                    break;
                }
            }
            // The default record takes depth, correction and width from the AG_sSolco* strings;
            // which orientation branches run depends on the AG_bOrient value left by Resetta.
            frmInsSolchi.stRecord stRec = new frmInsSolchi.stRecord();
            stRec.Resetta();
            stRec.AG_dProf = Convert.ToDouble(AG_sSolcoProf);
            stRec.AG_dCorrez = Convert.ToDouble(AG_sSolcoCorrez);
            if (stRec.AG_bOrient == 0)
            {
                stRec.AG_dLarg = Convert.ToDouble(AG_sSolcoLarghezza);
            }
            // This loop takes the same first matching record and first piece as the loop above, so
            // stPie is non-null whenever the body runs. Orientation 0 spans the X extent (XMin 10,
            // XMax 610 gives QFin 600); orientation 1 takes the Y extent as width.
            foreach (MxRecord mx in _mxExec)
            {
                if (mx.AG_nIndiceTagli == AG_nIndiceTagli)
                {
                    foreach (Piece st in mx.PieceOk)
                    {
                        if (stRec.AG_bOrient == 0)
                        {
                            stRec.AG_dQIn = 0;
                            stRec.AG_dQFin = Convert.ToDouble(stPie.XMax - stPie.XMin);
                        }
                        if (stRec.AG_bOrient != 1)
                        {
                            break;
                        }
                        stRec.AG_dLarg = Convert.ToDouble(stPie.YMax - stPie.YMin);
                        break;
                    }
                    break;
                }
            }
            stRec.AG_dDistanza = 0;
            stRec.AG_nRipetizioni = 1;
            stRec.AG_nRecord = 1;
            stRec.AG_dLungBox = AG_dLungBox;
            stRec.AG_dAltBox = AG_dAltBox;
            // The default record is offered only when nothing was parsed.
            if (nInit == 0)
            {
                frmSolchi.AG_aRecord.Add(stRec);
            }
            // The dialog's own fields get the same defaults as stRec, computed the same way.
            frmSolchi.AG_dProf = Convert.ToDouble(AG_sSolcoProf);
            frmSolchi.AG_dCorrez = Convert.ToDouble(AG_sSolcoCorrez);
            if (frmSolchi.AG_bOrient == 0)
            {
                frmSolchi.AG_dLarg = Convert.ToDouble(AG_sSolcoLarghezza);
            }
            foreach (MxRecord mx in _mxExec)
            {
                if (mx.AG_nIndiceTagli == AG_nIndiceTagli)
                {
                    foreach (Piece st in mx.PieceOk)
                    {
                        if (frmSolchi.AG_bOrient == 0)
                        {
                            frmSolchi.AG_dQIn = 0;
                            frmSolchi.AG_dQFin = Convert.ToDouble(stPie.XMax - stPie.XMin);
                        }
                        if (frmSolchi.AG_bOrient != 1)
                        {
                            break;
                        }
                        frmSolchi.AG_dLarg = Convert.ToDouble(stPie.YMax - stPie.YMin);
                        break;
                    }
                    break;
                }
            }
            frmSolchi.AG_dDistanza = 0;
            frmSolchi.AG_nRipetizioni = 1;
            frmSolchi.AG_nRecord = 1;
            frmSolchi.AG_dLungBox = AG_dLungBox;
            frmSolchi.AG_dAltBox = AG_dAltBox;
            // Trim values are passed as their unparsed strings.
            frmSolchi.AG_sRifiloPretaglio = AG_sRifiloPretaglio;
            frmSolchi.AG_sRifiloLongitudinale = AG_sRifiloLongitudinale;
            frmSolchi.AG_sRifiloTrasversale = AG_sRifiloTrasversale;
            frmSolchi.AG_sRifiloZeta = AG_sRifiloZeta;
            if (frmSolchi.ShowDialog() == DialogResult.OK)
            {
                // On AG_bErrore the handler returns without touching the Tag or refreshing the
                // editor.
                if (frmSolchi.AG_bErrore)
                {
                    frmSolchi.Dispose();
                    return;
                }
                if (frmSolchi.AG_bElimina)
                {
                    // An empty Tag is read back on the next open as no records.
                    _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[4].Tag = "";
                }
                else
                {
                    // The Tag is rebuilt from scratch from every record the dialog holds.
                    _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[4].Tag = "";
                    for (int i = 0 ; i < frmSolchi.AG_aRecord.Count ; i++)
                    {
                        frmInsSolchi.stRecord st = (frmInsSolchi.stRecord)(frmSolchi.AG_aRecord[i]);
                        // Length adjustments apply only when column 0 shows resource string 22 or
                        // 31.
                        if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[0].Value != null)
                        {
                            if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[0].Value.ToString() == sPress ||
                              _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[0].Value.ToString() == sPressZeta)
                            {
                                // Orientation 1: with loaded records, a box length off from the
                                // current one is reset to it, and an equal one is reduced by
                                // AG_sRifiloTrasversale only if the last parsed orientation was 0;
                                // a fresh record is always reduced (2500 with trim 5 gives 2495).
                                if (st.AG_bOrient == 1)
                                {
                                    if (!(nInit == 0))
                                    {
                                        if (!(Funzioni.Uguale(AG_dLungBox, st.AG_dLungBox, 0.001)))
                                        {
                                            st.AG_dLungBox = AG_dLungBox;
                                        }
                                        else
                                        {
                                            if (bOr == 0)
                                            {
                                                st.AG_dLungBox = st.AG_dLungBox - Convert.ToDouble(AG_sRifiloTrasversale);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        st.AG_dLungBox = st.AG_dLungBox - Convert.ToDouble(AG_sRifiloTrasversale);
                                    }
                                }
                                else if (nInit == 1 && bOr == 1)
                                {
                                    // Another orientation, when loaded records ended with
                                    // orientation 1, gets the trim added back to both box length
                                    // and end position (2495 + 5 = 2500).
                                    st.AG_dLungBox = st.AG_dLungBox + Convert.ToDouble(AG_sRifiloTrasversale);
                                    st.AG_dQFin = st.AG_dQFin + Convert.ToDouble(AG_sRifiloTrasversale);
                                }
                            }
                        }
                        // Field order here must match the parse indices 0 to 16; field 0 is the
                        // literal "1" and every field ends with ";", giving the trailing empty
                        // element the parser discards.
                        _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[4].Tag = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[4].Tag + "1;"
                        +st.AG_bOrient + ";"
                        +st.AG_dQIn + ";"
                        +st.AG_dQFin + ";"
                        +st.AG_dQBaseT + ";"
                        +st.AG_dProf + ";"
                        +st.AG_dLarg + ";"
                        +st.AG_bInterr + ";"
                        +st.AG_dCorrez + ";"
                        +st.AG_dDistanza + ";"
                        +st.AG_nRipetizioni + ";"
                        +st.AG_nRecord + ";"
                        +st.AG_dLungBox + ";"
                        +st.AG_dAltBox + ";"
                        +st.AG_dOffsetSx + ";"
                        +st.AG_dOffsetDx + ";"
                        +st.AG_bAutoCorrez + ";";
                    }
                }
                // The refresh redraws, runs ShowIDPezzi with AG_bRicorsivo set only for that call,
                // marks the editor modified, enables btnSimul5 and disables btnLaser.
                _edt.Show(-1, false);
                _edt.BeamMainForm1.AG_bRicorsivo = true;
                _edt.ShowIDPezzi();
                _edt.BeamMainForm1.AG_bRicorsivo = false;
                _edt.AG_bModificaEditor = true;
                (_edt.BeamMainForm1.btnSimul5 as DevComponents.DotNetBar.BaseItem).Enabled = true;
                (_edt.BeamMainForm1.btnLaser as DevComponents.DotNetBar.BaseItem).Enabled = false;
            }
            frmSolchi.Dispose();
        }

        /// <summary>
        /// Holds one record of 11 fields in cell 5, which the dialog edits directly.
        /// </summary>
        private void cmsFinestre_Click(object sender, EventArgs e)
        {
            frmInsFinestre frmSolchi = new frmInsFinestre();
            // With no editor it returns before the dialog is set up or shown.
            if (_edt == null) return;
            frmSolchi.BeamMainForm1 = _edt.BeamMainForm1;
            frmSolchi.Font = _edt.BeamMainForm1.AG_fontBarraMessaggi;
            frmSolchi.SetFrameDimensions(AG_dLungBox, AG_dAltBox, false, null);
            string[] sVal = null;
            if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[5].Tag != null)
            {
                sVal = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[5].Tag.ToString().Split(';');
            }
            int nInit = 0;
            string sPress = "";
            Funzioni.RisorsaStringa(22, _edt.BeamMainForm1.AG_sLingua, out sPress);
            string sCutLong = "";
            Funzioni.RisorsaStringa(27, _edt.BeamMainForm1.AG_sLingua, out sCutLong);
            string sPressZeta = "";
            Funzioni.RisorsaStringa(31, _edt.BeamMainForm1.AG_sLingua, out sPressZeta);
            if (sVal != null && sVal.Length > 1)
            {
                // Field 0 is the "1" written on save, so any stored record sets nInit to 1.
                nInit = Convert.ToInt32(sVal[0]);
                frmSolchi.AG_dQIn = Convert.ToDouble(sVal[1]);
                frmSolchi.AG_dQFin = Convert.ToDouble(sVal[2]);
                frmSolchi.AG_dQBaseT = Convert.ToDouble(sVal[3]);
                frmSolchi.AG_dAlt = Convert.ToDouble(sVal[4]);
                frmSolchi.AG_dCorrez = Convert.ToDouble(sVal[5]);
                // Convert.ToBoolean accepts the "True"/"False" text produced when the bools were
                // concatenated on save.
                frmSolchi.AG_bCentraOriz = Convert.ToBoolean(sVal[6]);
                frmSolchi.AG_bCentraVert = Convert.ToBoolean(sVal[7]);
                frmSolchi.AG_dLungBox = Convert.ToDouble(sVal[8]);
                frmSolchi.AG_dAltBox = Convert.ToDouble(sVal[9]);
                byte bAuto;
                // A non-byte field 10 leaves the dialog's default in place.
                if (byte.TryParse(sVal[10], out bAuto))
                {
                    frmSolchi.AG_bAutoCorrez = Convert.ToByte(sVal[10]);
                }
            }
            // With no stored record, correction comes from AG_sFinestraCorrez and the box from the
            // current size; other fields keep the dialog's defaults.
            if (nInit == 0)
            {
                frmSolchi.AG_dCorrez = Convert.ToDouble(AG_sFinestraCorrez);
                frmSolchi.AG_dLungBox = AG_dLungBox;
                frmSolchi.AG_dAltBox = AG_dAltBox;
            }
            frmSolchi.AG_sRifiloPretaglio = AG_sRifiloPretaglio;
            frmSolchi.AG_sRifiloLongitudinale = AG_sRifiloLongitudinale;
            frmSolchi.AG_sRifiloTrasversale = AG_sRifiloTrasversale;
            frmSolchi.AG_sRifiloZeta = AG_sRifiloZeta;
            if (frmSolchi.ShowDialog() == DialogResult.OK)
            {
                if (frmSolchi.AG_bErrore)
                {
                    frmSolchi.Dispose();
                    return;
                }
                if (frmSolchi.AG_bElimina)
                {
                    _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[5].Tag = "";
                }
                else
                {
                    if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[0].Value != null)
                    {
                        if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[0].Value.ToString() == sPress
                          || _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[0].Value.ToString() == sPressZeta)
                        {
                            // A new record's length is reduced by the transverse trim; a stored
                            // one is reset to the current length only when they differ by more
                            // than 0.001.
                            if (nInit == 0)
                            {
                                frmSolchi.AG_dLungBox = frmSolchi.AG_dLungBox - Convert.ToDouble(AG_sRifiloTrasversale);
                            }
                            else
                            {
                                if (!(Funzioni.Uguale(AG_dLungBox, frmSolchi.AG_dLungBox, 0.001)))
                                {
                                    frmSolchi.AG_dLungBox = AG_dLungBox;
                                }
                            }
                        }
                    }
                    // The leading "1" is what the next open reads back into nInit.
                    _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[5].Tag = "1;"
                    +frmSolchi.AG_dQIn + ";"
                    +frmSolchi.AG_dQFin + ";"
                    +frmSolchi.AG_dQBaseT + ";"
                    +frmSolchi.AG_dAlt + ";"
                    +frmSolchi.AG_dCorrez + ";"
                    +frmSolchi.AG_bCentraOriz + ";"
                    +frmSolchi.AG_bCentraVert + ";"
                    +frmSolchi.AG_dLungBox + ";"
                    +frmSolchi.AG_dAltBox + ";"
                    +frmSolchi.AG_bAutoCorrez + ";";
                }
                // Same refresh as the other handler.
                _edt.Show(-1, false);
                _edt.BeamMainForm1.AG_bRicorsivo = true;
                _edt.ShowIDPezzi();
                _edt.BeamMainForm1.AG_bRicorsivo = false;
                _edt.AG_bModificaEditor = true;
                (_edt.BeamMainForm1.btnSimul5 as DevComponents.DotNetBar.BaseItem).Enabled = true;
                (_edt.BeamMainForm1.btnLaser as DevComponents.DotNetBar.BaseItem).Enabled = false;
            }
            frmSolchi.Dispose();
        }

        private void cmsEtichette_Click(object sender, EventArgs e)
        {
            if (_edt == null)
            {
                return;
            }
            frmInsEtichette frmEtich = new frmInsEtichette();
            frmEtich.BeamMainForm1 = _edt.BeamMainForm1;
            frmEtich.Font = _edt.BeamMainForm1.AG_fontBarraMessaggi;
            // One entry per piece in PieceOk of every matching MxRecord, without stopping at the
            // first, with sizes as absolute extents (XMin 0, XMax 400 gives DimX 400).
            foreach (MxRecord mx in _mxExec)
            {
                if (mx.AG_nIndiceTagli == AG_nIndiceTagli)
                {
                    foreach (Piece st in mx.PieceOk)
                    {
                        Editor.stEtichetta stData = new Editor.stEtichetta();
                        stData.Resetta();
                        stData.AG_sId = st._sID;
                        stData.AG_dDimX = Math.Abs(st.XMax - st.XMin);
                        stData.AG_dDimY = Math.Abs(st.YMax - st.YMin);
                        frmEtich.AG_aEtichette.Add(stData);
                    }
                }
            }
            string[] sVal = null;
            // Cell 3 holds triples of code;id;repetitions.
            if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[3].Tag != null)
            {
                sVal = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[3].Tag.ToString().Split(';');
            }
            if (sVal != null && sVal.Length > 1)
            {
                // Two triples give 7 elements after Split, and 7 / 3 = 2 ignores the trailing
                // empty one.
                int nRecords = sVal.Length / 3;
                for (int i = 0 ; i < nRecords ; i++)
                {
                    if ((frmEtich.AG_aEtichette != null))
                    {
                        // A stored triple is applied to every entry with the same ID, and the
                        // updated st is written back at index j; triples whose ID matches no
                        // current piece are dropped.
                        for (int j = 0 ; j < frmEtich.AG_aEtichette.Count ; j++)
                        {
                            Editor.stEtichetta st = (Editor.stEtichetta)(frmEtich.AG_aEtichette[j]);
                            if (sVal[1 + i * 3] == st.AG_sId)
                            {
                                st.AG_sCodice = sVal[0 + i * 3];
                                st.AG_nRip = Convert.ToInt32(sVal[2 + i * 3]);
                                frmEtich.AG_aEtichette[j] = st;
                            }
                        }
                    }
                }
            }
            if (frmEtich.ShowDialog() == DialogResult.OK)
            {
                if (frmEtich.AG_bElimina)
                {
                    _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[3].Tag = "";
                }
                else if ((frmEtich.AG_aEtichette != null))
                {
                    _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[3].Tag = "";
                    for (int i = 0 ; i < frmEtich.AG_aEtichette.Count ; i++)
                    {
                        Editor.stEtichetta st = (Editor.stEtichetta)(frmEtich.AG_aEtichette[i]);
                        // Only entries with at least one repetition are saved, so setting
                        // repetitions to 0 removes an entry.
                        if (st.AG_nRip >= 1)
                        {
                            _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[3].Tag = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[3].Tag + st.AG_sCodice + ";" +
                            st.AG_sId + ";" + st.AG_nRip + ";";
                        }
                    }
                }
                // Unlike the other handlers, this refresh clears AG_bLeggeTutteLeEtichette and
                // does not enable btnSimul5.
                _edt.BeamMainForm1.AG_bLeggeTutteLeEtichette = false;
                _edt.Show(-1, false);
                _edt.BeamMainForm1.AG_bRicorsivo = true;
                _edt.ShowIDPezzi();
                _edt.BeamMainForm1.AG_bRicorsivo = false;
                _edt.AG_bModificaEditor = true;
                (_edt.BeamMainForm1.btnLaser as DevComponents.DotNetBar.BaseItem).Enabled = false;
            }
            frmEtich.Dispose();
        }

        /// <summary>
        /// Width is the sum of gmfCellIncX and height the largest gmfBlackBoxY, both in font units,
        /// so rectangle extents are divided by scale before comparing. The text is drawn centered
        /// in the rectangle only if it fits.
        /// </summary>
        internal void Print(string text, float size, double dQuotaXMin, double dQuotaYMax, double dQuotaXMax, double dQuotaYMin, double dMargine, bool bPrintDimY)
        {
            if (text == null || text.Length == 0)
                return;
            // A size of 0 falls back to _fontSize.
            float scale = (size == 0 ? _fontSize : size);
            float w = 0, h = 0;
            char[] c = text.ToCharArray();
            for (int i = 0 ; i < (text.Length) ; i++)
            {
                w += gmf[(int)c[i]].gmfCellIncX;
                h = Math.Max(h, gmf[(int)c[i]].gmfBlackBoxY);
            }
            bool fitted = false;
            if (_edt.BeamMainForm1.AG_bAnteprimaDimensioni)
            {
                // With the preview flag on, extra room is required: width beyond w plus 1.5h (the
                // h allowance dropped without a Y dimension) and height beyond 2.5h. With scale
                // 10, w 30, h 8 the span must exceed 420 wide and 200 high.
                double dAnte = h * 1.5;
                if (!bPrintDimY) dAnte = 0; // Senza quota Y nessun offset
                if (((dQuotaXMax - dQuotaXMin) / scale) > (w + dAnte) && ((dQuotaYMax - dQuotaYMin) / scale) > (h * 2.5))
                {
                    fitted = true;
                }
                else
                {
                    fitted = false;
                }
            }
            else
            {
                // Without the preview flag the text only has to be strictly smaller than the
                // rectangle.
                if (((dQuotaXMax - dQuotaXMin) / scale) > w && ((dQuotaYMax - dQuotaYMin) / scale) > h)
                {
                    fitted = true;
                }
                else
                {
                    fitted = false;
                }
            }

            // These are half-extents, added to XMin and subtracted from YMax to reach the center.
            double dQuotaXCentro = (dQuotaXMax - dQuotaXMin) / 2;
            double dQuotaYCentro = (dQuotaYMax - dQuotaYMin) / 2;
            // The color is set even when nothing is drawn.
            Gl.glColor3ub(PieceDumpFontColor.R, PieceDumpFontColor.G, PieceDumpFontColor.B);
            if (fitted)
            {
                Gl.glPushMatrix();
                Gl.glScalef(scale, scale, scale);
                // In scaled units the origin is the center minus half the text: XMin 0, XMax 600,
                // scale 10, w 30 gives 30 - 15 = 15, so the text spans 150 to 450.
                Gl.glTranslatef((float)((dQuotaXMin + dQuotaXCentro) / scale) - w / 2, (float)((dQuotaYMax - dQuotaYCentro) / scale) - h / 2, 0.0f);
                // Saving GL_LIST_BIT lets glPopAttrib undo the glListBase change.
                Gl.glPushAttrib(Gl.GL_LIST_BIT);
                Gl.glListBase(_fontBase);  // indirizzo lista dei caratteri
                byte[] textb = new byte[text.Length];
                /* Translate the string into an array of bytes. */
                for (int i = 0 ; i < text.Length ; i++)
                {
                    // Each char is cast to its low 8 bits, because glCallLists looks up list
                    // _fontBase plus the byte code.
                    textb[i] = (byte)text[i];
                }
                Gl.glCallLists(text.Length, Gl.GL_UNSIGNED_BYTE, textb);  // disegna il testo dall'array di byte
                Gl.glPopAttrib();
                Gl.glPopMatrix();
            }
        }

        /// <summary>
        /// Same measuring as Print, with no preview-flag allowance. The label is centered
        /// horizontally and hung below the top edge; the return value reports whether it was drawn.
        /// </summary>
        internal bool PrintDimX(string text, float size, double dQuotaXMin, double dQuotaYMax, double dQuotaXMax, double dQuotaYMin, double dMargine)
        {
            bool fitted = false;
            if (text == null || text.Length == 0)
                return fitted;
            float scale = (size == 0 ? _fontSize : size);
            float w = 0, h = 0;
            char[] c = text.ToCharArray();
            for (int i = 0 ; i < (text.Length) ; i++)
            {
                w += gmf[(int)c[i]].gmfCellIncX;
                h = Math.Max(h, gmf[(int)c[i]].gmfBlackBoxY);
            }
            if (((dQuotaXMax - dQuotaXMin) / scale) > w && ((dQuotaYMax - dQuotaYMin) / scale) > h)
            {
                fitted = true;
            }
            else
            {
                fitted = false;
            }

            double dQuotaXCentro = (dQuotaXMax - dQuotaXMin) / 2;
            Gl.glColor3ub(PieceDumpFontColor.R, PieceDumpFontColor.G, PieceDumpFontColor.B);
            if (fitted)
            {
                Gl.glPushMatrix();
                Gl.glScalef(scale, scale, scale);
                // Traslazione opportuna
                Gl.glTranslatef((float)((dQuotaXMin + dQuotaXCentro) / scale) - w / 2, (float)(dQuotaYMax / scale) - h - (float)(dMargine / scale), 0.0f);
                Gl.glPushAttrib(Gl.GL_LIST_BIT);
                Gl.glListBase(_fontBase);  // indirizzo lista dei caratteri
                byte[] textb = new byte[text.Length];
                /* Translate the string into an array of bytes. */
                for (int i = 0 ; i < text.Length ; i++)
                {
                    textb[i] = (byte)text[i];
                }
                Gl.glCallLists(text.Length, Gl.GL_UNSIGNED_BYTE, textb);  // disegna il testo dall'array di byte
                Gl.glPopAttrib();
                Gl.glPopMatrix();
            }
            return fitted;
        }

        /// <summary>
        /// The text is drawn rotated, so its width needs vertical room and its height horizontal
        /// room, and it is centered vertically just inside the right edge.
        /// </summary>
        internal bool PrintDimY(string text, float size, double dQuotaXMin, double dQuotaYMax, double dQuotaXMax, double dQuotaYMin, double dMargine, bool bPrintDimX, string textDimX)
        {
            bool fitted = false;
            if (text == null || text.Length == 0)
                return fitted;
            float scale = (size == 0 ? _fontSize : size);
            float w = 0, h = 0;
            char[] c = text.ToCharArray();
            for (int i = 0 ; i < (text.Length) ; i++)
            {
                w += gmf[(int)c[i]].gmfCellIncX;
                h = Math.Max(h, gmf[(int)c[i]].gmfBlackBoxY);
            }

            // When an X label is also shown and the span is narrower than that label plus 1.5h,
            // the text needs w + 1.5h of height instead of w.
            if (bPrintDimX)
            {
                // Calcola l'altezza massima della dimensione X
                float wDimX = 0, hDimX = 0;
                char[] cDimX = textDimX.ToCharArray();
                for (int i = 0 ; i < (textDimX.Length) ; i++)
                {
                    wDimX += gmf[(int)cDimX[i]].gmfCellIncX;
                    hDimX = Math.Max(hDimX, gmf[(int)cDimX[i]].gmfBlackBoxY);
                }

                if (((dQuotaXMax - dQuotaXMin) / scale) < (wDimX + h * 1.5))
                {
                    if (((dQuotaXMax - dQuotaXMin) / scale) > h && ((dQuotaYMax - dQuotaYMin) / scale) > (w + h * 1.5))
                    {
                        fitted = true;
                    }
                    else
                    {
                        fitted = false;
                    }
                }
                else
                {
                    if (((dQuotaXMax - dQuotaXMin) / scale) > h && ((dQuotaYMax - dQuotaYMin) / scale) > w)
                    {
                        fitted = true;
                    }
                    else
                    {
                        fitted = false;
                    }
                }
            }
            else
            {
                if (((dQuotaXMax - dQuotaXMin) / scale) > h && ((dQuotaYMax - dQuotaYMin) / scale) > w)
                {
                    fitted = true;
                }
                else
                {
                    fitted = false;
                }
            }

            double dQuotaYCentro = (dQuotaYMax - dQuotaYMin) / 2;
            Gl.glColor3ub(PieceDumpFontColor.R, PieceDumpFontColor.G, PieceDumpFontColor.B);
            if (fitted)
            {
                Gl.glPushMatrix();
                Gl.glScalef(scale, scale, scale);
                // X sits h plus the margin left of XMax, so the glyph tops reach XMax minus the
                // margin; Y starts at center + w/2 so that, running downward, the text ends at
                // center - w/2.
                Gl.glTranslatef((float)(dQuotaXMax / scale) - h - (float)(dMargine / scale), (float)((dQuotaYMax - dQuotaYCentro) / scale) + w / 2, 0);
                Gl.glPushAttrib(Gl.GL_LIST_BIT);
                Gl.glListBase(_fontBase);  // indirizzo lista dei caratteri
                byte[] textb = new byte[text.Length];
                /* Translate the string into an array of bytes. */
                for (int i = 0 ; i < text.Length ; i++)
                {
                    textb[i] = (byte)text[i];
                }
                // Applied after the translation, so the 270° turn is about the label's origin: the
                // advance points down (-Y) and the glyph tops point toward +X.
                Gl.glRotatef(270, 0, 0, 1);
                Gl.glCallLists(text.Length, Gl.GL_UNSIGNED_BYTE, textb);  // disegna il testo dall'array di byte
                Gl.glPopAttrib();
                Gl.glPopMatrix();
            }
            return fitted;
        }

    }
}
