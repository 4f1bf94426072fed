/*
 * Reads panel sizes out of an XML file and keeps the piece codes stored in the cut grid's labels
 * in line with the computed layout and the piece list AG_aPezzi. Each grdTagli row but the last
 * carries, in Cells[3].Tag, a string of semicolon-terminated triples whose second field is a piece
 * ID from the layout records in _mxExec. RicreaEtichette rebuilds a row's triples from the pieces
 * of the record tied to that row, and VerificaEtichette renames one code across all rows.
 * VerificaEtichetteDoppie merges same-size list entries and gives new P codes to layout pieces
 * that no list entry fits. Each method catches its own exceptions and logs them through
 * ScriveDebug, so a failure stops the remaining work without reaching the caller.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Xml;

namespace BeamBoard
{
    /// <summary>
    /// Descrizione di riepilogo per Editor.
    /// </summary>
    public partial class Editor : UserControl
    {
        #region "Varie"

        // LEGGE DIMENSIONE DA XML DI PANNELLO DA LAMINATO
        public void LeggePannelloXmlDim(string sPannelloXml, ref string sDimL5, ref string sDimH5, ref string sDimS5, ref string sNumPann5, ref string sRipet5)
        {
            // Any exception from loading or parsing ends the scan. Ref values assigned before it
            // keep their new text, and the others keep what the caller passed in.
            try
            {
                XmlDocument xEleBase = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities that the
                // document references.
                xEleBase.XmlResolver = null;
                xEleBase.Load(sPannelloXml);
                XmlElement root = xEleBase.DocumentElement;

                int n_pos1 = 0;
                int n_pos2 = 0;
                string s_validNode = "";
                // Only direct children of the root are visited. Other names fall to the default
                // case, and a repeated DIM or DATA node overwrites values taken from an earlier
                // one.
                foreach (XmlNode xNod in root)
                {
                    switch (xNod.Name)
                    {
                        case "DIM":
                            {
                                // Values are cut out of the node's serialized text rather than
                                // read as attributes: the first occurrence of the pattern is
                                // found, then the text up to the next double quote is taken. For
                                // <DIM L="1200" H="800" T="18"/>, the text after L=" starts 1200"
                                // and the quote is 4 characters on, so sDimL5 becomes "1200".
                                n_pos1 = xNod.OuterXml.IndexOf("L=\"");
                                // If the pattern or its closing quote is missing, sDimL5 keeps the
                                // value it came in with. The same holds for H into sDimH5 and T
                                // into sDimS5.
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "L=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { sDimL5 = xNod.OuterXml.Substring(n_pos1 + "L=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("H=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "H=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { sDimH5 = xNod.OuterXml.Substring(n_pos1 + "H=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("T=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "T=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { sDimS5 = xNod.OuterXml.Substring(n_pos1 + "T=\"".Length, n_pos2); } }
                                break;
                            }
                        case "DATA":
                            {
                                n_pos1 = xNod.OuterXml.IndexOf("NumRepPan=\"");
                                // NumRepPan goes to sNumPann5 by way of s_validNode, and is left
                                // alone when absent.
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "NumRepPan=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { s_validNode = xNod.OuterXml.Substring(n_pos1 + "NumRepPan=\"".Length, n_pos2); sNumPann5 = s_validNode; } }
                                // The text Rep=" does not occur inside NumRepPan=" or RepCuts=",
                                // since both names go on past Rep, so this finds only an attribute
                                // whose name ends in Rep; its value goes to sRipet5.
                                n_pos1 = xNod.OuterXml.IndexOf("Rep=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "Rep=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { s_validNode = xNod.OuterXml.Substring(n_pos1 + "Rep=\"".Length, n_pos2); sRipet5 = s_validNode; } }
                                n_pos1 = xNod.OuterXml.IndexOf("CutSpeed=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "CutSpeed=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "CutSpeed=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("StripesSeq=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "StripesSeq=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "StripesSeq=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("NoOverlap=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "NoOverlap=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "NoOverlap=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("RearTrim=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "RearTrim=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "RearTrim=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("RepCuts=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "RepCuts=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "RepCuts=\"".Length, n_pos2); } }
                                break;
                            }
                        case "DIMTRIMS":
                            {
                                n_pos1 = xNod.OuterXml.IndexOf("PreCut=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "PreCut=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "PreCut=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("LongCut=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "LongCut=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "LongCut=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("TransvCut=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "TransvCut=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "TransvCut=\"".Length, n_pos2); } }
                                n_pos1 = xNod.OuterXml.IndexOf("ZCut=\"");
                                if (n_pos1 >= 0) { n_pos2 = xNod.OuterXml.Substring(n_pos1 + "ZCut=\"".Length).IndexOf("\""); if (n_pos2 >= 0) { string s_v = xNod.OuterXml.Substring(n_pos1 + "ZCut=\"".Length, n_pos2); } }
                                break;
                            }
                        default: { break; }
                    }
                }
            }
            catch (System.Exception err)
            {
                // The log entry holds the method name, the exception message and its stack trace;
                // nothing is rethrown, so the caller cannot tell that reading failed.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "LeggePannelloXmlDim-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }

        // RIGENERA ETICHETTE CON CODICI PEZZI
        public void RicreaEtichette()
        {
            try
            {
                // The final grid row is never visited, here and in every label loop below.
                for (int n = 0; n < grdTagli.Rows.Count - 1; n++)
                {
                    if (grdTagli.Rows[n].Cells[3].Tag != null)
                    {
                        string sCod = grdTagli.Rows[n].Cells[3].Tag.ToString();
                        // The tag is a run of semicolon-terminated triples such as
                        // "P3;17;x;P3;18;x;". Only the first triple's first and third fields are
                        // reused when the row is rebuilt.
                        string[] vCod = sCod.Split(';');
                        if (sCod != "")
                        {
                            // Rows are tied to records by AG_nIndiceTagli equal to the row index.
                            // If several records carry the same index, the last one wins, because
                            // each match clears the tag first.
                            foreach (MxRecord mx in prev._mxExec)
                            {
                                if (mx.AG_nIndiceTagli == n)
                                {
                                    // vCod was split from the old text, so clearing the tag does
                                    // not affect the rebuild. A matching record with an empty
                                    // PieceOk leaves the row with an empty tag.
                                    grdTagli.Rows[n].Cells[3].Tag = "";
                                    foreach (Piece pz in mx.PieceOk)
                                    {
                                        // Each piece gets one triple made of the old first code
                                        // and third field with the piece's own _sID: old
                                        // "P3;17;x;" with pieces 17 and 21 gives
                                        // "P3;17;x;P3;21;x;". A tag with fewer than three fields
                                        // throws here, and the catch then skips all later rows.
                                        grdTagli.Rows[n].Cells[3].Tag += vCod[0] + ";" + pz._sID + ";" + vCod[2] + ";";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "RicreaEtichette-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
        #endregion

        #region "Sostituisce"
        /// <summary>
        /// Replaces the code field of every triple equal to sCodice with sCodiceNew in all visited
        /// rows, and leaves IDs, third fields and rows without a match untouched. The comparison is
        /// ordinal string equality, so case and spacing must agree exactly.
        /// </summary>
        public void VerificaEtichette(string sCodice, string sCodiceNew)
        {
            try
            {
                for (int n = 0; n < grdTagli.Rows.Count - 1; n++)
                {
                    if (grdTagli.Rows[n].Cells[3].Tag != null)
                    {
                        string sCod = grdTagli.Rows[n].Cells[3].Tag.ToString();
                        string[] vCod = sCod.Split(';');
                        if (sCod != "")
                        {
                            // Split on a tag ending in a semicolon yields one trailing empty
                            // element, so integer division still counts triples: "P1;5;a;P2;6;b;"
                            // gives 7 elements and 2 triples. Any fields after the last full
                            // triple are dropped when the string is rebuilt.
                            int nNumPz = vCod.Length / 3;
                            bool bModificato = false;
                            sCod = "";
                            for (int nP = 0; nP < nNumPz; nP++)
                            {
                                // Every rebuilt triple ends in a semicolon, so the tag splits the
                                // same way on the next pass.
                                if (vCod[nP * 3 + 0] == sCodice) { sCod += sCodiceNew + ";" + vCod[1 + nP * 3] + ";" + vCod[2 + nP * 3] + ";"; bModificato = true; }
                                else { sCod += vCod[nP * 3 + 0] + ";" + vCod[1 + nP * 3] + ";" + vCod[2 + nP * 3] + ";"; }
                            }
                            // Only rows where a code was replaced are written back; the others
                            // keep their original tag.
                            if (bModificato)
                            {
                                grdTagli.Rows[n].Cells[3].Tag = sCod;
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "VerificaEtichette-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
        #endregion

        #region VerificaEtichetteDoppie
        /// <summary>
        /// Returns true when AG_aPezzi was changed, either by dropping a duplicate entry or by
        /// adding a new P entry. Labels in the grid tags and in the records of
        /// BeamMainForm1._edt.prev._mxExec are updated along the way, in three passes: the highest
        /// P number, duplicate merging, then new codes for unmatched pieces.
        /// </summary>
        public bool VerificaEtichetteDoppie()
        {
            bool bRitorno = false;
            try
            {
                // pzProgr_max ends as the largest number among codes made of P and an integer: P3,
                // P7 and X1 give 7. Codes not starting with P, or with a non-numeric tail such as
                // P7A, are skipped.
                int pzProgr_max = 0;
                if (AG_aPezzi != null && AG_aPezzi.Count >= 1)
                {
                    for (int i = 0; i < AG_aPezzi.Count; i++)
                    {
                        string s_code = ((stPezzo)AG_aPezzi[i]).AG_sCodice;
                        int n_progr = 0;
                        // An empty code throws on s_code[0], and that ends the whole method
                        // through the catch.
                        if (s_code[0] == 'P')
                        {

                            if ((int.TryParse(s_code.Substring(1), out n_progr)) && n_progr > pzProgr_max) pzProgr_max = n_progr;
                        }
                    }
                }

                // Duplicate pass: for each P-numbered entry, later P-numbered entries with the
                // same length and height, in either orientation, are merged into it.
                if (AG_aPezzi != null && AG_aPezzi.Count >= 1)
                {
                    // SCORRE LE LISTE PEZZI CERCANDO PEZZI DOPPI
                    for (int nIndPz = 0; nIndPz < AG_aPezzi.Count; nIndPz++)
                    {
                        stPezzo st = (stPezzo)AG_aPezzi[nIndPz];
                        string s_code = st.AG_sCodice;
                        bool bDaPrendere = false;
                        int pzProgr = 0;
                        if (s_code[0] == 'P')
                        {

                            if ((int.TryParse(s_code.Substring(1), out pzProgr))) bDaPrendere = true;
                        }
                        if (bDaPrendere)
                        {
                            // The inner index runs down from the end, so RemoveAt on nIndPz2
                            // leaves unchanged both the positions still to visit and the position
                            // of st.
                            for (int nIndPz2 = AG_aPezzi.Count - 1; nIndPz2 >= nIndPz + 1; nIndPz2--)
                            {
                                stPezzo st2 = (stPezzo)AG_aPezzi[nIndPz2];
                                s_code = st2.AG_sCodice;
                                bDaPrendere = false;
                                int pzProgr2 = 0;
                                if (s_code[0] == 'P')
                                {

                                    if ((int.TryParse(s_code.Substring(1), out pzProgr2))) bDaPrendere = true;
                                }
                                if (bDaPrendere)
                                {
                                    // Sizes are compared here as raw strings, so "600" and "600.0"
                                    // count as different, while the grid check below compares
                                    // rounded numbers.
                                    if ((st.AG_sLunghezza == st2.AG_sLunghezza && st.AG_sAltezza == st2.AG_sAltezza) ||
                                        (st.AG_sLunghezza == st2.AG_sAltezza && st.AG_sAltezza == st2.AG_sLunghezza))
                                    {
                                        // bValidMod is set by the first recoded triple and stays
                                        // true for all later rows, which are then rewritten with
                                        // their rebuilt text.
                                        bool bValidMod = false;
                                        for (int grdRow = 0; grdRow < grdTagli.Rows.Count - 1; grdRow++)
                                        {
                                            if (grdTagli.Rows[grdRow].Cells[3].Tag != null)
                                            {

                                                string sCod = grdTagli.Rows[grdRow].Cells[3].Tag.ToString();
                                                string[] vCod = sCod.Split(';');
                                                if (sCod != "")
                                                {
                                                    int nNumPz = vCod.Length / 3;
                                                    sCod = "";
                                                    bool bModificato = false;
                                                    for (int nP = 0; nP < nNumPz; nP++)
                                                    {
                                                        // For each triple, the layout pieces are searched
                                                        // for the one whose _sID equals the triple's second
                                                        // field.
                                                        bModificato = false;
                                                        // CERCO PEZZO IN MX
                                                        foreach (MxRecord mx in BeamMainForm1._edt.prev._mxExec)
                                                        {
                                                            foreach (Piece pz in mx.PieceOk)
                                                            {
                                                                if (vCod[nP * 3 + 1] == pz._sID)
                                                                {
                                                                    // A piece matches when its bounding-box width and
                                                                    // height, rounded to AG_nDecimaliDouble decimals,
                                                                    // pass Funzioni.Uguale (called with 0.001) against
                                                                    // st2's length and height in either orientation.
                                                                    // With one decimal, a 599.96 by 300.04 box rounds to
                                                                    // 600 by 300 and matches a 300 by 600 entry. Only
                                                                    // the size is tested, not the triple's current code.
                                                                    if ((Funzioni.Uguale(Math.Round((pz.XMax - pz.XMin), BeamMainForm1.AG_nDecimaliDouble), Math.Round(Convert.ToDouble(st2.AG_sLunghezza), BeamMainForm1.AG_nDecimaliDouble), 0.001) && Funzioni.Uguale(Math.Round((pz.YMax - pz.YMin), BeamMainForm1.AG_nDecimaliDouble), Math.Round(Convert.ToDouble(st2.AG_sAltezza), BeamMainForm1.AG_nDecimaliDouble), 0.001)) ||
                                                                        (Funzioni.Uguale(Math.Round((pz.XMax - pz.XMin), BeamMainForm1.AG_nDecimaliDouble), Math.Round(Convert.ToDouble(st2.AG_sAltezza), BeamMainForm1.AG_nDecimaliDouble), 0.001) && Funzioni.Uguale(Math.Round((pz.YMax - pz.YMin), BeamMainForm1.AG_nDecimaliDouble), Math.Round(Convert.ToDouble(st2.AG_sLunghezza), BeamMainForm1.AG_nDecimaliDouble), 0.001)))
                                                                    {
                                                                        // SE TROVATO MODIFICO ETICHETTE IN GRIDVIEW E IN RECENTE CALCOLO
                                                                        if (mx.nEtichetta >= 1 && mx.AG_aLabel != null)
                                                                        {
                                                                            // Labels change only in records with nEtichetta of
                                                                            // at least 1. Each label with the piece's ID takes
                                                                            // st's code and st's length and height parsed as
                                                                            // doubles.
                                                                            for (int iLbl = 0; iLbl < mx.AG_aLabel.Count; iLbl++)
                                                                            {
                                                                                stEtichetta st_lbl = (stEtichetta)mx.AG_aLabel[iLbl];
                                                                                if (st_lbl.AG_sId == pz._sID)
                                                                                {
                                                                                    st_lbl.AG_sCodice = st.AG_sCodice;
                                                                                    st_lbl.AG_dDimX = Convert.ToDouble(st.AG_sLunghezza);
                                                                                    st_lbl.AG_dDimY = Convert.ToDouble(st.AG_sAltezza);
                                                                                    // Storing the element back makes the edit reach the
                                                                                    // list whether stEtichetta is a value type or a
                                                                                    // reference type.
                                                                                    mx.AG_aLabel[iLbl] = st_lbl;
                                                                                }
                                                                            }
                                                                        }
                                                                        bModificato = true;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            // Together with the break above, this stops at the
                                                            // first piece, across all records, that has the ID
                                                            // and passes the size test.
                                                            if (bModificato) break;
                                                        }
                                                        if (bModificato)
                                                        {
                                                            // The triple keeps its ID and third field but now
                                                            // carries st's code.
                                                            sCod += st.AG_sCodice + ";" + vCod[1 + nP * 3] + ";" + vCod[2 + nP * 3] + ";";
                                                            bValidMod = true;
                                                        }
                                                        else
                                                        {
                                                            sCod += vCod[nP * 3 + 0] + ";" + vCod[1 + nP * 3] + ";" + vCod[2 + nP * 3] + ";";
                                                        }
                                                    }
                                                    if (bValidMod)
                                                    {
                                                        grdTagli.Rows[grdRow].Cells[3].Tag = sCod;
                                                    }

                                                }
                                            }
                                        }
                                        // st2 is removed only if at least one grid triple was
                                        // moved to st's code; otherwise the duplicate entry stays
                                        // in the list.
                                        if (bValidMod)
                                        {
                                            // CANCELLO PEZZO DA LISTA PEZZI
                                            AG_aPezzi.RemoveAt(nIndPz2);
                                            bRitorno = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // CERCO I PEZZI IN MX CON ETICHETTE ASSENTI IN TABELLA PEZZI
                    bool bModificato2 = false;
                    // Missing-code pass: every triple whose ID names a layout piece is checked
                    // against the list, and pieces that no entry fits get a new P code. sLun, sH,
                    // stPzNuovo and bSovraScrivi carry the search results to the write-back steps
                    // below.
                    string sLun = "";
                    string sH = "";
                    stPezzo stPzNuovo = new stPezzo();
                    stPzNuovo.Resetta();
                    // bModificato2, like bValidMod above, stays true once set, so later rows are
                    // rewritten with their rebuilt text.
                    bool bSovraScrivi = false;
                    for (int grdRow = 0; grdRow < grdTagli.Rows.Count - 1; grdRow++)
                    {
                        if (grdTagli.Rows[grdRow].Cells[3].Tag != null)
                        {
                            string sCod = grdTagli.Rows[grdRow].Cells[3].Tag.ToString();
                            string[] vCod = sCod.Split(';');
                            if (sCod != "")
                            {
                                int nNumPz = vCod.Length / 3;
                                sCod = "";
                                bool bValidPz = false;
                                for (int nP = 0; nP < nNumPz; nP++)
                                {
                                    bValidPz = false;
                                    // bSovraScrivi is cleared for each triple, but not for each
                                    // record or piece.
                                    bSovraScrivi = false;
                                    foreach (MxRecord mx in BeamMainForm1._edt.prev._mxExec)
                                    {
                                        foreach (Piece pz in mx.PieceOk)
                                        {
                                            // An empty ID never matches, so such triples are
                                            // copied through unchanged.
                                            if (!(vCod[nP * 3 + 1] == "") && vCod[nP * 3 + 1] == pz._sID)
                                            {
                                                bool bPezzoPresente = false;
                                                // first a piece of the label's own code and size, then any piece of its size
                                                int i = -1;
                                                // There are two searches from the end of the list.
                                                // Pass 0 needs the entry's code to equal the
                                                // triple's code as well as a size match; pass 1
                                                // accepts any code with a matching size. A miss
                                                // leaves i at -1, so pass 1 runs only after pass 0
                                                // finds nothing; a break leaves i at the hit and
                                                // ends both loops.
                                                for (int nPass = 0; nPass < 2 && i < 0; nPass++)
                                                for (i = AG_aPezzi.Count - 1; i >= 0; i--)
                                                {
                                                    stPzNuovo = (stPezzo)AG_aPezzi[i];
                                                    if (stPzNuovo.AG_sLunghezza != "" && stPzNuovo.AG_sAltezza != "" && (nPass == 1 || stPzNuovo.AG_sCodice == vCod[nP * 3]) && ((Funzioni.Uguale(Math.Round((pz.XMax - pz.XMin), BeamMainForm1.AG_nDecimaliDouble), Math.Round(Convert.ToDouble(stPzNuovo.AG_sLunghezza), BeamMainForm1.AG_nDecimaliDouble), 0.001) && Funzioni.Uguale(Math.Round((pz.YMax - pz.YMin), BeamMainForm1.AG_nDecimaliDouble), Math.Round(Convert.ToDouble(stPzNuovo.AG_sAltezza), BeamMainForm1.AG_nDecimaliDouble), 0.001)) ||
                                                        (Funzioni.Uguale(Math.Round((pz.XMax - pz.XMin), BeamMainForm1.AG_nDecimaliDouble), Math.Round(Convert.ToDouble(stPzNuovo.AG_sAltezza), BeamMainForm1.AG_nDecimaliDouble), 0.001) && Funzioni.Uguale(Math.Round((pz.YMax - pz.YMin), BeamMainForm1.AG_nDecimaliDouble), Math.Round(Convert.ToDouble(stPzNuovo.AG_sLunghezza), BeamMainForm1.AG_nDecimaliDouble), 0.001))))
                                                    {
                                                        if (mx.AG_aLabel != null)
                                                        {
                                                            for (int iLbl = 0; iLbl < mx.AG_aLabel.Count; iLbl++)
                                                            {
                                                                stEtichetta st_lbl = (stEtichetta)mx.AG_aLabel[iLbl];
                                                                if (st_lbl.AG_sId == pz._sID)
                                                                {
                                                                    // A fitting entry whose code differs from the
                                                                    // piece's current label marks that label to be
                                                                    // overwritten with the entry's code.
                                                                    if (st_lbl.AG_sCodice != stPzNuovo.AG_sCodice) bSovraScrivi = true;
                                                                }
                                                            }
                                                        }
                                                        // In that case the search stops without counting the
                                                        // piece as present, so the code below relabels it. A
                                                        // fitting entry that agrees with every label of the
                                                        // piece, or a record with no label list, leaves the
                                                        // triple as it is.
                                                        if (bSovraScrivi) break;
                                                        bPezzoPresente = true;
                                                        break;
                                                    }
                                                }
                                                // Reached when no entry fits the size at all, or
                                                // when a fitting entry's code differs from the
                                                // label.
                                                if (bPezzoPresente == false)
                                                {
                                                    // As in the duplicate pass, labels change only in
                                                    // records with nEtichetta of at least 1 and a label
                                                    // list. The grid triple is updated regardless.
                                                    if (mx.nEtichetta >= 1 && mx.AG_aLabel != null)
                                                    {
                                                        for (int iLbl = 0; iLbl < mx.AG_aLabel.Count; iLbl++)
                                                        {
                                                            stEtichetta st_lbl = (stEtichetta)mx.AG_aLabel[iLbl];
                                                            if (st_lbl.AG_sId == pz._sID)
                                                            {
                                                                if (bSovraScrivi == false)
                                                                {
                                                                    // A new code is one past the highest P number: P8
                                                                    // when pzProgr_max is 7.
                                                                    st_lbl.AG_sCodice = "P" + (pzProgr_max + 1).ToString();
                                                                }
                                                                else
                                                                {
                                                                    // Otherwise the label takes the code of the
                                                                    // size-matched entry.
                                                                    st_lbl.AG_sCodice = stPzNuovo.AG_sCodice;
                                                                }
                                                                // In both cases the label's sizes are reset to the
                                                                // piece's rounded bounding box.
                                                                st_lbl.AG_dDimX = Math.Round((pz.XMax - pz.XMin), BeamMainForm1.AG_nDecimaliDouble);
                                                                st_lbl.AG_dDimY = Math.Round((pz.YMax - pz.YMin), BeamMainForm1.AG_nDecimaliDouble);
                                                                mx.AG_aLabel[iLbl] = st_lbl;
                                                            }
                                                        }
                                                    }

                                                    // sLun and sH are needed only for a new entry. They
                                                    // hold the rounded sizes as text formatted in the
                                                    // current culture.
                                                    if (bSovraScrivi == false)
                                                    {
                                                        sLun = Math.Round((pz.XMax - pz.XMin), BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                        sH = Math.Round((pz.YMax - pz.YMin), BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                    }
                                                    bValidPz = true;
                                                    break;
                                                }
                                            }
                                        }
                                        // Together with the break above, this ends the search at
                                        // the first record holding the piece.
                                        if (bValidPz) break;
                                    }
                                    if (bValidPz)
                                    {
                                        if (bSovraScrivi == false)
                                        {
                                            // The new code goes into the triple and into a new
                                            // list entry with the piece's size, and pzProgr_max
                                            // grows, so the next unmatched piece takes the next
                                            // number: with a maximum of 7, two such pieces become
                                            // P8 and P9. Later triples of the same size then find
                                            // this entry in pass 1 and are relabelled to it rather
                                            // than given their own code.
                                            sCod += "P" + (pzProgr_max + 1).ToString() + ";" + vCod[1 + nP * 3] + ";" + vCod[2 + nP * 3] + ";";
                                            // AGGIUNGO NUOVO PEZZO ALLA LISTA PEZZI, so that the next missing piece takes the next code
                                            stPezzo st = new stPezzo();
                                            st.Resetta();
                                            st.AG_sCodice = "P" + (pzProgr_max + 1).ToString();
                                            st.AG_sLunghezza = sLun;
                                            st.AG_sAltezza = sH;
                                            AG_aPezzi.Add(st);
                                            pzProgr_max += 1;
                                            bRitorno = true;
                                        }
                                        else
                                        {
                                            // Overwrite case: the triple takes the matched entry's
                                            // code, but the list is unchanged, so bRitorno is not
                                            // set.
                                            sCod += stPzNuovo.AG_sCodice + ";" + vCod[1 + nP * 3] + ";" + vCod[2 + nP * 3] + ";";
                                        }
                                        bModificato2 = true;
                                    }
                                    else
                                    {
                                        // Triples whose piece agrees with a fitting entry, or
                                        // whose ID names no layout piece, are copied unchanged.
                                        sCod += vCod[nP * 3 + 0] + ";" + vCod[1 + nP * 3] + ";" + vCod[2 + nP * 3] + ";";
                                    }
                                }
                                if (bModificato2)
                                {
                                    grdTagli.Rows[grdRow].Cells[3].Tag = sCod;
                                }

                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "VerificaEtichetteDoppie-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
            // False is also returned when the catch fires before any list change. Changes made
            // before an exception stay in place, and if they touched the list, bRitorno is already
            // true.
            return bRitorno;
        }
        #endregion
    }
}
