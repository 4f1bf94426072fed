/*
 * Builds a nested XML layout under nodLotto1 from the cutting rows in prev._mxExec. The levels are
 * PANEL, STRIPE, ELEMENT, ELEMENTZ and ELEMENTW, and each node gets an ID made of two-digit
 * counters plus GROOVE, WINDOW and LABEL children taken from the row that produced it. With no
 * rows, or a first row without pieces, a single panel sized by sDimL and sDimH is written and only
 * row 0's machining is attached. Otherwise the rows are rescanned from the start in repeated
 * passes. Five flags say which level the pass looks for, and the counters nLung, nLong, nTras,
 * nZeta and nW persist between passes and name the next node to emit. Each pass stops at the first
 * row that yields a node, then the search moves down a level on success and back up on failure, so
 * nodes come out depth-first; rows with Pretaglio cuts use one loop with residual-panel handling
 * and unrounded sizes, the other loop rounds and can report nErrore 1.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace BeamBoard
{
    public partial class Editor : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Fills nodLotto1 with the PANEL tree built from prev._mxExec, creating every node and
        /// attribute through xmlLotto1 so they belong to that document. sDimL and sDimH are copied
        /// as text into the sizes of panels whose size does not come from a piece: the forced
        /// single panel, panels opened by a Longitudinale row and the residual panel. nErrore comes
        /// back 0 unless the loop without Pretaglio rows finds an ELEMENT written after an ELEMENTZ
        /// within one stripe. None of the ref parameters is reassigned; the document and node are
        /// changed in place.
        /// </summary>
        public void ScriveID(ref XmlDocument xmlLotto1, ref XmlNode nodLotto1, ref string sDimL, ref string sDimH, out int nErrore)
        {
            // Assigned before the try so the out parameter already holds 0 if an exception cuts
            // the method short. The only place it is raised to 1 is the loop used when no row is a
            // Pretaglio cut.
            nErrore = 0;
            try
            {
                // Holds the most recently created PANEL across all passes. STRIPE nodes are
                // appended to it, and a pass that ends on a panel sends its row's machining here,
                // so it must already refer to a panel when a stripe is written.
                XmlElement Element = null ;
                XmlAttribute Attribute = null ;

                // Most recent STRIPE across passes; every ELEMENT is appended to whichever stripe
                // this holds, and passes that end on a stripe attach their machining to it.
                XmlElement ElementStripe = null;
                XmlAttribute AttributeStripe = null;

                // Most recent ELEMENT; ELEMENTZ nodes are appended to it and it receives the
                // machining of passes that end on an element.
                XmlElement ElementPiece = null;
                XmlAttribute AttributePiece = null;

                // Most recent ELEMENTZ; ELEMENTW nodes are appended to it and it receives the
                // machining of passes that end on a Z element.
                XmlElement ElementPieceZ = null;
                XmlAttribute AttributePieceZ = null;

                // Most recent ELEMENTW. Besides the machining emitted after a pass, the W loops
                // attach grooves, windows and labels to it directly, right after each piece is
                // created.
                XmlElement ElementPieceW = null;
                XmlAttribute AttributePieceW = null;

                // Scratch node reused for every GROOVE, WINDOW and LABEL; each is created, filled
                // and appended before the variable is reassigned, so nothing carries over from one
                // to the next.
                XmlElement ElementLavorazione = null;
                XmlAttribute AttributeLavorazione = null;

                // Search state shared by all passes: the flag that is true tells the next pass
                // which level to look for, from panel down to W element. The block at the end of
                // each pass moves the true flag down after a success or up after a failure; when
                // none is true the loops reach their exit checks.
                bool bPezzoPanelOk = false;
                bool bPezzoStripeOk = false;
                bool bPezzoElementOk = false;
                bool bPezzoZElementOk = false;
                bool bPezzoWElementOk = false;
                // Next number to emit at each level, 1-based and kept across passes. Each is
                // incremented right after its node is written, so while deeper levels are searched
                // the parent's number is the counter minus one: after panel 02 is written nLung is
                // 3 and stripes are matched against nLung - 1 = 2.
                int nLung = 1;
                int nLong = 1;
                int nTras = 1;
                int nZeta = 1;
                int nW = 1;

                // Lets the first Longitudinale row open a panel sized sDimL by sDimH when no
                // Pretaglio row has been seen; cleared once that panel is written so later passes
                // do not write it again.
                bool bPrimaVolta = true;
                // Allows one Longitudinale row per pass to open or realign a panel; the pretaglio
                // loop sets it back to true at the start of each pass, the other loop does not.
                bool bPrimaVoltaContLong = true;
                // Raised when a Pretaglio row is scanned and never lowered. It gates the pretaglio
                // handling of Longitudinale rows and decides whether lower-level IDs take their
                // panel part from nLung - 1 or from nLung.
                bool bPretaglioLungoTrovato = false;
                // When true, stripe positions and lower-level IDs use nLung instead of nLung - 1,
                // because the panel written together with this flag does not advance nLung.
                bool bPannelloLong = false;
                // Marks that a Longitudinale row opened a panel after the pretaglio panels; on
                // later passes it lets that row realign nBasePretagli so stripes and elements are
                // matched under the right panel number.
                bool bPannelloLongPretaglio = false;
                // ID of the node most recently written at any level. Labels are matched against
                // it, so it is assigned as soon as a node's ID is built and before that row's
                // machining is emitted.
                string sIDRef = "";

                // First panel number, 1-based, covered by the Pretaglio row being scanned, rebuilt
                // each pass by adding up the Rep of earlier Pretaglio rows: rows with Rep 2 and 3
                // get bases 1 and 3, covering panels 1-2 and 3-5.
                int nBasePretagli = 0;

                // Set when there is nothing to lay out; then one panel of sDimL by sDimH is
                // written and, if any row exists, only row 0's machining is attached to it.
                bool bForza1Riga = false;

                // The checks run in this order so Count is read only on a non-null list and index
                // 0 only on a non-empty one.
                if (prev._mxExec == null)
                {
                    bForza1Riga = true;
                }
                else if (prev._mxExec.Count == 0)
                {
                    bForza1Riga = true;
                }
                else if (prev._mxExec[0].PieceOk.Count == 0)
                {
                    bForza1Riga = true;
                }

                if (bForza1Riga) //Caso di IMBALLI!
                {
                    // The panel number is nLung, still 1, so the ID written is 01, and sIDRef
                    // becomes 01 for the label match further down.
                    Element = xmlLotto1.CreateElement("PANEL");

                    Attribute = xmlLotto1.CreateAttribute("ID");
                    // PadLeft(2, '0') turns 1 into 01 and leaves 12 or 123 as they are, so the ID
                    // fields are two digits wide only up to 99; longer numbers widen the
                    // concatenated IDs.
                    Attribute.Value = nLung.ToString().PadLeft(2, '0');
                    sIDRef = Attribute.Value.ToString();
                    Element.Attributes.Append(Attribute);

                    Attribute = xmlLotto1.CreateAttribute("L");
                    // L and H are the caller's strings copied unchanged; no parsing or rounding
                    // happens here.
                    Attribute.Value = sDimL.ToString();
                    Element.Attributes.Append(Attribute);

                    Attribute = xmlLotto1.CreateAttribute("H");
                    Attribute.Value = sDimH.ToString();
                    Element.Attributes.Append(Attribute);

                    // The panel is appended to nodLotto1 before its children are created; later
                    // AppendChild calls on Element still reach the document because the same node
                    // object is held.
                    nodLotto1.AppendChild(Element);

                    // With a null or empty row list the forced panel stays without grooves,
                    // windows or labels.
                    if ((prev._mxExec != null ) && (prev._mxExec.Count > 0))
                    {
                        // Only the first row is used. Its PieceOk list is empty in this case, so
                        // only its machining fields matter.
                        MxRecord riga = prev._mxExec[0];
                        if (riga.AG_aRecord != null)
                        {
                            // Running count of grooves written by earlier records, so Num
                            // continues across records: records with 2 and 3 repetitions get Num
                            // 1-2 and 3-5.
                            int nRipReali = 0;
                            // Offset that moves each record's grooves past those of earlier
                            // records; it grows by the gap before a record and by the span its
                            // repetitions occupy.
                            double dDistanzaFinestraCumulata = 0;
                            // Each entry is cast to frmInsSolchi.stRecord; an entry of another
                            // type throws, and the method then ends in the catch.
                            for (int k1 = 0; k1 < riga.AG_aRecord.Count; k1++)
                            {
                                frmInsSolchi.stRecord oStruttura = (frmInsSolchi.stRecord)riga.AG_aRecord[k1];
                                // Records with AG_nSolco below 1 write nothing and move neither
                                // the offset nor the Num base.
                                if (oStruttura.AG_nSolco >= 1)
                                {
                                    // The gap AG_dDistanza is added before every record except the
                                    // one at index 0. The test uses the index, so if the first
                                    // record was skipped by the AG_nSolco filter, the second still
                                    // adds its gap.
                                    if (k1 > 0)
                                    {
                                        dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dDistanza;
                                    }
                                    int k2;
                                    // One GROOVE per repetition. k2 is declared outside the loop
                                    // because its final value, equal to AG_nRipetizioni, feeds the
                                    // offset update after the loop.
                                    for (k2 = 0; k2 < oStruttura.AG_nRipetizioni; k2++)
                                    {
                                        // Orientation 0: every repetition shares the same QL and
                                        // QR and the repetitions are spaced along QD.
                                        if (oStruttura.AG_bOrient == 0)
                                        {
                                            ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                            // Num example: with nRipReali 2, repetitions k2 = 0
                                            // and 1 get Num 3 and 4.
                                            AttributeLavorazione.Value = (k2 + 1 + nRipReali).ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                            AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                            // QL and QR are measured back from AG_dLungBox:
                                            // LungBox 1000, QIn 100 and QFin 150 give QL 850 and
                                            // QR 900 for each repetition of an orientation-0
                                            // record.
                                            AttributeLavorazione.Value = (oStruttura.AG_dLungBox - oStruttura.AG_dQFin).ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                            AttributeLavorazione.Value = (oStruttura.AG_dLungBox - oStruttura.AG_dQIn).ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                            // QD steps by width plus gap per repetition: with
                                            // offset 0, QBaseT 10, Larg 5 and Distanza 20 the
                                            // three repetitions get QD 10, 35 and 60.
                                            AttributeLavorazione.Value = ((dDistanzaFinestraCumulata + oStruttura.AG_dQBaseT) + oStruttura.AG_dLarg * k2 + oStruttura.AG_dDistanza * k2).ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            //Profondità
                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                            AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            //Larghezza
                                            AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                            AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                            // Interr, Corr and AutoCorr are taken from the record
                                            // without any calculation.
                                            AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                            AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                            AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            // In the forced case every groove goes under the
                                            // single panel.
                                            Element.AppendChild(ElementLavorazione);
                                        }
                                        else if (oStruttura.AG_bOrient == 1)//Trasversale
                                        {
                                            // Orientation 1 keeps QD at QBaseT and spaces the
                                            // repetitions along QL and QR instead, each step
                                            // moving back by the span QFin - QIn plus the gap.
                                            ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                            AttributeLavorazione.Value = (k2 + 1 + nRipReali).ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                            AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                            AttributeLavorazione.Value = (oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQFin - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k2 - oStruttura.AG_dDistanza * k2 - Convert.ToDouble(riga.AG_sRifiloTrasversale)).ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                            AttributeLavorazione.Value = (oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQIn - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k2 - oStruttura.AG_dDistanza * k2 - Convert.ToDouble(riga.AG_sRifiloTrasversale)).ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                            // For orientation 1 every repetition gets the same QD.
                                            AttributeLavorazione.Value = oStruttura.AG_dQBaseT.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            //Profondità
                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                            AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            //Larghezza
                                            AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                            AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                            AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                            AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                            AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            Element.AppendChild(ElementLavorazione);
                                        }
                                    }
                                    // The Num base advances by the full repetition count once the
                                    // record is done.
                                    nRipReali = nRipReali + oStruttura.AG_nRipetizioni;

                                    if (oStruttura.AG_bOrient == 0)
                                    {
                                        // After the loop k2 equals the repetition count, so the
                                        // offset grows by k2 widths plus k2 - 1 gaps: 3 grooves of
                                        // width 5 with gap 20 add 5 + 10 + 40 = 55. With zero
                                        // repetitions the update is Larg - Larg - Distanza, which
                                        // takes back the gap added at the start of the record.
                                        dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dLarg + oStruttura.AG_dLarg * (k2 - 1) + oStruttura.AG_dDistanza * (k2 - 1);
                                    }
                                    else if (oStruttura.AG_bOrient == 1)
                                    {
                                        // Same total-span rule for orientation 1, with QFin - QIn
                                        // as the span: span 50, gap 20 and 2 repetitions add 50 +
                                        // 50 + 20 = 120. Records with any other orientation write
                                        // no groove and leave the offset unchanged.
                                        dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * (k2 - 1) + oStruttura.AG_dDistanza * (k2 - 1);
                                    }
                                }
                            }
                        }

                        // An nFinestra of 1 or more writes one WINDOW carrying that number; its
                        // values come from the row's own fields, not from the groove records.
                        if (riga.nFinestra >= 1)
                        {
                            ElementLavorazione = xmlLotto1.CreateElement("WINDOW");

                            AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                            AttributeLavorazione.Value = riga.nFinestra.ToString();
                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                            AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                            // Like orientation-1 grooves, window QL and QR are measured back from
                            // dLungBox and here also reduced by the parsed trim: dLungBox 800,
                            // dQIn 200, dQFin 300 and trim 5 give QL 495 and QR 595.
                            AttributeLavorazione.Value = (riga.dLungBox - riga.dQFin - Convert.ToDouble(riga.AG_sRifiloTrasversale)).ToString();
                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                            AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                            AttributeLavorazione.Value = (riga.dLungBox - riga.dQIn - Convert.ToDouble(riga.AG_sRifiloTrasversale)).ToString();
                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                            AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                            AttributeLavorazione.Value = riga.dQBaseT.ToString();
                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                            AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                            // DimY is the row's dAlt.
                            AttributeLavorazione.Value = riga.dAlt.ToString();
                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                            AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                            AttributeLavorazione.Value = riga.dCorrez.ToString();
                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                            AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                            AttributeLavorazione.Value = riga.bAutoCorrez.ToString();
                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                            Element.AppendChild(ElementLavorazione);
                        }

                        // Labels are looked at when nEtichetta is at least 1 and the label list
                        // exists.
                        if ((riga.nEtichetta >= 1) && (riga.AG_aLabel != null))
                        {
                            for (int k1 = 0; k1 < riga.AG_aLabel.Count; k1++)
                            {
                                Editor.stEtichetta o = (Editor.stEtichetta)riga.AG_aLabel[k1];
                                // A label matches when its AG_sId equals the ID just written, 01
                                // here, or whenever BeamMainForm1.AG_bLeggeTutteLeEtichette is
                                // set, in which case the first label in the list is taken whatever
                                // its ID.
                                if ((o.AG_sId == sIDRef) || (BeamMainForm1.AG_bLeggeTutteLeEtichette))
                                {
                                    ElementLavorazione = xmlLotto1.CreateElement("LABEL");

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Code");
                                    AttributeLavorazione.Value = o.AG_sCodice.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Rep");
                                    AttributeLavorazione.Value = o.AG_nRip.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    Element.AppendChild(ElementLavorazione);

                                    // Stops at the first match, so a node gets at most one LABEL
                                    // from a row.
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The layout algorithm depends on whether any row is a Pretaglio cut; the scan
                    // stops at the first one found.
                    bool bPretaglioLungoPresente = false;
                    foreach (MxRecord r in prev._mxExec)
                    {
                        if (r.CutType == CuttingType.Pretaglio)
                        {
                            bPretaglioLungoPresente = true;
                            break;
                        }
                    }
                    // Pretaglio rows present: the do-while loop below, which can also write a
                    // residual panel and a closing panel and writes sizes unrounded.
                    if (bPretaglioLungoPresente)
                    {
                        // Declared outside the do loop, so the switch to the panel search at the
                        // first Pretaglio row happens in the first pass only, not at every rescan.
                        bool bPrimoPretaglio = true;
                        // Raised when a stripe from a Longitudinale row has been written, and
                        // forced true when a panel search fails. The next Longitudinale row then
                        // moves the panel base on; when it is still true with no level active, the
                        // loop ends.
                        bool bStripeLongScritta = false;
                        // Raised once all pretaglio panels or all longitudinal stripes have been
                        // counted; it decides whether a failed panel search goes on to the stripe
                        // search or ends the loop, possibly with a residual panel.
                        bool bFineTagliContinuoLong = false;
                        // Whether any LongitudinaleP row exists; with one present, stripes may be
                        // written before all pretaglio panels are counted.
                        bool bLongPPresente = false;

                        // Declared outside the passes because the do-while condition reads the
                        // value the last pass left in it.
                        int nBaseLong = 0;
                        // Stripes written from Longitudinale rows, compared with nRipLong.
                        int nLongTagliati = 0;
                        int nRipLong = 0;
                        // Panels written so far from Pretaglio rows or from a Longitudinale row
                        // that opens a panel, compared with nRipPretagli.
                        int nPretagliTagliati = 0;
                        int nRipPretagli = 1;
                        // Total Rep of the LongitudinaleP rows directly after the Pretaglio row
                        // being scanned; recomputed at each Pretaglio row of a pass.
                        int nRipLongPSuccessive = 0;

                        // Full scan without early exit; only whether such a row exists matters.
                        foreach (MxRecord r in prev._mxExec)
                        {
                            if (r.CutType == CuttingType.LongitudinaleP)
                            {
                                bLongPPresente = true;
                            }
                        }

                        // These totals use the _rep member rather than Rep. nRipPretagli starts at
                        // 1, so Pretaglio rows with _rep 2 and 1 give 4, and Longitudinale rows
                        // with _rep 3 and 2 give nRipLong 5.
                        foreach (MxRecord r in prev._mxExec)
                        {
                            if (r.CutType == CuttingType.Longitudinale)
                            {
                                nRipLong = nRipLong + r._rep;
                            }
                            else if (r.CutType == CuttingType.Pretaglio)
                            {
                                nRipPretagli = nRipPretagli + r._rep;
                            }
                        }
                        // Cleared when the panel just written is followed by another Pretaglio or
                        // Longitudinale row, and when the residual panel ends the loop with nLung
                        // at or past nRipPretagli; it gates the closing panel after the loop.
                        bool bFinePezziValidi = true;
                        // Recorded from the last panel written while bFinePezziValidi held: its
                        // number plus one, its XMin and its height, used for the closing panel.
                        int nSerieIniziale = 0;
                        double dQLPanelIniziale = 0;
                        double dQHPanelIniziale = 0;

                        // Each pass rescans all rows from the start, rebuilding the bases, and
                        // stops at the first row that yields a node at the searched level. The
                        // loop repeats while nLung is at most nRipPretagli or nBaseLong, as the
                        // pass left it, is at most nRipLong; the state block can also leave with
                        // break or jump to that test with continue.
                        do
                        {
                            // Bases and repetition counts are rebuilt on every pass, so only the
                            // level counters, the flags and the cut totals carry results from one
                            // pass to the next.
                            nBasePretagli = 0;
                            nBaseLong = 0;
                            int nBaseTras = 0;
                            int nBaseZeta = 0;
                            int nBaseW = 0;

                            // Starting at 1 gives the first row of each kind base 1: before each
                            // row the base grows by the previous row's Rep, so rows with Rep 2
                            // then 3 get bases 1 and 3.
                            int nRepPret = 1;
                            int nRepLong = 1;
                            int nRepTras = 1;
                            int nRepZeta = 1;
                            int nRepW = 1;

                            // What this pass wrote; after the scan they select which node receives
                            // the machining of the producing row and drive the state block.
                            bool bPanelOk = false;
                            bool bStripeOk = false;
                            bool bElementOk = false;
                            bool bElementZOk = false;
                            bool bElementWOk = false;

                            // Row that produced this pass's node, or null when nothing was
                            // written; its machining is emitted after the scan.
                            MxRecord riga = null;

                            // One Longitudinale row per pass may open or realign a panel.
                            bPrimaVoltaContLong = true;

                            // Position of r in the list, so the rows after it can be inspected.
                            int nIdRow = -1;
                            foreach (MxRecord r in prev._mxExec)
                            {
                                nIdRow++;
                                if (r.CutType == CuttingType.Pretaglio)
                                {
                                    // Reached at the first Pretaglio row ever scanned; it starts
                                    // the panel search unless a deeper level is already being
                                    // searched.
                                    if (bPrimoPretaglio)
                                    {
                                        nBasePretagli = 0;
                                        if ((!bPezzoStripeOk) && (!bPezzoElementOk) && (!bPezzoZElementOk) && (!bPezzoWElementOk))
                                        {
                                            bPezzoPanelOk = true;
                                        }
                                        bPrimoPretaglio = false;
                                    }

                                    // Adds up Rep of the LongitudinaleP rows between this
                                    // Pretaglio row and the next Pretaglio or Longitudinale row.
                                    // Rows are matched by IdRow and r itself is skipped because
                                    // the flag is raised after the check: rows P, LP with Rep 2,
                                    // LP with Rep 3, then L give 5.
                                    bool bRigaCorrente = false;
                                    nRipLongPSuccessive = 0;
                                    foreach (MxRecord r1 in prev._mxExec)
                                    {
                                        if (bRigaCorrente)
                                        {
                                            if ((r1.CutType == CuttingType.Pretaglio) || (r1.CutType == CuttingType.Longitudinale))
                                            {
                                                break;
                                            }
                                            if (r1.CutType == CuttingType.LongitudinaleP)
                                            {
                                                nRipLongPSuccessive = nRipLongPSuccessive + r1.Rep;
                                            }
                                        }
                                        if (r1.IdRow == r.IdRow)
                                        {
                                            bRigaCorrente = true;
                                        }
                                    }

                                    // Base of this row's panels: after an earlier Pretaglio row
                                    // with Rep 2 this row's first panel is number 3.
                                    nBasePretagli = nBasePretagli + nRepPret;
                                    int nIndicePezzo = 0;
                                    // Panel search: look for the piece whose position in this row
                                    // equals the next panel number nLung.
                                    if (bPezzoPanelOk)
                                    {
                                        for (int k1 = 0; k1 < r.Rep; k1++)
                                        {
                                            // The piece is read before the position test, so
                                            // PieceOk needs an entry for every position the loop
                                            // visits.
                                            Piece p = (Piece)r.PieceOk[nIndicePezzo];

                                            // Comparing the padded strings gives the same result
                                            // as comparing the integers, so the test is nLung ==
                                            // nBasePretagli + k1.
                                            if (nLung.ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0'))
                                            {
                                                // Once the allowed count is reached no panel is
                                                // written; the flag then makes the state block end
                                                // the loop or write the residual panel.
                                                if (nPretagliTagliati >= nRipPretagli)
                                                {
                                                    bFineTagliContinuoLong = true;
                                                }
                                                else
                                                {
                                                    // The panel counts as the tail of the layout only if
                                                    // no Pretaglio or Longitudinale row comes after this
                                                    // row in the list; only then are its data kept for
                                                    // the closing panel.
                                                    int k = 0;
                                                    bFinePezziValidi = true;
                                                    foreach (MxRecord r2 in prev._mxExec)
                                                    {
                                                        if (k > nIdRow)
                                                        {
                                                            if ((r2.CutType == CuttingType.Pretaglio) || (r2.CutType == CuttingType.Longitudinale))
                                                            {
                                                                bFinePezziValidi = false;
                                                            }
                                                        }
                                                        k++;
                                                    }
                                                    // A piece whose width Funzioni.Uguale(width, 0,
                                                    // 0.001) accepts, or whose width is not positive,
                                                    // produces no PANEL, yet nLung, the resets and
                                                    // nPretagliTagliati below still advance as for a
                                                    // written panel.
                                                    if (!Funzioni.Uguale(p.XMax - p.XMin, 0, 0.001) && (p.XMax - p.XMin > 0))
                                                    {
                                                        Element = xmlLotto1.CreateElement("PANEL");

                                                        Attribute = xmlLotto1.CreateAttribute("ID");
                                                        Attribute.Value = nLung.ToString().PadLeft(2, '0');
                                                        sIDRef = Attribute.Value;
                                                        Element.Attributes.Append(Attribute);

                                                        Attribute = xmlLotto1.CreateAttribute("L");
                                                        // Sizes here are written with double.ToString() in
                                                        // the current culture and without rounding, unlike
                                                        // the loop used when there is no Pretaglio row.
                                                        Attribute.Value = (p.XMax - p.XMin).ToString();
                                                        Element.Attributes.Append(Attribute);

                                                        Attribute = xmlLotto1.CreateAttribute("H");
                                                        Attribute.Value = (p.YMax - p.YMin).ToString();
                                                        Element.Attributes.Append(Attribute);

                                                        nodLotto1.AppendChild(Element);

                                                        if (bFinePezziValidi)
                                                        {
                                                            // Example: writing panel 02 as the last valid one
                                                            // stores nSerieIniziale 3, that panel's XMin and its
                                                            // height.
                                                            nSerieIniziale = nLung + 1;
                                                            dQLPanelIniziale = p.XMin;
                                                            dQHPanelIniziale = p.YMax - p.YMin;
                                                        }
                                                    }

                                                    // Advancing nLung and restarting every lower counter
                                                    // and base at 1 makes the next stripe of this panel
                                                    // number 01, looked up under panel nLung - 1.
                                                    nLung++;
                                                    bPanelOk = true;
                                                    nBaseLong = 0;
                                                    nBaseTras = 0;
                                                    nBaseZeta = 0;
                                                    nBaseW = 0;
                                                    nRepLong = 1;
                                                    nRepTras = 1;
                                                    nRepZeta = 1;
                                                    nRepW = 1;
                                                    nLong = 1;
                                                    nTras = 1;
                                                    nZeta = 1;
                                                    nW = 1;
                                                    // Counts this panel toward nRipPretagli.
                                                    nPretagliTagliati++;
                                                    // One panel per pass; the piece loop stops here.
                                                    break;
                                                }
                                            }
                                            nIndicePezzo++;
                                        }
                                    }

                                    // Remembers this row's Rep, used as the base step of the next
                                    // Pretaglio row and as the k1 range of the lower levels.
                                    nRepPret = r.Rep;
                                    nBaseLong = 0;
                                    nRepLong = 1;
                                    // From here on, Longitudinale rows get the pretaglio handling.
                                    bPretaglioLungoTrovato = true;

                                    // A pass that wrote a panel ends at the row that produced it.
                                    if (bPanelOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                else if ((r.CutType == CuttingType.Longitudinale) || (r.CutType == CuttingType.LongitudinaleP))
                                {
                                    // While stripes are searched after a Pretaglio row, decides
                                    // whether this Longitudinale row opens a panel of its own or
                                    // starts a new group of panel numbers.
                                    if (bPretaglioLungoTrovato && bPezzoStripeOk)
                                    {
                                        bool bPannelloLongGestito = false;
                                        if ((r.CutType == CuttingType.Longitudinale) && bPrimaVoltaContLong)
                                        {
                                            // The row opens a panel when nLung is the first number
                                            // after the last Pretaglio row's panels: one Pretaglio
                                            // row with base 1 and Rep 2 covers panels 1 and 2, so
                                            // with nLung 3 this row becomes panel 03.
                                            if (nLung.ToString().PadLeft(2, '0') == (nBasePretagli + nRepPret).ToString().PadLeft(2, '0'))
                                            {
                                                bPannelloLongGestito = true;
                                                if (nPretagliTagliati >= nRipPretagli)
                                                {
                                                    bFineTagliContinuoLong = true;
                                                }
                                                else
                                                {
                                                    nBasePretagli = nBasePretagli + nRepPret;
                                                    nRepLong = r.Rep;
                                                    // The first piece of the row gives the panel length;
                                                    // the height comes from sDimH.
                                                    Piece pLong = (Piece)r.PieceOk[0];
                                                    if (!Funzioni.Uguale(pLong.XMax - pLong.XMin, 0, 0.001) && (pLong.XMax - pLong.XMin > 0))
                                                    {
                                                        Element = xmlLotto1.CreateElement("PANEL");

                                                        Attribute = xmlLotto1.CreateAttribute("ID");
                                                        Attribute.Value = nLung.ToString().PadLeft(2, '0');
                                                        sIDRef = Attribute.Value;
                                                        Element.Attributes.Append(Attribute);

                                                        Attribute = xmlLotto1.CreateAttribute("L");
                                                        Attribute.Value = (pLong.XMax - pLong.XMin).ToString();
                                                        Element.Attributes.Append(Attribute);

                                                        Attribute = xmlLotto1.CreateAttribute("H");
                                                        // The height is the caller's sDimH string, not the
                                                        // piece height.
                                                        Attribute.Value = sDimH.ToString();
                                                        Element.Attributes.Append(Attribute);

                                                        nodLotto1.AppendChild(Element);
                                                    }
                                                    // Stops a second Longitudinale row from opening
                                                    // another panel in this pass.
                                                    bPrimaVoltaContLong = false;
                                                    nLung++;
                                                    // Marks the panel as written, but unlike a Pretaglio
                                                    // panel the scan continues, so the same row can go
                                                    // straight on to write the first stripe of this
                                                    // panel.
                                                    bPanelOk = true;
                                                    bPannelloLongPretaglio = true;
                                                    nBaseLong = 0;
                                                    nBaseTras = 0;
                                                    nBaseZeta = 0;
                                                    nBaseW = 0;
                                                    nRepLong = 1;
                                                    nRepTras = 1;
                                                    nRepZeta = 1;
                                                    nRepW = 1;
                                                    nLong = 1;
                                                    nTras = 1;
                                                    nZeta = 1;
                                                    nW = 1;
                                                    // The longitudinal panel also counts toward
                                                    // nRipPretagli.
                                                    nPretagliTagliati++;
                                                }
                                            }
                                        }
                                        // A Longitudinale row that does not open a panel, met
                                        // after a stripe from an earlier Longitudinale row, moves
                                        // the panel base past the previous group; once all
                                        // nRipLong stripes are counted the pass stops at this row.
                                        if (!bPannelloLongGestito && bStripeLongScritta && (r.CutType == CuttingType.Longitudinale))
                                        {
                                            nBasePretagli = nBasePretagli + nRepPret;
                                            nBaseLong = 0;
                                            nRepLong = 1;
                                            if (nLongTagliati >= nRipLong)
                                            {
                                                bFineTagliContinuoLong = true;
                                                // Leaves the row scan, not the do loop; the state
                                                // block still runs.
                                                break;
                                            }
                                            bStripeLongScritta = false;
                                        }
                                    }
                                    else if ((r.CutType == CuttingType.Longitudinale) && bPrimaVoltaContLong && bPannelloLongPretaglio)
                                    {
                                        // On passes not searching stripes, after a Longitudinale
                                        // row opened panel nLung - 1, moves nBasePretagli onto
                                        // that panel: with base 1 and Rep 2 and panel 03 written,
                                        // nBasePretagli becomes 3 so (nLung - 1) == nBasePretagli
                                        // + k1 holds at k1 = 0.
                                        if ((nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + nRepPret).ToString().PadLeft(2, '0'))
                                        {
                                            nBasePretagli = nBasePretagli + nRepPret;
                                            nRepLong = r.Rep;
                                            bPrimaVoltaContLong = false;
                                            nBaseLong = 0;
                                            nBaseTras = 0;
                                            nBaseZeta = 0;
                                            nBaseW = 0;
                                            nRepLong = 1;
                                            nRepTras = 1;
                                            nRepZeta = 1;
                                            nRepW = 1;
                                        }
                                    }

                                    // Base of this row's stripes; nRepLong holds the previous
                                    // longitudinal row's Rep, or 1 after a reset.
                                    nBaseLong = nBaseLong + nRepLong;
                                    int nIndicePezzo = 0;
                                    if (bPezzoStripeOk)
                                    {
                                        // With LongitudinaleP rows present stripes can be written
                                        // at any time; without them, only once nPretagliTagliati
                                        // has reached nRipPretagli.
                                        if (bLongPPresente || ((nPretagliTagliati >= nRipPretagli) && !bLongPPresente))
                                        {
                                            // k1 walks the copies of the current Pretaglio row and
                                            // k2 this row's stripes; nIndicePezzo runs through
                                            // PieceOk in that order, k1 * r.Rep + k2, until a
                                            // match breaks out.
                                            for (int k1 = 0; k1 < nRepPret; k1++)
                                            {
                                                for (int k2 = 0; k2 < r.Rep; k2++)
                                                {
                                                    Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                                    // A stripe matches when its panel is the one just
                                                    // written, its number is nLong, and it lies within
                                                    // the LongitudinaleP stripes after the Pretaglio
                                                    // row, unless nLung is already past nRipPretagli.
                                                    // With nRipLongPSuccessive 2, a row whose first
                                                    // stripe is number 3 is skipped until then.
                                                    if (((nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0')) &&
                                                        (nLong.ToString().PadLeft(2, '0') == (nBaseLong + k2).ToString().PadLeft(2, '0')) &&
                                                        ((nRipLongPSuccessive <= 0) || (nBaseLong <= nRipLongPSuccessive) || (nLung > nRipPretagli)))
                                                    {
                                                        ElementStripe = xmlLotto1.CreateElement("STRIPE");

                                                        AttributeStripe = xmlLotto1.CreateAttribute("ID");
                                                        // With a Pretaglio row seen and bPannelloLong clear,
                                                        // the panel part is nLung - 1, the panel already
                                                        // written: panel 02 and stripe 1 give 0201.
                                                        if (bPretaglioLungoTrovato && !bPannelloLong)
                                                        {
                                                            AttributeStripe.Value = (nLung - 1).ToString().PadLeft(2, '0') + nLong.ToString().PadLeft(2, '0');
                                                        }
                                                        else
                                                        {
                                                            AttributeStripe.Value = nLung.ToString().PadLeft(2, '0') + nLong.ToString().PadLeft(2, '0');
                                                        }
                                                        // Kept for the label match of this row's machining.
                                                        sIDRef = AttributeStripe.Value;
                                                        ElementStripe.Attributes.Append(AttributeStripe);

                                                        AttributeStripe = xmlLotto1.CreateAttribute("L");
                                                        AttributeStripe.Value = (p.XMax - p.XMin).ToString();
                                                        ElementStripe.Attributes.Append(AttributeStripe);

                                                        AttributeStripe = xmlLotto1.CreateAttribute("H");
                                                        AttributeStripe.Value = (p.YMax - p.YMin).ToString();
                                                        ElementStripe.Attributes.Append(AttributeStripe);

                                                        Element.AppendChild(ElementStripe);

                                                        // A stripe from a Longitudinale row clears bPanelOk,
                                                        // which a longitudinal panel opened earlier in this
                                                        // pass leaves true, so this row's machining goes to
                                                        // the stripe rather than the panel.
                                                        if (r.CutType == CuttingType.Longitudinale)
                                                        {
                                                            bPanelOk = false;
                                                            nLongTagliati++;
                                                            bStripeLongScritta = true;
                                                            // Reaching nRipLong marks the longitudinal stripes
                                                            // as done for the state block.
                                                            if (nLongTagliati >= nRipLong)
                                                            {
                                                                bFineTagliContinuoLong = true;
                                                            }
                                                        }

                                                        // Next stripe of this panel; nLong restarts at 1
                                                        // only when a new panel is written.
                                                        nLong++;
                                                        bStripeOk = true;
                                                        break;
                                                    }
                                                }
                                                // The break above leaves k2; this test leaves k1, so
                                                // at most one stripe per pass.
                                                if (bStripeOk)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // This row's Rep becomes the k2 range of the transverse rows
                                    // after it, whose numbering restarts from base 1.
                                    nRepLong = r.Rep;
                                    nBaseTras = 0;
                                    nRepTras = 1;

                                    if (bStripeOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                else if ((r.CutType == CuttingType.Trasversale) || (r.CutType == CuttingType.TrasversaleSB) || (r.CutType == CuttingType.TrasversaleP))
                                {
                                    // The three transverse kinds share one numbering: the base
                                    // grows by the previous transverse row's Rep and restarts at 1
                                    // after each longitudinal row.
                                    nBaseTras = nBaseTras + nRepTras;
                                    int nIndicePezzo = 0;
                                    if (bPezzoElementOk)
                                    {
                                        for (int k1 = 0; k1 < nRepPret; k1++)
                                        {
                                            for (int k2 = 0; k2 < nRepLong; k2++)
                                            {
                                                for (int k3 = 0; k3 < r.Rep; k3++)
                                                {
                                                    // nIndicePezzo runs row-major over panel copy,
                                                    // stripe copy and piece: with nRepPret 1, nRepLong 2
                                                    // and Rep 3, stripe copy k2 = 1 and piece k3 = 1
                                                    // read index 4.
                                                    Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                                    // The panel part nLung - 1 and stripe part nLong - 1
                                                    // are nodes written in earlier passes; the element
                                                    // itself must be number nTras counted from
                                                    // nBaseTras.
                                                    if (((nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0')) &&
                                                        ((nLong - 1).ToString().PadLeft(2, '0') == (nBaseLong + k2).ToString().PadLeft(2, '0')) &&
                                                        (nTras.ToString().PadLeft(2, '0') == (nBaseTras + k3).ToString().PadLeft(2, '0')))
                                                    {
                                                        ElementPiece = xmlLotto1.CreateElement("ELEMENT");

                                                        AttributePiece = xmlLotto1.CreateAttribute("ID");
                                                        if (bPretaglioLungoTrovato && !bPannelloLong)
                                                        {
                                                            // Example ID: panel 02, stripe 01 and element 03
                                                            // give 020103.
                                                            AttributePiece.Value = (nLung - 1).ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + nTras.ToString().PadLeft(2, '0');
                                                        }
                                                        else
                                                        {
                                                            AttributePiece.Value = nLung.ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + nTras.ToString().PadLeft(2, '0');
                                                        }
                                                        sIDRef = AttributePiece.Value;
                                                        ElementPiece.Attributes.Append(AttributePiece);

                                                        AttributePiece = xmlLotto1.CreateAttribute("L");
                                                        AttributePiece.Value = (p.XMax - p.XMin).ToString();
                                                        ElementPiece.Attributes.Append(AttributePiece);

                                                        AttributePiece = xmlLotto1.CreateAttribute("H");
                                                        AttributePiece.Value = (p.YMax - p.YMin).ToString();
                                                        ElementPiece.Attributes.Append(AttributePiece);

                                                        // Elements go under the stripe written in an earlier
                                                        // pass.
                                                        ElementStripe.AppendChild(ElementPiece);

                                                        nTras++;
                                                        bElementOk = true;
                                                        break;
                                                    }
                                                    nIndicePezzo++;
                                                }
                                                if (bElementOk)
                                                {
                                                    break;
                                                }
                                            }
                                            if (bElementOk)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // This row's Rep becomes the k3 range of the Z rows after it,
                                    // and Z numbering restarts.
                                    nRepTras = r.Rep;
                                    nBaseZeta = 0;
                                    nRepZeta = 1;

                                    if (bElementOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                else if ((r.CutType == CuttingType.Zeta) || (r.CutType == CuttingType.ZetaP))
                                {
                                    // Zeta and ZetaP rows share one numbering; base and flat index
                                    // follow the same rule one level deeper.
                                    nBaseZeta = nBaseZeta + nRepZeta;
                                    int nIndicePezzo = 0;
                                    if (bPezzoZElementOk)
                                    {
                                        for (int k1 = 0; k1 < nRepPret; k1++)
                                        {
                                            for (int k2 = 0; k2 < nRepLong; k2++)
                                            {
                                                for (int k3 = 0; k3 < nRepTras; k3++)
                                                {
                                                    for (int k4 = 0; k4 < r.Rep; k4++)
                                                    {
                                                        // The flat index is ((k1 * nRepLong + k2) * nRepTras
                                                        // + k3) * r.Rep + k4 until a match breaks the loops.
                                                        Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                                        // All three parent numbers are their counters minus
                                                        // one, because each parent was written in an earlier
                                                        // pass and its counter has already advanced.
                                                        if (((nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0')) &&
                                                            ((nLong - 1).ToString().PadLeft(2, '0') == (nBaseLong + k2).ToString().PadLeft(2, '0')) &&
                                                            ((nTras - 1).ToString().PadLeft(2, '0') == (nBaseTras + k3).ToString().PadLeft(2, '0')) &&
                                                            (nZeta.ToString().PadLeft(2, '0') == (nBaseZeta + k4).ToString().PadLeft(2, '0')))
                                                        {
                                                            ElementPieceZ = xmlLotto1.CreateElement("ELEMENTZ");

                                                            AttributePieceZ = xmlLotto1.CreateAttribute("ID");
                                                            if (bPretaglioLungoTrovato && !bPannelloLong)
                                                            {
                                                                // Example ID: panel 02, stripe 01, element 03 and Z
                                                                // element 02 concatenate to 02010302.
                                                                AttributePieceZ.Value = (nLung - 1).ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + (nTras - 1).ToString().PadLeft(2, '0') + nZeta.ToString().PadLeft(2, '0');
                                                            }
                                                            else
                                                            {
                                                                AttributePieceZ.Value = nLung.ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + (nTras - 1).ToString().PadLeft(2, '0') + nZeta.ToString().PadLeft(2, '0');
                                                            }
                                                            sIDRef = AttributePieceZ.Value;
                                                            ElementPieceZ.Attributes.Append(AttributePieceZ);

                                                            AttributePieceZ = xmlLotto1.CreateAttribute("L");
                                                            AttributePieceZ.Value = (p.XMax - p.XMin).ToString();
                                                            ElementPieceZ.Attributes.Append(AttributePieceZ);

                                                            AttributePieceZ = xmlLotto1.CreateAttribute("H");
                                                            AttributePieceZ.Value = (p.YMax - p.YMin).ToString();
                                                            ElementPieceZ.Attributes.Append(AttributePieceZ);

                                                            // Appended under the ELEMENT written in an earlier
                                                            // pass.
                                                            ElementPiece.AppendChild(ElementPieceZ);

                                                            nZeta++;
                                                            bElementZOk = true;
                                                            break;
                                                        }
                                                        nIndicePezzo++;
                                                    }
                                                    if (bElementZOk)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (bElementZOk)
                                                {
                                                    break;
                                                }
                                            }
                                            if (bElementZOk)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Restarts W numbering for the W rows after this one.
                                    nRepZeta = r.Rep;
                                    nBaseW = 0;
                                    nRepW = 1;

                                    if (bElementZOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                else if ((r.CutType == CuttingType.W) || (r.CutType == CuttingType.WP))
                                {
                                    // CuttingType.W and WP rows share one numbering, like the
                                    // levels above.
                                    nBaseW = nBaseW + nRepW;
                                    int nIndicePezzo = 0;
                                    if (bPezzoWElementOk)
                                    {
                                        for (int k1 = 0; k1 < nRepPret; k1++)
                                        {
                                            for (int k2 = 0; k2 < nRepLong; k2++)
                                            {
                                                for (int k3 = 0; k3 < nRepTras; k3++)
                                                {
                                                    for (int k4 = 0; k4 < nRepZeta; k4++)
                                                    {
                                                        // Unlike the other levels a match does not break
                                                        // this loop: nW advances and the next k5 can match
                                                        // too, so all remaining W pieces of the row under
                                                        // the current parents are written in one pass.
                                                        for (int k5 = 0; k5 < r.Rep; k5++)
                                                        {
                                                            // Without a break the index keeps advancing after a
                                                            // match, so the row-major formula still holds for
                                                            // the pieces that follow.
                                                            Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                                            if (((nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0')) &&
                                                                ((nLong - 1).ToString().PadLeft(2, '0') == (nBaseLong + k2).ToString().PadLeft(2, '0')) &&
                                                                ((nTras - 1).ToString().PadLeft(2, '0') == (nBaseTras + k3).ToString().PadLeft(2, '0')) &&
                                                                ((nZeta - 1).ToString().PadLeft(2, '0') == (nBaseZeta + k4).ToString().PadLeft(2, '0')) &&
                                                                (nW.ToString().PadLeft(2, '0') == (nBaseW + k5).ToString().PadLeft(2, '0')))
                                                            {
                                                                ElementPieceW = xmlLotto1.CreateElement("ELEMENTW");

                                                                AttributePieceW = xmlLotto1.CreateAttribute("ID");
                                                                if (bPretaglioLungoTrovato && !bPannelloLong)
                                                                {
                                                                    // Five two-digit fields, panel, stripe, element, Z
                                                                    // element and W element, for example 0201030201.
                                                                    AttributePieceW.Value = (nLung - 1).ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + (nTras - 1).ToString().PadLeft(2, '0') + (nZeta - 1).ToString().PadLeft(2, '0') + nW.ToString().PadLeft(2, '0');
                                                                }
                                                                else
                                                                {
                                                                    AttributePieceW.Value = nLung.ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + (nTras - 1).ToString().PadLeft(2, '0') + (nZeta - 1).ToString().PadLeft(2, '0') + nW.ToString().PadLeft(2, '0');
                                                                }
                                                                sIDRef = AttributePieceW.Value;
                                                                ElementPieceW.Attributes.Append(AttributePieceW);

                                                                AttributePieceW = xmlLotto1.CreateAttribute("L");
                                                                AttributePieceW.Value = (p.XMax - p.XMin).ToString();
                                                                ElementPieceW.Attributes.Append(AttributePieceW);

                                                                AttributePieceW = xmlLotto1.CreateAttribute("H");
                                                                AttributePieceW.Value = (p.YMax - p.YMin).ToString();
                                                                ElementPieceW.Attributes.Append(AttributePieceW);

                                                                // Appended under the ELEMENTZ written in an earlier
                                                                // pass.
                                                                ElementPieceZ.AppendChild(ElementPieceW);

                                                                // Pieces at k5 below r.Rep - 1 get the row's
                                                                // grooves, window and label here. The piece at k5 =
                                                                // r.Rep - 1 is the last one written, so
                                                                // ElementPieceW still holds it after the scan and it
                                                                // gets them from the machining block there.
                                                                if (k5 < r.Rep - 1)
                                                                {
                                                                    if (r.AG_aRecord != null)
                                                                    {
                                                                        // Same groove layout as the forced case but without
                                                                        // the trim, and rebuilt for each W piece, so every
                                                                        // piece gets the full set with Num starting at 1.
                                                                        int nRipReali = 0;
                                                                        double dDistanzaFinestraCumulata = 0;
                                                                        for (int k6 = 0; k6 < r.AG_aRecord.Count; k6++)
                                                                        {
                                                                            frmInsSolchi.stRecord oStruttura = (frmInsSolchi.stRecord)r.AG_aRecord[k6];
                                                                            if (oStruttura.AG_nSolco >= 1)
                                                                            {
                                                                                // Same index-based gap rule as the other groove
                                                                                // blocks.
                                                                                if (k6 > 0)
                                                                                {
                                                                                    dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dDistanza;
                                                                                }
                                                                                int k7;
                                                                                for (k7 = 0; k7 < oStruttura.AG_nRipetizioni; k7++)
                                                                                {
                                                                                    if (oStruttura.AG_bOrient == 0)
                                                                                    {
                                                                                        ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                                                        AttributeLavorazione.Value = (k7 + 1 + nRipReali).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                                                        AttributeLavorazione.Value = (oStruttura.AG_dLungBox - oStruttura.AG_dQFin).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                                                        AttributeLavorazione.Value = (oStruttura.AG_dLungBox - oStruttura.AG_dQIn).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                                                        // Orientation-0 QD, unrounded in this loop.
                                                                                        AttributeLavorazione.Value = ((dDistanzaFinestraCumulata + oStruttura.AG_dQBaseT) + oStruttura.AG_dLarg * k7 + oStruttura.AG_dDistanza * k7).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        //Profondità
                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        //Larghezza
                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                                                    }
                                                                                    else if (oStruttura.AG_bOrient == 1)
                                                                                    {
                                                                                        ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                                                        AttributeLavorazione.Value = (k7 + 1 + nRipReali).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                                                        // Orientation-1 QL and QR here do not subtract
                                                                                        // AG_sRifiloTrasversale.
                                                                                        AttributeLavorazione.Value = (oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQFin - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k7 - oStruttura.AG_dDistanza * k7).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                                                        AttributeLavorazione.Value = (oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQIn - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k7 - oStruttura.AG_dDistanza * k7).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dQBaseT.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        //Profondità
                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        //Larghezza
                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                                                    }
                                                                                }
                                                                                // The Num base advances by this record's
                                                                                // repetitions.
                                                                                nRipReali = nRipReali + oStruttura.AG_nRipetizioni;

                                                                                if (oStruttura.AG_bOrient == 0)
                                                                                {
                                                                                    // The offset grows by k7 widths plus k7 - 1 gaps.
                                                                                    dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dLarg + oStruttura.AG_dLarg * (k7 - 1) + oStruttura.AG_dDistanza * (k7 - 1);
                                                                                }
                                                                                else if (oStruttura.AG_bOrient == 1)
                                                                                {
                                                                                    dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * (k7 - 1) + oStruttura.AG_dDistanza * (k7 - 1);
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                    // WINDOW for this W piece; QL and QR are dLungBox
                                                                    // minus dQFin and dQIn, with no trim.
                                                                    if (r.nFinestra >= 1)
                                                                    {
                                                                        ElementLavorazione = xmlLotto1.CreateElement("WINDOW");

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                                        AttributeLavorazione.Value = r.nFinestra.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                                        AttributeLavorazione.Value = (r.dLungBox - r.dQFin).ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                                        AttributeLavorazione.Value = (r.dLungBox - r.dQIn).ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                                        AttributeLavorazione.Value = r.dQBaseT.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                                        AttributeLavorazione.Value = r.dAlt.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                                        AttributeLavorazione.Value = r.dCorrez.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                                        AttributeLavorazione.Value = r.bAutoCorrez.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                                    }

                                                                    // The label is matched against the W ID just
                                                                    // written.
                                                                    if ((r.nEtichetta >= 1) && (r.AG_aLabel != null))
                                                                    {
                                                                        for (int k6 = 0; k6 < r.AG_aLabel.Count; k6++)
                                                                        {
                                                                            Editor.stEtichetta o = (Editor.stEtichetta)r.AG_aLabel[k6];
                                                                            if ((o.AG_sId == sIDRef) || (BeamMainForm1.AG_bLeggeTutteLeEtichette))
                                                                            {
                                                                                ElementLavorazione = xmlLotto1.CreateElement("LABEL");

                                                                                AttributeLavorazione = xmlLotto1.CreateAttribute("Code");
                                                                                AttributeLavorazione.Value = o.AG_sCodice.ToString();
                                                                                ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                AttributeLavorazione = xmlLotto1.CreateAttribute("Rep");
                                                                                AttributeLavorazione.Value = o.AG_nRip.ToString();
                                                                                ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                ElementPieceW.AppendChild(ElementLavorazione);
                                                                                // At most one label per piece.
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // No break here: the k5 loop goes on and tests the
                                                                // next W number.
                                                                nW++;
                                                                bElementWOk = true;
                                                            }
                                                            nIndicePezzo++;
                                                        }
                                                        if (bElementWOk)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    if (bElementWOk)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (bElementWOk)
                                                {
                                                    break;
                                                }
                                            }
                                            if (bElementWOk)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Base step for any further W row scanned in this pass.
                                    nRepW = r.Rep;

                                    if (bElementWOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                            }

                            // Emits the machining of the row that ended the pass under the node
                            // that row produced; when riga is null nothing is added.
                            if (riga != null)
                            {
                                // Same groove layout and numbering as the forced case, without the
                                // trim; each groove's parent is chosen from the pass flags.
                                if (riga.AG_aRecord != null)
                                {
                                    int nRipReali = 0;
                                    double dDistanzaFinestraCumulata = 0;
                                    for (int k1 = 0; k1 < riga.AG_aRecord.Count; k1++)
                                    {
                                        frmInsSolchi.stRecord oStruttura = (frmInsSolchi.stRecord)riga.AG_aRecord[k1];
                                        if (oStruttura.AG_nSolco >= 1)
                                        {
                                            if (k1 > 0)
                                            {
                                                dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dDistanza;
                                            }
                                            int k2;
                                            for (k2 = 0; k2 < oStruttura.AG_nRipetizioni; k2++)
                                            {
                                                if (oStruttura.AG_bOrient == 0)
                                                {
                                                    ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                    AttributeLavorazione.Value = (k2 + 1 + nRipReali).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                                    AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                    AttributeLavorazione.Value = (oStruttura.AG_dLungBox - oStruttura.AG_dQFin).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                    AttributeLavorazione.Value = (oStruttura.AG_dLungBox - oStruttura.AG_dQIn).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                    // QD is offset plus QBaseT plus k2 times width plus
                                                    // gap, as in the forced case.
                                                    AttributeLavorazione.Value = ((dDistanzaFinestraCumulata + oStruttura.AG_dQBaseT) + oStruttura.AG_dLarg * k2 + oStruttura.AG_dDistanza * k2).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    //Profondità
                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                                    AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    //Larghezza
                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                    AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                                    AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                    AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                    AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    // The flags are checked from panel down and the
                                                    // first true one wins. When a pass opened a
                                                    // longitudinal panel and then wrote its stripe,
                                                    // bPanelOk was cleared, so the stripe receives the
                                                    // groove.
                                                    if (bPanelOk)
                                                    {
                                                        Element.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bStripeOk)
                                                    {
                                                        ElementStripe.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementOk)
                                                    {
                                                        ElementPiece.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementZOk)
                                                    {
                                                        ElementPieceZ.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementWOk)
                                                    {
                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                    }
                                                }
                                                else if (oStruttura.AG_bOrient == 1)
                                                {
                                                    ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                    AttributeLavorazione.Value = (k2 + 1 + nRipReali).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                                    AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                    // Orientation-1 positions as in the forced case,
                                                    // without the trim.
                                                    AttributeLavorazione.Value = (oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQFin - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k2 - oStruttura.AG_dDistanza * k2).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                    AttributeLavorazione.Value = (oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQIn - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k2 - oStruttura.AG_dDistanza * k2).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                    AttributeLavorazione.Value = oStruttura.AG_dQBaseT.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    //Profondità
                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                                    AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    //Larghezza
                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                    AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                                    AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                    AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                    AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    // Same parent choice as for orientation 0.
                                                    if (bPanelOk)
                                                    {
                                                        Element.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bStripeOk)
                                                    {
                                                        ElementStripe.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementOk)
                                                    {
                                                        ElementPiece.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementZOk)
                                                    {
                                                        ElementPieceZ.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementWOk)
                                                    {
                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                    }
                                                }
                                            }
                                            // The Num base advances by this record's repetitions.
                                            nRipReali = nRipReali + oStruttura.AG_nRipetizioni;

                                            if (oStruttura.AG_bOrient == 0)
                                            {
                                                // The offset grows by the total span of this
                                                // record's repetitions.
                                                dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dLarg + oStruttura.AG_dLarg * (k2 - 1) + oStruttura.AG_dDistanza * (k2 - 1);
                                            }
                                            else if (oStruttura.AG_bOrient == 1)
                                            {
                                                dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * (k2 - 1) + oStruttura.AG_dDistanza * (k2 - 1);
                                            }
                                        }
                                    }
                                }

                                // Window of the producing row, placed by the same flag chain.
                                if (riga.nFinestra >= 1)
                                {
                                    ElementLavorazione = xmlLotto1.CreateElement("WINDOW");

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                    AttributeLavorazione.Value = riga.nFinestra.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                    // No trim is subtracted here, unlike the forced case.
                                    AttributeLavorazione.Value = (riga.dLungBox - riga.dQFin).ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                    AttributeLavorazione.Value = (riga.dLungBox - riga.dQIn).ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                    AttributeLavorazione.Value = riga.dQBaseT.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                    AttributeLavorazione.Value = riga.dAlt.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                    AttributeLavorazione.Value = riga.dCorrez.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                    AttributeLavorazione.Value = riga.bAutoCorrez.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    if (bPanelOk)
                                    {
                                        Element.AppendChild(ElementLavorazione);
                                    }
                                    else if (bStripeOk)
                                    {
                                        ElementStripe.AppendChild(ElementLavorazione);
                                    }
                                    else if (bElementOk)
                                    {
                                        ElementPiece.AppendChild(ElementLavorazione);
                                    }
                                    else if (bElementZOk)
                                    {
                                        ElementPieceZ.AppendChild(ElementLavorazione);
                                    }
                                    else if (bElementWOk)
                                    {
                                        ElementPieceW.AppendChild(ElementLavorazione);
                                    }
                                }

                                // sIDRef now holds the ID of the node just written; for a W row
                                // that is the last W piece of the pass.
                                if ((riga.nEtichetta >= 1) && (riga.AG_aLabel != null))
                                {
                                    for (int k1 = 0; k1 < riga.AG_aLabel.Count; k1++)
                                    {
                                        Editor.stEtichetta o = (Editor.stEtichetta)riga.AG_aLabel[k1];
                                        if ((o.AG_sId == sIDRef) || (BeamMainForm1.AG_bLeggeTutteLeEtichette))
                                        {
                                            ElementLavorazione = xmlLotto1.CreateElement("LABEL");

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Code");
                                            AttributeLavorazione.Value = o.AG_sCodice.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Rep");
                                            AttributeLavorazione.Value = o.AG_nRip.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            if (bPanelOk)
                                            {
                                                Element.AppendChild(ElementLavorazione);
                                            }
                                            else if (bStripeOk)
                                            {
                                                ElementStripe.AppendChild(ElementLavorazione);
                                            }
                                            else if (bElementOk)
                                            {
                                                ElementPiece.AppendChild(ElementLavorazione);
                                            }
                                            else if (bElementZOk)
                                            {
                                                ElementPieceZ.AppendChild(ElementLavorazione);
                                            }
                                            else if (bElementWOk)
                                            {
                                                ElementPieceW.AppendChild(ElementLavorazione);
                                            }
                                            // At most one label per node.
                                            break;
                                        }
                                    }
                                }
                            }

                            // State block: moves the search down a level after a success and up a
                            // level after a failure.
                            if (bPezzoPanelOk)
                            {
                                // No panel this pass: the search drops to stripes, with the
                                // longitudinal stripe count restarted.
                                if (!bPanelOk)
                                {
                                    bPezzoPanelOk = false;
                                    bPezzoStripeOk = true;
                                    nLongTagliati = 0;
                                    // Lets the first Longitudinale row met in the stripe search
                                    // move the panel base on.
                                    bStripeLongScritta = true;
                                    // While the cut totals are not exhausted the loop goes on with
                                    // the stripe search; continue in a do-while jumps to the while
                                    // test, so the loop still ends if both conditions fail.
                                    if (!bFineTagliContinuoLong)
                                    {
                                        continue;
                                    }
                                    // Totals exhausted and all pretaglio panels counted: the loop
                                    // ends without a residual panel.
                                    if (nPretagliTagliati >= nRipPretagli)
                                    {
                                        break;
                                    }
                                    // Otherwise the last Pretaglio row in the list supplies the
                                    // residual panel.
                                    MxRecord rigaUltimoPretaglio = null;
                                    foreach (MxRecord r in prev._mxExec)
                                    {
                                        if (r.CutType == CuttingType.Pretaglio)
                                        {
                                            rigaUltimoPretaglio = r;
                                        }
                                    }
                                    if (rigaUltimoPretaglio == null)
                                    {
                                        break;
                                    }
                                    // The first Residue piece of that row must exist; a width that
                                    // Funzioni.Uguale matches to 0 at 0.001, or one that is not
                                    // positive, ends the loop without writing it.
                                    Piece pResiduo = rigaUltimoPretaglio.Residue[0];
                                    if (Funzioni.Uguale(pResiduo.XMax - pResiduo.XMin, 0, 0.001) || !(pResiduo.XMax - pResiduo.XMin > 0))
                                    {
                                        break;
                                    }
                                    // The residual panel takes number nLung, the Residue piece's
                                    // width and sDimH as height; neither nLung nor sIDRef is
                                    // updated.
                                    Element = xmlLotto1.CreateElement("PANEL");

                                    Attribute = xmlLotto1.CreateAttribute("ID");
                                    Attribute.Value = nLung.ToString().PadLeft(2, '0');
                                    Element.Attributes.Append(Attribute);

                                    Attribute = xmlLotto1.CreateAttribute("L");
                                    Attribute.Value = (pResiduo.XMax - pResiduo.XMin).ToString();
                                    Element.Attributes.Append(Attribute);

                                    Attribute = xmlLotto1.CreateAttribute("H");
                                    Attribute.Value = sDimH.ToString();
                                    Element.Attributes.Append(Attribute);

                                    nodLotto1.AppendChild(Element);

                                    // The loop ends here either way; when nLung is not below
                                    // nRipPretagli, clearing bFinePezziValidi also suppresses the
                                    // closing panel after the loop.
                                    if (nLung < nRipPretagli)
                                    {
                                        break;
                                    }
                                    bFinePezziValidi = false;
                                    break;
                                }
                                // Panel written: the next pass searches its stripes.
                                bPezzoStripeOk = true;
                                bPezzoPanelOk = false;
                            }
                            else if (bPezzoStripeOk)
                            {
                                // No stripe left: back to the panel search, and once all nRipLong
                                // stripes are counted the flag makes the next failed panel search
                                // end the loop.
                                if (!bStripeOk)
                                {
                                    bPezzoStripeOk = false;
                                    if (bPretaglioLungoTrovato)
                                    {
                                        bPezzoPanelOk = true;
                                        if (nLongTagliati >= nRipLong)
                                        {
                                            bFineTagliContinuoLong = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Stripe written: the next pass searches its elements.
                                    bPezzoElementOk = true;
                                    bPezzoStripeOk = false;
                                }
                            }
                            else if (bPezzoElementOk)
                            {
                                // No element left in this stripe: element numbering restarts and
                                // the next pass looks for the next stripe.
                                if (!bElementOk)
                                {
                                    bPezzoElementOk = false;
                                    nTras = 1;
                                    bPezzoStripeOk = true;
                                }
                                else
                                {
                                    // Element written: the next pass searches its Z elements.
                                    bPezzoZElementOk = true;
                                    bPezzoElementOk = false;
                                }
                            }
                            else if (bPezzoZElementOk)
                            {
                                // No Z element left: Z numbering restarts and the search returns
                                // to the next element.
                                if (!bElementZOk)
                                {
                                    bPezzoZElementOk = false;
                                    nZeta = 1;
                                    bPezzoElementOk = true;
                                }
                                else
                                {
                                    // Z element written: the next pass searches its W elements.
                                    bPezzoWElementOk = true;
                                    bPezzoZElementOk = false;
                                }
                            }
                            else if (bPezzoWElementOk)
                            {
                                // The W level has no success branch, so it stays there, writing
                                // further W pieces each pass, until a pass finds none; then nW
                                // restarts and the search returns to Z.
                                if (!bElementWOk)
                                {
                                    bPezzoWElementOk = false;
                                    nW = 1;
                                    bPezzoZElementOk = true;
                                }
                            }
                            else if ((!bPanelOk) && (!bStripeOk) && (!bElementOk) && (!bPezzoZElementOk) && (!bElementWOk))
                            {
                                // With no level active, the loop ends once a longitudinal stripe
                                // has been written.
                                if (bStripeLongScritta)
                                {
                                    break;
                                }
                            }
                        } while ((nLung <= nRipPretagli) || (nBaseLong <= nRipLong));

                        // Closing panel: written when bFinePezziValidi survived the loop and the
                        // number after the recorded panel equals nRipPretagli; with nRipPretagli 3
                        // and panel 02 recorded it becomes panel 03.
                        if (bFinePezziValidi && (nSerieIniziale == nRipPretagli))
                        {
                            Element = xmlLotto1.CreateElement("PANEL");

                            Attribute = xmlLotto1.CreateAttribute("ID");
                            Attribute.Value = nSerieIniziale.ToString().PadLeft(2, '0');
                            sIDRef = Attribute.Value;
                            Element.Attributes.Append(Attribute);

                            Attribute = xmlLotto1.CreateAttribute("L");
                            // Its L is the recorded panel's XMin, not a width; L and H are rounded
                            // to BeamMainForm1.AG_nDecimaliDouble decimals.
                            Attribute.Value = Math.Round(dQLPanelIniziale, BeamMainForm1.AG_nDecimaliDouble).ToString();
                            Element.Attributes.Append(Attribute);

                            Attribute = xmlLotto1.CreateAttribute("H");
                            Attribute.Value = Math.Round(dQHPanelIniziale, BeamMainForm1.AG_nDecimaliDouble).ToString();
                            Element.Attributes.Append(Attribute);

                            nodLotto1.AppendChild(Element);
                        }
                    }
                    else
                    {
                        // Track element and Z order within a stripe: bZetaScritta is raised by a Z
                        // element and cleared by a new stripe; bElementoDopoZeta is raised by an
                        // element written after a Z and cleared by that element's own Z. If it is
                        // still raised when the stripe level is reached, nErrore becomes 1.
                        bool bZetaScritta = false;
                        bool bElementoDopoZeta = false;

                        // Same pass scheme as the pretaglio loop; it is left through the breaks of
                        // the state block.
                        while (true)
                        {
                            // Bases and repetition counts are rebuilt on each pass.
                            nBasePretagli = 0;
                            int nBaseLong = 0;
                            int nBaseTras = 0;
                            int nBaseZeta = 0;
                            int nBaseW = 0;

                            int nRepPret = 1;
                            int nRepLong = 1;
                            int nRepTras = 1;
                            int nRepZeta = 1;
                            int nRepW = 1;

                            // Declared inside this loop, so it is reset on every pass.
                            bool bPrimoPretaglio = true;

                            bool bPanelOk = false;
                            bool bStripeOk = false;
                            bool bElementOk = false;
                            bool bElementZOk = false;
                            bool bElementWOk = false;

                            MxRecord riga = null;
                            // Previous row of this pass; it is updated at the end of each row the
                            // scan passes over.
                            MxRecord rigaPrecedente = null;

                            foreach (MxRecord r in prev._mxExec)
                            {
                                if (r.CutType == CuttingType.Pretaglio)
                                {
                                    if (bPrimoPretaglio)
                                    {
                                        nBasePretagli = 0;
                                        if ((!bPezzoStripeOk) && (!bPezzoElementOk) && (!bPezzoZElementOk) && (!bPezzoWElementOk))
                                        {
                                            bPezzoPanelOk = true;
                                        }
                                        bPrimoPretaglio = false;
                                    }
                                    nBasePretagli = nBasePretagli + nRepPret;
                                    int nIndicePezzo = 0;
                                    if (bPezzoPanelOk)
                                    {
                                        for (int k1 = 0; k1 < r.Rep; k1++)
                                        {
                                            Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                            if (nLung.ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0'))
                                            {
                                                Element = xmlLotto1.CreateElement("PANEL");

                                                Attribute = xmlLotto1.CreateAttribute("ID");
                                                Attribute.Value = nLung.ToString().PadLeft(2, '0');
                                                sIDRef = Attribute.Value;
                                                Element.Attributes.Append(Attribute);

                                                Attribute = xmlLotto1.CreateAttribute("L");
                                                Attribute.Value = Math.Round(p.XMax - p.XMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                Element.Attributes.Append(Attribute);

                                                Attribute = xmlLotto1.CreateAttribute("H");
                                                Attribute.Value = Math.Round(p.YMax - p.YMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                Element.Attributes.Append(Attribute);

                                                nodLotto1.AppendChild(Element);

                                                nLung++;
                                                bPanelOk = true;
                                                break;
                                            }
                                            nIndicePezzo++;
                                        }
                                    }
                                    nRepPret = r.Rep;
                                    nBaseLong = 0;
                                    nRepLong = 1;
                                    bPretaglioLungoTrovato = true;

                                    if (bPanelOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                else if ((r.CutType == CuttingType.Longitudinale) || (r.CutType == CuttingType.LongitudinaleP))
                                {
                                    if (bPretaglioLungoTrovato && bPezzoStripeOk)
                                    {
                                        if ((r.CutType == CuttingType.Longitudinale) && bPrimaVoltaContLong)
                                        {
                                            nBasePretagli = nBasePretagli + nRepPret;
                                            nBaseLong = 0;
                                            nRepLong = r.Rep;
                                            Piece pLong = (Piece)r.PieceOk[0];

                                            Element = xmlLotto1.CreateElement("PANEL");

                                            Attribute = xmlLotto1.CreateAttribute("ID");
                                            Attribute.Value = nLung.ToString().PadLeft(2, '0');
                                            sIDRef = Attribute.Value;
                                            Element.Attributes.Append(Attribute);

                                            Attribute = xmlLotto1.CreateAttribute("L");
                                            Attribute.Value = Math.Round(pLong.XMax - pLong.XMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                            Element.Attributes.Append(Attribute);

                                            Attribute = xmlLotto1.CreateAttribute("H");
                                            Attribute.Value = sDimH.ToString();
                                            Element.Attributes.Append(Attribute);

                                            nodLotto1.AppendChild(Element);

                                            bPrimaVoltaContLong = false;
                                            bPannelloLong = true;
                                            bPannelloLongPretaglio = true;
                                            nBaseLong = 0;
                                            nBaseTras = 0;
                                            nBaseZeta = 0;
                                            nBaseW = 0;
                                            nRepLong = 1;
                                            nRepTras = 1;
                                            nRepZeta = 1;
                                            nRepW = 1;
                                            nLong = 1;
                                            nTras = 1;
                                            nZeta = 1;
                                            nW = 1;
                                        }
                                        else if ((rigaPrecedente != null) && (r.CutType == CuttingType.Longitudinale) && bPretaglioLungoTrovato &&
                                                 ((rigaPrecedente.CutType == CuttingType.Pretaglio) || (rigaPrecedente.CutType == CuttingType.LongitudinaleP) ||
                                                  (rigaPrecedente.CutType == CuttingType.TrasversaleP) || (rigaPrecedente.CutType == CuttingType.ZetaP) ||
                                                  (rigaPrecedente.CutType == CuttingType.WP)))
                                        {
                                            nBasePretagli = nBasePretagli + nRepPret;
                                            nBaseLong = 0;
                                            nBaseTras = 0;
                                            nBaseZeta = 0;
                                            nBaseW = 0;
                                            nRepLong = 1;
                                            nRepTras = 1;
                                            nRepZeta = 1;
                                            nRepW = 1;
                                        }
                                    }
                                    else if (!bPretaglioLungoTrovato && (r.CutType == CuttingType.Longitudinale) && bPrimaVolta)
                                    {
                                        // When no Pretaglio row has been seen, the first
                                        // Longitudinale row opens a panel sized sDimL by sDimH and
                                        // switches straight to the stripe search, so the same row
                                        // can write the first stripe.
                                        Element = xmlLotto1.CreateElement("PANEL");

                                        Attribute = xmlLotto1.CreateAttribute("ID");
                                        Attribute.Value = nLung.ToString().PadLeft(2, '0');
                                        sIDRef = Attribute.Value;
                                        Element.Attributes.Append(Attribute);

                                        Attribute = xmlLotto1.CreateAttribute("L");
                                        Attribute.Value = sDimL.ToString();
                                        Element.Attributes.Append(Attribute);

                                        Attribute = xmlLotto1.CreateAttribute("H");
                                        Attribute.Value = sDimH.ToString();
                                        Element.Attributes.Append(Attribute);

                                        nodLotto1.AppendChild(Element);

                                        // nLung is not advanced, and with no Pretaglio row scanned
                                        // nBasePretagli stays 0 and nRepPret 1, so the stripe test
                                        // (nLung - 1) == nBasePretagli + k1 holds at k1 = 0.
                                        bPezzoStripeOk = true;
                                        bPrimaVolta = false;
                                    }

                                    // Stripe base: Longitudinale rows with Rep 3 and 2 get bases 1
                                    // and 4.
                                    nBaseLong = nBaseLong + nRepLong;
                                    int nIndicePezzo = 0;
                                    if (bPezzoStripeOk)
                                    {
                                        for (int k1 = 0; k1 < nRepPret; k1++)
                                        {
                                            for (int k2 = 0; k2 < r.Rep; k2++)
                                            {
                                                Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                                bool bPosizioneOk;
                                                // The panel number to match is nLung when
                                                // bPannelloLong is set, nLung - 1 otherwise.
                                                if (bPannelloLong)
                                                {
                                                    bPosizioneOk = nLung.ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0');
                                                }
                                                else
                                                {
                                                    bPosizioneOk = (nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0');
                                                }
                                                if (bPosizioneOk && (nLong.ToString().PadLeft(2, '0') == (nBaseLong + k2).ToString().PadLeft(2, '0')))
                                                {
                                                    // Reaching a new stripe with bElementoDopoZeta still
                                                    // raised reports nErrore 1.
                                                    if (bElementoDopoZeta)
                                                    {
                                                        nErrore = 1;
                                                    }
                                                    ElementStripe = xmlLotto1.CreateElement("STRIPE");

                                                    AttributeStripe = xmlLotto1.CreateAttribute("ID");
                                                    // With no Pretaglio row seen the ID uses nLung
                                                    // itself: panel 01 and stripe 02 give 0102.
                                                    if (bPretaglioLungoTrovato && !bPannelloLong)
                                                    {
                                                        AttributeStripe.Value = (nLung - 1).ToString().PadLeft(2, '0') + nLong.ToString().PadLeft(2, '0');
                                                    }
                                                    else
                                                    {
                                                        AttributeStripe.Value = nLung.ToString().PadLeft(2, '0') + nLong.ToString().PadLeft(2, '0');
                                                    }
                                                    sIDRef = AttributeStripe.Value;
                                                    ElementStripe.Attributes.Append(AttributeStripe);

                                                    AttributeStripe = xmlLotto1.CreateAttribute("L");
                                                    // In this loop sizes are rounded to
                                                    // BeamMainForm1.AG_nDecimaliDouble decimals before
                                                    // being written.
                                                    AttributeStripe.Value = Math.Round(p.XMax - p.XMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                    ElementStripe.Attributes.Append(AttributeStripe);

                                                    AttributeStripe = xmlLotto1.CreateAttribute("H");
                                                    AttributeStripe.Value = Math.Round(p.YMax - p.YMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                    ElementStripe.Attributes.Append(AttributeStripe);

                                                    Element.AppendChild(ElementStripe);

                                                    nLong++;
                                                    bStripeOk = true;
                                                    // A new stripe clears the Z marker, so the element
                                                    // and Z order is checked within each stripe.
                                                    bZetaScritta = false;
                                                    break;
                                                }
                                                nIndicePezzo++;
                                            }
                                            if (bStripeOk)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Transverse numbering restarts under each longitudinal row.
                                    nRepLong = r.Rep;
                                    nBaseTras = 0;
                                    nRepTras = 1;

                                    if (bStripeOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                else if ((r.CutType == CuttingType.Trasversale) || (r.CutType == CuttingType.TrasversaleSB) || (r.CutType == CuttingType.TrasversaleP))
                                {
                                    // Transverse rows use the same matching and flat index as in
                                    // the pretaglio loop.
                                    nBaseTras = nBaseTras + nRepTras;
                                    int nIndicePezzo = 0;
                                    if (bPezzoElementOk)
                                    {
                                        for (int k1 = 0; k1 < nRepPret; k1++)
                                        {
                                            for (int k2 = 0; k2 < nRepLong; k2++)
                                            {
                                                for (int k3 = 0; k3 < r.Rep; k3++)
                                                {
                                                    Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                                    // Parents are nodes from earlier passes, hence the
                                                    // counters minus one; the element is number nTras.
                                                    if (((nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0')) &&
                                                        ((nLong - 1).ToString().PadLeft(2, '0') == (nBaseLong + k2).ToString().PadLeft(2, '0')) &&
                                                        (nTras.ToString().PadLeft(2, '0') == (nBaseTras + k3).ToString().PadLeft(2, '0')))
                                                    {
                                                        ElementPiece = xmlLotto1.CreateElement("ELEMENT");

                                                        AttributePiece = xmlLotto1.CreateAttribute("ID");
                                                        if (bPretaglioLungoTrovato && !bPannelloLong)
                                                        {
                                                            AttributePiece.Value = (nLung - 1).ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + nTras.ToString().PadLeft(2, '0');
                                                        }
                                                        else
                                                        {
                                                            // Example with no Pretaglio row seen: nLung 1,
                                                            // stripe nLong - 1 = 2 and nTras 3 give 010203.
                                                            AttributePiece.Value = nLung.ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + nTras.ToString().PadLeft(2, '0');
                                                        }
                                                        sIDRef = AttributePiece.Value;
                                                        ElementPiece.Attributes.Append(AttributePiece);

                                                        AttributePiece = xmlLotto1.CreateAttribute("L");
                                                        AttributePiece.Value = Math.Round(p.XMax - p.XMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                        ElementPiece.Attributes.Append(AttributePiece);

                                                        AttributePiece = xmlLotto1.CreateAttribute("H");
                                                        AttributePiece.Value = Math.Round(p.YMax - p.YMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                        ElementPiece.Attributes.Append(AttributePiece);

                                                        ElementStripe.AppendChild(ElementPiece);

                                                        nTras++;
                                                        bElementOk = true;
                                                        // An element written after a Z element in this
                                                        // stripe raises bElementoDopoZeta until a Z of its
                                                        // own clears it.
                                                        if (bZetaScritta)
                                                        {
                                                            bElementoDopoZeta = true;
                                                        }
                                                        break;
                                                    }
                                                    nIndicePezzo++;
                                                }
                                                if (bElementOk)
                                                {
                                                    break;
                                                }
                                            }
                                            if (bElementOk)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    nRepTras = r.Rep;
                                    nBaseZeta = 0;
                                    nRepZeta = 1;

                                    if (bElementOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                else if ((r.CutType == CuttingType.Zeta) || (r.CutType == CuttingType.ZetaP))
                                {
                                    // Zeta and ZetaP rows, matched one level deeper.
                                    nBaseZeta = nBaseZeta + nRepZeta;
                                    int nIndicePezzo = 0;
                                    if (bPezzoZElementOk)
                                    {
                                        for (int k1 = 0; k1 < nRepPret; k1++)
                                        {
                                            for (int k2 = 0; k2 < nRepLong; k2++)
                                            {
                                                for (int k3 = 0; k3 < nRepTras; k3++)
                                                {
                                                    for (int k4 = 0; k4 < r.Rep; k4++)
                                                    {
                                                        Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                                        if (((nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0')) &&
                                                            ((nLong - 1).ToString().PadLeft(2, '0') == (nBaseLong + k2).ToString().PadLeft(2, '0')) &&
                                                            ((nTras - 1).ToString().PadLeft(2, '0') == (nBaseTras + k3).ToString().PadLeft(2, '0')) &&
                                                            (nZeta.ToString().PadLeft(2, '0') == (nBaseZeta + k4).ToString().PadLeft(2, '0')))
                                                        {
                                                            ElementPieceZ = xmlLotto1.CreateElement("ELEMENTZ");

                                                            AttributePieceZ = xmlLotto1.CreateAttribute("ID");
                                                            if (bPretaglioLungoTrovato && !bPannelloLong)
                                                            {
                                                                AttributePieceZ.Value = (nLung - 1).ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + (nTras - 1).ToString().PadLeft(2, '0') + nZeta.ToString().PadLeft(2, '0');
                                                            }
                                                            else
                                                            {
                                                                AttributePieceZ.Value = nLung.ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + (nTras - 1).ToString().PadLeft(2, '0') + nZeta.ToString().PadLeft(2, '0');
                                                            }
                                                            sIDRef = AttributePieceZ.Value;
                                                            ElementPieceZ.Attributes.Append(AttributePieceZ);

                                                            AttributePieceZ = xmlLotto1.CreateAttribute("L");
                                                            AttributePieceZ.Value = Math.Round(p.XMax - p.XMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                            ElementPieceZ.Attributes.Append(AttributePieceZ);

                                                            AttributePieceZ = xmlLotto1.CreateAttribute("H");
                                                            AttributePieceZ.Value = Math.Round(p.YMax - p.YMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                            ElementPieceZ.Attributes.Append(AttributePieceZ);

                                                            ElementPiece.AppendChild(ElementPieceZ);

                                                            nZeta++;
                                                            bElementZOk = true;
                                                            // Writing a Z element clears the pending flag for
                                                            // the element above it and records that a Z exists
                                                            // in this stripe.
                                                            bElementoDopoZeta = false;
                                                            bZetaScritta = true;
                                                            break;
                                                        }
                                                        nIndicePezzo++;
                                                    }
                                                    if (bElementZOk)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (bElementZOk)
                                                {
                                                    break;
                                                }
                                            }
                                            if (bElementZOk)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    nRepZeta = r.Rep;
                                    nBaseW = 0;
                                    nRepW = 1;

                                    if (bElementZOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                else if ((r.CutType == CuttingType.W) || (r.CutType == CuttingType.WP))
                                {
                                    // W rows; as in the pretaglio loop a match does not break the
                                    // k5 loop.
                                    nBaseW = nBaseW + nRepW;
                                    int nIndicePezzo = 0;
                                    if (bPezzoWElementOk)
                                    {
                                        for (int k1 = 0; k1 < nRepPret; k1++)
                                        {
                                            for (int k2 = 0; k2 < nRepLong; k2++)
                                            {
                                                for (int k3 = 0; k3 < nRepTras; k3++)
                                                {
                                                    for (int k4 = 0; k4 < nRepZeta; k4++)
                                                    {
                                                        // All remaining W pieces of the row under the
                                                        // current parents are written in this pass.
                                                        for (int k5 = 0; k5 < r.Rep; k5++)
                                                        {
                                                            Piece p = (Piece)r.PieceOk[nIndicePezzo];
                                                            if (((nLung - 1).ToString().PadLeft(2, '0') == (nBasePretagli + k1).ToString().PadLeft(2, '0')) &&
                                                                ((nLong - 1).ToString().PadLeft(2, '0') == (nBaseLong + k2).ToString().PadLeft(2, '0')) &&
                                                                ((nTras - 1).ToString().PadLeft(2, '0') == (nBaseTras + k3).ToString().PadLeft(2, '0')) &&
                                                                ((nZeta - 1).ToString().PadLeft(2, '0') == (nBaseZeta + k4).ToString().PadLeft(2, '0')) &&
                                                                (nW.ToString().PadLeft(2, '0') == (nBaseW + k5).ToString().PadLeft(2, '0')))
                                                            {
                                                                ElementPieceW = xmlLotto1.CreateElement("ELEMENTW");

                                                                AttributePieceW = xmlLotto1.CreateAttribute("ID");
                                                                if (bPretaglioLungoTrovato && !bPannelloLong)
                                                                {
                                                                    AttributePieceW.Value = (nLung - 1).ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + (nTras - 1).ToString().PadLeft(2, '0') + (nZeta - 1).ToString().PadLeft(2, '0') + nW.ToString().PadLeft(2, '0');
                                                                }
                                                                else
                                                                {
                                                                    AttributePieceW.Value = nLung.ToString().PadLeft(2, '0') + (nLong - 1).ToString().PadLeft(2, '0') + (nTras - 1).ToString().PadLeft(2, '0') + (nZeta - 1).ToString().PadLeft(2, '0') + nW.ToString().PadLeft(2, '0');
                                                                }
                                                                sIDRef = AttributePieceW.Value;
                                                                ElementPieceW.Attributes.Append(AttributePieceW);

                                                                AttributePieceW = xmlLotto1.CreateAttribute("L");
                                                                AttributePieceW.Value = Math.Round(p.XMax - p.XMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                ElementPieceW.Attributes.Append(AttributePieceW);

                                                                AttributePieceW = xmlLotto1.CreateAttribute("H");
                                                                AttributePieceW.Value = Math.Round(p.YMax - p.YMin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                ElementPieceW.Attributes.Append(AttributePieceW);

                                                                ElementPieceZ.AppendChild(ElementPieceW);

                                                                // Machining for W pieces below k5 = r.Rep - 1; the
                                                                // piece at r.Rep - 1 gets it after the scan.
                                                                if (k5 < r.Rep - 1)
                                                                {
                                                                    if (r.AG_aRecord != null)
                                                                    {
                                                                        int nRipReali = 0;
                                                                        double dDistanzaFinestraCumulata = 0;
                                                                        for (int k6 = 0; k6 < r.AG_aRecord.Count; k6++)
                                                                        {
                                                                            frmInsSolchi.stRecord oStruttura = (frmInsSolchi.stRecord)r.AG_aRecord[k6];
                                                                            if (oStruttura.AG_nSolco >= 1)
                                                                            {
                                                                                if (k6 > 0)
                                                                                {
                                                                                    dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dDistanza;
                                                                                }
                                                                                int k7;
                                                                                for (k7 = 0; k7 < oStruttura.AG_nRipetizioni; k7++)
                                                                                {
                                                                                    if (oStruttura.AG_bOrient == 0)
                                                                                    {
                                                                                        ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                                                        AttributeLavorazione.Value = (k7 + 1 + nRipReali).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                                                        // Unlike the pretaglio loop, QL, QR and QD of these
                                                                                        // grooves are rounded; Depth and DimY are written as
                                                                                        // given.
                                                                                        AttributeLavorazione.Value = Math.Round(oStruttura.AG_dLungBox - oStruttura.AG_dQFin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                                                        AttributeLavorazione.Value = Math.Round(oStruttura.AG_dLungBox - oStruttura.AG_dQIn, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                                                        AttributeLavorazione.Value = Math.Round((dDistanzaFinestraCumulata + oStruttura.AG_dQBaseT) + oStruttura.AG_dLarg * k7 + oStruttura.AG_dDistanza * k7, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        //Profondità
                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        //Larghezza
                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                                                    }
                                                                                    else if (oStruttura.AG_bOrient == 1)
                                                                                    {
                                                                                        ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                                                        AttributeLavorazione.Value = (k7 + 1 + nRipReali).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                                                        // Orientation-1 QL without the trim, rounded.
                                                                                        AttributeLavorazione.Value = Math.Round(oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQFin - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k7 - oStruttura.AG_dDistanza * k7, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                                                        AttributeLavorazione.Value = Math.Round(oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQIn - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k7 - oStruttura.AG_dDistanza * k7, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dQBaseT.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        //Profondità
                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        //Larghezza
                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                                                        AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                                                    }
                                                                                }
                                                                                nRipReali = nRipReali + oStruttura.AG_nRipetizioni;

                                                                                if (oStruttura.AG_bOrient == 0)
                                                                                {
                                                                                    dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dLarg + oStruttura.AG_dLarg * (k7 - 1) + oStruttura.AG_dDistanza * (k7 - 1);
                                                                                }
                                                                                else if (oStruttura.AG_bOrient == 1)
                                                                                {
                                                                                    dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * (k7 - 1) + oStruttura.AG_dDistanza * (k7 - 1);
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                    // Window for this W piece; QL and QR rounded, QD and
                                                                    // DimY not.
                                                                    if (r.nFinestra >= 1)
                                                                    {
                                                                        ElementLavorazione = xmlLotto1.CreateElement("WINDOW");

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                                        AttributeLavorazione.Value = r.nFinestra.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                                        AttributeLavorazione.Value = Math.Round(r.dLungBox - r.dQFin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                                        AttributeLavorazione.Value = Math.Round(r.dLungBox - r.dQIn, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                                        AttributeLavorazione.Value = r.dQBaseT.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                                        AttributeLavorazione.Value = r.dAlt.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                                        AttributeLavorazione.Value = r.dCorrez.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                                        AttributeLavorazione.Value = r.bAutoCorrez.ToString();
                                                                        ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                                    }

                                                                    if ((r.nEtichetta >= 1) && (r.AG_aLabel != null))
                                                                    {
                                                                        for (int k6 = 0; k6 < r.AG_aLabel.Count; k6++)
                                                                        {
                                                                            Editor.stEtichetta o = (Editor.stEtichetta)r.AG_aLabel[k6];
                                                                            if ((o.AG_sId == sIDRef) || (BeamMainForm1.AG_bLeggeTutteLeEtichette))
                                                                            {
                                                                                ElementLavorazione = xmlLotto1.CreateElement("LABEL");

                                                                                AttributeLavorazione = xmlLotto1.CreateAttribute("Code");
                                                                                AttributeLavorazione.Value = o.AG_sCodice.ToString();
                                                                                ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                AttributeLavorazione = xmlLotto1.CreateAttribute("Rep");
                                                                                AttributeLavorazione.Value = o.AG_nRip.ToString();
                                                                                ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                                                ElementPieceW.AppendChild(ElementLavorazione);
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // No break: the next k5 is tested against the
                                                                // advanced nW.
                                                                nW++;
                                                                bElementWOk = true;
                                                            }
                                                            nIndicePezzo++;
                                                        }
                                                        if (bElementWOk)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    if (bElementWOk)
                                                    {
                                                        break;
                                                    }
                                                }
                                                if (bElementWOk)
                                                {
                                                    break;
                                                }
                                            }
                                            if (bElementWOk)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    nRepW = r.Rep;

                                    if (bElementWOk)
                                    {
                                        riga = r;
                                        break;
                                    }
                                }
                                // Not reached for a row that ends the scan; the arms above read it
                                // as the row before r.
                                rigaPrecedente = r;
                            }

                            // Machining of the producing row, rounded like the W blocks.
                            if (riga != null)
                            {
                                // Same groove numbering and offsets as the other blocks, with QL,
                                // QR and QD rounded.
                                if (riga.AG_aRecord != null)
                                {
                                    int nRipReali = 0;
                                    double dDistanzaFinestraCumulata = 0;
                                    for (int k1 = 0; k1 < riga.AG_aRecord.Count; k1++)
                                    {
                                        frmInsSolchi.stRecord oStruttura = (frmInsSolchi.stRecord)riga.AG_aRecord[k1];
                                        if (oStruttura.AG_nSolco >= 1)
                                        {
                                            if (k1 > 0)
                                            {
                                                dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dDistanza;
                                            }
                                            int k2;
                                            for (k2 = 0; k2 < oStruttura.AG_nRipetizioni; k2++)
                                            {
                                                if (oStruttura.AG_bOrient == 0)
                                                {
                                                    ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                    AttributeLavorazione.Value = (k2 + 1 + nRipReali).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                                    AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                    AttributeLavorazione.Value = Math.Round(oStruttura.AG_dLungBox - oStruttura.AG_dQFin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                    AttributeLavorazione.Value = Math.Round(oStruttura.AG_dLungBox - oStruttura.AG_dQIn, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                    AttributeLavorazione.Value = Math.Round((dDistanzaFinestraCumulata + oStruttura.AG_dQBaseT) + oStruttura.AG_dLarg * k2 + oStruttura.AG_dDistanza * k2, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    //Profondità
                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                                    AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    //Larghezza
                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                    AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                                    AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                    AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                    AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    // Parent chosen by the first true pass flag, as in
                                                    // the pretaglio loop.
                                                    if (bPanelOk)
                                                    {
                                                        Element.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bStripeOk)
                                                    {
                                                        ElementStripe.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementOk)
                                                    {
                                                        ElementPiece.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementZOk)
                                                    {
                                                        ElementPieceZ.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementWOk)
                                                    {
                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                    }
                                                }
                                                else if (oStruttura.AG_bOrient == 1)
                                                {
                                                    ElementLavorazione = xmlLotto1.CreateElement("GROOVE");

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                                    AttributeLavorazione.Value = (k2 + 1 + nRipReali).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Orient");
                                                    AttributeLavorazione.Value = oStruttura.AG_bOrient.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                                    AttributeLavorazione.Value = Math.Round(oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQFin - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k2 - oStruttura.AG_dDistanza * k2, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                                    AttributeLavorazione.Value = Math.Round(oStruttura.AG_dLungBox - dDistanzaFinestraCumulata - oStruttura.AG_dQIn - (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * k2 - oStruttura.AG_dDistanza * k2, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                                    AttributeLavorazione.Value = oStruttura.AG_dQBaseT.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    //Profondità
                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Depth");
                                                    AttributeLavorazione.Value = oStruttura.AG_dProf.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    //Larghezza
                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                                    AttributeLavorazione.Value = oStruttura.AG_dLarg.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Interr");
                                                    AttributeLavorazione.Value = oStruttura.AG_bInterr.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                                    AttributeLavorazione.Value = oStruttura.AG_dCorrez.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                                    AttributeLavorazione.Value = oStruttura.AG_bAutoCorrez.ToString();
                                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                                    if (bPanelOk)
                                                    {
                                                        Element.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bStripeOk)
                                                    {
                                                        ElementStripe.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementOk)
                                                    {
                                                        ElementPiece.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementZOk)
                                                    {
                                                        ElementPieceZ.AppendChild(ElementLavorazione);
                                                    }
                                                    else if (bElementWOk)
                                                    {
                                                        ElementPieceW.AppendChild(ElementLavorazione);
                                                    }
                                                }
                                            }
                                            nRipReali = nRipReali + oStruttura.AG_nRipetizioni;

                                            if (oStruttura.AG_bOrient == 0)
                                            {
                                                dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + oStruttura.AG_dLarg + oStruttura.AG_dLarg * (k2 - 1) + oStruttura.AG_dDistanza * (k2 - 1);
                                            }
                                            else if (oStruttura.AG_bOrient == 1)
                                            {
                                                dDistanzaFinestraCumulata = dDistanzaFinestraCumulata + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) + (oStruttura.AG_dQFin - oStruttura.AG_dQIn) * (k2 - 1) + oStruttura.AG_dDistanza * (k2 - 1);
                                            }
                                        }
                                    }
                                }

                                // Window of the producing row; QL and QR rounded.
                                if (riga.nFinestra >= 1)
                                {
                                    ElementLavorazione = xmlLotto1.CreateElement("WINDOW");

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Num");
                                    AttributeLavorazione.Value = riga.nFinestra.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QL");
                                    AttributeLavorazione.Value = Math.Round(riga.dLungBox - riga.dQFin, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QR");
                                    AttributeLavorazione.Value = Math.Round(riga.dLungBox - riga.dQIn, BeamMainForm1.AG_nDecimaliDouble).ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("QD");
                                    AttributeLavorazione.Value = riga.dQBaseT.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("DimY");
                                    AttributeLavorazione.Value = riga.dAlt.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("Corr");
                                    AttributeLavorazione.Value = riga.dCorrez.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    AttributeLavorazione = xmlLotto1.CreateAttribute("AutoCorr");
                                    AttributeLavorazione.Value = riga.bAutoCorrez.ToString();
                                    ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                    if (bPanelOk)
                                    {
                                        Element.AppendChild(ElementLavorazione);
                                    }
                                    else if (bStripeOk)
                                    {
                                        ElementStripe.AppendChild(ElementLavorazione);
                                    }
                                    else if (bElementOk)
                                    {
                                        ElementPiece.AppendChild(ElementLavorazione);
                                    }
                                    else if (bElementZOk)
                                    {
                                        ElementPieceZ.AppendChild(ElementLavorazione);
                                    }
                                    else if (bElementWOk)
                                    {
                                        ElementPieceW.AppendChild(ElementLavorazione);
                                    }
                                }

                                // One label at most, matched against the ID just written.
                                if ((riga.nEtichetta >= 1) && (riga.AG_aLabel != null))
                                {
                                    for (int k1 = 0; k1 < riga.AG_aLabel.Count; k1++)
                                    {
                                        Editor.stEtichetta o = (Editor.stEtichetta)riga.AG_aLabel[k1];
                                        if ((o.AG_sId == sIDRef) || (BeamMainForm1.AG_bLeggeTutteLeEtichette))
                                        {
                                            ElementLavorazione = xmlLotto1.CreateElement("LABEL");

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Code");
                                            AttributeLavorazione.Value = o.AG_sCodice.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            AttributeLavorazione = xmlLotto1.CreateAttribute("Rep");
                                            AttributeLavorazione.Value = o.AG_nRip.ToString();
                                            ElementLavorazione.Attributes.Append(AttributeLavorazione);

                                            if (bPanelOk)
                                            {
                                                Element.AppendChild(ElementLavorazione);
                                            }
                                            else if (bStripeOk)
                                            {
                                                ElementStripe.AppendChild(ElementLavorazione);
                                            }
                                            else if (bElementOk)
                                            {
                                                ElementPiece.AppendChild(ElementLavorazione);
                                            }
                                            else if (bElementZOk)
                                            {
                                                ElementPieceZ.AppendChild(ElementLavorazione);
                                            }
                                            else if (bElementWOk)
                                            {
                                                ElementPieceW.AppendChild(ElementLavorazione);
                                            }
                                            break;
                                        }
                                    }
                                }
                            }

                            // State block of this loop; it differs from the pretaglio one at the
                            // panel and stripe levels.
                            if (bPezzoPanelOk)
                            {
                                // A failed panel search ends this loop outright; there is no
                                // residual or closing panel here.
                                if (!bPanelOk)
                                {
                                    bPezzoPanelOk = false;
                                    break;
                                }
                                bPezzoStripeOk = true;
                                bPezzoPanelOk = false;
                            }
                            else if (bPezzoStripeOk)
                            {
                                // Coming back to the stripe level with bElementoDopoZeta raised
                                // reports nErrore 1; nothing in the loop sets it back to 0.
                                if (bElementoDopoZeta)
                                {
                                    nErrore = 1;
                                }
                                // No further stripe: the stripe level is left. Without a Pretaglio
                                // row seen no level stays active, so the next pass writes nothing
                                // and ends the loop at its final check.
                                if (!bStripeOk)
                                {
                                    bPezzoStripeOk = false;
                                    if (bPretaglioLungoTrovato)
                                    {
                                        nLong = 1;
                                        bPezzoPanelOk = true;
                                    }
                                }
                                else
                                {
                                    bPezzoElementOk = true;
                                    bPezzoStripeOk = false;
                                }
                            }
                            else if (bPezzoElementOk)
                            {
                                if (!bElementOk)
                                {
                                    bPezzoElementOk = false;
                                    nTras = 1;
                                    bPezzoStripeOk = true;
                                }
                                else
                                {
                                    bPezzoZElementOk = true;
                                    bPezzoElementOk = false;
                                }
                            }
                            else if (bPezzoZElementOk)
                            {
                                if (!bElementZOk)
                                {
                                    bPezzoZElementOk = false;
                                    nZeta = 1;
                                    bPezzoElementOk = true;
                                }
                                else
                                {
                                    bPezzoWElementOk = true;
                                    bPezzoZElementOk = false;
                                }
                            }
                            else if (bPezzoWElementOk)
                            {
                                if (!bElementWOk)
                                {
                                    bPezzoWElementOk = false;
                                    nW = 1;
                                    bPezzoZElementOk = true;
                                }
                            }
                            else if ((!bPanelOk) && (!bStripeOk) && (!bElementOk) && (!bPezzoZElementOk) && (!bElementWOk))
                            {
                                // No level active and nothing written: the loop ends.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "ScriveID-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false); }
        
        }
    }
}
