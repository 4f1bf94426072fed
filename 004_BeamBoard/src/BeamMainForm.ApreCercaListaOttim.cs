/*
 * Reads a semicolon-separated list file line by line and recognises each record by the keyword it
 * starts with: Material, Part, Tech or Extra. ApreListaOttim clears the four grids of _optimize
 * and refills them from the file. It splits compound " - " fields into separate cells, appends one
 * stPiecesParamXml per Part or Extra line to AG_aPartParam or AG_aExtraPartParam, and adds edge
 * numbers to part length and height. CercaPezzoListaOttim and CercaMatListaOttim scan the same
 * format without touching the grids and return, through ref parameters, the fields of the first
 * Part/Extra or Material line whose trimmed code matches. All three methods return quietly when
 * the file does not exist, and they send any exception to Funzioni.ScriveDebug instead of
 * rethrowing it.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

using Microsoft.Win32;
using System.Diagnostics;


using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using Infragistics.Win.UltraWinGrid;
using Tao.Platform.Windows;


namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Replaces the contents of the material, part, tech and extra-part grids with the records
        /// of the list file at sListaOttim. Lines are handled in file order, and a line starting
        /// with any other text is skipped. Nothing rolls back on failure: an exception ends the
        /// read, keeps every row already loaded and is only logged, so the caller gets no signal.
        /// </summary>
        private void ApreListaOttim(string sListaOttim)
        {
            try
            {
                // Because this check comes before the clearing below, a missing file leaves the
                // rows currently in the grids in place.
                if (!System.IO.File.Exists(sListaOttim))
                    return;

                String line = "";
                // Fields are split on every semicolon with no quoting or escaping, so a value that
                // itself contains ';' shifts every later field one position to the right.
                char separazione = ';';

                // AG_bNoValidating is raised only around the four Clear calls and lowered before
                // any row is added, so code that reads it sees it set only while old rows are
                // removed; if a Clear throws, the catch logs it and the flag stays true.
                AG_bNoValidating = true;
                _optimize.grdMaterial.Rows.Clear();
                _optimize.grdPart.Rows.Clear();
                _optimize.grdTech.Rows.Clear();
                _optimize.grdExtraPart.Rows.Clear();
                AG_bNoValidating = false;

                // The using block closes the reader both at end of file and when an exception
                // jumps to the catch at the bottom.
                using (StreamReader input = new System.IO.StreamReader(sListaOttim))
                {
                    while ((line = input.ReadLine()) != null)
                    {
                        // Blank or whitespace-only lines are skipped, but the keyword tests below
                        // run on the untrimmed line, so a record with leading spaces is not
                        // recognised at all.
                        if (line.Trim() != "")
                        {
                            // The keyword test is a prefix match, so any line beginning with these
                            // letters counts, and the keyword itself stays in fields[0] and is
                            // never stored. Material record: fields[1] to fields[10] go, trimmed,
                            // to cells 0 to 9 of a new grdMaterial row, and missing trailing
                            // fields leave their cells untouched; for example "Material;M1;a;b"
                            // fills only cells 0 to 2.
                            if (line.IndexOf("Material") == 0)
                            {
                                //parse the line into the fields
                                string[] fields = line.Split(separazione);

                                // The count is read before Add, and every write below targets
                                // index riga - 1. The Part, Tech and Extra blocks use the same
                                // pattern, so a change to how these grids add rows has to keep
                                // this offset in step everywhere.
                                int riga = _optimize.grdMaterial.Rows.Count;

                                //Carica i materiali principali in tabella
                                _optimize.grdMaterial.Rows.Add();
                                if (fields.Length > 1)
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[0].Value = fields[1].Trim();
                                if (fields.Length > 2)
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[1].Value = fields[2].Trim();
                                if (fields.Length > 3)
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[2].Value = fields[3].Trim();
                                if (fields.Length > 4)
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[3].Value = fields[4].Trim();
                                if (fields.Length > 5)
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[4].Value = fields[5].Trim();
                                if (fields.Length > 6)
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[5].Value = fields[6].Trim();
                                if (fields.Length > 7)
                                {
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[6].Value = fields[7].Trim();
                                    // When Program.AG_bBeamBoardStandUp is set, cells 6 and 9 are
                                    // overwritten with "0" right after being filled. This happens
                                    // only when the line has those fields (more than 7 and more
                                    // than 10); on a shorter line those cells receive no value at
                                    // all.
                                    if (Program.AG_bBeamBoardStandUp)
                                        _optimize.grdMaterial.Rows[riga - 1].Cells[6].Value = "0";
                                }
                                if (fields.Length > 8)
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[7].Value = fields[8].Trim();
                                if (fields.Length > 9)
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[8].Value = fields[9].Trim();
                                if (fields.Length > 10)
                                {
                                    _optimize.grdMaterial.Rows[riga - 1].Cells[9].Value = fields[10].Trim();
                                    if (Program.AG_bBeamBoardStandUp)
                                        _optimize.grdMaterial.Rows[riga - 1].Cells[9].Value = "0";
                                }

                            }

                            // Part record: builds one grdPart row plus one stPiecesParamXml entry.
                            // Field positions used are 1 code, 2 and 3 the sizes that get margins
                            // added, 4 and 6 stored as they are, and 5 a compound description.
                            // Fields 7 to 10 are edge entries in "number - name" form, 11 to 14
                            // are edge flags and 15 to 29 are extra parameters.
                            if (line.IndexOf("Part") == 0)
                            {
                                //parse the line into the fields
                                string[] fields = line.Split(separazione);

                                int riga = _optimize.grdPart.Rows.Count;
                                string Lung;

                                //Carica i pezzi principali in tabella
                                _optimize.grdPart.Rows.Add();
                                // The four flag cells start as boolean true and are replaced only
                                // when fields 11 to 14 exist. A line with fewer than 12 fields
                                // therefore keeps all four flags true, which the margin step at
                                // the end treats as enabled.
                                _optimize.grdPart.Rows[riga - 1].Cells[9].Value = true; //BordoUp
                                _optimize.grdPart.Rows[riga - 1].Cells[12].Value = true; //BordoDown
                                _optimize.grdPart.Rows[riga - 1].Cells[15].Value = true; //BordoDx
                                _optimize.grdPart.Rows[riga - 1].Cells[18].Value = true; //BordoSx

                                // Cell 1 is not filled from a plain field; it gets a value only
                                // from the split of field 5 below.
                                if (fields.Length > 1)
                                    _optimize.grdPart.Rows[riga - 1].Cells[0].Value = fields[1].Trim();
                                if (fields.Length > 2)
                                    _optimize.grdPart.Rows[riga - 1].Cells[2].Value = fields[2].Trim();
                                if (fields.Length > 3)
                                    _optimize.grdPart.Rows[riga - 1].Cells[3].Value = fields[3].Trim();
                                if (fields.Length > 4)
                                    _optimize.grdPart.Rows[riga - 1].Cells[4].Value = fields[4].Trim();

                                if (fields.Length > 5)
                                {
                                    // Field 5 is split from the right on " - ": the last piece
                                    // goes to cell 19, the next piece from the right to cell 1,
                                    // and everything before that to cell 5, so the leftmost part
                                    // may itself contain " - ". For example, "Shelf - A - 3 - X"
                                    // gives cell 19 "X", cell 1 "3" and cell 5 "Shelf - A". With
                                    // one separator, cell 1 stays unset; with none, cell 5 takes
                                    // the whole trimmed field.
                                    int IndiceSep = fields[5].LastIndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdPart.Rows[riga - 1].Cells[19].Value = fields[5].Substring(IndiceSep + " - ".Length);
                                        Lung = fields[5].Substring(0, IndiceSep);
                                        IndiceSep = Lung.LastIndexOf(" - ");
                                        if (IndiceSep >= 0)
                                        {
                                            _optimize.grdPart.Rows[riga - 1].Cells[1].Value = Lung.Substring(IndiceSep + " - ".Length);
                                            _optimize.grdPart.Rows[riga - 1].Cells[5].Value = Lung.Substring(0, IndiceSep);
                                        }
                                        else
                                            _optimize.grdPart.Rows[riga - 1].Cells[5].Value = Lung.Trim();
                                    }
                                    else
                                        _optimize.grdPart.Rows[riga - 1].Cells[5].Value = fields[5].Trim();
                                }
                                if (fields.Length > 6)
                                    _optimize.grdPart.Rows[riga - 1].Cells[6].Value = fields[6].Trim();
                                if (fields.Length > 7)
                                {
                                    // Each edge field from 7 to 10 is split on its first " - ".
                                    // The left part goes to cells 8, 11, 14 and 17 and must be
                                    // numeric, because the margin step adds it to a size; the
                                    // right part goes to cells 7, 10, 13 and 16. For example, "2 -
                                    // ABS" gives cell 8 "2" and cell 7 "ABS". A field without the
                                    // separator is stored whole, trimmed, as the number.
                                    int IndiceSep = fields[7].IndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdPart.Rows[riga - 1].Cells[7].Value = fields[7].Substring(IndiceSep + " - ".Length);
                                        _optimize.grdPart.Rows[riga - 1].Cells[8].Value = fields[7].Substring(0, IndiceSep);
                                    }
                                    else
                                        _optimize.grdPart.Rows[riga - 1].Cells[8].Value = fields[7].Trim();
                                }
                                if (fields.Length > 8)
                                {
                                    int IndiceSep = fields[8].IndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdPart.Rows[riga - 1].Cells[10].Value = fields[8].Substring(IndiceSep + " - ".Length);
                                        _optimize.grdPart.Rows[riga - 1].Cells[11].Value = fields[8].Substring(0, IndiceSep);
                                    }
                                    else
                                        _optimize.grdPart.Rows[riga - 1].Cells[11].Value = fields[8].Trim();
                                }
                                if (fields.Length > 9)
                                {
                                    int IndiceSep = fields[9].IndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdPart.Rows[riga - 1].Cells[13].Value = fields[9].Substring(IndiceSep + " - ".Length);
                                        _optimize.grdPart.Rows[riga - 1].Cells[14].Value = fields[9].Substring(0, IndiceSep);
                                    }
                                    else
                                        _optimize.grdPart.Rows[riga - 1].Cells[14].Value = fields[9].Trim();
                                }
                                if (fields.Length > 10)
                                {
                                    int IndiceSep = fields[10].IndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdPart.Rows[riga - 1].Cells[16].Value = fields[10].Substring(IndiceSep + " - ".Length);
                                        _optimize.grdPart.Rows[riga - 1].Cells[17].Value = fields[10].Substring(0, IndiceSep);
                                    }
                                    else
                                        _optimize.grdPart.Rows[riga - 1].Cells[17].Value = fields[10].Trim();
                                }
                                // Flags from fields 11 to 14 replace the boolean defaults as raw,
                                // untrimmed strings. The margin step compares against
                                // true.ToString(), which is "True", so "true", "1" or " True" all
                                // turn that margin off.
                                if (fields.Length > 11)
                                    _optimize.grdPart.Rows[riga - 1].Cells[9].Value = fields[11];
                                if (fields.Length > 12)
                                    _optimize.grdPart.Rows[riga - 1].Cells[12].Value = fields[12];
                                if (fields.Length > 13)
                                    _optimize.grdPart.Rows[riga - 1].Cells[15].Value = fields[13];
                                if (fields.Length > 14)
                                    _optimize.grdPart.Rows[riga - 1].Cells[18].Value = fields[14];

                                // One stPiecesParamXml is filled after Resetta for each Part line.
                                // sCodice takes fields[1] untrimmed while the grid cell holds it
                                // trimmed, and sParam1 to sParam15 take fields 15 to 29 unchanged;
                                // any parameter whose field is absent keeps whatever Resetta
                                // leaves in it.
                                stPiecesParamXml danni_2017 = new stPiecesParamXml();

                                danni_2017.Resetta();

                                danni_2017.sCodice = fields[1];
                                if (fields.Length > 15)
                                    danni_2017.sParam1 = fields[15];
                                if (fields.Length > 16)
                                    danni_2017.sParam2 = fields[16];
                                if (fields.Length > 17)
                                    danni_2017.sParam3 = fields[17];
                                if (fields.Length > 18)
                                    danni_2017.sParam4 = fields[18];
                                if (fields.Length > 19)
                                    danni_2017.sParam5 = fields[19];
                                if (fields.Length > 20)
                                    danni_2017.sParam6 = fields[20];
                                if (fields.Length > 21)
                                    danni_2017.sParam7 = fields[21];
                                if (fields.Length > 22)
                                    danni_2017.sParam8 = fields[22];
                                if (fields.Length > 23)
                                    danni_2017.sParam9 = fields[23];
                                if (fields.Length > 24)
                                    danni_2017.sParam10 = fields[24];
                                if (fields.Length > 25)
                                    danni_2017.sParam11 = fields[25];
                                if (fields.Length > 26)
                                    danni_2017.sParam12 = fields[26];
                                if (fields.Length > 27)
                                    danni_2017.sParam13 = fields[27];
                                if (fields.Length > 28)
                                    danni_2017.sParam14 = fields[28];
                                if (fields.Length > 29)
                                    danni_2017.sParam15 = fields[29];

                                // Entries are appended in file order, one per Part line, after
                                // that line's grid row has been filled.
                                _optimize.AG_aPartParam.Add(danni_2017);

                                //Nel caso di pezzi appena importati gestisco i margini in lunghezza
                                if (_optimize.grdPart.Rows[riga - 1].Cells[15].Value.ToString() == true.ToString() && fields.Length > 9)
                                    _optimize.grdPart.Rows[riga - 1].Cells[2].Value = (Convert.ToDouble(_optimize.grdPart.Rows[riga - 1].Cells[2].Value) + Convert.ToDouble(_optimize.grdPart.Rows[riga - 1].Cells[14].Value)).ToString();
                                // Together with the statement above, length cell 2 gains the
                                // numbers in cells 14 and 17 when the flags in cells 15 and 18
                                // read "True". The Length checks ensure the matching edge field
                                // was present. For example, cell 2 "600" with "2" and "1" and both
                                // flags True becomes "603". Parsing and ToString use the current
                                // culture, and a non-numeric number throws, which ends the import
                                // with this row half adjusted.
                                if (_optimize.grdPart.Rows[riga - 1].Cells[18].Value.ToString() == true.ToString() && fields.Length > 10)
                                    _optimize.grdPart.Rows[riga - 1].Cells[2].Value = (Convert.ToDouble(_optimize.grdPart.Rows[riga - 1].Cells[2].Value) + Convert.ToDouble(_optimize.grdPart.Rows[riga - 1].Cells[17].Value)).ToString();
                                //Nel caso di pezzi appena importati gestisco i margini in altezza
                                if (_optimize.grdPart.Rows[riga - 1].Cells[9].Value.ToString() == true.ToString() && fields.Length > 7)
                                    _optimize.grdPart.Rows[riga - 1].Cells[3].Value = (Convert.ToDouble(_optimize.grdPart.Rows[riga - 1].Cells[3].Value) + Convert.ToDouble(_optimize.grdPart.Rows[riga - 1].Cells[8].Value)).ToString();
                                // Height cell 3 gets the same treatment from cells 8 and 11 under
                                // the flags in cells 9 and 12: "400" with "2" and "2" becomes
                                // "404". Both additions run on the already-converted value, so
                                // their order does not change the sum.
                                if (_optimize.grdPart.Rows[riga - 1].Cells[12].Value.ToString() == true.ToString() && fields.Length > 8)
                                    _optimize.grdPart.Rows[riga - 1].Cells[3].Value = (Convert.ToDouble(_optimize.grdPart.Rows[riga - 1].Cells[3].Value) + Convert.ToDouble(_optimize.grdPart.Rows[riga - 1].Cells[11].Value)).ToString();

                            }

                            // Tech record: fields 1 to 3 fill cells 0 to 2 of a new grdTech row,
                            // and the raw fields[3] also drives the pre-cut controls. Every Tech
                            // line first resets those controls to chkPretaglio unchecked and
                            // rbNoPretagli checked, so the last Tech line in the file decides
                            // their final state.
                            if (line.IndexOf("Tech") == 0)
                            {

                                string[] fields = line.Split(separazione);

                                int riga = _optimize.grdTech.Rows.Count;

                                _optimize.grdTech.Rows.Add();
                                if (fields.Length > 1)
                                    _optimize.grdTech.Rows[riga - 1].Cells[0].Value = fields[1].Trim();
                                if (fields.Length > 2)
                                    _optimize.grdTech.Rows[riga - 1].Cells[1].Value = fields[2].Trim();
                                if (fields.Length > 3)
                                    _optimize.grdTech.Rows[riga - 1].Cells[2].Value = fields[3].Trim();

                                //Pretagli
                                _optimize.chkPretaglio.Checked = false;
                                _optimize.rbNoPretagli.Checked = true;

                                // Only the exact, untrimmed text counts here, although the grid
                                // cell above holds the trimmed value. "1" checks chkPretaglio and
                                // rbPretagli, while "2" checks rbSoloPretagli and leaves
                                // chkPretaglio unchecked. Any other value, or a line with fewer
                                // than four fields, keeps the reset state.
                                if (fields.Length > 3 && fields[3] == "1")
                                {
                                    _optimize.chkPretaglio.Checked = true;
                                    _optimize.rbPretagli.Checked = true;
                                }
                                if (fields.Length > 3 && fields[3] == "2")
                                    _optimize.rbSoloPretagli.Checked = true;
                            }

                            // Extra record: same field layout and processing as a Part line, but
                            // rows go to grdExtraPart and parameter entries go to
                            // AG_aExtraPartParam. A change to the Part layout has to be repeated
                            // here to keep both record kinds read the same way.
                            if (line.IndexOf("Extra") == 0)
                            {
                               
                                string[] fields = line.Split(separazione);
                                int riga = _optimize.grdExtraPart.Rows.Count;
                                string Lung;

                                //Carica i pezzi extra in tabella
                                _optimize.grdExtraPart.Rows.Add();
                                // Same defaults as for Part rows: all four flags start true and
                                // count as enabled unless fields 11 to 14 replace them.
                                _optimize.grdExtraPart.Rows[riga - 1].Cells[9].Value = true; //BordoUp
                                _optimize.grdExtraPart.Rows[riga - 1].Cells[12].Value = true; //BordoDown
                                _optimize.grdExtraPart.Rows[riga - 1].Cells[15].Value = true; //BordoDx
                                _optimize.grdExtraPart.Rows[riga - 1].Cells[18].Value = true; //BordoSx

                                if (fields.Length > 1)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[0].Value = fields[1].Trim();
                                if (fields.Length > 2)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[2].Value = fields[2].Trim();
                                if (fields.Length > 3)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[3].Value = fields[3].Trim();
                                if (fields.Length > 4)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[4].Value = fields[4].Trim();

                                if (fields.Length > 5)
                                {
                                    // Same right-to-left split as for Part rows: the last piece
                                    // goes to cell 19, the one before it to cell 1 and the rest to
                                    // cell 5.
                                    int IndiceSep = fields[5].LastIndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[19].Value = fields[5].Substring(IndiceSep + " - ".Length);
                                        Lung = fields[5].Substring(0, IndiceSep);
                                        IndiceSep = Lung.LastIndexOf(" - ");
                                        if (IndiceSep >= 0)
                                        {
                                            _optimize.grdExtraPart.Rows[riga - 1].Cells[1].Value = Lung.Substring(IndiceSep + " - ".Length);
                                            _optimize.grdExtraPart.Rows[riga - 1].Cells[5].Value = Lung.Substring(0, IndiceSep);
                                        }
                                        else
                                            _optimize.grdExtraPart.Rows[riga - 1].Cells[5].Value = Lung.Trim();
                                    }
                                    else
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[5].Value = fields[5].Trim();
                                }
                                if (fields.Length > 6)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[6].Value = fields[6].Trim();
                                if (fields.Length > 7)
                                {
                                    // Edge fields 7 to 10 are split on the first " - " into a
                                    // number (cells 8, 11, 14, 17) and a name (cells 7, 10, 13,
                                    // 16), exactly as for Part rows.
                                    int IndiceSep = fields[7].IndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[7].Value = fields[7].Substring(IndiceSep + " - ".Length);
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[8].Value = fields[7].Substring(0, IndiceSep);
                                    }
                                    else
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[8].Value = fields[7].Trim();
                                }
                                if (fields.Length > 8)
                                {
                                    int IndiceSep = fields[8].IndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[10].Value = fields[8].Substring(IndiceSep + " - ".Length);
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[11].Value = fields[8].Substring(0, IndiceSep);
                                    }
                                    else
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[11].Value = fields[8].Trim();
                                }
                                if (fields.Length > 9)
                                {
                                    int IndiceSep = fields[9].IndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[13].Value = fields[9].Substring(IndiceSep + " - ".Length);
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[14].Value = fields[9].Substring(0, IndiceSep);
                                    }
                                    else
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[14].Value = fields[9].Trim();
                                }
                                if (fields.Length > 10)
                                {
                                    int IndiceSep = fields[10].IndexOf(" - ");
                                    if (IndiceSep >= 0)
                                    {
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[16].Value = fields[10].Substring(IndiceSep + " - ".Length);
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[17].Value = fields[10].Substring(0, IndiceSep);
                                    }
                                    else
                                        _optimize.grdExtraPart.Rows[riga - 1].Cells[17].Value = fields[10].Trim();
                                }
                                // Raw flag strings again; only the exact text "True" keeps the
                                // matching margin added at the end of this block.
                                if (fields.Length > 11)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[9].Value = fields[11];
                                if (fields.Length > 12)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[12].Value = fields[12];
                                if (fields.Length > 13)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[15].Value = fields[13];
                                if (fields.Length > 14)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[18].Value = fields[14];

                                // Built from fields 15 to 29 like the Part entry, but appended to
                                // AG_aExtraPartParam, so the two parameter lists grow
                                // independently.
                                stPiecesParamXml danni_2017 = new stPiecesParamXml();

                                danni_2017.Resetta();

                                danni_2017.sCodice = fields[1];
                                if (fields.Length > 15)
                                    danni_2017.sParam1 = fields[15];
                                if (fields.Length > 16)
                                    danni_2017.sParam2 = fields[16];
                                if (fields.Length > 17)
                                    danni_2017.sParam3 = fields[17];
                                if (fields.Length > 18)
                                    danni_2017.sParam4 = fields[18];
                                if (fields.Length > 19)
                                    danni_2017.sParam5 = fields[19];
                                if (fields.Length > 20)
                                    danni_2017.sParam6 = fields[20];
                                if (fields.Length > 21)
                                    danni_2017.sParam7 = fields[21];
                                if (fields.Length > 22)
                                    danni_2017.sParam8 = fields[22];
                                if (fields.Length > 23)
                                    danni_2017.sParam9 = fields[23];
                                if (fields.Length > 24)
                                    danni_2017.sParam10 = fields[24];
                                if (fields.Length > 25)
                                    danni_2017.sParam11 = fields[25];
                                if (fields.Length > 26)
                                    danni_2017.sParam12 = fields[26];
                                if (fields.Length > 27)
                                    danni_2017.sParam13 = fields[27];
                                if (fields.Length > 28)
                                    danni_2017.sParam14 = fields[28];
                                if (fields.Length > 29)
                                    danni_2017.sParam15 = fields[29];

                                _optimize.AG_aExtraPartParam.Add(danni_2017);

                                //Nel caso di pezzi appena importati gestisco i margini in lunghezza
                                if (_optimize.grdExtraPart.Rows[riga - 1].Cells[15].Value.ToString() == true.ToString() && fields.Length > 9)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[2].Value = (Convert.ToDouble(_optimize.grdExtraPart.Rows[riga - 1].Cells[2].Value) + Convert.ToDouble(_optimize.grdExtraPart.Rows[riga - 1].Cells[14].Value)).ToString();
                                // Length cell 2 gains cells 14 and 17 under the flags in cells 15
                                // and 18; for example, "500" with "1" and "1" becomes "502".
                                if (_optimize.grdExtraPart.Rows[riga - 1].Cells[18].Value.ToString() == true.ToString() && fields.Length > 10)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[2].Value = (Convert.ToDouble(_optimize.grdExtraPart.Rows[riga - 1].Cells[2].Value) + Convert.ToDouble(_optimize.grdExtraPart.Rows[riga - 1].Cells[17].Value)).ToString();
                                //Nel caso di pezzi appena importati gestisco i margini in altezza
                                if (_optimize.grdExtraPart.Rows[riga - 1].Cells[9].Value.ToString() == true.ToString() && fields.Length > 7)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[3].Value = (Convert.ToDouble(_optimize.grdExtraPart.Rows[riga - 1].Cells[3].Value) + Convert.ToDouble(_optimize.grdExtraPart.Rows[riga - 1].Cells[8].Value)).ToString();
                                // Height cell 3 gains cells 8 and 11 under the flags in cells 9
                                // and 12, with the same culture-dependent parsing as the Part
                                // block.
                                if (_optimize.grdExtraPart.Rows[riga - 1].Cells[12].Value.ToString() == true.ToString() && fields.Length > 8)
                                    _optimize.grdExtraPart.Rows[riga - 1].Cells[3].Value = (Convert.ToDouble(_optimize.grdExtraPart.Rows[riga - 1].Cells[3].Value) + Convert.ToDouble(_optimize.grdExtraPart.Rows[riga - 1].Cells[11].Value)).ToString();

                            }

                            
                        }
                    }
                    
                }
            }
            catch (System.Exception Err)
            {
                // Every failure is handled here, including a missing field or an unparsable
                // number: it is logged with the method name, message and stack trace, and the
                // method returns normally.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "ApreListaOttim-" + Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        } // ApreListaOttim

        /// <summary>
        /// Finds the first Part or Extra line whose trimmed code field equals sPezzo (exact,
        /// case-sensitive) and copies its sizes, description pieces and the number part of its four
        /// edge fields into the ref parameters. Returns true on a match, and false when the file is
        /// missing, nothing matches or an exception occurs. Parameters whose fields are absent keep
        /// the values the caller passed in, so those act as defaults.
        /// </summary>
        public bool CercaPezzoListaOttim(string sListaOttim, string sPezzo,
                                        ref string sLunghezza, ref string sAltezza, ref string sDescrizione,
                                        ref string sBordoSx, ref string sBordoDx, ref string sBordoAlto, ref string sBordoBasso,
                                        ref string sProg, ref string sCliente)
        {
            try
            {
                if (!System.IO.File.Exists(sListaOttim))
                    return false;

                String linea = "";
                char separazione = ';';
                // bTrovato is both the result and the loop exit: once a branch sets it, the break
                // in that same branch stops reading.
                bool bTrovato = false;

                using (StreamReader input = new System.IO.StreamReader(sListaOttim))
                    {
                        while ((linea = input.ReadLine()) != null)
                        {
                            if (linea.Trim() != "")
                            {
                                if (linea.IndexOf("Material") >= 0)
                                {
                                    string[] campi = linea.Split(separazione);
                                }

                                if (linea.IndexOf("Part") == 0)
                                {
                                    string[] campi = linea.Split(separazione);
                                    // Only the file field is trimmed, not sPezzo, so a search key
                                    // with surrounding spaces never matches.
                                    if (campi.Length > 1 && campi[1].Trim() == sPezzo)
                                    {
                                        // The sizes are returned exactly as written in the file;
                                        // the edge margins that ApreListaOttim adds to grid cells
                                        // 2 and 3 are not applied here.
                                        if (campi.Length > 2)
                                            sLunghezza = campi[2].Trim();
                                        if (campi.Length > 3)
                                            sAltezza = campi[3].Trim();
                                        // Same right-to-left split as when loading: "Shelf - A - 3
                                        // - X" gives sCliente "X", sProg "3" and sDescrizione
                                        // "Shelf - A". sProg and sCliente are written only when
                                        // their separators exist.
                                        if (campi.Length > 5)
                                        {
                                            int IndiceSep = campi[5].LastIndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sCliente = campi[5].Substring(IndiceSep + " - ".Length);
                                                string Parte = campi[5].Substring(0, IndiceSep);
                                                IndiceSep = Parte.LastIndexOf(" - ");
                                                if (IndiceSep >= 0)
                                                {
                                                    sProg = Parte.Substring(IndiceSep + " - ".Length);
                                                    sDescrizione = Parte.Substring(0, IndiceSep);
                                                }
                                                else
                                                    sDescrizione = Parte.Trim();
                                            }
                                            else
                                                sDescrizione = campi[5].Trim();
                                        }
                                        if (campi.Length > 7)
                                        {
                                            // Only the number before the first " - " is returned
                                            // for each edge, and the name after it is dropped.
                                            // Field 7 maps to sBordoAlto, 8 to sBordoBasso, 9 to
                                            // sBordoDx and 10 to sBordoSx, the same fields whose
                                            // numbers the loader adds to height (7, 8) and length
                                            // (9, 10). The flag fields 11 to 14 are not read, so
                                            // values come back whatever the flags say.
                                            int IndiceSep = campi[7].IndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sBordoAlto = campi[7].Substring(0, IndiceSep);
                                            }
                                            else
                                                sBordoAlto = campi[7].Trim();
                                        }
                                        if (campi.Length > 8)
                                        {
                                            int IndiceSep = campi[8].IndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sBordoBasso = campi[8].Substring(0, IndiceSep);
                                            }
                                            else
                                                sBordoBasso = campi[8].Trim();
                                        }
                                        if (campi.Length > 9)
                                        {
                                            int IndiceSep = campi[9].IndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sBordoDx = campi[9].Substring(0, IndiceSep);
                                            }
                                            else
                                                sBordoDx = campi[9].Trim();
                                        }

                                        if (campi.Length > 10)
                                        {
                                            int IndiceSep = campi[10].IndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sBordoSx = campi[10].Substring(0, IndiceSep);
                                            }
                                            else
                                                sBordoSx = campi[10].Trim();
                                        }
                                        bTrovato = true;
                                    }
                                    // Stopping at the first match means later lines with the same
                                    // code are never seen, whether they are Part or Extra lines.
                                    if (bTrovato)
                                        break;
                                }

                                // Extra lines are searched with the same positions; a code used on
                                // both a Part and an Extra line returns whichever of the two comes
                                // first in the file.
                                if (linea.IndexOf("Extra") == 0)
                                {
                                    string[] campi = linea.Split(separazione);
                                    if (campi.Length > 1 && campi[1].Trim() == sPezzo)
                                    {
                                        if (campi.Length > 2)
                                            sLunghezza = campi[2].Trim();
                                        if (campi.Length > 3)
                                            sAltezza = campi[3].Trim();
                                        if (campi.Length > 5)
                                        {
                                            int IndiceSep = campi[5].LastIndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sCliente = campi[5].Substring(IndiceSep + " - ".Length);
                                                string Parte = campi[5].Substring(0, IndiceSep);
                                                IndiceSep = Parte.LastIndexOf(" - ");
                                                if (IndiceSep >= 0)
                                                {
                                                    sProg = Parte.Substring(IndiceSep + " - ".Length);
                                                    sDescrizione = Parte.Substring(0, IndiceSep);
                                                }
                                                else
                                                    sDescrizione = Parte.Trim();
                                            }
                                            else
                                                sDescrizione = campi[5].Trim();
                                        }
                                        if (campi.Length > 7)
                                        {
                                            int IndiceSep = campi[7].IndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sBordoAlto = campi[7].Substring(0, IndiceSep);
                                            }
                                            else
                                                sBordoAlto = campi[7].Trim();
                                        }
                                        if (campi.Length > 8)
                                        {
                                            int IndiceSep = campi[8].IndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sBordoBasso = campi[8].Substring(0, IndiceSep);
                                            }
                                            else
                                                sBordoBasso = campi[8].Trim();
                                        }
                                        if (campi.Length > 9)
                                        {
                                            int IndiceSep = campi[9].IndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sBordoDx = campi[9].Substring(0, IndiceSep);
                                            }
                                            else
                                                sBordoDx = campi[9].Trim();
                                        }

                                        if (campi.Length > 10)
                                        {
                                            int IndiceSep = campi[10].IndexOf(" - ");
                                            if (IndiceSep >= 0)
                                            {
                                                sBordoSx = campi[10].Substring(0, IndiceSep);
                                            }
                                            else
                                                sBordoSx = campi[10].Trim();
                                        }
                                        bTrovato = true;
                                    }
                                    if (bTrovato)
                                        break;
                                }
                            }
                        }
                    }
                
                // Reached after a match or at end of file; false here means no Part or Extra line
                // carried the code.
                return bTrovato;
            }
            catch (System.Exception Err)
            {
                // Read errors are logged and then reported as false, which callers cannot tell
                // apart from "not found".
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "CercaPezzoListaOttim-" + Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return false;
        } // CercaPezzoListaOttim

        /// <summary>
        /// Returns, through sSpessore, the trimmed fields[4] of the first Material line whose
        /// trimmed fields[1] equals sMateriale; this is the same field the loader puts in
        /// grdMaterial cell 3. The result is true on a match even when the line is too short and
        /// sSpessore is left as passed. It is false for a missing file, no match or a read error.
        /// </summary>
        public bool CercaMatListaOttim(string sListaOttim, string sMateriale, ref string sSpessore)
        {
            try
            {
                String linea = "";
                char separazione = ';';
                bool bTrovato = false;

                // The existence check comes before the reader opens, so a missing file returns
                // false without any log entry.
                if (!System.IO.File.Exists(sListaOttim))
                    return false;

                using (StreamReader input = new System.IO.StreamReader(sListaOttim))
                {
                    while ((linea = input.ReadLine()) != null)
                    {
                        if (linea.Trim() != "")
                        {
                            // Only lines starting with "Material" are candidates, and the first
                            // match ends the search, so a later line with the same code is
                            // ignored.
                            if (linea.IndexOf("Material") == 0)
                            {
                                // parse the line into the fields
                                string[] campi = linea.Split(separazione);
                                if (campi.Length > 1 && campi[1].Trim() == sMateriale)
                                {
                                    if (campi.Length > 4)
                                        sSpessore = campi[4].Trim();
                                    bTrovato = true;
                                }
                                if (bTrovato)
                                    break;
                            }

                            if (linea.IndexOf("Part") >= 0)
                            {
                                // parse the line into the fields
                                string[] campi = linea.Split(separazione);
                                if (bTrovato)
                                    break;
                            }

                            if (linea.IndexOf("Extra") >= 0)
                            {
                                string[] campi = linea.Split(separazione);
                                if (bTrovato)
                                    break;
                            }

                        }
                    }
                }
                return bTrovato;
            }
            catch (System.Exception Err)
            {
                // Logged like the other two methods; the method then falls through to return
                // false.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "CercaMatListaOttim-" + Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return false;
        } // CercaMatListaOttim

    }
}
