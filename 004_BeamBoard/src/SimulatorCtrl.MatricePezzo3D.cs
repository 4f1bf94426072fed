/*
 * Reads the ';'-separated report file (.Txn) of the program named in the active list row and pulls
 * out the information around one target row of that file. All four methods share the same opening
 * steps: they find the program name in the "#161=" field of a list row, build the report path,
 * open the file for shared reading and scan it line by line. During the scan a 1-based counter is
 * compared with nRigaSimul3D, and field 0 of each line holds the record code ("20", "30", "40" or
 * "50"). Results go back only through ref parameters and through ArrayLists of stPezzoTagliato and
 * stCatastePos. Every call reopens the file and reads it from the first line. Several outputs add
 * onto the values the caller passes in, so the caller must reset them if it wants fresh values.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Resources;
using Microsoft.Win32;
using System.Security.Principal;
using Tao.OpenGl;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using System.Runtime.CompilerServices;

namespace BeamBoard
{
    public partial class SimulatorCtrl : System.Windows.Forms.Control
    {
        /// <summary>
        /// Funzione di controllo per la ricerca degli scarichi dalla matrice per Simul3D
        /// </summary>
        public void CercaScaricoMatricePezzo3DTutti(bool bAvanti, int nRigaSimul3D, int nRigaCutsMan, ref string sIDPezzo, ref string sIDPezzo2, ref int nPezzoFinito, ref double dInfoPrelievoDimX5, ref double dInfoPrelievoDimY5, ref bool bEspulsione, ref bool bEliminaTaglio, ref double dQuotaEspulsione, ref double dTaglioDimYRifilo, ref bool bCatastaIniziale, ref bool bPretaglio, ref bool bSolcoFinestra5, ref bool bAlmenoUnAltroTaglio, ref bool bRifilo, ref ArrayList aPezziPrelevati, ref ArrayList aPezziScaricati, ref ArrayList aPezziEliminati, ref ArrayList aPezziScaricatiParziali, ref double dTaglio)
        {
            // Gestione delle risorse
            string RM;
            // Scans the report in two loops. Before the target row it tracks the type 30 and type
            // 50 rows. At the target row it decides bCatastaIniziale and bSolcoFinestra. After the
            // target row it collects the unloaded and eliminated pieces of the type 40 rows, up to
            // the next type 20 row after the first type 40. A second loop then handles the type 40
            // and 50 rows that follow that type 20 row.
            Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out RM);

            // The localized text fetched above is used only as the prefix of the error dialog
            // shown when the report file does not exist.
            string messaggio = RM;

            // Only this output flag is cleared at entry. bEliminaTaglio, bEspulsione,
            // bAlmenoUnAltroTaglio, bCatastaIniziale and the lists keep the caller's values until
            // a row overwrites them, so a flag passed in as true stays true.
            bSolcoFinestra5 = false;
            int nPosSpin = 0;
            double dPosYSpint = 0;
            // Becomes true when the target row is a type 30 row whose field 4 is 1 or 2. It later
            // decides whether a further type 30 row sets bSolcoFinestra5.
            bool bSolcoFinestra = false;
            // Counts the type 30 rows before the target whose field 18 compares equal to 0 within
            // 0.001. A type 50 row resets the count, so it covers only the rows since the last
            // type 50 row.
            int ii_sol = 0;
            string sdFilaPezzo = "";
            string sdPezzoSx = "";
            string sdDimX5 = "";
            string sdDimY5 = "";
            // Turns true at the end of the target row's iteration, so from the next line on every
            // line goes through the post-target branch.
            bool bCaricoPezzo = false;
            FileStream fs = null;
            StreamReader sr = null;
            string sInizio = "";

            // Set when the list is running; it lets the scan below proceed even if neither page
            // flag of _edt is set.
            bool bPannello = false;

            try
            {
                string sNomePGL = "";
                string sDirRep = "";
                string sFileTxn = "";

                #region ----- Leggo la lista ------
                // If there is no lists manager or no active list, this block is skipped, there is
                // no early return, and sNomePGL stays empty.
                if (BeamMainForm1._listsManager != null)
                {

                    ListUserCtrl activeList = BeamMainForm1._listsManager.GetActiveList();

                    if (activeList != null && activeList.programList != null)
                    {
                        // A running list with an execution row gives the program name from that
                        // row. Otherwise the active row is used, but only when a manual cut row
                        // number is positive.
                        if (activeList.programList.ListInStart && activeList.programList.ExecutionRow > 0) // partito in esecuzione
                        {
                            bPannello = true;
                            long lRiga = activeList.programList.ExecutionRow;

                            string sSubCandidates = "";

                            activeList.programList.GetRow(lRiga, ref sSubCandidates);

                            // The row text is a ';'-separated list. The first field containing
                            // "#161=" supplies the name after its five marker characters, so
                            // "#161=P1.pgl" yields "P1.pgl".
                            string[] dati4 = sSubCandidates.Split(';');

                            for (int i = 0; i < dati4.Length; i++)
                            {
                                if (dati4[i].IndexOf("#161=") >= 0)
                                {
                                    sNomePGL = dati4[i].Substring("#161=".Length);
                                    break;
                                }
                            }
                        }
                        else if (nRigaCutsMan > 0)
                        {
                            int ActiveRow = activeList.ActiveRow;

                            string sSubCandidates = "";

                            RalneVo.ProgList.v2.RowData RD = activeList.programList.GetActiveRow();
                            // With no active row the text stays empty, so Split gives one empty
                            // field, nothing matches, and the check below returns.
                            if (RD != null)
                            {
                                sSubCandidates = RD.GetRowData();
                            }

                            string[] dati4 = sSubCandidates.Split(';');

                            for (int i = 0; i < dati4.Length; i++)
                            {
                                if (dati4[i].IndexOf("#161=") >= 0)
                                {
                                    sNomePGL = dati4[i].Substring("#161=".Length);
                                    break;
                                }
                            }
                        }

                        // Clears AG_bSimul3D and leaves when no program name was found, or when
                        // the list is not running and there is no manual row. The finally block
                        // still runs, with nothing open yet.
                        if (sNomePGL == "" || (!activeList.programList.ListInStart && nRigaCutsMan == 0))
                        {
                            AG_bSimul3D = false;
                            return;
                        }
                    }
                }
                #endregion


                #region ----- Cerco il txn -----
                sDirRep = RalneVo.ClassLibraries.TpaIni.GetDirReport();
                Funzioni.AggiungeSep(ref sDirRep);

                // Only the bare file name of the program is kept and given the .Txn extension. For
                // example "Lists\P1.pgl" becomes the report directory followed by "P1.Txn".
                sFileTxn = sDirRep + Path.GetFileNameWithoutExtension(sNomePGL) + ".Txn";
                if (!File.Exists(sFileTxn))
                {
                    MessageBox.Show(messaggio + sFileTxn, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion

                int nTime = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);

                // Rows are counted from 1, so a zero or negative target opens no file and leaves
                // every output except bSolcoFinestra5 as the caller passed it.
                if (nRigaSimul3D > 0)
                {
                    // FileShare.ReadWrite lets this read succeed while another handle has the
                    // report open for writing.
                    fs = File.Open(sFileTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    sr = new StreamReader(fs);

                    // nRiga is the 1-based number of the line just read. It is incremented at the
                    // end of every iteration, the target row included.
                    int nRiga = 1;

                    if (BeamMainForm1._edt.AG_bPaginaListe | BeamMainForm1._edt.AG_bPaginaSimul3D | bPannello)
                    {
                        // bPretaglio is reset only when the scan actually runs. It is set again
                        // when a recorded piece id is at most two characters long after padding.
                        bPretaglio = false;

                        // Becomes true at the first type 40 row after the target. From the next
                        // line on, a type 20 row ends this loop and a type 30 row marks a further
                        // cut.
                        bool bTrovatoNellaRiga = false;

                        while (true)
                        {
                            string sSubCandidates = sr.ReadLine();

                            // At end of file the loop ends. If the target row was never reached,
                            // bCaricoPezzo stays false and the second loop is skipped.
                            if (sSubCandidates == null)
                                break;

                            // Fields are read by position up to index 19. A line with fewer fields
                            // throws IndexOutOfRangeException, which the catch below logs, leaving
                            // the outputs only partly updated.
                            string[] dati4 = sSubCandidates.Split(';');

                            if (bCaricoPezzo)
                            {
                                #region Cerco il taglio successivo
                                // This test sits before the type 40 handling. The type 40 row that
                                // sets the flag is therefore not tested itself, and the test
                                // applies from the following line.
                                if (bTrovatoNellaRiga)
                                {
                                    if (dati4[0] == "20")
                                    {
                                        // Breaking here leaves the reader just after this type 20
                                        // row, and the second loop continues reading from that
                                        // point.
                                        break;
                                    }

                                    if (dati4[0] == "30")
                                    {
                                        sInizio = dati4[4];

                                        if (sInizio != "")
                                            nPosSpin = Convert.ToInt32(sInizio);

                                        // nPosSpin keeps its earlier value when field 4 is empty.
                                        if ((nPosSpin == 1) || (nPosSpin == 2))
                                        {

                                            // bSolcoFinestra5 needs the value 1 or 2 in field 4 of
                                            // both the target row and this later type 30 row.
                                            if (bSolcoFinestra) bSolcoFinestra5 = true;
                                        }
                                        bAlmenoUnAltroTaglio = true;
                                        bTrovatoNellaRiga = true;

                                        // The partial unload list is emptied at every further cut,
                                        // so afterwards it holds only the pieces of the type 40
                                        // rows that follow the latest such type 30 row.
                                        if (aPezziScaricatiParziali == null)
                                            aPezziScaricatiParziali = new ArrayList();
                                        aPezziScaricatiParziali.Clear();
                                    }
                                }
                                #endregion

                                #region Cerco il tipo 40
                                // Type 40 rows are handled whether or not bTrovatoNellaRiga is
                                // already set, so every type 40 row after the target is processed
                                // until the loop ends.
                                if (dati4[0] == "40")
                                {
                                    #region ----- Numero pezzo finito -----
                                    sInizio = dati4[1];
                                    if (sInizio != "")
                                        nPezzoFinito = Convert.ToInt32(sInizio);
                                    #endregion

                                    #region ----- Tipo di taglio -----
                                    // An empty field 15 leaves sPezzoTg empty. Its length 0 is
                                    // even, so no piece is recorded for this row.
                                    sInizio = dati4[15]; //PannelloDaSx
                                    string sPezzoTg = "";
                                    if (sInizio != "") sPezzoTg = sInizio;

                                    int nTipoTaglio = 0;
                                    sInizio = dati4[2];
                                    if (sInizio != "")
                                        nTipoTaglio = Convert.ToInt32(sInizio);

                                    if (nTipoTaglio == 1) // Ho un taglio di tipo eliminazione
                                    {
                                        bEliminaTaglio = true;
                                    }
                                    #endregion

                                    sInizio = dati4[17]; //dimOutSx
                                    if (sInizio != "") sdDimX5 = sInizio;

                                    sInizio = dati4[19]; //dimOutDx
                                    if (sInizio != "") sdDimY5 = sInizio;

                                    // dTaglio takes field 19 of this row or, when that field is
                                    // empty, the last non-empty field 19 seen in an earlier type
                                    // 40 row.
                                    if (sdDimY5 != "") dTaglio = Convert.ToDouble(sdDimY5);

                                    if (nTipoTaglio == 0)
                                    {

                                        // Only ids of odd length are recorded, and one leading '0'
                                        // makes their length even. "5" becomes "05", which has at
                                        // most two characters and so sets bPretaglio. "123"
                                        // becomes "0123". Ids of even length are skipped.
                                        if (sPezzoTg.Length % 2 > 0)
                                        {
                                            // Each recorded piece overwrites sIDPezzo2, so it ends
                                            // up holding the last piece recorded.
                                            sIDPezzo2 = sPezzoTg;
                                            sIDPezzo2 = sIDPezzo2.PadLeft(sIDPezzo2.Length + 1, '0');

                                            if (sIDPezzo2.Length <= 2)
                                            {
                                                bPretaglio = true;
                                            }

                                            // The piece with its finished number is added both to
                                            // the full unload list and to the partial list of the
                                            // current cut.
                                            stPezzoTagliato pezzoTagliato;
                                            pezzoTagliato = new stPezzoTagliato();
                                            pezzoTagliato.Resetta();
                                            pezzoTagliato.AG_sPezzo = sIDPezzo2;
                                            pezzoTagliato.AG_nFinito = nPezzoFinito;
                                            
                                            if (aPezziScaricati == null)
                                                aPezziScaricati = new ArrayList();
                                            aPezziScaricati.Add(pezzoTagliato);

                                            if (aPezziScaricatiParziali == null)
                                                aPezziScaricatiParziali = new ArrayList();
                                            aPezziScaricatiParziali.Add(pezzoTagliato);
                                        }
                                    }
                                    else
                                    {
                                        // Any cut type other than 0 lands here, not only the value
                                        // 1 that sets bEliminaTaglio.
                                        if (sPezzoTg.Length % 2 > 0)
                                        {
                                            sPezzoTg = sPezzoTg.PadLeft(sPezzoTg.Length + 1, '0');

                                            // Only when bRifilo is set does an eliminated piece
                                            // become sIDPezzo2.
                                            if (bRifilo)
                                                sIDPezzo2 = sPezzoTg;

                                            if (sPezzoTg.Length <= 2)
                                            {
                                                bPretaglio = true;
                                            }

                                            // Eliminazione NON per rifilo

                                            stCatastePos pezzoEliminato;
                                            pezzoEliminato = new stCatastePos();
                                            pezzoEliminato.Resetta();
                                            pezzoEliminato.AG_sPezzo = sPezzoTg;
                                            pezzoEliminato.AG_dLung = Convert.ToDouble(sdDimX5);
                                            pezzoEliminato.AG_dAlt = Convert.ToDouble(sdDimY5);

                                            if (aPezziEliminati == null)
                                                aPezziEliminati = new ArrayList();
                                            aPezziEliminati.Add(pezzoEliminato);

                                            // With bRifilo set and no further cut seen yet, the
                                            // eliminated piece also counts as unloaded. This stops
                                            // once a later type 30 row, or the caller, has set
                                            // bAlmenoUnAltroTaglio.
                                            if (bRifilo && !bAlmenoUnAltroTaglio)
                                            {
                                                // Eliminazione per rifilo

                                                stPezzoTagliato pezzoTagliato;
                                                pezzoTagliato = new stPezzoTagliato();
                                                pezzoTagliato.Resetta();
                                                pezzoTagliato.AG_sPezzo = sPezzoTg;
                                                pezzoTagliato.AG_nFinito = nPezzoFinito;

                                                if (aPezziScaricati == null)
                                                    aPezziScaricati = new ArrayList();
                                                aPezziScaricati.Add(pezzoTagliato);

                                                if (aPezziScaricatiParziali == null)
                                                    aPezziScaricatiParziali = new ArrayList();
                                                aPezziScaricatiParziali.Add(pezzoTagliato);
                                            }
                                        }
                                    }
                                    // From the next line on, the check at the top of this branch
                                    // applies.
                                    bTrovatoNellaRiga = true;
                                }
                                #endregion

                                #region Cerco il tipo 20 per avere l'informazione della dimy5 del prelievo
                                // A type 20 row can reach this point only before the first type 40
                                // row after the target, because afterwards the check above breaks
                                // first. It is recorded as a picked piece.
                                if (dati4[0] == "20")
                                {
                                    sInizio = dati4[3];
                                    if (sInizio != "") sdFilaPezzo = sInizio;

                                    sInizio = dati4[15];
                                    if (sInizio != "") sIDPezzo = sInizio;
                                    // An empty field 15 keeps the previous sIDPezzo. Odd lengths
                                    // get one leading '0', for example "7" becomes "07".
                                    if (sIDPezzo.Length % 2 > 0) sIDPezzo = sIDPezzo.PadLeft(sIDPezzo.Length + 1, '0');

                                    sInizio = dati4[16];
                                    if (sInizio != "") sdPezzoSx = sInizio;

                                    sInizio = dati4[17]; //--TAGLIO DA PEZZO SOPRA
                                    if (sInizio != "")
                                    {
                                        System.Convert.ToDouble(sInizio);
                                        dInfoPrelievoDimX5 = System.Convert.ToDouble(sInizio);
                                    }

                                    sInizio = dati4[19];
                                    if (sInizio != "") dInfoPrelievoDimY5 = System.Convert.ToDouble(sInizio);

                                    stPezzoTagliato pezzoTagliato;
                                    pezzoTagliato = new stPezzoTagliato();
                                    pezzoTagliato.Resetta();
                                    pezzoTagliato.AG_sPezzo = sIDPezzo;
                                    // Field 3 must be numeric. If it is empty and no earlier row
                                    // supplied it, the empty string throws FormatException and the
                                    // catch ends the scan.
                                    pezzoTagliato.AG_nFila = System.Convert.ToInt32(sdFilaPezzo);
                                    pezzoTagliato.AG_sPezzoSx = sdPezzoSx;
                                    if (aPezziPrelevati == null)
                                        aPezziPrelevati = new ArrayList();
                                    aPezziPrelevati.Add(pezzoTagliato);
                                }
                                #endregion
                            }
                            else if (nRiga != nRigaSimul3D)
                            {
                                #region Cerco il tipo 30
                                // Before the target row, type 30 rows only update the tracked
                                // position, the field 18 value and the ii_sol count.
                                if (dati4[0] == "30")
                                {
                                    sInizio = dati4[4];
                                    if (sInizio != "") nPosSpin = Convert.ToInt32(sInizio);

                                    sInizio = dati4[18];
                                    if (sInizio != "")
                                        dTaglioDimYRifilo = Convert.ToDouble(sInizio);

                                    sInizio = dati4[19];
                                    if (sInizio != "")
                                    {
                                        dPosYSpint = Convert.ToDouble(sInizio);

                                        // Field 19 is copied to dInfoPrelievoDimY5 only when
                                        // nPosSpin is neither 1 nor 2. For example nPosSpin 0 with
                                        // field 19 "850" gives 850.
                                        if ((nPosSpin != 1) && (nPosSpin != 2))
                                        {
                                            dInfoPrelievoDimY5 = dPosYSpint;
                                        }
                                    }

                                    // An empty field 18 keeps the earlier dTaglioDimYRifilo, so
                                    // the comparison repeats the last non-empty value.
                                    if (Funzioni.Uguale(dTaglioDimYRifilo, 0, 0.001))
                                    {
                                        ii_sol++;
                                    }
                                }
                                #endregion

                                #region Cerco il tipo 50
                                // Clearing the picked list and ii_sol here means both describe
                                // only the rows after the last type 50 row before the target.
                                if (dati4[0] == "50")
                                {
                                    if (aPezziPrelevati != null)
                                        aPezziPrelevati.Clear();

                                    ii_sol = 0;
                                }
                                #endregion
                            }
                            else
                            {
                                #region Cerco il tipo 20 per avere l'informazione della dimy5 del prelievo
                                // The target row itself, when it is type 20, is added to the
                                // picked pieces before the block below marks the start of the
                                // post-target phase.
                                if (dati4[0] == "20")
                                {
                                    sInizio = dati4[3];
                                    if (sInizio != "") sdFilaPezzo = sInizio;

                                    sInizio = dati4[15];
                                    if (sInizio != "") sIDPezzo = sInizio;
                                    if (sIDPezzo.Length % 2 > 0) sIDPezzo = sIDPezzo.PadLeft(sIDPezzo.Length + 1, '0');

                                    sInizio = dati4[16];
                                    if (sInizio != "") sdPezzoSx = sInizio;

                                    sInizio = dati4[17]; //--TAGLIO DA PEZZO SOPRA
                                    if (sInizio != "")
                                    {
                                        System.Convert.ToDouble(sInizio);
                                        dInfoPrelievoDimX5 = System.Convert.ToDouble(sInizio);
                                    }

                                    sInizio = dati4[19];
                                    if (sInizio != "") dInfoPrelievoDimY5 = System.Convert.ToDouble(sInizio);

                                    stPezzoTagliato pezzoTagliato;
                                    pezzoTagliato = new stPezzoTagliato();
                                    pezzoTagliato.Resetta();
                                    pezzoTagliato.AG_sPezzo = sIDPezzo;
                                    pezzoTagliato.AG_nFila = System.Convert.ToInt32(sdFilaPezzo);
                                    pezzoTagliato.AG_sPezzoSx = sdPezzoSx;
                                    if (aPezziPrelevati == null)
                                        aPezziPrelevati = new ArrayList();
                                    aPezziPrelevati.Add(pezzoTagliato);
                                }
                                #endregion
                            }

                            #region Vedo se sono in spinotaggio o sono in pre o post taglio
                            // This block runs for the same line after the branch above has handled
                            // it.
                            if (nRiga == nRigaSimul3D)
                            {
                                #region Determinazione tipo di taglio
                                if (dati4[0] == "30")
                                {
                                    sInizio = dati4[18];
                                    if (sInizio != "")
                                        dTaglioDimYRifilo = System.Convert.ToDouble(sInizio);

                                    // bCatastaIniziale ends up true only when ii_sol is 0 and
                                    // field 18 compares equal to 0 within 0.001. For example,
                                    // ii_sol 1 gives false, ii_sol 0 with "12.5" gives false, and
                                    // ii_sol 0 with "0" gives true. A target row that is not type
                                    // 30 leaves the caller's value.
                                    bCatastaIniziale = true;
                                    if (ii_sol > 0)
                                    {
                                        bCatastaIniziale = false;
                                    }
                                    else
                                    {
                                        if (!Funzioni.Uguale(dTaglioDimYRifilo, 0, 0.001))
                                        {
                                            bCatastaIniziale = false;
                                        }
                                    }

                                    sInizio = dati4[4];
                                    if (sInizio != "") nPosSpin = Convert.ToInt32(sInizio);
                                    if ((nPosSpin == 1) || (nPosSpin == 2))
                                    {
                                        bSolcoFinestra = true;
                                    }
                                }
                                #endregion

                                // This is set for any record code on the target row, not only type
                                // 30.
                                bCaricoPezzo = true;
                            }
                            #endregion

                            nRiga++;
                        }

                        // This loop continues right after the type 20 row that ended the first
                        // loop. If the first loop hit end of file, ReadLine returns null at once.
                        if (bCaricoPezzo)
                        {
                            // The id keeps its value across type 40 rows whose field 15 is empty.
                            // Once padded it has even length, so it is not recorded again.
                            string sIDPezzoSx = "";

                            while (true)
                            {
                                string sSubCandidates = sr.ReadLine();

                                if (sSubCandidates == null)
                                    break;

                                string[] dati4 = sSubCandidates.Split(';');

                                if (dati4[0] == "20")
                                {
                                    // This loop continues only through type 40 and type 50 rows. A
                                    // type 20 row, a type 30 row or any other code stops it.
                                    break;
                                }
                                else if (dati4[0] == "40")
                                {
                                    sInizio = dati4[1];
                                    // Once the first loop has set bPretaglio, nPezzoFinito keeps
                                    // the number found there.
                                    if (sInizio != "" && !bPretaglio) nPezzoFinito = Convert.ToInt32(sInizio);

                                    sInizio = dati4[15]; //PannelloDaSx
                                    if (sInizio != "") sIDPezzoSx = sInizio;

                                    int nTipoTaglio = 0;
                                    sInizio = dati4[2];
                                    if (sInizio != "")
                                        nTipoTaglio = Convert.ToInt32(sInizio);

                                    if (nTipoTaglio == 1) // Ho un taglio di tipo eliminazione
                                    {
                                        bEliminaTaglio = true;
                                    }

                                    sInizio = dati4[17]; //dimOutSx
                                    if (sInizio != "") sdDimX5 = sInizio;

                                    sInizio = dati4[19]; //dimOutDx
                                    if (sInizio != "") sdDimY5 = sInizio;

                                    if (nTipoTaglio == 0)
                                    {
                                        if (sIDPezzoSx.Length % 2 > 0)
                                        {
                                            sIDPezzoSx = sIDPezzoSx.PadLeft(sIDPezzoSx.Length + 1, '0');

                                            stPezzoTagliato pezzoTagliato;
                                            pezzoTagliato = new stPezzoTagliato();
                                            pezzoTagliato.Resetta();
                                            pezzoTagliato.AG_sPezzo = sIDPezzoSx;
                                            pezzoTagliato.AG_nFinito = nPezzoFinito;

                                            if (aPezziScaricati == null)
                                                aPezziScaricati = new ArrayList();
                                            aPezziScaricati.Add(pezzoTagliato);
                                        }
                                    }
                                    else
                                    {
                                        if (sIDPezzoSx.Length % 2 > 0)
                                        {
                                            sIDPezzoSx = sIDPezzoSx.PadLeft(sIDPezzoSx.Length + 1, '0');

                                            // Eliminazione NON per rifilo

                                            stCatastePos pezzoEliminato;
                                            pezzoEliminato = new stCatastePos();
                                            pezzoEliminato.Resetta();
                                            pezzoEliminato.AG_sPezzo = sIDPezzoSx;
                                            pezzoEliminato.AG_dLung = Convert.ToDouble(sdDimX5);
                                            pezzoEliminato.AG_dAlt = Convert.ToDouble(sdDimY5);

                                            if (aPezziEliminati == null)
                                                aPezziEliminati = new ArrayList();
                                            aPezziEliminati.Add(pezzoEliminato);

                                            if (bRifilo && !bAlmenoUnAltroTaglio)
                                            {
                                                // Eliminazione per rifilo

                                                stPezzoTagliato pezzoTagliato;
                                                pezzoTagliato = new stPezzoTagliato();
                                                pezzoTagliato.Resetta();
                                                pezzoTagliato.AG_sPezzo = sIDPezzoSx;
                                                pezzoTagliato.AG_nFinito = nPezzoFinito;

                                                if (aPezziScaricati == null)
                                                    aPezziScaricati = new ArrayList();
                                                aPezziScaricati.Add(pezzoTagliato);
                                            }
                                        }
                                    }

                                    // For every type 0 row outside a pretaglio, sIDPezzo2 takes
                                    // the id, including an even-length id that was not recorded
                                    // above.
                                    if (!bPretaglio && nTipoTaglio == 0)
                                        sIDPezzo2 = sIDPezzoSx;
                                }
                                else if (dati4[0] == "50")
                                {
                                    // An empty field 19 keeps the caller's dQuotaEspulsione, but
                                    // bEspulsione is set regardless.
                                    sInizio = dati4[19]; //dimOutDx
                                    if (sInizio != "") dQuotaEspulsione = Convert.ToDouble(sInizio);

                                    bEspulsione = true;
                                }
                                else if (dati4[0] == "30")
                                {
                                    // A cut after the unload rows is reported through
                                    // bAlmenoUnAltroTaglio, and the scan stops there.
                                    bAlmenoUnAltroTaglio = true;
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                // This return still runs the finally block that closes the file.
                return;
            }
            catch (Exception exception)
            {
                // Any exception is logged with its message and stack trace and is not rethrown.
                // The ref outputs keep whatever values they had reached.
                Funzioni.ScriveDebug("CercaScaricoMatricePezzo3D", 1, 0, exception.Message.ToString() + exception.StackTrace.ToString(),
                    "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
            finally
            {
                // The reader is closed first, then the underlying stream.
                if (sr != null)
                    sr.Close();
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Funzione di controllo per la ricerca dei carichi per la funzione Simul 3D
        /// </summary>
        public void CercaCaricoMatricePezzo3D(bool bAvanti, int nRigaSimul3D, int nRigaCutsMan, ref string sIDPezzo, ref string sIDPezzo2, ref int nPezzoFinito,
                                               ref double dInfoPrelievoDimY5, ref bool bEspulsione, ref double dQuotaEspulsione,
                                                ref ArrayList aPezziPrelevati, ref bool bSovrapposti, ref bool bAffiancati, ref int nSovrapposti, ref int nAffiancati)
        {
            // Gestione delle risorse
            string RM;
            // Skips every row up to and including the target row, then collects the unbroken run
            // of type 20 rows that follows it, together with the side-by-side and stacked counts
            // of that run.
            Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out RM);

            string messaggio = RM;

            string sdFilaPezzo = "";
            string sdPezzoSx = "";

            // Set at the end of the target row's iteration, so collection starts with the line
            // after the target row.
            bool bCaricoMatrice3D = false;

            FileStream fs = null;
            StreamReader sr = null;
            string sInizio = "";
            bool bPannello = false;

            try
            {
                string sNomePGL = "";
                string sDirRep = "";
                string sFileTxn = "";

                #region ----- Leggo la lista ------
                if (BeamMainForm1._listsManager != null)
                {

                    ListUserCtrl activeList = BeamMainForm1._listsManager.GetActiveList();

                    if (activeList != null && activeList.programList != null)
                    {
                        if (activeList.programList.ListInStart && activeList.programList.ExecutionRow > 0) // partito in esecuzione
                        {
                            bPannello = true;
                            long lRiga = activeList.programList.ExecutionRow;

                            string sSubCandidates = "";

                            activeList.programList.GetRow(lRiga, ref sSubCandidates);

                            string[] dati4 = sSubCandidates.Split(';');

                            for (int i = 0; i < dati4.Length; i++)
                            {
                                if (dati4[i].IndexOf("#161=") >= 0)
                                {
                                    sNomePGL = dati4[i].Substring("#161=".Length);
                                    break;
                                }
                            }

                        }
                        else if (nRigaCutsMan > 0)
                        {
                            int ActiveRow = activeList.ActiveRow;

                            string sSubCandidates = "";

                            RalneVo.ProgList.v2.RowData RD = activeList.programList.GetActiveRow();
                            if (RD != null)
                            {
                                sSubCandidates = RD.GetRowData();
                            }
                            string[] dati4 = sSubCandidates.Split(';');

                            for (int i = 0; i < dati4.Length; i++)
                            {
                                if (dati4[i].IndexOf("#161=") >= 0)
                                {
                                    sNomePGL = dati4[i].Substring("#161=".Length);
                                    break;
                                }
                            }

                        }

                        // Same early exit as in the other methods: AG_bSimul3D is cleared when no
                        // program name is known, or when the list is idle and there is no manual
                        // row.
                        if (sNomePGL == "" || (!activeList.programList.ListInStart && nRigaCutsMan == 0))
                        {
                            AG_bSimul3D = false;
                            return;
                        }
                    }
                }
                #endregion

                #region ----- Cerco il txn -----
                sDirRep = RalneVo.ClassLibraries.TpaIni.GetDirReport();
                Funzioni.AggiungeSep(ref sDirRep);
                // A non-empty AG_sPannelloListe takes precedence over the program name from the
                // list row when naming the report. For example "Panel2.pgl" gives "Panel2.Txn".
                if (BeamMainForm1.AG_sPannelloListe != "")
                {
                    sFileTxn = sDirRep + Path.GetFileNameWithoutExtension(BeamMainForm1.AG_sPannelloListe) + ".Txn";
                }
                else
                {
                    sFileTxn = sDirRep + Path.GetFileNameWithoutExtension(sNomePGL) + ".Txn";
                }

                if (!File.Exists(sFileTxn))
                {
                    MessageBox.Show(messaggio + sFileTxn, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion

                int nTime = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);

                if (nRigaSimul3D > 0)
                {

                    fs = File.Open(sFileTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    sr = new StreamReader(fs);

                    int nRiga = 1;

                    if (BeamMainForm1._edt.AG_bPaginaListe | BeamMainForm1._edt.AG_bPaginaSimul3D | bPannello)
                    {
                        while (true)
                        {
                            string sSubCandidates = sr.ReadLine();

                            if (sSubCandidates == null)
                                break;

                            string[] dati4 = sSubCandidates.Split(';');

                            if (bCaricoMatrice3D)
                            {
                                #region Cerco il tipo 20 per avere l'informazione della dimy5 del prelievo
                                // The first row after the target that is not type 20 ends the
                                // scan, so only the type 20 rows directly following the target are
                                // collected.
                                if (dati4[0] != "20")
                                    break;

                                sInizio = dati4[3];
                                if (sInizio != "") sdFilaPezzo = sInizio;

                                sInizio = dati4[15];
                                if (sInizio != "") sIDPezzo = sInizio;
                                // Odd-length ids get one leading '0', for example "123" becomes
                                // "0123", and an empty field 15 keeps the previous id.
                                if (sIDPezzo.Length % 2 > 0) sIDPezzo = sIDPezzo.PadLeft(sIDPezzo.Length + 1, '0');

                                sInizio = dati4[16];
                                if (sInizio != "") sdPezzoSx = sInizio;

                                sInizio = dati4[17];
                                if (sInizio != "") System.Convert.ToDouble(sInizio);

                                sInizio = dati4[19];
                                // dInfoPrelievoDimY5 ends with the last non-empty field 19 of the
                                // collected run.
                                if (sInizio != "") dInfoPrelievoDimY5 = System.Convert.ToDouble(sInizio);

                                // Sovrapposizione/affiancamento

                                if (sdPezzoSx != "0")
                                {
                                    // Any field 16 value other than "0" sets bAffiancati. This
                                    // includes an empty field 16 on the first row, since sdPezzoSx
                                    // starts empty. nAffiancati grows by one only for such rows
                                    // whose field 3 is 0.
                                    if (System.Convert.ToInt32(sdFilaPezzo) == 0)
                                        nAffiancati = nAffiancati + 1;
                                    bAffiancati = true;
                                }

                                if (System.Convert.ToInt32(sdFilaPezzo) > 0)
                                {
                                    // nSovrapposti becomes the largest field 3 value plus 1 and is
                                    // never lowered. For example, field 3 values 1 then 2 give 2
                                    // then 3, starting from the caller's count.
                                    if (System.Convert.ToInt32(sdFilaPezzo) + 1 > nSovrapposti)
                                        nSovrapposti = System.Convert.ToInt32(sdFilaPezzo) + 1;

                                    bSovrapposti = true;
                                }

                                stPezzoTagliato pezzoTagliato;
                                pezzoTagliato = new stPezzoTagliato();
                                pezzoTagliato.Resetta();
                                pezzoTagliato.AG_sPezzo = sIDPezzo;
                                // Field 3 is converted again here. An empty value, with no earlier
                                // row to fall back on, throws FormatException and ends the scan
                                // through the catch.
                                pezzoTagliato.AG_nFila = System.Convert.ToInt32(sdFilaPezzo);
                                pezzoTagliato.AG_sPezzoSx = sdPezzoSx;

                                if (aPezziPrelevati == null)
                                    aPezziPrelevati = new ArrayList();
                                aPezziPrelevati.Add(pezzoTagliato);

                                #endregion

                            }

                            // The test comes after the processing above, so the target row itself
                            // is never collected.
                            if (nRiga == nRigaSimul3D)
                            {
                                bCaricoMatrice3D = true;
                            }

                            nRiga++;
                        }
                    }
                }
                // This return still runs the finally block, which closes the reader and the
                // stream.
                return;
            }
            catch (Exception exception)
            {
                Funzioni.ScriveDebug("CercaCaricoMatricePezzo3D", 1, 0, exception.Message.ToString() + exception.StackTrace.ToString(),
                    "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                if (fs != null)
                    fs.Close();
            }

            return;
        }


        /// <summary>
        /// Funzione di controllo per la ricerca del taglio precedente per la funzione Simul 3D
        /// </summary>
        public void CercaTaglioPrecedente(bool bAvanti, int nRigaSimul3D, int nRigaCutsMan, ref string sIDPezzo, ref string sIDPezzo2, ref int nPezzoFinito,
                                               ref double dInfoPrelievoDimY5, ref bool bEspulsione, ref double dQuotaEspulsione,
                                                ref ArrayList aPezziPrelevati, ref bool bSovrapposti, ref bool bAffiancati, ref int nSovrapposti, ref int nAffiancati, ref double dQuotaTaglioYSpintore, ref double dTaglioDimYRifilo)
        {
            // Gestione delle risorse
            string RM;
            // Returns the pusher Y position and field 18 value that are in effect just before the
            // target row, by replaying every earlier type 20 and type 30 row in order.
            Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out RM);

            string messaggio = RM;

            string sInizio = "";

            int nPosSpin = 0;
            // Becomes true on the target row, and the loop then breaks before that row is parsed,
            // so only rows before it count.
            bool bLaCosaCiRiguarda = false;

            FileStream fs = null;
            StreamReader sr = null;
            bool bPannello = false;

            try
            {
                string sNomePGL = "";
                string sDirRep = "";
                string sFileTxn = "";

                #region ----- Leggo la lista ------
                if (BeamMainForm1._listsManager != null)
                {

                    ListUserCtrl activeList = BeamMainForm1._listsManager.GetActiveList();

                    if (activeList != null && activeList.programList != null)
                    {
                        if (activeList.programList.ListInStart && activeList.programList.ExecutionRow > 0) // partito in esecuzione
                        {
                            bPannello = true;
                            long lRiga = activeList.programList.ExecutionRow;

                            string sSubCandidates = "";

                            activeList.programList.GetRow(lRiga, ref sSubCandidates);

                            string[] dati4 = sSubCandidates.Split(';');

                            for (int i = 0; i < dati4.Length; i++)
                            {
                                if (dati4[i].IndexOf("#161=") >= 0)
                                {
                                    sNomePGL = dati4[i].Substring("#161=".Length);
                                    break;
                                }
                            }

                        }
                        else if (nRigaCutsMan > 0)
                        {
                            int ActiveRow = activeList.ActiveRow;

                            string sSubCandidates = "";

                            RalneVo.ProgList.v2.RowData RD = activeList.programList.GetActiveRow();
                            if (RD != null)
                            {
                                sSubCandidates = RD.GetRowData();
                            }
                            string[] dati4 = sSubCandidates.Split(';');

                            for (int i = 0; i < dati4.Length; i++)
                            {
                                if (dati4[i].IndexOf("#161=") >= 0)
                                {
                                    sNomePGL = dati4[i].Substring("#161=".Length);
                                    break;
                                }
                            }

                        }

                        // Same early exit as above, clearing AG_bSimul3D when no program name is
                        // available.
                        if (sNomePGL == "" || (!activeList.programList.ListInStart && nRigaCutsMan == 0))
                        {
                            AG_bSimul3D = false;
                            return;
                        }
                    }
                }
                #endregion

                #region ----- Cerco il txn -----
                sDirRep = RalneVo.ClassLibraries.TpaIni.GetDirReport();
                Funzioni.AggiungeSep(ref sDirRep);
                // The report name comes from AG_sPannelloListe when it is set, otherwise from the
                // program name of the list row.
                if (BeamMainForm1.AG_sPannelloListe != "")
                {
                    sFileTxn = sDirRep + Path.GetFileNameWithoutExtension(BeamMainForm1.AG_sPannelloListe) + ".Txn";
                }
                else
                {
                    sFileTxn = sDirRep + Path.GetFileNameWithoutExtension(sNomePGL) + ".Txn";
                }
                if (!File.Exists(sFileTxn))
                {
                    MessageBox.Show(messaggio + sFileTxn, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion

                int nTime = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);

                if (nRigaSimul3D > 0)
                {
                    fs = File.Open(sFileTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    sr = new StreamReader(fs);

                    int nRiga = 1;

                    if (BeamMainForm1._edt.AG_bPaginaListe | BeamMainForm1._edt.AG_bPaginaSimul3D | bPannello)
                    {

                        while (true)
                        {
                            string sSubCandidates = sr.ReadLine();

                            if (sSubCandidates == null)
                                break;

                            string[] dati4 = sSubCandidates.Split(';');

                            // A target beyond the end of file lets every row be replayed before
                            // ReadLine returns null.
                            if (nRiga == nRigaSimul3D)
                            {
                                bLaCosaCiRiguarda = true;
                            }

                            if (bLaCosaCiRiguarda)
                                break;

                            if (dati4[0] == "20") //--pezzo prelevato
                            {
                                // Each type 20 row first resets the position to 0, so an empty
                                // field 19 gives 0 rather than keeping an earlier value.
                                dQuotaTaglioYSpintore = 0;
                                sInizio = dati4[19];
                                if (sInizio != "")
                                    dQuotaTaglioYSpintore = Convert.ToDouble(sInizio);
                            }
                            else if (dati4[0] == "30") //--Taglio
                            {
                                sInizio = dati4[4];
                                // nPosSpin starts at 0 and keeps its last non-empty field 4 value
                                // across rows.
                                if (sInizio != "") nPosSpin = Convert.ToInt32(sInizio);

                                sInizio = dati4[18];
                                if (sInizio != "")
                                    dTaglioDimYRifilo = Convert.ToDouble(sInizio);

                                // Field 19 of a type 30 row replaces the position only when
                                // nPosSpin is neither 1 nor 2. For example, rows 20 with "500" and
                                // then 30 with field 4 "1" and "900" leave 500.
                                if ((nPosSpin != 1) && (nPosSpin != 2))
                                {
                                    sInizio = dati4[19];
                                    if (sInizio != "")
                                        dQuotaTaglioYSpintore = Convert.ToDouble(sInizio);
                                }
                            }

                            // The counter advances only for rows before the target, since the
                            // target row breaks out first.
                            nRiga++;
                        }
                    }
                }
                return;
            }
            catch (Exception exception)
            {
                // Errors, such as a short line or a non-numeric field, are logged and swallowed,
                // and the outputs keep the values reached so far.
                Funzioni.ScriveDebug("CercaTaglioPrecedente", 1, 0, exception.Message.ToString() + exception.StackTrace.ToString(),
                    "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                if (fs != null)
                    fs.Close();
            }

            return;
        }





        /// <summary>
        /// Funzione di controllo per la ricerca dei carichi per la funzione Simul 3D
        /// </summary>
        public void CercaCaricoMatricePezzo3DAffSovra(bool bAvanti, int nRigaSimul3D, int nRigaCutsMan, ref string sIDPezzo, ref string sIDPezzo2, ref int nPezzoFinito,
                                               ref double dInfoPrelievoDimY5, ref bool bEspulsione, ref double dQuotaEspulsione,
                                                ref ArrayList aPezziPrelevati, ref bool bSovrapposti, ref bool bAffiancati, ref int nSovrapposti, ref int nAffiancati)
        {
            // Gestione delle risorse
            string RM;
            // Replays rows 1 through the target row inclusive and collects the type 20 rows that
            // come after the most recent type 50 row, together with their side-by-side and stacked
            // counts.
            Funzioni.RisorsaStringa(44, BeamMainForm1.AG_sLingua, out RM);

            string messaggio = RM;

            string sInizio = "";
            string sdFilaPezzo = "";
            string sdPezzoSx = "";

            FileStream fs = null;
            StreamReader sr = null;
            bool bPannello = false;

            try
            {
                string sNomePGL = "";
                string sDirRep = "";
                string sFileTxn = "";

                #region ----- Leggo la lista ------
                if (BeamMainForm1._listsManager != null)
                {

                    ListUserCtrl activeList = BeamMainForm1._listsManager.GetActiveList();

                    if (activeList != null && activeList.programList != null)
                    {
                        if (activeList.programList.ListInStart && activeList.programList.ExecutionRow > 0) // partito in esecuzione
                        {
                            bPannello = true;
                            long lRiga = activeList.programList.ExecutionRow;

                            string sSubCandidates = "";

                            activeList.programList.GetRow(lRiga, ref sSubCandidates);

                            string[] dati4 = sSubCandidates.Split(';');

                            for (int i = 0; i < dati4.Length; i++)
                            {
                                if (dati4[i].IndexOf("#161=") >= 0)
                                {
                                    sNomePGL = dati4[i].Substring("#161=".Length);
                                    break;
                                }
                            }

                        }
                        else if (nRigaCutsMan > 0)
                        {
                            int ActiveRow = activeList.ActiveRow;

                            string sSubCandidates = "";

                            RalneVo.ProgList.v2.RowData RD = activeList.programList.GetActiveRow();
                            if (RD != null)
                            {
                                sSubCandidates = RD.GetRowData();
                            }
                            string[] dati4 = sSubCandidates.Split(';');

                            for (int i = 0; i < dati4.Length; i++)
                            {
                                if (dati4[i].IndexOf("#161=") >= 0)
                                {
                                    sNomePGL = dati4[i].Substring("#161=".Length);
                                    break;
                                }
                            }

                        }

                        if (sNomePGL == "" || (!activeList.programList.ListInStart && nRigaCutsMan == 0))
                        {
                            AG_bSimul3D = false;
                            return;
                        }
                    }
                }
                #endregion

                #region ----- Cerco il txn -----
                sDirRep = RalneVo.ClassLibraries.TpaIni.GetDirReport();
                Funzioni.AggiungeSep(ref sDirRep);
                if (BeamMainForm1.AG_sPannelloListe != "")
                {
                    sFileTxn = sDirRep + Path.GetFileNameWithoutExtension(BeamMainForm1.AG_sPannelloListe) + ".Txn";
                }
                else
                {
                    sFileTxn = sDirRep + Path.GetFileNameWithoutExtension(sNomePGL) + ".Txn";
                }

                if (!File.Exists(sFileTxn))
                {
                    MessageBox.Show(messaggio + sFileTxn, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                #endregion

                int nTime = Convert.ToInt32(BeamMainForm1.AG_sStepSimulazione);

                if (nRigaSimul3D > 0)
                {
                    fs = File.Open(sFileTxn, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    sr = new StreamReader(fs);

                    int nRiga = 1;

                    if (BeamMainForm1._edt.AG_bPaginaListe | BeamMainForm1._edt.AG_bPaginaSimul3D | bPannello)
                    {
                        while (true)
                        {
                            string sSubCandidates = sr.ReadLine();

                            if (sSubCandidates == null)
                                break;

                            string[] dati4 = sSubCandidates.Split(';');

                            #region Cerco il tipo 20 per avere l'informazione della dimy5 del prelievo
                            // Every type 20 row up to the target is collected with the same
                            // padding and counting rules as the collection after the target in the
                            // method above.
                            if (dati4[0] == "20")
                            {
                                sInizio = dati4[3];
                                if (sInizio != "") sdFilaPezzo = sInizio;

                                sInizio = dati4[15];
                                if (sInizio != "") sIDPezzo = sInizio;
                                if (sIDPezzo.Length % 2 > 0) sIDPezzo = sIDPezzo.PadLeft(sIDPezzo.Length + 1, '0');

                                sInizio = dati4[16];
                                if (sInizio != "") sdPezzoSx = sInizio;

                                sInizio = dati4[17];
                                if (sInizio != "") System.Convert.ToDouble(sInizio);

                                sInizio = dati4[19];
                                if (sInizio != "") dInfoPrelievoDimY5 = System.Convert.ToDouble(sInizio);

                                // Sovrapposizione/affiancamento

                                if (sdPezzoSx != "0")
                                {
                                    // nAffiancati grows only for rows whose field 16 is not "0"
                                    // and whose field 3 is 0. Any field 16 other than "0" sets
                                    // bAffiancati.
                                    if (System.Convert.ToInt32(sdFilaPezzo) == 0)
                                        nAffiancati = nAffiancati + 1;
                                    bAffiancati = true;
                                }

                                if (System.Convert.ToInt32(sdFilaPezzo) > 0)
                                {
                                    // Keeps the largest field 3 plus 1. For example, a row with
                                    // field 3 equal to 2 raises a count of 0 to 3.
                                    if (System.Convert.ToInt32(sdFilaPezzo) + 1 > nSovrapposti)
                                        nSovrapposti = System.Convert.ToInt32(sdFilaPezzo) + 1;

                                    bSovrapposti = true;
                                }
                                stPezzoTagliato pezzoTagliato;
                                pezzoTagliato = new stPezzoTagliato();
                                pezzoTagliato.Resetta();
                                pezzoTagliato.AG_sPezzo = sIDPezzo;
                                pezzoTagliato.AG_nFila = System.Convert.ToInt32(sdFilaPezzo);
                                pezzoTagliato.AG_sPezzoSx = sdPezzoSx;
                                if (aPezziPrelevati == null)
                                    aPezziPrelevati = new ArrayList();
                                aPezziPrelevati.Add(pezzoTagliato);
                            }
                            #endregion
                            else if (dati4[0] == "50")
                            {
                                // A type 50 row discards everything collected so far. For example,
                                // with rows 20, 50, 20, 20 and target 4, two pieces remain with
                                // counts rebuilt from those two rows.
                                bAffiancati = false;
                                bSovrapposti = false;
                                nAffiancati = 0;
                                nSovrapposti = 0;
                                if (aPezziPrelevati != null)
                                    aPezziPrelevati.Clear();
                            }

                            // The break comes after the target row has been processed, so a type
                            // 20 target row is included. This differs from
                            // CercaCaricoMatricePezzo3D, which starts collecting after the target
                            // row.
                            if (nRiga == nRigaSimul3D)
                            {
                                break;
                            }

                            nRiga++;
                        }
                    }
                }
                return;
            }
            catch (Exception exception)
            {
                // Exceptions are logged with message and stack trace and not rethrown, so the
                // caller sees the partial counts and list.
                Funzioni.ScriveDebug("CercaCaricoMatricePezzo3D", 1, 0, exception.Message.ToString() + exception.StackTrace.ToString(),
                    "", "", 0, BeamMainForm1.AG_sLingua, false);
            }
            finally
            {
                // Closing in the finally block releases the file on both the normal return and the
                // error path.
                if (sr != null)
                    sr.Close();
                if (fs != null)
                    fs.Close();
            }

            return;
        }

    }
}
