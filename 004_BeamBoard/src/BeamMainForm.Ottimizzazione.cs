/*
 * Runs one optimization of a CSV part list through the external optimizer started as COWIN.EXE,
 * then loads its results into the editor. It first prepares the optimizer's INI and macro files,
 * saves the part list with SalvaListaOttim, and rewrites ImportCSV.MCO into TPA_START.MCO. It then
 * stops any running COWIN process, clears stale outputs, launches the optimizer and polls for a
 * .Txt file that marks the end of the run. Each result XML is read with _edt.LeggePannelloXml, its
 * repetitions are recomputed, it is saved again and a cut sequence is built from it. If reading
 * fails with certain error codes, clamp or blade offsets are computed, the list is saved again
 * with SalvaListaOttimPinze, and the optimizer is relaunched, at most twice.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using System.IO.Ports;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices.ComTypes;
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Program = BeamBoard.Program;

namespace BeamBoard {
    partial class BeamMainForm {
        /// <summary>
        /// Works on form-wide state: the AG_* settings and flags, the _optimize grids, the _edt
        /// editor and AG_Cutter. It returns nothing. Callers see the outcome through files on disk,
        /// the editor state and the message boxes. bRisultato only decides whether the closing
        /// summary messages are shown.
        /// </summary>
        public void Ottimizzazione(string sFileCsv, bool bRisultato) {
            try {
                string sTmp = "";

                // Each ScriveDebug call tagged "Ottimizzazione-" carries a step number as its
                // second argument, from 4 to 23 along the main path, so a debug log shows how far
                // a run got before it stopped.
                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 4, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                // Stays true for the whole run. Each exit path clears it together with the six
                // AG_bOttimizzazioneArdisRipet* flags: the key check failure, the list save
                // failures, the normal end and the catch block.
                AG_bOttimizzazioneArdis = true;

                //Legge dove Cutterboard sta installando i file relativi ad Ardis
                string sDirDestSistemaCutR41 = RalneVo.ClassLibraries.TpaIni.GetDirSystem();
                Funzioni.AggiungeSep(ref sDirDestSistemaCutR41);

                // Keeps the base system folder before "ArdisV" may be appended below. COWIN.INI,
                // CO.INI and TPA_Run_PostProcessor.MCO are always taken from this base folder.
                // Default.R41, ImportCSV.MCO and TPA_MACH.MCH come from sDirDestSistemaCutR41,
                // which in stand-up mode is the ArdisV subfolder.
                string sDirDestSistemaArdis = sDirDestSistemaCutR41;
                // With AG_bBeamBoardStandUp set, a system folder such as "…\System\" becomes
                // "…\System\ArdisV\" for the R41, import macro and machine files only.
                if(Program.AG_bBeamBoardStandUp) {
                    sDirDestSistemaCutR41 += "ArdisV";
                    Funzioni.AggiungeSep(ref sDirDestSistemaCutR41);
                }

                // Per-user COWIN.INI under the roaming application data folder, plus a COWIN5.INI
                // path in the same folder. The INI is rewritten into COWIN5.INI and then copied
                // back over COWIN.INI.
                string strDirRifTemp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                Funzioni.AggiungeSep(ref strDirRifTemp);
                strDirRifTemp += "Ardis\\COWIN.INI";

                string strDirRifTemp2 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                Funzioni.AggiungeSep(ref strDirRifTemp2);
                strDirRifTemp2 += "Ardis\\COWIN5.INI";

                // State flags for the line-by-line rewrite below. Each becomes true on a section
                // header and false again once that section's key line has been handled.
                bool bPreferencesTrovato = false;
                bool bSettingsTrovato = false;

                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 5, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                // Attualizzo il file COWIN.INI di ARDIS PER FARGLI UTILIZZARE LA LINGUA E LE ALTRE INFO UTILI
                if(File.Exists(strDirRifTemp)) {
                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 6, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    sTmp = "";
                    // Copies the INI line by line with two substitutions. After a [PREFERENCES]
                    // header, the next line containing "Wizard=" becomes a bare "Wizard=". After a
                    // [SETTINGS] header, the next "Lang=" line with an empty value becomes
                    // "Lang=ENG".
                    using(StreamReader reader = new StreamReader(strDirRifTemp)) {
                        using(StreamWriter writer = new StreamWriter(strDirRifTemp2)) {
                            while((sTmp = reader.ReadLine()) != null) {
                                if(sTmp.Trim() != "") {
                                    // While a flag waits for its key, headers are not tested, so a
                                    // [SETTINGS] header met before Wizard= is found is copied
                                    // without being noticed. The flag also survives across later
                                    // sections until the key line appears.
                                    if(bPreferencesTrovato) {
                                        if(sTmp.IndexOf("Wizard=") >= 0) {
                                            writer.WriteLine("Wizard=");
                                            bPreferencesTrovato = false;
                                        } else {
                                            writer.WriteLine(sTmp);
                                        }
                                    } else if(bSettingsTrovato) {
                                        // Only the text after "Lang=" is checked. "Lang=   " is
                                        // written as "Lang=ENG", while "Lang=ITA" is copied
                                        // unchanged. Either way the flag is cleared, so a later
                                        // Lang= line is left alone.
                                        if(sTmp.IndexOf("Lang=") >= 0) {
                                            int pos = sTmp.IndexOf("Lang=");
                                            if(sTmp.Substring(pos + "Lang=".Length).Trim() == "") {
                                                writer.WriteLine("Lang=ENG");
                                            } else {
                                                writer.WriteLine(sTmp);
                                            }
                                            bSettingsTrovato = false;
                                        } else {
                                            writer.WriteLine(sTmp);
                                        }
                                    } else {
                                        // Header matching ignores case ("[settings]" also
                                        // matches), but the key searches for "Wizard=" and "Lang="
                                        // are case-sensitive.
                                        if(sTmp.ToUpperInvariant().IndexOf("[PREFERENCES]") >= 0) bPreferencesTrovato = true;
                                        if(sTmp.ToUpperInvariant().IndexOf("[SETTINGS]") >= 0) bSettingsTrovato = true;
                                        writer.WriteLine(sTmp);
                                    }
                                } else {
                                    // Whitespace-only lines are written as truly empty lines, so
                                    // indentation on blank lines is not kept.
                                    writer.WriteLine("");
                                }
                            }
                        }
                    }
                    // Runs after both using blocks have closed the files. File.Copy without the
                    // overwrite flag throws if the target exists, so the original is deleted first
                    // and the temporary copy is then removed.
                    if(File.Exists(strDirRifTemp2)) {
                        if(File.Exists(strDirRifTemp)) File.Delete(strDirRifTemp);
                        File.Copy(strDirRifTemp2, strDirRifTemp);
                        File.Delete(strDirRifTemp2);
                    }
                } else {
                    // The user has no COWIN.INI yet, so the default one from the base system
                    // folder is copied in as it is. The language and wizard rewrite above only
                    // applies on a later run, once this copy exists.
                    if(File.Exists(sDirDestSistemaArdis + "COWIN.INI")) {
                        if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 7, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                        strDirRifTemp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        Funzioni.AggiungeSep(ref strDirRifTemp);
                        strDirRifTemp += "Ardis";
                        Funzioni.AggiungeSep(ref strDirRifTemp);
                        // The Ardis folder under application data may not exist on a fresh
                        // profile, and File.Copy does not create folders.
                        if(!System.IO.Directory.Exists(strDirRifTemp)) System.IO.Directory.CreateDirectory(strDirRifTemp);
                        File.Copy(sDirDestSistemaArdis + "COWIN.INI", strDirRifTemp + "COWIN.INI");
                    }
                }

                // Refreshes Default.R41 in AG_sDirArdis from the system folder (the ArdisV
                // subfolder in stand-up mode). Nothing is changed if the system copy is missing.
                if(File.Exists(sDirDestSistemaCutR41 + "Default.R41")) {
                    string sDirSistemaDefaultR41 = AG_sDirArdis;
                    Funzioni.AggiungeSep(ref sDirSistemaDefaultR41);
                    // Delete-then-copy is used because File.Copy without an overwrite flag throws
                    // when the destination exists. The same pattern recurs for every configuration
                    // file below.
                    if(File.Exists(sDirSistemaDefaultR41 + "Default.R41")) File.Delete(sDirSistemaDefaultR41 + "Default.R41");
                    File.Copy(sDirDestSistemaCutR41 + "Default.R41", sDirSistemaDefaultR41 + "Default.R41");
                }

                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 8, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                // Stops before any further file is touched if VerificaChiaveArdis returns false.
                // Resource string 342 is shown, and the run flags are cleared so later code does
                // not see a half-started optimization.
                if(!VerificaChiaveArdis()) {
                    Funzioni.RisorsaStringa(342, AG_sLingua, out sTmp);
                    MessageBox.Show(sTmp, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bOttimizzazioneArdisRipetDimX = false;
                    AG_bOttimizzazioneArdisRipetDimY = false;
                    AG_bOttimizzazioneArdisRipetDimY5 = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliX = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliX2 = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliY = false;
                    AG_bOttimizzazioneArdis = false;
                    return;
                }

                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 9, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                // The name without extension is reused throughout: in the window title, in the
                // export pattern "<name>_*.Xml", in the Data output files and in the .Xmlst list
                // name.
                string sNomeFile = sFileCsv;
                string sNomeFileModificaTitoloForm = Path.GetFileNameWithoutExtension(sNomeFile);
                // 2011/01/18 Aggiungo il testo DEMO se Demo o Ridotta
                string sStringCutterboard = "BeamBoard";
                if(Program.AG_bBeamBoardStandUp) sStringCutterboard = "BeamBoardV";
                // When AG_nChiave is 2, resource string 285 is added in parentheses, e.g.
                // "BeamBoard (text)" or "BeamBoardV (text)" in stand-up mode.
                if(Program.AG_nChiave == 2) {
                    Funzioni.RisorsaStringa(285, AG_sLingua, out sTmp);
                    sStringCutterboard = "BeamBoard (" + sTmp + ")";
                    if(Program.AG_bBeamBoardStandUp) sStringCutterboard = "BeamBoardV (" + sTmp + ")";
                }
                // 2011/01/18
                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 10, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                string sLsxFileName = "";
                // For sFileCsv "C:\Lists\Job1.csv" the title becomes "BeamBoard: Job1.Csv". The
                // ".Csv" suffix is fixed here whatever the real extension is.
                string sValoreModificaTitoloForm = sStringCutterboard + ": " + sNomeFileModificaTitoloForm + ".Csv";
                this.Text = sValoreModificaTitoloForm;
                // Saves the part list for the optimizer and returns its file name through
                // sLsxFileName. That name is later written into CO.INI after the "TITLE=PreCut"
                // entry, so this call must come before the CO.INI rewrite.
                if(!SalvaListaOttim(sNomeFile, ref sLsxFileName, false)) {
                    Funzioni.RisorsaStringa(337, AG_sLingua, out sTmp);
                    MessageBox.Show(sTmp, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AG_bOttimizzazioneArdisRipetDimX = false;
                    AG_bOttimizzazioneArdisRipetDimY = false;
                    AG_bOttimizzazioneArdisRipetDimY5 = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliX = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliX2 = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliY = false;
                    AG_bOttimizzazioneArdis = false;
                    return;
                }
                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 11, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                // Base folders for the optimizer's macros (AG_sDirArdis) and its configuration
                // (AG_sDirArdisConf). Both are used as prefixes for the file names below.
                string sDirSistemaArdis = AG_sDirArdis;
                Funzioni.AggiungeSep(ref sDirSistemaArdis);
                string sDirSistemaArdisConf = AG_sDirArdisConf;
                Funzioni.AggiungeSep(ref sDirSistemaArdisConf);

                // Imposta temporaneamente i file in grado di attivare l'operazione a comando  da Ardis
                if(File.Exists(sDirDestSistemaCutR41 + "ImportCSV.MCO")) {
                    if(File.Exists(sDirSistemaArdis + "ImportCSV.MCO")) File.Delete(sDirSistemaArdis + "ImportCSV.MCO");
                    File.Copy(sDirDestSistemaCutR41 + "ImportCSV.MCO", sDirSistemaArdis + "ImportCSV.MCO");
                }

                // The machine file is placed in the Data subfolder of the configuration folder,
                // not beside the macros.
                if(File.Exists(sDirDestSistemaCutR41 + "TPA_MACH.MCH")) {
                    string sDirSistemaArdisConfData = sDirSistemaArdisConf;
                    sDirSistemaArdisConfData += "Data";
                    Funzioni.AggiungeSep(ref sDirSistemaArdisConfData);
                    if(File.Exists(sDirSistemaArdisConfData + "TPA_MACH.MCH")) File.Delete(sDirSistemaArdisConfData + "TPA_MACH.MCH");
                    File.Copy(sDirDestSistemaCutR41 + "TPA_MACH.MCH", sDirSistemaArdisConfData + "TPA_MACH.MCH");
                }

                // Unlike ImportCSV.MCO, this macro always comes from the base system folder, even
                // in stand-up mode.
                if(File.Exists(sDirDestSistemaArdis + "TPA_Run_PostProcessor.MCO")) {
                    if(File.Exists(sDirSistemaArdis + "TPA_Run_PostProcessor.MCO")) File.Delete(sDirSistemaArdis + "TPA_Run_PostProcessor.MCO");
                    File.Copy(sDirDestSistemaArdis + "TPA_Run_PostProcessor.MCO", sDirSistemaArdis + "TPA_Run_PostProcessor.MCO");
                }

                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 12, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                // From here on sDirSistemaArdis holds the full path of ImportCSV.MCO rather than a
                // folder.
                sDirSistemaArdis += "ImportCSV.MCO";

                // Target of the rewritten macro. Its full path is passed to COWIN.EXE as the
                // /START argument, so it must be written before any launch.
                string sDirSistemaCutD = AG_sDirArdis;
                Funzioni.AggiungeSep(ref sDirSistemaCutD);
                sDirSistemaCutD += "TPA_START.MCO";

                string sDirSistemaCutPostProc = AG_sDirArdis;
                Funzioni.AggiungeSep(ref sDirSistemaCutPostProc);
                sDirSistemaCutPostProc += "TPA_Run_PostProcessor.MCO";

                // Number of result XMLs reported at the end. It stays 0 when ImportCSV.MCO is
                // missing, because the whole optimizer block is then skipped.
                int nNumProgrammi = 0;

                // Modifica il file ImportCSV.MCO e aggiunge come primo comando la stringa che avvia l'ottimizzazione
                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 13, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                // Everything from the macro rewrite to the read-back of results happens only
                // inside this block. Without ImportCSV.MCO the method goes straight to the final
                // list save and the summary.
                if(File.Exists(sDirSistemaArdis)) {
                    string sTmh = "";
                    using(StreamReader reader = new StreamReader(sDirSistemaArdis)) {
                        using(StreamWriter writer = new StreamWriter(sDirSistemaCutD)) {
                            while((sTmh = reader.ReadLine()) != null) {
                                if(sTmh.Trim() != "") {
                                    // The line holding "fDir =" is replaced by the CSV path in
                                    // quotes, e.g. fDir = "C:\Lists\Job1.csv", so the optimizer
                                    // imports this list.
                                    if(sTmh.IndexOf("fDir =") >= 0) {
                                        writer.WriteLine("fDir = \"" + sNomeFile + "\"");
                                    } else if(sTmh.IndexOf("SheetTrimMinUpper") >= 0) {
                                        string sDoubleMinUpper = AG_sRifiloSuperioreArdis;
                                        // 2009/09/15 - Se il rifilo non e' maggiore di 0.00 mm si lascia stare
                                        if(!(Convert.ToDouble(AG_sRifiloSuperioreArdis) < 0) && !Funzioni.Uguale(Convert.ToDouble(AG_sRifiloSuperioreArdis), 0, 0.001)) {
                                            double dTemp = Math.Round(Convert.ToDouble(AG_sRifiloSuperioreArdis), AG_nDecimaliDouble);
                                            sDoubleMinUpper = dTemp.ToString();
                                            writer.WriteLine("SET (STDName + \".STD\" ; \"SheetTrimMinUpper\"; " + sDoubleMinUpper + " ; STD_Linecounter)");
                                        }
                                    } else if(sTmh.IndexOf("SheetTrimMinLeft") >= 0) {
                                        // Same rule as the upper trim: a left trim of 0, within
                                        // 0.001 of it, or negative drops the template line instead
                                        // of writing a SET command.
                                        string sDoubleMinLeft = AG_sRifiloSinistroArdis;

                                        // 2010/05/28 - NEW : RIFILO SINISTRO/OVERHANG AUTOMATICO LAMA da materiale, utile SOLO su XT-OLD ma USATO
                                        if(_optimize.grdMaterial.Rows.Count > 2 || _optimize.grdMaterial.Rows[0].Cells[6].Value == null) {

                                        } else {
                                            string sOver = _optimize.grdMaterial.Rows[0].Cells[6].Value.ToString();
                                        }


                                        // 2009/09/15 - Se il rifilo non e' maggiore di 0.00 mm si lascia stare
                                        if(!(Convert.ToDouble(AG_sRifiloSinistroArdis) < 0) && !Funzioni.Uguale(Convert.ToDouble(AG_sRifiloSinistroArdis), 0, 0.001)) {
                                            // Rounding follows AG_nDecimaliDouble exactly as for
                                            // the upper trim, e.g. 3.14159 with 3 decimals gives
                                            // 3.142.
                                            double dTemp = Math.Round(Convert.ToDouble(AG_sRifiloSinistroArdis), AG_nDecimaliDouble);
                                            sDoubleMinLeft = dTemp.ToString();
                                            writer.WriteLine("SET (STDName + \".STD\" ; \"SheetTrimMinLeft\"; " + sDoubleMinLeft + " ; STD_Linecounter)");
                                        }
                                    } else {
                                        // Template lines that are not recognised are copied
                                        // unchanged, so the rest of the macro keeps its order.
                                        writer.WriteLine(sTmh);
                                    }
                                } else {
                                    writer.WriteLine("\n");
                                }
                            }
                        }
                    }

                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 14, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // Copia il file CO.INI in quella di Ardis
                    string sTmh1 = AG_sDirArdis;
                    Funzioni.AggiungeSep(ref sTmh1);
                    // The shipped CO.INI replaces the configured one on each run, before its
                    // PreCut entry is edited. If neither copy exists, the StreamReader below
                    // throws and the catch block handles it.
                    if(File.Exists(sDirDestSistemaArdis + "CO.INI")) {
                        if(File.Exists(sDirSistemaArdisConf + "CO.INI")) File.Delete(sDirSistemaArdisConf + "CO.INI");
                        File.Copy(sDirDestSistemaArdis + "CO.INI", sDirSistemaArdisConf + "CO.INI");
                    }

                    // Modifica il file con il percorso X il file di lista x la formattazione
                    string sDirValue = sDirSistemaArdisConf;
                    Funzioni.AggiungeSep(ref sDirValue);
                    sDirValue += "CO.INI";
                    // CO5.INI is a temporary target. It is copied back over CO.INI after the
                    // rewrite, the same way COWIN.INI is handled.
                    string sDirValue1 = sDirSistemaArdisConf;
                    Funzioni.AggiungeSep(ref sDirValue1);
                    sDirValue1 += "CO5.INI";
                    bool bTovato = false;
                    // After a line containing "TITLE=PreCut", the next line containing "VALUE="
                    // becomes "VALUE=" plus the list file name from SalvaListaOttim. Matching is
                    // case-sensitive, and each PreCut title updates just one VALUE line.
                    using(StreamReader reader = new StreamReader(sDirValue)) {
                        using(StreamWriter writer = new StreamWriter(sDirValue1)) {
                            while((sTmp = reader.ReadLine()) != null) {
                                if(sTmp.Trim() != "") {
                                    if(bTovato) {
                                        if(sTmp.IndexOf("VALUE=") >= 0) {
                                            writer.WriteLine("VALUE=" + sLsxFileName);
                                            bTovato = false;
                                        } else {
                                            writer.WriteLine(sTmp);
                                        }
                                    } else {
                                        // The title line is always copied. Only the flag changes,
                                        // so the replacement happens on a later line.
                                        if(sTmp.IndexOf("TITLE=PreCut") >= 0) bTovato = true;
                                        writer.WriteLine(sTmp);
                                    }
                                } else {
                                    writer.WriteLine("");
                                }
                            }
                        }
                    }
                    // Done outside the using blocks so that both files are closed before the
                    // delete and copy.
                    if(File.Exists(sDirValue1)) {
                        if(File.Exists(sDirValue)) File.Delete(sDirValue);
                        File.Copy(sDirValue1, sDirValue);
                        File.Delete(sDirValue1);
                    }

                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 15, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // Chiude cowin se gia presente
                    Process[] ELENCO_PROCESSI_COWIN = Process.GetProcessesByName("COWIN");

                    // Every running COWIN process is killed, newest index first, so the launch
                    // below starts from a fresh instance that reads the new INI and macro files.
                    if(ELENCO_PROCESSI_COWIN.Length >= 1) {
                        for(int i = ELENCO_PROCESSI_COWIN.Length - 1; i >= 0; i--) {
                            ELENCO_PROCESSI_COWIN[i].Kill();
                        }
                    }

                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 16, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // Removes *.tmp files from the folder above "Settings". For
                    // "C:\Opt\Settings\Macro\" the cut gives "C:\Opt\", and the upper-case search
                    // ignores case. A path that begins with "SETTINGS" (index 0) or has no such
                    // part is left whole.
                    string strDirRifTemp0 = AG_sDirArdis;
                    Funzioni.AggiungeSep(ref strDirRifTemp0);
                    int nIdx = strDirRifTemp0.ToUpperInvariant().IndexOf("SETTINGS");
                    if(nIdx > 0) strDirRifTemp0 = strDirRifTemp0.Substring(0, nIdx);
                    Funzioni.AggiungeSep(ref strDirRifTemp0);
                    DirectoryInfo _DirectoryInfo = new DirectoryInfo(strDirRifTemp0);
                    FileInfo[] _FileInfo = _DirectoryInfo.GetFiles("*.tmp");

                    foreach(FileInfo _I in _FileInfo) {
                        if(File.Exists(strDirRifTemp0 + _I.Name)) File.Delete(strDirRifTemp0 + _I.Name);
                    }

                    // Deletes export XMLs from an earlier run of the same list, e.g. "Job1_*.Xml".
                    // The read-back step can then assume every matching file came from this
                    // launch.
                    string strDirRifTemp1 = AG_sDirArdisExport;
                    Funzioni.AggiungeSep(ref strDirRifTemp1);
                    DirectoryInfo _DirectoryInfo1 = new DirectoryInfo(strDirRifTemp1);
                    FileInfo[] _FileInfo1 = _DirectoryInfo1.GetFiles(sNomeFileModificaTitoloForm + "_*.Xml");

                    foreach(FileInfo _I in _FileInfo1) {
                        if(File.Exists(strDirRifTemp1 + _I.Name)) File.Delete(strDirRifTemp1 + _I.Name);
                    }

                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 17, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // 2010/05/28
                    // Test se il file di OUTPUT gia esiste, cosa npossibile e che puo provocare errore
                    sDirSistemaArdisConf = AG_sDirArdisConf;
                    Funzioni.AggiungeSep(ref sDirSistemaArdisConf);
                    sDirSistemaArdisConf += "Data";
                    Funzioni.AggiungeSep(ref sDirSistemaArdisConf);
                    // The .Txt file in the Data folder is the completion signal polled after
                    // launch. Deleting it first, together with the .Std, .Stk and .R41 files of
                    // the same name, keeps an old output from ending the wait early.
                    string sDaEliminareTxt = sDirSistemaArdisConf + Path.GetFileNameWithoutExtension(sNomeFile) + ".Txt";
                    if(File.Exists(sDaEliminareTxt)) File.Delete(sDaEliminareTxt);
                    string sDaEliminareStd = sDirSistemaArdisConf + Path.GetFileNameWithoutExtension(sNomeFile) + ".Std";
                    if(File.Exists(sDaEliminareStd)) File.Delete(sDaEliminareStd);
                    sDaEliminareStd = sDirSistemaArdisConf + Path.GetFileNameWithoutExtension(sNomeFile) + ".Stk";
                    if(File.Exists(sDaEliminareStd)) File.Delete(sDaEliminareStd);
                    sDaEliminareStd = sDirSistemaArdisConf + Path.GetFileNameWithoutExtension(sNomeFile) + ".R41";
                    if(File.Exists(sDaEliminareStd)) File.Delete(sDaEliminareStd);
                    // 2010/05/28

                    // Inizializzazione del nuovo array di pezzi letti
                    if(_edt.AG_aPezziOttimizzati != null) {
                        _edt.AG_aPezziOttimizzati = null;
                    }
                    // Builds one stPezzoOttimizzato per grid row from a fresh ArrayList. The loop
                    // bound Count - 1 leaves out the last row of grdPart.
                    _edt.AG_aPezziOttimizzati = new ArrayList();
                    // Columns used: 0 code, 2 length, 3 height, 6 quantity. Each edge value (8,
                    // 11, 14, 17) is taken only when the column after it (9, 12, 15, 18) reads as
                    // true.
                    for(int n = 0; n < _optimize.grdPart.Rows.Count - 1; n++) {
                        Editor.stPezzoOttimizzato s;

                        s = new Editor.stPezzoOttimizzato();
                        s.Resetta();

                        if(_optimize.grdPart.Rows[n].Cells[0].Value != null)
                            s.AG_sCodice = _optimize.grdPart.Rows[n].Cells[0].Value.ToString();
                        if(_optimize.grdPart.Rows[n].Cells[2].Value != null)
                            s.AG_sLunghezza = _optimize.grdPart.Rows[n].Cells[2].Value.ToString();
                        if(_optimize.grdPart.Rows[n].Cells[3].Value != null)
                            s.AG_sAltezza = _optimize.grdPart.Rows[n].Cells[3].Value.ToString();
                        if(_optimize.grdPart.Rows[n].Cells[6].Value != null)
                            s.AG_nQuantita = Convert.ToInt32(_optimize.grdPart.Rows[n].Cells[6].Value);
                        // The flag cell is compared as text with true.ToString(), i.e. "True". A
                        // null cell or any other text leaves the edge as set by Resetta.
                        if(_optimize.grdPart.Rows[n].Cells[9].Value != null) {
                            if(_optimize.grdPart.Rows[n].Cells[9].Value.ToString() == true.ToString()) {
                                if(_optimize.grdPart.Rows[n].Cells[8].Value != null)
                                    s.AG_sBordoSuperiore = _optimize.grdPart.Rows[n].Cells[8].Value.ToString();
                            }
                        }
                        if(_optimize.grdPart.Rows[n].Cells[12].Value != null) {
                            if(_optimize.grdPart.Rows[n].Cells[12].Value.ToString() == true.ToString()) {
                                if(_optimize.grdPart.Rows[n].Cells[11].Value != null)
                                    s.AG_sBordoInferiore = _optimize.grdPart.Rows[n].Cells[11].Value.ToString();
                            }
                        }
                        if(_optimize.grdPart.Rows[n].Cells[15].Value != null) {
                            if(_optimize.grdPart.Rows[n].Cells[15].Value.ToString() == true.ToString()) {
                                if(_optimize.grdPart.Rows[n].Cells[14].Value != null)
                                    s.AG_sBordoDestro = _optimize.grdPart.Rows[n].Cells[14].Value.ToString();
                            }
                        }
                        if(_optimize.grdPart.Rows[n].Cells[18].Value != null) {
                            if(_optimize.grdPart.Rows[n].Cells[18].Value.ToString() == true.ToString()) {
                                if(_optimize.grdPart.Rows[n].Cells[17].Value != null)
                                    s.AG_sBordoSinistro = _optimize.grdPart.Rows[n].Cells[17].Value.ToString();
                            }
                        }
                        // The same list is rebuilt before each relaunch below. At the end it is
                        // scanned for pieces whose requested quantity was not placed.
                        _edt.AG_aPezziOttimizzati.Add(s);
                    }

                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 18, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // launch Ardis to optimize Xml file
                    ProcessStartInfo startInfo1 = new ProcessStartInfo(Path.Combine(AG_sDirArdisConf, "COWIN.EXE"), "/START=\"" + sDirSistemaCutD + "\"");
                    // The optimizer runs without a shell and without a console window. Its only
                    // argument is /START="<path of TPA_START.MCO>".
                    startInfo1.CreateNoWindow = true;
                    startInfo1.UseShellExecute = false;
                    Process.Start(startInfo1);

                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 19, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // Short pause so the optimizer has started before the completion file is
                    // polled.
                    RitardoMs(250);

                    // 2010/05/28 Faccio mostrare il Moniotr di Ardis
                    DateTime OraInizioOttimizzazioneArdis = System.DateTime.Now;
                    // Polls every 150 ms until the .Txt output appears, the form starts closing,
                    // or AG_nRitardoArdis2 minutes have passed (e.g. 5 gives about 5 minutes). A
                    // timeout does not abort: the code goes on to read whatever result XMLs exist.
                    while(!File.Exists(sDaEliminareTxt)) {
                        RitardoMs(150);
                        DateTime OraCorrente = System.DateTime.Now;
                        TimeSpan DifferenzaTempo = OraCorrente.Subtract(OraInizioOttimizzazioneArdis);
                        // AG_bFormClosing is checked only in this first wait. The two relaunch
                        // waits below stop on the timeout alone.
                        if(AG_bFormClosing || DifferenzaTempo.TotalMinutes >= AG_nRitardoArdis2) break;
                    }

                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 20, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // Extra pause after the signal file appears, before the result XMLs are
                    // listed.
                    RitardoMs(300);

                    // Brings this window back in front of the optimizer once it has finished or
                    // the wait has timed out.
                    SetForegroundWindow(this.Handle);

                    // Se positivo apre i file appena ottimizzati finche ne esistono
                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 21, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // Lists the result files once. Files created later in this pass, such as the
                    // "_2.Xml" companions, are not part of this array.
                    DirectoryInfo _DirectoryInfoA = new DirectoryInfo(strDirRifTemp1);
                    FileInfo[] _FileInfoA = _DirectoryInfoA.GetFiles(sNomeFileModificaTitoloForm + "_*.Xml");

                    // sRipetizioni and sMsgErrRip are shared by every CreaSequenzaTagli call in
                    // this pass. sRipetizioni is cleared only before the calls for "_2.Xml" files.
                    List<string> sRipetizioni = new List<string>();
                    string sMsgErrRip = "";

                    bool bUscitaAnticipataP = false;
                    bool bColoraRigaX = false;
                    bool bColoraRigaX2 = false;
                    bool bColoraRigaY2 = false;

                    bool bColoraRigaX3 = false;
                    bool bColoraRigaY3 = false;

                    bool bColoraRigaT = false;

                    // Cleared before reading so that AG_bOttimizzazioneArdisRipetDimY5, which is
                    // tested after a failed read, does not carry a value from an earlier run.
                    AG_bOttimizzazioneArdisRipetDimX = false;
                    AG_bOttimizzazioneArdisRipetDimY = false;
                    AG_bOttimizzazioneArdisRipetDimY5 = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliX = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliX2 = false;
                    AG_bOttimizzazioneArdisRipetTrasversaliY = false;

                    // Tells whether at least one result file existed. If none did, the stale
                    // .Xmlst list is deleted instead of being saved.
                    bool bCiSonoRigLetteX = false;
                    // Per file: skip it when CercaProgrammaLista reports it, read it into the
                    // editor, stop the pass on a read error, and otherwise recompute repetitions,
                    // save it again and build the cut sequence, plus a "_2.Xml" second-pass file
                    // when needed.
                    foreach(FileInfo _I in _FileInfoA) {
                        if(File.Exists(strDirRifTemp1 + _I.Name)) {
                            bCiSonoRigLetteX = true;

                            // A true result shows resource string 296 with the full path and skips
                            // this file with continue. The pass goes on with the next file, but
                            // the list is not saved afterwards.
                            if(CercaProgrammaLista(strDirRifTemp1 + _I.Name)) {
                                _edt.AG_bModificaEditor = false;
                                Funzioni.RisorsaStringa(296, AG_sLingua, out sTmp);
                                MessageBox.Show(sTmp + ": \"" + strDirRifTemp1 + _I.Name + "\"", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                bUscitaAnticipataP = true;
                                continue;
                            }

                            // The editor's cut panel is reset before each file so that cuts from
                            // the previous result do not mix with this one.
                            _edt.ResetPannelloTagli();
                            string sR = "";
                            string sC = "";
                            string sO = "";
                            AG_bLeggeTutteLeEtichette = true;
                            bool bDaMantenere = false;
                            // The three ref strings receive values from the XML. sO is stored in
                            // AG_sOptim, and sR and sC feed CalcolaRipetizioni together with
                            // bDaMantenere.
                            if(!_edt.LeggePannelloXml(strDirRifTemp1 + _I.Name, true, true, false, false, ref sR, ref sC, ref sO, ref bDaMantenere)) {
                                // Maps read failures to retry flags. If DimY5 is set, both Y and
                                // the master X flag are set. Otherwise error 7 sets Y2, 8 sets X2,
                                // 9 sets X3 and 10 sets Y3, each together with bColoraRigaX. Any
                                // other error code stops the pass without a retry.
                                if(AG_bOttimizzazioneArdisRipetDimY5) {
                                    bColoraRigaY2 = true;
                                    bColoraRigaX = true;
                                } else if(_edt.AG_nErroreLeggePannelloXml == 7 ||
                                _edt.AG_nErroreLeggePannelloXml == 8 ||
                                _edt.AG_nErroreLeggePannelloXml == 9 ||
                                _edt.AG_nErroreLeggePannelloXml == 10) {
                                    // 2011/01/18 Aggiunte 4 modifiche File master
                                    if(_edt.AG_nErroreLeggePannelloXml == 7) bColoraRigaY2 = true;
                                    // bColoraRigaX serves as the master flag: the relaunch block
                                    // runs only when it is set, and the X2, Y2, X3 and Y3 flags
                                    // then choose the offsets.
                                    if(_edt.AG_nErroreLeggePannelloXml == 8) bColoraRigaX2 = true;
                                    if(_edt.AG_nErroreLeggePannelloXml == 9) bColoraRigaX3 = true;
                                    if(_edt.AG_nErroreLeggePannelloXml == 10) bColoraRigaY3 = true;
                                    bColoraRigaX = true;
                                }
                                // Any read failure ends this pass with break, so later result
                                // files are neither read nor deleted here. The early-exit flag
                                // also skips the list save.
                                bUscitaAnticipataP = true;
                                break;
                            }
                            // Done only after a successful read, so a failed file leaves AG_sOptim
                            // as it was.
                            AG_sOptim = sO;
                            _edt.SettaTagliRip(); // 2011/04/28 - Modifico qst istruzione dalla sequente che ci sara cmq
                            // AG_bRicorsivo is true only while ShowIDPezzi runs. It is set just
                            // around that call and cleared right after it.
                            AG_bRicorsivo = true;
                            _edt.ShowIDPezzi();
                            AG_bRicorsivo = false;
                            // The XML written by the optimizer is deleted, then written again at
                            // the same path by SalvaPannelloXml with the recomputed repetitions.
                            // The sleeps space the delete, the save and the next step.
                            File.Delete(strDirRifTemp1 + _I.Name);
                            System.Threading.Thread.Sleep(150);
                            // Defaults before CalcolaRipetizioni: one first pass in X and Y and no
                            // second passes. The ref call may raise the second-pass counts, which
                            // decides whether a "_2.Xml" file is written.
                            int nPrimiGiriTagliX = 1;
                            int nSecondiGiriTagliX = 0;
                            int nPrimiGiriTagliY = 1;
                            int nSecondiGiriTagliY = 0;
                            _edt.CalcolaRipetizioni(sR, sC, bDaMantenere, ref nPrimiGiriTagliX, ref nPrimiGiriTagliY, ref nSecondiGiriTagliX, ref nSecondiGiriTagliY);
                            // Saves the panel with the first-pass counts under the original file
                            // name, labelled with "<name>.Csv".
                            _edt.SalvaPannelloXml(strDirRifTemp1 + _I.Name, sNomeFileModificaTitoloForm + ".Csv", true, false, ref nPrimiGiriTagliX, ref nPrimiGiriTagliY, false);
                            System.Threading.Thread.Sleep(150);
                            // Cut sequences are built only when no simulation is active. A 2D
                            // simulation in the editor or a 3D one in _simul turns it off for this
                            // file.
                            bool bAbilitaSimulazione1 = true;
                            if(_simul != null && _edt != null) {
                                if(_edt.AG_bSimul2D || _simul.AG_bSimul3D) bAbilitaSimulazione1 = false;
                            } else if(_edt != null && _edt.AG_bSimul2D) {
                                bAbilitaSimulazione1 = false;
                            }
                            if(bAbilitaSimulazione1) {
                                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 7, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                // A nonzero return shows sMsgErrRip, and the error is also logged
                                // when debug is on. The loop continues with the next file either
                                // way.
                                if(AG_Cutter.CreaSequenzaTagli(strDirRifTemp1 + _I.Name, "", ref sRipetizioni, ref sMsgErrRip) != 0) {
                                    MessageBox.Show(sMsgErrRip, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 1, 0, "Ottimizzazione-" + sMsgErrRip, "", "", 1, AG_sLingua);
                                }
                                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 8, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                            }
                            // A second-pass count in X above zero adds a companion file that holds
                            // the second-pass repetitions.
                            if(nSecondiGiriTagliX > 0) {
                                // For "C:\Export\Job1_1.Xml" the companion is "Job1_1_2.Xml" in
                                // the same export folder.
                                string sFileNameRiv = Path.GetFileNameWithoutExtension(System.IO.Path.GetFileName(strDirRifTemp1 + _I.Name));
                                sFileNameRiv += "_2.Xml";
                                if(CercaProgrammaLista(strDirRifTemp1 + sFileNameRiv)) {
                                    _edt.AG_bModificaEditor = false;
                                    Funzioni.RisorsaStringa(296, AG_sLingua, out sTmp);
                                    MessageBox.Show(sTmp + ": \"" + strDirRifTemp1 + sFileNameRiv + "\"", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    bUscitaAnticipataP = true;
                                    continue;
                                }
                                // Any older companion is removed first so that SalvaPannelloXml
                                // writes a fresh file.
                                if(File.Exists(strDirRifTemp1 + sFileNameRiv)) File.Delete(strDirRifTemp1 + sFileNameRiv);
                                // Uses the second-pass counts, whereas the main file above was
                                // saved with the first-pass counts.
                                _edt.SalvaPannelloXml(strDirRifTemp1 + sFileNameRiv, sNomeFileModificaTitoloForm + ".Csv", true, false, ref nSecondiGiriTagliX, ref nSecondiGiriTagliY, false);
                                if(bAbilitaSimulazione1) {
                                    // Cleared only before this call, so the companion's sequence
                                    // starts from an empty repetition list.
                                    sRipetizioni.Clear();
                                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 9, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                    if(AG_Cutter.CreaSequenzaTagli(strDirRifTemp1 + sFileNameRiv, "", ref sRipetizioni, ref sMsgErrRip) != 0) {
                                        MessageBox.Show(sMsgErrRip, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 1, 0, "Ottimizzazione" + sMsgErrRip, "", "", 1, AG_sLingua);
                                    }
                                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 10, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                }
                            }
                        }
                        RitardoMs(50);
                    }

                    // The list is saved only after a pass with no skipped file and no read
                    // failure.
                    if(!bUscitaAnticipataP) {
                        // Aggiorna la lista
                        string sNomeFileX = AG_sDirPannelli;
                        Funzioni.AggiungeSep(ref sNomeFileX);
                        sNomeFileX += "Lsx";
                        Funzioni.AggiungeSep(ref sNomeFileX);
                        // Example: AG_sDirPannelli "D:\Panels" and list "Job1.csv" give
                        // "D:\Panels\Lsx\Job1.Xmlst".
                        sNomeFileX = sNomeFileX + Path.GetFileNameWithoutExtension(sNomeFile) + ".Xmlst";
                        // If no result file was found, an old .Xmlst for this list is deleted so
                        // that it does not describe an earlier run.
                        if(bCiSonoRigLetteX) _edt.SalvaLista(sNomeFileX, sNomeFileModificaTitoloForm);
                        else if(File.Exists(sNomeFileX)) File.Delete(sNomeFileX);
                    }

                    // First retry. It builds offsets from the error flags, saves the list again
                    // with them, relaunches the optimizer and reads its results back, following
                    // the same steps as the first pass.
                    if(bColoraRigaX) {
                        // 2011/01/18
                        double dValX = 0, dValY = 0;

                        // Error 8: the X offset is the X clamp size plus the blade size plus 1,
                        // e.g. 50 + 5 + 1 = 56.
                        if(bColoraRigaX2) {
                            // AG_sIngombroPinzeX and AG_sIngombroLama are numeric text parsed with
                            // the current culture, so bad text throws and ends in the catch block.
                            dValX = Convert.ToDouble(AG_sIngombroPinzeX) + Convert.ToDouble(AG_sIngombroLama) + 1;

                            double dDimMax;

                            if(TrovaDimensioneMinimaPezzoX(out dDimMax)) {
                                // When TrovaDimensioneMinimaPezzoX succeeds and its value is below
                                // the clamp plus blade size, that value is subtracted. With 50 + 5
                                // and a value of 30, dValX becomes 56 - 30 = 26.
                                if(dDimMax < Convert.ToDouble(AG_sIngombroPinzeX) + Convert.ToDouble(AG_sIngombroLama)) dValX = dValX - dDimMax;
                            }

                            AG_bOttimizzazioneArdisRipetDimX = true;
                        }

                        // Error 7 or DimY5: the Y offset is the Y clamp size plus 1, e.g. 40 + 1 =
                        // 41.
                        if(bColoraRigaY2) {
                            // If TrovaDimensioneMinimaPezzoY returns a value below the clamp size,
                            // e.g. 25 with a clamp of 40, dValY becomes 41 - 25 = 16.
                            dValY = Convert.ToDouble(AG_sIngombroPinzeY) + 1;

                            double dDimMax;

                            if(TrovaDimensioneMinimaPezzoY(out dDimMax)) {
                                if(dDimMax < Convert.ToDouble(AG_sIngombroPinzeY)) dValY = dValY - dDimMax;
                            }

                            AG_bOttimizzazioneArdisRipetDimY = true;
                        }
                        // Errors 9 and 10 both overwrite dValX. Error 10 is applied last, so with
                        // a blade thickness of 4 it leaves -(4 + 0.1) = -4.1 even when 9 was also
                        // flagged.
                        if(bColoraRigaX3) { dValX = -0.1; AG_bOttimizzazioneArdisRipetTrasversaliX = true; }
                        // The blade thickness is parsed with the current culture, as are the clamp
                        // sizes.
                        if(bColoraRigaY3) { dValX = (Convert.ToDouble(AG_sSpessoreLama) + 0.1) * -1; AG_bOttimizzazioneArdisRipetTrasversaliX2 = true; }
                        if(bColoraRigaT) { dValY = -0.1; AG_bOttimizzazioneArdisRipetTrasversaliY = true; }
                        // Saves the list again with the offsets and updates sLsxFileName by ref.
                        // An axis whose flag was not set keeps its offset at 0 on this first
                        // retry.
                        SalvaListaOttimPinze(sNomeFile, dValX, dValY, ref sLsxFileName);
                        // Chiude cowin se gia presente
                        ELENCO_PROCESSI_COWIN = Process.GetProcessesByName("COWIN");

                        // Any optimizer still open from the first launch is killed before the
                        // relaunch.
                        if(ELENCO_PROCESSI_COWIN.Length >= 1) {
                            for(int i = ELENCO_PROCESSI_COWIN.Length - 1; i >= 0; i--) {
                                ELENCO_PROCESSI_COWIN[i].Kill();
                            }
                        }
                        // Inizializzazione del nuovo array di pezzi letti
                        if(_edt.AG_aPezziOttimizzati != null) {
                            _edt.AG_aPezziOttimizzati = null;
                        }
                        // Rebuilt with the same column rules as before the first launch, so the
                        // final report reflects only this run's results.
                        _edt.AG_aPezziOttimizzati = new ArrayList();
                        for(int n = 0; n < _optimize.grdPart.Rows.Count - 1; n++) {
                            Editor.stPezzoOttimizzato s;

                            s = new Editor.stPezzoOttimizzato();
                            s.Resetta();

                            if(_optimize.grdPart.Rows[n].Cells[0].Value != null)
                                s.AG_sCodice = _optimize.grdPart.Rows[n].Cells[0].Value.ToString();
                            if(_optimize.grdPart.Rows[n].Cells[2].Value != null)
                                s.AG_sLunghezza = _optimize.grdPart.Rows[n].Cells[2].Value.ToString();
                            if(_optimize.grdPart.Rows[n].Cells[3].Value != null)
                                s.AG_sAltezza = _optimize.grdPart.Rows[n].Cells[3].Value.ToString();
                            if(_optimize.grdPart.Rows[n].Cells[6].Value != null)
                                s.AG_nQuantita = Convert.ToInt32(_optimize.grdPart.Rows[n].Cells[6].Value);
                            if(_optimize.grdPart.Rows[n].Cells[9].Value != null) {
                                if(_optimize.grdPart.Rows[n].Cells[9].Value.ToString() == true.ToString()) {
                                    if(_optimize.grdPart.Rows[n].Cells[8].Value != null)
                                        s.AG_sBordoSuperiore = _optimize.grdPart.Rows[n].Cells[8].Value.ToString();
                                }
                            }
                            if(_optimize.grdPart.Rows[n].Cells[12].Value != null) {
                                if(_optimize.grdPart.Rows[n].Cells[12].Value.ToString() == true.ToString()) {
                                    if(_optimize.grdPart.Rows[n].Cells[11].Value != null)
                                        s.AG_sBordoInferiore = _optimize.grdPart.Rows[n].Cells[11].Value.ToString();
                                }
                            }
                            if(_optimize.grdPart.Rows[n].Cells[15].Value != null) {
                                if(_optimize.grdPart.Rows[n].Cells[15].Value.ToString() == true.ToString()) {
                                    if(_optimize.grdPart.Rows[n].Cells[14].Value != null)
                                        s.AG_sBordoDestro = _optimize.grdPart.Rows[n].Cells[14].Value.ToString();
                                }
                            }
                            if(_optimize.grdPart.Rows[n].Cells[18].Value != null) {
                                if(_optimize.grdPart.Rows[n].Cells[18].Value.ToString() == true.ToString()) {
                                    if(_optimize.grdPart.Rows[n].Cells[17].Value != null)
                                        s.AG_sBordoSinistro = _optimize.grdPart.Rows[n].Cells[17].Value.ToString();
                                }
                            }
                            _edt.AG_aPezziOttimizzati.Add(s);
                        }

                        // Elimino i file persecuzione ottimizzazione precedenti
                        foreach(FileInfo _I in _FileInfoA) {
                            // Removes the result files of the first pass that still exist, using
                            // the array listed then, and the .Txt signal. Without that delete the
                            // wait below would end at once.
                            if(File.Exists(strDirRifTemp1 + _I.Name)) File.Delete(strDirRifTemp1 + _I.Name);
                        }
                        // Deleting the signal file is what makes the wait below block until the
                        // relaunched optimizer writes a new one.
                        if(File.Exists(sDaEliminareTxt)) File.Delete(sDaEliminareTxt);

                        // launch Ardis to optimize Xml file
                        Process.Start(startInfo1);

                        // Relaunches with the same start info, so the same TPA_START.MCO is used.
                        // The changed input comes from the list saved by SalvaListaOttimPinze.
                        RitardoMs(150);

                        // 2010/05/28 Faccio mostrare il Moniotr di Ardis
                        OraInizioOttimizzazioneArdis = System.DateTime.Now;
                        // Same polling as the first wait: 150 ms steps, up to AG_nRitardoArdis2
                        // minutes, without a form-closing check.
                        while(!File.Exists(sDaEliminareTxt)) {
                            RitardoMs(150);
                            DateTime OraCorrente = System.DateTime.Now;
                            TimeSpan DifferenzaTempo = OraCorrente.Subtract(OraInizioOttimizzazioneArdis);
                            if(DifferenzaTempo.TotalMinutes >= AG_nRitardoArdis2) break;
                        }

                        RitardoMs(300);

                        SetForegroundWindow(this.Handle);

                        // Se positivo apre i file appena ottimizzati finche ne esistono
                        DirectoryInfo _DirectoryInfoAP = new DirectoryInfo(strDirRifTemp1);
                        // Lists the files again for this retry. _FileInfoA now holds this new
                        // array and is what nNumProgrammi counts if no further retry happens.
                        _FileInfoA = _DirectoryInfoAP.GetFiles(sNomeFileModificaTitoloForm + "_*.Xml");

                        sRipetizioni = new List<string>();
                        sMsgErrRip = "";

                        // Reset so that a clean retry pass allows the list save, whatever happened
                        // in the first pass.
                        bUscitaAnticipataP = false;

                        foreach(FileInfo _I in _FileInfoA) {
                            if(File.Exists(strDirRifTemp1 + _I.Name)) {
                                if(CercaProgrammaLista(strDirRifTemp1 + _I.Name)) {
                                    _edt.AG_bModificaEditor = false;
                                    Funzioni.RisorsaStringa(296, AG_sLingua, out sTmp);
                                    MessageBox.Show(sTmp + ": \"" + strDirRifTemp1 + _I.Name + "\"", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    bUscitaAnticipataP = true;
                                    continue;
                                }

                                _edt.ResetPannelloTagli();
                                string sR = "";
                                string sC = "";
                                string sO = "";
                                AG_bLeggeTutteLeEtichette = true;
                                bool bDaMantenere = false;
                                // The retry flags are cleared per file before each read, so only
                                // this pass's failure decides whether a second retry runs.
                                bColoraRigaX = false;
                                bColoraRigaX2 = false;
                                bColoraRigaY2 = false;
                                bColoraRigaX3 = false;
                                bColoraRigaY3 = false;
                                AG_bOttimizzazioneArdisRipetDimY5 = false;
                                // Same error mapping as in the first pass. A failure here sets the
                                // flags that drive the second retry below.
                                if(!_edt.LeggePannelloXml(strDirRifTemp1 + _I.Name, true, true, false, false, ref sR, ref sC, ref sO, ref bDaMantenere)) {
                                    if(AG_bOttimizzazioneArdisRipetDimY5) {
                                        bColoraRigaY2 = true;
                                        bColoraRigaX = true;
                                    } else if(_edt.AG_nErroreLeggePannelloXml == 7 ||
                                    _edt.AG_nErroreLeggePannelloXml == 8 ||
                                    _edt.AG_nErroreLeggePannelloXml == 9 ||
                                    _edt.AG_nErroreLeggePannelloXml == 10) {
                                        // 2011/01/18 Aggiunte 4 modifiche File master
                                        if(_edt.AG_nErroreLeggePannelloXml == 7) bColoraRigaY2 = true;
                                        if(_edt.AG_nErroreLeggePannelloXml == 8) bColoraRigaX2 = true;
                                        if(_edt.AG_nErroreLeggePannelloXml == 9) bColoraRigaX3 = true;
                                        if(_edt.AG_nErroreLeggePannelloXml == 10) bColoraRigaY3 = true;
                                        bColoraRigaX = true;
                                    }
                                    bUscitaAnticipataP = true;
                                    break;
                                }
                                // Same success path as the first pass: store the optimization
                                // text, set repeated cuts, recompute repetitions, save again and
                                // build the sequences.
                                AG_sOptim = sO;
                                _edt.SettaTagliRip(); // 2011/04/28 - Modifico qst istruzione dalla sequente che ci sara cmq
                                AG_bRicorsivo = true;
                                _edt.ShowIDPezzi();
                                AG_bRicorsivo = false;
                                File.Delete(strDirRifTemp1 + _I.Name);
                                System.Threading.Thread.Sleep(150);
                                int nPrimiGiriTagliX = 1;
                                int nSecondiGiriTagliX = 0;
                                int nPrimiGiriTagliY = 1;
                                int nSecondiGiriTagliY = 0;
                                _edt.CalcolaRipetizioni(sR, sC, bDaMantenere, ref nPrimiGiriTagliX, ref nPrimiGiriTagliY, ref nSecondiGiriTagliX, ref nSecondiGiriTagliY);
                                _edt.SalvaPannelloXml(strDirRifTemp1 + _I.Name, sNomeFileModificaTitoloForm + ".Csv", true, false, ref nPrimiGiriTagliX, ref nPrimiGiriTagliY, false);
                                System.Threading.Thread.Sleep(150);
                                bool bAbilitaSimulazione1 = true;
                                if(_simul != null && _edt != null) {
                                    if(_edt.AG_bSimul2D || _simul.AG_bSimul3D) bAbilitaSimulazione1 = false;
                                } else if(_edt != null && _edt.AG_bSimul2D) {
                                    bAbilitaSimulazione1 = false;
                                }
                                if(bAbilitaSimulazione1) {
                                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 11, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                    if(AG_Cutter.CreaSequenzaTagli(strDirRifTemp1 + _I.Name, "", ref sRipetizioni, ref sMsgErrRip) != 0) {
                                        MessageBox.Show(sMsgErrRip, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 1, 0, "Ottimizzazione" + sMsgErrRip, "", "", 1, AG_sLingua);
                                    }
                                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 12, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                }
                                if(nSecondiGiriTagliX > 0) {
                                    string sFileNameRiv = Path.GetFileNameWithoutExtension(System.IO.Path.GetFileName(strDirRifTemp1 + _I.Name));
                                    sFileNameRiv += "_2.Xml";
                                    if(CercaProgrammaLista(strDirRifTemp1 + sFileNameRiv)) {
                                        _edt.AG_bModificaEditor = false;
                                        Funzioni.RisorsaStringa(296, AG_sLingua, out sTmp);
                                        MessageBox.Show(sTmp + ": \"" + strDirRifTemp1 + sFileNameRiv + "\"", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        bUscitaAnticipataP = true;
                                        continue;
                                    }
                                    if(File.Exists(strDirRifTemp1 + sFileNameRiv)) File.Delete(strDirRifTemp1 + sFileNameRiv);
                                    _edt.SalvaPannelloXml(strDirRifTemp1 + sFileNameRiv, sNomeFileModificaTitoloForm + ".Csv", true, false, ref nSecondiGiriTagliX, ref nSecondiGiriTagliY, false);
                                    if(bAbilitaSimulazione1) {
                                        sRipetizioni.Clear();
                                        if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 13, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                        if(AG_Cutter.CreaSequenzaTagli(strDirRifTemp1 + sFileNameRiv, "", ref sRipetizioni, ref sMsgErrRip) != 0) {
                                            MessageBox.Show(sMsgErrRip, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 1, 0, "Ottimizzazione" + sMsgErrRip, "", "", 1, AG_sLingua);
                                        }
                                        if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 14, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                    }
                                }
                            }
                            RitardoMs(50);
                        }
                        // Unlike the first pass, the list is saved here whenever the pass ran
                        // without an early exit, even if no result file was found.
                        if(!bUscitaAnticipataP) {
                            // Aggiorna la lista
                            string sNomeFileX = AG_sDirPannelli;
                            Funzioni.AggiungeSep(ref sNomeFileX);
                            sNomeFileX += "Lsx";
                            Funzioni.AggiungeSep(ref sNomeFileX);
                            sNomeFileX = sNomeFileX + Path.GetFileNameWithoutExtension(sNomeFile) + ".Xmlst";
                            // Writes the same .Xmlst path as the first pass, so a successful retry
                            // replaces the earlier list.
                            _edt.SalvaLista(sNomeFileX, sNomeFileModificaTitoloForm);
                        }
                        // Second and final retry, with the same steps. dValX and dValY are not
                        // reset, so an axis whose flag is not set this time keeps the offset from
                        // the first retry.
                        if(bColoraRigaX) {
                            // X and Y offsets are recomputed only for axes flagged again on this
                            // pass. The values use the same formulas as in the first retry.
                            if(bColoraRigaX2) {
                                dValX = Convert.ToDouble(AG_sIngombroPinzeX) + Convert.ToDouble(AG_sIngombroLama) + 1;

                                double dDimMax;

                                if(TrovaDimensioneMinimaPezzoX(out dDimMax)) {
                                    if(dDimMax < Convert.ToDouble(AG_sIngombroPinzeX) + Convert.ToDouble(AG_sIngombroLama)) dValX = dValX - dDimMax;
                                }

                                AG_bOttimizzazioneArdisRipetDimX = true;
                            }
                            if(bColoraRigaY2) {
                                dValY = Convert.ToDouble(AG_sIngombroPinzeY) + 1;

                                double dDimMax;

                                if(TrovaDimensioneMinimaPezzoY(out dDimMax)) {
                                    if(dDimMax < Convert.ToDouble(AG_sIngombroPinzeY)) dValY = dValY - dDimMax;
                                }

                                AG_bOttimizzazioneArdisRipetDimY = true;
                            }
                            if(bColoraRigaX3) { dValX = -0.1; AG_bOttimizzazioneArdisRipetTrasversaliX = true; }
                            if(bColoraRigaY3) { dValX = (Convert.ToDouble(AG_sSpessoreLama) + 0.1) * -1; AG_bOttimizzazioneArdisRipetTrasversaliX2 = true; }
                            if(bColoraRigaT) { dValY = -0.1; AG_bOttimizzazioneArdisRipetTrasversaliY = true; }

                            // Saves the list again with the combined offsets before the last
                            // relaunch.
                            SalvaListaOttimPinze(sNomeFile, dValX, dValY, ref sLsxFileName);
                            // Chiude cowin se gia presente
                            ELENCO_PROCESSI_COWIN = Process.GetProcessesByName("COWIN");

                            if(ELENCO_PROCESSI_COWIN.Length >= 1) {
                                for(int i = ELENCO_PROCESSI_COWIN.Length - 1; i >= 0; i--) {
                                    ELENCO_PROCESSI_COWIN[i].Kill();
                                }
                            }
                            // Inizializzazione del nuovo array di pezzi letti
                            if(_edt.AG_aPezziOttimizzati != null) {
                                _edt.AG_aPezziOttimizzati = null;
                            }
                            // Rebuilt a third time, so the final missing-piece report matches this
                            // last optimization.
                            _edt.AG_aPezziOttimizzati = new ArrayList();
                            for(int n = 0; n < _optimize.grdPart.Rows.Count - 1; n++) {
                                Editor.stPezzoOttimizzato s;

                                s = new Editor.stPezzoOttimizzato();
                                s.Resetta();

                                if(_optimize.grdPart.Rows[n].Cells[0].Value != null)
                                    s.AG_sCodice = _optimize.grdPart.Rows[n].Cells[0].Value.ToString();
                                if(_optimize.grdPart.Rows[n].Cells[2].Value != null)
                                    s.AG_sLunghezza = _optimize.grdPart.Rows[n].Cells[2].Value.ToString();
                                if(_optimize.grdPart.Rows[n].Cells[3].Value != null)
                                    s.AG_sAltezza = _optimize.grdPart.Rows[n].Cells[3].Value.ToString();
                                if(_optimize.grdPart.Rows[n].Cells[6].Value != null)
                                    s.AG_nQuantita = Convert.ToInt32(_optimize.grdPart.Rows[n].Cells[6].Value);
                                if(_optimize.grdPart.Rows[n].Cells[9].Value != null) {
                                    if(_optimize.grdPart.Rows[n].Cells[9].Value.ToString() == true.ToString()) {
                                        if(_optimize.grdPart.Rows[n].Cells[8].Value != null)
                                            s.AG_sBordoSuperiore = _optimize.grdPart.Rows[n].Cells[8].Value.ToString();
                                    }
                                }
                                if(_optimize.grdPart.Rows[n].Cells[12].Value != null) {
                                    if(_optimize.grdPart.Rows[n].Cells[12].Value.ToString() == true.ToString()) {
                                        if(_optimize.grdPart.Rows[n].Cells[11].Value != null)
                                            s.AG_sBordoInferiore = _optimize.grdPart.Rows[n].Cells[11].Value.ToString();
                                    }
                                }
                                if(_optimize.grdPart.Rows[n].Cells[15].Value != null) {
                                    if(_optimize.grdPart.Rows[n].Cells[15].Value.ToString() == true.ToString()) {
                                        if(_optimize.grdPart.Rows[n].Cells[14].Value != null)
                                            s.AG_sBordoDestro = _optimize.grdPart.Rows[n].Cells[14].Value.ToString();
                                    }
                                }
                                if(_optimize.grdPart.Rows[n].Cells[18].Value != null) {
                                    if(_optimize.grdPart.Rows[n].Cells[18].Value.ToString() == true.ToString()) {
                                        if(_optimize.grdPart.Rows[n].Cells[17].Value != null)
                                            s.AG_sBordoSinistro = _optimize.grdPart.Rows[n].Cells[17].Value.ToString();
                                    }
                                }
                                _edt.AG_aPezziOttimizzati.Add(s);
                            }

                            // Elimino i file persecuzione ottimizzazione precedenti
                            foreach(FileInfo _I in _FileInfoA) {
                                // Deletes only the files listed by the retry enumeration, then the
                                // .Txt signal, before the last launch.
                                if(File.Exists(strDirRifTemp1 + _I.Name)) File.Delete(strDirRifTemp1 + _I.Name);
                            }
                            if(File.Exists(sDaEliminareTxt)) File.Delete(sDaEliminareTxt);

                            // launch Ardis to optimize Xml file
                            Process.Start(startInfo1);

                            RitardoMs(150);

                            // 2010/05/28 Faccio mostrare il Moniotr di Ardis

                            OraInizioOttimizzazioneArdis = System.DateTime.Now;
                            // Last wait, with the same 150 ms polling and minute limit as the
                            // previous relaunch.
                            while(!File.Exists(sDaEliminareTxt)) {
                                RitardoMs(150);
                                DateTime OraCorrente = System.DateTime.Now;
                                TimeSpan DifferenzaTempo = OraCorrente.Subtract(OraInizioOttimizzazioneArdis);
                                if(DifferenzaTempo.TotalMinutes >= AG_nRitardoArdis2) break;
                            }

                            RitardoMs(300);

                            SetForegroundWindow(this.Handle);

                            // Se positivo apre i file appena ottimizzati finche ne esistono
                            DirectoryInfo _DirectoryInfoAPi = new DirectoryInfo(strDirRifTemp1);
                            // This listing becomes the final _FileInfoA, whose length is reported
                            // as the number of programs.
                            _FileInfoA = _DirectoryInfoAPi.GetFiles(sNomeFileModificaTitoloForm + "_*.Xml");

                            sRipetizioni = new List<string>();
                            sMsgErrRip = "";
                            bUscitaAnticipataP = false;

                            // Last read-back. A read failure here still sets the error flags, but
                            // no further relaunch follows: it only stops the loop and skips the
                            // list save.
                            foreach(FileInfo _I in _FileInfoA) {
                                if(File.Exists(strDirRifTemp1 + _I.Name)) {
                                    if(CercaProgrammaLista(strDirRifTemp1 + _I.Name)) {
                                        _edt.AG_bModificaEditor = false;
                                        Funzioni.RisorsaStringa(296, AG_sLingua, out sTmp);
                                        MessageBox.Show(sTmp + ": \"" + strDirRifTemp1 + _I.Name + "\"", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        bUscitaAnticipataP = true;
                                        continue;
                                    }
                                    _edt.ResetPannelloTagli();
                                    string sR = "";
                                    string sC = "";
                                    string sO = "";
                                    AG_bLeggeTutteLeEtichette = true;
                                    bool bDaMantenere = false;
                                    // DimY5 is not checked on this pass. Only error codes 7 to 10
                                    // set flags.
                                    if(!_edt.LeggePannelloXml(strDirRifTemp1 + _I.Name, true, true, false, false, ref sR, ref sC, ref sO, ref bDaMantenere)) {
                                        if(_edt.AG_nErroreLeggePannelloXml == 7 ||
                                        _edt.AG_nErroreLeggePannelloXml == 8 ||
                                        _edt.AG_nErroreLeggePannelloXml == 9 ||
                                        _edt.AG_nErroreLeggePannelloXml == 10) {
                                            // 2011/01/18 Aggiunte 4 modifiche File master
                                            if(_edt.AG_nErroreLeggePannelloXml == 7) bColoraRigaY2 = true;
                                            if(_edt.AG_nErroreLeggePannelloXml == 8) bColoraRigaX2 = true;
                                            if(_edt.AG_nErroreLeggePannelloXml == 9) bColoraRigaX3 = true;
                                            if(_edt.AG_nErroreLeggePannelloXml == 10) bColoraRigaY3 = true;
                                            bColoraRigaX = true;
                                        }
                                        bUscitaAnticipataP = true;
                                        break;
                                    }
                                    AG_sOptim = sO;
                                    _edt.SettaTagliRip(); // 2011/04/28 - Modifico qst istruzione dalla sequente che ci sara cmq
                                    AG_bRicorsivo = true;
                                    _edt.ShowIDPezzi();
                                    AG_bRicorsivo = false;
                                    File.Delete(strDirRifTemp1 + _I.Name);
                                    System.Threading.Thread.Sleep(150);
                                    int nPrimiGiriTagliX = 1;
                                    int nSecondiGiriTagliX = 0;
                                    int nPrimiGiriTagliY = 1;
                                    int nSecondiGiriTagliY = 0;
                                    _edt.CalcolaRipetizioni(sR, sC, bDaMantenere, ref nPrimiGiriTagliX, ref nPrimiGiriTagliY, ref nSecondiGiriTagliX, ref nSecondiGiriTagliY);
                                    _edt.SalvaPannelloXml(strDirRifTemp1 + _I.Name, sNomeFileModificaTitoloForm + ".Csv", true, false, ref nPrimiGiriTagliX, ref nPrimiGiriTagliY, false);
                                    System.Threading.Thread.Sleep(150);
                                    bool bAbilitaSimulazione1 = true;
                                    if(_simul != null && _edt != null) {
                                        if(_edt.AG_bSimul2D || _simul.AG_bSimul3D) bAbilitaSimulazione1 = false;
                                    } else if(_edt != null && _edt.AG_bSimul2D) {
                                        bAbilitaSimulazione1 = false;
                                    }
                                    if(bAbilitaSimulazione1) {
                                        if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 11, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                        if(AG_Cutter.CreaSequenzaTagli(strDirRifTemp1 + _I.Name, "", ref sRipetizioni, ref sMsgErrRip) != 0) {
                                            MessageBox.Show(sMsgErrRip, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 1, 0, "Ottimizzazione" + sMsgErrRip, "", "", 1, AG_sLingua);
                                        }
                                        if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 12, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                    }
                                    if(nSecondiGiriTagliX > 0) {
                                        string sFileNameRiv = Path.GetFileNameWithoutExtension(System.IO.Path.GetFileName(strDirRifTemp1 + _I.Name));
                                        sFileNameRiv += "_2.Xml";
                                        if(CercaProgrammaLista(strDirRifTemp1 + sFileNameRiv)) {
                                            _edt.AG_bModificaEditor = false;
                                            Funzioni.RisorsaStringa(296, AG_sLingua, out sTmp);
                                            MessageBox.Show(sTmp + ": \"" + strDirRifTemp1 + sFileNameRiv + "\"", "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            bUscitaAnticipataP = true;
                                            continue;
                                        }
                                        if(File.Exists(strDirRifTemp1 + sFileNameRiv)) File.Delete(strDirRifTemp1 + sFileNameRiv);
                                        _edt.SalvaPannelloXml(strDirRifTemp1 + sFileNameRiv, sNomeFileModificaTitoloForm + ".Csv", true, false, ref nSecondiGiriTagliX, ref nSecondiGiriTagliY, false);
                                        if(bAbilitaSimulazione1) {
                                            sRipetizioni.Clear();
                                            if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 13, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                            if(AG_Cutter.CreaSequenzaTagli(strDirRifTemp1 + sFileNameRiv, "", ref sRipetizioni, ref sMsgErrRip) != 0) {
                                                MessageBox.Show(sMsgErrRip, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 1, 0, "Ottimizzazione" + sMsgErrRip, "", "", 1, AG_sLingua);
                                            }
                                            if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 14, 0, "btnSave_Click-Optim", "", "", 1, AG_sLingua);
                                        }
                                    }
                                }
                                RitardoMs(50);
                            }
                            // Saves the list from the last pass when it finished without an early
                            // exit.
                            if(!bUscitaAnticipataP) {
                                // Aggiorna la lista
                                string sNomeFileX = AG_sDirPannelli;
                                Funzioni.AggiungeSep(ref sNomeFileX);
                                sNomeFileX += "Lsx";
                                Funzioni.AggiungeSep(ref sNomeFileX);
                                sNomeFileX = sNomeFileX + Path.GetFileNameWithoutExtension(sNomeFile) + ".Xmlst";
                                _edt.SalvaLista(sNomeFileX, sNomeFileModificaTitoloForm);
                            }
                        }

                        // After any retry, the list is saved again with the same call and
                        // arguments as before the first launch, so no clamp offsets are passed
                        // this time. A failure shows resource 337 and clears the run flags before
                        // returning.
                        if(!SalvaListaOttim(sNomeFile, ref sLsxFileName, false)) {
                            Funzioni.RisorsaStringa(337, AG_sLingua, out sTmp);
                            MessageBox.Show(sTmp, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            AG_bOttimizzazioneArdisRipetDimX = false;
                            AG_bOttimizzazioneArdisRipetDimY = false;
                            AG_bOttimizzazioneArdisRipetDimY5 = false;
                            AG_bOttimizzazioneArdisRipetTrasversaliX = false;
                            AG_bOttimizzazioneArdisRipetTrasversaliX2 = false;
                            AG_bOttimizzazioneArdisRipetTrasversaliY = false;
                            AG_bOttimizzazioneArdis = false;
                            return;
                        }
                    }

                    if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 22, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);

                    // Counts the files of the last enumeration, including any that were skipped or
                    // failed to read. The "_2.Xml" companions written after the listing are not
                    // counted.
                    nNumProgrammi = _FileInfoA.Length;
                }

                // Final list save with true as its third argument, unlike the earlier calls that
                // pass false. It runs even when the optimizer block was skipped.
                SalvaListaOttim(sNomeFile, ref sLsxFileName, true);

                // With AG_bChiudeArdis set, the optimizer is closed once the results are loaded.
                // Otherwise its window stays open.
                if(AG_bChiudeArdis) {
                    Process[] _Process = Process.GetProcessesByName("COWIN");
                    if(_Process.Length >= 1) {
                        for(int i = _Process.Length - 1; i >= 0; i--) {
                            _Process[i].Kill();
                        }
                    }
                }

                // Normal-path clearing of the run flags. It matches the early returns and the
                // catch block.
                AG_bOttimizzazioneArdisRipetDimX = false;
                AG_bOttimizzazioneArdisRipetDimY = false;
                AG_bOttimizzazioneArdisRipetDimY5 = false;
                AG_bOttimizzazioneArdisRipetTrasversaliX = false;
                AG_bOttimizzazioneArdisRipetTrasversaliX2 = false;
                AG_bOttimizzazioneArdisRipetTrasversaliY = false;
                AG_bOttimizzazioneArdis = false;

                // Summary shown only when the caller asks for it: first the parts that were not
                // placed, then the program count.
                if(bRisultato) {
                    if(_edt.AG_aPezziOttimizzati != null) {
                        // Avviso eventuali pezzi esclusi peerchè vuoti
                        string sMsg = "";
                        // A part is listed when it asked for at least one piece but
                        // AG_nQuantitaOttim is below 1. For example, code "P12" with quantity 3
                        // and optimized quantity 0 appears as "P12" on its own line.
                        for(int n = 0; n < _edt.AG_aPezziOttimizzati.Count; n++) {
                            Editor.stPezzoOttimizzato s;
                            s = (Editor.stPezzoOttimizzato)_edt.AG_aPezziOttimizzati[n];
                            if(s.AG_nQuantita >= 1 && s.AG_nQuantitaOttim < 1) {
                                sMsg += s.AG_sCodice + "\n";
                            }
                        }
                        // The list is released after the scan whatever its content. The report
                        // message is shown only if at least one code was collected.
                        _edt.AG_aPezziOttimizzati = null;
                        Funzioni.RisorsaStringa(370, AG_sLingua, out sTmp);
                        if(sMsg != "") MessageBox.Show(sTmp + sMsg, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Resource string 242 followed by the count, e.g. "<text> 4" when the last
                    // enumeration listed four result XMLs.
                    Funzioni.RisorsaStringa(242, AG_sLingua, out sTmp);
                    MessageBox.Show(sTmp + " " + nNumProgrammi.ToString(), "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                if(AG_bDebug) Funzioni.ScriveDebug("BeamMainForm", 23, 0, "Ottimizzazione-" + sFileCsv, "", "", 1, AG_sLingua);
            } catch(Exception ex) {
                // Logged even with debug off: level 0 is passed instead of 1, and the stack trace
                // is included. The run flags are then cleared and the message shown. Files changed
                // before the exception stay as they are, and an optimizer process already started
                // is not killed here.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "Ottimizzazione-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua);
                AG_bOttimizzazioneArdisRipetDimX = false;
                AG_bOttimizzazioneArdisRipetDimY = false;
                AG_bOttimizzazioneArdisRipetDimY5 = false;
                AG_bOttimizzazioneArdisRipetTrasversaliX = false;
                AG_bOttimizzazioneArdisRipetTrasversaliX2 = false;
                AG_bOttimizzazioneArdisRipetTrasversaliY = false;
                AG_bOttimizzazioneArdis = false;
                MessageBox.Show(ex.Message, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
