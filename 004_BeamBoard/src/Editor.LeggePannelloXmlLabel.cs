/*
 * Reads a panel cutting description from an XML file into the editor. Panel sizes, cut settings
 * and trims are written into the form's text boxes, check boxes and mode buttons. Label codes
 * found at any depth of the PANEL, STRIPE, ELEMENT, ELEMENTZ, ELEMENTW tree are appended to the
 * column 3 Tag of the matching cut-grid row, which the CercaID lookups find from running position
 * counters and the last ID read. When label pieces are requested, the piece list is reset, each
 * label code goes to PezzoEtichetta, and PezzoEtichettaQta gets the panel repeat count at the end.
 * AG_bLettura stays raised for the whole read.
 */
#pragma warning disable 1591

namespace BeamBoard
{
    public partial class Editor : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// sPannelloXml is passed to XmlDocument.Load and is also searched for a marker text before
        /// the cut-mode buttons are changed. bPezzoEtichetta turns on rebuilding of the label piece
        /// list. bShow asks for a final Show(-1, false) after a successful read. Errors are logged,
        /// not thrown, so the caller gets no failure signal from this method.
        /// </summary>
        public void LeggePannelloXmlLabel(string sPannelloXml, bool bPezzoEtichetta, bool bShow)
        {
            // Any exception, including a missing file or malformed XML, lands in the catch below.
            // Text boxes, check boxes and grid tags updated before the failure keep their new
            // values, because nothing is rolled back.
            try
            {
                // Raised before anything is touched and lowered on the early return, at the normal
                // end and in the catch, so the flag is up for exactly the span of this read.
                AG_bLettura = true;

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A null resolver stops the document from resolving external resources such as
                // DTDs while it loads.
                doc.XmlResolver = null;
                // Load accepts a file path or URL; an unreadable source or invalid XML throws here
                // and goes to the catch.
                doc.Load(sPannelloXml);
                System.Xml.XmlNode nodo = doc.DocumentElement;
                // Starts true and is cleared as soon as a PANEL child is seen. True after the scan
                // therefore means the root has no PANEL child at all.
                bool bTrovatoPanel = true;
                // Start index of an attribute name in a node's serialized text, and length of that
                // attribute's value; every extraction below reuses both.
                int iPosIn = 0, iPosFine = 0;
                // Raw attribute text exactly as read; nothing is parsed except sNumRepPan, which
                // is used again after the tree walk to size the label pieces.
                string sLungPannello = "", sLargPannello = "", sSpesPannello = "", sNumRepPan = "", sVelTaglio = "";
                string sInvCarico = "", sSovrapEscl = "", sRifiloCoda = "", sRepCuts = "";
                string sPreCut = "", sLongCut = "", sTransvCut = "", sZCut = "";
                // sElementID holds the ID of whichever node was read most recently, at any level,
                // and sPanelID holds the current panel's ID. sCode and sRep are never reset
                // between labels, so a LABEL that lacks Code or Rep reuses the value from the
                // previous label in the document.
                string sElementID = "", sCode = "", sRep = "", sPanelID = "";
                // Positions of the current panel, stripe, element, Z element and W element. Each
                // takes its running counter's value when a node of that kind is entered and keeps
                // it until the next node of the same kind.
                int iCont = 1, iContStriscia = 1, iContElemento = 1, iContElementZ = 1, iContElementW = 1;

                // Controllo presenza di panel
                foreach (System.Xml.XmlNode child in nodo)
                {
                    // Only direct children of the root are checked; a PANEL nested deeper does not
                    // count.
                    if (child.Name == "PANEL") bTrovatoPanel = false;
                }
                // Without a panel, nothing in the form, the grid or the piece list is changed.
                if (bTrovatoPanel)
                {
                    AG_bLettura = false;
                    return;
                }

                // The piece list is replaced with an empty one only when labels are wanted and no
                // piece is being resumed. During a resume the existing list is kept, and
                // PezzoEtichetta is not called below either.
                if (bPezzoEtichetta)
                {
                    if (!BeamMainForm1.AG_bRipresaPezzo)
                    {
                        if (AG_aPezzoEtichetta != null) AG_aPezzoEtichetta = null;
                        AG_aPezzoEtichetta = new System.Collections.ArrayList();
                    }
                }

                AssegnaID();

                // Empties the column 3 Tag of every row except the last, so labels from an earlier
                // read do not pile up with the ones appended below. The last row keeps whatever
                // Tag it already had.
                for (int iRiga = 0; iRiga < grdTagli.Rows.Count - 1; iRiga++)
                {
                    grdTagli.Rows[iRiga].Cells[3].Tag = "";
                }

                // Running counters start at 1 and are only ever incremented, never reset per
                // parent, so numbering continues across the whole document. Example: if panel 1
                // has stripes 1 and 2, the first stripe of panel 2 gets number 3; iPzl numbers
                // panels 1, 2, and so on in document order.
                int iPzl = 1, iNumStriscia = 1, iNumElemento = 1, iNumElementZ = 1, iNumElementW = 1;

                // Root children are handled by name, and any other name is ignored. A repeated
                // DIM, DATA or DIMTRIMS section overwrites what an earlier one set, while every
                // PANEL adds its labels.
                foreach (System.Xml.XmlNode child in nodo)
                {
                    switch (child.Name)
                    {
                        case "DIM":
                            // Attributes are found by plain text search in OuterXml, taking the
                            // first occurrence. Example: for <DIM L="2800" H="2070" T="18"/>, L="
                            // starts at index 5, so the value starts at 5 + 3 = 8. The closing
                            // quote lies 4 characters further on, so Substring(8, 4) gives 2800. A
                            // missing attribute or closing quote leaves the field untouched.
                            iPosIn = child.OuterXml.IndexOf("L=\"");
                            if (iPosIn >= 0)
                            {
                                // IndexOf runs on the text after the opening quote, so iPosFine is
                                // the value's length, not an absolute index.
                                iPosFine = child.OuterXml.Substring(iPosIn + "L=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sLungPannello = child.OuterXml.Substring(iPosIn + "L=\"".Length, iPosFine);
                                    // The box's current text is saved to AG_sLarghezzaPannello
                                    // before it is overwritten, and the new text is then copied to
                                    // AG_sLargPrec. One field thus holds the value before this
                                    // read and the other the value just loaded. The L attribute
                                    // goes to txtLarg.
                                    AG_sLarghezzaPannello = txtLarg.Text;
                                    txtLarg.Text = sLungPannello;
                                    AG_sLargPrec = txtLarg.Text;
                                }
                            }
                            // H goes to txtLung, in the same order: save the old text, set the new
                            // text, record the new text.
                            iPosIn = child.OuterXml.IndexOf("H=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "H=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sLargPannello = child.OuterXml.Substring(iPosIn + "H=\"".Length, iPosFine);
                                    AG_sLunghezzaPannello = txtLung.Text;
                                    txtLung.Text = sLargPannello;
                                    AG_sLungPrec = txtLung.Text;
                                }
                            }
                            // T goes to txtSpes, in the same save, set, record order.
                            iPosIn = child.OuterXml.IndexOf("T=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "T=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sSpesPannello = child.OuterXml.Substring(iPosIn + "T=\"".Length, iPosFine);
                                    AG_sSpessorePannello = txtSpes.Text;
                                    txtSpes.Text = sSpesPannello;
                                    AG_sSpesPrec = txtSpes.Text;
                                }
                            }
                            break;
                        case "DATA":
                            // The repeat count reaches txtNumPann only outside stand-up mode, but
                            // sNumRepPan is kept either way and drives PezzoEtichettaQta after the
                            // tree walk.
                            iPosIn = child.OuterXml.IndexOf("NumRepPan=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "NumRepPan=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sNumRepPan = child.OuterXml.Substring(iPosIn + "NumRepPan=\"".Length, iPosFine);
                                    if (!Program.AG_bBeamBoardStandUp)
                                    {
                                        txtNumPann.Text = sNumRepPan;
                                        AG_sNumPannPrec = txtNumPann.Text;
                                    }
                                }
                            }
                            // CutSpeed is copied as text without any numeric check.
                            iPosIn = child.OuterXml.IndexOf("CutSpeed=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "CutSpeed=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sVelTaglio = child.OuterXml.Substring(iPosIn + "CutSpeed=\"".Length, iPosFine);
                                    txtVelTaglio.Text = sVelTaglio;
                                    AG_sVelTaglioPrec = txtVelTaglio.Text;
                                }
                            }
                            iPosIn = child.OuterXml.IndexOf("StripesSeq=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "StripesSeq=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sInvCarico = child.OuterXml.Substring(iPosIn + "StripesSeq=\"".Length, iPosFine);
                                    // Only 0 and 1 change the check box; any other value leaves
                                    // its current state. NoOverlap below follows the same rule.
                                    if (sInvCarico == "0")
                                        chkInvCarico.Checked = false;
                                    else if (sInvCarico == "1")
                                        chkInvCarico.Checked = true;
                                }
                            }
                            iPosIn = child.OuterXml.IndexOf("NoOverlap=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "NoOverlap=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sSovrapEscl = child.OuterXml.Substring(iPosIn + "NoOverlap=\"".Length, iPosFine);
                                    if (sSovrapEscl == "0")
                                        chkSovrapEscl.Checked = false;
                                    else if (sSovrapEscl == "1")
                                        chkSovrapEscl.Checked = true;
                                }
                            }
                            // RearTrim is always read, but it reaches the check box only when
                            // AG_sTagliRipetuti is not 2; otherwise the box keeps its state.
                            iPosIn = child.OuterXml.IndexOf("RearTrim=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "RearTrim=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sRifiloCoda = child.OuterXml.Substring(iPosIn + "RearTrim=\"".Length, iPosFine);
                                    if (BeamMainForm1.AG_sTagliRipetuti != "2")
                                    {
                                        if (sRifiloCoda == "0")
                                            chkRifiloCoda.Checked = false;
                                        else if (sRifiloCoda == "1")
                                            chkRifiloCoda.Checked = true;
                                    }
                                }
                            }
                            iPosIn = child.OuterXml.IndexOf("RepCuts=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "RepCuts=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sRepCuts = child.OuterXml.Substring(iPosIn + "RepCuts=\"".Length, iPosFine);
                                    // The cut-mode buttons follow RepCuts only when
                                    // AG_sSplitInPresa is EDITOR, the file path does not contain
                                    // TEST_12345, and AG_sTagliRipetuti is not 2. 0 selects
                                    // btnTagli and 1 selects btnTagliRip; both clear btnSemiAut,
                                    // and any other value changes nothing.
                                    if (BeamMainForm1.AG_sSplitInPresa == "EDITOR" && sPannelloXml.IndexOf("TEST_12345") < 0 && BeamMainForm1.AG_sTagliRipetuti != "2")
                                    {
                                        if (sRepCuts == "0")
                                        {
                                            BeamMainForm1.btnTagli.Checked = true;
                                            BeamMainForm1.btnTagliRip.Checked = false;
                                            BeamMainForm1.btnSemiAut.Checked = false;
                                        }
                                        else if (sRepCuts == "1")
                                        {
                                            BeamMainForm1.btnTagli.Checked = false;
                                            BeamMainForm1.btnTagliRip.Checked = true;
                                            BeamMainForm1.btnSemiAut.Checked = false;
                                        }
                                    }
                                }
                            }
                            break;
                        // PreCut and ZCut are skipped in stand-up mode, while LongCut and
                        // TransvCut are always loaded. Each one stores the new text in its Prec
                        // field right after setting the box.
                        case "DIMTRIMS":
                            iPosIn = child.OuterXml.IndexOf("PreCut=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "PreCut=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sPreCut = child.OuterXml.Substring(iPosIn + "PreCut=\"".Length, iPosFine);
                                    if (!Program.AG_bBeamBoardStandUp)
                                    {
                                        txtRifiloPretaglio.Text = sPreCut;
                                        AG_sRifiloPretaglioPrec = txtRifiloPretaglio.Text;
                                    }
                                }
                            }
                            iPosIn = child.OuterXml.IndexOf("LongCut=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "LongCut=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sLongCut = child.OuterXml.Substring(iPosIn + "LongCut=\"".Length, iPosFine);
                                    txtRifiloLong.Text = sLongCut;
                                    AG_sRifiloLongPrec = txtRifiloLong.Text;
                                }
                            }
                            iPosIn = child.OuterXml.IndexOf("TransvCut=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "TransvCut=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sTransvCut = child.OuterXml.Substring(iPosIn + "TransvCut=\"".Length, iPosFine);
                                    txtRifiloTrasversale.Text = sTransvCut;
                                    AG_sRifiloTrasversalePrec = txtRifiloTrasversale.Text;
                                }
                            }
                            iPosIn = child.OuterXml.IndexOf("ZCut=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "ZCut=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sZCut = child.OuterXml.Substring(iPosIn + "ZCut=\"".Length, iPosFine);
                                    if (!Program.AG_bBeamBoardStandUp)
                                    {
                                        txtRifiloZeta.Text = sZCut;
                                        AG_sRifiloZetaPrec = txtRifiloZeta.Text;
                                    }
                                }
                            }
                            break;
                        case "PANEL":
                            // Runs on each panel before its ID is read. nodo is passed by ref, but
                            // each foreach evaluated nodo once when it started, and nodo is not
                            // read again afterwards. A reassigned nodo therefore does not change
                            // which root children this loop visits.
                            VerificaPretaglio(ref nodo, child.OuterXml);
                            // OuterXml includes the panel's whole subtree, so the first ID=" in
                            // that text is taken; this is the panel's own ID when its start tag
                            // has one. If none is found, sElementID keeps the last ID read from
                            // the previous panel.
                            iPosIn = child.OuterXml.IndexOf("ID=\"");
                            if (iPosIn >= 0)
                            {
                                iPosFine = child.OuterXml.Substring(iPosIn + "ID=\"".Length).IndexOf("\"");
                                if (iPosFine >= 0)
                                {
                                    sElementID = child.OuterXml.Substring(iPosIn + "ID=\"".Length, iPosFine);
                                }
                            }
                            // Kept separately because sElementID is overwritten by every nested
                            // node; panel-level labels use this value below.
                            sPanelID = sElementID;
                            // Example: the first PANEL gets iCont 1 and leaves iPzl at 2, so the
                            // second PANEL gets 2.
                            iCont = iPzl;
                            iPzl++;
                            if (child.HasChildNodes)
                            {
                                // Each level is walked with FirstChild and NextSibling. Text,
                                // whitespace or comment nodes pass through because they match no
                                // handled name. The HasChildNodes and null checks skip the
                                // do-while for empty nodes.
                                System.Xml.XmlNode nodoStriscia = child.FirstChild;
                                if (nodoStriscia != null)
                                {
                                    do
                                    {
                                        if (nodoStriscia.Name == "STRIPE")
                                        {
                                            // The same first-match ID search, here over the
                                            // stripe's subtree. sElementID now holds the stripe's
                                            // ID until a deeper node replaces it.
                                            iPosIn = nodoStriscia.OuterXml.IndexOf("ID=\"");
                                            if (iPosIn >= 0)
                                            {
                                                iPosFine = nodoStriscia.OuterXml.Substring(iPosIn + "ID=\"".Length).IndexOf("\"");
                                                if (iPosFine >= 0)
                                                {
                                                    sElementID = nodoStriscia.OuterXml.Substring(iPosIn + "ID=\"".Length, iPosFine);
                                                }
                                            }
                                            // The stripe takes the current global stripe number,
                                            // and the counter moves on for the next stripe
                                            // anywhere in the document.
                                            iContStriscia = iNumStriscia;
                                            iNumStriscia++;

                                            if (nodoStriscia.HasChildNodes)
                                            {
                                                System.Xml.XmlNode nodoElemento = nodoStriscia.FirstChild;
                                                if (nodoElemento != null)
                                                {
                                                    do
                                                    {
                                                        // Inside a stripe, ELEMENT children nest further,
                                                        // while LABEL children, handled after this block,
                                                        // belong to the stripe itself.
                                                        if (nodoElemento.Name == "ELEMENT")
                                                        {
                                                            iPosIn = nodoElemento.OuterXml.IndexOf("ID=\"");
                                                            if (iPosIn >= 0)
                                                            {
                                                                iPosFine = nodoElemento.OuterXml.Substring(iPosIn + "ID=\"".Length).IndexOf("\"");
                                                                if (iPosFine >= 0)
                                                                {
                                                                    sElementID = nodoElemento.OuterXml.Substring(iPosIn + "ID=\"".Length, iPosFine);
                                                                }
                                                            }
                                                            // The element takes the next global element number;
                                                            // Z and W elements below take theirs the same way.
                                                            iContElemento = iNumElemento;
                                                            iNumElemento++;
                                                            if (nodoElemento.HasChildNodes)
                                                            {
                                                                System.Xml.XmlNode nodoElementZ = nodoElemento.FirstChild;
                                                                if (nodoElementZ != null)
                                                                {
                                                                    do
                                                                    {
                                                                        if (nodoElementZ.Name == "ELEMENTZ")
                                                                        {
                                                                            iPosIn = nodoElementZ.OuterXml.IndexOf("ID=\"");
                                                                            if (iPosIn >= 0)
                                                                            {
                                                                                iPosFine = nodoElementZ.OuterXml.Substring(iPosIn + "ID=\"".Length).IndexOf("\"");
                                                                                if (iPosFine >= 0)
                                                                                {
                                                                                    sElementID = nodoElementZ.OuterXml.Substring(iPosIn + "ID=\"".Length, iPosFine);
                                                                                }
                                                                            }
                                                                            iContElementZ = iNumElementZ;
                                                                            iNumElementZ++;
                                                                            if (nodoElementZ.HasChildNodes)
                                                                            {
                                                                                System.Xml.XmlNode nodoElementW = nodoElementZ.FirstChild;
                                                                                if (nodoElementW != null)
                                                                                {
                                                                                    do
                                                                                    {
                                                                                        if (nodoElementW.Name == "ELEMENTW")
                                                                                        {
                                                                                            iPosIn = nodoElementW.OuterXml.IndexOf("ID=\"");
                                                                                            if (iPosIn >= 0)
                                                                                            {
                                                                                                iPosFine = nodoElementW.OuterXml.Substring(iPosIn + "ID=\"".Length).IndexOf("\"");
                                                                                                if (iPosFine >= 0)
                                                                                                {
                                                                                                    sElementID = nodoElementW.OuterXml.Substring(iPosIn + "ID=\"".Length, iPosFine);
                                                                                                }
                                                                                            }
                                                                                            iContElementW = iNumElementW;
                                                                                            iNumElementW++;
                                                                                            if (nodoElementW.HasChildNodes)
                                                                                            {
                                                                                                System.Xml.XmlNode nodoLabel = nodoElementW.FirstChild;
                                                                                                if (nodoLabel != null)
                                                                                                {
                                                                                                    do
                                                                                                    {
                                                                                                        // A LABEL inside an ELEMENTW is matched using all
                                                                                                        // five position counters and the W element's ID.
                                                                                                        if (nodoLabel.Name == "LABEL")
                                                                                                        {
                                                                                                            // Code and Rep are each read only if present; a
                                                                                                            // missing one keeps the value from the previous
                                                                                                            // label.
                                                                                                            iPosIn = nodoLabel.OuterXml.IndexOf("Code=\"");
                                                                                                            if (iPosIn >= 0)
                                                                                                            {
                                                                                                                iPosFine = nodoLabel.OuterXml.Substring(iPosIn + "Code=\"".Length).IndexOf("\"");
                                                                                                                if (iPosFine >= 0)
                                                                                                                {
                                                                                                                    sCode = nodoLabel.OuterXml.Substring(iPosIn + "Code=\"".Length, iPosFine);
                                                                                                                }
                                                                                                            }
                                                                                                            iPosIn = nodoLabel.OuterXml.IndexOf("Rep=\"");
                                                                                                            if (iPosIn >= 0)
                                                                                                            {
                                                                                                                iPosFine = nodoLabel.OuterXml.Substring(iPosIn + "Rep=\"".Length).IndexOf("\"");
                                                                                                                if (iPosFine >= 0)
                                                                                                                {
                                                                                                                    sRep = nodoLabel.OuterXml.Substring(iPosIn + "Rep=\"".Length, iPosFine);
                                                                                                                }
                                                                                                            }
                                                                                                            int k = 0;
                                                                                                            // CercaIDW reports the matching grid row through k
                                                                                                            // as a 1-based number, hence the k - 1 below. When
                                                                                                            // it finds no match, the grid is left alone.
                                                                                                            if (CercaIDW(iCont, iContStriscia, iContElemento, iContElementZ, iContElementW, sElementID, ref k))
                                                                                                            {
                                                                                                                // Appends Code;ID;Rep; to the row's Tag, so several
                                                                                                                // labels on one row build up a list. Example: labels
                                                                                                                // A1 with Rep 2 and A2 with Rep 1 on W element 7
                                                                                                                // give A1;7;2;A2;7;1;. Object-plus-string
                                                                                                                // concatenation turns the Tag into a string.
                                                                                                                grdTagli.Rows[k - 1].Cells[3].Tag = grdTagli.Rows[k - 1].Cells[3].Tag + sCode + ";" + sElementID + ";" + sRep + ";";
                                                                                                            }
                                                                                                            // PezzoEtichetta gets the code whether or not a grid
                                                                                                            // row was found.
                                                                                                            if (bPezzoEtichetta)
                                                                                                            {
                                                                                                                if (!BeamMainForm1.AG_bRipresaPezzo)
                                                                                                                {
                                                                                                                    PezzoEtichetta(sCode);
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        nodoLabel = nodoLabel.NextSibling;
                                                                                                    }
                                                                                                    while (nodoLabel != null);
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        // A LABEL directly inside an ELEMENTZ is matched by
                                                                                        // CercaIDZeta with four counters. sElementID holds
                                                                                        // the Z element's own ID only if this label comes
                                                                                        // before any ELEMENTW sibling; after an ELEMENTW, it
                                                                                        // holds the ID read last inside that W element.
                                                                                        if (nodoElementW.Name == "LABEL")
                                                                                        {
                                                                                            iPosIn = nodoElementW.OuterXml.IndexOf("Code=\"");
                                                                                            if (iPosIn >= 0)
                                                                                            {
                                                                                                iPosFine = nodoElementW.OuterXml.Substring(iPosIn + "Code=\"".Length).IndexOf("\"");
                                                                                                if (iPosFine >= 0)
                                                                                                {
                                                                                                    sCode = nodoElementW.OuterXml.Substring(iPosIn + "Code=\"".Length, iPosFine);
                                                                                                }
                                                                                            }
                                                                                            iPosIn = nodoElementW.OuterXml.IndexOf("Rep=\"");
                                                                                            if (iPosIn >= 0)
                                                                                            {
                                                                                                iPosFine = nodoElementW.OuterXml.Substring(iPosIn + "Rep=\"".Length).IndexOf("\"");
                                                                                                if (iPosFine >= 0)
                                                                                                {
                                                                                                    sRep = nodoElementW.OuterXml.Substring(iPosIn + "Rep=\"".Length, iPosFine);
                                                                                                }
                                                                                            }
                                                                                            int k = 0;
                                                                                            if (CercaIDZeta(iCont, iContStriscia, iContElemento, iContElementZ, sElementID, ref k))
                                                                                            {
                                                                                                // The row index is checked against the grid's row
                                                                                                // count before the Tag is appended.
                                                                                                if (k - 1 < grdTagli.Rows.Count)
                                                                                                {
                                                                                                    grdTagli.Rows[k - 1].Cells[3].Tag = grdTagli.Rows[k - 1].Cells[3].Tag + sCode + ";" + sElementID + ";" + sRep + ";";
                                                                                                }
                                                                                            }
                                                                                            if (bPezzoEtichetta)
                                                                                            {
                                                                                                if (!BeamMainForm1.AG_bRipresaPezzo)
                                                                                                {
                                                                                                    PezzoEtichetta(sCode);
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        nodoElementW = nodoElementW.NextSibling;
                                                                                    }
                                                                                    while (nodoElementW != null);
                                                                                }
                                                                            }
                                                                        }
                                                                        // A LABEL directly under an ELEMENT is matched by
                                                                        // CercaIDTrasversale using the panel, stripe and
                                                                        // element positions. sElementID here is the ID read
                                                                        // last, which is the element's own ID only if the
                                                                        // label precedes its ELEMENTZ siblings.
                                                                        if (nodoElementZ.Name == "LABEL")
                                                                        {
                                                                            iPosIn = nodoElementZ.OuterXml.IndexOf("Code=\"");
                                                                            if (iPosIn >= 0)
                                                                            {
                                                                                iPosFine = nodoElementZ.OuterXml.Substring(iPosIn + "Code=\"".Length).IndexOf("\"");
                                                                                if (iPosFine >= 0)
                                                                                {
                                                                                    sCode = nodoElementZ.OuterXml.Substring(iPosIn + "Code=\"".Length, iPosFine);
                                                                                }
                                                                            }
                                                                            iPosIn = nodoElementZ.OuterXml.IndexOf("Rep=\"");
                                                                            if (iPosIn >= 0)
                                                                            {
                                                                                iPosFine = nodoElementZ.OuterXml.Substring(iPosIn + "Rep=\"".Length).IndexOf("\"");
                                                                                if (iPosFine >= 0)
                                                                                {
                                                                                    sRep = nodoElementZ.OuterXml.Substring(iPosIn + "Rep=\"".Length, iPosFine);
                                                                                }
                                                                            }
                                                                            int k = 0;
                                                                            // On a match, k is again a 1-based row number,
                                                                            // converted to an index below.
                                                                            if (CercaIDTrasversale(iCont, iContStriscia, iContElemento, sElementID, ref k))
                                                                            {
                                                                                if (k - 1 < grdTagli.Rows.Count)
                                                                                {
                                                                                    grdTagli.Rows[k - 1].Cells[3].Tag = grdTagli.Rows[k - 1].Cells[3].Tag + sCode + ";" + sElementID + ";" + sRep + ";";
                                                                                }
                                                                            }
                                                                            if (bPezzoEtichetta)
                                                                            {
                                                                                if (!BeamMainForm1.AG_bRipresaPezzo)
                                                                                {
                                                                                    PezzoEtichetta(sCode);
                                                                                }
                                                                            }
                                                                        }
                                                                        nodoElementZ = nodoElementZ.NextSibling;
                                                                    }
                                                                    while (nodoElementZ != null);
                                                                }
                                                            }
                                                        }
                                                        // A LABEL directly under a STRIPE is matched by
                                                        // CercaIDStriscia using only the panel and stripe
                                                        // positions, plus the ID read last.
                                                        if (nodoElemento.Name == "LABEL")
                                                        {
                                                            iPosIn = nodoElemento.OuterXml.IndexOf("Code=\"");
                                                            if (iPosIn >= 0)
                                                            {
                                                                iPosFine = nodoElemento.OuterXml.Substring(iPosIn + "Code=\"".Length).IndexOf("\"");
                                                                if (iPosFine >= 0)
                                                                {
                                                                    sCode = nodoElemento.OuterXml.Substring(iPosIn + "Code=\"".Length, iPosFine);
                                                                }
                                                            }
                                                            iPosIn = nodoElemento.OuterXml.IndexOf("Rep=\"");
                                                            if (iPosIn >= 0)
                                                            {
                                                                iPosFine = nodoElemento.OuterXml.Substring(iPosIn + "Rep=\"".Length).IndexOf("\"");
                                                                if (iPosFine >= 0)
                                                                {
                                                                    sRep = nodoElemento.OuterXml.Substring(iPosIn + "Rep=\"".Length, iPosFine);
                                                                }
                                                            }
                                                            int k = 0;
                                                            if (CercaIDStriscia(iCont, iContStriscia, sElementID, ref k))
                                                            {
                                                                if (k - 1 < grdTagli.Rows.Count)
                                                                {
                                                                    grdTagli.Rows[k - 1].Cells[3].Tag = grdTagli.Rows[k - 1].Cells[3].Tag + sCode + ";" + sElementID + ";" + sRep + ";";
                                                                }
                                                            }
                                                            if (bPezzoEtichetta)
                                                            {
                                                                if (!BeamMainForm1.AG_bRipresaPezzo)
                                                                {
                                                                    PezzoEtichetta(sCode);
                                                                }
                                                            }
                                                        }
                                                        nodoElemento = nodoElemento.NextSibling;
                                                    }
                                                    while (nodoElemento != null);
                                                }
                                            }
                                        }
                                        // A LABEL directly under a PANEL uses CercaIDPannello with
                                        // the panel position and sPanelID, so IDs read from
                                        // stripes do not affect it.
                                        if (nodoStriscia.Name == "LABEL")
                                        {
                                            iPosIn = nodoStriscia.OuterXml.IndexOf("Code=\"");
                                            if (iPosIn >= 0)
                                            {
                                                iPosFine = nodoStriscia.OuterXml.Substring(iPosIn + "Code=\"".Length).IndexOf("\"");
                                                if (iPosFine >= 0)
                                                {
                                                    sCode = nodoStriscia.OuterXml.Substring(iPosIn + "Code=\"".Length, iPosFine);
                                                }
                                            }
                                            iPosIn = nodoStriscia.OuterXml.IndexOf("Rep=\"");
                                            if (iPosIn >= 0)
                                            {
                                                iPosFine = nodoStriscia.OuterXml.Substring(iPosIn + "Rep=\"".Length).IndexOf("\"");
                                                if (iPosFine >= 0)
                                                {
                                                    sRep = nodoStriscia.OuterXml.Substring(iPosIn + "Rep=\"".Length, iPosFine);
                                                }
                                            }
                                            int k = 0;
                                            if (CercaIDPannello(iCont, sPanelID, ref k))
                                            {
                                                if (k - 1 < grdTagli.Rows.Count)
                                                {
                                                    // Writes sPanelID rather than sElementID into the
                                                    // Code;ID;Rep; triple.
                                                    grdTagli.Rows[k - 1].Cells[3].Tag = grdTagli.Rows[k - 1].Cells[3].Tag + sCode + ";" + sPanelID + ";" + sRep + ";";
                                                }
                                            }
                                            if (bPezzoEtichetta)
                                            {
                                                if (!BeamMainForm1.AG_bRipresaPezzo)
                                                {
                                                    PezzoEtichetta(sCode);
                                                }
                                            }
                                        }
                                        // Moves to the panel's next child; the loop ends after the
                                        // last sibling.
                                        nodoStriscia = nodoStriscia.NextSibling;
                                    }
                                    while (nodoStriscia != null);
                                }
                            }
                            break;
                    }
                }
                // Runs once after the walk, and only when labels were requested, no piece is being
                // resumed, and NumRepPan was found in DATA.
                if (bPezzoEtichetta && BeamMainForm1.AG_bRipresaPezzo == false && sNumRepPan != "")
                {
                    int iNumPezzo2Etichetta;
                    // A repeat count that is not an integer is skipped without a message. For
                    // example, 3 calls PezzoEtichettaQta(3), while 3.0 or an empty value calls
                    // nothing.
                    if (int.TryParse(sNumRepPan, out iNumPezzo2Etichetta))
                        PezzoEtichettaQta(iNumPezzo2Etichetta);
                }
                // Lowered before Show, so the refresh runs with the loading flag already down.
                AG_bLettura = false;
                // Show is reached only after a successful read; the early return and the catch
                // both skip it.
                if (bShow)
                    Show(-1, false);
            }
            catch (System.Exception ex)
            {
                // Cleared here too, because an exception skips the normal-path reset above.
                AG_bLettura = false;
                // Logs the message and stack trace under Editor in the current language; the
                // exception is not rethrown.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "LeggePannelloXmlLabel-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
        }
    }
}


#pragma warning restore 1591
