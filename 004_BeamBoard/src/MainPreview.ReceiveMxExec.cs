/*
 * Rebuilds the MxRecord list _mxExec from the rows of NewMx, after setting localized captions on
 * toolbar and context-menu items. Rows are walked in order. Each gets a zero-padded hierarchical
 * label from per-level counters, values from CalcolaTagliSucc, and reference pieces and residues
 * found by scanning earlier rows with TaglioSuperiore, TaglioInferiore and TaglioInferiore5. Then
 * zero, one or several records are appended. A Trasversale row after a run of Longitudinale rows
 * can yield one record per row of that run, and nAppo with nRigaExec map input rows to record
 * positions. _mxLoaded becomes true only after a complete build, and any exception is logged.
 */
using Tao.OpenGl;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

// ReSharper disable PossibleLossOfFraction
// ReSharper disable UseStringInterpolation

namespace BeamBoard
{
    public partial class MainPreview : UserControl
    {
        /// <summary>
        /// The receive mx exec.
        /// </summary>
        /// <param name="NewMx">
        /// The new mx.
        /// </param>
        public void ReceiveMxExec(ref List<MxRecord> NewMx, ref DataGridView grdTagli)
        {
            // Everything below runs inside one try block. A failure at any step stops the rest of
            // the build and is handed to Funzioni.ScriveDebug with message and stack trace rather
            // than reaching the caller. One such failure is indexing an empty Residue or PieceOk
            // list, which throws ArgumentOutOfRangeException. In that case _mxLoaded stays false,
            // the records appended so far remain in _mxExec, and the OpenGL control is not
            // invalidated.
            try
            {
                // Each caption is read through Funzioni.RisorsaStringa with a numeric resource id
                // and the language held in _edt.BeamMainForm1.AG_sLingua. The single out variable
                // stempo is reused for every read, so each read must be followed by its assignment
                // before the next call overwrites the value.
                string stempo = "";
                // solchi 
                Funzioni.RisorsaStringa(33, _edt.BeamMainForm1.AG_sLingua, out stempo);
                tsSolchi.Text = stempo;

                // tagli 
                Funzioni.RisorsaStringa(67, _edt.BeamMainForm1.AG_sLingua, out stempo);
                // The language is read again on every call, so the captions always follow the
                // value of AG_sLingua current when the list is received, not the one from an
                // earlier call.
                tsTagli.Text = stempo;

                // solchi 
                Funzioni.RisorsaStringa(35, _edt.BeamMainForm1.AG_sLingua, out stempo);
                cmsSolchi.Text = stempo;

                // finestre 
                Funzioni.RisorsaStringa(36, _edt.BeamMainForm1.AG_sLingua, out stempo);
                cmsFinestre.Text = stempo;

                // etichette 
                Funzioni.RisorsaStringa(37, _edt.BeamMainForm1.AG_sLingua, out stempo);
                cmsEtichette.Text = stempo;

                // elimina 
                Funzioni.RisorsaStringa(38, _edt.BeamMainForm1.AG_sLingua, out stempo);
                cmsEliminaTaglio.Text = stempo;

                // modifica 
                Funzioni.RisorsaStringa(39, _edt.BeamMainForm1.AG_sLingua, out stempo);
                cmsModificaTaglio.Text = stempo;

                /* inizio a valorizzare la mx */
                _mxExec.Clear();
                // Clear empties the list object that records built on an earlier call received in
                // their constructors. A new instance then replaces it, and every record built
                // below is given this fresh list. _mxExec must not be null here, or Clear throws
                // and the catch below logs the failure.
                _mxExec = new List<MxRecord>();
                // The selected id is reset to int.MaxValue before any record exists, so a
                // selection from the previous list is not carried over to the rebuilt one.
                _rowSelectedId = int.MaxValue;
                // _mxLoaded stays false for the whole build and is set true only as the last step
                // of the try block. Anything that checks it therefore never sees a partly built
                // _mxExec reported as loaded, and an exception leaves it false.
                _mxLoaded = false;
                // nAppo counts the extra records appended beyond one per input row. When a
                // Trasversale row expands into n records instead of one, nAppo grows by n - 1. Row
                // i's first record is then expected at i + nAppo, and i + nAppo - 1 is the record
                // appended just before it.
                var nAppo = 0;
                // An entry is added at the top of each iteration, before that row can change
                // nAppo. nRigaExec[j] therefore keeps pointing at row j's first record even after
                // later rows expand. The backward searches rely on it to reach the record that
                // belongs to an earlier input row.
                var nRigaExec = new List<int>(); // prima riga di _mxExec di ogni riga di NewMx
                // The four flags record whether a row of that level has already been numbered
                // since its counter was last reset. When a row of the same level comes again, its
                // counter advances by the previous row's Rep instead of keeping its start value. A
                // higher-level row clears the flags of the levels below it.
                var pretaglio = false;
                var longitudinale = false;
                var trasversale = false;
                var zeta = false;
                // nt, nl, nx, ny and nz are the five label levels, used in order by Pretaglio,
                // Longitudinale, Trasversale, Zeta and W rows and by their P-suffixed variants.
                // Each is printed as two zero-padded digits. All start at 1, and the levels below
                // are reset to 1 at the end of a row of a higher level.
                var nt = 1;
                var nl = 1;
                var nx = 1;
                var ny = 1;
                var nz = 1;
                // ntp, nlp, ntt and nzz hold the Rep of the last row of their level. They are
                // written at the end of an iteration and read by the next row of the same level.
                // Example: a Longitudinale row with Rep 3 followed by another Longitudinale row
                // moves nl from 1 to 4, so the labels read 0101 and then 0104.
                var ntp = 1;
                var nlp = 1;
                var ntt = 1;
                var nzz = 1;
                // tagliana is declared outside the loop. A row whose cut type matches none of the
                // numbering branches below keeps the label of the row before it, and that label is
                // passed to its records.
                var tagliana = "";
                // RifiloAZero holds whether the previous row belonged to the P group: Pretaglio,
                // LongitudinaleP, TrasversaleP, ZetaP or WP. At the top of the next iteration it
                // lets certain non-P rows open a new top-level number.
                var RifiloAZero = false;

                // larghezza, altezza, spessore
                var xTemp = Math.Abs(_piece.XMax - _piece.XMin);
                // xTemp and yTemp are the piece's width and height taken as absolute differences,
                // so they are non-negative whichever bound is larger. Both are passed unchanged to
                // every record built in this call.
                var yTemp = Math.Abs(_piece.YMax - _piece.YMin);
                // Questo è il taglio di rifilo sul carter
                var xRifilo = Math.Abs(_piece.XMax - _piece.XMin);
                // When AG_nRifiloCoda equals 1, the starting xRifilo is the piece's XMin instead
                // of its width; any other value keeps the width. xRifilo and yRifilo live outside
                // the loop and are overwritten by later Pretaglio and Longitudinale rows, so each
                // record receives the value current when its row is processed.
                if (_edt.AG_nRifiloCoda == 1) // se rifiloCoda è a 1
                {
                    // il rifilo effettivo parte dall'x del pezzo
                    xRifilo = _piece.XMin;
                }

                // Il taglio di rifilo codina parte da dove si trova il pezzo
                var yRifilo = Math.Abs(_piece.YMin);

                // Both reference pieces are fields that start as new, empty Piece objects. A row
                // whose selection logic finds no match passes on whatever an earlier row assigned,
                // or these empty pieces if no row has assigned one yet.
                _pieceRifiloCodaX = new Piece();
                _pieceRifiloCodaY = new Piece();

                // INIZIO CALCOLO ATTACCO/DISTAZCO SUL PEZZO CORRENTE E RESIDUI SU PEZZI PRECEDENTI
                var nNumeroStass = 0;
                // These four locals receive the two counts and two values that CalcolaTagliSucc
                // returns through ref parameters. Each use zeroes them immediately before the call
                // and then passes them to the record's constructor. Comparing the two counts for
                // equality decides how the reference piece is chosen.
                var valoreAttaccoG = 0.0;
                var nNumeroStassD = 0;
                var valoreDistaccoD = 0.0;

                // Rows are processed strictly in order, because each row reads records, residues
                // and counters produced by earlier rows. An empty NewMx adds no record, yet the
                // control is still invalidated and _mxLoaded is set true.
                for (var i = 0; i < NewMx.Count; i++)
                {
                    // Row i's first record is expected at i + nAppo. The position is stored before
                    // this row appends anything, so later rows can find it even when this row
                    // expands into several records.
                    nRigaExec.Add(i + nAppo);
                    // After a P-group row, a following Longitudinale, Trasversale, TrasversaleSB,
                    // Zeta or W row opens a new top-level group. The lower counters go back to 1,
                    // the level flags clear and nt advances by one. Example: a Pretaglio labelled
                    // 01 followed by a Longitudinale row gives nt 2, so the Longitudinale row is
                    // labelled 0201.
                    if (RifiloAZero)
                    {
                        if (NewMx[i].CutType == CuttingType.Longitudinale ||
                            NewMx[i].CutType == CuttingType.Trasversale ||
                            NewMx[i].CutType == CuttingType.TrasversaleSB ||
                            NewMx[i].CutType == CuttingType.Zeta ||
                            NewMx[i].CutType == CuttingType.W)
                        {
                            nl = 1;
                            nx = 1;
                            ny = 1;
                            nz = 1;
                            longitudinale = false;
                            trasversale = false;
                            zeta = false;
                            nt += 1;
                        }
                    }

                    // The chain below picks the numbering level from the cut type. P-suffixed
                    // types share the branch of their base type, while Pretaglio has a level of
                    // its own. A lower level's label contains every higher counter, so a
                    // Trasversale label reads nt, then nl, then nx.
                    if (NewMx[i].CutType == CuttingType.Pretaglio)
                    {
                        // A repeated Pretaglio advances nt by ntp, the Rep of the previous
                        // Pretaglio row, and the very first Pretaglio keeps nt as it is. The
                        // Longitudinale, Trasversale and Zeta flags are cleared, so the next rows
                        // of those levels start counting again.
                        if (pretaglio)
                        {
                            // somma della ripetizioni
                            nt += ntp;
                        }

                        tagliana = nt.ToString().PadLeft(2, '0');
                        longitudinale = false;
                        trasversale = false;
                        zeta = false;
                        pretaglio = true;
                    }
                    else if (NewMx[i].CutType == CuttingType.Longitudinale ||
                             NewMx[i].CutType == CuttingType.LongitudinaleP)
                    {
                        if (longitudinale)
                        {
                            // somma della ripetizioni
                            nl += nlp;
                        }

                        // A Longitudinale label has four digits: nt, then nl. Example: nt 2 and nl
                        // 4 give 0204. The Trasversale and Zeta flags clear here, while the
                        // Pretaglio flag is left untouched.
                        tagliana = nt.ToString().PadLeft(2, '0') + nl.ToString().PadLeft(2, '0');
                        trasversale = false;
                        zeta = false;
                        longitudinale = true;
                    }
                    else if (NewMx[i].CutType == CuttingType.Trasversale
                             || NewMx[i].CutType == CuttingType.TrasversaleSB ||
                             NewMx[i].CutType == CuttingType.TrasversaleP)
                    {
                        // Repeated Trasversale-group rows move nx on by ntt, the Rep of the
                        // previous row of this group. The Longitudinale flag is not cleared here,
                        // so a later Longitudinale row in the same group keeps counting on from
                        // the current nl.
                        if (trasversale)
                        {
                            // somma della ripetizioni
                            nx += ntt;
                        }

                        // The label has six digits: nt, nl and nx. Example: nt 1, nl 3 and nx 2
                        // give 010302.
                        tagliana = nt.ToString().PadLeft(2, '0') + nl.ToString().PadLeft(2, '0') +
                                   nx.ToString().PadLeft(2, '0');
                        zeta = false;
                        trasversale = true;
                    }
                    else if (NewMx[i].CutType == CuttingType.Zeta || NewMx[i].CutType == CuttingType.ZetaP)
                    {
                        // Zeta rows number on ny. When a Zeta row was already seen since the last
                        // higher-level row, ny steps by nzz, the Rep of that earlier Zeta row.
                        // Example: after a Zeta row with Rep 2 labelled 01010101, the next Zeta
                        // row gets ny 3 and the label 01010103.
                        if (zeta)
                        {
                            // somma della ripetizioni
                            ny = ny + nzz;
                        }

                        tagliana = nt.ToString().PadLeft(2, '0') + nl.ToString().PadLeft(2, '0') +
                                   nx.ToString().PadLeft(2, '0') + ny.ToString().PadLeft(2, '0');
                        zeta = true;
                    }

                    else if (NewMx[i].CutType == CuttingType.W || NewMx[i].CutType == CuttingType.WP)
                    {
                        // W rows have no flag. nz is not stepped here but at the end of the row,
                        // by the row's own Rep. The first W row after a higher-level row therefore
                        // uses nz 1, and the next one uses 1 plus that Rep. The label has ten
                        // digits.
                        tagliana = nt.ToString().PadLeft(2, '0') + nl.ToString().PadLeft(2, '0') +
                                   nx.ToString().PadLeft(2, '0') + ny.ToString().PadLeft(2, '0') +
                                   nz.ToString().PadLeft(2, '0');
                    }

                    // Row 0 has no earlier record to continue from. After CalcolaTagliSucc and the
                    // choice of reference piece, exactly one record is appended, with null as
                    // predecessor and _piece as the final constructor argument. nAppo therefore
                    // stays 0 here, and nRigaExec[0] is 0.
                    if (i == 0)
                    {
                        switch (NewMx[i].CutType)
                        {
                            case CuttingType.Pretaglio:
                                Convert.ToDouble(AG_sRifiloPretaglio);
                                break;
                            case CuttingType.LongitudinaleP:
                            case CuttingType.Longitudinale:
                                Convert.ToDouble(AG_sRifiloLongitudinale);
                                break;
                        }

                        // dAppo5, nAppo5, CutType5 and Piece5 are fields set from the current row
                        // immediately before CalcolaTagliSucc runs, and the four ref results are
                        // zeroed first. The call therefore always starts from this row's values,
                        // never from those left by another row.
                        dAppo5 = NewMx[i].PrgQuote;
                        nAppo5 = NewMx[i].Rep;
                        nNumeroStass = 0;
                        valoreAttaccoG = 0;
                        nNumeroStassD = 0;
                        valoreDistaccoD = 0;
                        CutType5 = NewMx[i].CutType;
                        Piece5 = _piece;
                        // CalcolaTagliSucc receives the whole list by reference together with this
                        // row's index, and it fills the two counts and two values by reference.
                        // Those results are passed unchanged to the record's constructor and are
                        // used just below to choose the reference piece.
                        CalcolaTagliSucc(ref NewMx, i, ref nNumeroStassD, ref valoreDistaccoD, ref nNumeroStass,
                            ref valoreAttaccoG);

                        // bContatoreRifilo and nIndexPretaglio come from scanning earlier rows for
                        // P-group cuts. That scan only runs when i is above zero. Without it the
                        // flag stays false and the index stays 0.
                        var bContatoreRifilo = false;
                        var nIndexPretaglio = 0;
                        if (i > 0)
                        {
                            for (var j = i - 1; j >= 0; j--)
                            {
                                if (NewMx[j].CutType == CuttingType.Pretaglio ||
                                    NewMx[j].CutType == CuttingType.LongitudinaleP ||
                                    NewMx[j].CutType == CuttingType.TrasversaleP ||
                                    NewMx[j].CutType == CuttingType.ZetaP || NewMx[j].CutType == CuttingType.WP)
                                {
                                    if (NewMx[j].CutType == CuttingType.Pretaglio)
                                    {
                                        nIndexPretaglio = j;
                                    }

                                    bContatoreRifilo = true;
                                }
                            }
                        }

                        // Equal counts from CalcolaTagliSucc select the direct case, where the
                        // reference is taken without searching other rows. Different counts search
                        // back for an earlier row with the same cut type and take the reference
                        // from the record just before that row.
                        if (nNumeroStassD == nNumeroStass)
                        {
                            switch (NewMx[i].CutType)
                            {
                                case CuttingType.Pretaglio:
                                case CuttingType.TrasversaleP:
                                case CuttingType.TrasversaleSB:
                                case CuttingType.Trasversale:
                                case CuttingType.W:
                                case CuttingType.WP:
                                    // Pretaglio, the Trasversale types, W and WP store their
                                    // reference in _pieceRifiloCodaX. LongitudinaleP,
                                    // Longitudinale, Zeta and ZetaP store theirs in
                                    // _pieceRifiloCodaY. Every choice copies the chosen piece's
                                    // bounds into XMin5, XMax5, YMin5 and YMax5, so those fields
                                    // always hold the bounds of the most recently chosen
                                    // reference.
                                    _pieceRifiloCodaX = _piece;
                                    XMin5 = _pieceRifiloCodaX.XMin;
                                    XMax5 = _pieceRifiloCodaX.XMax;
                                    YMin5 = _pieceRifiloCodaX.YMin;
                                    YMax5 = _pieceRifiloCodaX.YMax;
                                    break;
                                case CuttingType.LongitudinaleP:
                                case CuttingType.Longitudinale:
                                case CuttingType.Zeta:
                                case CuttingType.ZetaP:
                                    // The PieceOk[0] of the record at nIndexPretaglio takes over
                                    // only for a plain Longitudinale row when an earlier P-group
                                    // row exists. LongitudinaleP, Zeta and ZetaP rows use the
                                    // whole piece here.
                                    if (bContatoreRifilo && NewMx[i].CutType == CuttingType.Longitudinale)
                                    {
                                        _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                        XMin5 = _pieceRifiloCodaY.XMin;
                                        XMax5 = _pieceRifiloCodaY.XMax;
                                        YMin5 = _pieceRifiloCodaY.YMin;
                                        YMax5 = _pieceRifiloCodaY.YMax;
                                    }
                                    else
                                    {
                                        _pieceRifiloCodaY = _piece;
                                        XMin5 = _pieceRifiloCodaY.XMin;
                                        XMax5 = _pieceRifiloCodaY.XMax;
                                        YMin5 = _pieceRifiloCodaY.YMin;
                                        YMax5 = _pieceRifiloCodaY.YMax;
                                    }

                                    break;
                            }
                        }
                        else
                        {
                            if (i > 0)
                            {
                                // The backward search stops at the first earlier row for which
                                // TaglioInferiore5(current, earlier) is true. Every same-type row
                                // met before that point overwrites the choice, so the farthest one
                                // back wins. If no row matches, the reference pieces and the bound
                                // fields keep their previous values.
                                for (var j = i - 1; j >= 0; j--)
                                {
                                    if (TaglioInferiore5(NewMx[i].CutType, NewMx[j].CutType))
                                    {
                                        break;
                                    }

                                    if (NewMx[i].CutType == NewMx[j].CutType)
                                    {
                                        switch (NewMx[i].CutType)
                                        {
                                            case CuttingType.Pretaglio:
                                            case CuttingType.TrasversaleP:
                                            case CuttingType.TrasversaleSB:
                                            case CuttingType.Trasversale:
                                            case CuttingType.W:
                                            case CuttingType.WP:
                                                // For a match at j, the reference is PieceOk[0] of
                                                // the record at j - 1, the one just before it. A
                                                // match on row 0 has no predecessor, so it falls
                                                // back to the whole piece.
                                                if (j > 0)
                                                {
                                                    _pieceRifiloCodaX = _mxExec[j - 1].PieceOk[0];
                                                }
                                                else
                                                {
                                                    _pieceRifiloCodaX = _piece;
                                                }

                                                XMin5 = _pieceRifiloCodaX.XMin;
                                                XMax5 = _pieceRifiloCodaX.XMax;
                                                YMin5 = _pieceRifiloCodaX.YMin;
                                                YMax5 = _pieceRifiloCodaX.YMax;
                                                break;
                                            case CuttingType.LongitudinaleP:
                                            case CuttingType.Longitudinale:
                                            case CuttingType.Zeta:
                                            case CuttingType.ZetaP:
                                                if (j > 0)
                                                {
                                                    _pieceRifiloCodaY = _mxExec[j - 1].PieceOk[0];
                                                }
                                                else
                                                {
                                                    _pieceRifiloCodaY = _piece;
                                                }

                                                // The _pieceRifiloCodaY group first takes the
                                                // predecessor-based piece. For a plain Longitudinale
                                                // row after a P-group row, the PieceOk[0] of the
                                                // record at nIndexPretaglio then replaces it, and
                                                // the bounds are copied from whichever piece
                                                // remains.
                                                if (bContatoreRifilo && NewMx[i].CutType == CuttingType.Longitudinale)
                                                {
                                                    _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                    XMin5 = _pieceRifiloCodaY.XMin;
                                                    XMax5 = _pieceRifiloCodaY.XMax;
                                                    YMin5 = _pieceRifiloCodaY.YMin;
                                                    YMax5 = _pieceRifiloCodaY.YMax;
                                                }
                                                else
                                                {
                                                    XMin5 = _pieceRifiloCodaY.XMin;
                                                    XMax5 = _pieceRifiloCodaY.XMax;
                                                    YMin5 = _pieceRifiloCodaY.YMin;
                                                    YMax5 = _pieceRifiloCodaY.YMax;
                                                }

                                                break;
                                        }
                                    }
                                }
                            }
                        }

                        // aggiungo la prima riga
                        _mxExec.Add(new MxRecord(
                            NewMx[i],
                            null,
                            _mxExec,
                            i,
                            tagliana,
                            xTemp,
                            yTemp,
                            AG_dSpessore,
                            xRifilo,
                            yRifilo,
                            AG_sRifiloPretaglio,
                            AG_sRifiloLongitudinale,
                            AG_sRifiloTrasversale,
                            AG_sRifiloZeta,
                            AG_sSpessoreLama,
                            _edt.AG_nRifiloCoda,
                            nNumeroStassD,
                            valoreDistaccoD,
                            nNumeroStass,
                            valoreAttaccoG,
                            _pieceRifiloCodaX,
                            _pieceRifiloCodaY,
                            _pieceDumpColor,
                            _pieceDumpEdgeColor,
                            _pieceDumpFontColor,
                            _pieceDumpHighlightColor,
                            _pieceOkColor,
                            _pieceOkEdgeColor,
                            _pieceOkFontColor,
                            _pieceOkHighlightColor,
                            _pieceSolchiOkColor,
                            _pieceSolchiOkEdgeColor,
                            _pieceSolchiOkHighlightColor,
                            _pieceFinestreOkColor,
                            _pieceFinestreOkEdgeColor,
                            _pieceFinestreOkHighlightColor,
                            _pieceRifiliOkColor,
                            _pieceRifiliOkEdgeColor,
                            _pieceRifiliOkHighlightColor,
                            _piece
                        ));
                    }
                    // vedo se il taglio è superiore al precedente o no
                    else if (TaglioSuperiore(NewMx[i].CutType, NewMx[i - 1].CutType) ||
                             ((NewMx[i - 1].CutType == CuttingType.Pretaglio ||
                               NewMx[i - 1].CutType == CuttingType.LongitudinaleP ||
                               NewMx[i - 1].CutType == CuttingType.TrasversaleP ||
                               NewMx[i - 1].CutType == CuttingType.ZetaP || NewMx[i - 1].CutType == CuttingType.WP) &&
                              (NewMx[i].CutType != CuttingType.Pretaglio &&
                               NewMx[i].CutType != CuttingType.LongitudinaleP &&
                               NewMx[i].CutType != CuttingType.TrasversaleP &&
                               NewMx[i].CutType != CuttingType.ZetaP &&
                               NewMx[i].CutType != CuttingType.WP)) ||
                             NewMx[i].CutType == NewMx[i - 1].CutType)
                    {
                        // This branch takes a row that TaglioSuperiore ranks against the previous
                        // row's cut, a non-P row directly after a P-group row, or a row repeating
                        // the previous cut type. It looks for an earlier residue and appends
                        // records only if it finds one. Every other row falls to the final else
                        // branch, which always appends.
                        var quoteSottoX = 0.0;
                        // quoteSottoX is non-zero only for a TrasversaleSB row directly followed
                        // by a Zeta row, in which case it takes that Zeta row's _quote. The i <
                        // Count - 1 test keeps the look-ahead inside the list; in every other case
                        // 0.0 is passed to the record.
                        if (i < NewMx.Count - 1 &&
                            NewMx[i].CutType == CuttingType.TrasversaleSB &&
                            NewMx[i + 1].CutType == CuttingType.Zeta)
                        {
                            quoteSottoX = NewMx[i + 1]._quote;
                        }

                        // pResiduoNuovo will hold the residue chosen for this row and listTemp the
                        // Residue list handed to the record. nIndexRifiloPretaglio will hold the
                        // row of the nearest earlier Pretaglio when the search must be tied to it;
                        // -1 means no such tie.
                        Piece pResiduoNuovo = null;
                        List<Piece> listTemp = null;
                        var nIndexRifiloPretaglio = -1;

                        // After a Pretaglio row, xRifilo becomes the XMax of the last Residue
                        // entry of the record at i + nAppo - 1, the last one appended. That
                        // Residue list must not be empty, or the index throws.
                        if (NewMx[i - 1].CutType == CuttingType.Pretaglio)
                        {
                            xRifilo = _mxExec[i + nAppo - 1].Residue[_mxExec[i + nAppo - 1].Residue.Count - 1].XMax;
                        }

                        // When a non-P row follows a P-group row, the residue must come from the
                        // nearest earlier Pretaglio. The loop runs downward and stops at the first
                        // Pretaglio it meets, so the highest such index is kept. If no Pretaglio
                        // exists, the value stays -1 and the search is not tied.
                        if (NewMx[i - 1].CutType == CuttingType.Pretaglio ||
                            NewMx[i - 1].CutType == CuttingType.LongitudinaleP ||
                            NewMx[i - 1].CutType == CuttingType.TrasversaleP ||
                            NewMx[i - 1].CutType == CuttingType.ZetaP ||
                            NewMx[i - 1].CutType == CuttingType.WP)
                        {
                            // The current row must itself be outside the P group. A P-group row
                            // following another P-group row leaves nIndexRifiloPretaglio at -1 and
                            // uses the ordinary residue search.
                            if (NewMx[i].CutType != CuttingType.Pretaglio &&
                                NewMx[i].CutType != CuttingType.LongitudinaleP &&
                                NewMx[i].CutType != CuttingType.TrasversaleP &&
                                NewMx[i].CutType != CuttingType.ZetaP && NewMx[i].CutType != CuttingType.WP)
                            {
                                for (var j = i - 1; j >= 0; j--)
                                {
                                    if (NewMx[j].CutType == CuttingType.Pretaglio)
                                    {
                                        nIndexRifiloPretaglio = j;
                                        break;
                                    }
                                }
                            }
                        }

                        // A Pretaglio row also refreshes xRifilo from the last record's final
                        // Residue entry. A Longitudinale-group row refreshes yRifilo from that
                        // entry's YMin instead. Other cut types keep the positions left by earlier
                        // rows.
                        if (NewMx[i].CutType == CuttingType.Pretaglio)
                        {
                            xRifilo = _mxExec[i + nAppo - 1].Residue[_mxExec[i + nAppo - 1].Residue.Count - 1].XMax;
                        }
                        else if (NewMx[i].CutType == CuttingType.Longitudinale ||
                                 NewMx[i].CutType == CuttingType.LongitudinaleP)
                        {
                            yRifilo = _mxExec[i + nAppo - 1].Residue[_mxExec[i + nAppo - 1].Residue.Count - 1].YMin;
                        }

                        // nIndexTrovato remembers the input row whose residue was chosen. It
                        // starts at 0, so if the search below finds nothing it still names row 0,
                        // but no record is appended in that case anyway.
                        var nIndexTrovato = 0;
                        // Cerco il residuo
                        for (var j = i - 1; j >= 0; j--)
                        {
                            // A row qualifies when TaglioSuperiore(earlier, current) is true or
                            // when its cut type is the same as the current one. While tied to a
                            // Pretaglio, any row passes this test, but the next check accepts only
                            // the Pretaglio row itself.
                            if (TaglioSuperiore(NewMx[j].CutType, NewMx[i].CutType) ||
                                NewMx[j].CutType == NewMx[i].CutType || nIndexRifiloPretaglio >= 0)
                            {
                                if (nIndexRifiloPretaglio < 0 || j == nIndexRifiloPretaglio)
                                {
                                    // The candidate is the last Residue entry of row j's first
                                    // record, reached through nRigaExec, and the whole Residue
                                    // list is kept as listTemp. Each qualifying row replaces the
                                    // earlier candidate as the search moves back.
                                    pResiduoNuovo = _mxExec[nRigaExec[j]].Residue[_mxExec[nRigaExec[j]].Residue.Count - 1];
                                    listTemp = _mxExec[nRigaExec[j]].Residue;
                                    nIndexTrovato = j;
                                    // The stop test runs only after a candidate is taken, so the
                                    // row that triggers it is the final choice. The search stops
                                    // when TaglioInferiore(current, earlier) is true or the types
                                    // match. Without a stop, the farthest qualifying row is kept.
                                    if (TaglioInferiore(NewMx[i].CutType, NewMx[j].CutType) ||
                                        NewMx[j].CutType == NewMx[i].CutType)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // When no earlier row qualified, pResiduoNuovo stays null and this row
                        // appends no record.
                        if (pResiduoNuovo != null)
                        {
                            switch (NewMx[i].CutType)
                            {
                                case CuttingType.Pretaglio:
                                case CuttingType.TrasversaleP:
                                case CuttingType.TrasversaleSB:
                                case CuttingType.Trasversale:
                                case CuttingType.W:
                                case CuttingType.WP:
                                    if (NewMx[i].CutType == CuttingType.Pretaglio)
                                    {
                                        Convert.ToDouble(AG_sRifiloPretaglio);
                                    }
                                    else if (NewMx[i].CutType == CuttingType.Trasversale ||
                                             NewMx[i].CutType == CuttingType.TrasversaleSB ||
                                             NewMx[i].CutType == CuttingType.TrasversaleP)
                                    {
                                        Convert.ToDouble(AG_sRifiloTrasversale);
                                    }
                                    else if (NewMx[i].CutType == CuttingType.W || NewMx[i].CutType == CuttingType.WP)
                                    {
                                        Convert.ToDouble(AG_sRifiloZeta);
                                    }

                                    break;
                                case CuttingType.LongitudinaleP:
                                case CuttingType.Longitudinale:
                                case CuttingType.Zeta:
                                case CuttingType.ZetaP:
                                    if (NewMx[i].CutType == CuttingType.Longitudinale ||
                                        NewMx[i].CutType == CuttingType.LongitudinaleP)
                                    {
                                        Convert.ToDouble(AG_sRifiloLongitudinale);
                                    }
                                    else if (NewMx[i].CutType == CuttingType.Zeta || NewMx[i].CutType == CuttingType.ZetaP)
                                    {
                                        Convert.ToDouble(AG_sRifiloZeta);
                                    }

                                    break;
                            }

                            // As on row 0, the row's PrgQuote and Rep go into dAppo5 and nAppo5
                            // before any CalcolaTagliSucc call below.
                            dAppo5 = NewMx[i].PrgQuote;
                            nAppo5 = NewMx[i].Rep;

                            // Only a plain Trasversale row can expand, because it counts the
                            // Longitudinale rows it follows. TrasversaleSB, TrasversaleP and every
                            // other type take the single-record path in the else further down.
                            if (NewMx[i].CutType == CuttingType.Trasversale)
                            {
                                var nIndiceAttacco = i;
                                var nLongitudinaliAttacco = 0;
                                // The loop walks back from i. It skips rows until it meets the
                                // first Longitudinale, then counts the unbroken run of
                                // Longitudinale rows and stops at the first row of another type.
                                // Example: rows Pretaglio, L, L, L, Trasversale with i 4 give a
                                // count of 3 and nIndiceAttacco 1. A run reaching row 0 leaves
                                // nIndiceAttacco at 0.
                                for (; nIndiceAttacco >= 1; nIndiceAttacco--)
                                {
                                    if (NewMx[nIndiceAttacco - 1].CutType == CuttingType.Longitudinale || nLongitudinaliAttacco >= 1)
                                    {
                                        if (NewMx[nIndiceAttacco - 1].CutType != CuttingType.Longitudinale)
                                        {
                                            break;
                                        }

                                        nLongitudinaliAttacco += 1;
                                    }
                                }

                                // With at most one Longitudinale row in the run, this Trasversale
                                // row yields a single record continuing from the last appended
                                // record, like any other type in this branch.
                                if (nLongitudinaliAttacco <= 1)
                                {
                                    nNumeroStass = 0;
                                    valoreAttaccoG = 0;
                                    nNumeroStassD = 0;
                                    valoreDistaccoD = 0;
                                    CutType5 = NewMx[i].CutType;
                                    Piece5 = _piece;
                                    CalcolaTagliSucc(ref NewMx, i, ref nNumeroStassD, ref valoreDistaccoD,
                                        ref nNumeroStass, ref valoreAttaccoG);

                                    // Every earlier P-group row sets bContatoreRifilo, and each
                                    // Pretaglio found overwrites nIndexPretaglio. Because the loop
                                    // runs downward without stopping, the lowest Pretaglio index
                                    // is kept. Example: Pretaglio rows at 0 and 2 give 0. With no
                                    // Pretaglio the index stays 0 even though the flag may be
                                    // true.
                                    var bContatoreRifilo = false;
                                    var nIndexPretaglio = 0;
                                    if (i > 0)
                                    {
                                        for (var j = i - 1; j >= 0; j--)
                                        {
                                            if (NewMx[j].CutType == CuttingType.Pretaglio ||
                                                NewMx[j].CutType == CuttingType.LongitudinaleP ||
                                                NewMx[j].CutType == CuttingType.TrasversaleP ||
                                                NewMx[j].CutType == CuttingType.ZetaP || NewMx[j].CutType == CuttingType.WP)
                                            {
                                                if (NewMx[j].CutType == CuttingType.Pretaglio)
                                                {
                                                    nIndexPretaglio = j;
                                                }

                                                bContatoreRifilo = true;
                                            }
                                        }
                                    }

                                    // With equal counts, the reference is PieceOk[0] of the last
                                    // appended record at i + nAppo - 1, in place of the whole
                                    // piece that row 0 uses.
                                    if (nNumeroStassD == nNumeroStass)
                                    {
                                        switch (NewMx[i].CutType)
                                        {
                                            case CuttingType.Pretaglio:
                                            case CuttingType.TrasversaleP:
                                            case CuttingType.TrasversaleSB:
                                            case CuttingType.Trasversale:
                                            case CuttingType.W:
                                            case CuttingType.WP:
                                                _pieceRifiloCodaX = _mxExec[i + nAppo - 1].PieceOk[0];
                                                XMin5 = _pieceRifiloCodaX.XMin;
                                                XMax5 = _pieceRifiloCodaX.XMax;
                                                YMin5 = _pieceRifiloCodaX.YMin;
                                                YMax5 = _pieceRifiloCodaX.YMax;
                                                break;
                                            case CuttingType.LongitudinaleP:
                                            case CuttingType.Longitudinale:
                                            case CuttingType.Zeta:
                                            case CuttingType.ZetaP:
                                                // A plain Longitudinale row after a P-group row
                                                // takes PieceOk[0] of the record at nIndexPretaglio.
                                                // All other cases take PieceOk[0] of the last
                                                // appended record. nIndexPretaglio is used directly
                                                // as an _mxExec position.
                                                if (bContatoreRifilo && NewMx[i].CutType == CuttingType.Longitudinale)
                                                {
                                                    _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                    XMin5 = _pieceRifiloCodaY.XMin;
                                                    XMax5 = _pieceRifiloCodaY.XMax;
                                                    YMin5 = _pieceRifiloCodaY.YMin;
                                                    YMax5 = _pieceRifiloCodaY.YMax;
                                                }
                                                else
                                                {
                                                    _pieceRifiloCodaY = _mxExec[i + nAppo - 1].PieceOk[0];
                                                    XMin5 = _pieceRifiloCodaY.XMin;
                                                    XMax5 = _pieceRifiloCodaY.XMax;
                                                    YMin5 = _pieceRifiloCodaY.YMin;
                                                    YMax5 = _pieceRifiloCodaY.YMax;
                                                }

                                                break;
                                        }
                                    }
                                    else
                                    {
                                        if (i > 0)
                                        {
                                            for (var j = i - 1; j >= 0; j--)
                                            {
                                                // With different counts, the same
                                                // TaglioInferiore5-bounded backward search as on row
                                                // 0 runs here. In this copy the predecessor for the
                                                // _pieceRifiloCodaX group is found through
                                                // nRigaExec.
                                                if (TaglioInferiore5(NewMx[i].CutType, NewMx[j].CutType))
                                                {
                                                    break;
                                                }

                                                if (NewMx[i].CutType == NewMx[j].CutType)
                                                {
                                                    switch (NewMx[i].CutType)
                                                    {
                                                        case CuttingType.Pretaglio:
                                                        case CuttingType.TrasversaleP:
                                                        case CuttingType.TrasversaleSB:
                                                        case CuttingType.Trasversale:
                                                        case CuttingType.W:
                                                        case CuttingType.WP:
                                                            if (j > 0)
                                                            {
                                                                // nRigaExec[j] - 1 is the record immediately before
                                                                // row j's first record. When the preceding row
                                                                // expanded, this is the last of its records.
                                                                _pieceRifiloCodaX = _mxExec[nRigaExec[j] - 1].PieceOk[0];
                                                            }
                                                            else
                                                            {
                                                                _pieceRifiloCodaX = _piece;
                                                            }

                                                            XMin5 = _pieceRifiloCodaX.XMin;
                                                            XMax5 = _pieceRifiloCodaX.XMax;
                                                            YMin5 = _pieceRifiloCodaX.YMin;
                                                            YMax5 = _pieceRifiloCodaX.YMax;
                                                            break;
                                                        case CuttingType.LongitudinaleP:
                                                        case CuttingType.Longitudinale:
                                                        case CuttingType.Zeta:
                                                        case CuttingType.ZetaP:
                                                            if (j > 0)
                                                            {
                                                                _pieceRifiloCodaY = _mxExec[j - 1].PieceOk[0];
                                                            }
                                                            else
                                                            {
                                                                _pieceRifiloCodaY = _piece;
                                                            }

                                                            if (bContatoreRifilo &&
                                                                NewMx[i].CutType == CuttingType.Longitudinale)
                                                            {
                                                                _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                                XMin5 = _pieceRifiloCodaY.XMin;
                                                                XMax5 = _pieceRifiloCodaY.XMax;
                                                                YMin5 = _pieceRifiloCodaY.YMin;
                                                                YMax5 = _pieceRifiloCodaY.YMax;
                                                            }
                                                            else
                                                            {
                                                                XMin5 = _pieceRifiloCodaY.XMin;
                                                                XMax5 = _pieceRifiloCodaY.XMax;
                                                                YMin5 = _pieceRifiloCodaY.YMin;
                                                                YMax5 = _pieceRifiloCodaY.YMax;
                                                            }

                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // listTemp is replaced by the Residue list of the record at
                                    // nIndexTrovato + nAppo. The record is then appended with the
                                    // last record as predecessor and with quoteSottoX among its
                                    // arguments.
                                    listTemp = _mxExec[nIndexTrovato + nAppo].Residue;

                                    // aggiungo una riga
                                    _mxExec.Add(new MxRecord(NewMx[i],
                                        _mxExec[i + nAppo - 1],
                                        _mxExec,
                                        i,
                                        tagliana,
                                        xTemp,
                                        yTemp,
                                        AG_dSpessore,
                                        xRifilo,
                                        yRifilo,
                                        AG_sRifiloPretaglio,
                                        AG_sRifiloLongitudinale,
                                        AG_sRifiloTrasversale,
                                        AG_sRifiloZeta,
                                        AG_sSpessoreLama,
                                        _edt.AG_nRifiloCoda,
                                        nNumeroStassD,
                                        valoreDistaccoD,
                                        nNumeroStass,
                                        valoreAttaccoG,
                                        _pieceRifiloCodaX,
                                        _pieceRifiloCodaY,
                                        quoteSottoX,
                                        _pieceDumpColor,
                                        _pieceDumpEdgeColor,
                                        _pieceDumpFontColor,
                                        _pieceDumpHighlightColor,
                                        _pieceOkColor,
                                        _pieceOkEdgeColor,
                                        _pieceOkFontColor,
                                        _pieceOkHighlightColor,
                                        _pieceSolchiOkColor,
                                        _pieceSolchiOkEdgeColor,
                                        _pieceSolchiOkHighlightColor,
                                        _pieceFinestreOkColor,
                                        _pieceFinestreOkEdgeColor,
                                        _pieceFinestreOkHighlightColor,
                                        _pieceRifiliOkColor,
                                        _pieceRifiliOkEdgeColor,
                                        _pieceRifiliOkHighlightColor,
                                        listTemp));
                                }
                                else
                                {
                                    // Each Longitudinale row of the run gets its own record for
                                    // this Trasversale row, with y going from nIndiceAttacco to
                                    // nIndiceAttacco + count - 1. Every iteration repeats
                                    // CalcolaTagliSucc for row i, chooses a reference and appends
                                    // a record whose predecessor is row y's first record.
                                    for (int x = nIndiceAttacco + nLongitudinaliAttacco, y = nIndiceAttacco;
                                        y < x;
                                        y++)
                                    {
                                        nNumeroStass = 0;
                                        valoreAttaccoG = 0;
                                        nNumeroStassD = 0;
                                        valoreDistaccoD = 0;
                                        CutType5 = NewMx[i].CutType;
                                        Piece5 = _piece;
                                        CalcolaTagliSucc(ref NewMx, i, ref nNumeroStassD, ref valoreDistaccoD,
                                            ref nNumeroStass, ref valoreAttaccoG);

                                        var bContatoreRifilo = false;
                                        var nIndexPretaglio = 0;
                                        // The P-group scan is the same as above but guarded by y >
                                        // 0. A run starting at row 0 skips it on its first
                                        // iteration, leaving bContatoreRifilo false and
                                        // nIndexPretaglio 0.
                                        if (y > 0)
                                        {
                                            for (var j = i - 1; j >= 0; j--)
                                            {
                                                if (NewMx[j].CutType == CuttingType.Pretaglio ||
                                                    NewMx[j].CutType == CuttingType.LongitudinaleP ||
                                                    NewMx[j].CutType == CuttingType.TrasversaleP ||
                                                    NewMx[j].CutType == CuttingType.ZetaP ||
                                                    NewMx[j].CutType == CuttingType.WP)
                                                {
                                                    if (NewMx[j].CutType == CuttingType.Pretaglio)
                                                    {
                                                        nIndexPretaglio = j;
                                                    }

                                                    bContatoreRifilo = true;
                                                }
                                            }
                                        }

                                        if (nNumeroStassD == nNumeroStass)
                                        {
                                            switch (NewMx[i].CutType)
                                            {
                                                case CuttingType.Pretaglio:
                                                case CuttingType.TrasversaleP:
                                                case CuttingType.TrasversaleSB:
                                                case CuttingType.Trasversale:
                                                case CuttingType.W:
                                                case CuttingType.WP:
                                                    // For the _pieceRifiloCodaX group, the reference is
                                                    // PieceOk[0] of row y's first record. Each expanded
                                                    // record therefore takes its reference from the
                                                    // Longitudinale row it continues.
                                                    _pieceRifiloCodaX = _mxExec[nRigaExec[y]].PieceOk[0];
                                                    XMin5 = _pieceRifiloCodaX.XMin;
                                                    XMax5 = _pieceRifiloCodaX.XMax;
                                                    YMin5 = _pieceRifiloCodaX.YMin;
                                                    YMax5 = _pieceRifiloCodaX.YMax;
                                                    break;
                                                case CuttingType.LongitudinaleP:
                                                case CuttingType.Longitudinale:
                                                case CuttingType.Zeta:
                                                case CuttingType.ZetaP:
                                                    if (bContatoreRifilo && NewMx[y].CutType == CuttingType.Longitudinale)
                                                    {
                                                        _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                        XMin5 = _pieceRifiloCodaY.XMin;
                                                        XMax5 = _pieceRifiloCodaY.XMax;
                                                        YMin5 = _pieceRifiloCodaY.YMin;
                                                        YMax5 = _pieceRifiloCodaY.YMax;
                                                    }
                                                    else
                                                    {
                                                        _pieceRifiloCodaY = _mxExec[y].PieceOk[0];
                                                        XMin5 = _pieceRifiloCodaY.XMin;
                                                        XMax5 = _pieceRifiloCodaY.XMax;
                                                        YMin5 = _pieceRifiloCodaY.YMin;
                                                        YMax5 = _pieceRifiloCodaY.YMax;
                                                    }

                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            if (i > 0)
                                            {
                                                for (var j = i - 1; j >= 0; j--)
                                                {
                                                    if (TaglioInferiore5(NewMx[i].CutType, NewMx[j].CutType))
                                                    {
                                                        break;
                                                    }

                                                    if (NewMx[i].CutType == NewMx[j].CutType)
                                                    {
                                                        switch (NewMx[i].CutType)
                                                        {
                                                            case CuttingType.Pretaglio:
                                                            case CuttingType.TrasversaleP:
                                                            case CuttingType.TrasversaleSB:
                                                            case CuttingType.Trasversale:
                                                            case CuttingType.W:
                                                            case CuttingType.WP:
                                                                if (j > 0)
                                                                {
                                                                    _pieceRifiloCodaX = _mxExec[nRigaExec[j] - 1].PieceOk[0];
                                                                }
                                                                else
                                                                {
                                                                    _pieceRifiloCodaX = _piece;
                                                                }

                                                                XMin5 = _pieceRifiloCodaX.XMin;
                                                                XMax5 = _pieceRifiloCodaX.XMax;
                                                                YMin5 = _pieceRifiloCodaX.YMin;
                                                                YMax5 = _pieceRifiloCodaX.YMax;
                                                                break;
                                                            case CuttingType.LongitudinaleP:
                                                            case CuttingType.Longitudinale:
                                                            case CuttingType.Zeta:
                                                            case CuttingType.ZetaP:
                                                                if (j > 0)
                                                                {
                                                                    _pieceRifiloCodaY = _mxExec[j - 1].PieceOk[0];
                                                                }
                                                                else
                                                                {
                                                                    _pieceRifiloCodaY = _piece;
                                                                }

                                                                if (bContatoreRifilo &&
                                                                    NewMx[i].CutType == CuttingType.Longitudinale)
                                                                {
                                                                    _pieceRifiloCodaY = _mxExec[nIndexPretaglio]
                                                                        .PieceOk[0];
                                                                    XMin5 = _pieceRifiloCodaY.XMin;
                                                                    XMax5 = _pieceRifiloCodaY.XMax;
                                                                    YMin5 = _pieceRifiloCodaY.YMin;
                                                                    YMax5 = _pieceRifiloCodaY.YMax;
                                                                }
                                                                else
                                                                {
                                                                    XMin5 = _pieceRifiloCodaY.XMin;
                                                                    XMax5 = _pieceRifiloCodaY.XMax;
                                                                    YMin5 = _pieceRifiloCodaY.YMin;
                                                                    YMax5 = _pieceRifiloCodaY.YMax;
                                                                }

                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // The residue list for the expansion's record number y -
                                        // nIndiceAttacco is taken at the same offset from the
                                        // chosen row's first record. Example: if the chosen row's
                                        // first record is 2, the second row of the run, with
                                        // offset 1, uses record 3's Residue list. The chosen row
                                        // must have at least as many records as the run.
                                        listTemp = _mxExec[nRigaExec[nIndexTrovato] + (y - nIndiceAttacco)].Residue;

                                        // aggiungo una riga
                                        _mxExec.Add(new MxRecord(NewMx[i],
                                            _mxExec[nRigaExec[y]],
                                            _mxExec,
                                            i,
                                            tagliana,
                                            xTemp,
                                            yTemp,
                                            AG_dSpessore,
                                            xRifilo,
                                            yRifilo,
                                            AG_sRifiloPretaglio,
                                            AG_sRifiloLongitudinale,
                                            AG_sRifiloTrasversale,
                                            AG_sRifiloZeta,
                                            AG_sSpessoreLama,
                                            _edt.AG_nRifiloCoda,
                                            nNumeroStassD,
                                            valoreDistaccoD,
                                            nNumeroStass,
                                            valoreAttaccoG,
                                            _pieceRifiloCodaX,
                                            _pieceRifiloCodaY,
                                            quoteSottoX,
                                            _pieceDumpColor,
                                            _pieceDumpEdgeColor,
                                            _pieceDumpFontColor,
                                            _pieceDumpHighlightColor,
                                            _pieceOkColor,
                                            _pieceOkEdgeColor,
                                            _pieceOkFontColor,
                                            _pieceOkHighlightColor,
                                            _pieceSolchiOkColor,
                                            _pieceSolchiOkEdgeColor,
                                            _pieceSolchiOkHighlightColor,
                                            _pieceFinestreOkColor,
                                            _pieceFinestreOkEdgeColor,
                                            _pieceFinestreOkHighlightColor,
                                            _pieceRifiliOkColor,
                                            _pieceRifiliOkEdgeColor,
                                            _pieceRifiliOkHighlightColor,
                                            listTemp));
                                    }

                                    // The run produced count records where one is expected, so
                                    // nAppo grows by count - 1. Example: three Longitudinale rows
                                    // give three records and nAppo + 2, which shifts the nRigaExec
                                    // entry of every later row by two.
                                    nAppo += nLongitudinaliAttacco - 1;
                                }
                            }
                            else
                            {
                                // Any row other than a plain Trasversale in this branch gets one
                                // record. Its predecessor is the last appended record, and
                                // listTemp is the list left by the residue search.
                                nNumeroStass = 0;
                                valoreAttaccoG = 0;
                                nNumeroStassD = 0;
                                valoreDistaccoD = 0;
                                CutType5 = NewMx[i].CutType;
                                Piece5 = _piece;
                                CalcolaTagliSucc(ref NewMx, i, ref nNumeroStassD, ref valoreDistaccoD, ref nNumeroStass,
                                    ref valoreAttaccoG);

                                var bContatoreRifilo = false;
                                var nIndexPretaglio = 0;
                                if (i > 0)
                                {
                                    for (var j = i - 1; j >= 0; j--)
                                    {
                                        if (NewMx[j].CutType == CuttingType.Pretaglio ||
                                            NewMx[j].CutType == CuttingType.LongitudinaleP ||
                                            NewMx[j].CutType == CuttingType.TrasversaleP ||
                                            NewMx[j].CutType == CuttingType.ZetaP || NewMx[j].CutType == CuttingType.WP)
                                        {
                                            if (NewMx[j].CutType == CuttingType.Pretaglio)
                                            {
                                                nIndexPretaglio = j;
                                            }

                                            bContatoreRifilo = true;
                                        }
                                    }
                                }

                                if (nNumeroStassD == nNumeroStass)
                                {
                                    switch (NewMx[i].CutType)
                                    {
                                        case CuttingType.Pretaglio:
                                        case CuttingType.TrasversaleP:
                                        case CuttingType.TrasversaleSB:
                                        case CuttingType.Trasversale:
                                        case CuttingType.W:
                                        case CuttingType.WP:
                                            // As in the other single-record paths, equal counts
                                            // take the reference from PieceOk[0] of the last
                                            // appended record, which must exist and hold at least
                                            // one piece.
                                            _pieceRifiloCodaX = _mxExec[i + nAppo - 1].PieceOk[0];
                                            XMin5 = _pieceRifiloCodaX.XMin;
                                            XMax5 = _pieceRifiloCodaX.XMax;
                                            YMin5 = _pieceRifiloCodaX.YMin;
                                            YMax5 = _pieceRifiloCodaX.YMax;
                                            break;
                                        case CuttingType.LongitudinaleP:
                                        case CuttingType.Longitudinale:
                                        case CuttingType.Zeta:
                                        case CuttingType.ZetaP:
                                            if (bContatoreRifilo && NewMx[i].CutType == CuttingType.Longitudinale)
                                            {
                                                _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                XMin5 = _pieceRifiloCodaY.XMin;
                                                XMax5 = _pieceRifiloCodaY.XMax;
                                                YMin5 = _pieceRifiloCodaY.YMin;
                                                YMax5 = _pieceRifiloCodaY.YMax;
                                            }
                                            else
                                            {
                                                _pieceRifiloCodaY = _mxExec[i + nAppo - 1].PieceOk[0];
                                                XMin5 = _pieceRifiloCodaY.XMin;
                                                XMax5 = _pieceRifiloCodaY.XMax;
                                                YMin5 = _pieceRifiloCodaY.YMin;
                                                YMax5 = _pieceRifiloCodaY.YMax;
                                            }

                                            break;
                                    }
                                }
                                else
                                {
                                    if (i > 0)
                                    {
                                        for (var j = i - 1; j >= 0; j--)
                                        {
                                            // When the counts differ, the backward search by cut
                                            // type runs again, bounded by TaglioInferiore5. In
                                            // this path predecessors are read at _mxExec[j - 1]
                                            // for both reference groups.
                                            if (TaglioInferiore5(NewMx[i].CutType, NewMx[j].CutType))
                                            {
                                                break;
                                            }

                                            if (NewMx[i].CutType == NewMx[j].CutType)
                                            {
                                                switch (NewMx[i].CutType)
                                                {
                                                    case CuttingType.Pretaglio:
                                                    case CuttingType.TrasversaleP:
                                                    case CuttingType.TrasversaleSB:
                                                    case CuttingType.Trasversale:
                                                    case CuttingType.W:
                                                    case CuttingType.WP:
                                                        if (j > 0)
                                                        {
                                                            _pieceRifiloCodaX = _mxExec[j - 1].PieceOk[0];
                                                        }
                                                        else
                                                        {
                                                            _pieceRifiloCodaX = _piece;
                                                        }

                                                        XMin5 = _pieceRifiloCodaX.XMin;
                                                        XMax5 = _pieceRifiloCodaX.XMax;
                                                        YMin5 = _pieceRifiloCodaX.YMin;
                                                        YMax5 = _pieceRifiloCodaX.YMax;
                                                        break;
                                                    case CuttingType.LongitudinaleP:
                                                    case CuttingType.Longitudinale:
                                                    case CuttingType.Zeta:
                                                    case CuttingType.ZetaP:
                                                        if (j > 0)
                                                        {
                                                            _pieceRifiloCodaY = _mxExec[j - 1].PieceOk[0];
                                                        }
                                                        else
                                                        {
                                                            _pieceRifiloCodaY = _piece;
                                                        }

                                                        if (bContatoreRifilo &&
                                                            NewMx[i].CutType == CuttingType.Longitudinale)
                                                        {
                                                            _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                            XMin5 = _pieceRifiloCodaY.XMin;
                                                            XMax5 = _pieceRifiloCodaY.XMax;
                                                            YMin5 = _pieceRifiloCodaY.YMin;
                                                            YMax5 = _pieceRifiloCodaY.YMax;
                                                        }
                                                        else
                                                        {
                                                            XMin5 = _pieceRifiloCodaY.XMin;
                                                            XMax5 = _pieceRifiloCodaY.XMax;
                                                            YMin5 = _pieceRifiloCodaY.YMin;
                                                            YMax5 = _pieceRifiloCodaY.YMax;
                                                        }

                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // aggiungo una riga
                                _mxExec.Add(new MxRecord(NewMx[i],
                                    _mxExec[i + nAppo - 1],
                                    _mxExec,
                                    i,
                                    tagliana,
                                    xTemp,
                                    yTemp,
                                    AG_dSpessore,
                                    xRifilo,
                                    yRifilo,
                                    AG_sRifiloPretaglio,
                                    AG_sRifiloLongitudinale,
                                    AG_sRifiloTrasversale,
                                    AG_sRifiloZeta,
                                    AG_sSpessoreLama,
                                    _edt.AG_nRifiloCoda,
                                    nNumeroStassD,
                                    valoreDistaccoD,
                                    nNumeroStass,
                                    valoreAttaccoG,
                                    _pieceRifiloCodaX,
                                    _pieceRifiloCodaY,
                                    quoteSottoX,
                                    _pieceDumpColor,
                                    _pieceDumpEdgeColor,
                                    _pieceDumpFontColor,
                                    _pieceDumpHighlightColor,
                                    _pieceOkColor,
                                    _pieceOkEdgeColor,
                                    _pieceOkFontColor,
                                    _pieceOkHighlightColor,
                                    _pieceSolchiOkColor,
                                    _pieceSolchiOkEdgeColor,
                                    _pieceSolchiOkHighlightColor,
                                    _pieceFinestreOkColor,
                                    _pieceFinestreOkEdgeColor,
                                    _pieceFinestreOkHighlightColor,
                                    _pieceRifiliOkColor,
                                    _pieceRifiliOkEdgeColor,
                                    _pieceRifiliOkHighlightColor,
                                    listTemp));
                            }
                        }
                    }
                    else
                    {
                        // This final branch takes a row that is not ranked above the previous row,
                        // does not repeat its type, and is not a non-P row after a P-group row. No
                        // residue is searched, and every path appends at least one record. It uses
                        // the constructor form that takes nNumeroSpostamentiX and bDisegnato
                        // instead of a residue list.
                        var quoteSottoX = 0.0;
                        // The same look-ahead as in the previous branch applies: only a
                        // TrasversaleSB row directly followed by a Zeta row gets that Zeta row's
                        // _quote.
                        if (i < NewMx.Count - 1 &&
                            NewMx[i].CutType == CuttingType.TrasversaleSB &&
                            NewMx[i + 1].CutType == CuttingType.Zeta)
                        {
                            quoteSottoX = NewMx[i + 1]._quote;
                        }

                        // xRifilo is refreshed exactly as in the previous branch, from the last
                        // Residue entry of the record at i + nAppo - 1, after a Pretaglio row or
                        // on one.
                        if (NewMx[i - 1].CutType == CuttingType.Pretaglio)
                        {
                            xRifilo = _mxExec[i + nAppo - 1].Residue[_mxExec[i + nAppo - 1].Residue.Count - 1].XMax;
                        }

                        if (NewMx[i].CutType == CuttingType.Pretaglio)
                        {
                            xRifilo = _mxExec[i + nAppo - 1].Residue[_mxExec[i + nAppo - 1].Residue.Count - 1].XMax;
                        }
                        else if (NewMx[i].CutType == CuttingType.Longitudinale ||
                                 NewMx[i].CutType == CuttingType.LongitudinaleP)
                        {
                            // For a Longitudinale-group row, yRifilo comes from the final Residue
                            // entry of the record at position i - 1.
                            yRifilo = _mxExec[i - 1].Residue[_mxExec[i - 1].Residue.Count - 1].YMin;
                        }

                        // bDisegnato is set to true and passed unchanged to every record this
                        // branch appends.
                        var bDisegnato = true;
                        switch (NewMx[i].CutType)
                        {
                            case CuttingType.Pretaglio:
                            case CuttingType.TrasversaleP:
                            case CuttingType.TrasversaleSB:
                            case CuttingType.Trasversale:
                            case CuttingType.W:
                            case CuttingType.WP:
                                if (NewMx[i].CutType == CuttingType.Pretaglio)
                                {
                                    Convert.ToDouble(AG_sRifiloPretaglio);
                                }
                                else if (NewMx[i].CutType == CuttingType.Trasversale ||
                                         NewMx[i].CutType == CuttingType.TrasversaleSB ||
                                         NewMx[i].CutType == CuttingType.TrasversaleP)
                                {
                                    Convert.ToDouble(AG_sRifiloTrasversale);
                                }
                                else if (NewMx[i].CutType == CuttingType.W || NewMx[i].CutType == CuttingType.WP)
                                {
                                    Convert.ToDouble(AG_sRifiloZeta);
                                }

                                var d1 = _mxExec[i - 1].Residue[_mxExec[i - 1].Residue.Count - 1].XMax;
                                var d2 = _mxExec[i - 1].Residue[_mxExec[i - 1].Residue.Count - 1].XMin;
                                break;
                            case CuttingType.LongitudinaleP:
                            case CuttingType.Longitudinale:
                            case CuttingType.Zeta:
                            case CuttingType.ZetaP:
                                if (NewMx[i].CutType == CuttingType.Longitudinale ||
                                    NewMx[i].CutType == CuttingType.LongitudinaleP)
                                {
                                    Convert.ToDouble(AG_sRifiloLongitudinale);
                                }
                                else if (NewMx[i].CutType == CuttingType.Zeta || NewMx[i].CutType == CuttingType.ZetaP)
                                {
                                    Convert.ToDouble(AG_sRifiloZeta);
                                }

                                var d3 = _mxExec[i - 1].Residue[_mxExec[i - 1].Residue.Count - 1].YMax;
                                var d4 = _mxExec[i - 1].Residue[_mxExec[i - 1].Residue.Count - 1].YMin;
                                break;
                        }

                        dAppo5 = NewMx[i].PrgQuote;
                        nAppo5 = NewMx[i].Rep;
                        // nNumeroSpostamentiX starts at 0 for each row. Only the expansion loop
                        // below increases it, once after each appended record. Expanded records
                        // therefore receive 0, 1, 2 and so on, while a single record receives 0.
                        var nNumeroSpostamentiX = 0;

                        // A plain Trasversale row repeats the run counting used in the previous
                        // branch, with the same result for nIndiceAttacco and the Longitudinale
                        // count.
                        if (NewMx[i].CutType == CuttingType.Trasversale)
                        {
                            var nIndiceAttacco = i;
                            var nLongitudinaliAttacco = 0;
                            for (; nIndiceAttacco >= 1; nIndiceAttacco--)
                            {
                                if (NewMx[nIndiceAttacco - 1].CutType == CuttingType.Longitudinale || nLongitudinaliAttacco >= 1)
                                {
                                    if (NewMx[nIndiceAttacco - 1].CutType != CuttingType.Longitudinale)
                                    {
                                        break;
                                    }

                                    nLongitudinaliAttacco += 1;
                                }
                            }

                            // A run of at most one Longitudinale row gives one record, with the
                            // last appended record as predecessor and a shift count of 0.
                            if (nLongitudinaliAttacco <= 1)
                            {
                                nNumeroStass = 0;
                                valoreAttaccoG = 0;
                                nNumeroStassD = 0;
                                valoreDistaccoD = 0;
                                CutType5 = NewMx[i].CutType;
                                Piece5 = _piece;
                                CalcolaTagliSucc(ref NewMx, i, ref nNumeroStassD, ref valoreDistaccoD, ref nNumeroStass,
                                    ref valoreAttaccoG);

                                var bContatoreRifilo = false;
                                var nIndexPretaglio = 0;
                                if (i > 0)
                                {
                                    for (var j = i - 1; j >= 0; j--)
                                    {
                                        if (NewMx[j].CutType == CuttingType.Pretaglio ||
                                            NewMx[j].CutType == CuttingType.LongitudinaleP ||
                                            NewMx[j].CutType == CuttingType.TrasversaleP ||
                                            NewMx[j].CutType == CuttingType.ZetaP || NewMx[j].CutType == CuttingType.WP)
                                        {
                                            if (NewMx[j].CutType == CuttingType.Pretaglio)
                                            {
                                                nIndexPretaglio = j;
                                            }

                                            bContatoreRifilo = true;
                                        }
                                    }
                                }

                                if (nNumeroStassD == nNumeroStass)
                                {
                                    switch (NewMx[i].CutType)
                                    {
                                        case CuttingType.Pretaglio:
                                        case CuttingType.TrasversaleP:
                                        case CuttingType.TrasversaleSB:
                                        case CuttingType.Trasversale:
                                        case CuttingType.W:
                                        case CuttingType.WP:
                                            _pieceRifiloCodaX = _mxExec[i + nAppo - 1].PieceOk[0];
                                            XMin5 = _pieceRifiloCodaX.XMin;
                                            XMax5 = _pieceRifiloCodaX.XMax;
                                            YMin5 = _pieceRifiloCodaX.YMin;
                                            YMax5 = _pieceRifiloCodaX.YMax;
                                            break;
                                        case CuttingType.LongitudinaleP:
                                        case CuttingType.Longitudinale:
                                        case CuttingType.Zeta:
                                        case CuttingType.ZetaP:
                                            if (bContatoreRifilo && NewMx[i].CutType == CuttingType.Longitudinale)
                                            {
                                                _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                XMin5 = _pieceRifiloCodaY.XMin;
                                                XMax5 = _pieceRifiloCodaY.XMax;
                                                YMin5 = _pieceRifiloCodaY.YMin;
                                                YMax5 = _pieceRifiloCodaY.YMax;
                                            }
                                            else
                                            {
                                                _pieceRifiloCodaY = _mxExec[i + nAppo - 1].PieceOk[0];
                                                XMin5 = _pieceRifiloCodaY.XMin;
                                                XMax5 = _pieceRifiloCodaY.XMax;
                                                YMin5 = _pieceRifiloCodaY.YMin;
                                                YMax5 = _pieceRifiloCodaY.YMax;
                                            }

                                            break;
                                    }
                                }
                                else
                                {
                                    if (i > 0)
                                    {
                                        for (var j = i - 1; j >= 0; j--)
                                        {
                                            // The backward search ends at the first row where
                                            // TaglioInferiore5(current, earlier) is true.
                                            // Same-type rows before that point overwrite the
                                            // reference, so the farthest one back wins.
                                            if (TaglioInferiore5(NewMx[i].CutType, NewMx[j].CutType))
                                            {
                                                break;
                                            }

                                            if (NewMx[i].CutType == NewMx[j].CutType)
                                            {
                                                switch (NewMx[i].CutType)
                                                {
                                                    case CuttingType.Pretaglio:
                                                    case CuttingType.TrasversaleP:
                                                    case CuttingType.TrasversaleSB:
                                                    case CuttingType.Trasversale:
                                                    case CuttingType.W:
                                                    case CuttingType.WP:
                                                        if (j > 0)
                                                        {
                                                            _pieceRifiloCodaX = _mxExec[j - 1].PieceOk[0];
                                                        }
                                                        else
                                                        {
                                                            _pieceRifiloCodaX = _piece;
                                                        }

                                                        XMin5 = _pieceRifiloCodaX.XMin;
                                                        XMax5 = _pieceRifiloCodaX.XMax;
                                                        YMin5 = _pieceRifiloCodaX.YMin;
                                                        YMax5 = _pieceRifiloCodaX.YMax;
                                                        break;
                                                    case CuttingType.LongitudinaleP:
                                                    case CuttingType.Longitudinale:
                                                    case CuttingType.Zeta:
                                                    case CuttingType.ZetaP:
                                                        if (j > 0)
                                                        {
                                                            _pieceRifiloCodaY = _mxExec[j - 1].PieceOk[0];
                                                        }
                                                        else
                                                        {
                                                            _pieceRifiloCodaY = _piece;
                                                        }

                                                        if (bContatoreRifilo &&
                                                            NewMx[i].CutType == CuttingType.Longitudinale)
                                                        {
                                                            _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                            XMin5 = _pieceRifiloCodaY.XMin;
                                                            XMax5 = _pieceRifiloCodaY.XMax;
                                                            YMin5 = _pieceRifiloCodaY.YMin;
                                                            YMax5 = _pieceRifiloCodaY.YMax;
                                                        }
                                                        else
                                                        {
                                                            XMin5 = _pieceRifiloCodaY.XMin;
                                                            XMax5 = _pieceRifiloCodaY.XMax;
                                                            YMin5 = _pieceRifiloCodaY.YMin;
                                                            YMax5 = _pieceRifiloCodaY.YMax;
                                                        }

                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // aggiungo una riga
                                _mxExec.Add(new MxRecord(NewMx[i],
                                    _mxExec[i + nAppo - 1],
                                    _mxExec,
                                    i,
                                    nNumeroSpostamentiX,
                                    tagliana,
                                    xTemp,
                                    yTemp,
                                    AG_dSpessore,
                                    xRifilo,
                                    yRifilo,
                                    AG_sRifiloPretaglio,
                                    AG_sRifiloLongitudinale,
                                    AG_sRifiloTrasversale,
                                    AG_sRifiloZeta,
                                    AG_sSpessoreLama,
                                    _edt.AG_nRifiloCoda,
                                    nNumeroStassD,
                                    valoreDistaccoD,
                                    nNumeroStass,
                                    valoreAttaccoG,
                                    _pieceRifiloCodaX,
                                    _pieceRifiloCodaY,
                                    quoteSottoX,
                                    _pieceDumpColor,
                                    _pieceDumpEdgeColor,
                                    _pieceDumpFontColor,
                                    _pieceDumpHighlightColor,
                                    _pieceOkColor,
                                    _pieceOkEdgeColor,
                                    _pieceOkFontColor,
                                    _pieceOkHighlightColor,
                                    _pieceSolchiOkColor,
                                    _pieceSolchiOkEdgeColor,
                                    _pieceSolchiOkHighlightColor,
                                    _pieceFinestreOkColor,
                                    _pieceFinestreOkEdgeColor,
                                    _pieceFinestreOkHighlightColor,
                                    _pieceRifiliOkColor,
                                    _pieceRifiliOkEdgeColor,
                                    _pieceRifiliOkHighlightColor,
                                    bDisegnato));
                            }
                            else
                            {
                                // ripeti is false for the first record of the expansion and true
                                // for every later one, because it is set after each Add. Together
                                // with nNumeroSpostamentiX it is passed to each record. Example:
                                // three Longitudinale rows give the pairs (false, 0), (true, 1)
                                // and (true, 2).
                                var ripeti = false;
                                // This branch's expansion loop appends one record per
                                // Longitudinale row of the run. Each continues from that row's
                                // first record, which is found through nRigaExec[y].
                                for (int x = nIndiceAttacco + nLongitudinaliAttacco, y = nIndiceAttacco;
                                    y < x;
                                    y++)
                                {
                                    // INIZIO CALCOLO ATTACCO/DISTAZCO SUL PEZZO CORRENTE E RESIDUI SU PEZZI PRECEDENTI
                                    nNumeroStass = 0;
                                    valoreAttaccoG = 0;
                                    nNumeroStassD = 0;
                                    valoreDistaccoD = 0;
                                    CutType5 = NewMx[i].CutType;
                                    Piece5 = _piece;
                                    CalcolaTagliSucc(ref NewMx, i, ref nNumeroStassD, ref valoreDistaccoD,
                                        ref nNumeroStass,
                                        ref valoreAttaccoG);

                                    var bContatoreRifilo = false;
                                    var nIndexPretaglio = 0;
                                    if (y > 0)
                                    {
                                        for (var j = i - 1; j >= 0; j--)
                                        {
                                            if (NewMx[j].CutType == CuttingType.Pretaglio ||
                                                NewMx[j].CutType == CuttingType.LongitudinaleP ||
                                                NewMx[j].CutType == CuttingType.TrasversaleP ||
                                                NewMx[j].CutType == CuttingType.ZetaP ||
                                                NewMx[j].CutType == CuttingType.WP)
                                            {
                                                if (NewMx[j].CutType == CuttingType.Pretaglio)
                                                {
                                                    nIndexPretaglio = j;
                                                }

                                                bContatoreRifilo = true;
                                            }
                                        }
                                    }

                                    if (nNumeroStassD == nNumeroStass)
                                    {
                                        switch (NewMx[i].CutType)
                                        {
                                            case CuttingType.Pretaglio:
                                            case CuttingType.TrasversaleP:
                                            case CuttingType.TrasversaleSB:
                                            case CuttingType.Trasversale:
                                            case CuttingType.W:
                                            case CuttingType.WP:
                                                // For the _pieceRifiloCodaX group, the reference is
                                                // PieceOk[0] of the first record of Longitudinale
                                                // row y.
                                                _pieceRifiloCodaX = _mxExec[nRigaExec[y]].PieceOk[0];
                                                XMin5 = _pieceRifiloCodaX.XMin;
                                                XMax5 = _pieceRifiloCodaX.XMax;
                                                YMin5 = _pieceRifiloCodaX.YMin;
                                                YMax5 = _pieceRifiloCodaX.YMax;
                                                break;
                                            case CuttingType.LongitudinaleP:
                                            case CuttingType.Longitudinale:
                                            case CuttingType.Zeta:
                                            case CuttingType.ZetaP:
                                                if (bContatoreRifilo && NewMx[y].CutType == CuttingType.Longitudinale)
                                                {
                                                    _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                    XMin5 = _pieceRifiloCodaY.XMin;
                                                    XMax5 = _pieceRifiloCodaY.XMax;
                                                    YMin5 = _pieceRifiloCodaY.YMin;
                                                    YMax5 = _pieceRifiloCodaY.YMax;
                                                }
                                                else
                                                {
                                                    _pieceRifiloCodaY = _mxExec[y].PieceOk[0];
                                                    XMin5 = _pieceRifiloCodaY.XMin;
                                                    XMax5 = _pieceRifiloCodaY.XMax;
                                                    YMin5 = _pieceRifiloCodaY.YMin;
                                                    YMax5 = _pieceRifiloCodaY.YMax;
                                                }

                                                break;
                                        }
                                    }
                                    else
                                    {
                                        if (i > 0)
                                        {
                                            for (var j = i - 1; j >= 0; j--)
                                            {
                                                if (TaglioInferiore5(NewMx[i].CutType, NewMx[j].CutType))
                                                {
                                                    break;
                                                }

                                                if (NewMx[i].CutType == NewMx[j].CutType)
                                                {
                                                    switch (NewMx[i].CutType)
                                                    {
                                                        case CuttingType.Pretaglio:
                                                        case CuttingType.TrasversaleP:
                                                        case CuttingType.TrasversaleSB:
                                                        case CuttingType.Trasversale:
                                                        case CuttingType.W:
                                                        case CuttingType.WP:
                                                            if (j > 0)
                                                            {
                                                                // A match at j takes PieceOk[0] of the record just
                                                                // before row j's first record. A match on row 0
                                                                // falls back to the whole piece.
                                                                _pieceRifiloCodaX = _mxExec[nRigaExec[j] - 1].PieceOk[0];
                                                            }
                                                            else
                                                            {
                                                                _pieceRifiloCodaX = _piece;
                                                            }

                                                            XMin5 = _pieceRifiloCodaX.XMin;
                                                            XMax5 = _pieceRifiloCodaX.XMax;
                                                            YMin5 = _pieceRifiloCodaX.YMin;
                                                            YMax5 = _pieceRifiloCodaX.YMax;
                                                            break;
                                                        case CuttingType.LongitudinaleP:
                                                        case CuttingType.Longitudinale:
                                                        case CuttingType.Zeta:
                                                        case CuttingType.ZetaP:
                                                            if (j > 0)
                                                            {
                                                                _pieceRifiloCodaY = _mxExec[j - 1].PieceOk[0];
                                                            }
                                                            else
                                                            {
                                                                _pieceRifiloCodaY = _piece;
                                                            }

                                                            if (bContatoreRifilo &&
                                                                NewMx[i].CutType == CuttingType.Longitudinale)
                                                            {
                                                                _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                                XMin5 = _pieceRifiloCodaY.XMin;
                                                                XMax5 = _pieceRifiloCodaY.XMax;
                                                                YMin5 = _pieceRifiloCodaY.YMin;
                                                                YMax5 = _pieceRifiloCodaY.YMax;
                                                            }
                                                            else
                                                            {
                                                                XMin5 = _pieceRifiloCodaY.XMin;
                                                                XMax5 = _pieceRifiloCodaY.XMax;
                                                                YMin5 = _pieceRifiloCodaY.YMin;
                                                                YMax5 = _pieceRifiloCodaY.YMax;
                                                            }

                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // aggiungo una riga
                                    _mxExec.Add(new MxRecord(NewMx[i],
                                        _mxExec[nRigaExec[y]],
                                        _mxExec,
                                        i,
                                        nNumeroSpostamentiX,
                                        tagliana,
                                        xTemp,
                                        yTemp,
                                        AG_dSpessore,
                                        xRifilo,
                                        yRifilo,
                                        ripeti,
                                        AG_sRifiloPretaglio,
                                        AG_sRifiloLongitudinale,
                                        AG_sRifiloTrasversale,
                                        AG_sRifiloZeta,
                                        AG_sSpessoreLama,
                                        _edt.AG_nRifiloCoda,
                                        nNumeroStassD,
                                        valoreDistaccoD,
                                        nNumeroStass,
                                        valoreAttaccoG,
                                        _pieceRifiloCodaX,
                                        _pieceRifiloCodaY,
                                        quoteSottoX,
                                        _pieceDumpColor,
                                        _pieceDumpEdgeColor,
                                        _pieceDumpFontColor,
                                        _pieceDumpHighlightColor,
                                        _pieceOkColor,
                                        _pieceOkEdgeColor,
                                        _pieceOkFontColor,
                                        _pieceOkHighlightColor,
                                        _pieceSolchiOkColor,
                                        _pieceSolchiOkEdgeColor,
                                        _pieceSolchiOkHighlightColor,
                                        _pieceFinestreOkColor,
                                        _pieceFinestreOkEdgeColor,
                                        _pieceFinestreOkHighlightColor,
                                        _pieceRifiliOkColor,
                                        _pieceRifiliOkEdgeColor,
                                        _pieceRifiliOkHighlightColor,
                                        bDisegnato));

                                    // These are updated only after the Add, so the first expanded
                                    // record is the only one passed ripeti false and a shift count
                                    // of 0.
                                    ripeti = true;
                                    nNumeroSpostamentiX++;
                                }

                                // This is the same nAppo update as in the other expansion. The
                                // extra count - 1 records shift the nRigaExec entries of all later
                                // rows.
                                nAppo += nLongitudinaliAttacco - 1;
                            }
                        }
                        else
                        {
                            // Every row of this branch that does not expand gets one record. It
                            // goes through CalcolaTagliSucc, the P-group scan and the reference
                            // choice as in the other single-record paths.
                            nNumeroStass = 0;
                            valoreAttaccoG = 0;
                            nNumeroStassD = 0;
                            valoreDistaccoD = 0;
                            CutType5 = NewMx[i].CutType;
                            Piece5 = _piece;
                            CalcolaTagliSucc(ref NewMx, i, ref nNumeroStassD, ref valoreDistaccoD, ref nNumeroStass,
                                ref valoreAttaccoG);

                            var bContatoreRifilo = false;
                            var nIndexPretaglio = 0;
                            if (i > 0)
                            {
                                for (var j = i - 1; j >= 0; j--)
                                {
                                    if (NewMx[j].CutType == CuttingType.Pretaglio ||
                                        NewMx[j].CutType == CuttingType.LongitudinaleP ||
                                        NewMx[j].CutType == CuttingType.TrasversaleP ||
                                        NewMx[j].CutType == CuttingType.ZetaP || NewMx[j].CutType == CuttingType.WP)
                                    {
                                        if (NewMx[j].CutType == CuttingType.Pretaglio)
                                        {
                                            nIndexPretaglio = j;
                                        }

                                        bContatoreRifilo = true;
                                    }
                                }
                            }

                            if (nNumeroStassD == nNumeroStass)
                            {
                                switch (NewMx[i].CutType)
                                {
                                    case CuttingType.Pretaglio:
                                    case CuttingType.TrasversaleP:
                                    case CuttingType.TrasversaleSB:
                                    case CuttingType.Trasversale:
                                    case CuttingType.W:
                                    case CuttingType.WP:
                                        // With equal counts, the reference is PieceOk[0] of the
                                        // last appended record. The PieceOk list must hold at
                                        // least one piece, or the index throws.
                                        _pieceRifiloCodaX = _mxExec[i + nAppo - 1].PieceOk[0];
                                        XMin5 = _pieceRifiloCodaX.XMin;
                                        XMax5 = _pieceRifiloCodaX.XMax;
                                        YMin5 = _pieceRifiloCodaX.YMin;
                                        YMax5 = _pieceRifiloCodaX.YMax;
                                        break;
                                    case CuttingType.LongitudinaleP:
                                    case CuttingType.Longitudinale:
                                    case CuttingType.Zeta:
                                    case CuttingType.ZetaP:
                                        if (bContatoreRifilo && NewMx[i].CutType == CuttingType.Longitudinale)
                                        {
                                            _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                            XMin5 = _pieceRifiloCodaY.XMin;
                                            XMax5 = _pieceRifiloCodaY.XMax;
                                            YMin5 = _pieceRifiloCodaY.YMin;
                                            YMax5 = _pieceRifiloCodaY.YMax;
                                        }
                                        else
                                        {
                                            _pieceRifiloCodaY = _mxExec[i + nAppo - 1].PieceOk[0];
                                            XMin5 = _pieceRifiloCodaY.XMin;
                                            XMax5 = _pieceRifiloCodaY.XMax;
                                            YMin5 = _pieceRifiloCodaY.YMin;
                                            YMax5 = _pieceRifiloCodaY.YMax;
                                        }

                                        break;
                                }
                            }
                            else
                            {
                                if (i > 0)
                                {
                                    for (var j = i - 1; j >= 0; j--)
                                    {
                                        // The backward search is bounded by TaglioInferiore5. The
                                        // farthest same-type row met before the stop provides the
                                        // predecessor-based reference, and without any match the
                                        // previous reference is kept.
                                        if (TaglioInferiore5(NewMx[i].CutType, NewMx[j].CutType))
                                        {
                                            break;
                                        }

                                        if (NewMx[i].CutType == NewMx[j].CutType)
                                        {
                                            switch (NewMx[i].CutType)
                                            {
                                                case CuttingType.Pretaglio:
                                                case CuttingType.TrasversaleP:
                                                case CuttingType.TrasversaleSB:
                                                case CuttingType.Trasversale:
                                                case CuttingType.W:
                                                case CuttingType.WP:
                                                    if (j > 0)
                                                    {
                                                        _pieceRifiloCodaX = _mxExec[j - 1].PieceOk[0];
                                                    }
                                                    else
                                                    {
                                                        _pieceRifiloCodaX = _piece;
                                                    }

                                                    XMin5 = _pieceRifiloCodaX.XMin;
                                                    XMax5 = _pieceRifiloCodaX.XMax;
                                                    YMin5 = _pieceRifiloCodaX.YMin;
                                                    YMax5 = _pieceRifiloCodaX.YMax;
                                                    break;
                                                case CuttingType.LongitudinaleP:
                                                case CuttingType.Longitudinale:
                                                case CuttingType.Zeta:
                                                case CuttingType.ZetaP:
                                                    if (j > 0)
                                                    {
                                                        _pieceRifiloCodaY = _mxExec[j - 1].PieceOk[0];
                                                    }
                                                    else
                                                    {
                                                        _pieceRifiloCodaY = _piece;
                                                    }

                                                    if (bContatoreRifilo &&
                                                        NewMx[i].CutType == CuttingType.Longitudinale)
                                                    {
                                                        _pieceRifiloCodaY = _mxExec[nIndexPretaglio].PieceOk[0];
                                                        XMin5 = _pieceRifiloCodaY.XMin;
                                                        XMax5 = _pieceRifiloCodaY.XMax;
                                                        YMin5 = _pieceRifiloCodaY.YMin;
                                                        YMax5 = _pieceRifiloCodaY.YMax;
                                                    }
                                                    else
                                                    {
                                                        XMin5 = _pieceRifiloCodaY.XMin;
                                                        XMax5 = _pieceRifiloCodaY.XMax;
                                                        YMin5 = _pieceRifiloCodaY.YMin;
                                                        YMax5 = _pieceRifiloCodaY.YMax;
                                                    }

                                                    break;
                                            }
                                        }
                                    }
                                }
                            }

                            // aggiungo una riga
                            _mxExec.Add(new MxRecord(NewMx[i],
                                _mxExec[i + nAppo - 1],
                                _mxExec,
                                i,
                                nNumeroSpostamentiX,
                                tagliana,
                                xTemp,
                                yTemp,
                                AG_dSpessore,
                                xRifilo,
                                yRifilo,
                                AG_sRifiloPretaglio,
                                AG_sRifiloLongitudinale,
                                AG_sRifiloTrasversale,
                                AG_sRifiloZeta,
                                AG_sSpessoreLama,
                                _edt.AG_nRifiloCoda,
                                nNumeroStassD,
                                valoreDistaccoD,
                                nNumeroStass,
                                valoreAttaccoG,
                                _pieceRifiloCodaX,
                                _pieceRifiloCodaY,
                                quoteSottoX,
                                _pieceDumpColor,
                                _pieceDumpEdgeColor,
                                _pieceDumpFontColor,
                                _pieceDumpHighlightColor,
                                _pieceOkColor,
                                _pieceOkEdgeColor,
                                _pieceOkFontColor,
                                _pieceOkHighlightColor,
                                _pieceSolchiOkColor,
                                _pieceSolchiOkEdgeColor,
                                _pieceSolchiOkHighlightColor,
                                _pieceFinestreOkColor,
                                _pieceFinestreOkEdgeColor,
                                _pieceFinestreOkHighlightColor,
                                _pieceRifiliOkColor,
                                _pieceRifiliOkEdgeColor,
                                _pieceRifiliOkHighlightColor,
                                bDisegnato));
                        }
                    }

                    // At the end of each row, a cut resets every lower label level to 1 and stores
                    // its own Rep for the next row of the same level. Example: a Pretaglio with
                    // Rep 2 resets nl, nx, ny and nz to 1 and sets ntp to 2, so the next Pretaglio
                    // moves nt from 1 to 3.
                    if (NewMx[i].CutType == CuttingType.Pretaglio)
                    {
                        nl = 1;
                        nx = 1;
                        ny = 1;
                        nz = 1;
                        ntp = NewMx[i].Rep;
                    }
                    else if (NewMx[i].CutType == CuttingType.Longitudinale ||
                             NewMx[i].CutType == CuttingType.LongitudinaleP)
                    {
                        nx = 1;
                        ny = 1;
                        nz = 1;
                        // A Longitudinale-group row resets the Trasversale, Zeta and W levels and
                        // stores its Rep in nlp. The next Longitudinale row adds that Rep to nl.
                        nlp = NewMx[i].Rep;
                    }
                    else if (NewMx[i].CutType == CuttingType.Trasversale ||
                             NewMx[i].CutType == CuttingType.TrasversaleSB ||
                             NewMx[i].CutType == CuttingType.TrasversaleP)
                    {
                        ny = 1;
                        nz = 1;
                        // A Trasversale-group row resets the Zeta and W levels and stores its Rep
                        // in ntt for the next row of its group.
                        ntt = NewMx[i].Rep;
                    }
                    else if (NewMx[i].CutType == CuttingType.Zeta || NewMx[i].CutType == CuttingType.ZetaP)
                    {
                        nz = 1;
                        // A Zeta-group row resets only the W level and stores its Rep in nzz,
                        // which the next Zeta row adds to ny.
                        nzz = NewMx[i].Rep;
                    }
                    else if (NewMx[i].CutType == CuttingType.W || NewMx[i].CutType == CuttingType.WP)
                    {
                        // W has no stored Rep: nz grows right away by this row's Rep, so the next
                        // W label uses the new value. Example: W rows with Rep 2 and then Rep 1
                        // get nz 1 and nz 3.
                        nz = nz + NewMx[i].Rep;
                    }

                    // RifiloAZero records whether this row belongs to the P group. It is
                    // overwritten at the end of every row and read only at the top of the next
                    // iteration.
                    if (NewMx[i].CutType == CuttingType.Pretaglio ||
                        NewMx[i].CutType == CuttingType.LongitudinaleP ||
                        NewMx[i].CutType == CuttingType.TrasversaleP ||
                        NewMx[i].CutType == CuttingType.ZetaP || NewMx[i].CutType == CuttingType.WP)
                    {
                        RifiloAZero = true;

                    }
                    else
                    {
                        RifiloAZero = false;
                    }
                }

                // Invalidate queues a repaint of the OpenGL control once every row has been
                // processed. It is not reached when an exception stops the build.
                ctrOGL.Invalidate();

                // This flag is set last, after the repaint request, so the list counts as loaded
                // only when every row of NewMx was processed without an exception.
                _mxLoaded = true;
            }
            catch (Exception ex)
            {
                // errore
                Funzioni.ScriveDebug("MainPreview",
                    1,
                    0,
                    "ReceiveMxExec-" + ex.Message + ex.StackTrace,
                    "",
                    "",
                    0,
                    _edt.BeamMainForm1.AG_sLingua,
                    false);
            }
        }
    }
}
