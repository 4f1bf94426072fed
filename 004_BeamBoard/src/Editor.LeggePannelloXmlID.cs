/*
 * Loads a panel description into an XmlDocument and makes one pass over the root's children,
 * branching on element names. DIM, DATA and DIMTRIMS are read flat, while each PANEL opens nested
 * do-while walks through STRIPE, ELEMENT, ELEMENTZ and ELEMENTW, with GROOVE, WINDOW and LABEL
 * recognised below each of these. Attribute values are cut out of each element's serialized markup
 * by text search. String locals and five counters are shared by all branches, so later elements
 * overwrite earlier values. VerificaPretaglio runs for each panel before its attributes are read.
 * AssegnaID runs once after the pass, and any exception stops the pass, skips AssegnaID and is
 * logged.
 */
using System;
using System.Drawing.Printing;
using Tao.OpenGl;
using System.Windows.Forms;
using RalneVo;

namespace BeamBoard
{
    public partial class Editor : System.Windows.Forms.UserControl
    {
        #region Leggi Pannello da XML
        /// <summary>
        /// Takes anything XmlDocument.Load accepts as a location, normally a file path, and returns
        /// nothing. Its outward effects are one VerificaPretaglio call per PANEL element, in file
        /// order, then one AssegnaID call after every top-level element has been visited. If
        /// something throws, the effect is instead a single ScriveDebug entry. The caller gets no
        /// success flag. The only signs that the file was rejected part way are that log entry and
        /// the missing AssegnaID call, while panels visited before the failure have already gone
        /// through VerificaPretaglio.
        /// </summary>
        public void LeggePannelloXmlID(string sPannelloXml)
        {
            // One try block spans loading, the whole nested walk and the final AssegnaID. The
            // first exception from any of them abandons every element not yet visited and jumps
            // straight to the catch; this covers a missing file, malformed markup or a throw from
            // inside VerificaPretaglio. There is no per-element recovery, so one failing panel
            // also stops the panels after it from being read.
            try
            {
                // A new document is built on every call and dropped when the method returns. Each
                // call therefore parses the whole file again, and none of the locals below starts
                // with a value left by an earlier call.
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                // Receives, in document order, the DATA NumRepPan text (only when the stand-up
                // flag is set), each STRIPE ID and each GROOVE or WINDOW Num at any depth, so
                // after the walk it holds whichever of these came last. Example: a stripe with
                // ID="S1" containing a WINDOW with Num="3" is visited stripe first, then window,
                // leaving "3".
                string xmlstring = "";
                // indpos is where an attribute's name, equals sign and opening quote start in the
                // current element's markup, or -1 when that text is absent. ind2 is the value's
                // length, taken as the offset of the next double quote after the opening one.
                // Every block reassigns indpos before testing it, so a leftover position from the
                // previous attribute is never used.
                int indpos = 0;
                // The starting 0 is never read, because each use of ind2 comes after an IndexOf
                // assignment in the same block. After an assignment, 0 is a real result meaning an
                // empty value. For L="" the closing quote comes first, so the extracted text is an
                // empty string, and it still overwrites the target local.
                int ind2 = 0;
                // Written first by DIM L and then by DATA NumRepPan, so when both exist the one
                // later in the file wins. Example: DIM L="2800" followed by DATA NumRepPan="5"
                // leaves xdim as "5", not "2800".
                string xdim = "";
                // Written by DIM H and again by every WINDOW DimY at any depth, so a file with any
                // window ends holding the last window's DimY text rather than the DIM height.
                string ydim = "";
                // Shared by DIM T, DATA CutSpeed, DIMTRIMS LongCut and the Depth, DimY and Corr
                // attributes of every GROOVE. Within one groove those three are assigned in that
                // order, so the last one present wins. Example: Depth="3" DimY="8" Corr="0.5"
                // leaves "0.5", while Depth="3" DimY="8" alone leaves "8".
                string sCorr = "";
                // Shared by DATA StripesSeq, DIMTRIMS TransvCut, each GROOVE Record, and each
                // WINDOW CentraOriz then CentraVert. A window carrying both centring attributes
                // leaves its CentraVert text here, for example "0" after CentraOriz="1"
                // CentraVert="0".
                string sCorrC = "";
                // The five counters start at 1 and are incremented once per matching element after
                // its attributes are read, whether or not any attribute was found. After n panels
                // idPannello therefore holds n+1: three PANEL elements leave 4.
                int idPannello = 1;
                // Never reset when the walk enters a new panel, so it counts stripes across the
                // whole file. Two panels with three stripes each leave it at 7, not at 4.
                int idStriscia = 1;
                // Counts ELEMENT nodes only when they sit directly under a STRIPE that sits
                // directly under a PANEL. An ELEMENT placed straight under a PANEL falls into no
                // branch there, so neither it nor anything inside it is counted.
                int idElemento = 1;
                // Raised only for ELEMENTZ nodes reached through PANEL, STRIPE and ELEMENT in that
                // exact chain. Example: one element holding two ELEMENTZ children raises it from 1
                // to 3.
                int idElementoZ = 1;
                // Raised only at the deepest level the walk enters, for ELEMENTW children of an
                // ELEMENTZ. Nothing below an ELEMENTW is counted, because the loop there
                // recognises only GROOVE, WINDOW and LABEL.
                int idElementoW = 1;
                // Holds the last L text read from a PANEL, STRIPE, ELEMENT, ELEMENTZ or ELEMENTW,
                // in document order. A panel with stripes therefore ends holding the length of the
                // last nested element visited, not the panel's own.
                string lung = "";
                // Mirrors lung for the H attribute of the same five element kinds. Example: PANEL
                // H="2070" followed by a STRIPE with H="600" leaves "600".
                string alt = "";
                // With no resolver set, the document does not fetch external resources such as
                // DTDs or external entities that the file refers to.
                xmldoc.XmlResolver = null;
                // A missing path raises a file-system exception, and markup that is not well
                // formed raises XmlException; both land in the catch below before any element is
                // visited. With the default whitespace handling, the indentation between elements
                // does not become child nodes, so the sibling walks meet elements, comments and
                // similar nodes only.
                xmldoc.Load(sPannelloXml);
                // Load throws when the file has no root element, so root is never null here. The
                // root's own name is not checked: any outer element is accepted, and only its
                // direct children are examined by name.
                System.Xml.XmlNode root = xmldoc.DocumentElement;
                // Iterates only the root's direct children, in file order. A DIM, DATA or PANEL
                // nested deeper is never seen by this loop. Repeated top-level elements are all
                // processed, so a second DIM simply overwrites what the first one set.
                foreach (System.Xml.XmlNode nd in root)
                {
                    // The four top-level tests are separate ifs rather than else-ifs, but the
                    // names are distinct, so at most one branch runs per node. The == comparison
                    // is ordinal and case-sensitive, so an element named "dim" is skipped.
                    if (nd.Name == "DIM")
                    {
                        // The search runs on OuterXml, which re-serializes the element with
                        // double-quoted attributes and single spaces. A file written as L = '2800'
                        // therefore still shows up here as L="2800". Example: for <DIM L="2800"
                        // H="2070" T="4" /> the match is at index 5.
                        indpos = nd.OuterXml.IndexOf("L=\"");
                        // IndexOf gives -1 when the DIM markup holds no L=" text. The block is
                        // then skipped, and xdim keeps "" or the text an earlier DIM left. A found
                        // attribute can never be at index 0, since an element's OuterXml starts
                        // with the < of its tag.
                        if (indpos >= 0)
                        {
                            // Skipping the three characters of L=" puts the start at index 8 in
                            // the example. Searching the rest of the text, 2800" H="2070"..., for
                            // the next double quote gives ind2 = 4, the value's length. A double
                            // quote inside a value is written as &quot; in OuterXml, so the
                            // closing quote found is the real one.
                            ind2 = nd.OuterXml.Substring((indpos + "L=\"".Length)).IndexOf("\"");
                            // The inner Substring starts at indpos + 3. That position always lies
                            // inside the text, because a serialized tag still has at least its
                            // closing > after any attribute. If the remainder held no double
                            // quote, ind2 would be -1 and xdim would stay as it was.
                            if (ind2 >= 0)
                            {
                                // Substring(8, 4) yields "2800" in the example. The text is kept
                                // exactly as serialized, with no numeric parsing here: "2800.5" or
                                // "abc" pass through unchanged, and characters such as & arrive in
                                // their escaped form.
                                xdim = nd.OuterXml.Substring((indpos + "L=\"".Length), ind2);
                            }
                        }

                        // Finds the first H=" anywhere in the DIM markup. In the running example
                        // it sits at index 14, giving a value start of 17 and the text "2070".
                        // Because the search is textual, an earlier attribute whose name happened
                        // to end in H would be found instead.
                        indpos = nd.OuterXml.IndexOf("H=\"");
                        // A DIM without an H attribute skips this block. Example: <DIM L="2800"
                        // T="4" /> leaves ydim as "" on the first DIM, or as whatever an earlier
                        // DIM or window set.
                        if (indpos >= 0)
                        {
                            // In the running example the remainder after H=" begins 2070" T=...,
                            // so the first double quote is at offset 4 and ind2 becomes 4.
                            ind2 = nd.OuterXml.Substring((indpos + "H=\"".Length)).IndexOf("\"");
                            // An empty H="" passes this test with ind2 0, so ydim becomes an empty
                            // string instead of keeping the old height.
                            if (ind2 >= 0)
                            {
                                // This DIM height stays in ydim only until the walk meets a WINDOW
                                // with a DimY attribute, which replaces it.
                                ydim = nd.OuterXml.Substring((indpos + "H=\"".Length), ind2);
                            }
                        }

                        // In the running example T=" is at index 23, so the value starts at 26 and
                        // ind2 is 1, giving "4". The letter T does not end any other attribute
                        // name read from DIM, so this search has no overlap with L or H.
                        indpos = nd.OuterXml.IndexOf("T=\"");
                        // Without T, sCorr keeps its previous text. The root's children are
                        // visited in file order, so a DIM written after DATA or DIMTRIMS replaces
                        // their value in sCorr only when the DIM carries T itself.
                        if (indpos >= 0)
                        {
                            // The remainder after T=" is 4" />, whose first double quote is at
                            // offset 1. So ind2 is 1 and the extracted text is the single
                            // character "4".
                            ind2 = nd.OuterXml.Substring((indpos + "T=\"".Length)).IndexOf("\"");
                            // Longer values work the same way: T="18.5" gives ind2 4 and the text
                            // "18.5", with no rounding or parsing on the way.
                            if (ind2 >= 0)
                            {
                                // The first writer of sCorr in a typical file. A DATA element
                                // placed after DIM replaces it with CutSpeed, and a DIMTRIMS after
                                // that replaces it again with LongCut.
                                sCorr = nd.OuterXml.Substring((indpos + "T=\"".Length), ind2);
                            }
                        }

                    }
                    // DATA attributes are read from the element's own markup. When DATA holds
                    // child elements, their text is part of OuterXml too, and an attribute missing
                    // from DATA itself can then be found in a child.
                    if (nd.Name == "DATA")
                    {
                        // The longer name makes this search distinct from the Num=" searches used
                        // for grooves and windows. Those need an equals sign right after Num, and
                        // NumRepPan=" never has one there.
                        indpos = nd.OuterXml.IndexOf("NumRepPan=\"");
                        // The search covers DATA's start tag and, if present, its children, so
                        // NumRepPan found anywhere in that markup counts. If it is absent
                        // everywhere, xdim keeps the DIM L text and xmlstring is not touched.
                        if (indpos >= 0)
                        {
                            // NumRepPan=" is eleven characters. In <DATA NumRepPan="5" /> the
                            // match is at index 6 and the value starts at 17. The remainder 5" />
                            // gives ind2 1.
                            ind2 = nd.OuterXml.Substring((indpos + "NumRepPan=\"".Length)).IndexOf("\"");
                            // The stand-up copy into xmlstring happens only inside this block. A
                            // DATA without NumRepPan therefore never changes xmlstring, even in
                            // stand-up mode.
                            if (ind2 >= 0)
                            {
                                // Replaces the DIM L text already in xdim when DIM came first.
                                // Example: DIM L="2800" then NumRepPan="5" leaves xdim holding
                                // "5".
                                xdim = nd.OuterXml.Substring((indpos + "NumRepPan=\"".Length), ind2);
                                // The static flag is read at the moment DATA is reached, so
                                // changing it later has no effect on this pass. Comparing it to
                                // true is the same as testing the flag itself.
                                if (Program.AG_bBeamBoardStandUp == true)
                                {
                                    // When the flag is clear, xmlstring keeps its earlier value,
                                    // "" at the start. Any later STRIPE ID or GROOVE or WINDOW Num
                                    // replaces what is stored here.
                                    xmlstring = xdim;
                                }
                            }
                        }

                        // CutSpeed=" lands in sCorr, replacing the DIM T text when DIM came first.
                        // Example: T="4" then CutSpeed="60" leaves "60".
                        indpos = nd.OuterXml.IndexOf("CutSpeed=\"");
                        // A DATA lacking CutSpeed skips this block, so sCorr still holds DIM's T
                        // text, or "" when no DIM came first.
                        if (indpos >= 0)
                        {
                            // CutSpeed=" is ten characters. For <DATA CutSpeed="60" /> the match
                            // is at 6 and the value starts at 16. The remainder 60" /> gives ind2
                            // 2.
                            ind2 = nd.OuterXml.Substring((indpos + "CutSpeed=\"".Length)).IndexOf("\"");
                            // CutSpeed="" passes with ind2 0 and sets sCorr to an empty string,
                            // which differs from leaving the attribute out.
                            if (ind2 >= 0)
                            {
                                // Assigned only when both the name and its closing quote were
                                // found. An absent CutSpeed leaves sCorr as DIM T set it.
                                sCorr = nd.OuterXml.Substring((indpos + "CutSpeed=\"".Length), ind2);
                            }
                        }

                        // StripesSeq=" is the first writer of sCorrC. Example: StripesSeq="1" sets
                        // "1" until a later TransvCut, Record or centring value replaces it.
                        indpos = nd.OuterXml.IndexOf("StripesSeq=\"");
                        // Each DATA search starts again from index 0 of the markup. The order in
                        // which CutSpeed, StripesSeq and the others are written inside DATA
                        // therefore has no effect on what each search finds.
                        if (indpos >= 0)
                        {
                            // StripesSeq=" is twelve characters. In <DATA StripesSeq="1" /> the
                            // match is at 6, the value starts at 18, and ind2 is 1.
                            ind2 = nd.OuterXml.Substring((indpos + "StripesSeq=\"".Length)).IndexOf("\"");
                            // An empty StripesSeq="" still passes here with ind2 0 and writes an
                            // empty string into sCorrC.
                            if (ind2 >= 0)
                            {
                                // sCorrC is also written by TransvCut, by each groove Record and
                                // by each window CentraOriz or CentraVert. This text lasts only
                                // until the first of those is read.
                                sCorrC = nd.OuterXml.Substring((indpos + "StripesSeq=\"".Length), ind2);
                            }
                        }

                        // Searched case-sensitively with the default culture rules of
                        // IndexOf(string), so NoOverlap must appear exactly in this capitalisation
                        // to be found.
                        indpos = nd.OuterXml.IndexOf("NoOverlap=\"");
                        // When DATA has no NoOverlap text, nothing is extracted and no shared
                        // local changes.
                        if (indpos >= 0)
                        {
                            // NoOverlap=" is eleven characters. NoOverlap="1" leaves a remainder
                            // beginning 1", so ind2 is 1.
                            ind2 = nd.OuterXml.Substring((indpos + "NoOverlap=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                // The value extracted here is scoped to this inner block.
                                string sNoOverlap = nd.OuterXml.Substring((indpos + "NoOverlap=\"".Length), ind2);
                            }
                        }

                        // RearTrim=" contains no shorter searched name as its tail, so its match
                        // cannot be confused with the L, H or T searches, which run only on DIM
                        // and element nodes.
                        indpos = nd.OuterXml.IndexOf("RearTrim=\"");
                        // Like the other DATA searches, this one starts from index 0, so RearTrim
                        // may sit anywhere among DATA's attributes.
                        if (indpos >= 0)
                        {
                            // RearTrim=" is ten characters. RearTrim="15" leaves the remainder
                            // 15", so ind2 is 2 and the text is "15".
                            ind2 = nd.OuterXml.Substring((indpos + "RearTrim=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                string sRearTrim = nd.OuterXml.Substring((indpos + "RearTrim=\"".Length), ind2);
                            }
                        }

                        // RepCuts=" differs in case from the REP=" searched on panels, stripes and
                        // elements. Since the search is case-sensitive, the two never match each
                        // other's text.
                        indpos = nd.OuterXml.IndexOf("RepCuts=\"");
                        // Only this exact spelling matches. repcuts or REPCUTS in the file are not
                        // found, and the block is skipped.
                        if (indpos >= 0)
                        {
                            // RepCuts=" is nine characters. RepCuts="2" gives a remainder starting
                            // 2", so ind2 is 1.
                            ind2 = nd.OuterXml.Substring((indpos + "RepCuts=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                string sRepCuts = nd.OuterXml.Substring((indpos + "RepCuts=\"".Length), ind2);
                            }
                        }
                    }

                    // DIMTRIMS is read after whatever came before it in the file. Its LongCut and
                    // TransvCut values overwrite sCorr and sCorrC, so a DIMTRIMS written after
                    // DATA supersedes CutSpeed and StripesSeq in those locals.
                    if (nd.Name == "DIMTRIMS")
                    {
                        // PreCut, LongCut, TransvCut and ZCut all end in Cut, but none of the four
                        // names is the tail of another. Each search therefore stops only at its
                        // own attribute.
                        indpos = nd.OuterXml.IndexOf("PreCut=\"");
                        // A DIMTRIMS carrying none of the four attributes leaves every shared
                        // local as it was, and the foreach moves on.
                        if (indpos >= 0)
                        {
                            // PreCut=" is eight characters. In <DIMTRIMS PreCut="5" /> the match
                            // is at 10, right after <DIMTRIMS and its space. The value starts at
                            // 18 and ind2 is 1.
                            ind2 = nd.OuterXml.Substring((indpos + "PreCut=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                // Scoped to this inner block, like the other single-use values in
                                // this method.
                                var dxNumtmp1 = nd.OuterXml.Substring((indpos + "PreCut=\"".Length), ind2);
                            }
                        }
                        // LongCut=" is written into sCorr. Example: CutSpeed="60" in DATA, then
                        // LongCut="4.2" here, leaves "4.2".
                        indpos = nd.OuterXml.IndexOf("LongCut=\"");
                        // When LongCut is absent, sCorr keeps whichever of DIM T or DATA CutSpeed
                        // was read last.
                        if (indpos >= 0)
                        {
                            // LongCut=" is nine characters. In <DIMTRIMS LongCut="4.2" /> the
                            // match is at 10 and the value starts at 19. The remainder 4.2" />
                            // gives ind2 3.
                            ind2 = nd.OuterXml.Substring((indpos + "LongCut=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                // Absent LongCut leaves sCorr with the previous writer's text, so
                                // sCorr never reflects an attribute missing from this element.
                                sCorr = nd.OuterXml.Substring((indpos + "LongCut=\"".Length), ind2);
                            }
                        }
                        // TransvCut=" replaces StripesSeq in sCorrC when DATA came before
                        // DIMTRIMS.
                        indpos = nd.OuterXml.IndexOf("TransvCut=\"");
                        // Without TransvCut, sCorrC keeps StripesSeq, or the Record or centring
                        // text of a panel read earlier in the file.
                        if (indpos >= 0)
                        {
                            // TransvCut=" is eleven characters. TransvCut="3.5" leaves a remainder
                            // starting 3.5", so ind2 is 3.
                            ind2 = nd.OuterXml.Substring((indpos + "TransvCut=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                // A DIMTRIMS placed after a PANEL overwrites whatever Record or
                                // centring value that panel's walk left in sCorrC.
                                sCorrC = nd.OuterXml.Substring((indpos + "TransvCut=\"".Length), ind2);
                            }
                        }
                        // ZCut=" is searched last within DIMTRIMS. Its position in the sequence
                        // does not matter, because no shared local receives it.
                        indpos = nd.OuterXml.IndexOf("ZCut=\"");
                        // Being a plain text search, ZCut=" would also stop at the end of a longer
                        // attribute name ending in ZCut, if DIMTRIMS carried one before the real
                        // ZCut.
                        if (indpos >= 0)
                        {
                            // ZCut=" is six characters. ZCut="8" gives a remainder starting 8", so
                            // ind2 is 1.
                            ind2 = nd.OuterXml.Substring((indpos + "ZCut=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                string sZCut = nd.OuterXml.Substring((indpos + "ZCut=\"".Length), ind2);
                            }
                        }

                    }

                    // Each PANEL is handled fully, including every nested level, before the
                    // foreach moves on to the next root child. A DIM or DATA placed after a panel
                    // therefore overwrites the shared locals that the panel's walk left behind.
                    if (nd.Name == "PANEL")
                    {

                        // Receives the root by reference plus the panel's full markup, including
                        // every stripe and element inside it, before any of the panel's own
                        // attributes are read. The foreach has already evaluated root once, so
                        // reassigning it through the reference does not change which nodes the
                        // loop visits. A throw here ends the whole pass.
                        VerificaPretaglio(ref root, nd.OuterXml);

                        // The panel's start tag comes before its children in OuterXml, so a panel
                        // with its own ID attribute yields that ID. If the panel lacks one, the
                        // first ID=" in the markup belongs to a child, such as the first STRIPE.
                        indpos = nd.OuterXml.IndexOf("ID=\"");
                        // In <PANEL ID="P1" REP="2" L="2800" H="2070"> the ID=" text starts at
                        // index 7, right after <PANEL and its space.
                        if (indpos >= 0)
                        {
                            // Skipping the four characters of ID=" gives a start of 11. The
                            // remainder P1" REP=... yields ind2 2, so the text is "P1".
                            ind2 = nd.OuterXml.Substring((indpos + "ID=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                string sIdPannello = nd.OuterXml.Substring((indpos + "ID=\"".Length), ind2);
                            }
                        }
                        // REP=" is case-sensitive and so does not stop at a LABEL's Rep=".
                        // Example: <PANEL ID="P1" REP="2" ...> yields "2".
                        indpos = nd.OuterXml.IndexOf("REP=\"");
                        // A panel without its own REP picks up the first REP=" in its subtree,
                        // such as a stripe's, because OuterXml holds the whole panel.
                        if (indpos >= 0)
                        {
                            // In the running panel tag REP=" is at index 15 and the value starts
                            // at 20. The remainder 2" L=... gives ind2 1.
                            ind2 = nd.OuterXml.Substring((indpos + "REP=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                string sRipetizioni = nd.OuterXml.Substring((indpos + "REP=\"".Length), ind2);
                            }
                        }
                        // The element name PANEL ends in L but is followed by a space, not by =",
                        // so it is not matched. In <PANEL ID="P1" REP="2" L="2800" ...> the match
                        // is at index 23, the value starts at 26 and ind2 is 4, giving "2800".
                        indpos = nd.OuterXml.IndexOf("L=\"");
                        // The panel's own L is found only when no earlier attribute in its tag
                        // ends in L. The first L=" in the text is taken, whichever attribute name
                        // it closes.
                        if (indpos >= 0)
                        {
                            // The remainder after index 26 is 2800" H=..., whose first double
                            // quote is at offset 4, so ind2 is 4.
                            ind2 = nd.OuterXml.Substring((indpos + "L=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                // lung keeps this panel length only until the first nested stripe,
                                // element, ELEMENTZ or ELEMENTW with an L is read below.
                                lung = nd.OuterXml.Substring((indpos + "L=\"".Length), ind2);
                            }
                        }
                        // Works like the L search. With no H attribute on the panel, the first H="
                        // in the markup may come from a nested stripe or element, and that text
                        // lands in alt.
                        indpos = nd.OuterXml.IndexOf("H=\"");
                        // If neither the panel nor anything inside it has H=", alt keeps the
                        // height left by the previous panel's walk, or "" for the first panel.
                        if (indpos >= 0)
                        {
                            // In the running panel tag H=" is at index 32 and the value starts at
                            // 35. The remainder 2070"> gives ind2 4.
                            ind2 = nd.OuterXml.Substring((indpos + "H=\"".Length)).IndexOf("\"");
                            if (ind2 >= 0)
                            {
                                // With two panels in a row, alt ends with the second panel's H
                                // only if none of that panel's nested elements carries an H.
                                alt = nd.OuterXml.Substring((indpos + "H=\"".Length), ind2);
                            }
                        }
                        // Incremented before the children are walked. A panel whose subtree fails
                        // part way has therefore already been counted.
                        idPannello++;
                        // HasChildNodes is true for any child node, including comments or text, so
                        // entering this block does not mean a STRIPE exists. The sibling loop
                        // below sorts the children by name.
                        if (nd.HasChildNodes)
                        {
                            // One variable per panel. It moves across siblings only and never
                            // descends, since each deeper level walks with a variable of its own.
                            System.Xml.XmlNode nd2;
                            // The null check is needed because the do-while body runs before its
                            // condition is tested. Without it, the first pass would read Name from
                            // a null node.
                            nd2 = nd.FirstChild;
                            if (nd2 != null)
                            {
                                // Visits the panel's direct children once each, in file order.
                                // NextSibling returns null after the last child, and the loop
                                // stops there. Children with names outside the four tested here
                                // are passed over together with everything inside them.
                                do
                                {
                                    // Recognised directly under a panel: STRIPE, GROOVE, WINDOW
                                    // and LABEL. An ELEMENT placed straight under a PANEL matches
                                    // none of them, so it is neither read nor counted.
                                    if (nd2.Name == "STRIPE")
                                    {
                                        // The stripe's ID replaces whatever xmlstring held,
                                        // including a NumRepPan copied in stand-up mode.
                                        indpos = nd2.OuterXml.IndexOf("ID=\"");
                                        // In <STRIPE ID="S1" REP="1" L="1200" H="600"> the ID="
                                        // text begins at index 8, after <STRIPE and its space.
                                        if (indpos >= 0)
                                        {
                                            // The value starts at 12, and the remainder S1"
                                            // REP=... gives ind2 2, so xmlstring becomes "S1".
                                            ind2 = nd2.OuterXml.Substring((indpos + "ID=\"".Length)).IndexOf("\"");
                                            // A stripe with no ID=" anywhere in its subtree leaves
                                            // xmlstring as the last groove or window Num, or as
                                            // the stand-up NumRepPan.
                                            if (ind2 >= 0)
                                            {
                                                xmlstring = nd2.OuterXml.Substring((indpos + "ID=\"".Length), ind2);
                                            }
                                        }
                                        // The stripe's markup includes its elements, so a stripe
                                        // without its own REP=" yields the first element's REP
                                        // value instead.
                                        indpos = nd2.OuterXml.IndexOf("REP=\"");
                                        // Case matters: a LABEL's Rep=" inside the stripe never
                                        // matches REP=". A stripe lacking REP therefore falls
                                        // through to a child element's REP, or finds nothing.
                                        if (indpos >= 0)
                                        {
                                            // In the example stripe REP=" is at 16 and the value
                                            // starts at 21. The remainder 1" L=... gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "REP=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sRipetizioni = nd2.OuterXml.Substring((indpos + "REP=\"".Length), ind2);
                                            }
                                        }
                                        // A stripe without its own L attribute takes the first L="
                                        // found in its subtree. That can be a child element's L,
                                        // or the tail of a child groove's or window's QL,
                                        // whichever comes first in the text.
                                        indpos = nd2.OuterXml.IndexOf("L=\"");
                                        // In the example stripe tag L=" is at index 24, after
                                        // REP="1" and a space.
                                        if (indpos >= 0)
                                        {
                                            // The value starts at 27, and the remainder 1200"
                                            // H=... gives ind2 4, so lung becomes "1200".
                                            ind2 = nd2.OuterXml.Substring((indpos + "L=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                lung = nd2.OuterXml.Substring((indpos + "L=\"".Length), ind2);
                                            }
                                        }
                                        // Replaces the panel's height in alt. Example: panel
                                        // H="2070", stripe H="600" leaves "600" until an element
                                        // inside the stripe is read.
                                        indpos = nd2.OuterXml.IndexOf("H=\"");
                                        // A stripe with no H=" in its whole subtree leaves alt at
                                        // the panel's height.
                                        if (indpos >= 0)
                                        {
                                            // In the example stripe H=" is at 33 and the value
                                            // starts at 36. The remainder 600"> gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "H=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                alt = nd2.OuterXml.Substring((indpos + "H=\"".Length), ind2);
                                            }
                                        }

                                        // Counted after the stripe's attributes are read and
                                        // before its children are walked.
                                        idStriscia++;
                                        // Children of a stripe are walked with the same do-while
                                        // pattern as the panel's children, guarded the same way
                                        // against a null FirstChild.
                                        if (nd2.HasChildNodes)
                                        {

                                            // Declared inside the stripe branch, so each stripe
                                            // begins its own walk with a fresh variable.
                                            System.Xml.XmlNode nd3;
                                            // The first child may be a comment or processing
                                            // instruction. Such a node enters the do-while,
                                            // matches no name and is stepped over.
                                            nd3 = nd2.FirstChild;
                                            if (nd3 != null)
                                            {
                                                // Recognised under a stripe: ELEMENT, GROOVE, WINDOW
                                                // and LABEL. STRIPE or ELEMENTZ nodes placed here
                                                // are passed over with their subtrees.
                                                do
                                                {
                                                    // ELEMENT is the only name that opens a further
                                                    // level under a stripe. GROOVE, WINDOW and LABEL at
                                                    // this level are read flat.
                                                    if (nd3.Name == "ELEMENT")
                                                    {

                                                        // The ID found here must belong to the element
                                                        // itself. An element lacking ID yields the first ID
                                                        // in its subtree, for example an ELEMENTZ's.
                                                        indpos = nd3.OuterXml.IndexOf("ID=\"");
                                                        // In <ELEMENT ID="E1" REP="3" L="500" H="300"> the
                                                        // ID=" text starts at index 9, after <ELEMENT and
                                                        // its space.
                                                        if (indpos >= 0)
                                                        {
                                                            // The value starts at 13, and the remainder E1"
                                                            // REP=... gives ind2 2, so the extracted text is
                                                            // "E1".
                                                            ind2 = nd3.OuterXml.Substring((indpos + "ID=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sIdElemento = nd3.OuterXml.Substring((indpos + "ID=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Same case-sensitive REP=" search as on panels and
                                                        // stripes. Example: <ELEMENT ID="E1" REP="3" L="500"
                                                        // H="300"> yields "3".
                                                        indpos = nd3.OuterXml.IndexOf("REP=\"");
                                                        // A missing element REP falls back to the first
                                                        // REP=" in the element's subtree, for instance an
                                                        // ELEMENTZ's, because the whole subtree is in
                                                        // OuterXml.
                                                        if (indpos >= 0)
                                                        {
                                                            // In the example element REP=" is at 17 and the
                                                            // value starts at 22. The remainder 3" L=... gives
                                                            // ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "REP=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sRipetizioni = nd3.OuterXml.Substring((indpos + "REP=\"".Length), ind2);
                                                            }
                                                        }
                                                        // In the example start tag, L=" follows REP="3", so
                                                        // lung becomes "500". The element name ELEMENT ends
                                                        // in T, not L, so it cannot cause an early match.
                                                        indpos = nd3.OuterXml.IndexOf("L=\"");
                                                        // An element without its own L finds the first L="
                                                        // inside it. That can be an ELEMENTZ length or the
                                                        // end of a child groove's QL=".
                                                        if (indpos >= 0)
                                                        {
                                                            // In the example L=" is at 25 and the value starts
                                                            // at 28. The remainder 500" H=... gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "L=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                lung = nd3.OuterXml.Substring((indpos + "L=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Replaces the stripe's height in alt. In the
                                                        // example alt becomes "300".
                                                        indpos = nd3.OuterXml.IndexOf("H=\"");
                                                        // An element with no H anywhere in its subtree
                                                        // leaves alt at the stripe's height.
                                                        if (indpos >= 0)
                                                        {
                                                            // In the example H=" is at 33 and the value starts
                                                            // at 36. The remainder 300"> gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "H=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                alt = nd3.OuterXml.Substring((indpos + "H=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Example: a stripe holding four ELEMENT children
                                                        // raises idElemento by 4, even if some of them carry
                                                        // no attributes.
                                                        idElemento++;
                                                        // Children of an element are visited only when it
                                                        // has any child node at all. The same null guard
                                                        // precedes the do-while.
                                                        if (nd3.HasChildNodes)
                                                        {
                                                            // Declared per element, so each ELEMENT's child walk
                                                            // starts fresh.
                                                            System.Xml.XmlNode nd4;
                                                            // An element written as <ELEMENT ...></ELEMENT> with
                                                            // nothing between the tags has no child nodes, so
                                                            // HasChildNodes is false and this line is not
                                                            // reached for it.
                                                            nd4 = nd3.FirstChild;
                                                            if (nd4 != null)
                                                            {
                                                                // The body runs once for each child node of the
                                                                // element, in file order. The NextSibling step at
                                                                // its end decides whether another pass follows.
                                                                do
                                                                {
                                                                    // Under an element, ELEMENTZ opens the next level,
                                                                    // and GROOVE, WINDOW and LABEL are read flat.
                                                                    // Anything else is passed over with its subtree.
                                                                    if (nd4.Name == "ELEMENTZ")
                                                                    {
                                                                        // Same ID=" text search. An ELEMENTZ without its own
                                                                        // ID takes the first ID in its subtree, for example
                                                                        // an ELEMENTW's.
                                                                        indpos = nd4.OuterXml.IndexOf("ID=\"");
                                                                        // In <ELEMENTZ ID="Z1" L="250" H="120"> the ID="
                                                                        // text begins at index 10, after <ELEMENTZ and its
                                                                        // space.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // The value starts at 14, and the remainder Z1"
                                                                            // L=... gives ind2 2, so the text is "Z1".
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "ID=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sIDElementoZ = nd4.OuterXml.Substring((indpos + "ID=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // REP=" within the ELEMENTZ markup; the uppercase
                                                                        // spelling keeps it apart from a nested LABEL's
                                                                        // Rep=".
                                                                        indpos = nd4.OuterXml.IndexOf("REP=\"");
                                                                        // Without its own REP, an ELEMENTZ takes the first
                                                                        // REP=" among its ELEMENTW children, since they are
                                                                        // part of its OuterXml.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // REP=" is five characters. REP="2" leaves a
                                                                            // remainder starting 2", so ind2 is 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "REP=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sRipetizioni = nd4.OuterXml.Substring((indpos + "REP=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Updates lung to this ELEMENTZ's length, replacing
                                                                        // the enclosing element's value.
                                                                        indpos = nd4.OuterXml.IndexOf("L=\"");
                                                                        // An ELEMENTZ without its own L finds the first L="
                                                                        // in its subtree, which may belong to an ELEMENTW or
                                                                        // to a groove's QL=".
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // In the example ELEMENTZ tag L=" is at 18 and the
                                                                            // value starts at 21. The remainder 250" H=... gives
                                                                            // ind2 3.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "L=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                lung = nd4.OuterXml.Substring((indpos + "L=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Updates alt in step with lung, so both locals
                                                                        // always come from elements at the same depth when
                                                                        // each carries both attributes.
                                                                        indpos = nd4.OuterXml.IndexOf("H=\"");
                                                                        // An ELEMENTZ with no H anywhere inside leaves alt
                                                                        // at the enclosing element's height.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // In the example H=" is at 26 and the value starts
                                                                            // at 29. The remainder 120"> gives ind2 3.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "H=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                alt = nd4.OuterXml.Substring((indpos + "H=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Counted after the ELEMENTZ's attributes and before
                                                                        // its children.
                                                                        idElementoZ++;
                                                                        // An ELEMENTZ with child nodes opens the fifth
                                                                        // nesting level. Its loop variable nd5 is declared
                                                                        // fresh inside this block for each ELEMENTZ.
                                                                        if (nd4.HasChildNodes)
                                                                        {
                                                                            System.Xml.XmlNode nd5;
                                                                            // Begins at the ELEMENTZ's first child. Only
                                                                            // ELEMENTW, GROOVE, WINDOW and LABEL among these
                                                                            // children lead to any reading.
                                                                            nd5 = nd4.FirstChild;
                                                                            if (nd5 != null)
                                                                            {
                                                                                // Runs for the first child before any test, then
                                                                                // once more for each following sibling until
                                                                                // NextSibling returns null.
                                                                                do
                                                                                {
                                                                                    // ELEMENTW is recognised only here, as a direct
                                                                                    // child of an ELEMENTZ. Placed anywhere else, it
                                                                                    // falls into no branch.
                                                                                    if (nd5.Name == "ELEMENTW")
                                                                                    {
                                                                                        // Same ID extraction as the levels above. The ID of
                                                                                        // the deepest element kind is located exactly like a
                                                                                        // panel's.
                                                                                        indpos = nd5.OuterXml.IndexOf("ID=\"");
                                                                                        // In <ELEMENTW ID="W1" L="90" H="45"> the ID=" text
                                                                                        // begins at index 10, after <ELEMENTW and its space.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // The value starts at 14, and the remainder W1"
                                                                                            // L=... gives ind2 2, so the text is "W1".
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "ID=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sIDElementoW = nd5.OuterXml.Substring((indpos + "ID=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // A LABEL inside the ELEMENTW is written with Rep=",
                                                                                        // which this case-sensitive REP=" search does not
                                                                                        // match.
                                                                                        indpos = nd5.OuterXml.IndexOf("REP=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // REP="1" on an ELEMENTW gives a value start of
                                                                                            // indpos + 5 and ind2 1.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "REP=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sRipetizioni = nd5.OuterXml.Substring((indpos + "REP=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // ELEMENTW length replaces the ELEMENTZ value in
                                                                                        // lung.
                                                                                        indpos = nd5.OuterXml.IndexOf("L=\"");
                                                                                        // An ELEMENTW without its own L may find the end of
                                                                                        // a child groove's or window's QL=", since that text
                                                                                        // also ends in L=".
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // In the example ELEMENTW tag L=" is at 18 and the
                                                                                            // value starts at 21. The remainder 90" H=... gives
                                                                                            // ind2 2.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "L=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                lung = nd5.OuterXml.Substring((indpos + "L=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // ELEMENTW height replaces the ELEMENTZ value in
                                                                                        // alt.
                                                                                        indpos = nd5.OuterXml.IndexOf("H=\"");
                                                                                        // An ELEMENTW without H anywhere in its markup
                                                                                        // leaves alt at the ELEMENTZ's height.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // In the example H=" is at 25 and the value starts
                                                                                            // at 28. The remainder 45"> gives ind2 2.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "H=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                alt = nd5.OuterXml.Substring((indpos + "H=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // Raised once per ELEMENTW, across the whole file.
                                                                                        idElementoW++;
                                                                                        // Below an ELEMENTW only GROOVE, WINDOW and LABEL
                                                                                        // are recognised, and none of them opens a further
                                                                                        // level. Nodes nested deeper than these are never
                                                                                        // visited.
                                                                                        if (nd5.HasChildNodes)
                                                                                        {
                                                                                            // Declared per ELEMENTW, so each one walks only its
                                                                                            // own children.
                                                                                            System.Xml.XmlNode nd6;
                                                                                            // A self-closing ELEMENTW has no children, so
                                                                                            // HasChildNodes is false and this walk is skipped
                                                                                            // for it.
                                                                                            nd6 = nd5.FirstChild;
                                                                                            if (nd6 != null)
                                                                                            {
                                                                                                // Walks the ELEMENTW's children in order and stops
                                                                                                // after the last sibling.
                                                                                                do
                                                                                                {
                                                                                                    // A groove at the deepest level is read with the
                                                                                                    // same attribute list as grooves at every shallower
                                                                                                    // level, and it writes the same shared locals.
                                                                                                    if (nd6.Name == "GROOVE")
                                                                                                    {
                                                                                                        // The groove's Num replaces xmlstring. Example:
                                                                                                        // Num="2" leaves "2" until the next stripe ID or
                                                                                                        // groove or window Num.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Num=\"");
                                                                                                        // In <GROOVE Num="2" Orient="0" /> the Num=" text
                                                                                                        // begins at index 8, after <GROOVE and its space.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // Num=" is five characters, so the value starts at
                                                                                                            // 13. The remainder 2" Orient=... gives ind2 1.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                                                                                            // An empty Num="" passes with ind2 0 and sets
                                                                                                            // xmlstring to an empty string, replacing the
                                                                                                            // previous stripe ID or Num.
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                xmlstring = nd6.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Orient=" is searched within the groove's own
                                                                                                        // markup. A groove normally has no children, so only
                                                                                                        // its own attributes can match.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Orient=\"");
                                                                                                        // Each groove search starts at index 0 of the
                                                                                                        // groove's own markup, so the groove's attributes
                                                                                                        // may be written in any order.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // Orient=" is eight characters. In the example it
                                                                                                            // begins at 16, the value starts at 24, and ind2 is
                                                                                                            // 1.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Orient=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sOrientation = nd6.OuterXml.Substring((indpos + "Orient=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // QL=", QR=" and QD=" each need their leading Q, so
                                                                                                        // none of them matches the plain L or H attributes
                                                                                                        // of enclosing elements. The search runs only on
                                                                                                        // this groove's text.
                                                                                                        indpos = nd6.OuterXml.IndexOf("QL=\"");
                                                                                                        // QL=" is four characters. QL="150" leaves a
                                                                                                        // remainder starting 150", so ind2 is 3.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string xmlstring2 = nd6.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // QR=" is found independently of QL=". A groove with
                                                                                                        // QR="80" alone skips the QL block, and this search
                                                                                                        // yields ind2 2.
                                                                                                        indpos = nd6.OuterXml.IndexOf("QR=\"");
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string xmlstring2 = nd6.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // QD=" with QD="0" gives ind2 1. A groove without it
                                                                                                        // skips this block and changes nothing.
                                                                                                        indpos = nd6.OuterXml.IndexOf("QD=\"");
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string xmlstring2 = nd6.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Depth is the first of three groove attributes
                                                                                                        // written into sCorr.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Depth=\"");
                                                                                                        // A groove without Depth leaves sCorr to DimY or
                                                                                                        // Corr below. If neither is present either, sCorr
                                                                                                        // keeps the last earlier writer's text.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // Depth=" is seven characters. Depth="3" gives a
                                                                                                            // remainder starting 3", so ind2 is 1.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Depth=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                sCorr = nd6.OuterXml.Substring((indpos + "Depth=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // DimY replaces Depth in sCorr when both are
                                                                                                        // present. Example: Depth="3" DimY="8" leaves "8"
                                                                                                        // unless Corr follows.
                                                                                                        indpos = nd6.OuterXml.IndexOf("DimY=\"");
                                                                                                        // DimY=" is not the tail of any other name searched
                                                                                                        // on a groove, so only the groove's own DimY can
                                                                                                        // match here.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // DimY=" is six characters. DimY="8" gives ind2 1,
                                                                                                            // and sCorr changes from the Depth text "3" to "8".
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                sCorr = nd6.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Interr=" does not overlap with any other name
                                                                                                        // searched on a groove.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Interr=\"");
                                                                                                        // Interr=" is eight characters. Interr="0" gives a
                                                                                                        // remainder starting 0", so ind2 is 1.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Interr=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sInterrupted = nd6.OuterXml.Substring((indpos + "Interr=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Being a text search, Corr=" also stops at the tail
                                                                                                        // of an AutoCorr attribute. Which value lands in
                                                                                                        // sCorr therefore depends on which of the two
                                                                                                        // attributes comes first in the serialized groove.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Corr=\"");
                                                                                                        // Worked case: in <GROOVE AutoCorr="1" Corr="0.5" />
                                                                                                        // the text Corr=" first occurs at index 12, inside
                                                                                                        // AutoCorr. The value start is then 18, and sCorr
                                                                                                        // receives "1", not "0.5".
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // With only Corr="0.5" present, the remainder starts
                                                                                                            // 0.5", so ind2 is 3.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                sCorr = nd6.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Distanza=" is searched with its exact
                                                                                                        // capitalisation.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Distanza=\"");
                                                                                                        // Distanza=" is ten characters. Distanza="40" gives
                                                                                                        // ind2 2.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Distanza=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sDistance = nd6.OuterXml.Substring((indpos + "Distanza=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Ripetizioni=" is a separate attribute from REP="
                                                                                                        // and Rep=". Case-sensitive search keeps all three
                                                                                                        // apart.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Ripetizioni=\"");
                                                                                                        // Ripetizioni=" is thirteen characters.
                                                                                                        // Ripetizioni="4" leaves a remainder starting 4", so
                                                                                                        // ind2 is 1.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Ripetizioni=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sRepetitions = nd6.OuterXml.Substring((indpos + "Ripetizioni=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Record replaces whatever sCorrC held, such as a
                                                                                                        // StripesSeq or TransvCut value. Example: Record="7"
                                                                                                        // leaves "7".
                                                                                                        indpos = nd6.OuterXml.IndexOf("Record=\"");
                                                                                                        // Record=" is eight characters. Record="7" gives a
                                                                                                        // remainder starting 7", so ind2 is 1.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Record=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                sCorrC = nd6.OuterXml.Substring((indpos + "Record=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // LungBox=" and AltBox=" are read in that order.
                                                                                                        // Neither name ends in a shorter searched name.
                                                                                                        indpos = nd6.OuterXml.IndexOf("LungBox=\"");
                                                                                                        // LungBox=" is nine characters. LungBox="120" gives
                                                                                                        // ind2 3.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sLungBox = nd6.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // The text AltBox=" does not occur inside LungBox=",
                                                                                                        // so this search never lands on the LungBox value.
                                                                                                        indpos = nd6.OuterXml.IndexOf("AltBox=\"");
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // AltBox=" is eight characters. AltBox="60" gives
                                                                                                            // ind2 2.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sAltBox = nd6.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // OffsetSx=" and OffsetDx=" differ only in one
                                                                                                        // letter, and each search includes that letter, so
                                                                                                        // each finds only its own attribute.
                                                                                                        indpos = nd6.OuterXml.IndexOf("OffsetSx=\"");
                                                                                                        // OffsetSx=" is ten characters. OffsetSx="5" gives
                                                                                                        // ind2 1.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "OffsetSx=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sdummy = nd6.OuterXml.Substring((indpos + "OffsetSx=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        indpos = nd6.OuterXml.IndexOf("OffsetDx=\"");
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // OffsetDx="15" leaves a remainder starting 15", so
                                                                                                            // ind2 is 2.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "OffsetDx=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sdummy = nd6.OuterXml.Substring((indpos + "OffsetDx=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // AutoCorr=" is searched last. Its value is located
                                                                                                        // independently of the Corr=" search above.
                                                                                                        indpos = nd6.OuterXml.IndexOf("AutoCorr=\"");
                                                                                                        // AutoCorr=" is ten characters. In the earlier
                                                                                                        // worked case it sits at index 8, so the value
                                                                                                        // starts at 18. That is the position the Corr="
                                                                                                        // search reached, and both searches extract "1".
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string s = nd6.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                                                                                            }
                                                                                                        }

                                                                                                    }
                                                                                                    else if (nd6.Name == "WINDOW")
                                                                                                    {
                                                                                                        // A window's Num replaces xmlstring exactly as a
                                                                                                        // groove's does. Grooves and windows at the same
                                                                                                        // level therefore leave the Num of whichever came
                                                                                                        // last.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Num=\"");
                                                                                                        // In <WINDOW Num="3" ...> the Num=" text begins at
                                                                                                        // index 8, after <WINDOW and its space, and the
                                                                                                        // value starts at 13.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // The remainder 3" ... gives ind2 1, so xmlstring
                                                                                                            // becomes "3". A window with Num="" sets it to an
                                                                                                            // empty string.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                xmlstring = nd6.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Windows read QL, QR and QD like grooves, but carry
                                                                                                        // no Orient, Depth or Interr search.
                                                                                                        indpos = nd6.OuterXml.IndexOf("QL=\"");
                                                                                                        // QL=" on a window is searched in the window's
                                                                                                        // markup only. QL="200" gives ind2 3.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string xmlstring2 = nd6.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // QR=" is searched from index 0 again. QR="0" gives
                                                                                                        // ind2 1.
                                                                                                        indpos = nd6.OuterXml.IndexOf("QR=\"");
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string xmlstring2 = nd6.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // QD=" absent on a window skips this block and
                                                                                                        // changes nothing shared.
                                                                                                        indpos = nd6.OuterXml.IndexOf("QD=\"");
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string xmlstring2 = nd6.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Unlike a groove's DimY, which goes to sCorr, a
                                                                                                        // window's DimY goes to ydim. Example: DimY="400"
                                                                                                        // replaces the DIM height text.
                                                                                                        indpos = nd6.OuterXml.IndexOf("DimY=\"");
                                                                                                        // A window without DimY leaves ydim holding the DIM
                                                                                                        // height or an earlier window's DimY.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // DimY=" is six characters. DimY="400" gives ind2 3.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                ydim = nd6.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // A window's Corr=" search is subject to the same
                                                                                                        // AutoCorr overlap as a groove's, but its result
                                                                                                        // stays inside this block.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Corr=\"");
                                                                                                        // The same first-match rule applies here. In <WINDOW
                                                                                                        // AutoCorr="0" Corr="2" /> the first Corr=" is
                                                                                                        // inside AutoCorr at index 12, so the extracted text
                                                                                                        // is "0".
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sCorrection = nd6.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // CentraOriz is written into sCorrC first.
                                                                                                        indpos = nd6.OuterXml.IndexOf("CentraOriz=\"");
                                                                                                        // CentraOriz=" is twelve characters. CentraOriz="1"
                                                                                                        // gives a remainder starting 1", so ind2 is 1.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "CentraOriz=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                sCorrC = nd6.OuterXml.Substring((indpos + "CentraOriz=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // CentraVert overwrites CentraOriz in sCorrC.
                                                                                                        // Example: CentraOriz="1" CentraVert="0" leaves "0".
                                                                                                        indpos = nd6.OuterXml.IndexOf("CentraVert=\"");
                                                                                                        // A window with CentraOriz but no CentraVert leaves
                                                                                                        // the CentraOriz text in sCorrC.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // CentraVert="0" gives ind2 1, placing "0" in
                                                                                                            // sCorrC.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "CentraVert=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                sCorrC = nd6.OuterXml.Substring((indpos + "CentraVert=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // LungBox and AltBox follow the same extraction as
                                                                                                        // on grooves.
                                                                                                        indpos = nd6.OuterXml.IndexOf("LungBox=\"");
                                                                                                        // LungBox="300" on a window gives ind2 3.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sLungBox = nd6.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // AltBox="150" on a window gives ind2 3.
                                                                                                        indpos = nd6.OuterXml.IndexOf("AltBox=\"");
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sAltBox = nd6.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // AutoCorr is the last window attribute read at this
                                                                                                        // depth.
                                                                                                        indpos = nd6.OuterXml.IndexOf("AutoCorr=\"");
                                                                                                        // AutoCorr=" is located from index 0 of the window
                                                                                                        // markup, so it is found wherever it sits among the
                                                                                                        // attributes.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string s = nd6.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                                                                                            }
                                                                                                        }

                                                                                                    }
                                                                                                    else if (nd6.Name == "LABEL")
                                                                                                    {
                                                                                                        // A label carries only Code and Rep. Its Code="
                                                                                                        // search is case-sensitive and matches no other
                                                                                                        // searched name.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Code=\"");
                                                                                                        // In <LABEL Code="12" Rep="1" /> the Code=" text
                                                                                                        // begins at index 7, after <LABEL and its space.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // Code=" is six characters, so the value starts at
                                                                                                            // 13. The remainder 12" Rep=... gives ind2 2.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Code=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                // Characters such as & arrive escaped. A code
                                                                                                                // written in the file as A&amp;B reads back as
                                                                                                                // A&amp;B, giving ind2 7, not 3.
                                                                                                                string sLblIdCode = nd6.OuterXml.Substring((indpos + "Code=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                        // Rep=" uses mixed case, so it cannot match the
                                                                                                        // REP=" attribute of an enclosing element. It would
                                                                                                        // match only a Rep=" inside the label's own markup.
                                                                                                        indpos = nd6.OuterXml.IndexOf("Rep=\"");
                                                                                                        // In the example label Rep=" is at 17. A label
                                                                                                        // without Rep skips this block.
                                                                                                        if (indpos >= 0)
                                                                                                        {
                                                                                                            // Rep=" is five characters, so the value starts at
                                                                                                            // 22. The remainder 1" /> gives ind2 1.
                                                                                                            ind2 = nd6.OuterXml.Substring((indpos + "Rep=\"".Length)).IndexOf("\"");
                                                                                                            if (ind2 >= 0)
                                                                                                            {
                                                                                                                string sLblIdCodeRep = nd6.OuterXml.Substring((indpos + "Rep=\"".Length), ind2);
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    // Advances to the next child of the ELEMENTW. A null
                                                                                                    // result ends this innermost loop, and control
                                                                                                    // returns to the nd5 loop.
                                                                                                    nd6 = nd6.NextSibling;
                                                                                                } while (nd6 != null);
                                                                                            }
                                                                                        }

                                                                                    }
                                                                                    else if (nd5.Name == "GROOVE")
                                                                                    {
                                                                                        // A groove directly under an ELEMENTZ, read with the
                                                                                        // same sequence as the deepest groove. Its Depth,
                                                                                        // DimY and Corr still feed sCorr and its Record
                                                                                        // feeds sCorrC.
                                                                                        indpos = nd5.OuterXml.IndexOf("Num=\"");
                                                                                        // A GROOVE beside ELEMENTW siblings under the same
                                                                                        // ELEMENTZ is read in sibling order. xmlstring
                                                                                        // therefore ends with the Num of whichever groove or
                                                                                        // window comes last among them.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // Num="11" leaves a remainder starting 11", so ind2
                                                                                            // is 2 and xmlstring becomes "11".
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                xmlstring = nd5.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // A groove without Orient skips this block and
                                                                                        // changes no shared local.
                                                                                        indpos = nd5.OuterXml.IndexOf("Orient=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // Orient=" is eight characters. Orient="1" gives
                                                                                            // ind2 1.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Orient=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sOrientation = nd5.OuterXml.Substring((indpos + "Orient=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // The search runs on nd5's markup, which begins at
                                                                                        // the groove's own tag. The enclosing ELEMENTZ's L="
                                                                                        // is therefore outside the searched text.
                                                                                        indpos = nd5.OuterXml.IndexOf("QL=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // QL="75" gives a value start of indpos + 4 and ind2
                                                                                            // 2.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string xmlstring2 = nd5.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // QR=" is searched from index 0 again, independent
                                                                                        // of where QL=" was found.
                                                                                        indpos = nd5.OuterXml.IndexOf("QR=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // QR="30" gives ind2 2.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string xmlstring2 = nd5.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // A groove without QD=" skips this block.
                                                                                        indpos = nd5.OuterXml.IndexOf("QD=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // QD="10" gives ind2 2.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string xmlstring2 = nd5.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // Depth into sCorr, replacing any value left by an
                                                                                        // earlier groove anywhere in the file.
                                                                                        indpos = nd5.OuterXml.IndexOf("Depth=\"");
                                                                                        // A groove here with Depth="2" replaces sCorr even
                                                                                        // when the last writer was a DATA CutSpeed or a
                                                                                        // groove on another panel.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // Depth=" is seven characters. Depth="2" gives ind2
                                                                                            // 1.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Depth=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                sCorr = nd5.OuterXml.Substring((indpos + "Depth=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // DimY overwrites Depth. Example: Depth="2" DimY="6"
                                                                                        // and no Corr leaves "6".
                                                                                        indpos = nd5.OuterXml.IndexOf("DimY=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // DimY=" is six characters. DimY="6" gives ind2 1.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                sCorr = nd5.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // Interr=" is searched apart from Depth and DimY,
                                                                                        // and its presence has no effect on sCorr.
                                                                                        indpos = nd5.OuterXml.IndexOf("Interr=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // Interr="1" gives a remainder starting 1", so ind2
                                                                                            // is 1.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Interr=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sInterrupted = nd5.OuterXml.Substring((indpos + "Interr=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // Corr is the third and final groove writer of sCorr
                                                                                        // at this level.
                                                                                        indpos = nd5.OuterXml.IndexOf("Corr=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // With Corr="1.5" alone, the remainder starts 1.5",
                                                                                            // so ind2 is 3 and sCorr ends as "1.5" rather than
                                                                                            // the DimY text. If AutoCorr comes first in the
                                                                                            // groove, its value is taken instead.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                sCorr = nd5.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // Distanza=" is ten characters. Distanza="25" gives
                                                                                        // ind2 2.
                                                                                        indpos = nd5.OuterXml.IndexOf("Distanza=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Distanza=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sDistance = nd5.OuterXml.Substring((indpos + "Distanza=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // Ripetizioni=" is thirteen characters.
                                                                                        // Ripetizioni="2" gives ind2 1.
                                                                                        indpos = nd5.OuterXml.IndexOf("Ripetizioni=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Ripetizioni=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sRepetitions = nd5.OuterXml.Substring((indpos + "Ripetizioni=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // Record replaces sCorrC here, as at every groove
                                                                                        // level.
                                                                                        indpos = nd5.OuterXml.IndexOf("Record=\"");
                                                                                        // A groove without Record leaves sCorrC holding the
                                                                                        // last centring, trim or sequence text read anywhere
                                                                                        // earlier.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // Record=" is eight characters. Record="12" gives
                                                                                            // ind2 2, and sCorrC becomes "12".
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Record=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                sCorrC = nd5.OuterXml.Substring((indpos + "Record=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // LungBox=" is nine characters. LungBox="80" gives
                                                                                        // ind2 2.
                                                                                        indpos = nd5.OuterXml.IndexOf("LungBox=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sLungBox = nd5.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // AltBox=" is eight characters. AltBox="40" gives
                                                                                        // ind2 2.
                                                                                        indpos = nd5.OuterXml.IndexOf("AltBox=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sAltBox = nd5.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // OffsetSx=" is ten characters. OffsetSx="3" gives
                                                                                        // ind2 1.
                                                                                        indpos = nd5.OuterXml.IndexOf("OffsetSx=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "OffsetSx=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sdummy = nd5.OuterXml.Substring((indpos + "OffsetSx=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // OffsetDx=" differs from OffsetSx=" in one letter,
                                                                                        // and each search includes that letter.
                                                                                        indpos = nd5.OuterXml.IndexOf("OffsetDx=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // OffsetDx="3" gives ind2 1.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "OffsetDx=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sdummy = nd5.OuterXml.Substring((indpos + "OffsetDx=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // AutoCorr=" is ten characters. AutoCorr="0" gives
                                                                                        // ind2 1.
                                                                                        indpos = nd5.OuterXml.IndexOf("AutoCorr=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string s = nd5.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    else if (nd5.Name == "WINDOW")
                                                                                    {
                                                                                        // A window under an ELEMENTZ writes xmlstring, ydim
                                                                                        // and sCorrC in the same way as windows deeper down.
                                                                                        indpos = nd5.OuterXml.IndexOf("Num=\"");
                                                                                        // In <WINDOW Num="4" ...> under an ELEMENTZ, Num="
                                                                                        // is at index 8 and the value starts at 13.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // The remainder 4" ... gives ind2 1, so xmlstring
                                                                                            // becomes "4".
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                xmlstring = nd5.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // QL=" on this window; QL="60" gives ind2 2.
                                                                                        indpos = nd5.OuterXml.IndexOf("QL=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string xmlstring2 = nd5.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // QR=" on this window; QR="60" gives ind2 2.
                                                                                        indpos = nd5.OuterXml.IndexOf("QR=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string xmlstring2 = nd5.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // QD=" on this window; a missing QD changes nothing.
                                                                                        indpos = nd5.OuterXml.IndexOf("QD=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string xmlstring2 = nd5.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // DimY into ydim. The last window in the whole file
                                                                                        // decides the final ydim.
                                                                                        indpos = nd5.OuterXml.IndexOf("DimY=\"");
                                                                                        // A window here with DimY="500" leaves ydim holding
                                                                                        // "500" unless a later window in the file carries
                                                                                        // its own DimY.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // DimY=" is six characters, so DimY="500" gives ind2
                                                                                            // 3.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                ydim = nd5.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // The first-match rule means a window written with
                                                                                        // AutoCorr before Corr yields the AutoCorr text
                                                                                        // here.
                                                                                        indpos = nd5.OuterXml.IndexOf("Corr=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // Corr="2.5" alone leaves a remainder starting 2.5",
                                                                                            // so ind2 is 3.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sCorrection = nd5.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // CentraOriz then CentraVert into sCorrC, so only
                                                                                        // the second survives when both are present.
                                                                                        indpos = nd5.OuterXml.IndexOf("CentraOriz=\"");
                                                                                        // CentraOriz=" is twelve characters. CentraOriz="0"
                                                                                        // gives ind2 1.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "CentraOriz=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                sCorrC = nd5.OuterXml.Substring((indpos + "CentraOriz=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // A following CentraVert replaces the CentraOriz
                                                                                        // text in sCorrC. Without it, the CentraOriz text
                                                                                        // stays.
                                                                                        indpos = nd5.OuterXml.IndexOf("CentraVert=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // CentraVert="1" gives ind2 1.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "CentraVert=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                sCorrC = nd5.OuterXml.Substring((indpos + "CentraVert=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // LungBox="450" gives ind2 3.
                                                                                        indpos = nd5.OuterXml.IndexOf("LungBox=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sLungBox = nd5.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // AltBox="200" gives ind2 3.
                                                                                        indpos = nd5.OuterXml.IndexOf("AltBox=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sAltBox = nd5.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // AutoCorr="1" gives ind2 1.
                                                                                        indpos = nd5.OuterXml.IndexOf("AutoCorr=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string s = nd5.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    else if (nd5.Name == "LABEL")
                                                                                    {
                                                                                        // A label directly under an ELEMENTZ, with the same
                                                                                        // Code and Rep extraction as at other levels.
                                                                                        indpos = nd5.OuterXml.IndexOf("Code=\"");
                                                                                        // A LABEL here is a direct child of an ELEMENTZ and
                                                                                        // is read before or after ELEMENTW siblings,
                                                                                        // depending on file order.
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // Code=" is six characters. Code="9" gives a
                                                                                            // remainder starting 9", so ind2 is 1.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Code=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sLblIdCode = nd5.OuterXml.Substring((indpos + "Code=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                        // Rep=" is searched within the label's markup.
                                                                                        indpos = nd5.OuterXml.IndexOf("Rep=\"");
                                                                                        if (indpos >= 0)
                                                                                        {
                                                                                            // Rep="3" gives ind2 1. A label without Rep skips
                                                                                            // this block.
                                                                                            ind2 = nd5.OuterXml.Substring((indpos + "Rep=\"".Length)).IndexOf("\"");
                                                                                            if (ind2 >= 0)
                                                                                            {
                                                                                                string sLblIdCodeRep = nd5.OuterXml.Substring((indpos + "Rep=\"".Length), ind2);
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    // Moves to the next child of the ELEMENTZ. The loop
                                                                                    // ends after the last one, and control returns to
                                                                                    // the nd4 loop.
                                                                                    nd5 = nd5.NextSibling;
                                                                                } while (nd5 != null);
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (nd4.Name == "GROOVE")
                                                                    {
                                                                        // A groove directly under an ELEMENT. Its Num is
                                                                        // written into xmlstring, and its Depth, DimY, Corr
                                                                        // and Record into sCorr and sCorrC, as at every
                                                                        // other groove level.
                                                                        indpos = nd4.OuterXml.IndexOf("Num=\"");
                                                                        // A groove here is a direct child of an ELEMENT,
                                                                        // sibling to any ELEMENTZ nodes. Its Num overwrites
                                                                        // any Num read inside an earlier ELEMENTZ sibling.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Num="7" gives a value start of indpos + 5 and ind2
                                                                            // 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                xmlstring = nd4.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // A groove without Orient skips this block.
                                                                        indpos = nd4.OuterXml.IndexOf("Orient=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Orient="0" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Orient=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sOrientation = nd4.OuterXml.Substring((indpos + "Orient=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // The search runs on nd4's markup only, so the
                                                                        // enclosing ELEMENT's own L=" is not in the searched
                                                                        // text.
                                                                        indpos = nd4.OuterXml.IndexOf("QL=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // QL="120" gives ind2 3.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string xmlstring2 = nd4.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // QR=" is searched from the start of the groove
                                                                        // markup again.
                                                                        indpos = nd4.OuterXml.IndexOf("QR=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // QR="40" gives ind2 2.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string xmlstring2 = nd4.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // A groove without QD=" leaves every shared local as
                                                                        // it was.
                                                                        indpos = nd4.OuterXml.IndexOf("QD=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // QD="5" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string xmlstring2 = nd4.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Depth into sCorr. Example: an ELEMENT holding a
                                                                        // groove with Depth="4" sets "4" until DimY or Corr
                                                                        // follows.
                                                                        indpos = nd4.OuterXml.IndexOf("Depth=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Depth=" is seven characters. Depth="4" gives ind2
                                                                            // 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Depth=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                sCorr = nd4.OuterXml.Substring((indpos + "Depth=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // DimY replaces Depth in sCorr when both are
                                                                        // present.
                                                                        indpos = nd4.OuterXml.IndexOf("DimY=\"");
                                                                        // Without DimY, sCorr keeps the Depth text "4",
                                                                        // unless Corr follows.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // DimY="10" leaves a remainder starting 10", so ind2
                                                                            // is 2.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                sCorr = nd4.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Interr=" is searched on its own. Interr="0" leaves
                                                                        // sCorr unaffected.
                                                                        indpos = nd4.OuterXml.IndexOf("Interr=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Interr="0" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Interr=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sInterrupted = nd4.OuterXml.Substring((indpos + "Interr=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // A groove here carrying Corr replaces both the
                                                                        // Depth and DimY text in sCorr. When AutoCorr is
                                                                        // written before Corr, the AutoCorr text is taken
                                                                        // instead.
                                                                        indpos = nd4.OuterXml.IndexOf("Corr=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Corr="0.2" gives ind2 3.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                sCorr = nd4.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Distanza=" is ten characters, and the search needs
                                                                        // that exact capitalisation.
                                                                        indpos = nd4.OuterXml.IndexOf("Distanza=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Distanza="15" gives ind2 2.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Distanza=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sDistance = nd4.OuterXml.Substring((indpos + "Distanza=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Ripetizioni=" is found only in this spelling.
                                                                        indpos = nd4.OuterXml.IndexOf("Ripetizioni=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Ripetizioni="3" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Ripetizioni=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sRepetitions = nd4.OuterXml.Substring((indpos + "Ripetizioni=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Record into sCorrC.
                                                                        indpos = nd4.OuterXml.IndexOf("Record=\"");
                                                                        // Record=" is eight characters and matches only the
                                                                        // groove's own Record.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Record="5" gives ind2 1, and sCorrC becomes "5".
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Record=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                sCorrC = nd4.OuterXml.Substring((indpos + "Record=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // LungBox=" is nine characters.
                                                                        indpos = nd4.OuterXml.IndexOf("LungBox=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // LungBox="200" gives ind2 3.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sLungBox = nd4.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // AltBox=" is eight characters.
                                                                        indpos = nd4.OuterXml.IndexOf("AltBox=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // AltBox="90" gives ind2 2.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sAltBox = nd4.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // OffsetSx=" is ten characters.
                                                                        indpos = nd4.OuterXml.IndexOf("OffsetSx=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // OffsetSx="2" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "OffsetSx=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sdummy = nd4.OuterXml.Substring((indpos + "OffsetSx=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // OffsetDx=" is ten characters.
                                                                        indpos = nd4.OuterXml.IndexOf("OffsetDx=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // OffsetDx="2" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "OffsetDx=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sdummy = nd4.OuterXml.Substring((indpos + "OffsetDx=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // AutoCorr=" is searched last among the groove's
                                                                        // attributes.
                                                                        indpos = nd4.OuterXml.IndexOf("AutoCorr=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // AutoCorr="1" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string s = nd4.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (nd4.Name == "WINDOW")
                                                                    {
                                                                        // A window directly under an ELEMENT writes
                                                                        // xmlstring, ydim and sCorrC in the same way as
                                                                        // deeper windows.
                                                                        indpos = nd4.OuterXml.IndexOf("Num=\"");
                                                                        // In <WINDOW Num="6" ...> directly under an ELEMENT,
                                                                        // Num=" is at index 8 and the value starts at 13.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // The remainder 6" ... gives ind2 1, so xmlstring
                                                                            // becomes "6".
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                xmlstring = nd4.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // QL=" is four characters.
                                                                        indpos = nd4.OuterXml.IndexOf("QL=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // QL="90" gives ind2 2.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string xmlstring2 = nd4.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // QR=" is four characters.
                                                                        indpos = nd4.OuterXml.IndexOf("QR=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // QR="90" gives ind2 2.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string xmlstring2 = nd4.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // QD=" is four characters.
                                                                        indpos = nd4.OuterXml.IndexOf("QD=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // QD="0" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string xmlstring2 = nd4.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // DimY replaces ydim. Example: DimY="350" leaves
                                                                        // "350".
                                                                        indpos = nd4.OuterXml.IndexOf("DimY=\"");
                                                                        // A window without DimY leaves ydim holding the DIM
                                                                        // height or an earlier window's DimY.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // DimY=" is six characters. DimY="350" gives ind2 3.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                ydim = nd4.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // The first-match rule applies: with AutoCorr
                                                                        // written before Corr, the AutoCorr value is
                                                                        // extracted here.
                                                                        indpos = nd4.OuterXml.IndexOf("Corr=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Corr="1" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sCorrection = nd4.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // The two centring values share sCorrC, so the later
                                                                        // one, CentraVert, wins.
                                                                        indpos = nd4.OuterXml.IndexOf("CentraOriz=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // CentraOriz="1" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "CentraOriz=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                sCorrC = nd4.OuterXml.Substring((indpos + "CentraOriz=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Without CentraVert, the CentraOriz text stays in
                                                                        // sCorrC.
                                                                        indpos = nd4.OuterXml.IndexOf("CentraVert=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // CentraVert="1" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "CentraVert=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                sCorrC = nd4.OuterXml.Substring((indpos + "CentraVert=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // LungBox=" is nine characters.
                                                                        indpos = nd4.OuterXml.IndexOf("LungBox=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // LungBox="600" gives ind2 3.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sLungBox = nd4.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // AltBox=" is eight characters.
                                                                        indpos = nd4.OuterXml.IndexOf("AltBox=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // AltBox="400" gives ind2 3.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sAltBox = nd4.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // AutoCorr=" is ten characters.
                                                                        indpos = nd4.OuterXml.IndexOf("AutoCorr=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // AutoCorr="0" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string s = nd4.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (nd4.Name == "LABEL")
                                                                    {
                                                                        // A label directly under an ELEMENT, read with the
                                                                        // same two searches as elsewhere.
                                                                        indpos = nd4.OuterXml.IndexOf("Code=\"");
                                                                        // Code=" is six characters and searched
                                                                        // case-sensitively.
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Code="4" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Code=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sLblIdCode = nd4.OuterXml.Substring((indpos + "Code=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                        // Rep=" is five characters. An uppercase REP=" is
                                                                        // not matched.
                                                                        indpos = nd4.OuterXml.IndexOf("Rep=\"");
                                                                        if (indpos >= 0)
                                                                        {
                                                                            // Rep="2" gives ind2 1.
                                                                            ind2 = nd4.OuterXml.Substring((indpos + "Rep=\"".Length)).IndexOf("\"");
                                                                            if (ind2 >= 0)
                                                                            {
                                                                                string sLblIdCodeRep = nd4.OuterXml.Substring((indpos + "Rep=\"".Length), ind2);
                                                                            }
                                                                        }
                                                                    }
                                                                    // Advances through the ELEMENT's children, ending
                                                                    // after the last sibling.
                                                                    nd4 = nd4.NextSibling;
                                                                } while (nd4 != null);
                                                            }
                                                        }
                                                    }
                                                    else if (nd3.Name == "GROOVE")
                                                    {
                                                        // A groove directly under a STRIPE, with the same
                                                        // attribute sequence as grooves inside elements.
                                                        indpos = nd3.OuterXml.IndexOf("Num=\"");
                                                        // In <GROOVE Num="1" ...> directly under a STRIPE,
                                                        // Num=" is at index 8 and the value starts at 13.
                                                        if (indpos >= 0)
                                                        {
                                                            // The remainder 1" ... gives ind2 1, so xmlstring
                                                            // becomes "1", replacing the stripe's ID read just
                                                            // before.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                xmlstring = nd3.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Orient=" is eight characters.
                                                        indpos = nd3.OuterXml.IndexOf("Orient=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // Orient="1" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Orient=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sOrientation = nd3.OuterXml.Substring((indpos + "Orient=\"".Length), ind2);
                                                            }
                                                        }
                                                        // The search runs on nd3's markup only, so the
                                                        // stripe's own L=" is not in the searched text.
                                                        indpos = nd3.OuterXml.IndexOf("QL=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // QL="100" gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string xmlstring2 = nd3.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                                            }
                                                        }
                                                        // QR=" is four characters.
                                                        indpos = nd3.OuterXml.IndexOf("QR=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // QR="100" gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string xmlstring2 = nd3.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                                            }
                                                        }
                                                        // QD=" is four characters.
                                                        indpos = nd3.OuterXml.IndexOf("QD=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // QD="20" gives ind2 2.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string xmlstring2 = nd3.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Depth into sCorr.
                                                        indpos = nd3.OuterXml.IndexOf("Depth=\"");
                                                        // Depth=" is seven characters.
                                                        if (indpos >= 0)
                                                        {
                                                            // Depth="3" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Depth=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                sCorr = nd3.OuterXml.Substring((indpos + "Depth=\"".Length), ind2);
                                                            }
                                                        }
                                                        // DimY replaces Depth. Example: Depth="3" DimY="12"
                                                        // leaves "12" without a Corr.
                                                        indpos = nd3.OuterXml.IndexOf("DimY=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // DimY="12" leaves a remainder starting 12", so ind2
                                                            // is 2.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                sCorr = nd3.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Interr=" is eight characters.
                                                        indpos = nd3.OuterXml.IndexOf("Interr=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // Interr="1" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Interr=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sInterrupted = nd3.OuterXml.Substring((indpos + "Interr=\"".Length), ind2);
                                                            }
                                                        }
                                                        // A groove here carrying Corr replaces the Depth or
                                                        // DimY text in sCorr. With AutoCorr written before
                                                        // Corr, the AutoCorr value is taken instead.
                                                        indpos = nd3.OuterXml.IndexOf("Corr=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // Corr="0.8" gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                sCorr = nd3.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Distanza=" is ten characters.
                                                        indpos = nd3.OuterXml.IndexOf("Distanza=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // Distanza="35" gives ind2 2.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Distanza=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sDistance = nd3.OuterXml.Substring((indpos + "Distanza=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Ripetizioni=" is thirteen characters.
                                                        indpos = nd3.OuterXml.IndexOf("Ripetizioni=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // Ripetizioni="6" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Ripetizioni=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sRepetitions = nd3.OuterXml.Substring((indpos + "Ripetizioni=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Record into sCorrC, replacing earlier centring or
                                                        // trim values.
                                                        indpos = nd3.OuterXml.IndexOf("Record=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // Record="3" gives ind2 1, and sCorrC becomes "3".
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Record=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                sCorrC = nd3.OuterXml.Substring((indpos + "Record=\"".Length), ind2);
                                                            }
                                                        }
                                                        // LungBox=" is nine characters.
                                                        indpos = nd3.OuterXml.IndexOf("LungBox=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // LungBox="250" gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sLungBox = nd3.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                                            }
                                                        }
                                                        // AltBox=" is eight characters.
                                                        indpos = nd3.OuterXml.IndexOf("AltBox=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // AltBox="125" gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sAltBox = nd3.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                                            }
                                                        }
                                                        // OffsetSx=" is ten characters.
                                                        indpos = nd3.OuterXml.IndexOf("OffsetSx=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // OffsetSx="4" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "OffsetSx=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sdummy = nd3.OuterXml.Substring((indpos + "OffsetSx=\"".Length), ind2);
                                                            }
                                                        }
                                                        // OffsetDx=" is ten characters.
                                                        indpos = nd3.OuterXml.IndexOf("OffsetDx=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // OffsetDx="4" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "OffsetDx=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sdummy = nd3.OuterXml.Substring((indpos + "OffsetDx=\"".Length), ind2);
                                                            }
                                                        }
                                                        // AutoCorr=" is ten characters.
                                                        indpos = nd3.OuterXml.IndexOf("AutoCorr=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // AutoCorr="1" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string s = nd3.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                                            }
                                                        }
                                                    }
                                                    else if (nd3.Name == "WINDOW")
                                                    {
                                                        // A window directly under a STRIPE.
                                                        indpos = nd3.OuterXml.IndexOf("Num=\"");
                                                        // A window here replaces the stripe ID in xmlstring
                                                        // when it carries Num. In <WINDOW Num="2" ...> the
                                                        // Num=" text begins at index 8.
                                                        if (indpos >= 0)
                                                        {
                                                            // The value starts at 13, and the remainder 2" ...
                                                            // gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                xmlstring = nd3.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                                            }
                                                        }
                                                        // QL=" is four characters.
                                                        indpos = nd3.OuterXml.IndexOf("QL=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // QL="50" gives ind2 2.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string xmlstring2 = nd3.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                                            }
                                                        }
                                                        // QR=" is four characters.
                                                        indpos = nd3.OuterXml.IndexOf("QR=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // QR="50" gives ind2 2.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string xmlstring2 = nd3.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                                            }
                                                        }
                                                        // QD=" is four characters.
                                                        indpos = nd3.OuterXml.IndexOf("QD=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // QD="0" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string xmlstring2 = nd3.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                                            }
                                                        }
                                                        // DimY into ydim.
                                                        indpos = nd3.OuterXml.IndexOf("DimY=\"");
                                                        // A window without DimY leaves ydim unchanged.
                                                        if (indpos >= 0)
                                                        {
                                                            // DimY="300" gives ind2 3, and ydim becomes "300".
                                                            ind2 = nd3.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                ydim = nd3.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                                            }
                                                        }
                                                        // The first-match rule applies: AutoCorr written
                                                        // before Corr supplies the extracted value.
                                                        indpos = nd3.OuterXml.IndexOf("Corr=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // Corr="1" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sCorrection = nd3.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                                            }
                                                        }
                                                        // CentraOriz first, then CentraVert overwrites it in
                                                        // sCorrC.
                                                        indpos = nd3.OuterXml.IndexOf("CentraOriz=\"");
                                                        // CentraOriz=" is twelve characters.
                                                        if (indpos >= 0)
                                                        {
                                                            // CentraOriz="0" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "CentraOriz=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                sCorrC = nd3.OuterXml.Substring((indpos + "CentraOriz=\"".Length), ind2);
                                                            }
                                                        }
                                                        // CentraVert=" is twelve characters.
                                                        indpos = nd3.OuterXml.IndexOf("CentraVert=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // CentraVert="1" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "CentraVert=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                sCorrC = nd3.OuterXml.Substring((indpos + "CentraVert=\"".Length), ind2);
                                                            }
                                                        }
                                                        // LungBox=" is nine characters.
                                                        indpos = nd3.OuterXml.IndexOf("LungBox=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // LungBox="500" gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sLungBox = nd3.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                                            }
                                                        }
                                                        // AltBox=" is eight characters.
                                                        indpos = nd3.OuterXml.IndexOf("AltBox=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // AltBox="300" gives ind2 3.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sAltBox = nd3.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                                            }
                                                        }
                                                        // AutoCorr=" is ten characters.
                                                        indpos = nd3.OuterXml.IndexOf("AutoCorr=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // AutoCorr="0" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string s = nd3.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                                            }
                                                        }
                                                    }
                                                    else if (nd3.Name == "LABEL")
                                                    {
                                                        // A label directly under a STRIPE.
                                                        indpos = nd3.OuterXml.IndexOf("Code=\"");
                                                        // Code=" is six characters.
                                                        if (indpos >= 0)
                                                        {
                                                            // Code="8" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Code=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sLblIdCode = nd3.OuterXml.Substring((indpos + "Code=\"".Length), ind2);
                                                            }
                                                        }
                                                        // Rep=" is five characters.
                                                        indpos = nd3.OuterXml.IndexOf("Rep=\"");
                                                        if (indpos >= 0)
                                                        {
                                                            // Rep="1" gives ind2 1.
                                                            ind2 = nd3.OuterXml.Substring((indpos + "Rep=\"".Length)).IndexOf("\"");
                                                            if (ind2 >= 0)
                                                            {
                                                                string sLblIdCodeRep = nd3.OuterXml.Substring((indpos + "Rep=\"".Length), ind2);
                                                            }
                                                        }
                                                    }
                                                    // Advances through the stripe's children, ending
                                                    // after the last sibling.
                                                    nd3 = nd3.NextSibling;
                                                } while (nd3 != null);
                                            }
                                        }
                                    }

                                    else if (nd2.Name == "GROOVE")
                                    {
                                        // A groove directly under a PANEL, the shallowest level at
                                        // which grooves are recognised. A GROOVE placed directly
                                        // under the root is passed over by the top-level tests.
                                        indpos = nd2.OuterXml.IndexOf("Num=\"");
                                        // In <GROOVE Num="9" ...> directly under a PANEL, Num=" is
                                        // at index 8 and the value starts at 13.
                                        if (indpos >= 0)
                                        {
                                            // The remainder 9" ... gives ind2 1, so xmlstring
                                            // becomes "9".
                                            ind2 = nd2.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                xmlstring = nd2.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                            }
                                        }
                                        // Orient=" is eight characters.
                                        indpos = nd2.OuterXml.IndexOf("Orient=\"");
                                        if (indpos >= 0)
                                        {
                                            // Orient="0" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "Orient=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sOrientation = nd2.OuterXml.Substring((indpos + "Orient=\"".Length), ind2);
                                            }
                                        }
                                        // The search runs on nd2's markup only, so the panel's own
                                        // attributes are outside the searched text.
                                        indpos = nd2.OuterXml.IndexOf("QL=\"");
                                        if (indpos >= 0)
                                        {
                                            // QL="400" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string xmlstring2 = nd2.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                            }
                                        }
                                        // QR=" is four characters.
                                        indpos = nd2.OuterXml.IndexOf("QR=\"");
                                        if (indpos >= 0)
                                        {
                                            // QR="400" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string xmlstring2 = nd2.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                            }
                                        }
                                        // QD=" is four characters.
                                        indpos = nd2.OuterXml.IndexOf("QD=\"");
                                        if (indpos >= 0)
                                        {
                                            // QD="15" gives ind2 2.
                                            ind2 = nd2.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string xmlstring2 = nd2.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                            }
                                        }
                                        // Depth into sCorr, replacing any LongCut or CutSpeed
                                        // value still there.
                                        indpos = nd2.OuterXml.IndexOf("Depth=\"");
                                        if (indpos >= 0)
                                        {
                                            // Depth="5" gives ind2 1, and sCorr becomes "5".
                                            ind2 = nd2.OuterXml.Substring((indpos + "Depth=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                sCorr = nd2.OuterXml.Substring((indpos + "Depth=\"".Length), ind2);
                                            }
                                        }
                                        // DimY on a groove goes to sCorr, while a window's DimY
                                        // goes to ydim.
                                        indpos = nd2.OuterXml.IndexOf("DimY=\"");
                                        if (indpos >= 0)
                                        {
                                            // DimY="20" gives ind2 2.
                                            ind2 = nd2.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                sCorr = nd2.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                            }
                                        }
                                        // Interr=" is eight characters.
                                        indpos = nd2.OuterXml.IndexOf("Interr=\"");
                                        if (indpos >= 0)
                                        {
                                            // Interr="0" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "Interr=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sInterrupted = nd2.OuterXml.Substring((indpos + "Interr=\"".Length), ind2);
                                            }
                                        }
                                        // Corr overwrites both Depth and DimY in sCorr when
                                        // present.
                                        indpos = nd2.OuterXml.IndexOf("Corr=\"");
                                        if (indpos >= 0)
                                        {
                                            // Corr="0.3" gives ind2 3. With AutoCorr written first
                                            // in the groove, the AutoCorr value is extracted
                                            // instead.
                                            ind2 = nd2.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                sCorr = nd2.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                            }
                                        }
                                        // Distanza=" is ten characters.
                                        indpos = nd2.OuterXml.IndexOf("Distanza=\"");
                                        if (indpos >= 0)
                                        {
                                            // Distanza="50" gives ind2 2.
                                            ind2 = nd2.OuterXml.Substring((indpos + "Distanza=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sDistance = nd2.OuterXml.Substring((indpos + "Distanza=\"".Length), ind2);
                                            }
                                        }
                                        // Ripetizioni=" is thirteen characters.
                                        indpos = nd2.OuterXml.IndexOf("Ripetizioni=\"");
                                        if (indpos >= 0)
                                        {
                                            // Ripetizioni="1" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "Ripetizioni=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sRepetitions = nd2.OuterXml.Substring((indpos + "Ripetizioni=\"".Length), ind2);
                                            }
                                        }
                                        // Record replaces sCorrC, for example a TransvCut value
                                        // left by DIMTRIMS.
                                        indpos = nd2.OuterXml.IndexOf("Record=\"");
                                        if (indpos >= 0)
                                        {
                                            // Record="2" gives ind2 1, and sCorrC becomes "2".
                                            ind2 = nd2.OuterXml.Substring((indpos + "Record=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                sCorrC = nd2.OuterXml.Substring((indpos + "Record=\"".Length), ind2);
                                            }
                                        }
                                        // LungBox=" is nine characters.
                                        indpos = nd2.OuterXml.IndexOf("LungBox=\"");
                                        if (indpos >= 0)
                                        {
                                            // LungBox="700" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sLungBox = nd2.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                            }
                                        }
                                        // AltBox=" is eight characters.
                                        indpos = nd2.OuterXml.IndexOf("AltBox=\"");
                                        if (indpos >= 0)
                                        {
                                            // AltBox="350" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sAltBox = nd2.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                            }
                                        }
                                        // OffsetSx=" is ten characters.
                                        indpos = nd2.OuterXml.IndexOf("OffsetSx=\"");
                                        if (indpos >= 0)
                                        {
                                            // OffsetSx="6" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "OffsetSx=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sdummy = nd2.OuterXml.Substring((indpos + "OffsetSx=\"".Length), ind2);
                                            }
                                        }
                                        // OffsetDx=" is ten characters.
                                        indpos = nd2.OuterXml.IndexOf("OffsetDx=\"");
                                        if (indpos >= 0)
                                        {
                                            // OffsetDx="6" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "OffsetDx=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sdummy = nd2.OuterXml.Substring((indpos + "OffsetDx=\"".Length), ind2);
                                            }
                                        }
                                        // AutoCorr=" is ten characters.
                                        indpos = nd2.OuterXml.IndexOf("AutoCorr=\"");
                                        if (indpos >= 0)
                                        {
                                            // AutoCorr="0" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string s = nd2.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                            }
                                        }

                                    }
                                    else if (nd2.Name == "WINDOW")
                                    {
                                        // A window directly under a PANEL, read with the same
                                        // attribute list as deeper windows.
                                        indpos = nd2.OuterXml.IndexOf("Num=\"");
                                        // In <WINDOW Num="5" ...> directly under a PANEL, Num=" is
                                        // at index 8 and the value starts at 13.
                                        if (indpos >= 0)
                                        {
                                            // The remainder 5" ... gives ind2 1, so xmlstring
                                            // becomes "5".
                                            ind2 = nd2.OuterXml.Substring((indpos + "Num=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                xmlstring = nd2.OuterXml.Substring((indpos + "Num=\"".Length), ind2);
                                            }
                                        }
                                        // QL=" is four characters.
                                        indpos = nd2.OuterXml.IndexOf("QL=\"");
                                        if (indpos >= 0)
                                        {
                                            // QL="300" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "QL=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string xmlstring2 = nd2.OuterXml.Substring((indpos + "QL=\"".Length), ind2);
                                            }
                                        }
                                        // QR=" is four characters.
                                        indpos = nd2.OuterXml.IndexOf("QR=\"");
                                        if (indpos >= 0)
                                        {
                                            // QR="300" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "QR=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string xmlstring2 = nd2.OuterXml.Substring((indpos + "QR=\"".Length), ind2);
                                            }
                                        }
                                        // QD=" is four characters.
                                        indpos = nd2.OuterXml.IndexOf("QD=\"");
                                        if (indpos >= 0)
                                        {
                                            // QD="0" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "QD=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string xmlstring2 = nd2.OuterXml.Substring((indpos + "QD=\"".Length), ind2);
                                            }
                                        }
                                        // DimY into ydim, replacing the DIM height text.
                                        indpos = nd2.OuterXml.IndexOf("DimY=\"");
                                        // A window without DimY leaves ydim unchanged.
                                        if (indpos >= 0)
                                        {
                                            // DimY="900" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "DimY=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                ydim = nd2.OuterXml.Substring((indpos + "DimY=\"".Length), ind2);
                                            }
                                        }
                                        // The first-match rule applies: AutoCorr written before
                                        // Corr supplies the extracted value.
                                        indpos = nd2.OuterXml.IndexOf("Corr=\"");
                                        if (indpos >= 0)
                                        {
                                            // Corr="2" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "Corr=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sCorrection = nd2.OuterXml.Substring((indpos + "Corr=\"".Length), ind2);
                                            }
                                        }
                                        // CentraOriz into sCorrC; a following CentraVert replaces
                                        // it.
                                        indpos = nd2.OuterXml.IndexOf("CentraOriz=\"");
                                        // CentraOriz=" is twelve characters.
                                        if (indpos >= 0)
                                        {
                                            // CentraOriz="1" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "CentraOriz=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                sCorrC = nd2.OuterXml.Substring((indpos + "CentraOriz=\"".Length), ind2);
                                            }
                                        }
                                        // CentraVert=" is twelve characters.
                                        indpos = nd2.OuterXml.IndexOf("CentraVert=\"");
                                        if (indpos >= 0)
                                        {
                                            // CentraVert="1" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "CentraVert=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                sCorrC = nd2.OuterXml.Substring((indpos + "CentraVert=\"".Length), ind2);
                                            }
                                        }
                                        // LungBox=" is nine characters.
                                        indpos = nd2.OuterXml.IndexOf("LungBox=\"");
                                        if (indpos >= 0)
                                        {
                                            // LungBox="800" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "LungBox=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sLungBox = nd2.OuterXml.Substring((indpos + "LungBox=\"".Length), ind2);
                                            }
                                        }
                                        // AltBox=" is eight characters.
                                        indpos = nd2.OuterXml.IndexOf("AltBox=\"");
                                        if (indpos >= 0)
                                        {
                                            // AltBox="600" gives ind2 3.
                                            ind2 = nd2.OuterXml.Substring((indpos + "AltBox=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sAltBox = nd2.OuterXml.Substring((indpos + "AltBox=\"".Length), ind2);
                                            }
                                        }
                                        // AutoCorr=" is ten characters.
                                        indpos = nd2.OuterXml.IndexOf("AutoCorr=\"");
                                        if (indpos >= 0)
                                        {
                                            // AutoCorr="1" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "AutoCorr=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string s = nd2.OuterXml.Substring((indpos + "AutoCorr=\"".Length), ind2);
                                            }
                                        }

                                    }
                                    else if (nd2.Name == "LABEL")
                                    {
                                        // A label directly under a PANEL, with the same Code and
                                        // Rep searches as elsewhere.
                                        indpos = nd2.OuterXml.IndexOf("Code=\"");
                                        // Code=" is six characters.
                                        if (indpos >= 0)
                                        {
                                            // Code="3" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "Code=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sLblIdCode = nd2.OuterXml.Substring((indpos + "Code=\"".Length), ind2);
                                            }
                                        }
                                        // Rep=" is five characters.
                                        indpos = nd2.OuterXml.IndexOf("Rep=\"");
                                        if (indpos >= 0)
                                        {
                                            // Rep="4" gives ind2 1.
                                            ind2 = nd2.OuterXml.Substring((indpos + "Rep=\"".Length)).IndexOf("\"");
                                            if (ind2 >= 0)
                                            {
                                                string sLblIdCodeRep = nd2.OuterXml.Substring((indpos + "Rep=\"".Length), ind2);
                                            }
                                        }
                                    }

                                    // Advances through the panel's children. After the last one
                                    // the foreach moves to the next top-level node.
                                    nd2 = nd2.NextSibling;
                                } while (nd2 != null);
                            }
                        }
                    }
                }
                // Reached only after every top-level element has been visited without an
                // exception. A failure anywhere earlier skips this call entirely.
                AssegnaID();
            }
            catch (Exception ex)
            {
                // Joins the method name, the exception message and the stack trace into one text
                // with no separator between message and trace, then writes it to the debug log.
                // The exception is not rethrown, so the caller continues as if the call had
                // returned normally.
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "LeggePannelloXmlID-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua, false);

            }
        }



        #endregion
    }

}
