/*
 * Rebuilds the cut list mx from the grid grdTagli and hands it to prev for preview. With exactly
 * one grid row, a single record is built from the automatic longitudinal or transverse condition
 * stored as a semicolon string in row 0's cell 4 or cell 5 tag. Otherwise each row's localized
 * name in column 0 picks a CuttingType, and records come from the cell 4 and 5 conditions, the
 * cell 3 labels, or the bare displacement and repeat count. Condition strings lacking derived
 * fields are completed against the running width and length and written back to their tags.
 * Finally the row headers are numbered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BeamBoard
{
    public partial class Editor : UserControl
    {
        /// <summary>
        /// Returns true when the cut list was rebuilt and sent to prev. Returns false in two cases:
        /// an exception was caught, after its message is shown, or an import check failed. nRiga is
        /// the zero-based index of the first row the multi-row path must not process; an index
        /// outside the grid, such as -1, lets every row through. bImporta turns on the size check
        /// that fills AG_sErroreImportazione and stops the call.
        /// </summary>
        public Boolean Show(Int32 nRiga, Boolean bImporta = false)
        {
            // Stays true unless the catch block clears it; the import checks return false directly
            // instead of going through this flag.
            Boolean bRes = true;
            try
            {
                String sNomeTaglio;
                String sLarg;
                String sLung;
                String sRisorsa;
                // Each call fetches one localized string by numeric id for the language in
                // BeamMainForm1.AG_sLingua. The same out variable is reused, so each result is
                // copied into its own local before the next call. These strings are later compared
                // with the text in column 0 to decide each row's cut type, so they must equal what
                // the grid shows in the current language.
                Funzioni.RisorsaStringa(21, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sTrasversaleIniziale = sRisorsa;
                Funzioni.RisorsaStringa(27, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sLongitudinaleIniziale = sRisorsa;
                Funzioni.RisorsaStringa(28, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sProfilo = sRisorsa;
                Funzioni.RisorsaStringa(29, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sZetaIniziale = sRisorsa;
                Funzioni.RisorsaStringa(30, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sWIniziale = sRisorsa;
                Funzioni.RisorsaStringa(22, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sLongitudinale = sRisorsa;
                Funzioni.RisorsaStringa(23, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sTrasversale = sRisorsa;
                Funzioni.RisorsaStringa(24, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sTrasversaleDa = sRisorsa;
                Funzioni.RisorsaStringa(25, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sZeta = sRisorsa;
                Funzioni.RisorsaStringa(26, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sW = sRisorsa;
                Funzioni.RisorsaStringa(31, BeamMainForm1.AG_sLingua, out sRisorsa);
                String sLongitudinaleDa = sRisorsa;
                Funzioni.RisorsaStringa(65, BeamMainForm1.AG_sLingua, out sRisorsa);
                // SVUOTO LA LISTA DI TAGLI
                if (mx != null)
                {
                    // Clearing empties the existing list object before the field is replaced, so
                    // any other code still holding a reference to the old list also sees it empty;
                    // the new list then collects this call's records.
                    mx.Clear();
                }
                mx = new List<MxRecord>();
                // These counters and positions are passed by value to every MxRecord constructor
                // and are never changed here, so each record receives 0 and 0.0 for them.
                Int32 nNumAutomatico = 0;
                Double dPosAutomatico = 0.0;
                Int32 nNumRifilo = 0;
                Double dPosRifilo = 0.0;
                // pFlock and pOrdine are passed by ref to every MxRecord constructor, so whatever
                // one constructor assigns to them is what the next record built in the same call
                // receives. Fresh instances are made on each Show call.
                Piece pFlock = new Piece();
                Piece pOrdine = new Piece();
                // sLarg and sLung start as the text-box sizes. In the single-row path they stay
                // so. In the multi-row path rows of most cut types overwrite one of them with
                // their own displacement, and the later completion of condition strings uses these
                // running values.
                sLarg = txtLarg.Text;
                sLung = txtLung.Text;
                // Exactly one row selects the automatic path: only row 0's cell tags are read, and
                // the row's cell values are not used. Any other count, including zero, goes
                // through the row loop below, which with zero rows sends an empty list.
                if (grdTagli.Rows.Count == 1)
                {
                    // ### TAGLI AUTOMATICI
                    // SE C'E' UNA CONDIZIONE DI TAGLI LONG. AUTO
                    Boolean bLongAut = false;
                    // A null or empty tag in cell 4 means there is no automatic longitudinal
                    // condition. If both cell 4 and cell 5 carry one, only the longitudinal one is
                    // used, because the transverse branch below is an else-if.
                    if (grdTagli.Rows[0].Cells[4].Tag != null && grdTagli.Rows[0].Cells[4].Tag.ToString() != "")
                    {
                        bLongAut = true;
                    }
                    // SE C'E' UNA CONDIZIONE DI TAGLI TRASV. AUTO
                    Boolean bTrasvAut = false;
                    // Same test for cell 5. When neither flag ends up true, mx stays empty and the
                    // empty list is still sent to prev.
                    if (grdTagli.Rows[0].Cells[5].Tag != null && grdTagli.Rows[0].Cells[5].Tag.ToString() != "")
                    {
                        bTrasvAut = true;
                    }
                    // TAGLI LONG. AUTO
                    if (bLongAut == true)
                    {
                        //# SE E' STATA CARICATA UNA DISTINTA
                        String[] sDati = grdTagli.Rows[0].Cells[4].Tag.ToString().Split(';');
                        // The condition string holds records of 17 fields each, in the order
                        // listed beside the tag rebuild below. A tag ending in a separator splits
                        // into 17n+1 pieces, so integer division still gives n: two records with a
                        // trailing ';' give 35 pieces, and 35 / 17 = 2. Indexing field 16 needs at
                        // least one full record; a shorter string throws and ends in the catch
                        // block.
                        Int32 nLunghezza = sDati.Length / 17;
                        // # SE IL PARAMETRO Autocorrez NON E' PRESENTE, LO AGGIUNGO
                        if (sDati[16] == "")
                        {
                            // An empty field 16 of the first record becomes "0" so the byte
                            // conversion for the MxRecord succeeds. Later records' field 16 is not
                            // touched here; if empty, the TryParse below skips it and it is
                            // written back empty.
                            sDati[16] = "0";
                        }
                        // When fields 9 and 10 of the first record are both empty, the string
                        // lacks its derived fields and every record is completed. Each gets number
                        // 1, distance 0, one repetition, record number index+1, box sizes from
                        // sLarg and sLung, and offsets recomputed from the orientation in field 1.
                        // Orientation values other than "0" and "1" leave both offsets at "0" and
                        // the quotes unchanged.
                        if (sDati[9] == "" && sDati[10] == "")
                        {
                            for (Int32 nCont = 0; nCont < nLunghezza; nCont++)
                            {
                                sDati[0 + nCont * 17] = "1";
                                // Writing "0" and "1" here means a completed string no longer has
                                // empty fields 9 and 10, so the next call skips the completion and
                                // keeps the values computed now.
                                sDati[9 + nCont * 17] = "0";
                                sDati[10 + nCont * 17] = "1";
                                // Record numbers restart at 1 for each string, counting records in
                                // order.
                                sDati[11 + nCont * 17] = (nCont + 1).ToString();
                                sDati[12 + nCont * 17] = sLarg;
                                sDati[13 + nCont * 17] = sLung;
                                sDati[14 + nCont * 17] = "0";
                                sDati[15 + nCont * 17] = "0";
                                // Orientation "0": the left offset takes the old start quote, the
                                // right offset takes width minus the old end quote, and the span
                                // is mirrored across the width. Example with sLarg 1000, start
                                // 100, end 300, base 500, field 6 = 20, index 1: offsets 100 and
                                // 700, span becomes 700 to 900, base 480.
                                if (sDati[1 + nCont * 17] == "0")
                                {
                                    sDati[14 + nCont * 17] = Convert.ToDouble(sDati[2 + nCont * 17]).ToString();
                                    sDati[15 + nCont * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[3 + nCont * 17])).ToString();
                                    sDati[2 + nCont * 17] = sDati[15 + nCont * 17];
                                    sDati[3 + nCont * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[14 + nCont * 17])).ToString();
                                    // The base shift grows with the record index: record 0 keeps
                                    // its base, record 2 moves down by twice field 6.
                                    sDati[4 + nCont * 17] = (Convert.ToDouble(sDati[4 + nCont * 17]) - Convert.ToDouble(sDati[6 + nCont * 17]) * nCont).ToString();
                                }
                                else if (sDati[1 + nCont * 17] == "1")
                                {
                                    // Orientation "1": the left offset takes the base quote, the
                                    // right offset is length minus base minus field 6. Example
                                    // with sLarg 1000, sLung 2000, start 100, end 300, base 500,
                                    // field 6 = 20: offsets 500 and 1480. The span is mirrored to
                                    // 700 to 900, then for index 1 shifted down by its length 200
                                    // to 500 to 700; at index 0 it stays 700 to 900.
                                    sDati[14 + nCont * 17] = Convert.ToDouble(sDati[4 + nCont * 17]).ToString();
                                    sDati[15 + nCont * 17] = (Convert.ToDouble(sLung) - Convert.ToDouble(sDati[4 + nCont * 17]) - Convert.ToDouble(sDati[6 + nCont * 17])).ToString();
                                    // The original start and end are saved first because the next
                                    // lines overwrite fields 2 and 3 while still needing the old
                                    // values.
                                    String s2 = sDati[2 + nCont * 17];
                                    String s3 = sDati[3 + nCont * 17];
                                    // Width minus start minus the span length equals width minus
                                    // the old end, so this is the mirrored start before the shift:
                                    // 1000 - 100 - 200 = 700.
                                    sDati[2 + nCont * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(s2) - (Convert.ToDouble(s3) - Convert.ToDouble(s2))).ToString();
                                    sDati[3 + nCont * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(s2)).ToString();
                                    // Each record's span moves down by one span length per index:
                                    // with a span of 200, record 2 moves by 400.
                                    sDati[2 + nCont * 17] = (Convert.ToDouble(sDati[2 + nCont * 17]) - (Convert.ToDouble(s3) - Convert.ToDouble(s2)) * nCont).ToString();
                                    sDati[3 + nCont * 17] = (Convert.ToDouble(sDati[3 + nCont * 17]) - (Convert.ToDouble(s3) - Convert.ToDouble(s2)) * nCont).ToString();
                                }
                            }
                            // RESETTO IL TAG CON I NUOVI DATI
                            String sNomeCondizione = "";
                            // Rejoins all pieces with ';' between them and none after the last,
                            // which gives the same text as String.Join(";", sDati); a string that
                            // ended with a separator keeps it.
                            for (Int32 nCont = 0; nCont < sDati.Length; nCont++)
                            {
                                if (nCont == sDati.Length - 1)
                                {
                                    sNomeCondizione += sDati[nCont];
                                }
                                else
                                {
                                    sNomeCondizione = sNomeCondizione + sDati[nCont] + ";";
                                }
                            }
                            // The completed string is stored in the tag, although the loop below
                            // clears the tag and rebuilds it once more from sDati.
                            grdTagli.Rows[0].Cells[4].Tag = sNomeCondizione;
                        }
                        // Collects one frmInsSolchi.stRecord per record; the list is passed by ref
                        // to the MxRecord constructor along with the first record's own fields.
                        ArrayList arraySolchi = new ArrayList();
                        // The tag is emptied so the loop can append every record back to it. The
                        // rebuilt string ends each record with ';', so it keeps the 17n+1 split
                        // shape the count rule above relies on.
                        grdTagli.Rows[0].Cells[4].Tag = "";
                        for (Int32 nCont = 0; nCont < nLunghezza; nCont++)
                        {
                            frmInsSolchi.stRecord pRecord = new frmInsSolchi.stRecord();
                            // Resetta is called before filling, so fields whose text is empty or
                            // unparsable keep whatever Resetta leaves in them.
                            pRecord.Resetta();
                            pRecord.AG_nSolco = Convert.ToInt32(sDati[0 + nCont * 17]);
                            pRecord.AG_bOrient = Convert.ToByte(sDati[1 + nCont * 17]);
                            pRecord.AG_dQIn = Convert.ToDouble(sDati[2 + nCont * 17]);
                            pRecord.AG_dQFin = Convert.ToDouble(sDati[3 + nCont * 17]);
                            pRecord.AG_dQBaseT = Convert.ToDouble(sDati[4 + nCont * 17]);
                            pRecord.AG_dProf = Convert.ToDouble(sDati[5 + nCont * 17]);
                            pRecord.AG_dLarg = Convert.ToDouble(sDati[6 + nCont * 17]);
                            Byte bValore;
                            // Field 7 is only taken when it parses as a byte, 0 to 255; otherwise
                            // the record keeps its Resetta value.
                            if (Byte.TryParse(sDati[7 + nCont * 17], out bValore))
                            {
                                pRecord.AG_bInterr = Convert.ToByte(sDati[7 + nCont * 17]);
                            }
                            pRecord.AG_dCorrez = Convert.ToDouble(sDati[8 + nCont * 17]);
                            pRecord.AG_dDistanza = Convert.ToDouble(sDati[9 + nCont * 17]);
                            pRecord.AG_nRipetizioni = Convert.ToInt32(sDati[10 + nCont * 17]);
                            // Fields 11 to 15 are optional: each is read only when the array
                            // reaches that index and the piece is non-empty, otherwise the field
                            // keeps its Resetta value.
                            if ((11 + nCont * 17 < sDati.Length) && (sDati[11 + nCont * 17] != ""))
                            {
                                pRecord.AG_nRecord = Convert.ToInt32(sDati[11 + nCont * 17]);
                            }
                            if ((12 + nCont * 17 < sDati.Length) && (sDati[12 + nCont * 17] != ""))
                            {
                                // In this path the box length and height come from the text boxes
                                // rather than from fields 12 and 13, whenever those fields are
                                // non-empty; text that does not parse in the current culture
                                // throws.
                                pRecord.AG_dLungBox = Convert.ToDouble(txtLarg.Text);
                            }
                            if ((13 + nCont * 17 < sDati.Length) && (sDati[13 + nCont * 17] != ""))
                            {
                                pRecord.AG_dAltBox = Convert.ToDouble(txtLung.Text);
                            }
                            if ((14 + nCont * 17 < sDati.Length) && (sDati[14 + nCont * 17] != ""))
                            {
                                pRecord.AG_dOffsetSx = Convert.ToDouble(sDati[14 + nCont * 17]);
                            }
                            if ((15 + nCont * 17 < sDati.Length) && (sDati[15 + nCont * 17] != ""))
                            {
                                pRecord.AG_dOffsetDx = Convert.ToDouble(sDati[15 + nCont * 17]);
                            }
                            // Field 16 follows the same byte rule as field 7.
                            if (Byte.TryParse(sDati[16 + nCont * 17], out bValore))
                            {
                                pRecord.AG_bAutoCorrez = Convert.ToByte(sDati[16 + nCont * 17]);
                            }
                            arraySolchi.Add(pRecord);
                            // Appends each record back, keeping fields 0 to 11 and 14 to 16 as
                            // they are and replacing 12 and 13 with the text-box sizes converted
                            // to Double and back to text, so the default double formatting is
                            // stored rather than the typed text. Every record, including the last,
                            // ends with ';'.
                            grdTagli.Rows[0].Cells[4].Tag += sDati[0 + nCont * 17] + ";" + // 0  int      AG_nSolco;         // Numero progressivo del solco
                                                             sDati[1 + nCont * 17] + ";" + // 1  byte     AG_bOrient;        // Assegna Orientamento:  0=testa in ingreso 1=piedi in ingresso
                                                             sDati[2 + nCont * 17] + ";" + // 2  double   AG_dQIn;           // quota IN del solco [E' una quota espressa nel sistema di coordinate assoluto]
                                                             sDati[3 + nCont * 17] + ";" + // 3  double   AG_dQFin;          // quota FIN del solco [E' una quota espressa nel sistema di coordinate assoluto]
                                                             sDati[4 + nCont * 17] + ";" + // 4  double   AG_dQBaseT;        // quota BASE del taglio [E' una quota espressa nel sistema di coordinate assoluto]
                                                             sDati[5 + nCont * 17] + ";" + // 5  double   AG_dProf;          // profondita' di lavorazione
                                                             sDati[6 + nCont * 17] + ";" + // 6  double   AG_dLarg;          // larghezza della pista di lavoro del solco.
                                                             sDati[7 + nCont * 17] + ";" + // 7  byte     AG_bInterr;        // Se impostato a 1 indica interruzione del solco
                                                             sDati[8 + nCont * 17] + ";" + // 8  double   AG_dCorrez;        // "Corretto .." si misura in mm, default 0
                                                             sDati[9 + nCont * 17] + ";" + // 9  double   AG_dDistanza;      // Distanza dal bordo superiore del pezzo (INGRESSO COMPONENTE)
                                                             sDati[10 + nCont * 17] + ";" + // 10  int      AG_nRipetizioni;   // Numero di ripetizioni.
                                                             sDati[11 + nCont * 17] + ";" + // 11  int      AG_nRecord;        // Numero del record corrispondente nella tabella "Solco" di database.
                                                             Convert.ToDouble(txtLarg.Text) + ";" + // 12  int      AG_dLungBox;       // Lung. box
                                                             Convert.ToDouble(txtLung.Text) + ";" + // 13  int      AG_dAltBox;           // Alt. box
                                                             sDati[14 + nCont * 17] + ";" + // 14  double   AG_dOffsetSx;     // Offset a Sinistra
                                                             sDati[15 + nCont * 17] + ";" + // 15  double   AG_dOffsetDx;     // Offset a Destra
                                                             sDati[16 + nCont * 17] + ";"; // 16  byte     AG_bAutoCorrez;
                        }
                        // Only one MxRecord is added for the whole condition: number 0, type
                        // Pretaglio, no displacement, no repetitions and an empty name, then the
                        // first record's fields 0 to 11 and 14 to 16 with the text-box sizes in
                        // between, and the full record list in arraySolchi.
                        mx.Add(new MxRecord(
                                  0,
                                  CuttingType.Pretaglio,
                                  0.0,
                                  0,
                                  "",
                                  Convert.ToInt32(sDati[0]),
                                  Convert.ToByte(sDati[1]),
                                  Convert.ToDouble(sDati[2]),
                                  Convert.ToDouble(sDati[3]),
                                  Convert.ToDouble(sDati[4]),
                                  Convert.ToDouble(sDati[5]),
                                  Convert.ToDouble(sDati[6]),
                                  Convert.ToByte(sDati[7]),  // Interr
                                  Convert.ToDouble(sDati[8]),  // Corrcez
                                  Convert.ToDouble(sDati[9]),  // Distanza
                                  Convert.ToInt32(sDati[10]),  // Ripetizioni
                                  Convert.ToInt32(sDati[11]),  // Numero
                                  Convert.ToDouble(txtLarg.Text),
                                  Convert.ToDouble(txtLung.Text),
                                  Convert.ToDouble(sDati[14]),
                                  Convert.ToDouble(sDati[15]),
                                  Convert.ToByte(sDati[16]),
                                  ref arraySolchi,
                                  AG_nRifiloCoda,
                                  nNumAutomatico,
                                  dPosAutomatico,
                                  nNumRifilo,
                                  dPosRifilo,
                                  ref pFlock,
                                  ref pOrdine));
                    }
                    else if (bTrasvAut == true)
                    {
                        //# SE E' STATA CARICATA UNA DISTINTA
                        String[] sDati = grdTagli.Rows[0].Cells[5].Tag.ToString().Split(';');
                        // # SE IL PARAMETRO Autocorrez NON E' PRESENTE, LO AGGIUNGO
                        if (sDati[10] == "")
                        {
                            // Transverse conditions hold one record of 11 fields: 0 an integer, 1
                            // to 5 numbers, 6 and 7 booleans, 8 and 9 the sizes it was completed
                            // for, 10 a byte. An empty field 10 becomes "0"; a string with fewer
                            // than 11 pieces throws at this index and ends in the catch block.
                            sDati[10] = "0";
                        }
                        // When both size fields 8 and 9 are empty, the two flags are derived from
                        // the current sizes and the sizes are filled in from sLarg and sLung.
                        // Otherwise the flags already in the string are used as stored.
                        if (sDati[8] == "" && sDati[9] == "")
                        {
                            // Flags start as Boolean.ToString of false, which Convert.ToBoolean
                            // reads back below; the two checks can only raise them.
                            sDati[6] = false.ToString();
                            sDati[7] = false.ToString();
                            // Field 6 becomes true when Funzioni.Uguale, called with 0.001 as
                            // third argument, matches field 1 against width minus field 2.
                            // Example: width 1000 and field 2 = 850 give 150, so field 1 = 150
                            // sets the flag.
                            if (Funzioni.Uguale(Convert.ToDouble(sDati[1]), Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[2]), 0.001))
                            {
                                sDati[6] = true.ToString();
                            }
                            // Field 7 becomes true when field 3 matches half of length minus field
                            // 4. Example: length 2000 and field 4 = 1200 give (2000 - 1200) / 2 =
                            // 400, so field 3 = 400 sets the flag.
                            if (Funzioni.Uguale(Convert.ToDouble(sDati[3]), (Convert.ToDouble(sLung) - Convert.ToDouble(sDati[4])) / 2.0, 0.001))
                            {
                                sDati[7] = true.ToString();
                            }
                            sDati[8] = sLarg;
                            sDati[9] = sLung;
                            // RESETTO IL TAG CON I NUOVI DATI
                            String sNomeCondizione = "";
                            // Same rejoin as for the longitudinal string; the rebuild after the
                            // MxRecord replaces this tag again.
                            for (Int32 nCont = 0; nCont <= sDati.Length - 1; nCont++)
                            {
                                if (nCont == sDati.Length - 1)
                                {
                                    sNomeCondizione += sDati[nCont];
                                }
                                else
                                {
                                    sNomeCondizione = sNomeCondizione + sDati[nCont] + ";";
                                }
                            }
                            grdTagli.Rows[0].Cells[5].Tag = sNomeCondizione;
                        }
                        // As in the longitudinal case, one record with number 0 and type Pretaglio
                        // is added, but this constructor takes the 11 transverse fields, with the
                        // text-box sizes in place of fields 8 and 9.
                        mx.Add(new MxRecord(
                                  0,
                                  CuttingType.Pretaglio,
                                  0.0,
                                  0,
                                  "",
                                  Convert.ToInt32(sDati[0]),
                                  Convert.ToDouble(sDati[1]),
                                  Convert.ToDouble(sDati[2]),
                                  Convert.ToDouble(sDati[3]),
                                  Convert.ToDouble(sDati[4]),
                                  Convert.ToDouble(sDati[5]),
                                  Convert.ToBoolean(sDati[6]),
                                  Convert.ToBoolean(sDati[7]),
                                  Convert.ToDouble(txtLarg.Text),
                                  Convert.ToDouble(txtLung.Text),
                                  Convert.ToByte(sDati[10]),
                                  AG_nRifiloCoda,
                                  nNumAutomatico,
                                  dPosAutomatico,
                                  nNumRifilo,
                                  dPosRifilo,
                                  ref pFlock,
                                  ref pOrdine));
                        // The tag is rewritten with fields 0 to 7, the text-box sizes and field
                        // 10, each followed by ';', so any pieces after field 10 are dropped and
                        // the next split yields 12 pieces.
                        grdTagli.Rows[0].Cells[5].Tag = sDati[0] + ";" +
                                                     sDati[1] + ";" +
                                                     sDati[2] + ";" +
                                                     sDati[3] + ";" +
                                                     sDati[4] + ";" +
                                                     sDati[5] + ";" +
                                                     sDati[6] + ";" +
                                                     sDati[7] + ";" +
                                                     Convert.ToDouble(txtLarg.Text) + ";" +
                                                     Convert.ToDouble(txtLung.Text) + ";" +
                                                     sDati[10] + ";";
                    }
                    // The single-row path hands the list and the grid by ref to
                    // prev.ReceiveMxExec5; the multi-row path uses prev.ReceiveMxExec instead.
                    prev.ReceiveMxExec5(ref mx, ref grdTagli);// Manda i dati alla finestra di anteprima
                }
                else
                {
                    // COMINCIO LA GESTIONE DEI TAGLI
                    for (Int32 nCont = 0; nCont < grdTagli.Rows.Count; nCont++)
                    {
                        // nNum is the one-based row number stored in the record; row index 0
                        // becomes record 1.
                        Int32 nNum = nCont + 1;
                        // Rows missing a value in cell 0, 1 or 2 are skipped without a record. The
                        // nRiga test sits inside this check, so a row at index nRiga with a
                        // missing cell does not stop the loop, and the rows after it are still
                        // processed.
                        if ((grdTagli.Rows[nCont].Cells[0].Value != null) && (grdTagli.Rows[nCont].Cells[1].Value != null) && (grdTagli.Rows[nCont].Cells[2].Value != null))
                        {
                            // Stopping here means only rows above the edited one become records:
                            // with nRiga 3, rows 0 to 2 are processed and rows 3 onward are not.
                            if (nRiga == nCont) // Se è stata modificata una riga, mi fermo alla riga che è stata modificata
                            {
                                break;
                            }
                            CuttingType nTaglio;
                            // The name in cell 0 is compared by exact string equality with the
                            // localized names loaded above. Ten of the eleven names also copy cell
                            // 1 into sLarg or sLung before this row's own condition is completed,
                            // so the row uses its own displacement. One name maps to Longitudinale
                            // without touching sLung, and an unknown name falls back to Pretaglio
                            // with neither updated.
                            sNomeTaglio = grdTagli.Rows[nCont].Cells[0].Value.ToString();
                            if (sNomeTaglio == sTrasversaleIniziale)
                            {
                                nTaglio = CuttingType.Pretaglio;
                                sLarg = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sLongitudinaleIniziale)
                            {
                                nTaglio = CuttingType.LongitudinaleP;
                                sLung = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sProfilo)
                            {
                                nTaglio = CuttingType.TrasversaleP;
                                sLarg = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sLongitudinale)
                            {
                                nTaglio = CuttingType.Longitudinale;
                                sLung = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sLongitudinaleDa)
                            {
                                nTaglio = CuttingType.Longitudinale;
                            }
                            else if (sNomeTaglio == sTrasversaleDa)
                            {
                                nTaglio = CuttingType.TrasversaleSB;
                                sLarg = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sTrasversale)
                            {
                                nTaglio = CuttingType.Trasversale;
                                sLarg = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sZeta)
                            {
                                nTaglio = CuttingType.Zeta;
                                sLung = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sZetaIniziale)
                            {
                                nTaglio = CuttingType.ZetaP;
                                sLung = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sW)
                            {
                                nTaglio = CuttingType.W;
                                sLarg = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else if (sNomeTaglio == sWIniziale)
                            {
                                nTaglio = CuttingType.WP;
                                sLarg = grdTagli.Rows[nCont].Cells[1].Value.ToString();
                            }
                            else
                            {
                                nTaglio = CuttingType.Pretaglio;
                            }
                            // bLunghezza picks which panel size the import check compares against:
                            // LongitudinaleP, Longitudinale, Zeta and ZetaP use the length in
                            // txtLung, all other types the width in txtLarg.
                            Boolean bLunghezza = false;
                            if (nTaglio == CuttingType.LongitudinaleP)
                            {
                                bLunghezza = true;
                            }
                            else if (nTaglio == CuttingType.Longitudinale)
                            {
                                bLunghezza = true;
                            }
                            else if (nTaglio == CuttingType.Zeta)
                            {
                                bLunghezza = true;
                            }
                            else if (nTaglio == CuttingType.ZetaP)
                            {
                                bLunghezza = true;
                            }
                            if ((grdTagli.Rows[nCont].Cells[1].Value != "") && (grdTagli.Rows[nCont].Cells[2].Value != ""))
                            {
                                // Cells 1 and 2 are parsed with Double.Parse and Int32.Parse in
                                // the current culture; text that does not parse throws, and the
                                // call ends in the catch block with nothing sent to prev.
                                Double dSpostamento = Double.Parse(grdTagli.Rows[nCont].Cells[1].Value.ToString());
                                Int32 nRipetizioni = Int32.Parse(grdTagli.Rows[nCont].Cells[2].Value.ToString());
                                String sName = "";
                                // The row's own Tag, when set, becomes the record name; otherwise
                                // the name is empty.
                                if (grdTagli.Rows[nCont].Tag != null)
                                {
                                    sName = grdTagli.Rows[nCont].Tag.ToString();
                                }
                                // Each condition branch that adds a record sets this flag, which
                                // stops the label-only and plain fallbacks below. A row with
                                // conditions in both cell 4 and cell 5 adds two records, one from
                                // each.
                                Boolean bEfficaceInCondizione = false;
                                // # CASI
                                if (grdTagli.Rows[nCont].Cells[4].Tag != null)
                                {
                                    // Labels are parsed from cell 3 before the condition is read,
                                    // because the constructor used depends on whether labels
                                    // exist. Cell 3 holds triples of code, id and repeat count:
                                    // "A;X;2;B;Y;1" gives 6 pieces and 6 / 3 = 2 labels. A repeat
                                    // count that is not an integer throws.
                                    ArrayList arrayCustomDescription = new ArrayList();
                                    String[] sDatiStile = null;
                                    if (grdTagli.Rows[nCont].Cells[3].Tag != null && grdTagli.Rows[nCont].Cells[3].Tag.ToString() != "")
                                    {
                                        sDatiStile = grdTagli.Rows[nCont].Cells[3].Tag.ToString().Split(';');
                                        Int32 nLunghezzaStile = sDatiStile.Length / 3;
                                        for (Int32 nContStile = 0; nContStile < nLunghezzaStile; nContStile++)
                                        {
                                            stEtichetta pRecord = new stEtichetta();
                                            pRecord.Resetta();
                                            pRecord.AG_sCodice = sDatiStile[0 + nContStile * 3];
                                            pRecord.AG_sId = sDatiStile[1 + nContStile * 3];
                                            pRecord.AG_nRip = Convert.ToInt32(sDatiStile[2 + nContStile * 3]);
                                            arrayCustomDescription.Add(pRecord);
                                        }
                                    }
                                    // Cell 4 condition with labels, using the constructor that
                                    // also takes the first label triple and the label list. When
                                    // the condition tag is empty nothing is added here even if
                                    // labels exist, and the label-only fallback below then handles
                                    // the row.
                                    if (grdTagli.Rows[nCont].Cells[4].Tag.ToString() != "" && sDatiStile != null)
                                    {
                                        //# SE E' STATA CARICATA UNA DISTINTA
                                        String[] sDati = grdTagli.Rows[nCont].Cells[4].Tag.ToString().Split(';');
                                        // Same 17-field record layout and count rule as in the
                                        // single-row path.
                                        Int32 nLunghezza = sDati.Length / 17;
                                        // # SE IL PARAMETRO Autocorrez NON E' PRESENTE, LO AGGIUNGO
                                        if (sDati[16] == "")
                                        {
                                            sDati[16] = "0";
                                        }
                                        // Completion works as in the single-row path, but fields
                                        // 12 and 13 receive the running sLarg and sLung from this
                                        // and earlier rows, not the text boxes.
                                        if (sDati[9] == "" && sDati[10] == "")
                                        {
                                            for (Int32 nContLunghezza = 0; nContLunghezza < nLunghezza; nContLunghezza++)
                                            {
                                                sDati[0 + nContLunghezza * 17] = "1";
                                                sDati[9 + nContLunghezza * 17] = "0";
                                                sDati[10 + nContLunghezza * 17] = "1";
                                                sDati[11 + nContLunghezza * 17] = (nContLunghezza + 1).ToString();
                                                sDati[12 + nContLunghezza * 17] = sLarg;
                                                sDati[13 + nContLunghezza * 17] = sLung;
                                                sDati[14 + nContLunghezza * 17] = "0";
                                                sDati[15 + nContLunghezza * 17] = "0";
                                                if (sDati[1 + nContLunghezza * 17] == "0")
                                                {
                                                    sDati[14 + nContLunghezza * 17] = Convert.ToDouble(sDati[2 + nContLunghezza * 17]).ToString();
                                                    sDati[15 + nContLunghezza * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[3 + nContLunghezza * 17])).ToString();
                                                    sDati[2 + nContLunghezza * 17] = sDati[15 + nContLunghezza * 17];
                                                    sDati[3 + nContLunghezza * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[14 + nContLunghezza * 17])).ToString();
                                                    sDati[4 + nContLunghezza * 17] = (Convert.ToDouble(sDati[4 + nContLunghezza * 17]) - Convert.ToDouble(sDati[6 + nContLunghezza * 17]) * nContLunghezza).ToString();
                                                }
                                                else if (sDati[1 + nContLunghezza * 17] == "1")
                                                {
                                                    sDati[14 + nContLunghezza * 17] = Convert.ToDouble(sDati[4 + nContLunghezza * 17]).ToString();
                                                    sDati[15 + nContLunghezza * 17] = (Convert.ToDouble(sLung) - Convert.ToDouble(sDati[4 + nContLunghezza * 17]) - Convert.ToDouble(sDati[6 + nContLunghezza * 17])).ToString();
                                                    String s2 = sDati[2 + nContLunghezza * 17];
                                                    String s3 = sDati[3 + nContLunghezza * 17];
                                                    sDati[2 + nContLunghezza * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(s2) - (Convert.ToDouble(s3) - Convert.ToDouble(s2))).ToString();
                                                    sDati[3 + nContLunghezza * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(s2)).ToString();
                                                    sDati[2 + nContLunghezza * 17] = (Convert.ToDouble(sDati[2 + nContLunghezza * 17]) - (Convert.ToDouble(s3) - Convert.ToDouble(s2)) * nContLunghezza).ToString();
                                                    sDati[3 + nContLunghezza * 17] = (Convert.ToDouble(sDati[3 + nContLunghezza * 17]) - (Convert.ToDouble(s3) - Convert.ToDouble(s2)) * nContLunghezza).ToString();
                                                }
                                            }
                                            // RESETTO IL TAG CON I NUOVI DATI
                                            String sNomeCondizione = "";
                                            for (Int32 nContLunghezza = 0; nContLunghezza < sDati.Length; nContLunghezza++)
                                            {
                                                if (nContLunghezza == sDati.Length - 1)
                                                {
                                                    sNomeCondizione += sDati[nContLunghezza];
                                                }
                                                else
                                                {
                                                    sNomeCondizione = sNomeCondizione + sDati[nContLunghezza] + ";";
                                                }
                                            }
                                            grdTagli.Rows[nCont].Cells[4].Tag = sNomeCondizione;
                                        }
                                        //# LEGGO I DATI DELLA TABELLA
                                        ArrayList arraySolchi = new ArrayList();
                                        // Unlike the single-row path, fields 12 and 13 are read
                                        // from the string itself, so a completed string carries
                                        // the running sizes into the records and into the
                                        // MxRecord.
                                        for (Int32 nContLunghezza = 0; nContLunghezza < nLunghezza; nContLunghezza++)
                                        {
                                            frmInsSolchi.stRecord pRecord = new frmInsSolchi.stRecord();
                                            pRecord.Resetta();
                                            pRecord.AG_nSolco = Convert.ToInt32(sDati[0 + nContLunghezza * 17]);
                                            pRecord.AG_bOrient = Convert.ToByte(sDati[1 + nContLunghezza * 17]);
                                            pRecord.AG_dQIn = Convert.ToDouble(sDati[2 + nContLunghezza * 17]);
                                            pRecord.AG_dQFin = Convert.ToDouble(sDati[3 + nContLunghezza * 17]);
                                            pRecord.AG_dQBaseT = Convert.ToDouble(sDati[4 + nContLunghezza * 17]);
                                            pRecord.AG_dProf = Convert.ToDouble(sDati[5 + nContLunghezza * 17]);
                                            pRecord.AG_dLarg = Convert.ToDouble(sDati[6 + nContLunghezza * 17]);
                                            Byte bValore;
                                            if (Byte.TryParse(sDati[7 + nContLunghezza * 17], out bValore))
                                            {
                                                pRecord.AG_bInterr = Convert.ToByte(sDati[7 + nContLunghezza * 17]);
                                            }
                                            pRecord.AG_dCorrez = Convert.ToDouble(sDati[8 + nContLunghezza * 17]);
                                            pRecord.AG_dDistanza = Convert.ToDouble(sDati[9 + nContLunghezza * 17]);
                                            pRecord.AG_nRipetizioni = Convert.ToInt32(sDati[10 + nContLunghezza * 17]);
                                            if ((11 + nContLunghezza * 17 < sDati.Length) && (sDati[11 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_nRecord = Convert.ToInt32(sDati[11 + nContLunghezza * 17]);
                                            }
                                            if ((12 + nContLunghezza * 17 < sDati.Length) && (sDati[12 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_dLungBox = Convert.ToDouble(sDati[12 + nContLunghezza * 17]);
                                            }
                                            if ((13 + nContLunghezza * 17 < sDati.Length) && (sDati[13 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_dAltBox = Convert.ToDouble(sDati[13 + nContLunghezza * 17]);
                                            }
                                            if ((14 + nContLunghezza * 17 < sDati.Length) && (sDati[14 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_dOffsetSx = Convert.ToDouble(sDati[14 + nContLunghezza * 17]);
                                            }
                                            if ((15 + nContLunghezza * 17 < sDati.Length) && (sDati[15 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_dOffsetDx = Convert.ToDouble(sDati[15 + nContLunghezza * 17]);
                                            }
                                            if (Byte.TryParse(sDati[16 + nContLunghezza * 17], out bValore))
                                            {
                                                pRecord.AG_bAutoCorrez = Convert.ToByte(sDati[16 + nContLunghezza * 17]);
                                            }
                                            arraySolchi.Add(pRecord);
                                        }
                                        // Import check: the cut's total travel, displacement times
                                        // repetitions, must not exceed the matching panel size.
                                        // Example: displacement 250 with 5 repetitions gives 1250,
                                        // which exceeds a length of 1200, so the call stops. If
                                        // the text box does not parse as a number the check
                                        // passes.
                                        if (bImporta == true)
                                        {
                                            Boolean bEseguito = false;
                                            if (bLunghezza == true)
                                            {
                                                Double dLung;
                                                if (Double.TryParse(txtLung.Text, out dLung) && dSpostamento * nRipetizioni > dLung)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            else
                                            {
                                                Double dLarg;
                                                if (Double.TryParse(txtLarg.Text, out dLarg) && dSpostamento * nRipetizioni > dLarg)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            if (bEseguito == true)
                                            {
                                                // The error text is the cut name, displacement and
                                                // repetitions, such as "name: 250 * 5". Returning
                                                // here leaves mx holding only the earlier rows'
                                                // records, skips the send to prev and leaves the row
                                                // headers unchanged.
                                                AG_sErroreImportazione = sNomeTaglio + ": " + dSpostamento + " * " + nRipetizioni;
                                                return false;
                                            }
                                        }
                                        // The first record's fields, including its stored sizes,
                                        // go into the constructor directly, followed by all
                                        // records, the first label's code, id and repeat count,
                                        // and the full label list.
                                        mx.Add(new MxRecord(
                                                  nNum,
                                                  nTaglio,
                                                  dSpostamento,
                                                  nRipetizioni,
                                                  sName,
                                                  Convert.ToInt32(sDati[0]),
                                                  Convert.ToByte(sDati[1]),
                                                  Convert.ToDouble(sDati[2]),
                                                  Convert.ToDouble(sDati[3]),
                                                  Convert.ToDouble(sDati[4]),
                                                  Convert.ToDouble(sDati[5]),
                                                  Convert.ToDouble(sDati[6]),
                                                  Convert.ToByte(sDati[7]),  // Interr
                                                  Convert.ToDouble(sDati[8]),  // Corrcez
                                                  Convert.ToDouble(sDati[9]),  // Distanza
                                                  Convert.ToInt32(sDati[10]),  // Ripetizioni
                                                  Convert.ToInt32(sDati[11]),  // Numero
                                                  Convert.ToDouble(sDati[12]),
                                                  Convert.ToDouble(sDati[13]),
                                                  Convert.ToDouble(sDati[14]),
                                                  Convert.ToDouble(sDati[15]),
                                                  Convert.ToByte(sDati[16]),
                                                  ref arraySolchi,
                                                  sDatiStile[0],
                                                  sDatiStile[1],
                                                  Convert.ToInt32(sDatiStile[2]),
                                                  ref arrayCustomDescription,
                                                  AG_nRifiloCoda,
                                                  nNumAutomatico,
                                                  dPosAutomatico,
                                                  nNumRifilo,
                                                  dPosRifilo,
                                                  ref pFlock,
                                                  ref pOrdine));
                                        // Marks the row as handled so the fallbacks below add
                                        // nothing; the cell 5 block below still runs.
                                        bEfficaceInCondizione = true;
                                    }
                                    else if (grdTagli.Rows[nCont].Cells[4].Tag.ToString() != "")
                                    {
                                        //# SE E' STATA CARICATA UNA DISTINTA
                                        String[] sDati = grdTagli.Rows[nCont].Cells[4].Tag.ToString().Split(';');
                                        // Cell 4 condition without labels: parsing, completion and
                                        // the import check match the labelled branch above; only
                                        // the constructor differs.
                                        Int32 nLunghezza = sDati.Length / 17;
                                        // # SE IL PARAMETRO Autocorrez NON E' PRESENTE, LO AGGIUNGO
                                        if (sDati[16] == "")
                                        {
                                            sDati[16] = "0";
                                        }
                                        if (sDati[9] == "" && sDati[10] == "")
                                        {
                                            for (Int32 nContLunghezza = 0; nContLunghezza < nLunghezza; nContLunghezza++)
                                            {
                                                sDati[0 + nContLunghezza * 17] = "1";
                                                sDati[9 + nContLunghezza * 17] = "0";
                                                sDati[10 + nContLunghezza * 17] = "1";
                                                sDati[11 + nContLunghezza * 17] = (nContLunghezza + 1).ToString();
                                                sDati[12 + nContLunghezza * 17] = sLarg;
                                                sDati[13 + nContLunghezza * 17] = sLung;
                                                sDati[14 + nContLunghezza * 17] = "0";
                                                sDati[15 + nContLunghezza * 17] = "0";
                                                if (sDati[1 + nContLunghezza * 17] == "0")
                                                {
                                                    sDati[14 + nContLunghezza * 17] = Convert.ToDouble(sDati[2 + nContLunghezza * 17]).ToString();
                                                    sDati[15 + nContLunghezza * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[3 + nContLunghezza * 17])).ToString();
                                                    sDati[2 + nContLunghezza * 17] = sDati[15 + nContLunghezza * 17];
                                                    sDati[3 + nContLunghezza * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[14 + nContLunghezza * 17])).ToString();
                                                    sDati[4 + nContLunghezza * 17] = (Convert.ToDouble(sDati[4 + nContLunghezza * 17]) - Convert.ToDouble(sDati[6 + nContLunghezza * 17]) * nContLunghezza).ToString();
                                                }
                                                else if (sDati[1 + nContLunghezza * 17] == "1")
                                                {
                                                    sDati[14 + nContLunghezza * 17] = Convert.ToDouble(sDati[4 + nContLunghezza * 17]).ToString();
                                                    sDati[15 + nContLunghezza * 17] = (Convert.ToDouble(sLung) - Convert.ToDouble(sDati[4 + nContLunghezza * 17]) - Convert.ToDouble(sDati[6 + nContLunghezza * 17])).ToString();
                                                    String s2 = sDati[2 + nContLunghezza * 17];
                                                    String s3 = sDati[3 + nContLunghezza * 17];
                                                    sDati[2 + nContLunghezza * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(s2) - (Convert.ToDouble(s3) - Convert.ToDouble(s2))).ToString();
                                                    sDati[3 + nContLunghezza * 17] = (Convert.ToDouble(sLarg) - Convert.ToDouble(s2)).ToString();
                                                    sDati[2 + nContLunghezza * 17] = (Convert.ToDouble(sDati[2 + nContLunghezza * 17]) - (Convert.ToDouble(s3) - Convert.ToDouble(s2)) * nContLunghezza).ToString();
                                                    sDati[3 + nContLunghezza * 17] = (Convert.ToDouble(sDati[3 + nContLunghezza * 17]) - (Convert.ToDouble(s3) - Convert.ToDouble(s2)) * nContLunghezza).ToString();
                                                }
                                            }
                                            // RESETTO IL TAG CON I NUOVI DATI
                                            String sNomeCondizione = "";
                                            for (Int32 nContLunghezza = 0; nContLunghezza < sDati.Length; nContLunghezza++)
                                            {
                                                if (nContLunghezza == sDati.Length - 1)
                                                {
                                                    sNomeCondizione += sDati[nContLunghezza];
                                                }
                                                else
                                                {
                                                    sNomeCondizione = sNomeCondizione + sDati[nContLunghezza] + ";";
                                                }
                                            }
                                            grdTagli.Rows[nCont].Cells[4].Tag = sNomeCondizione;
                                        }
                                        //# LEGGO I DATI DELLA TABELLA
                                        ArrayList arraySolchi = new ArrayList();
                                        for (Int32 nContLunghezza = 0; nContLunghezza < nLunghezza; nContLunghezza++)
                                        {
                                            frmInsSolchi.stRecord pRecord = new frmInsSolchi.stRecord();
                                            pRecord.Resetta();
                                            pRecord.AG_nSolco = Convert.ToInt32(sDati[0 + nContLunghezza * 17]);
                                            pRecord.AG_bOrient = Convert.ToByte(sDati[1 + nContLunghezza * 17]);
                                            pRecord.AG_dQIn = Convert.ToDouble(sDati[2 + nContLunghezza * 17]);
                                            pRecord.AG_dQFin = Convert.ToDouble(sDati[3 + nContLunghezza * 17]);
                                            pRecord.AG_dQBaseT = Convert.ToDouble(sDati[4 + nContLunghezza * 17]);
                                            pRecord.AG_dProf = Convert.ToDouble(sDati[5 + nContLunghezza * 17]);
                                            pRecord.AG_dLarg = Convert.ToDouble(sDati[6 + nContLunghezza * 17]);
                                            Byte bValore;
                                            if (Byte.TryParse(sDati[7 + nContLunghezza * 17], out bValore))
                                            {
                                                pRecord.AG_bInterr = Convert.ToByte(sDati[7 + nContLunghezza * 17]);
                                            }
                                            pRecord.AG_dCorrez = Convert.ToDouble(sDati[8 + nContLunghezza * 17]);
                                            pRecord.AG_dDistanza = Convert.ToDouble(sDati[9 + nContLunghezza * 17]);
                                            pRecord.AG_nRipetizioni = Convert.ToInt32(sDati[10 + nContLunghezza * 17]);
                                            if ((11 + nContLunghezza * 17 < sDati.Length) && (sDati[11 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_nRecord = Convert.ToInt32(sDati[11 + nContLunghezza * 17]);
                                            }
                                            if ((12 + nContLunghezza * 17 < sDati.Length) && (sDati[12 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_dLungBox = Convert.ToDouble(sDati[12 + nContLunghezza * 17]);
                                            }
                                            if ((13 + nContLunghezza * 17 < sDati.Length) && (sDati[13 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_dAltBox = Convert.ToDouble(sDati[13 + nContLunghezza * 17]);
                                            }
                                            if ((14 + nContLunghezza * 17 < sDati.Length) && (sDati[14 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_dOffsetSx = Convert.ToDouble(sDati[14 + nContLunghezza * 17]);
                                            }
                                            if ((15 + nContLunghezza * 17 < sDati.Length) && (sDati[15 + nContLunghezza * 17] != ""))
                                            {
                                                pRecord.AG_dOffsetDx = Convert.ToDouble(sDati[15 + nContLunghezza * 17]);
                                            }
                                            if (Byte.TryParse(sDati[16 + nContLunghezza * 17], out bValore))
                                            {
                                                pRecord.AG_bAutoCorrez = Convert.ToByte(sDati[16 + nContLunghezza * 17]);
                                            }
                                            arraySolchi.Add(pRecord);
                                        }
                                        if (bImporta == true)
                                        {
                                            Boolean bEseguito = false;
                                            if (bLunghezza == true)
                                            {
                                                Double dLung;
                                                if (Double.TryParse(txtLung.Text, out dLung) && dSpostamento * nRipetizioni > dLung)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            else
                                            {
                                                Double dLarg;
                                                if (Double.TryParse(txtLarg.Text, out dLarg) && dSpostamento * nRipetizioni > dLarg)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            if (bEseguito == true)
                                            {
                                                AG_sErroreImportazione = sNomeTaglio + ": " + dSpostamento + " * " + nRipetizioni;
                                                return false;
                                            }
                                        }
                                        // This overload takes the condition fields and records but
                                        // no label data.
                                        mx.Add(new MxRecord(
                                                  nNum,
                                                  nTaglio,
                                                  dSpostamento,
                                                  nRipetizioni,
                                                  sName,
                                                  Convert.ToInt32(sDati[0]),
                                                  Convert.ToByte(sDati[1]),
                                                  Convert.ToDouble(sDati[2]),
                                                  Convert.ToDouble(sDati[3]),
                                                  Convert.ToDouble(sDati[4]),
                                                  Convert.ToDouble(sDati[5]),
                                                  Convert.ToDouble(sDati[6]),
                                                  Convert.ToByte(sDati[7]),  // Interr
                                                  Convert.ToDouble(sDati[8]),  // Corrcez
                                                  Convert.ToDouble(sDati[9]),  // Distanza
                                                  Convert.ToInt32(sDati[10]),  // Ripetizioni
                                                  Convert.ToInt32(sDati[11]),  // Numero
                                                  Convert.ToDouble(sDati[12]),
                                                  Convert.ToDouble(sDati[13]),
                                                  Convert.ToDouble(sDati[14]),
                                                  Convert.ToDouble(sDati[15]),
                                                  Convert.ToByte(sDati[16]),
                                                  ref arraySolchi,
                                                  AG_nRifiloCoda,
                                                  nNumAutomatico,
                                                  dPosAutomatico,
                                                  nNumRifilo,
                                                  dPosRifilo,
                                                  ref pFlock,
                                                  ref pOrdine));
                                        bEfficaceInCondizione = true;
                                    }
                                }
                                // The transverse condition in cell 5 is handled independently of
                                // cell 4, with the same split between a labelled and an unlabelled
                                // constructor; labels are parsed again from cell 3 because the
                                // earlier list is local to the cell 4 block.
                                if (grdTagli.Rows[nCont].Cells[5].Tag != null)
                                {
                                    ArrayList arrayCustomDescription = new ArrayList();
                                    String[] sDatiStile = null;
                                    if (grdTagli.Rows[nCont].Cells[3].Tag != null && grdTagli.Rows[nCont].Cells[3].Tag.ToString() != "")
                                    {
                                        sDatiStile = grdTagli.Rows[nCont].Cells[3].Tag.ToString().Split(';');
                                        Int32 nLunghezza = sDatiStile.Length / 3;
                                        for (Int32 nContStile = 0; nContStile < nLunghezza; nContStile++)
                                        {
                                            stEtichetta pRecord = new stEtichetta();
                                            pRecord.Resetta();
                                            pRecord.AG_sCodice = sDatiStile[0 + nContStile * 3];
                                            pRecord.AG_sId = sDatiStile[1 + nContStile * 3];
                                            pRecord.AG_nRip = Convert.ToInt32(sDatiStile[2 + nContStile * 3]);
                                            arrayCustomDescription.Add(pRecord);
                                        }
                                    }
                                    // Labelled transverse branch. Unlike the single-row path, the
                                    // tag is rewritten only when the sizes are completed, and the
                                    // constructor takes fields 8 and 9 from the string rather than
                                    // from the text boxes.
                                    if (grdTagli.Rows[nCont].Cells[5].Tag.ToString() != "" && sDatiStile != null)
                                    {
                                        // SE E' STATA CARICATA UNA DISTINTA
                                        String[] sDati = grdTagli.Rows[nCont].Cells[5].Tag.ToString().Split(';');
                                        // # SE IL PARAMETRO Autocorrez NON E' PRESENTE, LO AGGIUNGO
                                        if (sDati[10] == "")
                                        {
                                            sDati[10] = "0";
                                        }
                                        // Flags and sizes are completed from the running sLarg and
                                        // sLung, as in the single-row transverse case; strings
                                        // that already carry sizes keep their stored flags.
                                        if (sDati[8] == "" && sDati[9] == "")
                                        {
                                            sDati[6] = false.ToString();
                                            sDati[7] = false.ToString();
                                            if (Funzioni.Uguale(Convert.ToDouble(sDati[1]), Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[2]), 0.001))
                                            {
                                                sDati[6] = true.ToString();
                                            }
                                            if (Funzioni.Uguale(Convert.ToDouble(sDati[3]), (Convert.ToDouble(sLung) - Convert.ToDouble(sDati[4])) / 2.0, 0.001))
                                            {
                                                sDati[7] = true.ToString();
                                            }
                                            sDati[8] = sLarg;
                                            sDati[9] = sLung;
                                            // RESETTO IL TAG CON I NUOVI DATI
                                            String sNomeCondizione = "";
                                            for (Int32 nContLunghezza = 0; nContLunghezza < sDati.Length; nContLunghezza++)
                                            {
                                                if (nContLunghezza == sDati.Length - 1)
                                                {
                                                    sNomeCondizione += sDati[nContLunghezza];
                                                }
                                                else
                                                {
                                                    sNomeCondizione = sNomeCondizione + sDati[nContLunghezza] + ";";
                                                }
                                            }
                                            grdTagli.Rows[nCont].Cells[5].Tag = sNomeCondizione;
                                        }
                                        // The import check runs after the tag has been completed
                                        // and written back, so a row that fails it still leaves
                                        // its completed tag in the grid; the same order holds in
                                        // the cell 4 branches.
                                        if (bImporta == true)
                                        {
                                            Boolean bEseguito = false;
                                            if (bLunghezza == true)
                                            {
                                                Double dLung;
                                                if (Double.TryParse(txtLung.Text, out dLung) && dSpostamento * nRipetizioni > dLung)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            else
                                            {
                                                Double dLarg;
                                                if (Double.TryParse(txtLarg.Text, out dLarg) && dSpostamento * nRipetizioni > dLarg)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            if (bEseguito == true)
                                            {
                                                AG_sErroreImportazione = sNomeTaglio + ": " + dSpostamento + " * " + nRipetizioni;
                                                return false;
                                            }
                                        }
                                        // Adds the transverse record with the first label triple
                                        // and the label list after the 11 condition fields.
                                        mx.Add(new MxRecord(
                                                  nNum,
                                                  nTaglio,
                                                  dSpostamento,
                                                  nRipetizioni,
                                                  sName,
                                                  Convert.ToInt32(sDati[0]),
                                                  Convert.ToDouble(sDati[1]),
                                                  Convert.ToDouble(sDati[2]),
                                                  Convert.ToDouble(sDati[3]),
                                                  Convert.ToDouble(sDati[4]),
                                                  Convert.ToDouble(sDati[5]),
                                                  Convert.ToBoolean(sDati[6]),
                                                  Convert.ToBoolean(sDati[7]),
                                                  Convert.ToDouble(sDati[8]),
                                                  Convert.ToDouble(sDati[9]),
                                                  Convert.ToByte(sDati[10]),
                                                  sDatiStile[0],
                                                  sDatiStile[1],
                                                  Convert.ToInt32(sDatiStile[2]),
                                                  ref arrayCustomDescription,
                                                  AG_nRifiloCoda,
                                                  nNumAutomatico,
                                                  dPosAutomatico,
                                                  nNumRifilo,
                                                  dPosRifilo,
                                                  ref pFlock,
                                                  ref pOrdine));
                                        bEfficaceInCondizione = true;
                                    }
                                    else if (grdTagli.Rows[nCont].Cells[5].Tag.ToString() != "")
                                    {
                                        // SE E' STATA CARICATA UNA DISTINTA
                                        String[] sDati = grdTagli.Rows[nCont].Cells[5].Tag.ToString().Split(';');
                                        // # SE IL PARAMETRO Autocorrez NON E' PRESENTE, LO AGGIUNGO
                                        if (sDati[10] == "")
                                        {
                                            sDati[10] = "0";
                                        }
                                        // Same completion as the labelled transverse branch above.
                                        if (sDati[8] == "" && sDati[9] == "")
                                        {
                                            sDati[6] = false.ToString();
                                            sDati[7] = false.ToString();
                                            if (Funzioni.Uguale(Convert.ToDouble(sDati[1]), Convert.ToDouble(sLarg) - Convert.ToDouble(sDati[2]), 0.001))
                                            {
                                                sDati[6] = true.ToString();
                                            }
                                            if (Funzioni.Uguale(Convert.ToDouble(sDati[3]), (Convert.ToDouble(sLung) - Convert.ToDouble(sDati[4])) / 2.0, 0.001))
                                            {
                                                sDati[7] = true.ToString();
                                            }
                                            sDati[8] = sLarg;
                                            sDati[9] = sLung;
                                            // RESETTO IL TAG CON I NUOVI DATI
                                            String sNomeCondizione = "";
                                            for (Int32 nContLunghezza = 0; nContLunghezza < sDati.Length; nContLunghezza++)
                                            {
                                                if (nContLunghezza == sDati.Length - 1)
                                                {
                                                    sNomeCondizione += sDati[nContLunghezza];
                                                }
                                                else
                                                {
                                                    sNomeCondizione = sNomeCondizione + sDati[nContLunghezza] + ";";
                                                }
                                            }
                                            grdTagli.Rows[nCont].Cells[5].Tag = sNomeCondizione;
                                        }
                                        if (bImporta == true)
                                        {
                                            Boolean bEseguito = false;
                                            if (bLunghezza == true)
                                            {
                                                Double dLung;
                                                if (Double.TryParse(txtLung.Text, out dLung) && dSpostamento * nRipetizioni > dLung)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            else
                                            {
                                                Double dLarg;
                                                if (Double.TryParse(txtLarg.Text, out dLarg) && dSpostamento * nRipetizioni > dLarg)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            if (bEseguito == true)
                                            {
                                                AG_sErroreImportazione = sNomeTaglio + ": " + dSpostamento + " * " + nRipetizioni;
                                                return false;
                                            }
                                        }
                                        // The plain transverse constructor: condition fields only,
                                        // no labels.
                                        mx.Add(new MxRecord(
                                                  nNum,
                                                  nTaglio,
                                                  dSpostamento,
                                                  nRipetizioni,
                                                  sName,
                                                  Convert.ToInt32(sDati[0]),
                                                  Convert.ToDouble(sDati[1]),
                                                  Convert.ToDouble(sDati[2]),
                                                  Convert.ToDouble(sDati[3]),
                                                  Convert.ToDouble(sDati[4]),
                                                  Convert.ToDouble(sDati[5]),
                                                  Convert.ToBoolean(sDati[6]),
                                                  Convert.ToBoolean(sDati[7]),
                                                  Convert.ToDouble(sDati[8]),
                                                  Convert.ToDouble(sDati[9]),
                                                  Convert.ToByte(sDati[10]),
                                                  AG_nRifiloCoda,
                                                  nNumAutomatico,
                                                  dPosAutomatico,
                                                  nNumRifilo,
                                                  dPosRifilo,
                                                  ref pFlock,
                                                  ref pOrdine));
                                        bEfficaceInCondizione = true;
                                    }
                                }
                                // Label-only fallback, used when no condition record was added for
                                // this row and cell 3 holds labels.
                                if (bEfficaceInCondizione == false)
                                {
                                    if (grdTagli.Rows[nCont].Cells[3].Tag != null && grdTagli.Rows[nCont].Cells[3].Tag.ToString() != "")
                                    {
                                        // Labels are parsed from scratch here, since the lists
                                        // built inside the condition blocks are local to them.
                                        String[] sDatiStile = grdTagli.Rows[nCont].Cells[3].Tag.ToString().Split(';');
                                        Int32 nLunghezzaStile = sDatiStile.Length / 3;
                                        ArrayList arrayCustomDescription = new ArrayList();
                                        for (Int32 nContStile = 0; nContStile < nLunghezzaStile; nContStile++)
                                        {
                                            stEtichetta pRecord = new stEtichetta();
                                            pRecord.Resetta();
                                            pRecord.AG_sCodice = sDatiStile[0 + nContStile * 3];
                                            pRecord.AG_sId = sDatiStile[1 + nContStile * 3];
                                            pRecord.AG_nRip = Convert.ToInt32(sDatiStile[2 + nContStile * 3]);
                                            arrayCustomDescription.Add(pRecord);
                                        }
                                        if (bImporta == true)
                                        {
                                            Boolean bEseguito = false;
                                            if (bLunghezza == true)
                                            {
                                                Double dLung;
                                                if (Double.TryParse(txtLung.Text, out dLung) && dSpostamento * nRipetizioni > dLung)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            else
                                            {
                                                Double dLarg;
                                                if (Double.TryParse(txtLarg.Text, out dLarg) && dSpostamento * nRipetizioni > dLarg)
                                                {
                                                    bEseguito = true;
                                                }
                                            }
                                            if (bEseguito == true)
                                            {
                                                AG_sErroreImportazione = sNomeTaglio + ": " + dSpostamento + " * " + nRipetizioni;
                                                return false;
                                            }
                                        }
                                        // Record with displacement, repetitions, name and labels,
                                        // but no condition fields.
                                        mx.Add(new MxRecord(
                                                  nNum,
                                                  nTaglio,
                                                  dSpostamento,
                                                  nRipetizioni,
                                                  sName,
                                                  sDatiStile[0],
                                                  sDatiStile[1],
                                                  Convert.ToInt32(sDatiStile[2]),
                                                  ref arrayCustomDescription,
                                                  AG_nRifiloCoda,
                                                  nNumAutomatico,
                                                  dPosAutomatico,
                                                  nNumRifilo,
                                                  dPosRifilo,
                                                  ref pFlock,
                                                  ref pOrdine));
                                        // Keeps the plain fallback below from adding a second
                                        // record for this row.
                                        bEfficaceInCondizione = true;
                                    }
                                }
                                // Plain fallback: a row with neither a condition nor labels still
                                // yields a record carrying only its type, displacement,
                                // repetitions and name.
                                if (bEfficaceInCondizione == false)
                                {
                                    // The same size check as in every other branch runs before the
                                    // record is added, so in import mode no record is added for a
                                    // row whose travel exceeds the panel.
                                    if (bImporta == true)
                                    {
                                        Boolean bEseguito = false;
                                        if (bLunghezza == true)
                                        {
                                            Double dLung;
                                            if (Double.TryParse(txtLung.Text, out dLung) && dSpostamento * nRipetizioni > dLung)
                                            {
                                                bEseguito = true;
                                            }
                                        }
                                        else
                                        {
                                            Double dLarg;
                                            if (Double.TryParse(txtLarg.Text, out dLarg) && dSpostamento * nRipetizioni > dLarg)
                                            {
                                                bEseguito = true;
                                            }
                                        }
                                        if (bEseguito == true)
                                        {
                                            AG_sErroreImportazione = sNomeTaglio + ": " + dSpostamento + " * " + nRipetizioni;
                                            return false;
                                        }
                                    }
                                    // The shortest constructor overload: only the row data plus
                                    // the shared counters and by-ref objects.
                                    mx.Add(new MxRecord(
                                              nNum,
                                              nTaglio,
                                              dSpostamento,
                                              nRipetizioni,
                                              sName,
                                              AG_nRifiloCoda,
                                              nNumAutomatico,
                                              dPosAutomatico,
                                              nNumRifilo,
                                              dPosRifilo,
                                              ref pFlock,
                                              ref pOrdine));
                                }
                            }
                        }
                    }
                    // Sent once after the loop, with mx holding the records in row order, at most
                    // two per row.
                    prev.ReceiveMxExec(ref mx, ref grdTagli);// Manda i dati alla finestra di anteprima
                }
                // AG_bModificaRiga is true only while the row headers and column width below are
                // being changed, and is set back to false afterwards.
                AG_bModificaRiga = true;
                // Headers are numbered only when the grid has more than one row.
                if (grdTagli.Rows.Count > 1)
                {
                    // nDimensioneCorrente is how much the header column grows when set to 75.
                    // Example: a header width of 41 gives 34, and column 2 at 200 then shrinks to
                    // 166, keeping the total width about the same. A header already 75 or wider
                    // gives zero or less, and column 2 is left as it is.
                    Int32 nDimensioneCorrente = 75 - grdTagli.RowHeadersWidth;
                    grdTagli.RowHeadersWidth = 75;
                    // Every row except the last gets a right-aligned, one-based number in its
                    // header: with 4 rows, rows 0 to 2 show 1 to 3.
                    for (Int32 nCont = 0; nCont <= grdTagli.Rows.Count - 2; nCont++)
                    {
                        grdTagli.Rows[nCont].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                        Int32 n = nCont + 1;
                        grdTagli.Rows[nCont].HeaderCell.Value = n.ToString();
                    }
                    // Column 2 is narrowed only if it stays wider than 75 afterwards: with column
                    // 2 at 100 and a growth of 34 the result 66 is too small, so nothing changes.
                    if ((nDimensioneCorrente > 0) && (grdTagli.Columns[2].Width - nDimensioneCorrente) > 75)
                    {
                        grdTagli.Columns[2].Width = grdTagli.Columns[2].Width - nDimensioneCorrente;
                    }
                }
                AG_bModificaRiga = false;
            }
            catch (Exception ex)
            {
                // Any exception from parsing, indexing or the constructors lands here. The result
                // becomes false and the message is shown in a modal error box titled with the
                // control's Text, while mx keeps whatever records were added before the failure.
                bRes = false;
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after success or a caught exception; import failures return earlier with
            // false.
            return bRes;
        }
    }
}
