/*
 * Handles a click in the cut-type drop-down: it works out which cut the clicked label stands for,
 * computes the dimension limits offered to the entry dialog, shows the dialog and, on
 * confirmation, inserts the new cut into the editor grid `_edt.grdTagli`. Limits come either from
 * the piece extents (when `AG_bTagli` is false) or from `AG_dLimiteX`/`AG_dLimiteY` refined by the
 * `_mxExec` record whose `AG_nIndiceTagli` matches the current cut index. The `sResTag12` label
 * starts a two-step sequence that rewrites the clicked item's text and adds a transverse and a
 * Zeta row together through `frmInsTagliZetaStandUp`. In stand-up mode the existing rows are
 * replayed to check that repeated cuts stay clear of the clamp and blade clearances before
 * anything is inserted. After an insertion, editor refresh calls and simulation-button state
 * updates follow.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace BeamBoard
{
    public partial class MainPreview : UserControl
    {

        /// <summary>
        /// Every label comparison below is a string equality against `e.ClickedItem.Text`, so the
        /// labels fetched at the top are the only key the method uses. The `sResTag12` branch
        /// reassigns that text part-way through, which steers all later comparisons, including the
        /// stand-up Zeta setup, the dialog choice and the labels written into the grid.
        /// </summary>
        private void tsTagli_DropDownItemClicked(System.Object sender, ToolStripItemClickedEventArgs e)
        {
            string sAppo;
            // Each call writes into the shared `out` variable `sAppo`, so its value is copied into
            // its own local before the next call overwrites it; the numeric ids are passed as they
            // stand with the current language from the main form.
            Funzioni.RisorsaStringa(21, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag1 = sAppo;
            Funzioni.RisorsaStringa(27, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag2 = sAppo;
            Funzioni.RisorsaStringa(28, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag3 = sAppo;
            Funzioni.RisorsaStringa(29, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag4 = sAppo;
            Funzioni.RisorsaStringa(30, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag5 = sAppo;
            Funzioni.RisorsaStringa(22, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag6 = sAppo;
            Funzioni.RisorsaStringa(23, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag7 = sAppo;
            Funzioni.RisorsaStringa(24, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag8 = sAppo;
            Funzioni.RisorsaStringa(25, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag9 = sAppo;
            Funzioni.RisorsaStringa(26, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag10 = sAppo;
            Funzioni.RisorsaStringa(31, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag11 = sAppo;
            // `sResTag12` is compared only while `AG_bTagli` is true; in the mapping chain below
            // it matches nothing and falls to the default.
            Funzioni.RisorsaStringa(325, _edt.BeamMainForm1.AG_sLingua, out sAppo);
            string sResTag12 = sAppo;

            //--- Dialog "Taglio longitudinale sul pezzo" --------------------------
            frmInsTagli dialog1 = new frmInsTagli();
            // Both dialogs are built and wired to the main form before the choice is made, because
            // the stand-up Zeta setup fills fields on both. Every exit path disposes both,
            // including the early error returns.
            frmInsTagliZetaStandUp dialog2 = new frmInsTagliZetaStandUp();
            dialog1.BeamMainForm1 = _edt.BeamMainForm1;
            dialog2.BeamMainForm1 = _edt.BeamMainForm1;
            CuttingType idxCuttype;
            // Maps the clicked label to a `CuttingType`; a text that matches no branch, for
            // example `sResTag12`, ends up as `Pretaglio` through the final `else`.
            if (e.ClickedItem.Text == sResTag1)
            {
                idxCuttype = CuttingType.Pretaglio;
            }
            else if (e.ClickedItem.Text == sResTag2)
            {
                idxCuttype = CuttingType.LongitudinaleP;
            }
            else if (e.ClickedItem.Text == sResTag3)
            {
                idxCuttype = CuttingType.TrasversaleP;
            }
            else if (e.ClickedItem.Text == sResTag6)
            {
                // `sResTag6` and `sResTag11` both map to `Longitudinale` and are grouped together
                // in every limit branch below.
                idxCuttype = CuttingType.Longitudinale;
            }
            else if (e.ClickedItem.Text == sResTag11)
            {
                idxCuttype = CuttingType.Longitudinale;
            }
            else if (e.ClickedItem.Text == sResTag8)
            {
                idxCuttype = CuttingType.TrasversaleSB;
            }
            else if (e.ClickedItem.Text == sResTag7)
            {
                idxCuttype = CuttingType.Trasversale;
            }
            else if (e.ClickedItem.Text == sResTag9)
            {
                idxCuttype = CuttingType.Zeta;
            }
            else if (e.ClickedItem.Text == sResTag4)
            {
                idxCuttype = CuttingType.ZetaP;
            }
            else if (e.ClickedItem.Text == sResTag10)
            {
                idxCuttype = CuttingType.W;
            }
            else if (e.ClickedItem.Text == sResTag5)
            {
                idxCuttype = CuttingType.WP;
            }
            else
            {
                idxCuttype = CuttingType.Pretaglio;
            }

            // `_dLimiteOppostoAtt` becomes the `AG_dLimite` of both dialogs; it stays 0 for labels
            // that none of the branches below handle, such as the Zeta and W kinds when
            // `AG_bTagli` is false.
            double _dLimiteOppostoAtt = 0;
            double _dLimiteOppostoPrec = 0;
            // Set only on the `sResTag12` path; it later selects `dialog2` instead of `dialog1`.
            bool _bInzioStandUp = false;
            //--- Valore di Limite Modificabile nella Dialog --------
            if (!AG_bTagli)
            {
                // With no cuts yet, the limit is derived from the raw piece extents instead of
                // `AG_dLimiteX`/`AG_dLimiteY`.
                AG_dLimite = 0;
                // Length is measured along X and width along Y here; `Math.Abs` keeps both
                // non-negative whichever way the extents are ordered.
                double _dPzLength = Math.Abs(_piece.XMax - _piece.XMin);
                double _dPzWidth = Math.Abs(_piece.YMax - _piece.YMin);
                // These four labels form the transverse group whose limit is measured along the
                // piece length.
                if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                {
                    // Worked example: a length of 3000 with a pre-cut trim of 10 gives 2990, and
                    // outside stand-up mode a left trim of 5 makes it 2985.
                    AG_dLimite = _dPzLength;
                    AG_dLimite -= Convert.ToDouble(AG_sRifiloPretaglio);
                    // `sResTag3` (the `TrasversaleP` label) is left out here, so it never loses
                    // the left trim.
                    if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7)
                    {
                        if (!Program.AG_bBeamBoardStandUp)
                        {
                            AG_dLimite -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                        }
                    }
                    // Copied into the value the dialogs receive, so in this branch the dialog
                    // limit equals `AG_dLimite`.
                    _dLimiteOppostoAtt = AG_dLimite; //lunghezza pezzo
                }
                else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                {
                    // Example: a width of 1200 minus a longitudinal trim of 8 gives 1192; outside
                    // stand-up mode the main form's top trim is subtracted too.
                    AG_dLimite = _dPzWidth;
                    AG_dLimite -= Convert.ToDouble(AG_sRifiloLongitudinale);
                    if (!Program.AG_bBeamBoardStandUp)
                    {
                        AG_dLimite -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSuperioreArdis);
                    }
                    _dLimiteOppostoAtt = AG_dLimite; //larghezza pezzo
                }
            }
            else
            {
                // The `sResTag12` path works out two limits in sequence: first the transverse
                // limit of the previous cut into `_dLimiteOppostoPrec`, then the longitudinal
                // limit into `_dLimiteOppostoAtt`.
                if (e.ClickedItem.Text == sResTag12)
                {
                    _bInzioStandUp = true;
                    // The item's `Text` is overwritten with the `TrasversaleSB` label so that the
                    // shared comparison chains below follow the transverse branches;
                    // `ToolStripItem.Text` is also what the menu displays.
                    e.ClickedItem.Text = sResTag8;
                    idxCuttype = CuttingType.TrasversaleSB;
                    //--- Dialog "Taglio Trasversale fa branchia" --------------------------
                    if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                    {
                        AG_dLimite = AG_dLimiteX;
                        AG_dLimite -= Convert.ToDouble(AG_sRifiloPretaglio);
                        _dLimiteOppostoPrec = AG_dLimite;
                    }
                    else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                    {
                        AG_dLimite = AG_dLimiteY;
                        AG_dLimite -= Convert.ToDouble(AG_sRifiloLongitudinale);
                        _dLimiteOppostoPrec = AG_dLimite;
                    }
                    // Holds the record seen just before the current loop step; the residue check
                    // below runs only when a record precedes the matching one.
                    MxRecord _mxPosPrec = null;
                    // Walks the executed records in order and stops at the first one whose
                    // `AG_nIndiceTagli` equals the current cut index; records after it are never
                    // looked at.
                    foreach (MxRecord _mxAppo in _mxExec)
                    {
                        if (_mxAppo.AG_nIndiceTagli == AG_nIndiceTagli)
                        {
                            bool _bAppo = false;
                            MxRecord _mxPosPrecAppoLong = null;
                            // Labels in this group take their opposite limit along X from the
                            // matching record, from its residue or from `dLimiteX`.
                            if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3 || e.ClickedItem.Text == sResTag10 || e.ClickedItem.Text == sResTag5)
                            {
                                if (AG_Residuo)
                                {
                                    if (e.ClickedItem.Text == sResTag1)
                                    {
                                        // `CercaPretaglio` reports success as a bool and fills
                                        // `_mxPosPrecAppoLong` through `ref`; on failure the loop
                                        // ends and the value computed before the loop is kept.
                                        if (!_edt.CercaPretaglio(ref _edt.prev, _mxAppo.sID, ref _mxPosPrecAppoLong))
                                        {
                                            break;
                                        }
                                        // The last entry of `Residue` gives the X span; the list
                                        // must hold at least one entry or the index throws.
                                        _dLimiteOppostoPrec = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMin;
                                    }
                                    else
                                    {
                                        //verifica se il taglio prec è un residuo
                                        if (!_edt.VerificaTaglioPrec5(ref _edt.prev, _mxAppo.sID, idxCuttype, ref _mxPosPrecAppoLong, ref _bAppo))
                                        {
                                            break;
                                        }
                                        // Same X-span reading, but the record comes from
                                        // `VerificaTaglioPrec5`, which is given the cut type
                                        // chosen above (`TrasversaleSB` on this path).
                                        _dLimiteOppostoPrec = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMin;
                                    }
                                }
                                else
                                {
                                    // Without residues the record's stored `dLimiteX` is used and
                                    // the trim for the label's group is subtracted; with the text
                                    // set to `sResTag8`, the transverse trim applies.
                                    _dLimiteOppostoPrec = _mxAppo.dLimiteX;
                                    if (e.ClickedItem.Text == sResTag1)
                                    {
                                        _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloPretaglio);
                                    }
                                    else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                                    {
                                        _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                    }
                                    else if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                                    {
                                        _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloTrasversale);
                                    }
                                    else if (e.ClickedItem.Text == sResTag9 || e.ClickedItem.Text == sResTag4 || e.ClickedItem.Text == sResTag10 || e.ClickedItem.Text == sResTag5)
                                    {
                                        _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloZeta);
                                    }
                                }
                            }
                            else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag9 || e.ClickedItem.Text == sResTag4 || e.ClickedItem.Text == sResTag11)
                            {
                                if (AG_Residuo)
                                {
                                    bool _bResiduoLungQuadro = false;
                                    // The special residue case applies only when a preceding
                                    // record exists and the clicked label is the plain
                                    // longitudinal one.
                                    if (_mxPosPrec != null)
                                    {
                                        if (e.ClickedItem.Text == sResTag6)
                                        {
                                            //se il precedente è un pretaglio e il taglio richiesto è longitudinale
                                            //e il pretaglio è il residuo sx della lunga è cosa giusta portare il limite a lunghezza - riifilo
                                            if (_mxAppo.CutType == CuttingType.Pretaglio || _mxAppo.CutType == CuttingType.LongitudinaleP || _mxAppo.CutType == CuttingType.TrasversaleP || _mxAppo.CutType == CuttingType.ZetaP || _mxAppo.CutType == CuttingType.WP)
                                            {
                                                // If the matching record is one of the pre-cut kinds
                                                // and `CercaPretaglio` finds its pre-cut, the limit
                                                // becomes the residue's Y span minus the
                                                // longitudinal trim.
                                                if (_edt.CercaPretaglio(ref _edt.prev, _mxAppo.sID, ref _mxPosPrecAppoLong))
                                                {
                                                    _dLimiteOppostoPrec = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMin;
                                                    _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                                    _bResiduoLungQuadro = true;
                                                }
                                            }
                                        }
                                    }
                                    //verifica se il taglio prec è un residuo
                                    if (_bResiduoLungQuadro || !_edt.VerificaTaglioPrec5(ref _edt.prev, _mxAppo.sID, idxCuttype, ref _mxPosPrecAppoLong, ref _bAppo))
                                    {
                                        // Ends the scan in two cases: after the special residue
                                        // value was set (so that value is kept), or when
                                        // `VerificaTaglioPrec5` fails (so the earlier value is
                                        // kept). The residue read below is reached only when the
                                        // check succeeds.
                                        break;
                                    }
                                    // Y span of the last residue entry of the record returned by
                                    // the check.
                                    _dLimiteOppostoPrec = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMin;
                                    _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloZeta);
                                }
                                else
                                {
                                    // Y-direction counterpart of the non-residue branch: start
                                    // from `dLimiteY` and subtract the trim of the label's group.
                                    _dLimiteOppostoPrec = _mxAppo.dLimiteY;
                                    if (e.ClickedItem.Text == sResTag1)
                                    {
                                        _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloPretaglio);
                                    }
                                    else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                                    {
                                        _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                    }
                                    else if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                                    {
                                        _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloTrasversale);
                                    }
                                    else if (e.ClickedItem.Text == sResTag9 || e.ClickedItem.Text == sResTag4 || e.ClickedItem.Text == sResTag10 || e.ClickedItem.Text == sResTag5)
                                    {
                                        _dLimiteOppostoPrec -= Convert.ToDouble(AG_sRifiloZeta);
                                    }
                                }
                            }
                            // Reached after the matching record has been handled, so at most one
                            // record ever feeds the limit.
                            break;
                        }
                        // Only records that did not match reach this line, so `_mxPosPrec` ends up
                        // holding the record just before the match.
                        _mxPosPrec = _mxAppo;
                    }
                    // Second rewrite: switching to the longitudinal label makes the chains below
                    // follow only the `sResTag6` branches, which now compute the current limit.
                    e.ClickedItem.Text = sResTag6;
                    idxCuttype = CuttingType.Longitudinale;
                    //---- Calcolo del limite minimo attuale ---------------------------
                    if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                    {
                        // Never taken while the text is `sResTag6`; the next branch sets the limit
                        // from `AG_dLimiteY` minus the longitudinal trim.
                        AG_dLimite = AG_dLimiteX;
                        AG_dLimite -= Convert.ToDouble(AG_sRifiloPretaglio);
                        _dLimiteOppostoAtt = AG_dLimite;
                    }
                    else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                    {
                        AG_dLimite = AG_dLimiteY;
                        AG_dLimite -= Convert.ToDouble(AG_sRifiloLongitudinale);
                        // This value is the fallback if the scan below ends without reassigning
                        // `_dLimiteOppostoAtt`.
                        _dLimiteOppostoAtt = AG_dLimite;
                    }
                    //--------------------
                    //--- valore opposto taglio precedente
                    _mxPosPrec = null;
                    // Remembers the id of the last `Longitudinale` record met up to and including
                    // the match; it replaces the matching record's own id in the lookups below.
                    string _sIdLungAppo = "";
                    foreach (MxRecord _mxAppo in _mxExec)
                    {
                        // This test comes before the index test, so a longitudinal record that is
                        // itself the match is picked up as well.
                        if (_mxAppo.CutType == CuttingType.Longitudinale)
                        {
                            _sIdLungAppo = _mxAppo.sID;
                        }
                        if (_mxAppo.AG_nIndiceTagli == AG_nIndiceTagli)
                        {
                            bool _bAppo = false;
                            MxRecord _mxPosPrecAppoLong = null;
                            // With the text at `sResTag6`, this X-direction group is skipped and
                            // the `else if` further down does the work.
                            if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3 || e.ClickedItem.Text == sResTag10 || e.ClickedItem.Text == sResTag5)
                            {
                                if (AG_Residuo)
                                {
                                    if (e.ClickedItem.Text == sResTag1)
                                    {
                                        // Looks up the pre-cut by the longitudinal id gathered
                                        // above instead of the current record's id.
                                        if (!_edt.CercaPretaglio(ref _edt.prev, _sIdLungAppo, ref _mxPosPrecAppoLong))
                                        {
                                            break;
                                        }
                                        _dLimiteOppostoAtt = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMin;
                                    }
                                    else
                                    {
                                        //verifica se il taglio prec è un residuo
                                        if (!_edt.VerificaTaglioPrec5(ref _edt.prev, _sIdLungAppo, idxCuttype, ref _mxPosPrecAppoLong, ref _bAppo))
                                        {
                                            break;
                                        }
                                        _dLimiteOppostoAtt = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMin;
                                    }
                                }
                                else
                                {
                                    _dLimiteOppostoAtt = _mxAppo.dLimiteX;
                                    if (e.ClickedItem.Text == sResTag1)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloPretaglio);
                                    }
                                    else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                    }
                                    else if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloTrasversale);
                                    }
                                    else if (e.ClickedItem.Text == sResTag9 || e.ClickedItem.Text == sResTag4 || e.ClickedItem.Text == sResTag10 || e.ClickedItem.Text == sResTag5)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloZeta);
                                    }
                                }
                            }
                            else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag9 || e.ClickedItem.Text == sResTag4 || e.ClickedItem.Text == sResTag11)
                            {
                                // Mirrors the first loop, but writes into `_dLimiteOppostoAtt`, so
                                // the dialog receives the longitudinal limit.
                                if (AG_Residuo)
                                {
                                    bool _bResiduoLungQuadro = false;
                                    if (_mxPosPrec != null)
                                    {
                                        if (e.ClickedItem.Text == sResTag6)
                                        {
                                            //se il precedente è un pretaglio e il taglio richiesto è longitudinale
                                            //e il pretaglio è il residuo sx della lunga è cosa giusta portare il limite a lunghezza - riifilo
                                            if (_mxAppo.CutType == CuttingType.Pretaglio || _mxAppo.CutType == CuttingType.LongitudinaleP || _mxAppo.CutType == CuttingType.TrasversaleP || _mxAppo.CutType == CuttingType.ZetaP || _mxAppo.CutType == CuttingType.WP)
                                            {
                                                // Uses `_sIdLungAppo` for the lookup, while the
                                                // cut-kind test still reads the matching record's
                                                // `CutType`.
                                                if (_edt.CercaPretaglio(ref _edt.prev, _sIdLungAppo, ref _mxPosPrecAppoLong))
                                                {
                                                    _dLimiteOppostoAtt = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMin;
                                                    _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                                    _bResiduoLungQuadro = true;
                                                }
                                            }
                                        }
                                    }
                                    //verifica se il taglio prec è un residuo
                                    if (_bResiduoLungQuadro || !_edt.VerificaTaglioPrec5(ref _edt.prev, _sIdLungAppo, idxCuttype, ref _mxPosPrecAppoLong, ref _bAppo))
                                    {
                                        break;
                                    }
                                    // On success the limit is the Y span of the last `PieceOk`
                                    // entry, not of the residue as in the first loop.
                                    _dLimiteOppostoAtt = _mxPosPrecAppoLong.PieceOk[_mxPosPrecAppoLong.PieceOk.Count - 1].YMax - _mxPosPrecAppoLong.PieceOk[_mxPosPrecAppoLong.PieceOk.Count - 1].YMin;
                                }
                                else
                                {
                                    // Without residues the Y span of the matching record's last
                                    // `PieceOk` entry is used directly; that list must not be
                                    // empty.
                                    _dLimiteOppostoAtt = _mxAppo.PieceOk[_mxAppo.PieceOk.Count - 1].YMax - _mxAppo.PieceOk[_mxAppo.PieceOk.Count - 1].YMin;
                                }
                            }
                            break;
                        }
                        _mxPosPrec = _mxAppo;
                    }
                    //-----------------------------------------------------------------
                    e.ClickedItem.Text = sResTag9;
                    // Final rewrite to the Zeta label: the stand-up setup below tests for
                    // `sResTag9`, and the grid insertion writes the transverse and Zeta labels
                    // explicitly.
                    idxCuttype = CuttingType.Zeta;

                }
                else
                {
                    // Regular path with cuts present: limits start from the stored
                    // `AG_dLimiteX`/`AG_dLimiteY` and subtract the same trims as the no-cuts
                    // branch.
                    if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                    {
                        // Example: `AG_dLimiteX` of 2500 with a pre-cut trim of 10 gives 2490, and
                        // 2485 if a left trim of 5 applies outside stand-up mode.
                        AG_dLimite = AG_dLimiteX;
                        AG_dLimite -= Convert.ToDouble(AG_sRifiloPretaglio);
                        if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7)
                        {
                            if (!Program.AG_bBeamBoardStandUp)
                            {
                                AG_dLimite -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                            }
                        }
                        _dLimiteOppostoAtt = AG_dLimite;
                    }
                    else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                    {
                        AG_dLimite = AG_dLimiteY;
                        AG_dLimite -= Convert.ToDouble(AG_sRifiloLongitudinale);
                        if (!Program.AG_bBeamBoardStandUp)
                        {
                            AG_dLimite -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSuperioreArdis);
                        }
                        _dLimiteOppostoAtt = AG_dLimite;
                    }
                    //--- valore opposto taglio precedente
                    MxRecord _mxPosPrec = null;
                    // Same single-match scan as above; unlike the `sResTag12` path, every residue
                    // or stored-limit result here also subtracts the main form's left or top trim
                    // outside stand-up mode.
                    foreach (MxRecord _mxAppo in _mxExec)
                    {
                        if (_mxAppo.AG_nIndiceTagli == AG_nIndiceTagli)
                        {
                            bool _bAppo = false;
                            MxRecord _mxPosPrecAppoLong = null;
                            if (e.ClickedItem.Text == sResTag1 || e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3 || e.ClickedItem.Text == sResTag10 || e.ClickedItem.Text == sResTag5)
                            {
                                if (AG_Residuo)
                                {
                                    if (e.ClickedItem.Text == sResTag1)
                                    {
                                        if (!_edt.CercaPretaglio(ref _edt.prev, _mxAppo.sID, ref _mxPosPrecAppoLong))
                                        {
                                            break;
                                        }
                                        // X span of the pre-cut's last residue; for the pre-cut
                                        // label the left trim is removed as well when not in
                                        // stand-up mode.
                                        _dLimiteOppostoAtt = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMin;
                                        if (!Program.AG_bBeamBoardStandUp)
                                        {
                                            _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                                        }
                                    }
                                    else
                                    {
                                        //verifica se il taglio prec è un residuo
                                        if (!_edt.VerificaTaglioPrec5(ref _edt.prev, _mxAppo.sID, idxCuttype, ref _mxPosPrecAppoLong, ref _bAppo))
                                        {
                                            break;
                                        }
                                        // For the two full transverse labels the left trim is
                                        // taken off the residue span; `sResTag3`, `sResTag10` and
                                        // `sResTag5` keep the raw span.
                                        _dLimiteOppostoAtt = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].XMin;
                                        if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7)
                                        {
                                            if (!Program.AG_bBeamBoardStandUp)
                                            {
                                                _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Stored X limit of the matching record, reduced by the
                                    // group's trim and, where it applies, by the main form's left
                                    // or top trim.
                                    _dLimiteOppostoAtt = _mxAppo.dLimiteX;
                                    if (e.ClickedItem.Text == sResTag1)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloPretaglio);
                                        if (!Program.AG_bBeamBoardStandUp)
                                        {
                                            _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                                        }
                                    }
                                    else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                        if (!Program.AG_bBeamBoardStandUp)
                                        {
                                            _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSuperioreArdis);
                                        }
                                    }
                                    else if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                                    {
                                        // Transverse trim first, then the left trim only for
                                        // `sResTag8`/`sResTag7` outside stand-up mode, matching
                                        // the rule used for the initial limit.
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloTrasversale);
                                        if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7)
                                        {
                                            if (!Program.AG_bBeamBoardStandUp)
                                            {
                                                _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                                            }
                                        }
                                    }
                                    else if (e.ClickedItem.Text == sResTag9 || e.ClickedItem.Text == sResTag4 || e.ClickedItem.Text == sResTag10 || e.ClickedItem.Text == sResTag5)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloZeta);
                                    }
                                }
                            }
                            else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag9 || e.ClickedItem.Text == sResTag4 || e.ClickedItem.Text == sResTag11)
                            {
                                // Y-direction residue handling for the longitudinal, Zeta and
                                // `ZetaP` labels.
                                if (AG_Residuo)
                                {
                                    bool _bResiduoLungQuadro = false;
                                    if (_mxPosPrec != null)
                                    {
                                        if (e.ClickedItem.Text == sResTag6)
                                        {
                                            //se il precedente è un pretaglio e il taglio richiesto è longitudinale
                                            //e il pretaglio è il residuo sx della lunga è cosa giusta portare il limite a lunghezza - riifilo
                                            if (_mxAppo.CutType == CuttingType.Pretaglio || _mxAppo.CutType == CuttingType.LongitudinaleP || _mxAppo.CutType == CuttingType.TrasversaleP || _mxAppo.CutType == CuttingType.ZetaP || _mxAppo.CutType == CuttingType.WP)
                                            {
                                                if (_edt.CercaPretaglio(ref _edt.prev, _mxAppo.sID, ref _mxPosPrecAppoLong))
                                                {
                                                    // Example: a residue Y span of 900 minus a
                                                    // longitudinal trim of 8, minus a top trim of 5
                                                    // outside stand-up mode, gives 887.
                                                    _dLimiteOppostoAtt = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMin;
                                                    _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                                    if (!Program.AG_bBeamBoardStandUp)
                                                    {
                                                        _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSuperioreArdis);
                                                    }
                                                    _bResiduoLungQuadro = true;
                                                }
                                            }
                                        }
                                    }
                                    //verifica se il taglio prec è un residuo
                                    if (_bResiduoLungQuadro || !_edt.VerificaTaglioPrec5(ref _edt.prev, _mxAppo.sID, idxCuttype, ref _mxPosPrecAppoLong, ref _bAppo))
                                    {
                                        break;
                                    }
                                    // The top trim is subtracted only for the longitudinal labels;
                                    // the Zeta labels keep the plain residue span.
                                    _dLimiteOppostoAtt = _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMax - _mxPosPrecAppoLong.Residue[_mxPosPrecAppoLong.Residue.Count - 1].YMin;
                                    if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                                    {
                                        if (!Program.AG_bBeamBoardStandUp)
                                        {
                                            _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSuperioreArdis);
                                        }
                                    }
                                }
                                else
                                {
                                    // Stored Y limit of the matching record, with the trims of the
                                    // label's group subtracted.
                                    _dLimiteOppostoAtt = _mxAppo.dLimiteY;
                                    if (e.ClickedItem.Text == sResTag1)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloPretaglio);
                                        if (!Program.AG_bBeamBoardStandUp)
                                        {
                                            _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                                        }
                                    }
                                    else if (e.ClickedItem.Text == sResTag6 || e.ClickedItem.Text == sResTag2 || e.ClickedItem.Text == sResTag11)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                        if (!Program.AG_bBeamBoardStandUp)
                                        {
                                            _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSuperioreArdis);
                                        }
                                    }
                                    else if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7 || e.ClickedItem.Text == sResTag3)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloTrasversale);
                                        if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7)
                                        {
                                            if (!Program.AG_bBeamBoardStandUp)
                                            {
                                                _dLimiteOppostoAtt -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                                            }
                                        }
                                    }
                                    else if (e.ClickedItem.Text == sResTag9 || e.ClickedItem.Text == sResTag4 || e.ClickedItem.Text == sResTag10 || e.ClickedItem.Text == sResTag5)
                                    {
                                        _dLimiteOppostoAtt -= Convert.ToDouble(AG_sRifiloZeta);
                                    }
                                }
                            }
                            // One matching record decides the result; the scan never continues
                            // past it.
                            break;
                        }
                        _mxPosPrec = _mxAppo;
                    }                    
                }
            }

            // Both dialogs open with quote "0", one repetition and the computed opposite limit;
            // the stand-up Zeta setup below may replace the limit.
            dialog1.Font = _edt.BeamMainForm1.AG_fontBarraMessaggi;
            dialog1.AG_sQuota = "0";
            dialog1.AG_sRipetizioni = "1";
            dialog1.AG_dLimite = _dLimiteOppostoAtt;

            dialog2.Font = _edt.BeamMainForm1.AG_fontBarraMessaggi;
            dialog2.AG_sQuota = "0";
            dialog2.AG_sRipetizioni = "1";
            dialog2.AG_dLimite = _dLimiteOppostoAtt;

            if (Program.AG_bBeamBoardStandUp)
            {
                // Reached for a clicked Zeta label and also after the `sResTag12` path, which
                // ended by setting the text to the Zeta label.
                if (e.ClickedItem.Text == sResTag9)
                {
                    int i = 0;
                    bool _bSuccessivo = false;
                    bool _bLongPrec = false;
                    double _dZetaPrec = 0;
                    double _dZetaSucc = 0;
                    MxRecord _mxAppo = null;
                    int j;
                    // Scans backwards for the last `Longitudinale` record at or before the current
                    // index. Example: indices 0 L, 1 Z, 2 T (current), 3 Z; starting from index 3,
                    // the scan stops at j = 0. If none is found, j ends at -1.
                    for (j = _mxExec.Count - 1; j >= 0; j--)
                    {
                        _mxAppo = _mxExec[j];
                        if (_mxAppo.AG_nIndiceTagli <= AG_nIndiceTagli)
                            if (_mxAppo.CutType == CuttingType.Longitudinale)
                                break;
                    }
                    // `Math.Max` turns a j of -1 into a scan from the start. Records up to the
                    // current index record the last Zeta quote; later records are read only after
                    // the current one has been passed.
                    for (int k = Math.Max(j, 0); k < _mxExec.Count; k++)
                    {
                        _mxAppo = _mxExec[k];
                        if (_mxAppo.AG_nIndiceTagli <= AG_nIndiceTagli)
                        {
                            if (_mxAppo.AG_nIndiceTagli <= AG_nIndiceTagli && _mxAppo.CutType == CuttingType.Zeta)
                            {
                                // A Zeta at or before the current index marks a preceding Zeta,
                                // and a later `Longitudinale` clears that mark. In the example,
                                // record 1 sets the previous quote, for instance 300.
                                _dZetaPrec = _mxAppo._quote;
                                _bLongPrec = true;
                            }
                            if (_mxAppo.CutType == CuttingType.Longitudinale)
                                _bLongPrec = false;
                            // Once the record at the current index is seen, the records after it
                            // are looked at for the next Zeta.
                            if (_mxAppo.AG_nIndiceTagli == AG_nIndiceTagli)
                            {
                                _bSuccessivo = true;
                            }
                        }
                        else if (_bSuccessivo)
                        {
                            // A later `Longitudinale` ends the search with no successor; the first
                            // later Zeta gives `_dZetaSucc`, for instance 500 in the example, and
                            // then the loop ends.
                            if (_mxAppo.CutType == CuttingType.Longitudinale)
                                break;
                            if (_mxAppo.CutType == CuttingType.Zeta)
                            {
                                _dZetaSucc = _mxAppo._quote;
                                break;
                            }
                        }
                        i++;
                    }
                    if (_bLongPrec)
                        dialog1.AG_dLimite = _dZetaPrec;
                    dialog1.AG_dZetaMinStandUp = _dZetaSucc;

                    dialog1.AG_bZetaStandUp = true;
                    if (_bLongPrec)
                        dialog2.AG_dLimite = _dZetaPrec;
                    // `_dLimiteOppostoPrec` is set only on the `sResTag12` path; otherwise the
                    // dialog receives 0.
                    dialog2.AG_dLimiteTrasvStandUp = _dLimiteOppostoPrec;

                    dialog2.AG_dZetaMinStandUp = _dZetaSucc;

                    dialog2.AG_bZetaStandUp = true;
                    // `dialog2` also asks for a transverse quote, which starts at "0".
                    dialog2.AG_sQuotaTrasv = "0";
                }
            }

            // The two-step sequence started by `sResTag12` uses the combined transverse and Zeta
            // dialog; every other label uses `dialog1`.
            if (_bInzioStandUp)
            {
                if (dialog2.ShowDialog() == DialogResult.OK)
                {
                    // If the dialog flags an error, nothing is inserted and both dialogs are
                    // disposed before returning.
                    if (dialog2.AG_bErrore)
                    {
                        dialog1.Dispose();
                        dialog2.Dispose();
                        return;
                    }
                    bool _bBreakEsegue = false;
                    bool _bBreakDim = false;
                    if (Program.AG_bBeamBoardStandUp)
                    {
                        string sWarn = "";
                        // Both warning texts are loaded before the checks; the clearance value is
                        // appended to the message when it is shown.
                        Funzioni.RisorsaStringa(327, _edt.BeamMainForm1.AG_sLingua, out sWarn);
                        string sWarnD = "";
                        Funzioni.RisorsaStringa(328, _edt.BeamMainForm1.AG_sLingua, out sWarnD);

                        // In the stand-up checks, the width is taken along X and the length along
                        // Y, the reverse of the naming used for the initial limits above.
                        double _dWidth = Math.Abs(_piece.XMax - _piece.XMin);
                        double _dLength = Math.Abs(_piece.YMax - _piece.YMin);
                        double _dPosStart = Convert.ToDouble(_edt.AG_sRifiloLong);
                        // The transverse position starts from the editor's transverse trim and
                        // restarts from this control's transverse trim at every longitudinal row.
                        double _dPosStartTrasv = Convert.ToDouble(_edt.AG_sRifiloTrasversale);
                        int j = 0;
                        double _dPosAppo = 0;
                        // Replays the grid rows before the last one, stopping after the row at the
                        // current index; `Cells[0].Value.ToString()` throws if a row has no label
                        // value.
                        for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                        {
                            if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sResTag6)
                            {
                                _dPosStartTrasv = Convert.ToDouble(AG_sRifiloTrasversale);
                                j = 0;
                            }
                            // For each transverse row the overflow count starts again, so the rows
                            // are judged one at a time.
                            if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sResTag8)
                            {
                                j = 0;
                                _dPosAppo = 0;
                                int _dRipetiz = Convert.ToInt32(_edt.grdTagli.Rows[i].Cells[2].Value);
                                for (int k = 0; k < _dRipetiz; k++)
                                {
                                    _dPosStartTrasv += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                    _dPosAppo += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                    _dPosStartTrasv += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama);
                                    _dPosAppo += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama);
                                    // Each repetition advances by quote plus blade thickness.
                                    // Example: width 2000, clamp 100, blade clearance 50 give a
                                    // bound of 1849; from 10 with quote 600 and blade 4 the
                                    // positions are 614, 1218, 1822, 2426 and 3030, so the last
                                    // two exceed it.
                                    if (_dPosStartTrasv > _dWidth - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama) - 1)
                                        j++;
                                }
                                // One repetition past the bound is tolerated; a second one
                                // triggers the warning and stops the insertion.
                                if (j > 1)
                                {
                                    MessageBox.Show(sWarnD + (Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama)).ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    _bBreakDim = true;
                                    break;
                                }
                            }
                            if (i == AG_nIndiceTagli)
                            {
                                break;
                            }
                        }
                        if (!_bBreakDim)
                        {
                            // The new cut's repetitions continue from the position reached by the
                            // replayed rows, using the transverse quote entered in `dialog2`.
                            int _dRipetiz = Convert.ToInt32(dialog2.AG_sRipetizioni);
                            j = 0;
                            _dPosAppo = 0;
                            for (int k = 0; k < _dRipetiz; k++)
                            {
                                _dPosStartTrasv += Convert.ToDouble(dialog2.AG_sQuotaTrasv);
                                _dPosStartTrasv += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama);
                                if (_dPosStartTrasv > _dWidth - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama) - 1)
                                    j++;
                            }
                            if (j > 1)
                            {
                                MessageBox.Show(sWarnD + (Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama)).ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                _bBreakDim = true;
                            }
                        }
                    }
                    // Rows are inserted only when no clearance check failed; otherwise control
                    // falls through to the final disposal.
                    if (_bBreakEsegue == false && _bBreakDim == false)
                    {

                        _edt.grdTagli.Focus();
                        _edt.SettaCombo(0);
                        // The new rows go just after the selected cut. Example: with cut 2
                        // selected they land at rows 3 and 4; in a grid of at most one row they
                        // start at 0.
                        int _nIndiceTagli = AG_nIndiceTagli + 1;
                        if (_edt.grdTagli.Rows.Count <= 1)
                            _nIndiceTagli = 0;

                        // The transverse row is inserted first with the dialog's transverse quote
                        // and repetitions; the Zeta row follows right after it with the dialog's
                        // quote and a single repetition.
                        _edt.grdTagli.Rows.Insert(_nIndiceTagli, new Object[] { });
                        _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag8;
                        _edt.grdTagli.Rows[_nIndiceTagli].Cells[1].Value = dialog2.AG_sQuotaTrasv;
                        _edt.grdTagli.Rows[_nIndiceTagli].Cells[2].Value = dialog2.AG_sRipetizioni;
                        _edt.SettaCombo(_nIndiceTagli);
                        _nIndiceTagli++;
                        _edt.grdTagli.Rows.Insert(_nIndiceTagli, new Object[] { });
                        _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag9;
                        _edt.grdTagli.Rows[_nIndiceTagli].Cells[1].Value = dialog2.AG_sQuota;
                        _edt.grdTagli.Rows[_nIndiceTagli].Cells[2].Value = "1";
                        _edt.SettaCombo(_nIndiceTagli);

                        // After the grid changes, the editor recalculates the transverse cuts and
                        // is shown again.
                        _edt.AggiornaTrasversali();

                        _edt.Show();

                        // The main form's recursion flag is raised only for the duration of
                        // `ShowIDPezzi` and lowered right after it.
                        _edt.BeamMainForm1.AG_bRicorsivo = true;
                        _edt.ShowIDPezzi();
                        _edt.BeamMainForm1.AG_bRicorsivo = false;

                        // Unless the repeated-cuts setting is "2", the editor is marked as
                        // modified, as the original comment notes.
                        if (_edt.BeamMainForm1.AG_sTagliRipetuti != "2")
                        {
                            //stampa solo dopo la ripetizione del taglio
                            _edt.AG_bModificaEditor = true;
                        }
                        // The laser button is disabled after every insertion.
                        _edt.BeamMainForm1.btnLaser.Enabled = false;

                        // Each level of the lists manager is null-checked in turn; only when the
                        // first list's program list reports it is in start do the simulation
                        // buttons keep their current state.
                        bool _bListStartLaori = false;
                        if (_edt.BeamMainForm1._listsManager != null)
                        {
                            if (_edt.BeamMainForm1._listsManager.GetListByIndex(0) != null)
                                if (_edt.BeamMainForm1._listsManager.GetListByIndex(0).programList != null)
                                    if (_edt.BeamMainForm1._listsManager.GetListByIndex(0).programList.ListInStart)
                                        _bListStartLaori = true;
                        }

                        if (_bListStartLaori == false)
                        {
                            bool _bTagliPres = false;
                            // More than one row counts as cuts being present; a single row counts
                            // only if the `Tag` of cell 4 or cell 5 holds non-empty text.
                            if (_edt.grdTagli.Rows.Count > 1)
                            {
                                _bTagliPres = true;
                            }
                            else
                            {
                                if (_edt.grdTagli.Rows[0].Cells[4].Tag != null && _edt.grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
                                {
                                    _bTagliPres = true;
                                }
                                if (_edt.grdTagli.Rows[0].Cells[5].Tag != null && _edt.grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
                                {
                                    _bTagliPres = true;
                                }
                            }
                            // Simulation can start when cuts are present; otherwise pause and stop
                            // are disabled together with start.
                            if (_bTagliPres == true)
                            {
                                _edt.BeamMainForm1.btnSimul5.Enabled = true;
                            }
                            else
                            {
                                _edt.BeamMainForm1.btnSimul5.Enabled = false;
                                _edt.BeamMainForm1.btnSimul5Pause.Enabled = false;
                                _edt.BeamMainForm1.btnSimul5Stop.Enabled = false;
                            }
                        }

                        // Unless the setting is "2", the stop button's command is cleared.
                        if (_edt.BeamMainForm1.AG_sTagliRipetuti != "2")
                        {
                            _edt.BeamMainForm1.btnSimul5Stop.Command = null;
                        }

                        // Both dialogs are disposed and the method returns, so the shared disposal
                        // at the end is not reached again.
                        dialog1.Dispose();
                        dialog2.Dispose();
                        return;
                    }
                }
            }
            else
            {
                //--- Dialog "Taglio Longitudinale sul pezzo" -------------------------
                if (dialog1.ShowDialog() == DialogResult.OK)
                {

                    // A `dialog1` error aborts the same way as on the `dialog2` path: nothing is
                    // inserted and both dialogs are disposed.
                    if (dialog1.AG_bErrore)
                    {
                        dialog1.Dispose();
                        dialog2.Dispose();
                        return;
                    }

                    bool _bBreakEsegue = false;
                    bool _bBreakDim = false;
                    // The stand-up clearance checks run only for the longitudinal label and the
                    // two full transverse labels; other kinds are inserted without a check.
                    if (Program.AG_bBeamBoardStandUp)
                    {
                        string sWarn = "";
                        Funzioni.RisorsaStringa(327, _edt.BeamMainForm1.AG_sLingua, out sWarn);
                        string sWarnD = "";
                        Funzioni.RisorsaStringa(328, _edt.BeamMainForm1.AG_sLingua, out sWarnD);

                        double _dWidth = Math.Abs(_piece.XMax - _piece.XMin);
                        double _dLength = Math.Abs(_piece.YMax - _piece.YMin);
                        // Longitudinal positions start from the editor's longitudinal trim.
                        double _dPosStart = Convert.ToDouble(_edt.AG_sRifiloLong);
                        double _dPosStartTrasv = Convert.ToDouble(_edt.AG_sRifiloTrasversale);
                        if (e.ClickedItem.Text == sResTag6)
                        {
                            int j = 0;
                            // The overflow count is not reset between longitudinal rows, so
                            // overflows add up across the whole grid, not per row.
                            for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                            {
                                if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sResTag6)
                                {
                                    int _dRipetiz = Convert.ToInt32(_edt.grdTagli.Rows[i].Cells[2].Value);
                                    for (int k = 0; k < _dRipetiz; k++)
                                    {
                                        _dPosStart += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                        _dPosStart += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama);
                                        // The bound is length minus the Y clamp clearance minus 1.
                                        // Example: 2800 and 200 give 2599; from 10 with quote 900
                                        // and blade 4 the positions are 914, 1818, 2722 and 3626,
                                        // so the last two exceed it and the warning is shown.
                                        if (_dPosStart > _dLength - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeY) - 1)
                                            j++;
                                    }
                                    if (j > 1)
                                    {
                                        MessageBox.Show(sWarn + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeY).ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        _bBreakEsegue = true;
                                        break;
                                    }
                                }
                            }
                            if (!_bBreakEsegue)
                            {
                                // The repetitions of the new longitudinal cut are added on top of
                                // the replayed position and the running count; a total above one
                                // blocks the insertion.
                                int _dRipetiz = Convert.ToInt32(dialog1.AG_sRipetizioni);
                                for (int k = 0; k < _dRipetiz; k++)
                                {
                                    _dPosStart += Convert.ToDouble(dialog1.AG_sQuota);
                                    _dPosStart += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama);
                                    if (_dPosStart > _dLength - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeY) - 1)
                                        j++;
                                }
                                if (j > 1)
                                {
                                    MessageBox.Show(sWarn + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeY).ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    _bBreakEsegue = true;
                                }
                            }
                        }
                        else if (e.ClickedItem.Text == sResTag8 || e.ClickedItem.Text == sResTag7)
                        {
                            int j = 0;
                            for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                            {
                                if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sResTag6)
                                {
                                    // Every longitudinal row restarts the transverse position and
                                    // count, so only the transverse rows inside the current
                                    // longitudinal strip are checked.
                                    _dPosStartTrasv = Convert.ToDouble(AG_sRifiloTrasversale);
                                    j = 0;
                                }
                                // Past the current index, the next longitudinal row ends the
                                // replay, since it begins another strip.
                                if (i >= AG_nIndiceTagli)
                                {
                                    if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sResTag6)
                                    {
                                        break;
                                    }
                                }
                                if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sResTag8 || _edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sResTag7)
                                {
                                    int _dRipetiz = Convert.ToInt32(_edt.grdTagli.Rows[i].Cells[2].Value);
                                    for (int k = 0; k < _dRipetiz; k++)
                                    {
                                        _dPosStartTrasv += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                        _dPosStartTrasv += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama);
                                        // The same transverse bound as in the two-step path: width
                                        // minus X clamp and blade clearances minus 1.
                                        if (_dPosStartTrasv > _dWidth - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama) - 1)
                                            j++;
                                    }
                                    if (j > 1)
                                    {
                                        MessageBox.Show(sWarnD + (Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama)).ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        _bBreakDim = true;
                                        break;
                                    }
                                }
                            }
                            if (!_bBreakDim)
                            {
                                // The new transverse cut continues from the strip's last position,
                                // with the quote and repetitions entered in `dialog1`.
                                int _dRipetiz = Convert.ToInt32(dialog1.AG_sRipetizioni);
                                for (int k = 0; k < _dRipetiz; k++)
                                {
                                    _dPosStartTrasv += Convert.ToDouble(dialog1.AG_sQuota);
                                    _dPosStartTrasv += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama);
                                    if (_dPosStartTrasv > _dWidth - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama) - 1)
                                        j++;
                                }
                                if (j > 1)
                                {
                                    MessageBox.Show(sWarnD + (Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama)).ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    _bBreakDim = true;
                                }
                            }
                        }
                    }
                    // Inserts a single row after the selected cut when no check failed; the index
                    // rule is the same as in the two-step path.
                    if (_bBreakEsegue == false && _bBreakDim == false)
                    {
                        _edt.grdTagli.Focus();
                        _edt.SettaCombo(0);
                        int _nIndiceTagli = AG_nIndiceTagli + 1;
                        if (_edt.grdTagli.Rows.Count <= 1)
                            _nIndiceTagli = 0;
                        _edt.grdTagli.Rows.Insert(_nIndiceTagli, new Object[] { });
                        // The clicked label is copied into the new row's first cell; labels not
                        // listed, for example `sResTag12`, leave that cell empty.
                        if (e.ClickedItem.Text == sResTag1)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag1;
                        else if (e.ClickedItem.Text == sResTag2)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag2;
                        else if (e.ClickedItem.Text == sResTag3)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag3;
                        else if (e.ClickedItem.Text == sResTag4)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag4;
                        else if (e.ClickedItem.Text == sResTag5)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag5;
                        else if (e.ClickedItem.Text == sResTag6)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag6;
                        else if (e.ClickedItem.Text == sResTag11)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag11;
                        else if (e.ClickedItem.Text == sResTag8)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag8;
                        else if (e.ClickedItem.Text == sResTag7)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag7;
                        else if (e.ClickedItem.Text == sResTag9)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag9;
                        else if (e.ClickedItem.Text == sResTag10)
                            _edt.grdTagli.Rows[_nIndiceTagli].Cells[0].Value = sResTag10;
                        // Quote and repetitions are copied from the dialog as strings, without
                        // conversion.
                        _edt.grdTagli.Rows[_nIndiceTagli].Cells[1].Value = dialog1.AG_sQuota;
                        _edt.grdTagli.Rows[_nIndiceTagli].Cells[2].Value = dialog1.AG_sRipetizioni;
                        _edt.SettaCombo(_nIndiceTagli);

                        // The same refresh, modification flag and button updates as on the
                        // two-step path follow the insertion.
                        _edt.AggiornaTrasversali();

                        _edt.Show();

                        _edt.BeamMainForm1.AG_bRicorsivo = true;
                        _edt.ShowIDPezzi();
                        _edt.BeamMainForm1.AG_bRicorsivo = false;

                        if (_edt.BeamMainForm1.AG_sTagliRipetuti != "2")
                        {
                            //stampa solo dopo la ripetizione del taglio
                            _edt.AG_bModificaEditor = true;
                        }
                        _edt.BeamMainForm1.btnLaser.Enabled = false;

                        // Simulation buttons are left untouched while the first list's program
                        // list is in start.
                        bool _bListStartLaori = false;
                        if (_edt.BeamMainForm1._listsManager != null)
                        {
                            if (_edt.BeamMainForm1._listsManager.GetListByIndex(0) != null)
                                if (_edt.BeamMainForm1._listsManager.GetListByIndex(0).programList != null)
                                    if (_edt.BeamMainForm1._listsManager.GetListByIndex(0).programList.ListInStart)
                                        _bListStartLaori = true;
                        }

                        if (_bListStartLaori == false)
                        {
                            bool _bTagliPres = false;
                            // Checks the grid after the insertion, so after a successful insertion
                            // it holds more than one row unless it started empty.
                            if (_edt.grdTagli.Rows.Count > 1)
                            {
                                _bTagliPres = true;
                            }
                            else
                            {
                                if (_edt.grdTagli.Rows[0].Cells[4].Tag != null && _edt.grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
                                {
                                    _bTagliPres = true;
                                }
                                if (_edt.grdTagli.Rows[0].Cells[5].Tag != null && _edt.grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
                                {
                                    _bTagliPres = true;
                                }
                            }
                            if (_bTagliPres == true)
                            {
                                _edt.BeamMainForm1.btnSimul5.Enabled = true;
                            }
                            else
                            {
                                _edt.BeamMainForm1.btnSimul5.Enabled = false;
                                _edt.BeamMainForm1.btnSimul5Pause.Enabled = false;
                                _edt.BeamMainForm1.btnSimul5Stop.Enabled = false;
                            }
                        }

                        if (_edt.BeamMainForm1.AG_sTagliRipetuti != "2")
                        {
                            _edt.BeamMainForm1.btnSimul5Stop.Command = null;
                        }

                        // Disposes both dialogs, including `dialog2`, which this path never
                        // showed.
                        dialog1.Dispose();
                        dialog2.Dispose();
                        return;
                    }
                }
            }
            // Reached when a dialog is cancelled or a clearance check blocked the insertion; both
            // dialogs are released here.
            dialog1.Dispose();
            dialog2.Dispose();
        }
    }
}
