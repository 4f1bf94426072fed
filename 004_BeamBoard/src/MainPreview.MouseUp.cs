/*
 * Builds the preview's right-click context menu from what lies under the pointer. During
 * simulation it proceeds only while the first program list is in start, and only for right clicks
 * in the EDITOR split; every other case closes the menu. The same two-pass hit test as the click
 * handler picks a residue or good piece. The handler then sets the shared fields describing the
 * chosen cut (AG_nIndiceTagli, AG_Residuo, AG_bTagli, the AG_dLimite values and the box size) and
 * fills tsTagli with the cut types offered next. A click on empty area offers the first cuts on
 * the whole piece, and the method ends by invalidating the preview.
 */
#pragma warning disable format
#pragma warning disable 8981
#pragma warning disable CS8618, CS8625, CS1591, CS0168, CS0219, CS8669, CS0414

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using DevComponents.DotNetBar;
using RalneVo.DBConf.v2;
using RalneVo.OptiCutterBase;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace BeamBoard {
    public partial class MainPreview : UserControl {
        private void ctrOGL_MouseUp(object? sender, MouseEventArgs e) {
            String s = "";
            bool simulEsec = false;

            // simulEsec is true only when the first list of the lists manager has a program list
            // in start; every link is null-checked, so a missing list simply leaves it false.
            if (_edt.BeamMainForm1._listsManager != null
                && _edt.BeamMainForm1._listsManager.GetListByIndex(0) != null
                && _edt.BeamMainForm1._listsManager.GetListByIndex(0)!.programList != null
                && _edt.BeamMainForm1._listsManager.GetListByIndex(0)!.programList!.ListInStart) {
                simulEsec = true;
            }

            // Each early return closes the menu so no stale menu stays open: during simulation
            // unless simulEsec is set, for any button but the right one, and when the split is not
            // EDITOR.
            if ((!simulEsec) && _Simulazione) {
                contextMenuStrip1!.Close();
                return;
            }
            if (e.Button != MouseButtons.Right) {
                contextMenuStrip1!.Close();
                return;
            }
            if (_edt.BeamMainForm1.AG_sSplitInPresa != "EDITOR") {
                contextMenuStrip1!.Close();
                return;
            }


            ctrOGL.MakeCurrent();
            // Flips window Y to OpenGL's bottom-left origin; _x and _y are the shared point used
            // by every hit test here.
            UnProject(e.X, ctrOGL.Height - e.Y, out _x, out _y);
            if (e.Button == MouseButtons.Right) {
                // Refreshes the localised captions of tsTagli, cmsSolchi, cmsFinestre and
                // cmsEtichette on each click, then empties the menu so it is rebuilt from scratch
                // every time.
                Funzioni!.RisorsaStringa(67, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli!.Text = s;
                Funzioni.RisorsaStringa(35, _edt.BeamMainForm1.AG_sLingua, out s); cmsSolchi!.Text = s;
                Funzioni.RisorsaStringa(36, _edt.BeamMainForm1.AG_sLingua, out s); cmsFinestre!.Text = s;
                Funzioni.RisorsaStringa(37, _edt.BeamMainForm1.AG_sLingua, out s); cmsEtichette!.Text = s;

                contextMenuStrip1!.Items.Clear();
                bool fondInd = false;
                int z = 0;
                int y = 0;
                int fondMx = 0;
                int fondInd2 = 0;

                // First pass stores the record index and list position of the hit. Residue hits
                // break their list loop, but a later PieceOk hit in any record overrides them, so
                // the last good piece under the pointer wins.
                foreach (MxRecord mxCom in _mxExec!) {
                    y = 0;
                    foreach (Piece pezzoTR in mxCom.Residue) {
                        if (pezzoTR.VerificaPuntamento((int)_x, (int)_y)) {
                            fondMx = z;
                            fondInd2 = y;
                            fondInd = true;
                            break;
                        }
                        y++;
                    }
                    y = 0;
                    foreach (Piece pezzoOk in mxCom.PieceOk) {
                        if (pezzoOk.VerificaPuntamento((int)_x, (int)_y)) {
                            fondMx = z;
                            fondInd2 = y;
                            fondInd = true;
                        }
                        y++;
                    }
                    z++;
                }
                z = 0;
                y = 0;

                if (fondInd) {
                    fondInd = false;

                    // Second pass handles only the remembered piece. The residue list is tested
                    // first, so a residue at the same record and position is taken before a good
                    // piece.
                    foreach (MxRecord mxCom in _mxExec) {
                        y = 0;
                        foreach (Piece pezzoTR in mxCom.Residue) {
                            if (pezzoTR.VerificaPuntamento((int)_x, (int)_y) && z == fondMx && y == fondInd2) {
                                fondInd = true;
                                AG_Residuo = true;
                                //Cerco il taglio precedente
                                bool singolo = false;
                                // singolo is true when btnTagli is not checked; it changes which
                                // entries a longitudinal cut offers.
                                if (!_edt.BeamMainForm1.btnTagli.Checked) {
                                    singolo = true;
                                }
                                // prec starts at the clicked record's cut row and cut_prec at its
                                // type; both may advance in the search below.
                                int prec = mxCom.AG_nIndiceTagli;
                                CuttingType cut_prec = mxCom.CutType;
                                AG_bTagli = true;
                                AG_dLimite = 0;
                                AG_dLimiteX = 0;
                                AG_dLimiteY = 0;

                                // lung_tavola is the whole piece's length, used to tell whether a
                                // residue reaches the far X edge.
                                double lung_tavola = Math.Abs(_piece!.XMax - _piece.XMin);
                                double alt_tavola = Math.Abs(_piece.YMax - _piece.YMin);
                                bool trovatoTaglio = false;

                                // AG_dLimite is the residue's extent along the cut axis, less the
                                // one trim that applies, then less the blade thickness. For a
                                // Pretaglio residue from X 0 to 2800 on a piece 2800 long, with
                                // trim 10 and blade 4, it becomes 2800 - 10 - 4 = 2786.
                                switch (mxCom.CutType) {
                                    case CuttingType.Pretaglio:
                                    case CuttingType.TrasversaleP:
                                    case CuttingType.TrasversaleSB:
                                    case CuttingType.Trasversale:
                                    case CuttingType.W:
                                    case CuttingType.WP:
                                        AG_dLimite = pezzoTR.XMax - pezzoTR.XMin;
                                        if (mxCom.CutType == CuttingType.W) {
                                            // For W and WP the Z trim is taken only when
                                            // CercaTaglio finds an earlier transversal cut at this
                                            // residue's XMax.
                                            trovatoTaglio = CercaTaglio(prec, CuttingType.Trasversale, CuttingType.TrasversaleSB, pezzoTR.XMax);
                                        }
                                        else if (mxCom.CutType == CuttingType.WP) {
                                            trovatoTaglio = CercaTaglio(prec, CuttingType.TrasversaleP, CuttingType.TrasversaleP, pezzoTR.XMax);
                                        }
                                        // Only the first matching trim applies. A Pretaglio
                                        // residue must reach the piece length, a transversal
                                        // residue's XMax must equal the pre-cut trim value, and a
                                        // W residue needs a matching transversal cut.
                                        if (Funzioni.Uguale(pezzoTR.XMax, lung_tavola, 0.001) && mxCom.CutType == CuttingType.Pretaglio) AG_dLimite -= Convert.ToDouble(AG_sRifiloPretaglio);
                                        else if (Funzioni.Uguale(pezzoTR.XMax, Convert.ToDouble(AG_sRifiloPretaglio), 0.001) && (mxCom.CutType == CuttingType.Trasversale || mxCom.CutType == CuttingType.TrasversaleSB || mxCom.CutType == CuttingType.TrasversaleP)) AG_dLimite -= Convert.ToDouble(AG_sRifiloTrasversale);
                                        else if (trovatoTaglio && (mxCom.CutType == CuttingType.W || mxCom.CutType == CuttingType.WP)) AG_dLimite -= Convert.ToDouble(AG_sRifiloZeta);
                                        AG_dLimiteX = AG_dLimite;
                                        break;
                                    case CuttingType.LongitudinaleP:
                                    case CuttingType.Longitudinale:
                                    case CuttingType.Zeta:
                                    case CuttingType.ZetaP:
                                        AG_dLimite = pezzoTR.YMax - pezzoTR.YMin;
                                        if (mxCom.CutType == CuttingType.Zeta) {
                                            trovatoTaglio = CercaTaglio(prec, CuttingType.Longitudinale, CuttingType.Longitudinale, pezzoTR.YMin);
                                        }
                                        else if (mxCom.CutType == CuttingType.ZetaP) {
                                            trovatoTaglio = CercaTaglio(prec, CuttingType.LongitudinaleP, CuttingType.LongitudinaleP, pezzoTR.YMin);
                                        }
                                        // Longitudinal residues starting at Y 0 lose the
                                        // longitudinal trim; Z residues lose the Z trim only when
                                        // CercaTaglio finds an earlier longitudinal cut at their
                                        // YMin.
                                        if (Funzioni.Uguale(pezzoTR.YMin, 0, 0.001) && (mxCom.CutType == CuttingType.Longitudinale || mxCom.CutType == CuttingType.LongitudinaleP)) AG_dLimite -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                        else if (trovatoTaglio && (mxCom.CutType == CuttingType.Zeta || mxCom.CutType == CuttingType.ZetaP)) AG_dLimite -= Convert.ToDouble(AG_sRifiloZeta);
                                        AG_dLimiteY = AG_dLimite;
                                        break;
                                }
                                AG_dLimite -= Convert.ToDouble(AG_sSpessoreLama);

                                // Both axis limits are then recomputed whatever the cut type,
                                // replacing the values set in the switch, each with its own trim
                                // and the blade thickness. A 1000 by 500 residue with no trim and
                                // blade 4 gives 996 and 496.
                                AG_dLimiteX = pezzoTR.XMax - pezzoTR.XMin;
                                if (mxCom.CutType == CuttingType.W) {
                                    trovatoTaglio = CercaTaglio(prec, CuttingType.Trasversale, CuttingType.TrasversaleSB, pezzoTR.XMax);
                                }
                                else if (mxCom.CutType == CuttingType.WP) {
                                    trovatoTaglio = CercaTaglio(prec, CuttingType.TrasversaleP, CuttingType.TrasversaleP, pezzoTR.XMax);
                                }
                                if (Funzioni.Uguale(pezzoTR.XMax, lung_tavola, 0.001) && mxCom.CutType == CuttingType.Pretaglio) AG_dLimiteX -= Convert.ToDouble(AG_sRifiloPretaglio);
                                else if (Funzioni.Uguale(pezzoTR.XMax, Convert.ToDouble(AG_sRifiloPretaglio), 0.001) && (mxCom.CutType == CuttingType.Trasversale || mxCom.CutType == CuttingType.TrasversaleSB || mxCom.CutType == CuttingType.TrasversaleP)) AG_dLimiteX -= Convert.ToDouble(AG_sRifiloTrasversale);
                                else if (trovatoTaglio && (mxCom.CutType == CuttingType.W || mxCom.CutType == CuttingType.WP)) AG_dLimiteX -= Convert.ToDouble(AG_sRifiloZeta);
                                AG_dLimiteX -= Convert.ToDouble(AG_sSpessoreLama);

                                AG_dLimiteY = pezzoTR.YMax - pezzoTR.YMin;
                                if (mxCom.CutType == CuttingType.Zeta) {
                                    trovatoTaglio = CercaTaglio(prec, CuttingType.Longitudinale, CuttingType.Longitudinale, pezzoTR.YMin);
                                }
                                else if (mxCom.CutType == CuttingType.ZetaP) {
                                    trovatoTaglio = CercaTaglio(prec, CuttingType.LongitudinaleP, CuttingType.LongitudinaleP, pezzoTR.YMin);
                                }
                                if (Funzioni.Uguale(pezzoTR.YMin, 0, 0.001) && (mxCom.CutType == CuttingType.Longitudinale || mxCom.CutType == CuttingType.LongitudinaleP)) AG_dLimiteY -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                else if (trovatoTaglio && (mxCom.CutType == CuttingType.Zeta || mxCom.CutType == CuttingType.ZetaP)) AG_dLimiteY -= Convert.ToDouble(AG_sRifiloZeta);
                                AG_dLimiteY -= Convert.ToDouble(AG_sSpessoreLama);

                                // Moves prec forward over records from the clicked row on that
                                // TaglioInferiore5 accepts against the clicked type, or that
                                // repeat the last accepted type. It stops at the first record that
                                // TaglioSuperiore accepts; rows below prec are skipped.
                                bool indTroCom = false;
                                foreach (MxRecord mxCom2 in _mxExec) {
                                    if (mxCom2.AG_nIndiceTagli >= prec) {
                                        if (TaglioInferiore5(mxCom2.CutType, mxCom.CutType) || mxCom2.CutType == cut_prec) {
                                            prec = mxCom2.AG_nIndiceTagli;
                                            cut_prec = mxCom2.CutType;
                                            indTroCom = true;
                                        }
                                        else if (TaglioSuperiore(mxCom2.CutType, mxCom.CutType)) {
                                            break;
                                        }
                                    }
                                }

                                // With no record accepted, the row falls back to the
                                // second-to-last grid row, so 6 rows give 4; with fewer than two
                                // rows prec keeps its value.
                                if (!indTroCom && _edt.grdTagli!.Rows.Count >= 2) {
                                    prec = _edt.grdTagli!.Rows.Count - 2;
                                }
                                AG_nIndiceTagli = prec;

                                string sTipoPrec = "";
                                // Cell 0 holds the row's type text, compared below with localised
                                // cut names; cell 1 must hold a value, or the residue loop ends
                                // with no menu.
                                sTipoPrec = _edt.grdTagli!.Rows[prec].Cells[0].Value!.ToString()!;

                                bool trovataCom = false;

                                if (_edt.grdTagli!.Rows[prec].Cells[1].Value == null) {
                                    break;
                                }
                                string sQuotaPrec = _edt.grdTagli!.Rows[prec].Cells[1].Value!.ToString()!;
                                tsTagli!.DropDownItems.Clear();
                                // The submenu lists, by resource string, the cut types that may
                                // follow this residue's own type. Under AG_bBeamBoardStandUp the
                                // transversal types add resource 325, and W offers nothing.
                                switch (pezzoTR._cuttingType) {
                                    case CuttingType.Pretaglio:
                                        Funzioni.RisorsaStringa(21, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        Funzioni.RisorsaStringa(22, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        trovataCom = true;
                                        break;
                                    case CuttingType.LongitudinaleP:
                                        Funzioni.RisorsaStringa(27, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        trovataCom = true;
                                        break;
                                    case CuttingType.TrasversaleP:
                                        Funzioni.RisorsaStringa(28, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        trovataCom = true;
                                        break;
                                    case CuttingType.ZetaP:
                                        Funzioni.RisorsaStringa(29, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        trovataCom = true;
                                        break;
                                    case CuttingType.WP:
                                        Funzioni.RisorsaStringa(30, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        trovataCom = true;
                                        break;
                                    case CuttingType.Longitudinale:
                                        if (singolo) {
                                            Funzioni.RisorsaStringa(31, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        }
                                        else {
                                            Funzioni.RisorsaStringa(22, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        }
                                        trovataCom = true;
                                        break;
                                    case CuttingType.Trasversale:
                                        Funzioni.RisorsaStringa(23, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        if (Program.AG_bBeamBoardStandUp) {
                                            Funzioni.RisorsaStringa(325, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        }
                                        trovataCom = true;
                                        break;
                                    case CuttingType.TrasversaleSB:
                                        Funzioni.RisorsaStringa(24, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        if (Program.AG_bBeamBoardStandUp) {
                                            Funzioni.RisorsaStringa(325, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        }
                                        trovataCom = true;
                                        break;
                                    case CuttingType.Zeta:
                                        Funzioni.RisorsaStringa(25, _edt.BeamMainForm1.AG_sLingua, out s);
                                        bool add = true;
                                        // Under StandUp the Z entry is dropped when the row
                                        // already has that same type text; the menu then stays
                                        // empty.
                                        if (Program.AG_bBeamBoardStandUp && sTipoPrec == s) {
                                            add = false;
                                        }
                                        if (add) {
                                            tsTagli.DropDownItems.Add(s);
                                            trovataCom = true;
                                        }
                                        break;
                                    case CuttingType.W:
                                        if (!Program.AG_bBeamBoardStandUp) {
                                            Funzioni.RisorsaStringa(26, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                            trovataCom = true;
                                        }
                                        break;
                                }
                                // When the switch added nothing, the loop ends and the context
                                // menu stays empty.
                                if (!trovataCom) {
                                    break;
                                }
                                // A residue hit only ever shows the tsTagli submenu.
                                contextMenuStrip1.Items.AddRange(new ToolStripItem[] { tsTagli });

                                break;
                            }
                            y++;
                        }
                        y = 0;
                        foreach (Piece pezzoOk in mxCom.PieceOk) {
                            if (pezzoOk.VerificaPuntamento((int)_x, (int)_y) && z == fondMx && y == fondInd2) {
                                fondInd = true;
                                AG_Residuo = false;

                                #region ...
                                bool singolo = false;
                                if (!_edt.BeamMainForm1.btnTagli.Checked) {
                                    singolo = true;
                                }
                                // For a good piece, prec stays at the clicked record's row and no
                                // forward search is made.
                                int prec = mxCom.AG_nIndiceTagli;
                                bool preFac = true;


                                // preFac becomes false when the first record with a higher row
                                // index is one that TaglioInferiore accepts against the clicked
                                // type; only that first record is examined. Pretaglio records
                                // always keep preFac true. It gates cmsEliminaTaglio and
                                // cmsModificaTaglio below.
                                foreach (MxRecord mxCom2 in _mxExec) {
                                    if (mxCom2.AG_nIndiceTagli > mxCom.AG_nIndiceTagli) {
                                        if (TaglioInferiore(mxCom2.CutType, mxCom.CutType)) {
                                            preFac = false;
                                            break;
                                        }
                                        else {
                                            break;
                                        }
                                    }
                                }
                                if (mxCom.CutType == CuttingType.Pretaglio) {
                                    preFac = true;
                                }

                                AG_nIndiceTagli = prec;
                                // AG_nIndiceTagli is set to the clicked row first, and every grid
                                // cell read below comes from that same row.
                                string sQuotaPrec = _edt.grdTagli!.Rows[prec].Cells[1].Value!.ToString()!;
                                string sTipoPrec = "";
                                sTipoPrec = _edt.grdTagli.Rows[prec].Cells[0].Value!.ToString()!;
                                tsTagli!.DropDownItems.Clear();

                                #region switch
                                // c_tipo is the cut type the submenu proposes next, and it drives
                                // the limit computation. Each case adds the localised entry and
                                // advances the type, for example Pretaglio to LongitudinaleP and
                                // ZetaP to WP.
                                CuttingType c_tipo = pezzoOk._cuttingType;
                                switch (pezzoOk._cuttingType) {
                                    case CuttingType.Pretaglio:
                                        Funzioni.RisorsaStringa(27, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        c_tipo = CuttingType.LongitudinaleP;
                                        break;
                                    case CuttingType.LongitudinaleP:
                                        Funzioni.RisorsaStringa(28, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        c_tipo = CuttingType.TrasversaleP;
                                        break;
                                    case CuttingType.TrasversaleP:
                                        Funzioni.RisorsaStringa(29, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        c_tipo = CuttingType.ZetaP;
                                        break;
                                    case CuttingType.ZetaP:
                                        Funzioni.RisorsaStringa(30, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        c_tipo = CuttingType.WP;
                                        break;
                                    case CuttingType.Longitudinale:
                                        // Without btnTagli a longitudinal piece offers resource 31
                                        // and keeps c_tipo as Longitudinale; otherwise it offers
                                        // 24 and 23 and moves on to TrasversaleSB.
                                        if (singolo) {
                                            Funzioni.RisorsaStringa(31, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        }
                                        else {
                                            Funzioni.RisorsaStringa(24, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                            Funzioni.RisorsaStringa(23, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                            c_tipo = CuttingType.TrasversaleSB;
                                        }
                                        break;
                                    case CuttingType.TrasversaleSB:
                                    case CuttingType.Trasversale:
                                        Funzioni.RisorsaStringa(25, _edt.BeamMainForm1.AG_sLingua, out s);
                                        bool add = true;
                                        // Under StandUp the Z entry is omitted when the row
                                        // already has that type text, or when the row has the text
                                        // of resource 24 or 23 and the row before it has that of
                                        // 22. c_tipo still becomes Zeta.
                                        if (Program.AG_bBeamBoardStandUp) {
                                            if (sTipoPrec == s) {
                                                add = false;
                                            }
                                            //Controllo ZE
                                            if (prec >= 1) {
                                                string s2 = "";
                                                string s3 = "";
                                                string s4 = "";
                                                Funzioni.RisorsaStringa(22, _edt.BeamMainForm1.AG_sLingua, out s2);
                                                Funzioni.RisorsaStringa(23, _edt.BeamMainForm1.AG_sLingua, out s3);
                                                Funzioni.RisorsaStringa(24, _edt.BeamMainForm1.AG_sLingua, out s4);
                                                if (_edt.grdTagli.Rows[prec].Cells[0].Value!.ToString()! == s4 || _edt.grdTagli.Rows[prec].Cells[0].Value!.ToString()! == s3) {
                                                    if (_edt.grdTagli.Rows[prec - 1].Cells[0].Value!.ToString()! == s2) {
                                                        add = false;
                                                    }
                                                }
                                            }
                                        }
                                        if (add) {
                                            tsTagli.DropDownItems.Add(s);
                                        }
                                        c_tipo = CuttingType.Zeta;
                                        break;
                                    case CuttingType.Zeta:
                                        // Zeta proposes W, but its entry is added only outside
                                        // StandUp.
                                        if (!Program.AG_bBeamBoardStandUp) {
                                            Funzioni.RisorsaStringa(26, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                                        }
                                        c_tipo = CuttingType.W;
                                        break;
                                }
                                #endregion
                                AG_bTagli = true;
                                AG_dLimite = 0;
                                AG_dLimitePrec = 0;

                                AG_dLimitePrecX = 0;
                                AG_dLimitePrecY = 0;

                                double lung_tavola = Math.Abs(_piece!.XMax - _piece.XMin);
                                double alt_tavola = Math.Abs(_piece.YMax - _piece.YMin);
                                bool trovatoTaglio = false;

                                // Limits for the next cut follow the residue scheme but use the
                                // good piece's extent along c_tipo's axis; here the transversal
                                // trim applies when XMax equals the piece length.
                                switch (c_tipo) {
                                    case CuttingType.Pretaglio:
                                    case CuttingType.TrasversaleP:
                                    case CuttingType.TrasversaleSB:
                                    case CuttingType.Trasversale:
                                    case CuttingType.W:
                                    case CuttingType.WP:
                                        AG_dLimite = pezzoOk.XMax - pezzoOk.XMin;
                                        if (c_tipo == CuttingType.W) {
                                            trovatoTaglio = CercaTaglio(prec, CuttingType.Trasversale, CuttingType.TrasversaleSB, pezzoOk.XMax);
                                        }
                                        else if (c_tipo == CuttingType.WP) {
                                            trovatoTaglio = CercaTaglio(prec, CuttingType.TrasversaleP, CuttingType.TrasversaleP, pezzoOk.XMax);
                                        }
                                        if (Funzioni.Uguale(pezzoOk.XMax, lung_tavola, 0.001) && c_tipo == CuttingType.Pretaglio) AG_dLimite -= Convert.ToDouble(AG_sRifiloPretaglio);
                                        else if (Funzioni.Uguale(pezzoOk.XMax, lung_tavola, 0.001) && (c_tipo == CuttingType.Trasversale || c_tipo == CuttingType.TrasversaleSB || c_tipo == CuttingType.TrasversaleP)) AG_dLimite -= Convert.ToDouble(AG_sRifiloTrasversale);
                                        else if (trovatoTaglio && (c_tipo == CuttingType.W || c_tipo == CuttingType.WP)) AG_dLimite -= Convert.ToDouble(AG_sRifiloZeta);
                                        break;
                                    case CuttingType.LongitudinaleP:
                                    case CuttingType.Longitudinale:
                                    case CuttingType.Zeta:
                                    case CuttingType.ZetaP:
                                        AG_dLimite = pezzoOk.YMax - pezzoOk.YMin;
                                        if (c_tipo == CuttingType.Zeta) {
                                            trovatoTaglio = CercaTaglio(prec, CuttingType.Longitudinale, CuttingType.Longitudinale, pezzoOk.YMin);
                                        }
                                        else if (c_tipo == CuttingType.ZetaP) {
                                            trovatoTaglio = CercaTaglio(prec, CuttingType.LongitudinaleP, CuttingType.LongitudinaleP, pezzoOk.YMin);
                                        }
                                        if (Funzioni.Uguale(pezzoOk.YMin, 0, 0.001) && (c_tipo == CuttingType.Longitudinale || c_tipo == CuttingType.LongitudinaleP)) AG_dLimite -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                        else if (trovatoTaglio && (c_tipo == CuttingType.Zeta || c_tipo == CuttingType.ZetaP)) AG_dLimite -= Convert.ToDouble(AG_sRifiloZeta);
                                        break;
                                }
                                AG_dLimite -= Convert.ToDouble(AG_sSpessoreLama);
                                // Both axis limits take the single value, the previous limits come
                                // from the clicked record, and the box size comes from the piece:
                                // a 600 by 400 piece gives AG_dLungBox 600 and AG_dAltBox 400.
                                AG_dLimiteX = AG_dLimite; AG_dLimiteY = AG_dLimite;
                                AG_dLimitePrecX = mxCom.dLimiteX;
                                AG_dLimitePrecY = mxCom.dLimiteY;

                                AG_dLungBox = pezzoOk.XMax - pezzoOk.XMin;
                                AG_dAltBox = pezzoOk.YMax - pezzoOk.YMin;

                                bool taTes = false;
                                // taTes, etTes and assT are true when the Tag of cell 4, 5 or 3 of
                                // the selected row holds a non-empty string.
                                if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[4].Tag != null && _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[4].Tag.ToString() != "") {
                                    taTes = true;
                                }

                                bool etTes = false;
                                if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[5].Tag != null && _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[5].Tag.ToString() != "") {
                                    etTes = true;
                                }

                                bool assT = false;
                                if (_edt.grdTagli.Rows[AG_nIndiceTagli].Cells[3].Tag != null && _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[3].Tag.ToString() != "") {
                                    assT = true; //Associato a traverso già esistente
                                }

                                // With btnTagliRip or btnSemiAut checked, only cmsEliminaTaglio
                                // and cmsModificaTaglio can appear, and only when the submenu has
                                // entries and preFac holds.
                                if ((_edt.BeamMainForm1.btnTagliRip.Checked || _edt.BeamMainForm1.btnSemiAut.Checked)) {
                                    if (tsTagli.DropDownItems.Count > 0 & preFac) {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEliminaTaglio!, cmsModificaTaglio! });
                                    }
                                }
                                else if (mxCom.CutType == CuttingType.W || mxCom.CutType == CuttingType.WP) {
                                    // W and WP records always show cmsEtichette. tsTagli is added
                                    // when the submenu has entries and neither taTes nor etTes is
                                    // set; the last two cases give the same items.
                                    if (!taTes && !etTes && tsTagli.DropDownItems.Count > 0 & preFac) {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio!, tsTagli! });
                                    }
                                    else if (!taTes && !etTes && tsTagli.DropDownItems.Count > 0) {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, tsTagli! });
                                    }
                                    else if (!taTes && !etTes & preFac) {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                    }
                                    else {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                    }
                                }
                                else if (!taTes && !etTes & tsTagli.DropDownItems.Count > 0 & preFac) {
                                    if (Program.AG_bBeamBoardStandUp) {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio!, tsTagli! });
                                    }
                                    else {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsSolchi!, cmsFinestre!, cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio!, tsTagli! });
                                    }
                                }
                                else if (!taTes && !etTes && tsTagli.DropDownItems.Count > 0) {
                                    if (Program.AG_bBeamBoardStandUp) {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, tsTagli! });
                                    }
                                    else {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsSolchi!, cmsFinestre!, cmsEtichette!, tsTagli! });
                                    }
                                }
                                else if (!taTes && !etTes && preFac) {
                                    if (Program.AG_bBeamBoardStandUp) {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                    }
                                    else {
                                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsSolchi!, cmsFinestre!, cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                    }
                                }
                                else if (taTes && preFac) {
                                    if (Program.AG_bBeamBoardStandUp) {
                                        // assT decides whether cmsEtichette is included alongside
                                        // the delete and modify items.
                                        if (assT) {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                        }
                                        else {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEliminaTaglio!, cmsModificaTaglio! });
                                        }
                                    }
                                    else {
                                        if (assT) {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsSolchi!, cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                        }
                                        else {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsSolchi!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                        }
                                    }
                                }
                                else if (taTes) {
                                    // Without preFac under StandUp, a row lacking assT gets no
                                    // items at all.
                                    if (Program.AG_bBeamBoardStandUp) {
                                        if (assT) {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette! });
                                        }
                                    }
                                    else {
                                        if (assT) {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsSolchi!, cmsEtichette! });
                                        }
                                        else {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsSolchi! });
                                        }
                                    }
                                }
                                else if (etTes && preFac) {
                                    if (Program.AG_bBeamBoardStandUp) {
                                        if (assT) {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                        }
                                        else {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEliminaTaglio!, cmsModificaTaglio! });
                                        }
                                    }
                                    else {
                                        if (assT) {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsFinestre!, cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                        }
                                        else {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsFinestre!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                        }
                                    }
                                }
                                else if (etTes) {
                                    // As with taTes, under StandUp without assT the menu stays
                                    // empty.
                                    if (Program.AG_bBeamBoardStandUp) {
                                        if (assT) {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette! });
                                        }
                                    }
                                    else {
                                        if (assT) {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsFinestre!, cmsEtichette! });
                                        }
                                        else {
                                            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsFinestre! });
                                        }
                                    }
                                }
                                else if (preFac) {
                                    contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette!, cmsEliminaTaglio!, cmsModificaTaglio! });
                                }
                                else {
                                    contextMenuStrip1.Items.AddRange(new ToolStripItem[] { cmsEtichette! });
                                }

                                #endregion

                                break;
                            }
                            y++;
                        }
                        z++;
                        // Stops after the record that held the hit.
                        if (fondInd)
                        {
                            break;
                        }
                    }
                }
                else {
                    // With nothing under the pointer the whole piece is the target: AG_bTagli is
                    // cleared and the box size is the piece's own.
                    bool singolo = false;
                    if (!_edt.BeamMainForm1.btnTagli.Checked) {
                        singolo = true;
                    }
                    int prec = 0; //A 0 ci sta il tratto del pezzo (non ci sono tagli)
                    AG_bTagli = false;
                    AG_nIndiceTagli = prec;
                    AG_dLungBox = _piece!.XMax - _piece.XMin;
                    AG_dAltBox = _piece.YMax - _piece.YMin;

                    // Without btnTagli only resource 31 is offered. Otherwise resource 22 is
                    // offered, preceded by 21 outside StandUp, where cmsSolchi and cmsFinestre are
                    // shown too.
                    if (singolo) {
                        tsTagli!.DropDownItems.Clear();
                        Funzioni.RisorsaStringa(31, _edt.BeamMainForm1.AG_sLingua, out s);
                        tsTagli.DropDownItems.Add(s);
                        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { tsTagli });
                    }
                    else {
                        tsTagli!.DropDownItems.Clear();
                        if (!Program.AG_bBeamBoardStandUp) {
                            Funzioni.RisorsaStringa(21, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);
                        }
                        Funzioni.RisorsaStringa(22, _edt.BeamMainForm1.AG_sLingua, out s); tsTagli.DropDownItems.Add(s);

                        if (Program.AG_bBeamBoardStandUp) {
                            contextMenuStrip1!.Items.AddRange(new ToolStripItem[] { tsTagli });
                        }
                        else {
                            contextMenuStrip1!.Items.AddRange(new ToolStripItem[] { cmsSolchi!, cmsFinestre!, tsTagli });
                        }
                    }
                }
            }

            // Repaints the preview so any change in the shared state is drawn.
            ctrOGL.Invalidate();
        }
    }
}
