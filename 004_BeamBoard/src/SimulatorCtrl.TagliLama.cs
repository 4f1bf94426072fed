/*
 * Builds a flat list of stTagliLama records for one piece from the nested records in
 * BeamMainForm1._edt.prev._mxExec3D, then reads that list back to place its Zeta and W items.
 * CalcolaTagliLama walks the records in order and keeps running positions and label counters from
 * one record to the next, so each Pretaglio, Longitudinale, Trasversale, Zeta and W record is
 * repeated under every item made by the levels before it. Each level appends two digits to a
 * "Taglio_" label, so the label length after the underscore (2, 4, 6, 8 or 10) tells the level.
 * Both TagliLamaZetaW overloads scan BeamMainForm1.AG_aTagliLama, keep the entries whose label
 * begins with the label of a given stCatastePos, rebuild X/Y offsets from their AG_dQuote values
 * and pass them to AddPieceLight or AddPiece. CalcolaTagliLama must therefore fill AG_aTagliLama
 * before either overload runs, and all three read the same AG_sRifilo* and AG_sSpessoreLama
 * settings.
 */
using System;
using System.Collections;

namespace BeamBoard
{
    public partial class SimulatorCtrl : System.Windows.Forms.Control
    {
        //--! CALCOLA TAGLI LAMA !---------------------------------------------------------------
        public void CalcolaTagliLama(string sIDPezzo, double dCaricoLunghezza, double dCaricoAltezza, ref ArrayList aTagliLama)
        {
            // Appends one stTagliLama per item to BeamMainForm1.AG_aTagliLama and never clears it,
            // so calling twice leaves both sets in the list. Records in _mxExec3D are read in
            // order, and each level repeats its _rep items under every item of the levels before
            // it, using counts, label starts and positions left by earlier records. Any exception
            // stops the walk and is only logged in the catch, leaving the items added so far in
            // the list.
            try
            {
                // Any other sIDPezzo adds nothing. "Piece_00" differs from "Piece_01" only through
                // bZeta: its label numbering starts lower, and from the Longitudinale level on it
                // writes each item with X and Y exchanged, AG_bDirezione inverted and an extra Y
                // shift.
                if ((sIDPezzo == "Piece_01") || (sIDPezzo == "Piece_00"))
                {//--! INIZIO PEZZO SINGOLO !----------------------------------------------------------
                    // One variable is filled and added for every item; each case sets AG_sPezzo,
                    // AG_dQuotaX, AG_dQuotaY, AG_dLunghezza, AG_bDirezione and AG_dQuote before
                    // its Add.
                    stTagliLama stTagliLama = new stTagliLama();
                    // dRifiloLong is the running Pretaglio position and dRifiloPre the last
                    // Pretaglio _quote. From the Longitudinale case on, dRifilo holds dRifiloLong
                    // with the Pretaglio quotes taken out.
                    double dRifilo = 0;
                    double dRifiloPre = 0;
                    double dRifiloLong = 0;
                    // dQuotaY is the running Longitudinale position and dQuotaLong its last
                    // _quote. Trasversale reuses dQuotaX as the start of each strip, with dQuotaX0
                    // as its running position, X1 its _quote, X2 its end value and X3 its first
                    // value. The Zeta and W values follow the same pattern one and two levels
                    // deeper.
                    double dQuotaX = 0;
                    double dQuotaLong = 0;
                    double dQuotaY = 0;
                    double dQuotaX0 = 0;
                    double dQuotaX1 = 0;
                    double dQuotaX3 = 0;
                    double dQuotaX2 = 0;
                    double dQuotaZeta = 0;
                    double dQuotaZeta0 = 0;
                    double dQuotaZeta1 = 0;
                    double dQuotaZeta2 = 0;
                    double dQuotaW = 0;
                    double dQuotaW0 = 0;

                    // bPrimo and bPrimoLong choose between starting from an AG_sRifilo* setting
                    // and adding AG_sSpessoreLama. bPrimoTra, bPrimoZeta and bPrimoW choose
                    // whether a record starts from 0 or continues from the value saved by the
                    // previous record of the same level.
                    bool bPrimo = true;
                    bool bPrimoLong = true;
                    bool bPrimoTra = true;
                    bool bPrimoZeta = true;
                    bool bPrimoW = true;
                    // nCiclofs1, 2, 3, 5 and 7 count label numbers used so far at each level;
                    // nCiclofs4 and nCiclofs6 hold the first number of the last Trasversale and
                    // Zeta record. nfsLunghezze, nfsh2, nfsh1 and nfsfh1 hold the _rep of the last
                    // Pretaglio, Longitudinale, Trasversale and Zeta record, and deeper levels
                    // loop over them to repeat their items under each parent.
                    int nCiclofs1 = 0;
                    int nCiclofs2 = 0;
                    int nfsLunghezze = 0;
                    int nfsh2 = 0;
                    int nfsh1 = 0;
                    int nfsfh1 = 0;
                    int nCiclofs3 = 0;
                    int nCiclofs4 = 0;
                    int nCiclofs5 = 0;
                    int nCiclofs6 = 0;
                    int nCiclofs7 = 0;

                    // Set back to true at the start of each Trasversale or Zeta record, so that
                    // record's first position is stored in dQuotaX3 or dQuotaZeta2.
                    bool bPrimoTraNS = true;
                    bool bPrimoZetaNS = true;
                    bool bZeta = false;
                    if (sIDPezzo == "Piece_00")
                    {
                        bZeta = true;
                    }

                    // For Piece_01 the counters start as if one Pretaglio item already existed: a
                    // Longitudinale record with no Pretaglio before it still runs once under
                    // prefix 01, and a real Pretaglio record numbers from 02. For Piece_00 both
                    // stay 0, so no Longitudinale item or anything under it is made until a
                    // Pretaglio record has set nfsLunghezze.
                    if (!bZeta)
                    {
                        nCiclofs1 = 1;
                        nfsLunghezze = 1;
                    }

                    // Each case depends on state left by the cases before it, so the order of
                    // records in the list sets the nesting. A CutType with no case here is skipped
                    // without changing any state.
                    foreach (MxRecord mxRecord1 in BeamMainForm1._edt.prev._mxExec3D)
                    {
                        switch (mxRecord1.CutType)
                        {
                            case CuttingType.Pretaglio:
                                {
                                    //----! PRETAGLIO !--------------
                                    for (int ku = 0; ku < mxRecord1._rep; ku++)
                                    {
                                        // Example: nCiclofs1 1 and ku 0 give "Taglio_02". PadLeft
                                        // only pads, so a number of 100 or more gives three digits
                                        // and a longer label.
                                        string sBuffer = (nCiclofs1 + ku + 1).ToString();
                                        stTagliLama.AG_sPezzo = "Taglio_" + sBuffer.PadLeft(2, '0');

                                        // Set on every pass, so after the loop it holds this
                                        // record's _rep; with _rep 0 the loop never runs and the
                                        // earlier value is kept and added to nCiclofs1 below.
                                        nfsLunghezze = mxRecord1._rep;

                                        // bPrimo is never set back to true, so only the very first
                                        // Pretaglio item starts at AG_sRifiloPretaglio and every
                                        // later one, in this or a later record, adds
                                        // AG_sSpessoreLama. Example: setting 10, AG_sSpessoreLama
                                        // 4, _quote 100 and _rep 3 give dRifiloLong 110, 214, 318.
                                        if (bPrimo)
                                        {//--! PRIMO !------------------------------------------------
                                            dRifilo = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloPretaglio);
                                            dRifiloLong = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloPretaglio);
                                        }
                                        else
                                        {
                                            dRifilo = dRifilo + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                                            dRifiloLong = dRifiloLong + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                                        }
                                        dRifilo = dRifilo + mxRecord1._quote;
                                        // Only the last Pretaglio _quote is kept; later cases
                                        // multiply it by nfsLunghezze to take the quotes back out
                                        // of dRifiloLong.
                                        dRifiloPre = mxRecord1._quote;
                                        dRifiloLong = dRifiloLong + mxRecord1._quote;

                                        // Each Pretaglio item sits at X 0 and the running
                                        // dRifiloLong on Y, spans dCaricoAltezza and has direction
                                        // 0 in both modes.
                                        stTagliLama.AG_dQuotaX = 0;
                                        stTagliLama.AG_dQuotaY = dRifiloLong;
                                        stTagliLama.AG_dLunghezza = dCaricoAltezza;
                                        stTagliLama.AG_bDirezione = 0;
                                        stTagliLama.AG_dQuote = mxRecord1._quote;
                                        dQuotaX = 0;

                                        // Makes the next Longitudinale item restart from
                                        // AG_sRifiloLong and its label counter from 0.
                                        bPrimoLong = true;
                                        bPrimo = false;
                                        BeamMainForm1.AG_aTagliLama.Add(stTagliLama);
                                    }
                                    // Lets a later Pretaglio record continue numbering; deeper
                                    // levels use nCiclofs1 - nfsLunghezze to recover the first
                                    // number of the last Pretaglio record.
                                    nCiclofs1 = nCiclofs1 + nfsLunghezze;
                                    break;
                                    //-------
                                }
                            // dRifilo is first set to dRifiloLong - dRifiloPre * nfsLunghezze.
                            // With the Pretaglio example (318, 100, 3) that is 18:
                            // AG_sRifiloPretaglio plus two AG_sSpessoreLama. The Piece_00 mode
                            // uses it as the Y of its items.
                            case CuttingType.Longitudinale:
                            case CuttingType.LongitudinaleP:
                                {
                                    //----! LONGITUDINALE !--------------
                                    dRifilo = dRifiloLong - (dRifiloPre * nfsLunghezze);

                                    for (int ku1 = 0; ku1 < nfsLunghezze; ku1++)
                                    {
                                        // One pass per item of the last Pretaglio record. Example:
                                        // nCiclofs1 4 and nfsLunghezze 3 rebuild the prefixes 02,
                                        // 03, 04.
                                        string sBuffer = (((nCiclofs1 - nfsLunghezze) + ku1) + 1).ToString();
                                        for (int ku2 = 0; ku2 < mxRecord1._rep; ku2++)
                                        {
                                            // bPrimoLong is true only for the first item after a
                                            // Pretaglio item, so nCiclofs2 restarts at 0 there. It
                                            // stays fixed for the rest of the record, so every
                                            // strip numbers its items from the same value.
                                            if (bPrimoLong)
                                            {
                                                nCiclofs2 = 0;
                                            }
                                            string sBuffer1 = (nCiclofs2 + ku2 + 1).ToString();
                                            stTagliLama.AG_sPezzo = "Taglio_" + sBuffer.PadLeft(2, '0') + sBuffer1.PadLeft(2, '0');

                                            nfsh2 = mxRecord1._rep;

                                            // Positions are not reset per Pretaglio item: after
                                            // the first item dQuotaX and dQuotaY keep growing by
                                            // AG_sSpessoreLama plus _quote across all strips.
                                            // Example: AG_sRifiloLong 5, AG_sSpessoreLama 4,
                                            // _quote 50, _rep 2 and one Pretaglio item give
                                            // dQuotaY 55, then 109.
                                            if (bPrimoLong)
                                            {//--! PRIMO !------------------------------------------------
                                                dQuotaX = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloLong);
                                                dQuotaY = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloLong);
                                            }
                                            else
                                            {
                                                dQuotaX = dQuotaX + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                                                dQuotaY = dQuotaY + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                                            }

                                            // dQuotaLong keeps the last Longitudinale _quote;
                                            // Trasversale uses it as strip width and strip step.
                                            dQuotaX = dQuotaX + mxRecord1._quote;
                                            dQuotaLong = mxRecord1._quote;
                                            dQuotaY = dQuotaY + mxRecord1._quote;

                                            // Default mode: the item starts at X dCaricoLunghezza,
                                            // lies at dQuotaY, spans dCaricoLunghezza with
                                            // direction 0. Piece_00 mode exchanges the axes: X
                                            // gets dQuotaY, Y gets dRifilo, the length is the
                                            // Pretaglio _quote and the direction is 1.
                                            if (!bZeta)
                                            {
                                                stTagliLama.AG_dQuotaX = dCaricoLunghezza;
                                                stTagliLama.AG_dQuotaY = dQuotaY;
                                                stTagliLama.AG_dLunghezza = dCaricoLunghezza;
                                                stTagliLama.AG_bDirezione = 0;
                                                stTagliLama.AG_dQuote = mxRecord1._quote;
                                            }
                                            else
                                            {
                                                stTagliLama.AG_dQuotaX = dQuotaY;
                                                stTagliLama.AG_dQuotaY = dRifilo;
                                                stTagliLama.AG_dLunghezza = dRifiloPre;
                                                stTagliLama.AG_bDirezione = 1;
                                                stTagliLama.AG_dQuote = mxRecord1._quote;
                                            }

                                            // Clearing dQuotaX0 and dQuotaX3 and setting bPrimoTra
                                            // makes the next Trasversale record start its X
                                            // positions from 0 again.
                                            dQuotaX0 = 0;
                                            dQuotaX3 = 0;

                                            bPrimoTra = true;
                                            bPrimoLong = false;
                                            BeamMainForm1.AG_aTagliLama.Add(stTagliLama);
                                        }
                                    }
                                    // Advances once per record, not per strip, so a second
                                    // Longitudinale record continues numbering; deeper levels
                                    // recover the first number as nCiclofs2 - nfsh2.
                                    nCiclofs2 = nCiclofs2 + nfsh2;

                                    // A new Longitudinale record restarts Trasversale numbering at
                                    // 01.
                                    nCiclofs3 = 0;
                                    nCiclofs4 = 0;
                                    break;
                                    //-------
                                }
                            case CuttingType.Trasversale:
                            case CuttingType.TrasversaleP:
                            case CuttingType.TrasversaleSB:
                                {
                                    //----! TRASVERSALE !--------------
                                    bPrimoTraNS = true;
                                    // Start of the first strip on Y: the running dQuotaY minus the
                                    // last Longitudinale _quote times its count. With the example
                                    // (109, 50, 2) this is 9. Stepping by dQuotaLong after each
                                    // strip, without AG_sSpessoreLama, gives 9, then 59.
                                    dQuotaX = dQuotaY - (dQuotaLong * nfsh2);

                                    for (int ku1 = 0; ku1 < nfsLunghezze; ku1++)
                                    {
                                        string sBuffer = (((nCiclofs1 - nfsLunghezze) + ku1) + 1).ToString();
                                        for (int ku2 = 0; ku2 < nfsh2; ku2++)
                                        {
                                            // The first Trasversale record starts X at 0; a later
                                            // one continues from dQuotaX2, the last X of the
                                            // record before. Because this is reset for every
                                            // strip, each strip gets the same X sequence.
                                            if (bPrimoTra)
                                            {
                                                dQuotaX0 = 0;
                                            }
                                            else
                                            {
                                                dQuotaX0 = dQuotaX2;
                                            }
                                            bool bPrimoTraInt = true;
                                            // Longitudinale prefixes are rebuilt from nCiclofs2 -
                                            // nfsh2, the first number of the last Longitudinale
                                            // record.
                                            string sBuffer1 = (((nCiclofs2 - nfsh2) + ku2) + 1).ToString();
                                            // Saved so Zeta and W can repeat their items once per
                                            // item of this record.
                                            nfsh1 = mxRecord1._rep;

                                            for (int ku3 = 0; ku3 < mxRecord1._rep; ku3++)
                                            {
                                                string sBuffer2 = (nCiclofs3 + ku3 + 1).ToString();
                                                stTagliLama.AG_sPezzo = "Taglio_" + sBuffer.PadLeft(2, '0') + sBuffer1.PadLeft(2, '0') + sBuffer2.PadLeft(2, '0');
                                                // Each item adds its _quote, then
                                                // AG_sRifiloTrasversale for the first item of the
                                                // strip or AG_sSpessoreLama afterwards. Example:
                                                // setting 6, AG_sSpessoreLama 4, _quote 30, _rep 3
                                                // give X 36, 70, 104.
                                                dQuotaX0 = dQuotaX0 + mxRecord1._quote;
                                                dQuotaX1 = mxRecord1._quote;
                                                if (bPrimoTraInt)
                                                {//--! PRIMO !------------------------------------------------
                                                    dQuotaX0 = dQuotaX0 + System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloTrasversale);
                                                }
                                                else
                                                {
                                                    dQuotaX0 = dQuotaX0 + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                                                }

                                                // dQuotaX3 keeps the first X of this record (36 in
                                                // the example); Zeta and W use it as the X of the
                                                // first Trasversale item.
                                                if (bPrimoTraNS)
                                                {
                                                    dQuotaX3 = dQuotaX0;
                                                    bPrimoTraNS = false;
                                                }

                                                // Default mode: X is the running position, Y the
                                                // strip start, length dQuotaLong, direction 1.
                                                // Piece_00 mode exchanges them, uses direction 0 and
                                                // shifts Y by dRifiloLong - dRifiloPre *
                                                // nfsLunghezze (18 in the Pretaglio example).
                                                if (!bZeta)
                                                {
                                                    stTagliLama.AG_dQuotaX = dQuotaX0;
                                                    stTagliLama.AG_dQuotaY = dQuotaX;
                                                    stTagliLama.AG_dLunghezza = dQuotaLong;
                                                    stTagliLama.AG_bDirezione = 1;
                                                    stTagliLama.AG_dQuote = mxRecord1._quote;
                                                }
                                                else
                                                {
                                                    stTagliLama.AG_dQuotaX = dQuotaX;
                                                    stTagliLama.AG_dQuotaY = dQuotaX0 + dRifiloLong - (dRifiloPre * nfsLunghezze);
                                                    stTagliLama.AG_dLunghezza = dQuotaLong;
                                                    stTagliLama.AG_bDirezione = 0;
                                                    stTagliLama.AG_dQuote = mxRecord1._quote;
                                                }

                                                BeamMainForm1.AG_aTagliLama.Add(stTagliLama);
                                                // Every Trasversale item sets bPrimoZeta, so the
                                                // next Zeta record starts from 0 instead of
                                                // continuing the previous Zeta record.
                                                bPrimoZeta = true;
                                                bPrimoTraInt = false;
                                            }
                                            // Moves to the next strip by one Longitudinale _quote;
                                            // the value keeps growing across Pretaglio items as
                                            // well.
                                            dQuotaX = dQuotaX + dQuotaLong;
                                        }
                                    }

                                    // nCiclofs4 keeps the first number of this record before
                                    // nCiclofs3 advances by _rep. dQuotaX2 saves the last X so a
                                    // following Trasversale record continues after it, and Zeta
                                    // numbering restarts.
                                    nCiclofs4 = nCiclofs3 + 1;
                                    nCiclofs3 = nCiclofs3 + mxRecord1._rep;
                                    dQuotaX2 = dQuotaX0;
                                    bPrimoTra = false;
                                    nCiclofs5 = 0;
                                    nCiclofs6 = 0;
                                    break;
                                    //-------
                                }
                            // Each of the record's _rep items is repeated under every Pretaglio
                            // item, strip and item of the last Trasversale record, giving
                            // nfsLunghezze * nfsh2 * nfsh1 * _rep items.
                            case CuttingType.Zeta:
                            case CuttingType.ZetaP:
                                {
                                    //----! ZETA !--------------
                                    bPrimoZetaNS = true;
                                    for (int ku1 = 0; ku1 < nfsLunghezze; ku1++)
                                    {
                                        string sBuffer = (((nCiclofs1 - nfsLunghezze) + ku1) + 1).ToString();
                                        for (int ku2 = 0; ku2 < nfsh2; ku2++)
                                        {
                                            string sBuffer1 = (((nCiclofs2 - nfsh2) + ku2) + 1).ToString();
                                            for (int ku3 = 0; ku3 < nfsh1; ku3++)
                                            {
                                                // dQuotaZeta starts at 0 for the first Zeta record
                                                // after a Trasversale item, otherwise at
                                                // dQuotaZeta1, the first Zeta position of the
                                                // previous Zeta record. It is reset for each
                                                // Trasversale item, so every cell gets the same
                                                // sequence.
                                                if (bPrimoZeta)
                                                {//--! PRIMO !------------------------------------------ 
                                                    dQuotaZeta = 0;
                                                }
                                                else
                                                {
                                                    dQuotaZeta = dQuotaZeta1;
                                                }

                                                bool bPrimoZetaInt = true;
                                                // Trasversale prefixes are rebuilt from nCiclofs4,
                                                // the first number of the last Trasversale record,
                                                // not from nCiclofs3.
                                                string sBuffer2 = (((nCiclofs4 - 1) + ku3) + 1).ToString();
                                                nfsfh1 = mxRecord1._rep;
                                                for (int ku4 = 0; ku4 < mxRecord1._rep; ku4++)
                                                {
                                                    string sBuffer3 = (nCiclofs5 + ku4 + 1).ToString();
                                                    stTagliLama.AG_sPezzo = "Taglio_" + sBuffer.PadLeft(2, '0') + sBuffer1.PadLeft(2, '0') + sBuffer2.PadLeft(2, '0') + sBuffer3.PadLeft(2, '0');
                                                    // Same accumulation as Trasversale, with
                                                    // AG_sRifiloZeta for the first item. Example:
                                                    // setting 3, AG_sSpessoreLama 4, _quote 20 give 23,
                                                    // 47, 71.
                                                    dQuotaZeta = dQuotaZeta + mxRecord1._quote;
                                                    dQuotaZeta0 = mxRecord1._quote;

                                                    if (bPrimoZetaInt)
                                                    {
                                                        dQuotaZeta = dQuotaZeta + System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                                    }
                                                    else
                                                    {
                                                        dQuotaZeta = dQuotaZeta + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                                                    }

                                                    // dQuotaZeta2 keeps the first Zeta position of this
                                                    // record. W uses it together with dQuotaZeta0, the
                                                    // _quote, as its Y origin, and the end of this case
                                                    // copies it into dQuotaZeta1.
                                                    if (bPrimoZetaNS)
                                                    {
                                                        dQuotaZeta2 = dQuotaZeta;
                                                        bPrimoZetaNS = false;
                                                    }

                                                    if (!bZeta)
                                                    {
                                                        // X is the first Trasversale X plus ku3 Trasversale
                                                        // quotes, without AG_sSpessoreLama steps: 36 and 30
                                                        // with ku3 2 give 96. Y is the Zeta position plus
                                                        // the start of strip ku2: 23 + 109 - 100 + 0 = 32
                                                        // for the first strip of the earlier example.
                                                        stTagliLama.AG_dQuotaX = dQuotaX3 + (dQuotaX1 * ku3);
                                                        stTagliLama.AG_dQuotaY = dQuotaZeta + dQuotaY - (dQuotaLong * nfsh2) + (dQuotaLong * ku2);
                                                        stTagliLama.AG_dLunghezza = dQuotaX1;
                                                        stTagliLama.AG_bDirezione = 0;
                                                        stTagliLama.AG_dQuote = mxRecord1._quote;
                                                    }
                                                    else
                                                    {
                                                        // Piece_00 mode uses the same two values with X and
                                                        // Y exchanged and direction 1. Y is moved back by
                                                        // one Trasversale _quote and forward by dRifiloLong
                                                        // - dRifiloPre * nfsLunghezze.
                                                        stTagliLama.AG_dQuotaX = dQuotaZeta + dQuotaY - (dQuotaLong * nfsh2) + (dQuotaLong * ku2);
                                                        stTagliLama.AG_dQuotaY = dQuotaX3 + (dQuotaX1 * ku3) - dQuotaX1 + dRifiloLong - (dRifiloPre * nfsLunghezze);
                                                        stTagliLama.AG_dLunghezza = dQuotaX1;
                                                        stTagliLama.AG_bDirezione = 1;
                                                        stTagliLama.AG_dQuote = mxRecord1._quote;
                                                    }

                                                    BeamMainForm1.AG_aTagliLama.Add(stTagliLama);
                                                    // Each Zeta item sets bPrimoW, so the next W record
                                                    // starts from 0.
                                                    bPrimoW = true;
                                                    bPrimoZetaInt = false;
                                                }
                                            }
                                        }
                                    }

                                    // nCiclofs6 keeps this record's first number for W before
                                    // nCiclofs5 advances. dQuotaZeta1 saves the first position for
                                    // the next Zeta record, and W numbering restarts.
                                    nCiclofs6 = nCiclofs5 + 1;
                                    nCiclofs5 = nCiclofs5 + mxRecord1._rep;
                                    dQuotaZeta1 = dQuotaZeta2;
                                    bPrimoZeta = false;
                                    nCiclofs7 = 0;
                                    break;
                                    //-------
                                }
                            // W nests under every Pretaglio item, strip, Trasversale item and Zeta
                            // item of the last record at each level, using their saved counts and
                            // label starts.
                            case CuttingType.W:
                            case CuttingType.WP:
                                {
                                    //----! W !--------------
                                    for (int ku1 = 0; ku1 < nfsLunghezze; ku1++)
                                    {
                                        string sBuffer = (((nCiclofs1 - nfsLunghezze) + ku1) + 1).ToString();
                                        for (int ku2 = 0; ku2 < nfsh2; ku2++)
                                        {
                                            string sBuffer1 = (((nCiclofs2 - nfsh2) + ku2) + 1).ToString();
                                            for (int ku3 = 0; ku3 < nfsh1; ku3++)
                                            {
                                                string sBuffer2 = (((nCiclofs4 - 1) + ku3) + 1).ToString();
                                                for (int ku4 = 0; ku4 < nfsfh1; ku4++)
                                                {
                                                    // dQuotaW restarts at 0 after any Zeta item has run,
                                                    // otherwise it continues from dQuotaW0, the last W
                                                    // position of the previous W record. It is reset per
                                                    // Zeta cell, so every cell gets the same offsets.
                                                    if (bPrimoW)
                                                    {//--! PRIMO !------------------------------------------- 
                                                        dQuotaW = 0;
                                                    }
                                                    else
                                                    {
                                                        dQuotaW = dQuotaW0;
                                                    }

                                                    bool bTerzoTraInt = true;
                                                    // Zeta prefixes are rebuilt from nCiclofs6, the
                                                    // first number of the last Zeta record.
                                                    string sBuffer3 = (((nCiclofs6 - 1) + ku4) + 1).ToString();
                                                    for (int btw = 0; btw < mxRecord1._rep; btw++)
                                                    {
                                                        string sBuffer4 = (nCiclofs7 + btw + 1).ToString();
                                                        stTagliLama.AG_sPezzo = "Taglio_" + sBuffer.PadLeft(2, '0') + sBuffer1.PadLeft(2, '0') + sBuffer2.PadLeft(2, '0') + sBuffer3.PadLeft(2, '0') + sBuffer4.PadLeft(2, '0');
                                                        // W also uses AG_sRifiloZeta for its first item,
                                                        // then AG_sSpessoreLama.
                                                        dQuotaW = dQuotaW + mxRecord1._quote;

                                                        if (bTerzoTraInt)
                                                        {
                                                            dQuotaW = dQuotaW + System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                                        }
                                                        else
                                                        {
                                                            dQuotaW = dQuotaW + System.Convert.ToDouble(BeamMainForm1.AG_sSpessoreLama);
                                                        }

                                                        if (!bZeta)
                                                        {
                                                            // X is one Trasversale _quote before the first
                                                            // Trasversale X, plus ku3 quotes, plus the W offset:
                                                            // 36, 30, ku3 0 and a W offset of 15 give 21. Y is
                                                            // the Zeta origin moved back by one Zeta _quote,
                                                            // plus ku4 quotes and the strip start.
                                                            stTagliLama.AG_dQuotaX = (dQuotaX3 - dQuotaX1) + (dQuotaX1 * ku3) + dQuotaW;
                                                            stTagliLama.AG_dQuotaY = (dQuotaZeta2 - dQuotaZeta0) + (dQuotaZeta0 * ku4) + dQuotaY - (dQuotaLong * nfsh2) + (dQuotaLong * ku2);
                                                            stTagliLama.AG_dLunghezza = dQuotaZeta0;
                                                            stTagliLama.AG_bDirezione = 1;
                                                            stTagliLama.AG_dQuote = mxRecord1._quote;
                                                        }
                                                        else
                                                        {
                                                            // Piece_00 mode exchanges X and Y, uses direction 0
                                                            // and adds dRifiloLong - dRifiloPre * nfsLunghezze
                                                            // to Y.
                                                            stTagliLama.AG_dQuotaX = (dQuotaZeta2 - dQuotaZeta0) + (dQuotaZeta0 * ku4) + dQuotaY - (dQuotaLong * nfsh2) + (dQuotaLong * ku2);
                                                            stTagliLama.AG_dQuotaY = (dQuotaX3 - dQuotaX1) + (dQuotaX1 * ku3) + dQuotaW + dRifiloLong - (dRifiloPre * nfsLunghezze);
                                                            stTagliLama.AG_dLunghezza = dQuotaZeta0;
                                                            stTagliLama.AG_bDirezione = 0;
                                                            stTagliLama.AG_dQuote = mxRecord1._quote;
                                                        }

                                                        BeamMainForm1.AG_aTagliLama.Add(stTagliLama);
                                                        bTerzoTraInt = false;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Advances W numbering and saves the last W position, so a
                                    // following W record continues after it.
                                    nCiclofs7 = nCiclofs7 + mxRecord1._rep;
                                    dQuotaW0 = dQuotaW;
                                    bPrimoW = false;
                                    break;
                                    //-------
                                }
                        }
                    }
                }//--! FINE PEZZO SINGOLO !-------------------------------------------------------------
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace through Funzioni.ScriveDebug. The exception is
                // not rethrown, so the caller only sees a partly filled AG_aTagliLama.
                Funzioni.ScriveDebug("CalcolaTagliLama", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
        //--! FINE CALCOLA TAGLI LAMA !------------------------------------------------------------

        //--! TAGLI LAMA ZETA - W !----------------------------------------------------------------
        public void TagliLamaZetaW(ref stCatastePos stCatastePos5, double dSpessoreLama, double dSpessoreTaglio, double dCaricoSpessore, int nElemento, ref ArrayList aPezziPrelevati)
        {
            // Takes every AG_aTagliLama entry whose label suffix starts with the suffix of
            // stCatastePos5 (at least six characters), in list order. It accumulates offsets from
            // AG_dQuote and passes Zeta items under a six-character piece, and all W items, to
            // AddPieceLight with the piece's stack position added. The running sums carry over
            // from entry to entry within one call, so the list order built by CalcolaTagliLama
            // matters.
            try
            {
                string sTHole = "0000000";
                double dQX = 0;
                double dQY = 0;
                double dQX1 = 0;
                double dQY1 = 0;

                // bPrimo applies AG_sRifiloZeta to the Zeta sums once per call. bSecondo, set
                // again by every Zeta entry, makes the next W entry restart its sums. sOld1 holds
                // the Zeta digits of the last W entry and starts at "01".
                bool bPrimo = true;
                bool bSecondo = true;
                string sOld1 = "01";

                for (int StL = 0; StL < BeamMainForm1.AG_aTagliLama.Count; StL++)
                {
                    stTagliLama StTagliLama = (stTagliLama)BeamMainForm1.AG_aTagliLama[StL];
                    // Entries or pieces without an underscore are skipped; all comparisons use the
                    // text after the first underscore.
                    int n1 = StTagliLama.AG_sPezzo.IndexOf("_");
                    int n2 = stCatastePos5.AG_sPezzo.IndexOf("_");

                    if (n1 >= 0 && n2 >= 0)
                    {
                        string sPezzo1 = StTagliLama.AG_sPezzo.Substring(n1 + 1);
                        string sPezzo2 = stCatastePos5.AG_sPezzo.Substring(n2 + 1);

                        // Only entries at the piece's level or deeper are used, and the piece
                        // suffix must reach at least the Trasversale level. Example: piece
                        // "010203" matches "01020301" and "0102030102" but not "010204".
                        if (sPezzo1.Length >= sPezzo2.Length)
                        {
                            if (sPezzo2.Length >= 6)
                            {
                                if (sPezzo1.Substring(0, sPezzo2.Length) == sPezzo2)
                                {
                                    // Each stage rotation with absolute value 90 counts one; an
                                    // odd count over the stages up to the entry's level sets
                                    // bRotaz. Example: AG_nRotazionePretagli 90,
                                    // AG_nRotazioneStrisce 0, AG_nRotazioneTrasv -90 give 2, even,
                                    // so a six-character entry is not rotated. AG_nRotazioneZeta
                                    // 90 on an eight-character entry makes 3 and rotates it. Other
                                    // lengths stay unrotated.
                                    bool bRotaz = false;
                                    int nRotaz1 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazionePretagli) == 90)
                                        nRotaz1 = 1;
                                    int nRotaz2 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazioneStrisce) == 90)
                                        nRotaz2 = 1;
                                    int nRotaz3 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazioneTrasv) == 90)
                                        nRotaz3 = 1;
                                    int nRotaz4 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazioneZeta) == 90)
                                        nRotaz4 = 1;
                                    int nRotaz5 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazioneW) == 90)
                                        nRotaz5 = 1;

                                    switch (sPezzo1.Length)
                                    {
                                        case 6:
                                            {
                                                if ((nRotaz1 + nRotaz2 + nRotaz3) % 2 == 1)
                                                    bRotaz = true;

                                                break;
                                            }
                                        case 8:
                                            {
                                                if ((nRotaz1 + nRotaz2 + nRotaz3 + nRotaz4) % 2 == 1)
                                                    bRotaz = true;

                                                break;
                                            }
                                        case 10:
                                            {
                                                if ((nRotaz1 + nRotaz2 + nRotaz3 + nRotaz4 + nRotaz5) % 2 == 1)
                                                    bRotaz = true;

                                                break;
                                            }
                                    }

                                    // The first Zeta entry of the call puts AG_sRifiloZeta on dQY,
                                    // or on dQX when rotated. Each Zeta entry then adds its
                                    // AG_dQuote to dQY for direction 0 or to dQX for direction 1,
                                    // without AG_sSpessoreLama. Example: setting 3 and quotes 20
                                    // and 25, both direction 0, give dQY 23, then 48, so each
                                    // item's own quote is included.
                                    if (sPezzo1.Length == 8)
                                    {//----! ZETA !--------------------
                                        if (bPrimo)
                                        {
                                            if (!bRotaz)
                                            {
                                                dQY = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                            }
                                            else
                                            {
                                                dQX = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                            }
                                            bPrimo = false;
                                        }
                                        bSecondo = true;
                                        if (StTagliLama.AG_bDirezione == 0)
                                        {
                                            dQY = dQY + StTagliLama.AG_dQuote;
                                        }
                                        else
                                        {
                                            dQX = dQX + StTagliLama.AG_dQuote;
                                        }
                                    }          //----! FINE ZETA !-----------------
                                    else if (sPezzo1.Length == 10)
                                    {//----! W !--------------------
                                        // W sums restart after any Zeta entry, or when the Zeta
                                        // digits (characters 6 and 7 of the suffix) differ from
                                        // the last W entry. The restart puts AG_sRifiloZeta on
                                        // dQX1 when unrotated and on dQY1 when rotated, the axis
                                        // opposite to the one Zeta starts on.
                                        if ((bSecondo) || (sOld1 != sPezzo1.Substring(6, 2)))
                                        {
                                            dQX1 = 0;
                                            dQY1 = 0;

                                            if (!bRotaz)
                                            {
                                                dQX1 = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                            }
                                            else
                                            {
                                                dQY1 = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                            }
                                            bSecondo = false;
                                        }
                                        // Updated for every W entry, so the next one can tell
                                        // whether it belongs to the same Zeta item.
                                        sOld1 = sPezzo1.Substring(6, 2);
                                        // For a six-character piece the Zeta part of a W offset is
                                        // rebuilt from the list. dQTot1 sums AG_dQuote of the Zeta
                                        // entries with the same first six characters and a lower
                                        // Zeta number, stopping at the W entry's own Zeta entry.
                                        // Example: Zeta 01, 02, 03 with quotes 100, 120, 90 and a
                                        // W under 03 give 220.
                                        if (sPezzo2.Length == 6)
                                        {
                                            double dQTot1 = 0;
                                            for (int StL1 = 0; StL1 < BeamMainForm1.AG_aTagliLama.Count; StL1++)
                                            {
                                                stTagliLama StTagliLama1 = (stTagliLama)BeamMainForm1.AG_aTagliLama[StL1];
                                                int n0 = StTagliLama1.AG_sPezzo.IndexOf("_");

                                                if (n0 >= 0)
                                                {
                                                    string sPezzo3 = StTagliLama1.AG_sPezzo.Substring(n0 + 1);
                                                    if (sPezzo3.Length == 8)
                                                    {
                                                        if (sPezzo3.Substring(0, 6) == sPezzo1.Substring(0, 6))
                                                        {
                                                            // Convert.ToInt32 parses the two Zeta digits, so
                                                            // "03" compares as 3; a non-numeric pair throws and
                                                            // ends the call in the catch.
                                                            if (System.Convert.ToInt32(sPezzo3.Substring(6, 2)) < System.Convert.ToInt32(sPezzo1.Substring(6, 2)))
                                                            {
                                                                dQTot1 = dQTot1 + StTagliLama1.AG_dQuote;
                                                            }

                                                            if (sPezzo3 == sPezzo1.Substring(0, 8))
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // Direction 0 replaces dQX1 with the Zeta total and
                                            // adds the W quote to dQY1; direction 1 swaps the two
                                            // roles.
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                dQX1 = dQTot1;
                                                dQY1 = dQY1 + StTagliLama.AG_dQuote;
                                            }
                                            else
                                            {
                                                dQX1 = dQX1 + StTagliLama.AG_dQuote;
                                                dQY1 = dQTot1;
                                            }
                                        }
                                        else if (sPezzo2.Length == 8)
                                        {
                                            // Under an eight-character piece the W quote is only
                                            // added on top of the restart value.
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                dQY1 = dQY1 + StTagliLama.AG_dQuote;
                                            }
                                            else
                                            {
                                                dQX1 = dQX1 + StTagliLama.AG_dQuote;
                                            }
                                        }
                                    }          //----! FINE W !-----------------

                                    // dxx and dyy come from the Zeta or W sums: unchanged without
                                    // rotation, exchanged with rotation, whatever the direction.
                                    double dxx = 0;
                                    double dyy = 0;

                                    if (sPezzo1.Length == 8)
                                    {//----! ZETA !--------------------
                                        if (!bRotaz)
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                dxx = dQX;
                                                dyy = dQY;
                                            }
                                            else
                                            {
                                                dxx = dQX;
                                                dyy = dQY;
                                            }
                                        }
                                        else
                                        {
                                            if (StTagliLama.AG_bDirezione == 1)
                                            {
                                                dxx = dQY;
                                                dyy = dQX;
                                            }
                                            else
                                            {
                                                dxx = dQY;
                                                dyy = dQX;
                                            }
                                        }
                                    }
                                    else if (sPezzo1.Length == 10)
                                    {//----! W !--------------------
                                        if (!bRotaz)
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                dxx = dQX1;
                                                dyy = dQY1;
                                            }
                                            else
                                            {
                                                dxx = dQX1;
                                                dyy = dQY1;
                                            }

                                            // Unrotated W items under a six-character piece are
                                            // measured back from AG_dAlt: AG_dAlt 500 and dQX1 220
                                            // give an X offset of 280.
                                            if (sPezzo2.Length == 6)
                                            {
                                                dxx = stCatastePos5.AG_dAlt - dxx;
                                            }
                                        }
                                        else
                                        {
                                            if (StTagliLama.AG_bDirezione == 1)
                                            {
                                                dxx = dQY1;
                                                dyy = dQX1;
                                            }
                                            else
                                            {
                                                dxx = dQY1;
                                                dyy = dQX1;
                                            }
                                        }
                                    }

                                    // Defaults to 1 when the piece has no positive AG_nCatasta; a
                                    // matching element found below can replace it.
                                    int nCatasta = 1;
                                    if (stCatastePos5.AG_nCatasta > 0)
                                        nCatasta = stCatastePos5.AG_nCatasta;

                                    stCatastePos stCatastePos = stCatastePos5;
                                    bool bTrovato = false;

                                    // AG_aCatastaElementi is searched from its last element
                                    // backwards for one with the same label suffix as the entry.
                                    // The first match supplies nCatasta, if positive, and the
                                    // AG_nFile and AG_nFila used in X; without a match the piece
                                    // itself supplies them.
                                    if ((AG_aCatastaElementi != null) && (AG_aCatastaElementi.Count > 0))
                                    {
                                        for (int xx = AG_aCatastaElementi.Count - 1; xx >= 0; xx--)
                                        {
                                            stCatastePos = (stCatastePos)AG_aCatastaElementi[xx];
                                            int n3, n4;
                                            n3 = StTagliLama.AG_sPezzo.IndexOf("_");
                                            n4 = stCatastePos.AG_sPezzo.IndexOf("_");

                                            if (n1 >= 0 && n2 >= 0)
                                            {
                                                string sPezzo3 = StTagliLama.AG_sPezzo.Substring(n3 + 1);
                                                string sPezzo4 = stCatastePos.AG_sPezzo.Substring(n4 + 1);

                                                if (sPezzo3 == sPezzo4)
                                                {
                                                    if (stCatastePos.AG_nCatasta > 0)
                                                        nCatasta = stCatastePos.AG_nCatasta;
                                                    bTrovato = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (!bTrovato)
                                        stCatastePos = stCatastePos5;

                                    // Only Zeta entries under a six-character piece and all W
                                    // entries are passed on; an eight-character entry matching an
                                    // eight-character piece only feeds the sums.
                                    if (((sPezzo1.Length == 8) && (sPezzo2.Length == 6)) || (sPezzo1.Length == 10))
                                    {   //! ABSOLUTE TAGLJO LAMA !!!
                                        // The two size arguments swap with direction and rotation:
                                        // AG_dLunghezza comes first for direction 0 unrotated or
                                        // direction 1 rotated, otherwise dSpessoreLama comes
                                        // first.
                                        if (!bRotaz)
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                // X adds the piece's AG_dQuotaX and multiples of
                                                // AG_dAlt: nCatasta 2, AG_nFile 3, AG_nFila 1 and
                                                // AG_dAlt 500 add 1500 + 500 = 2000 to dxx. Y
                                                // subtracts AG_dLung from AG_dQuotaY. Z is
                                                // dCaricoSpessore * (nElemento + 1) plus AG_dQuotaZ:
                                                // 18 and nElemento 2 give 54 plus AG_dQuotaZ.
                                                AddPieceLight("Telaio.pezzo", sTHole + ",1#000000,1#000000,1#0,1"
                                                            , StTagliLama.AG_sPezzo
                                                            , "0"
                                                            , StTagliLama.AG_dLunghezza.ToString()
                                                            , dSpessoreLama.ToString()
                                                            , dSpessoreTaglio.ToString()
                                                            , "1"
                                                            , (dxx + stCatastePos5.AG_dQuotaX + ((nCatasta - 1) * stCatastePos.AG_nFile * stCatastePos5.AG_dAlt + (stCatastePos.AG_nFila * stCatastePos5.AG_dAlt))).ToString()
                                                            , (dyy + stCatastePos5.AG_dQuotaY - stCatastePos5.AG_dLung).ToString()
                                                            , ((dCaricoSpessore * (nElemento + 1)) + stCatastePos5.AG_dQuotaZ).ToString()
                                                            );
                                            }
                                            else
                                            {
                                                AddPieceLight("Telaio.pezzo", sTHole + ",1#000000,1#000000,1#0,1"
                                                            , StTagliLama.AG_sPezzo
                                                            , "0"
                                                            , dSpessoreLama.ToString()
                                                            , StTagliLama.AG_dLunghezza.ToString()
                                                            , dSpessoreTaglio.ToString()
                                                            , "1"
                                                            , (dxx + stCatastePos5.AG_dQuotaX + ((nCatasta - 1) * stCatastePos.AG_nFile * stCatastePos5.AG_dAlt + (stCatastePos.AG_nFila * stCatastePos5.AG_dAlt))).ToString()
                                                            , (dyy + stCatastePos5.AG_dQuotaY - stCatastePos5.AG_dLung).ToString()
                                                            , ((dCaricoSpessore * (nElemento + 1)) + stCatastePos5.AG_dQuotaZ).ToString()
                                                            );
                                            }
                                        }
                                        else
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                AddPieceLight("Telaio.pezzo", sTHole + ",1#000000,1#000000,1#0,1"
                                                            , StTagliLama.AG_sPezzo
                                                            , "0"
                                                            , dSpessoreLama.ToString()
                                                            , StTagliLama.AG_dLunghezza.ToString()
                                                            , dSpessoreTaglio.ToString()
                                                            , "1"
                                                            , (dxx + stCatastePos5.AG_dQuotaX + ((nCatasta - 1) * stCatastePos.AG_nFile * stCatastePos5.AG_dAlt + (stCatastePos.AG_nFila * stCatastePos5.AG_dAlt))).ToString()
                                                            , (dyy + stCatastePos5.AG_dQuotaY - stCatastePos5.AG_dLung).ToString()
                                                            , ((dCaricoSpessore * (nElemento + 1)) + stCatastePos5.AG_dQuotaZ).ToString()
                                                            );
                                            }
                                            else
                                            {
                                                AddPieceLight("Telaio.pezzo", sTHole + ",1#000000,1#000000,1#0,1"
                                                            , StTagliLama.AG_sPezzo
                                                            , "0"
                                                            , StTagliLama.AG_dLunghezza.ToString()
                                                            , dSpessoreLama.ToString()
                                                            , dSpessoreTaglio.ToString()
                                                            , "1"
                                                            , (dxx + stCatastePos5.AG_dQuotaX + ((nCatasta - 1) * stCatastePos.AG_nFile * stCatastePos5.AG_dAlt + (stCatastePos.AG_nFila * stCatastePos5.AG_dAlt))).ToString()
                                                            , (dyy + stCatastePos5.AG_dQuotaY - stCatastePos5.AG_dLung).ToString()
                                                            , ((dCaricoSpessore * (nElemento + 1)) + stCatastePos5.AG_dQuotaZ).ToString()
                                                            );
                                            }
                                        }

                                        // Calls BeamMainForm1.RitardoMs with
                                        // AG_nRitardoCmdGpl3DMin after each item passed on.
                                        BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged as in CalcolaTagliLama; items already passed on stay.
                Funzioni.ScriveDebug("TagliLamaZetaW", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        //--! TAGLI LAMA ZETA - W !----------------------------------------------------------------
        public void TagliLamaZetaW(ref stCatastePos stCatastePos5, ref stCatastePos stCatastePos55,
                                    double dSpessoreLama, double dSpessoreTaglio, double dCaricoSpessore, int nElemento)
        {
            // Uses the same matching and rotation rules as the overload above, with these
            // differences: entries are matched against stCatastePos55 while position and nCatasta
            // come from stCatastePos5, and AddPiece is used. There is no AG_aCatastaElementi
            // lookup, no AG_dAlt mirroring and no AG_dQuotaZ in Z, and every matching Zeta or W
            // entry is passed on.
            try
            {
                string sTHole = "0000000";
                double dQX = 0;
                double dQY = 0;
                double dQX1 = 0;
                double dQY1 = 0;

                bool bPrimo = true;
                bool bSecondo = true;

                for (int StL = 0; StL < BeamMainForm1.AG_aTagliLama.Count; StL++)
                {
                    stTagliLama StTagliLama = (stTagliLama)BeamMainForm1.AG_aTagliLama[StL];

                    int n1 = StTagliLama.AG_sPezzo.IndexOf("_");
                    // Only the label of stCatastePos55 is used for matching; all geometry below
                    // comes from stCatastePos5.
                    int n2 = stCatastePos55.AG_sPezzo.IndexOf("_");

                    if (n1 >= 0 && n2 >= 0)
                    {
                        string sPezzo1 = StTagliLama.AG_sPezzo.Substring(n1 + 1);
                        string sPezzo2 = stCatastePos55.AG_sPezzo.Substring(n2 + 1);

                        if (sPezzo1.Length >= sPezzo2.Length)
                        {
                            if (sPezzo2.Length >= 6)
                            {
                                if (sPezzo1.Substring(0, sPezzo2.Length) == sPezzo2)
                                {
                                    bool bRotaz = false;
                                    int nRotaz1 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazionePretagli) == 90)
                                        nRotaz1 = 1;
                                    int nRotaz2 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazioneStrisce) == 90)
                                        nRotaz2 = 1;
                                    int nRotaz3 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazioneTrasv) == 90)
                                        nRotaz3 = 1;
                                    int nRotaz4 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazioneZeta) == 90)
                                        nRotaz4 = 1;
                                    int nRotaz5 = 0;
                                    if (System.Math.Abs(StTagliLama.AG_nRotazioneW) == 90)
                                        nRotaz5 = 1;

                                    switch (sPezzo1.Length)
                                    {
                                        case 6:
                                            {
                                                if ((nRotaz1 + nRotaz2 + nRotaz3) % 2 == 1)
                                                    bRotaz = true;

                                                break;
                                            }
                                        case 8:
                                            {
                                                if ((nRotaz1 + nRotaz2 + nRotaz3 + nRotaz4) % 2 == 1)
                                                    bRotaz = true;

                                                break;
                                            }
                                        case 10:
                                            {
                                                if ((nRotaz1 + nRotaz2 + nRotaz3 + nRotaz4 + nRotaz5) % 2 == 1)
                                                    bRotaz = true;

                                                break;
                                            }
                                    }

                                    if (sPezzo1.Length == 8)
                                    {//----! ZETA !--------------------
                                        if (bPrimo)
                                        {
                                            if (!bRotaz)
                                            {
                                                dQY = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                            }
                                            else
                                            {
                                                dQX = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                            }
                                            bPrimo = false;
                                        }
                                        bSecondo = true;
                                        if (StTagliLama.AG_bDirezione == 0)
                                        {
                                            dQY = dQY + StTagliLama.AG_dQuote;
                                        }
                                        else
                                        {
                                            dQX = dQX + StTagliLama.AG_dQuote;
                                        }
                                    }          //----! FINE ZETA !-----------------
                                    else if (sPezzo1.Length == 10)
                                    {//----! W !--------------------
                                        // W sums restart only after a Zeta entry; a change of Zeta
                                        // digits alone does not restart them here.
                                        if (bSecondo)
                                        {
                                            dQX1 = 0;
                                            dQY1 = 0;

                                            if (!bRotaz)
                                            {
                                                dQX1 = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                            }
                                            else
                                            {
                                                dQY1 = System.Convert.ToDouble(BeamMainForm1._edt.AG_sRifiloZeta);
                                            }
                                            bSecondo = false;
                                        }

                                        // For a six-character piece the Zeta total is summed as in
                                        // the other overload: quotes of lower-numbered Zeta
                                        // entries under the same first six characters.
                                        if (sPezzo2.Length == 6)
                                        {
                                            double dQTot = 0;
                                            for (int StL1 = 0; StL1 < BeamMainForm1.AG_aTagliLama.Count; StL1++)
                                            {
                                                stTagliLama StTagliLama1 = (stTagliLama)BeamMainForm1.AG_aTagliLama[StL1];
                                                int n0 = StTagliLama1.AG_sPezzo.IndexOf("_");

                                                if (n0 >= 0)
                                                {
                                                    string sPezzo3 = StTagliLama1.AG_sPezzo.Substring(n0 + 1);
                                                    if (sPezzo3.Length == 8)
                                                    {
                                                        if (sPezzo3.Substring(0, 6) == sPezzo1.Substring(0, 6))
                                                        {
                                                            if (System.Convert.ToInt32(sPezzo3.Substring(6, 2)) < System.Convert.ToInt32(sPezzo1.Substring(6, 2)))
                                                            {
                                                                dQTot = dQTot + StTagliLama1.AG_dQuote;
                                                            }

                                                            if (sPezzo3 == sPezzo1.Substring(0, 8))
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // Both offsets are assigned, not accumulated: the Zeta
                                            // total on one axis and this entry's own AG_dQuote on
                                            // the other, so consecutive W entries of one Zeta item
                                            // do not add up.
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                dQX1 = dQTot;
                                                dQY1 = StTagliLama.AG_dQuote;
                                            }
                                            else
                                            {
                                                dQX1 = StTagliLama.AG_dQuote;
                                                dQY1 = dQTot;
                                            }
                                        }
                                        else if (sPezzo2.Length == 8)
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                dQY1 = dQY1 + StTagliLama.AG_dQuote;
                                            }
                                            else
                                            {
                                                dQX1 = dQX1 + StTagliLama.AG_dQuote;
                                            }
                                        }
                                    }          //----! FINE W !-----------------

                                    double dxx = 0;
                                    double dyy = 0;

                                    if (sPezzo1.Length == 8)
                                    {//----! ZETA !--------------------
                                        if (!bRotaz)
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                dxx = dQX;
                                                dyy = dQY;
                                            }
                                            else
                                            {
                                                dxx = dQX;
                                                dyy = dQY;
                                            }
                                        }
                                        else
                                        {
                                            if (StTagliLama.AG_bDirezione == 1)
                                            {
                                                dxx = dQY;
                                                dyy = dQX;
                                            }
                                            else
                                            {
                                                dxx = dQY;
                                                dyy = dQX;
                                            }
                                        }
                                    }
                                    else if (sPezzo1.Length == 10)
                                    {//----! W !--------------------
                                        if (!bRotaz)
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                dxx = dQX1;
                                                dyy = dQY1;
                                            }
                                            else
                                            {
                                                dxx = dQX1;
                                                dyy = dQY1;
                                            }
                                        }
                                        else
                                        {
                                            if (StTagliLama.AG_bDirezione == 1)
                                            {
                                                dxx = dQY1;
                                                dyy = dQX1;
                                            }
                                            else
                                            {
                                                dxx = dQY1;
                                                dyy = dQX1;
                                            }
                                        }
                                    }

                                    // nCatasta, AG_nFile, AG_nFila and AG_dAlt all come from
                                    // stCatastePos5 in this overload.
                                    int nCatasta = 1;
                                    if (stCatastePos5.AG_nCatasta > 0)
                                        nCatasta = stCatastePos5.AG_nCatasta;

                                    // Any Zeta or W entry is passed on, including one whose label
                                    // equals an eight-character piece.
                                    if ((sPezzo1.Length == 8) || (sPezzo1.Length == 10))
                                    {   //! ABSOLUTE TAGLJO LAMA !!!
                                        // The size order follows the same direction and rotation
                                        // rule as in the other overload.
                                        if (!bRotaz)
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                // Z here is dCaricoSpessore * (nElemento + 1) alone:
                                                // 18 with nElemento 0 gives 18.
                                                AddPiece("Telaio.pezzo", sTHole + ",1#000000,1#000000,1#0,1"
                                                            , StTagliLama.AG_sPezzo
                                                            , "0"
                                                            , StTagliLama.AG_dLunghezza.ToString()
                                                            , dSpessoreLama.ToString()
                                                            , dSpessoreTaglio.ToString()
                                                            , "1"
                                                            , (dxx + stCatastePos5.AG_dQuotaX + ((nCatasta - 1) * stCatastePos5.AG_nFile * stCatastePos5.AG_dAlt + (stCatastePos5.AG_nFila * stCatastePos5.AG_dAlt))).ToString()
                                                            , (dyy + stCatastePos5.AG_dQuotaY - stCatastePos5.AG_dLung).ToString()
                                                            , (dCaricoSpessore * (nElemento + 1)).ToString()
                                                            );
                                            }
                                            else
                                            {
                                                AddPiece("Telaio.pezzo", sTHole + ",1#000000,1#000000,1#0,1"
                                                            , StTagliLama.AG_sPezzo
                                                            , "0"
                                                            , dSpessoreLama.ToString()
                                                            , StTagliLama.AG_dLunghezza.ToString()
                                                            , dSpessoreTaglio.ToString()
                                                            , "1"
                                                            , (dxx + stCatastePos5.AG_dQuotaX + ((nCatasta - 1) * stCatastePos5.AG_nFile * stCatastePos5.AG_dAlt + (stCatastePos5.AG_nFila * stCatastePos5.AG_dAlt))).ToString()
                                                            , (dyy + stCatastePos5.AG_dQuotaY - stCatastePos5.AG_dLung).ToString()
                                                            , (dCaricoSpessore * (nElemento + 1)).ToString()
                                                            );
                                            }
                                        }
                                        else
                                        {
                                            if (StTagliLama.AG_bDirezione == 0)
                                            {
                                                AddPiece("Telaio.pezzo", sTHole + ",1#000000,1#000000,1#0,1"
                                                            , StTagliLama.AG_sPezzo
                                                            , "0"
                                                            , dSpessoreLama.ToString()
                                                            , StTagliLama.AG_dLunghezza.ToString()
                                                            , dSpessoreTaglio.ToString()
                                                            , "1"
                                                            , (dxx + stCatastePos5.AG_dQuotaX + ((nCatasta - 1) * stCatastePos5.AG_nFile * stCatastePos5.AG_dAlt + (stCatastePos5.AG_nFila * stCatastePos5.AG_dAlt))).ToString()
                                                            , (dyy + stCatastePos5.AG_dQuotaY - stCatastePos5.AG_dLung).ToString()
                                                            , (dCaricoSpessore * (nElemento + 1)).ToString()
                                                            );
                                            }
                                            else
                                            {
                                                AddPiece("Telaio.pezzo", sTHole + ",1#000000,1#000000,1#0,1"
                                                            , StTagliLama.AG_sPezzo
                                                            , "0"
                                                            , StTagliLama.AG_dLunghezza.ToString()
                                                            , dSpessoreLama.ToString()
                                                            , dSpessoreTaglio.ToString()
                                                            , "1"
                                                            , (dxx + stCatastePos5.AG_dQuotaX + ((nCatasta - 1) * stCatastePos5.AG_nFile * stCatastePos5.AG_dAlt + (stCatastePos5.AG_nFila * stCatastePos5.AG_dAlt))).ToString()
                                                            , (dyy + stCatastePos5.AG_dQuotaY - stCatastePos5.AG_dLung).ToString()
                                                            , (dCaricoSpessore * (nElemento + 1)).ToString()
                                                            );
                                            }
                                        }

                                        // Same per-item delay as in the other overload.
                                        BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under the same method name as the other overload, so the log does not
                // tell the two apart.
                Funzioni.ScriveDebug("TagliLamaZetaW", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
        //--! FINE TAGLI LAMA ZETA - W !-----------------------------------------------------------
    }
}
