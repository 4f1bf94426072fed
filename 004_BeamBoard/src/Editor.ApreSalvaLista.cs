/*
 * Builds and reads panel-list XML documents for the editor, and works out how many panels to stack
 * per repetition. SalvaLista scans the export folder for per-panel XML files that share a name
 * prefix. It reads each file's dimensions through LeggePannelloXmlDim and writes a
 * List/Rows/Row/Cell document, calling CercaColonneDefList to add extra columns from a system
 * DefList file. ApreLista loads such a list from the Lsx subfolder of the panels directory and
 * walks its Rows, Row and Cell nodes. Every method catches its own exceptions and logs them
 * through ScriveDebug without rethrowing, so callers see only default or unchanged results on
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Infragistics.Win.UltraWinGrid;
using RalneVo.ClassLibraries;
using System.Security.AccessControl;


using System.Diagnostics;

namespace BeamBoard
{
    public partial class Editor : UserControl
    {
        /// <summary>
        /// Returns true only when nodLotto1 has a PANEL child whose OuterXml equals sOuterXml and a
        /// later PANEL child with different markup. It returns false when the match is the last
        /// panel, is absent, or an exception occurs. Example: children PANEL A, PANEL B with
        /// sOuterXml equal to A's markup sets bRita at A and returns true at B. With sOuterXml
        /// equal to B's markup, the loop ends and the method returns false.
        /// </summary>
        private bool VerificaPretaglio(ref XmlNode nodLotto1, string sOuterXml)
        {
            // Once set by the first match, bRita stays true, so any later differing PANEL ends the
            // search.
            bool bRita = false;
            try
            {

                // The markup is uppercased before searching, so the REP attribute is found
                // whatever its case. If REP=" is absent, no parse is attempted.
                int nstart = sOuterXml.ToUpperInvariant().IndexOf("REP=\"");
                if (nstart >= 0)
                {
                    // ncount is measured from just after the opening quote, so it is the attribute
                    // value's length. Example: REP="3" gives a substring starting at 3", IndexOf
                    // returns 1 and the parsed text is "3".
                    int ncount = sOuterXml.ToUpperInvariant().Substring(nstart + "REP=\"".Length).IndexOf("\"");
                    if (ncount >= 0)
                    {
                        int.TryParse(sOuterXml.ToUpperInvariant().Substring(nstart + "REP=\"".Length, ncount), out int nrep);
                    }
                }
                // Direct children are visited in document order. Non-PANEL children are skipped
                // and do not reset bRita.
                foreach (XmlNode xNodeDis in nodLotto1)
                {
                    if (xNodeDis.Name == "PANEL")
                    {
                        // This is an exact string comparison of serialized markup, so any
                        // difference in attribute order or whitespace counts as a different panel.
                        // An identical duplicate after the match keeps the search going instead of
                        // returning.
                        if (xNodeDis.OuterXml == sOuterXml)
                        {
                            bRita = true;
                        }
                        else
                        {
                            if (bRita)
                            {
                                return true;
                            }
                        }
                    }
                }


            }
            catch (Exception Eccezione)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "VerificaPretaglio" + "-" + Eccezione.Message.ToString() + Eccezione.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
            }
            // Reached when no differing PANEL follows the match, when there is no match, or after
            // a logged exception.
            return false;
        }



        /// <summary>
        /// Refills the item list of grdTagli's first column, but only when nRiga is below the
        /// grid's row count. The item list belongs to the column rather than a row, so nRiga only
        /// decides whether the refill runs. If column 0 is not a combo-box column, the cast throws
        /// and the exception is logged.
        /// </summary>
        private void AggiungeColonna(int nRiga)
        {
            try
            {
                string sTmp1 = "";
                if (nRiga < this.grdTagli.Rows.Count)
                {
                    DataGridViewComboBoxColumn cbc1 = (DataGridViewComboBoxColumn)grdTagli.Columns[0];
                    // Clearing first keeps repeated calls from appending the eleven entries again.
                    cbc1.Items.Clear();
                    // An entry's position in the list comes from this add order, not from its
                    // resource number. Resource 22 lands at index 3 and resource 24 at index 4, so
                    // any code that reads the choice by position depends on this sequence.
                    Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sTmp1); //Si
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sTmp1); //Spessori
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sTmp1); //Bordi
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sTmp1); //No
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sTmp1); //Tronc V
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sTmp1); //Tronc Oriz
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sTmp1); //45 Obliqu
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(29, BeamMainForm1.AG_sLingua, out sTmp1); //Rif
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out sTmp1); //45 Cava
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(30, BeamMainForm1.AG_sLingua, out sTmp1); //Sotto
                    cbc1.Items.Add(sTmp1);
                    Funzioni.RisorsaStringa(31, BeamMainForm1.AG_sLingua, out sTmp1); //Rif Sotto
                    cbc1.Items.Add(sTmp1);
                }
            }
            catch (Exception Eccezione)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "AggiungeColonna" + "-" + Eccezione.Message.ToString() + Eccezione.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
            }
        }


        //Apre lista Xml
        public void ApreLista(string sListaXml)
        {
            try
            {
                string sXmlFileName0 = "";
                string sDir0 = "";
                int nstart = 0;
                int ncount = 0;

                // The list is read from the Lsx subfolder of the panels directory, and sListaXml
                // is a file name relative to that folder.
                sDir0 = BeamMainForm1.AG_sDirPannelli;
                Funzioni.AggiungeSep(ref sDir0);
                sDir0 = sDir0 + "Lsx";
                Funzioni.AggiungeSep(ref sDir0);
                sXmlFileName0 = sDir0 + sListaXml;
                XmlDocument xmlFile0 = new XmlDocument();
                // Load throws if the file is missing or malformed; the catch then logs the error
                // and nothing is read.
                xmlFile0.Load(sXmlFileName0);

                XmlElement root = xmlFile0.DocumentElement;
                string sName0 = Path.GetFileNameWithoutExtension(sXmlFileName0) + ".Csv";

                // Only the root's direct children named Rows are examined; other top-level nodes
                // are ignored.
                foreach (XmlNode xNode0 in root)
                {
                    if (xNode0.Name == "Rows")
                    {
                        if (xNode0.HasChildNodes)
                        {
                            // Rows are walked with FirstChild/NextSibling, and the loop stops when
                            // NextSibling returns null. Non-Row siblings such as comments are
                            // passed over but still advance the walk.
                            XmlNode xNodeRow = xNode0.FirstChild;
                            if (xNodeRow != null)
                            {
                                while (true)
                                {
                                    if (xNodeRow.Name == "Row")
                                    {


                                        // Unlike the REP search in VerificaPretaglio, this search
                                        // is case-sensitive. It takes the first FileName="
                                        // anywhere in the row's markup, child cells included, and
                                        // extracts the text up to the next quote.
                                        nstart = xNodeRow.OuterXml.IndexOf("FileName=\"");
                                        if (nstart >= 0)
                                        {
                                            ncount = xNodeRow.OuterXml.Substring(nstart + "FileName=\"".Length).IndexOf("\"");
                                            if (ncount >= 0)
                                            {
                                                string ssort = xNodeRow.OuterXml.Substring(nstart + "FileName=\"".Length, ncount);
                                            }
                                        }


                                        if (xNodeRow.HasChildNodes)
                                        {
                                            XmlNode xNodeCell = xNodeRow.FirstChild;
                                            if (xNodeCell != null)
                                            {
                                                while (true)
                                                {
                                                    // Each Cell's attributes are checked one by one. A
                                                    // Name attribute equal to REP1 or NUMPAN selects
                                                    // that cell's InnerXml, which are the cells
                                                    // SalvaLista writes for repetitions and panel count.
                                                    if (xNodeCell.Name == "Cell")
                                                    {
                                                        for (int i = 0; i < xNodeCell.Attributes.Count; i++)
                                                        {
                                                            if (xNodeCell.Attributes[i].Name == "Name" && xNodeCell.Attributes[i].Value == "REP1")
                                                            {
                                                                string sTemp = xNodeCell.InnerXml.ToString();
                                                            }
                                                            if (xNodeCell.Attributes[i].Name == "Name" && xNodeCell.Attributes[i].Value == "NUMPAN")
                                                            {
                                                                string sTemp = xNodeCell.InnerXml.ToString();
                                                            }
                                                        }
                                                    }
                                                    XmlNode xtmpCell = xNodeCell.NextSibling;
                                                    if (xtmpCell != null) //La chiusura
                                                    {
                                                        xNodeCell = xtmpCell;


                                                    }
                                                    else
                                                    {
                                                        break; //esce da while true
                                                    }
                                                }
                                            }

                                        }

                                    }
                                    // After the last Row, the inner loop breaks and the foreach
                                    // moves to the next child of the root.
                                    XmlNode xtmp = xNodeRow.NextSibling;
                                    if (xtmp != null) //La chiusura
                                    {
                                        xNodeRow = xtmp;


                                    }
                                    else
                                    {
                                        break; //esce da while true
                                    }


                                }
                            }
                        }
                    }
                }

            }
            catch (Exception Eccezione)
            {
                Funzioni.ScriveDebug("Editor", 1, 0, "ApreLista" + "-" + Eccezione.Message.ToString() + Eccezione.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
            }
        }


        //Salva lista Xml
        public void SalvaLista(string sDirPannelloXml, string sPannello)
        {
            try
            {
                // A fresh document is built on each call, so the saved list holds only the files
                // found now. Save replaces any existing file at sDirPannelloXml.
                XmlDocument xmlFileLista = new XmlDocument();
                xmlFileLista.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><List></List>");
                XmlNode root = xmlFileLista.DocumentElement;
                XmlElement eleRows = xmlFileLista.CreateElement("Rows");
                XmlAttribute attTemp = xmlFileLista.CreateAttribute("Name");
                // The Rows element is named after the file-name part of the output path, and its
                // Repetitions is fixed at "1".
                attTemp.Value = Path.GetFileName(sDirPannelloXml);
                eleRows.Attributes.Append(attTemp);
                attTemp = xmlFileLista.CreateAttribute("Repetitions");
                attTemp.Value = "1";
                eleRows.Attributes.Append(attTemp);

                // Source files come from the export directory, not from the Lsx folder that
                // ApreLista reads.
                string sDirPannelli = BeamMainForm1.AG_sDirArdisExport;
                Funzioni.AggiungeSep(ref sDirPannelli);
                // Create a directory info class.
                DirectoryInfo di = new DirectoryInfo(sDirPannelli);
                // The pattern matches names that start with the panel prefix followed by an
                // underscore. For sPannello "P1" it takes P1_1.Xml and P1_A.Xml but not P1.Xml.
                // GetFiles does not guarantee sorted order, so the Index values follow enumeration
                // order. With no matches, the saved document has an empty Rows element.
                FileInfo[] afiles = di.GetFiles(sPannello + "_*.Xml");
                // Row Index is 1-based and goes up by one per file.
                int nrow = 1;
                foreach (FileInfo fInfo in afiles)
                {
                    string sDim = "";
                    string sAlt = "";
                    string sSpess = "";
                    string sPannel = "";
                    string sRepe = "";
                    // The ref strings are filled from the panel file and written below as LENGTH
                    // (sDim), HEIGHT (sAlt), THICKNESS (sSpess), NUMPAN (sPannel) and REP1
                    // (sRepe). Any string the reader leaves unset is written as empty text.
                    LeggePannelloXmlDim(fInfo.FullName, ref sDim, ref sAlt, ref sSpess, ref sPannel, ref sRepe);
                    XmlElement eleRow = xmlFileLista.CreateElement("Row");
                    XmlAttribute attrow = xmlFileLista.CreateAttribute("Index");
                    attrow.Value = nrow.ToString();
                    eleRow.Attributes.Append(attrow);
                    // SavedID starts at "0" on every row, and FileName holds the same full path
                    // that the NAME cell carries.
                    attrow = xmlFileLista.CreateAttribute("SavedID");
                    attrow.Value = "0";
                    eleRow.Attributes.Append(attrow);
                    attrow = xmlFileLista.CreateAttribute("FileName");
                    attrow.Value = fInfo.FullName;
                    eleRow.Attributes.Append(attrow);

                    // Each cell carries a Name, which ApreLista uses to find REP1 and NUMPAN, and
                    // a numeric DataType code that is written exactly as given.
                    XmlElement eleCell = xmlFileLista.CreateElement("Cell");
                    XmlAttribute attcell = xmlFileLista.CreateAttribute("Name");
                    attcell.Value = "NAME";
                    eleCell.Attributes.Append(attcell);
                    attcell = xmlFileLista.CreateAttribute("DataType");
                    attcell.Value = "161";
                    eleCell.Attributes.Append(attcell);
                    eleCell.InnerText = fInfo.FullName;
                    eleRow.AppendChild(eleCell);

                    eleCell = xmlFileLista.CreateElement("Cell");
                    attcell = xmlFileLista.CreateAttribute("Name");
                    attcell.Value = "REP1";
                    eleCell.Attributes.Append(attcell);
                    attcell = xmlFileLista.CreateAttribute("DataType");
                    attcell.Value = "164";
                    eleCell.Attributes.Append(attcell);
                    eleCell.InnerText = sRepe;
                    eleRow.AppendChild(eleCell);

                    eleCell = xmlFileLista.CreateElement("Cell");
                    attcell = xmlFileLista.CreateAttribute("Name");
                    attcell.Value = "EXECUTED";
                    eleCell.Attributes.Append(attcell);
                    attcell = xmlFileLista.CreateAttribute("DataType");
                    attcell.Value = "288";
                    eleCell.Attributes.Append(attcell);
                    // Every new row starts with EXECUTED "0" and TIME "00:00:00".
                    eleCell.InnerText = "0";
                    eleRow.AppendChild(eleCell);

                    eleCell = xmlFileLista.CreateElement("Cell");
                    attcell = xmlFileLista.CreateAttribute("Name");
                    attcell.Value = "NUMPAN";
                    eleCell.Attributes.Append(attcell);
                    attcell = xmlFileLista.CreateAttribute("DataType");
                    attcell.Value = "602";
                    eleCell.Attributes.Append(attcell);
                    eleCell.InnerText = sPannel;
                    eleRow.AppendChild(eleCell);
                    // The DefList path is rebuilt for each file and checked before use. Extra
                    // columns are therefore inserted after NUMPAN and before LENGTH in every row.
                    string sFileDefList = TpaIni.GetDirSystem();
                    Funzioni.AggiungeSep(ref sFileDefList);
                    sFileDefList += "Wsc";
                    Funzioni.AggiungeSep(ref sFileDefList);
                    sFileDefList += "DefList.Xml";
                    if (File.Exists(sFileDefList))
                    {
                        CercaColonneDefList(sFileDefList, ref xmlFileLista, ref eleRow);
                    }


                    eleCell = xmlFileLista.CreateElement("Cell");
                    attcell = xmlFileLista.CreateAttribute("Name");
                    attcell.Value = "LENGTH";
                    eleCell.Attributes.Append(attcell);
                    attcell = xmlFileLista.CreateAttribute("DataType");
                    attcell.Value = "168";
                    eleCell.Attributes.Append(attcell);
                    eleCell.InnerText = sDim;
                    eleRow.AppendChild(eleCell);

                    eleCell = xmlFileLista.CreateElement("Cell");
                    attcell = xmlFileLista.CreateAttribute("Name");
                    attcell.Value = "HEIGHT";
                    eleCell.Attributes.Append(attcell);
                    attcell = xmlFileLista.CreateAttribute("DataType");
                    attcell.Value = "169";
                    eleCell.Attributes.Append(attcell);
                    eleCell.InnerText = sAlt;
                    eleRow.AppendChild(eleCell);

                    eleCell = xmlFileLista.CreateElement("Cell");
                    attcell = xmlFileLista.CreateAttribute("Name");
                    attcell.Value = "THICKNESS";
                    eleCell.Attributes.Append(attcell);
                    attcell = xmlFileLista.CreateAttribute("DataType");
                    attcell.Value = "170";
                    eleCell.Attributes.Append(attcell);
                    eleCell.InnerText = sSpess;
                    eleRow.AppendChild(eleCell);

                    eleCell = xmlFileLista.CreateElement("Cell");
                    attcell = xmlFileLista.CreateAttribute("Name");
                    attcell.Value = "TIME";
                    eleCell.Attributes.Append(attcell);
                    attcell = xmlFileLista.CreateAttribute("DataType");
                    attcell.Value = "223";
                    eleCell.Attributes.Append(attcell);
                    eleCell.InnerText = "00:00:00";
                    eleRow.AppendChild(eleCell);
                    // A row joins Rows only after all its cells are added, and Rows is attached to
                    // the root after the loop.
                    eleRows.AppendChild(eleRow);
                    nrow++;
                }
                root.AppendChild(eleRows);
                // If the save fails, the catch only logs the error, so the caller cannot tell
                // whether the file was written.
                xmlFileLista.Save(sDirPannelloXml);


            }
            catch (Exception Eccezione)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "SalvaLista" + "-" + Eccezione.Message.ToString() + Eccezione.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
            }
        }


        /// <summary>
        /// Appends one Cell to eleLotto5 for each COLUMN child of a COLUMNS root whose DataType
        /// parses as an integer above 602 and whose HIDDEN text is exactly "0". Cells are created
        /// by xmlLotto5 so they belong to that document. Example: DataType 603, HIDDEN 0, DEFAULT 5
        /// gives a Cell with DataType="603" and text 5. DataType 602 is skipped, which keeps out
        /// the code SalvaLista already uses for NUMPAN.
        /// </summary>
        public void CercaColonneDefList(string sFileDefList, ref XmlDocument xmlLotto5, ref XmlElement eleLotto5)
        {
            try
            {
                var xmlDefLIst = new XmlDocument();
                // With no file, the method returns and adds nothing, even though SalvaLista checks
                // the same path first.
                if (!File.Exists(sFileDefList))
                {
                    return;
                }

                xmlDefLIst.Load(sFileDefList);
                var nodeColumns = xmlDefLIst.DocumentElement;
                // The root name is compared without regard to case; any other root name means no
                // columns are added.
                if (nodeColumns != null && nodeColumns.Name.ToUpperInvariant() != "COLUMNS")
                {
                    return;

                }
                if (nodeColumns != null)
                    foreach (XmlNode xNode0 in nodeColumns)
                    {
                        var sNodeName = xNode0.Name.ToUpperInvariant();
                        if (sNodeName != "COLUMN")
                        {
                            continue;

                        }

                        // These defaults apply when a child element is missing. A missing HIDDEN
                        // counts as visible, and a missing DATATYPE stays "0", fails the check
                        // below and skips the column.
                        var sHidden = "0";
                        var sDataType = "0";
                        var sDefault = "0";
                        foreach (XmlNode xNodeElements in xNode0)
                        {
                            sNodeName = xNodeElements.Name.ToUpperInvariant();
                            // Element names are matched without regard to case, and a repeated
                            // element's last value wins. InnerXml is taken raw, so a HIDDEN of " 0
                            // " is not equal to "0" and the column is skipped. int.TryParse, by
                            // contrast, accepts surrounding whitespace.
                            switch (sNodeName)
                            {
                                case "DATATYPE":
                                    sDataType = xNodeElements.InnerXml;
                                    break;
                                case "HIDDEN":
                                    sHidden = xNodeElements.InnerXml;
                                    break;
                                case "DEFAULT":
                                    sDefault = xNodeElements.InnerXml;
                                    break;
                            }
                        }

                        // A column is kept only if all three tests pass. A DataType of "abc" fails
                        // the parse, HIDDEN "1" fails the visibility test, and a DataType of 500
                        // fails the threshold.
                        if (!int.TryParse(sDataType, out var nDataType) || sHidden != "0" || nDataType <= 602)
                        {
                            continue;
                        }

                        var eleCell = xmlLotto5.CreateElement("Cell");
                        var attcell = xmlLotto5.CreateAttribute("Name");
                        // The cell name is the COLUMN's first attribute, whatever that attribute
                        // is called. A COLUMN without attributes raises an exception, which ends
                        // the loop; cells already appended stay in the row.
                        attcell.Value = xNode0.Attributes[0].Value;
                        eleCell.Attributes.Append(attcell);
                        attcell = xmlLotto5.CreateAttribute("DataType");
                        attcell.Value = sDataType;
                        eleCell.Attributes.Append(attcell);
                        // This is a string comparison, so "0603" and "603" do not match. A match
                        // replaces DEFAULT with "1" or "0" according to AG_bForzaRotazionePezzo.
                        if (BeamMainForm1.AG_sRotazionePezzo == sDataType)
                        {
                            if (BeamMainForm1.AG_bForzaRotazionePezzo)
                            {
                                eleCell.InnerText = "1";
                            }
                            else
                            {
                                eleCell.InnerText = "0";
                            }
                        }
                        else
                        {
                            eleCell.InnerText = sDefault;
                        }

                        // Cells are appended in the same order as the columns in DefList.
                        eleLotto5.AppendChild(eleCell);

                    }


            }
            catch (Exception Eccezione)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CercaColonneDefList" + "-" + Eccezione.Message.ToString() + Eccezione.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
            }
        }


        //in caso di pezzi troppo alti calcolo e definisco le ripetizioni
        public void CalcolaRipetizioni(string sSpessore5, string sRipet5, bool bSolchiFinestre, ref int nNumPann,
            ref int nNumRipet, ref int nNumPann2, ref int nNumRipet2)
        {
            try
            {
                // nPannIni is the requested piece count. Non-numeric text throws, the exception is
                // logged, and every ref value stays as the caller passed it.
                int nPannIni = Convert.ToInt32(sRipet5);
                // The double quotient is truncated toward zero: a maximum height of 100 over a
                // thickness of 18 gives 5.55, so 5 pieces per stack. Both strings are parsed with
                // the current culture, so their decimal separator must match it.
                int nPannAlt = (int)(Convert.ToDouble(BeamMainForm1.AG_sAltezzaMaxPannelli) /
                                     Convert.ToDouble(sSpessore5)); //Questo è il numero di pezzi impilati
                // In stand-up mode, or when bSolchiFinestre is set, only one piece per stack is
                // allowed, which sends the logic to the else branch.
                if (Program.AG_bBeamBoardStandUp | bSolchiFinestre)
                {
                    nPannAlt = 1;
                }
                if (nPannAlt > 1)
                {
                    // Everything fits in one stack: 4 pieces with room for 5 gives 4 panels and 1
                    // repetition.
                    if (nPannIni <= nPannAlt)
                    {
                        nNumPann = nPannIni;
                        nNumRipet = 1;
                    }
                    else
                    {
                        // Full stacks come first. For 12 pieces with room for 5, this gives 2
                        // repetitions of 5, and the remainder of 2 becomes nNumPann2 = 2 with
                        // nNumRipet2 = 1. With no remainder, nNumPann2 and nNumRipet2 keep the
                        // caller's values.
                        int nPannInt1 = nPannIni / nPannAlt;
                        nNumPann = nPannAlt;
                        nNumRipet = nPannInt1;
                        if (nPannIni % nPannAlt > 0)
                        {
                            nNumPann2 = nPannIni % nPannAlt;
                            nNumRipet2 = 1;
                        }
                    }
                }
                else
                {
                    // When at most one piece fits and neither mode applies, no ref value changes.
                    // In stand-up or bSolchiFinestre mode, each repetition holds one panel, so 7
                    // pieces become 1 panel repeated 7 times.
                    if (Program.AG_bBeamBoardStandUp | bSolchiFinestre)
                    {

                        nNumPann = 1;
                        nNumRipet = nPannIni;
                    }

                }
            }
            catch (Exception Eccezione)
            {
                BeamMainForm1.Funzioni.ScriveDebug("Editor", 1, 0, "CalcolaRipetizioni" + "-" + Eccezione.Message.ToString() + Eccezione.StackTrace.ToString(), "", "", 0, BeamMainForm1.AG_sLingua);
            }

        }

    }
}
