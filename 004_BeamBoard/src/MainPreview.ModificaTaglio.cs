/*
 * Lets the user edit the quota and repetitions of the selected cut row in grdTagli, after working
 * out the largest value each field may take. The row's type is found by comparing cell 0 with
 * localized labels. A stand-up longitudinal row in stand-up mode uses frmInsTagliZetaStandUp,
 * which also edits the transverse quota and repetitions held in the row above; every other row
 * uses frmInsTagli. Limits come from the MxRecord steps in _mxExec that share the row's
 * AG_nIndiceTagli. In stand-up mode, accepted values are checked against clamp and blade
 * clearances before the grid is written back and piece IDs are rebuilt.
 */
using System;
using System.Windows.Forms;

namespace BeamBoard
{
    public partial class MainPreview : UserControl
    {
        /// <summary>
        /// Funzione che gestisce l'evento di click sull'opzione "modifica"
        /// (presente nel context menu della preview)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsModificaTaglio_Click(object sender, EventArgs e)
        {
            // These localized labels are used to classify the row by its cell 0 text. Resource 25
            // is the stand-up longitudinal label.
            string at = "";
            Funzioni.RisorsaStringa(21, _edt.BeamMainForm1.AG_sLingua, out at);
            string sMovimentoSelezionato = at;
            Funzioni.RisorsaStringa(27, _edt.BeamMainForm1.AG_sLingua, out at);
            string sTrasversaleInstabile = at;
            Funzioni.RisorsaStringa(28, _edt.BeamMainForm1.AG_sLingua, out at);
            string sLongitudinaleDaArdis = at;
            Funzioni.RisorsaStringa(29, _edt.BeamMainForm1.AG_sLingua, out at);
            string sTrasversaleDaArdis = at;
            Funzioni.RisorsaStringa(30, _edt.BeamMainForm1.AG_sLingua, out at);
            string sTrasversaleStandUp = at;
            Funzioni.RisorsaStringa(22, _edt.BeamMainForm1.AG_sLingua, out at);
            string sPretaglio = at;
            Funzioni.RisorsaStringa(23, _edt.BeamMainForm1.AG_sLingua, out at);
            string sLongitudinale = at;
            Funzioni.RisorsaStringa(24, _edt.BeamMainForm1.AG_sLingua, out at);
            string sTrasversale = at;
            Funzioni.RisorsaStringa(25, _edt.BeamMainForm1.AG_sLingua, out at);
            string sLongitudinaleStnadUp = at;
            Funzioni.RisorsaStringa(26, _edt.BeamMainForm1.AG_sLingua, out at);
            string sZetaDaArdis = at;
            Funzioni.RisorsaStringa(31, _edt.BeamMainForm1.AG_sLingua, out at);
            string sZetaStandUp = at;

            // An out-of-range selection does nothing. Both dialogs are created every time, only
            // one is shown, and both are disposed either at the end or on the error return.
            if (AG_nIndiceTagli < _edt.grdTagli.Rows.Count)
            {
                frmInsTagli frmModifica = new frmInsTagli();
                frmInsTagliZetaStandUp frmModificaStandUP = new frmInsTagliZetaStandUp();

                frmModifica.BeamMainForm1 = _edt.BeamMainForm1;                                         
                // Imposto il valore della quota correntemente specificata e
                // delle ripetizioni per volta
                frmModifica.Font = _edt.BeamMainForm1.AG_fontBarraMessaggi;
                // Cell 1 holds the quota and cell 2 the repetitions; Value.ToString() needs both
                // cells to be non-null.
                frmModifica.AG_sQuota = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[1].Value.ToString();             
                frmModifica.AG_sRipetizioni = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[2].Value.ToString();

                frmModificaStandUP.BeamMainForm1 = _edt.BeamMainForm1;
                frmModificaStandUP.Font = _edt.BeamMainForm1.AG_fontBarraMessaggi;
                frmModificaStandUP.AG_sQuota = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[1].Value.ToString();
                // The stand-up dialog also edits the transverse cut stored in the row above, so
                // its transverse quota and repetitions are preloaded from row AG_nIndiceTagli - 1
                // when that row exists.
                if (AG_nIndiceTagli > 0)
                {
                    frmModificaStandUP.AG_sQuotaTrasv = _edt.grdTagli.Rows[AG_nIndiceTagli - 1].Cells[1].Value.ToString();
                    frmModificaStandUP.AG_sRipetizioni = _edt.grdTagli.Rows[AG_nIndiceTagli - 1].Cells[2].Value.ToString();
                }


                // Cell 0 holds the localized cut-type label; every classification below compares
                // it with the labels loaded above.
                string sTipoTaglio = _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[0].Value.ToString();
                // bStandUP is true only in stand-up mode for a row labelled as stand-up
                // longitudinal. It selects both the dialog and the limit calculation.
                bool bStandUP = false;
                if (Program.AG_bBeamBoardStandUp)
                {
                    if (sTipoTaglio == sLongitudinaleStnadUp)
                    {
                        bStandUP = true;
                    }
                }
                // On the stand-up path two limits are prepared: dLimite1 for this row's
                // longitudinal quota and dLimite2 for the transverse quota of the row above.
                if (bStandUP)
                {
                    // Simulazione inserimento valori
                    if (sTipoTaglio == sMovimentoSelezionato || sTipoTaglio == sTrasversale || sTipoTaglio == sLongitudinale || sTipoTaglio == sLongitudinaleDaArdis || sTipoTaglio == sZetaDaArdis || sTipoTaglio == sTrasversaleStandUp)
                    {
                        // Labels from resources 21, 24, 23, 28, 26 and 30 select the X limit, and
                        // those from 22, 27, 25, 29 and 31 select the Y limit. A label in neither
                        // group leaves AG_dLimitePrec unchanged.
                        AG_dLimitePrec = AG_dLimitePrecX;
                    }
                    else if (sTipoTaglio == sPretaglio || sTipoTaglio == sTrasversaleInstabile || sTipoTaglio == sLongitudinaleStnadUp || sTipoTaglio == sTrasversaleDaArdis || sTipoTaglio == sZetaStandUp)
                    {
                        AG_dLimitePrec = AG_dLimitePrecY;
                    }
                    frmModifica.AG_dLimite = AG_dLimitePrec;

                    double dLimite1 = 0;
                    // Only the first step whose AG_nIndiceTagli matches the row is used, because
                    // the break at the end of the match stops the scan. If the label is in neither
                    // group, dLimite1 stays 0.
                    foreach (MxRecord step in _mxExec)
                    {
                        if (step.AG_nIndiceTagli == AG_nIndiceTagli)
                        {
                            // The limit is the space the row occupies now plus what is left in the
                            // tail piece. That is quota × repetitions plus the kerfs between them,
                            // plus the tail extent minus the step's total quotes and kerfs, minus
                            // the trim for the step's cut type.
                            if (sTipoTaglio == sMovimentoSelezionato || sTipoTaglio == sTrasversale || sTipoTaglio == sLongitudinale || sTipoTaglio == sLongitudinaleDaArdis || sTipoTaglio == sZetaDaArdis || sTipoTaglio == sTrasversaleStandUp)
                            {
                                dLimite1 = Convert.ToDouble(frmModifica.AG_sQuota) * Convert.ToDouble(frmModifica.AG_sRipetizioni) + (Convert.ToDouble(frmModifica.AG_sRipetizioni) - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                dLimite1 += step.PieceRifiloCodaX.XMax - step.PieceRifiloCodaX.XMin - step.AG_dQuoteTot - (step.AG_nTagliTot - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                switch (step.CutType)
                                {
                                    case CuttingType.Pretaglio:
                                        dLimite1 -= Convert.ToDouble(AG_sRifiloPretaglio);
                                        break;
                                    case CuttingType.Trasversale:
                                    case CuttingType.TrasversaleP:
                                    case CuttingType.TrasversaleSB:
                                        dLimite1 -= Convert.ToDouble(AG_sRifiloTrasversale);
                                        break;
                                    case CuttingType.W:
                                    case CuttingType.WP:
                                        dLimite1 -= Convert.ToDouble(AG_sRifiloZeta);
                                        break;
                                }
                            }
                            else if (sTipoTaglio == sPretaglio || sTipoTaglio == sTrasversaleInstabile || sTipoTaglio == sLongitudinaleStnadUp || sTipoTaglio == sTrasversaleDaArdis || sTipoTaglio == sZetaStandUp)
                            {
                                // Example: quota 100 with 3 repetitions and blade 4 gives 300 + 8
                                // = 308. A tail 1000 high with AG_dQuoteTot 300 and AG_nTagliTot 3
                                // adds 1000 - 300 - 8 = 692, so dLimite1 is 1000 before the
                                // longitudinal or Zeta trim is subtracted.
                                dLimite1 = Convert.ToDouble(frmModifica.AG_sQuota) * Convert.ToDouble(frmModifica.AG_sRipetizioni) + (Convert.ToDouble(frmModifica.AG_sRipetizioni) - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                dLimite1 += step.PieceRifiloCodaY.YMax - step.PieceRifiloCodaY.YMin - step.AG_dQuoteTot - (step.AG_nTagliTot - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                switch (step.CutType)
                                {
                                    case CuttingType.Longitudinale:
                                    case CuttingType.LongitudinaleP:
                                        dLimite1 -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                        break;
                                    case CuttingType.Zeta:
                                    case CuttingType.ZetaP:
                                        dLimite1 -= Convert.ToDouble(AG_sRifiloZeta);
                                        break;
                                }
                            }
                            else
                            {
                                break;
                            }
                            break;
                        }
                    }

                    // The transverse limit is computed under the transverse label. sTipoTaglio is
                    // set back to the stand-up longitudinal label afterwards so that the Zeta
                    // block and the interference check below still match this row.
                    sTipoTaglio = sTrasversale;
                    if (sTipoTaglio == sMovimentoSelezionato || sTipoTaglio == sTrasversale || sTipoTaglio == sLongitudinale || sTipoTaglio == sLongitudinaleDaArdis || sTipoTaglio == sZetaDaArdis || sTipoTaglio == sTrasversaleStandUp)
                    {
                        AG_dLimitePrec = AG_dLimitePrecX;
                    }
                    else if (sTipoTaglio == sPretaglio || sTipoTaglio == sTrasversaleInstabile || sTipoTaglio == sLongitudinaleStnadUp || sTipoTaglio == sTrasversaleDaArdis || sTipoTaglio == sZetaStandUp)
                    {
                        AG_dLimitePrec = AG_dLimitePrecY;
                    }
                    frmModifica.AG_dLimite = AG_dLimitePrec;

                    // In the scan below, step1 tracks the step whose residue gives the side width,
                    // dLimiteSx holds that width, bPrimoTagLongThru records whether a
                    // TrasversaleSB has been met yet, and Num is the position of step in _mxExec.
                    double dLimite2 = 0;
                    MxRecord step1 = null;
                    double dLimiteSx = 0;
                    bool bPrimoTagLongThru = true;
                    int Num=0;

                    foreach (MxRecord step in _mxExec)
                    {
                        // Because the scan runs in list order, step1 holds the latest step of the
                        // row above seen so far.
                        if (step.AG_nIndiceTagli == AG_nIndiceTagli - 1)
                        {
                            step1 = step;
                        }
                        if (step.AG_nIndiceTagli == AG_nIndiceTagli)
                        {
                            // sTipoTaglio equals the transverse label here, so this branch runs.
                            // It takes the width of the last PieceOk times its _nRep5, plus one
                            // kerf per repetition, minus the trim for the step type. Example:
                            // width 200, _nRep5 3 and blade 4 give 600 + 12 = 612. dLimiteSx
                            // starts from the width of step1's last residue.
                            if (sTipoTaglio == sMovimentoSelezionato || sTipoTaglio == sTrasversale || sTipoTaglio == sLongitudinale || sTipoTaglio == sLongitudinaleDaArdis || sTipoTaglio == sZetaDaArdis || sTipoTaglio == sTrasversaleStandUp)
                            {
                                dLimite2 = (step.PieceOk[step.PieceOk.Count - 1].XMax - step.PieceOk[step.PieceOk.Count - 1].XMin) * step.PieceOk[step.PieceOk.Count - 1]._nRep5 + step.PieceOk[step.PieceOk.Count - 1]._nRep5 * Convert.ToDouble(AG_sSpessoreLama);
                                if (step1 != null)
                                    dLimiteSx = step1.Residue[step1.Residue.Count - 1].XMax - step1.Residue[step1.Residue.Count - 1].XMin;
                                switch (step.CutType)
                                {
                                    case CuttingType.Pretaglio:
                                        dLimite2 -= Convert.ToDouble(AG_sRifiloPretaglio);
                                        break;
                                    case CuttingType.Trasversale:
                                    case CuttingType.TrasversaleP:
                                    case CuttingType.TrasversaleSB:
                                        dLimite2 -= Convert.ToDouble(AG_sRifiloTrasversale);
                                        break;
                                    case CuttingType.W:
                                    case CuttingType.WP:
                                        dLimite2 -= Convert.ToDouble(AG_sRifiloZeta);
                                        break;
                                }
                            }
                            else if (sTipoTaglio == sPretaglio || sTipoTaglio == sTrasversaleInstabile || sTipoTaglio == sLongitudinaleStnadUp || sTipoTaglio == sTrasversaleDaArdis || sTipoTaglio == sZetaStandUp)
                            {
                                dLimite2 = Convert.ToDouble(frmModifica.AG_sQuota) * Convert.ToDouble(frmModifica.AG_sRipetizioni); 
                                dLimite2 += step.PieceRifiloCodaY.YMax - step.PieceRifiloCodaY.YMin - step.AG_dQuoteTot - (step.AG_nTagliTot - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                switch (step.CutType)
                                {
                                    case CuttingType.LongitudinaleP:
                                    case CuttingType.Longitudinale:
                                        dLimite2 -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                        break;
                                    case CuttingType.Zeta:
                                    case CuttingType.ZetaP:
                                        dLimite2 -= Convert.ToDouble(AG_sRifiloZeta);
                                        break;
                                }
                            }
                        }
                        // Steps of later rows extend the side width until a partial end is found.
                        // bUltimoParziale is set when the next record is Longitudinale, when this
                        // is the last record and not Longitudinale, or when it is the last record,
                        // Longitudinale, and a TrasversaleSB has already been seen.
                        if (step.AG_nIndiceTagli > AG_nIndiceTagli)
                        {
                            bool bUltimoParziale = false;
                            if (Num + 1 < _mxExec.Count)
                            {
                                if (_mxExec[Num + 1].CutType == CuttingType.Longitudinale)
                                {
                                    bUltimoParziale = true;
                                }
                            }
                            else if (Num + 1 == _mxExec.Count && step.CutType != CuttingType.Longitudinale)
                            {
                                bUltimoParziale = true;
                            }
                            else if(step.CutType == CuttingType.Longitudinale && !bPrimoTagLongThru)
                            {
                                bUltimoParziale = true;
                            }
                            // The first TrasversaleSB discards the width taken from the row above.
                            // Each TrasversaleSB then becomes step1, so the width added at the
                            // partial end is that of the latest one's last residue.
                            if(step.CutType == CuttingType.TrasversaleSB)
                            {
                              if (bPrimoTagLongThru)
                                {
                                    dLimiteSx = 0;
                                    bPrimoTagLongThru = false;
                                }
                               step1 = step;
                            }
                            // At a partial end, step1's residue width is added once and the scan
                            // stops. A Longitudinale step that is not a partial end also stops the
                            // scan, adding nothing.
                            if (bUltimoParziale)
                            {
                                if (step1 != null)
                                    dLimiteSx += step1.Residue[step1.Residue.Count - 1].XMax - step1.Residue[step1.Residue.Count - 1].XMin;
                                bUltimoParziale = false;
                                break;
                            }
                          else if (step.CutType == CuttingType.Longitudinale)
                            {
                                break;
                            }
                        }
                    // Records that break out skip this increment, so Num equals the index of step
                    // whenever _mxExec[Num + 1] is read.
                    Num++;                        
                    }
                  // The transverse limit is the cut-block width plus the side width collected
                  // above.
                  dLimite2 += dLimiteSx;

                    frmModificaStandUP.AG_dLimite = dLimite1;
                    frmModificaStandUP.AG_dLimiteTrasvStandUp = dLimite2;
                    sTipoTaglio = sLongitudinaleStnadUp;
                }
                else
                {
                    // Verifica quali informazioni utilizzare in base al tipo taglio selezionato in frmInsTagli
                    if (sTipoTaglio == sMovimentoSelezionato || sTipoTaglio == sTrasversale || sTipoTaglio == sLongitudinale || sTipoTaglio == sLongitudinaleDaArdis || sTipoTaglio == sZetaDaArdis || sTipoTaglio == sTrasversaleStandUp)
                    {
                        AG_dLimitePrec = AG_dLimitePrecX;
                    }
                    else if (sTipoTaglio == sPretaglio || sTipoTaglio == sTrasversaleInstabile || sTipoTaglio == sLongitudinaleStnadUp || sTipoTaglio == sTrasversaleDaArdis || sTipoTaglio == sZetaStandUp)
                    {
                        AG_dLimitePrec = AG_dLimitePrecY;
                    }
                    frmModifica.AG_dLimite = AG_dLimitePrec;

                    // Simulazione inserimento valori
                    double dLimite = 0;
                   
                  
                  // This uses the same formula as the stand-up longitudinal limit, applied to the
                  // first step of this row.
                  foreach (MxRecord step in _mxExec)
                    {
                        if (step.AG_nIndiceTagli == AG_nIndiceTagli)
                        {
                            if (sTipoTaglio == sMovimentoSelezionato || sTipoTaglio == sTrasversale || sTipoTaglio == sLongitudinale || sTipoTaglio == sLongitudinaleDaArdis || sTipoTaglio == sZetaDaArdis || sTipoTaglio == sTrasversaleStandUp)
                            {
                                dLimite = Convert.ToDouble(frmModifica.AG_sQuota) * Convert.ToDouble(frmModifica.AG_sRipetizioni) + (Convert.ToDouble(frmModifica.AG_sRipetizioni) - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                dLimite += step.PieceRifiloCodaX.XMax - step.PieceRifiloCodaX.XMin - step.AG_dQuoteTot - (step.AG_nTagliTot - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                switch (step.CutType)
                                {
                                    case CuttingType.Pretaglio:
                                        dLimite -= Convert.ToDouble(AG_sRifiloPretaglio);
                                        // Program.AG_bBeamBoardStandUp can still be true on this
                                        // path when the row is not stand-up longitudinal. The
                                        // extra left-side and upper trims of BeamMainForm1 are
                                        // therefore subtracted only when the mode is off, and only
                                        // for the cut types listed.
                                        if (!Program.AG_bBeamBoardStandUp)
                                            dLimite -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                                        break;
                                    case CuttingType.Trasversale:
                                    case CuttingType.TrasversaleP:
                                    case CuttingType.TrasversaleSB:
                                        dLimite -= Convert.ToDouble(AG_sRifiloTrasversale);
                                        if (!Program.AG_bBeamBoardStandUp && (step.CutType == CuttingType.Trasversale || step.CutType == CuttingType.TrasversaleSB))
                                            dLimite -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSinistroArdis);
                                        break;
                                    case CuttingType.W:
                                    case CuttingType.WP:
                                        dLimite -= Convert.ToDouble(AG_sRifiloZeta);
                                        break;
                                }
                            }
                            else if (sTipoTaglio == sPretaglio || sTipoTaglio == sTrasversaleInstabile || sTipoTaglio == sLongitudinaleStnadUp || sTipoTaglio == sTrasversaleDaArdis || sTipoTaglio == sZetaStandUp)
                            {
                                dLimite = Convert.ToDouble(frmModifica.AG_sQuota) * Convert.ToDouble(frmModifica.AG_sRipetizioni) + (Convert.ToDouble(frmModifica.AG_sRipetizioni) - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                dLimite += step.PieceRifiloCodaY.YMax - step.PieceRifiloCodaY.YMin - step.AG_dQuoteTot - (step.AG_nTagliTot - 1) * Convert.ToDouble(AG_sSpessoreLama);
                                switch (step.CutType)
                                {
                                    case CuttingType.Longitudinale:
                                    case CuttingType.LongitudinaleP:
                                        dLimite -= Convert.ToDouble(AG_sRifiloLongitudinale);
                                        if (!Program.AG_bBeamBoardStandUp)
                                            dLimite -= Convert.ToDouble(_edt.BeamMainForm1.AG_sRifiloSuperioreArdis);
                                        break;
                                    case CuttingType.Zeta:
                                    case CuttingType.ZetaP:
                                        dLimite -= Convert.ToDouble(AG_sRifiloZeta);
                                        break;
                                }
                            }
                            else
                            {
                                break;
                            }
                            break;
                        }
                    }
                    // If no step matches the row, or the label is in neither group, the dialog
                    // limit is 0.
                    frmModifica.AG_dLimite = dLimite;
                }
                // Solo per stand-up trasversale: imposta il valore massimo della quota del taglio a zeta successivo
                if (Program.AG_bBeamBoardStandUp && sTipoTaglio == sLongitudinaleStnadUp)
                {
                    // This block runs only on the stand-up path. There sTipoTaglio was set back to
                    // the stand-up longitudinal label; the other path never holds that label in
                    // stand-up mode.
                    int Num = 0;
                    bool bLongitudinale = false;
                    bool bZetaAmmesso = false;
                    bool bZetaMin = false;
                    double dBxZetaMin = 0;
                    double dBxZetaMax = 0;
                    // Up to and including this row, a Zeta step in an earlier row records its
                    // _quote as the minimum, and any Longitudinale step clears it. Past this row,
                    // the first Zeta step gives the maximum, unless a Longitudinale step comes
                    // first.
                    foreach (MxRecord step in _mxExec)
                    {
                        if (step.AG_nIndiceTagli <= AG_nIndiceTagli)
                        {
                            if ((step.AG_nIndiceTagli < AG_nIndiceTagli) && (step.CutType == CuttingType.Zeta))
                            {
                                dBxZetaMin = step._quote;
                                bZetaAmmesso = true;
                            }
                            if ((step.CutType == CuttingType.Longitudinale))
                            {
                                bZetaAmmesso = false;
                            }
                            if ((step.AG_nIndiceTagli == AG_nIndiceTagli))
                            {
                                bZetaMin = true;
                            }
                        }
                        else
                        {
                            if (bZetaMin)
                            {
                                if (step.CutType == CuttingType.Longitudinale)
                                {
                                    break;
                                }
                                if (step.CutType == CuttingType.Zeta)
                                {
                                    dBxZetaMax = step._quote;
                                    break;
                                }
                            }
                        }
                        Num++;
                    }
                    // Example: a Zeta step with quote 300 in an earlier row, a non-Longitudinale
                    // step for this row, then a Zeta step with quote 800 give AG_dLimite 300 and
                    // AG_dZetaMinStandUp 800. If no later Zeta step is found, the maximum stays 0.
                    if (bZetaAmmesso == true)
                    {
                        frmModificaStandUP.AG_dLimite = dBxZetaMin;
                    }
                    frmModificaStandUP.AG_dZetaMinStandUp = dBxZetaMax;
                    frmModificaStandUP.AG_bZetaStandUp = true;
                }


                // Visualizzazione finestra di dialogo frmInsTagla
                if (bStandUP)
                {
                    if (frmModificaStandUP.ShowDialog() == DialogResult.OK)
                    {
                        // An error flagged by the dialog ends the handler without changing the
                        // grid.
                        if (frmModificaStandUP.AG_bErrore)
                        {
                            frmModifica.Dispose();
                            frmModificaStandUP.Dispose();
                            return;
                        }

                        // On this path bInterferenza stays false, so only the transverse check can
                        // block the update.
                        bool bInterferenza = false;
                        bool bInterferenzaTrasv = false;
                        
                        if (Program.AG_bBeamBoardStandUp)
                        {
                            string at1 = "";
                            Funzioni.RisorsaStringa(327, _edt.BeamMainForm1.AG_sLingua, out at1);
                            string sMsgInterferenza = at1;
                            Funzioni.RisorsaStringa(328, _edt.BeamMainForm1.AG_sLingua, out at1);
                            string sMsgInterferenzaTrasv = at1;

                            // dLimiteX is the X extent of _piece. A transverse repetition counts
                            // as an overflow when the running total passes dLimiteX minus the X
                            // clamp clearance, the blade clearance and 1.
                            double dLimiteX = Math.Abs(_piece.XMax - _piece.XMin);
                            double dLimiteY = Math.Abs(_piece.YMax - _piece.YMin);
                            double dLimite = 0;
                            if (sTipoTaglio == sLongitudinaleStnadUp)
                            {
                                int iInterferenzaTrasv = 0;
                                double Cont = 0;
                                // Rows are read in grid order with the last row excluded, and the
                                // scan stops at the first pre-cut row at or after the edited one.
                                // Each earlier pre-cut row restarts the running total from the
                                // transverse trim.
                                for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                                {
                                    if (i >= AG_nIndiceTagli && _edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sPretaglio)
                                    {
                                        break;
                                    }

                                    if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sPretaglio)
                                    {
                                        dLimite = Convert.ToDouble(AG_sRifiloTrasversale);
                                        iInterferenzaTrasv = 0;

                                    }

                                    // Each transverse row restarts the overflow count and Cont.
                                    // Cont keeps this row's own share of the total so the edited
                                    // stand-up row can replace it.
                                    if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sTrasversale)
                                    {
                                        iInterferenzaTrasv = 0;
                                        Cont = 0;
                                        // Repetitions come from cell 2, or from the dialog when
                                        // this is the edited row.
                                        int iRipTrasv = Convert.ToInt32(_edt.grdTagli.Rows[i].Cells[2].Value);
                                        if (i == AG_nIndiceTagli)
                                        {
                                            iRipTrasv = Convert.ToInt32(frmModificaStandUP.AG_sRipetizioni);
                                        }
                                        for (int j = 0; j < iRipTrasv; j++)
                                        {
                                            if (i == AG_nIndiceTagli)
                                            {
                                                dLimite += Convert.ToDouble(frmModificaStandUP.AG_sQuotaTrasv);
                                                Cont += Convert.ToDouble(frmModificaStandUP.AG_sQuotaTrasv);
                                            }
                                            else
                                            {
                                                dLimite += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                                Cont += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                            }
                                            dLimite += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama); ;
                                            Cont += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama);

                                            if (dLimite > dLimiteX - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama) - 1)
                                            {
                                                iInterferenzaTrasv += 1;
                                            }
                                        }
                                        // A single overflowing repetition is tolerated. Two or
                                        // more show the error with the summed clearances and block
                                        // the update.
                                        if (iInterferenzaTrasv > 1)
                                        {
                                            MessageBox.Show(sMsgInterferenzaTrasv + Convert.ToString(Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama)), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            bInterferenzaTrasv = true;

                                            break;
                                        }
                                    }

                                    // At the edited row, the share of the transverse row before it
                                    // (Cont) is removed and rebuilt from the dialog's transverse
                                    // quota and repetitions. Example: with trim 10, a transverse
                                    // row of 500 × 3 and blade 4 brings the total to 1522 with
                                    // Cont 1512, so it drops back to 10. Then 600 × 3 reaches
                                    // 1822, under the 1849 threshold for dLimiteX 2000, clamp 100
                                    // and blade clearance 50. A fourth repetition would reach
                                    // 2426, which is only one overflow and still accepted.
                                    if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sLongitudinaleStnadUp && i == AG_nIndiceTagli)
                                    {
                                        iInterferenzaTrasv = 0;
                                        dLimite = dLimite - Cont;

                                        int iRipTrasv = Convert.ToInt32(_edt.grdTagli.Rows[i].Cells[2].Value);
                                        if (i == AG_nIndiceTagli)
                                        {
                                            iRipTrasv = Convert.ToInt32(frmModificaStandUP.AG_sRipetizioni);
                                        }
                                        for (int j = 0; j < iRipTrasv; j++)
                                        {
                                            if (i == AG_nIndiceTagli)
                                            {
                                                dLimite += Convert.ToDouble(frmModificaStandUP.AG_sQuotaTrasv);
                                            }
                                            else
                                            {
                                                dLimite += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                            }
                                            dLimite += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama); ;

                                            if (dLimite > dLimiteX - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama) - 1)
                                            {
                                                iInterferenzaTrasv += 1;
                                            }
                                        }
                                        if (iInterferenzaTrasv > 1)
                                        {
                                            MessageBox.Show(sMsgInterferenzaTrasv + Convert.ToString(Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama)), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            bInterferenzaTrasv = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // The edited row takes the longitudinal quota, and the row above takes the
                        // transverse quota and repetitions.
                        if (!bInterferenza && !bInterferenzaTrasv)
                        {
                            // Aggiorna griglia
                            _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[1].Value = frmModificaStandUP.AG_sQuota;
                            if (AG_nIndiceTagli > 0)
                            {
                                _edt.grdTagli.Rows[AG_nIndiceTagli - 1].Cells[1].Value = frmModificaStandUP.AG_sQuotaTrasv;
                                _edt.grdTagli.Rows[AG_nIndiceTagli - 1].Cells[2].Value = frmModificaStandUP.AG_sRipetizioni;
                            }
                            // Ricalcola IDPezzi
                            _edt.BeamMainForm1.AG_bRicorsivo = true;
                            _edt.ShowIDPezzi();
                            _edt.BeamMainForm1.AG_bRicorsivo = false;
                            if (_edt.BeamMainForm1.AG_sTagliRipetuti != "2")
                            {
                                _edt.AG_bModificaEditor = true;
                            }
                            _edt.BeamMainForm1.btnLaser.Enabled = false;
                        }
                    }
                }
                else
                {
                    // Path for every row that is not a stand-up longitudinal row, using
                    // frmInsTagli.
                    if (frmModifica.ShowDialog() == DialogResult.OK)
                    {
                        if (frmModifica.AG_bErrore)
                        {
                            frmModifica.Dispose();
                            frmModificaStandUP.Dispose();
                            return;
                        }

                        // Solo per stand-up verifica le interferenze
                        bool bInterferenza = false;
                        bool bInterferenzaTrasv = false;
                        // Outside stand-up mode no interference check runs and the dialog values
                        // are written directly.
                        if (Program.AG_bBeamBoardStandUp)
                        {
                            string at1 = "";
                            Funzioni.RisorsaStringa(327, _edt.BeamMainForm1.AG_sLingua, out at1);
                            string sMsgInterferenza = at1;
                            Funzioni.RisorsaStringa(328, _edt.BeamMainForm1.AG_sLingua, out at1);
                            string sMsgInterferenzaTrasv = at1;

                            double dLimiteX = Math.Abs(_piece.XMax - _piece.XMin);
                            double dLimiteY = Math.Abs(_piece.YMax - _piece.YMin);
                            // Both running totals start from the editor's trim values, so the
                            // first repetition already includes the trim.
                            double dLimiteLong = Convert.ToDouble(_edt.AG_sRifiloLong);
                            double dLimiteTrasv = Convert.ToDouble(_edt.AG_sRifiloTrasversale);
                            // Se taglio longitudinale verifica le interferenze date dai tagli trasversali
                            if (sTipoTaglio == sPretaglio)
                            {
                                int iInterferenza = 0;
                                for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                                {

                                    if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sPretaglio)
                                    {
                                        int iRipLong = Convert.ToInt32(_edt.grdTagli.Rows[i].Cells[2].Value);
                                        if (i == AG_nIndiceTagli)
                                        {
                                            iRipLong = Convert.ToInt32(frmModifica.AG_sRipetizioni);
                                        }
                                        for (int j = 0; j < iRipLong; j++)
                                        {
                                            if (i == AG_nIndiceTagli)
                                            {
                                                dLimiteLong += Convert.ToDouble(frmModifica.AG_sQuota);
                                            }
                                            else
                                            {
                                                dLimiteLong += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                            }
                                            dLimiteLong += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama); ;

                                            if (dLimiteLong > dLimiteY - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeY) - 1)
                                            {
                                                iInterferenza += 1;
                                            }
                                        }

                                        if (iInterferenza > 1)
                                        {
                                            MessageBox.Show(sMsgInterferenza + Convert.ToString(Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeY)), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            bInterferenza = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Se taglio trasversale verifica le interferenze date dai tagli longitudinali
                            if (sTipoTaglio == sTrasversale)
                            {
                                // For transverse edits, transverse rows are summed block by block.
                                // Each pre-cut row restarts the total from this control's
                                // AG_sRifiloTrasversale and resets the count to zero.
                                int iInterferenzaTrasv = 0;
                                for (int i = 0; i < _edt.grdTagli.Rows.Count - 1; i++)
                                {

                                    if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sPretaglio)
                                    {
                                        dLimiteTrasv = Convert.ToDouble(AG_sRifiloTrasversale);
                                        iInterferenzaTrasv = 0;
                                    }

                                    if (_edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sTrasversale)
                                    {
                                        int iRipTrasv = Convert.ToInt32(_edt.grdTagli.Rows[i].Cells[2].Value);
                                        if (i == AG_nIndiceTagli)
                                        {
                                            iRipTrasv = Convert.ToInt32(frmModifica.AG_sRipetizioni);
                                        }
                                        for (int j = 0; j < iRipTrasv; j++)
                                        {
                                            if (i == AG_nIndiceTagli)
                                            {
                                                dLimiteTrasv += Convert.ToDouble(frmModifica.AG_sQuota);
                                            }
                                            else
                                            {
                                                dLimiteTrasv += Convert.ToDouble(_edt.grdTagli.Rows[i].Cells[1].Value);
                                            }
                                            dLimiteTrasv += Convert.ToDouble(_edt.BeamMainForm1.AG_sSpessoreLama); ;

                                            // This is the same threshold as the stand-up check:
                                            // the X extent minus the X clamp clearance, the blade
                                            // clearance and 1.
                                            if (dLimiteTrasv > dLimiteX - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) - Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama) - 1)
                                            {
                                                iInterferenzaTrasv += 1;
                                            }
                                        }
                                        if (iInterferenzaTrasv > 1)
                                        {
                                            MessageBox.Show(sMsgInterferenzaTrasv + Convert.ToString(Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroPinzeX) + Convert.ToDouble(_edt.BeamMainForm1.AG_sIngombroLama)), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            bInterferenzaTrasv = true;
                                            break;
                                        }
                                    }

                                    // The stop test comes after the row is processed, so a pre-cut
                                    // row at or after the edited one resets the total before the
                                    // loop ends.
                                    if (i >= AG_nIndiceTagli && _edt.grdTagli.Rows[i].Cells[0].Value.ToString() == sPretaglio)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // Quota and repetitions are written to the edited row only when no
                        // interference was reported.
                        if (!bInterferenza && !bInterferenzaTrasv)
                        {
                            // Aggiorna griglia
                            _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[1].Value = frmModifica.AG_sQuota;
                            _edt.grdTagli.Rows[AG_nIndiceTagli].Cells[2].Value = frmModifica.AG_sRipetizioni;
                            // Ricalcola IDPezzi
                            _edt.BeamMainForm1.AG_bRicorsivo = true;
                            _edt.ShowIDPezzi();
                            _edt.BeamMainForm1.AG_bRicorsivo = false;
                            if (_edt.BeamMainForm1.AG_sTagliRipetuti != "2")
                            {
                                _edt.AG_bModificaEditor = true;
                            }
                            _edt.BeamMainForm1.btnLaser.Enabled = false;
                        }
                    }
                }
                // Both dialogs are disposed here whether or not the user confirmed.
                frmModifica.Dispose();
                frmModificaStandUP.Dispose();
            }
        }
    }
}
