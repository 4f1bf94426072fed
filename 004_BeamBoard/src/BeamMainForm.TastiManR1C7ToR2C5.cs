/*
 * Keeps six maintenance keys on the maintenance window (R1C7 and R2C1 to R2C5) in step with
 * digital inputs read from the first synoptic page, with one public method per key. Each method
 * looks up its key by name in AG_aManutenzione to get a matrix line in sTag and a description in
 * sDescr. After TestIpc succeeds, it scans the page's notifiable devices for the one on that line.
 * An input of 1 sets AG_bManutenzione; once the key's own AG_dt field is more than
 * AG_dRitardoManuten seconds old, it also enables and pulses the key and may append a
 * "time;description;" line to CfgMac.Dll. An input of 0 disables the key, and every method reports
 * errors through SettaErrSys and Funzioni.ScriveDebug.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using DevComponents.DotNetBar;
using Tao.Platform.Windows;
using RalneVo.ClassLibraries;
using RalneVo.DigitalSynoptic.v2;
using Infragistics.Win.UltraWinGrid;
using RalneVo.DBConf.v2;
namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Reads the state of maintenance key R1C7 and shows it on the maintenance window. It takes
        /// no arguments and returns nothing, so every result is a side effect on _Manutenzione,
        /// AG_bManutenzione, CfgMac.Dll or the error display. Each early return below leaves all of
        /// these unchanged.
        /// </summary>
        public void btnTastiManR1C7_Pagina_Click()
        
        {
            // Any exception raised in the body is caught below and reported instead of reaching
            // the caller. Examples are a non-numeric sTag in Convert.ToInt32 or an I/O error on
            // CfgMac.Dll.
            try
            {
                // Becomes true only when the lookup below finds an entry named for this key.
                bool bDato = false;
                // Without a maintenance table there is no tag to match, so the call does nothing.
                if (AG_aManutenzione == null) return;
                
                // stManut holds the last entry examined. After a successful lookup it is the
                // matching entry, and the rest of the method reads its sTag and sDescr.
                stManutenzione stManut = new stManutenzione();
                //Verifica se è censito il tasto di manutenzione
                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    stManut = (stManutenzione)AG_aManutenzione[i];
                    // The name comparison is exact and case-sensitive. If two entries share the
                    // name, the first one in the list wins because of the break.
                    if (stManut.sNomeTasto == "btnTastiManR1C7")
                    {
                        bDato = true;
                        break;
                    }
                }
                // Keys not listed in AG_aManutenzione are ignored silently: no message is shown
                // and the button does not change.
                if (!bDato) return;


                // When TestIpc returns false, the method returns before looking at any device, so
                // the button keeps its previous look.
                if (!TestIpc()) return;               //Lettura del Digitale.
                // Only the first entry of _devicesAndMsg.synoptics is searched. Its
                // digitalSynoptic1 holds the device list, and its synoptic holds the current
                // password level used below.
                SynopticPage synPage = (SynopticPage)_devicesAndMsg.synoptics[0];
                //Elenco dei dispositivi
                foreach (DeviceStruct structDevice in synPage.digitalSynoptic1.synoptDevices)
                {
                    Device sDevice = structDevice.Device;
                    // Devices not flagged as notifiable are skipped entirely, even when they sit
                    // on the key's matrix line, and they produce no message.
                    if (Convert.ToBoolean(sDevice.Notificable))             //Notificabile
                    {
                        // The key is acted on only when the current password level is at least the
                        // device's PassLevel. For example, level 2 against PassLevel 3 goes to the
                        // else branch and shows a warning instead.
                        if (synPage.synoptic.PasswordLevel >= sDevice.PassLevel)
                        {
                            // sTag is parsed as an integer for every device checked. A tag of "12"
                            // matches the device whose MatrixLine is 12, while a non-numeric tag
                            // raises a FormatException that ends up in the catch.
                            if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                            {
                                double dato = 0;
                                // The input counts as on only when its text is exactly "1". Values
                                // whose text is "0", "True" or "1.0" all give 0.
                                if (structDevice.Value.ToString() == "1") dato = 1.0;
                                else dato = 0.0;

                                // The on branch handles the description log and the pulse; the
                                // else branch turns the key off.
                                if (dato == 1)
                                {   
                                    //Read File di configurazione
                                    bool bDescrizione = false;
                                    // The path is built as the GetDirBin folder, a separator,
                                    // "Bin", a separator and then "CfgMac.Dll". AggiungeSep is
                                    // called before each append so the parts join into one path.
                                    string wfileIni = "";
                                    wfileIni = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "Bin";
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "CfgMac.Dll";
                                    // When the file exists, its lines decide whether the
                                    // description is logged. When it does not exist, the else
                                    // branch decides from sDescr alone.
                                    if (File.Exists(wfileIni)) bDescrizione = true;
                                    // Starting value: log only when the entry has a non-empty
                                    // description. The file scan below may overwrite it.
                                    bool wInserisceDescrizione = stManut.sDescr != "";
                                    if (bDescrizione)
                                    {
                                        string sLine = "";
                                        using (StreamReader sr = new StreamReader(wfileIni))
                                        {
                                            // The whole file is read with no break, so the last
                                            // line whose second field equals sDescr decides the
                                            // result.
                                            while ((sLine = sr.ReadLine()) != null)
                                            {
                                                // Blank and whitespace-only lines are skipped.
                                                if (sLine.Trim() != "")
                                                {
                                                    string[] sCampi = sLine.Split(';');
                                                    // A line needs at least three fields, that is at
                                                    // least two semicolons, to be checked. For example,
                                                    // "T;Filtro" splits into two fields and is ignored.
                                                    // "T;Filtro;" splits into "T", "Filtro" and an empty
                                                    // third field, so it is checked.
                                                    if (sCampi.Length > 2)
                                                    {
                                                        // Exact, case-sensitive comparison of the second
                                                        // field with the entry's description.
                                                        if (sCampi[1] == stManut.sDescr)
                                                        {
                                                            // A line written by this method splits into three
                                                            // fields ("T;Filtro;" gives Length 3). So once a
                                                            // description is in the file, it is not appended
                                                            // again. A matching line with four or more fields,
                                                            // such as "T;Filtro;x;", turns logging back on.
                                                            if (sCampi.Length > 3) wInserisceDescrizione = true;          //Inserisce la descrizione da sistema 
                                                            else wInserisceDescrizione = false;                             //                    da shortcuts
                                                        }
                                                    }
                                                }
                                            }
                                            // The reader is released, by this call or by the end
                                            // of the using block, before the append below opens
                                            // the same file for writing.
                                            sr.Close();
                                        }
                                    }
                                    else
                                    {
                                        // With no file, logging depends only on the description:
                                        // any non-empty sDescr is logged, subject to the delay
                                        // check below.
                                        if (stManut.sDescr != "") wInserisceDescrizione = true;
                                    }

                                    // Elapsed time is measured from AG_dtR1C7. This method reads
                                    // AG_dtR1C7 but does not set it, so the reference point is
                                    // whatever other code stores there.
                                    DateTime time = DateTime.Now;
                                    TimeSpan oTime = time.Subtract(AG_dtR1C7);
                                    // The comparison is strictly greater. With AG_dRitardoManuten
                                    // at 5, an elapsed time of exactly 5.0 seconds does nothing
                                    // here, while 5.1 seconds enables the key.
                                    if ((oTime.TotalSeconds) > AG_dRitardoManuten)
                                    {
                                        // The key is updated only when the maintenance window
                                        // exists and reports AG_bManutenzioneLoad. Otherwise the
                                        // input is still recorded in AG_bManutenzione and may
                                        // still be logged.
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                // Black text and Enabled mark the key as active
                                                // while its input is on.
                                                _Manutenzione.btnTastiManR1C7.ForeColor = Color.Black;
                                                _Manutenzione.btnTastiManR1C7.Enabled = true;
                                                // Pulse starts the button's pulse effect; StopPulse
                                                // in the off branch ends it.
                                                _Manutenzione.btnTastiManR1C7.Pulse(1);
                                            }
                                        }
                                    }
                                    //Aggiunge la descrizione al file di configurazione
                                    if ((wInserisceDescrizione) && ((oTime.TotalSeconds) > AG_dRitardoManuten))
                                    {
                                         // Appending needs both a description to log and the same
                                         // elapsed-time condition as the button update, so nothing
                                         // is written within the delay window. The path is rebuilt
                                         // exactly as it was for the read.
                                         wfileIni = TpaIni.GetDirBin();
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "Bin";
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "CfgMac.Dll";
                                        // File.AppendText creates CfgMac.Dll if it is missing, so
                                        // the first logged description also creates the file that
                                        // later scans read.
                                        StreamWriter file = File.AppendText(wfileIni);
                                        // The new line has the form "time;description;", which
                                        // splits into three fields. That is why later scans treat
                                        // this description as already logged. The time text uses
                                        // the current culture's format.
                                        file.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                                        file.Close();
                                        // Repaints the form after the write.
                                        this.Refresh();
                                    }
                                    // Set whenever the input reads 1, even when the delay has not
                                    // passed and nothing else changed. No method in this document
                                    // clears it.
                                    AG_bManutenzione = true;
                                }
                                else
                                {
                                    // Off branch: if the maintenance window is loaded, the key
                                    // gets the system text colour back, is disabled and stops
                                    // pulsing. No delay check applies here.
                                    if (dato == 0)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                // SystemColors.ControlText undoes the Black set in
                                                // the on branch.
                                                _Manutenzione.btnTastiManR1C7.ForeColor = SystemColors.ControlText;
                                                _Manutenzione.btnTastiManR1C7.Enabled = false;
                                                _Manutenzione.btnTastiManR1C7.StopPulse();
                                            }
                                        }
                                    }    
                                }
                                // Scanning stops at the first device that passes all three checks,
                                // so only one device per call drives the key.
                                break;
                            }     
                        }
                        else if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                        {
                            // A notifiable device on the key's line whose PassLevel is above the
                            // current level shows message 6003, with message 0 as the title, and
                            // scanning continues. Several such devices therefore show several
                            // boxes, and every call that reaches them shows the boxes again.
                            MessageBox.Show(ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }   
                    }
                }    
            }
            catch(Exception err)
            {
                //Visualizza il messaggio di errore a monitor.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0 ))
                {
                    // The error goes to the system error display only when the status label is
                    // empty and the first module of the first page in synPageList has no errors,
                    // so an existing message is not overwritten.
                    SettaErrSys("BeamBoard: " + err.Message, 5);
                    
                }
                // The debug log entry is written in every case, with the method name followed by
                // the message and the stack trace.
                Funzioni.ScriveDebug("btnTastiManR1C7_Pagina_Click", 1, 0, err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua,false);
            }
        }

        /// <summary>
        /// Runs the same steps as btnTastiManR1C7_Pagina_Click for key R2C1: the entry named
        /// "btnTastiManR2C1", the button btnTastiManR2C1 on _Manutenzione and the timestamp
        /// AG_dtR2C1.
        /// </summary>
        public void btnTastiManR2C1_Pagina_Click()
        {
            try
            {
                bool bDato = false;
                // With no maintenance table, nothing happens.
                if (AG_aManutenzione == null) return;

                // After the loop, stManut is the entry for R2C1 whenever bDato is true.
                stManutenzione stManut = new stManutenzione();
                //Verifica se è censito il tasto di manutenzione
                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    stManut = (stManutenzione)AG_aManutenzione[i];
                    // Only the entry named "btnTastiManR2C1" is used. Its sTag picks the device
                    // line and its sDescr is the text that may be logged.
                    if (stManut.sNomeTasto == "btnTastiManR2C1")
                    {
                        bDato = true;
                        break;
                    }
                }
                if (!bDato) return;


                // If TestIpc fails, the call ends with no change to the button or the flag.
                if (!TestIpc()) return;               //Lettura del Digitale.
                SynopticPage synPage = (SynopticPage)_devicesAndMsg.synoptics[0];
                //Elenco dei dispositivi
                foreach (DeviceStruct structDevice in synPage.digitalSynoptic1.synoptDevices)
                {
                    Device sDevice = structDevice.Device;
                    if (Convert.ToBoolean(sDevice.Notificable))             //Notificabile
                    {
                        // A device on this line with too high a PassLevel takes the else branch
                        // and shows the warning.
                        if (synPage.synoptic.PasswordLevel >= sDevice.PassLevel)
                        {
                            if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                            {
                                double dato = 0;
                                // Only a value whose text is exactly "1" is treated as on.
                                if (structDevice.Value.ToString() == "1") dato = 1.0;
                                else dato = 0.0;

                                if (dato == 1)
                                {
                                    //Read File di configurazione
                                    bool bDescrizione = false;
                                    string wfileIni = "";
                                    wfileIni = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "Bin";
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "CfgMac.Dll";
                                    if (File.Exists(wfileIni)) bDescrizione = true;
                                    // Logging starts enabled for a non-empty description and may
                                    // be turned off by a matching line in the file.
                                    bool wInserisceDescrizione = stManut.sDescr != "";
                                    if (bDescrizione)
                                    {
                                        string sLine = "";
                                        using (StreamReader sr = new StreamReader(wfileIni))
                                        {
                                            // Every line is read, and a later matching line
                                            // overrides an earlier one.
                                            while ((sLine = sr.ReadLine()) != null)
                                            {
                                                if (sLine.Trim() != "")
                                                {
                                                    string[] sCampi = sLine.Split(';');
                                                    if (sCampi.Length > 2)
                                                    {
                                                        if (sCampi[1] == stManut.sDescr)
                                                        {
                                                            // The three fields produced by this method's own
                                                            // "time;description;" lines turn logging off; four
                                                            // or more fields turn it on.
                                                            if (sCampi.Length > 3) wInserisceDescrizione = true;          //Inserisce la descrizione da sistema 
                                                            else wInserisceDescrizione = false;                             //                    da shortcuts
                                                        }
                                                    }
                                                }
                                            }
                                            sr.Close();
                                        }
                                    }
                                    else
                                    {
                                        if (stManut.sDescr != "") wInserisceDescrizione = true;
                                    }

                                    DateTime time = DateTime.Now;
                                    // The delay is measured from AG_dtR2C1, which this method
                                    // reads but does not set.
                                    TimeSpan oTime = time.Subtract(AG_dtR2C1);
                                    // For example, with AG_dRitardoManuten at 10, an elapsed time
                                    // of 12.5 seconds enables and pulses the key, while 8 seconds
                                    // leaves it as it was.
                                    if ((oTime.TotalSeconds) > AG_dRitardoManuten)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C1.ForeColor = Color.Black;
                                                _Manutenzione.btnTastiManR2C1.Enabled = true;
                                                _Manutenzione.btnTastiManR2C1.Pulse(1);
                                            }
                                        }
                                    }
                                    //Aggiunge la descrizione al file di configurazione
                                    if ((wInserisceDescrizione) && ((oTime.TotalSeconds) > AG_dRitardoManuten))
                                    {
                                        // The append needs both the logging decision and the
                                        // passed delay. The path is rebuilt exactly as it was for
                                        // the read.
                                        wfileIni = TpaIni.GetDirBin();
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "Bin";
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "CfgMac.Dll";
                                        // Creates CfgMac.Dll if it is missing, then writes one
                                        // line at its end.
                                        StreamWriter file = File.AppendText(wfileIni);
                                        file.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                                        file.Close();
                                        this.Refresh();
                                    }
                                    // Marks maintenance as requested whenever the R2C1 input reads
                                    // 1, whatever the delay.
                                    AG_bManutenzione = true;
                                }
                                else
                                {
                                    // Input 0: the key is disabled and its pulse stopped, without
                                    // any delay check.
                                    if (dato == 0)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C1.ForeColor = SystemColors.ControlText;
                                                _Manutenzione.btnTastiManR2C1.Enabled = false;
                                                _Manutenzione.btnTastiManR2C1.StopPulse();
                                            }
                                        }
                                    }
                                }
                                // Ends the device scan after the first device that passes all
                                // checks.
                                break;
                            }
                        }
                        else if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                        {
                            // The warning appears for each matching device whose PassLevel is
                            // above the current level, and scanning goes on.
                            MessageBox.Show(ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                //Visualizza il messaggio di errore a monitor.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    // Reported only when no message is already in the status label and the first
                    // module's error list is empty.
                    SettaErrSys("BeamBoard: " + err.Message, 5);

                }
                // Always logged for debugging, with message and stack trace.
                Funzioni.ScriveDebug("btnTastiManR2C1_Pagina_Click", 1, 0, err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Runs the same steps for key R2C2, using the entry named "btnTastiManR2C2", the button
        /// btnTastiManR2C2 and the timestamp AG_dtR2C2.
        /// </summary>
        public void btnTastiManR2C2_Pagina_Click()
        {
            try
            {
                bool bDato = false;
                // With no table, there is nothing to look up.
                if (AG_aManutenzione == null) return;

                stManutenzione stManut = new stManutenzione();
                //Verifica se è censito il tasto di manutenzione
                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    stManut = (stManutenzione)AG_aManutenzione[i];
                    // Looks for the entry named "btnTastiManR2C2"; if none exists, the next check
                    // returns.
                    if (stManut.sNomeTasto == "btnTastiManR2C2")
                    {
                        bDato = true;
                        break;
                    }
                }
                if (!bDato) return;


                // Devices are read only after TestIpc succeeds.
                if (!TestIpc()) return;               //Lettura del Digitale.
                SynopticPage synPage = (SynopticPage)_devicesAndMsg.synoptics[0];
                //Elenco dei dispositivi
                foreach (DeviceStruct structDevice in synPage.digitalSynoptic1.synoptDevices)
                {
                    Device sDevice = structDevice.Device;
                    // Devices that are not notifiable are never checked against the tag.
                    if (Convert.ToBoolean(sDevice.Notificable))             //Notificabile
                    {
                        if (synPage.synoptic.PasswordLevel >= sDevice.PassLevel)
                        {
                            if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                            {
                                double dato = 0;
                                // Any text other than exactly "1" counts as off and takes the
                                // disable branch.
                                if (structDevice.Value.ToString() == "1") dato = 1.0;
                                else dato = 0.0;

                                if (dato == 1)
                                {
                                    //Read File di configurazione
                                    bool bDescrizione = false;
                                    string wfileIni = "";
                                    wfileIni = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "Bin";
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "CfgMac.Dll";
                                    // The file's existence chooses between scanning it and relying
                                    // on sDescr alone.
                                    if (File.Exists(wfileIni)) bDescrizione = true;
                                    bool wInserisceDescrizione = stManut.sDescr != "";
                                    if (bDescrizione)
                                    {
                                        string sLine = "";
                                        using (StreamReader sr = new StreamReader(wfileIni))
                                        {
                                            while ((sLine = sr.ReadLine()) != null)
                                            {
                                                if (sLine.Trim() != "")
                                                {
                                                    string[] sCampi = sLine.Split(';');
                                                    if (sCampi.Length > 2)
                                                    {
                                                        if (sCampi[1] == stManut.sDescr)
                                                        {
                                                            // Field count decides the result: three fields mean
                                                            // already logged by this method, and four or more
                                                            // mean log again.
                                                            if (sCampi.Length > 3) wInserisceDescrizione = true;          //Inserisce la descrizione da sistema 
                                                            else wInserisceDescrizione = false;                             //                    da shortcuts
                                                        }
                                                    }
                                                }
                                            }
                                            sr.Close();
                                        }
                                    }
                                    else
                                    {
                                        if (stManut.sDescr != "") wInserisceDescrizione = true;
                                    }

                                    DateTime time = DateTime.Now;
                                    // The R2C2 delay is counted from AG_dtR2C2.
                                    TimeSpan oTime = time.Subtract(AG_dtR2C2);
                                    // Only a strictly greater elapsed time enables the key; an
                                    // equal time does not.
                                    if ((oTime.TotalSeconds) > AG_dRitardoManuten)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C2.ForeColor = Color.Black;
                                                _Manutenzione.btnTastiManR2C2.Enabled = true;
                                                _Manutenzione.btnTastiManR2C2.Pulse(1);
                                            }
                                        }
                                    }
                                    //Aggiunge la descrizione al file di configurazione
                                    if ((wInserisceDescrizione) && ((oTime.TotalSeconds) > AG_dRitardoManuten))
                                    {
                                        // The path is rebuilt with the same steps used for the
                                        // read.
                                        wfileIni = TpaIni.GetDirBin();
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "Bin";
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "CfgMac.Dll";
                                        StreamWriter file = File.AppendText(wfileIni);
                                        // Writes "time;description;" so that later scans find the
                                        // description with three fields and skip it.
                                        file.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                                        file.Close();
                                        this.Refresh();
                                    }
                                    // Flag set for every on reading of R2C2.
                                    AG_bManutenzione = true;
                                }
                                else
                                {
                                    // The off branch changes the key only if the maintenance
                                    // window is loaded.
                                    if (dato == 0)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C2.ForeColor = SystemColors.ControlText;
                                                _Manutenzione.btnTastiManR2C2.Enabled = false;
                                                _Manutenzione.btnTastiManR2C2.StopPulse();
                                            }
                                        }
                                    }
                                }
                                // The first device that passes all checks settles the key's state
                                // for this call.
                                break;
                            }
                        }
                        else if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                        {
                            // The warning for an insufficient password level is shown per matching
                            // device.
                            MessageBox.Show(ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                //Visualizza il messaggio di errore a monitor.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    // Shown only when no other message or module error is already displayed.
                    SettaErrSys("BeamBoard: " + err.Message, 5);

                }
                // The debug entry names this method so that the log shows which key failed.
                Funzioni.ScriveDebug("btnTastiManR2C2_Pagina_Click", 1, 0, err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Runs the same steps for key R2C3, using the entry named "btnTastiManR2C3", the button
        /// btnTastiManR2C3 and the timestamp AG_dtR2C3.
        /// </summary>
        public void btnTastiManR2C3_Pagina_Click()
        {
            try
            {
                bool bDato = false;
                // With no table, the call returns at once.
                if (AG_aManutenzione == null) return;

                stManutenzione stManut = new stManutenzione();
                //Verifica se è censito il tasto di manutenzione
                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    stManut = (stManutenzione)AG_aManutenzione[i];
                    // Exact name "btnTastiManR2C3"; the first match in list order is used.
                    if (stManut.sNomeTasto == "btnTastiManR2C3")
                    {
                        bDato = true;
                        break;
                    }
                }
                if (!bDato) return;


                // The call stops here when TestIpc fails.
                if (!TestIpc()) return;               //Lettura del Digitale.
                SynopticPage synPage = (SynopticPage)_devicesAndMsg.synoptics[0];
                //Elenco dei dispositivi
                foreach (DeviceStruct structDevice in synPage.digitalSynoptic1.synoptDevices)
                {
                    Device sDevice = structDevice.Device;
                    if (Convert.ToBoolean(sDevice.Notificable))             //Notificabile
                    {
                        // A password level equal to PassLevel is enough: for example, 3 against 3
                        // passes.
                        if (synPage.synoptic.PasswordLevel >= sDevice.PassLevel)
                        {
                            // A non-numeric sTag throws here and is handled by the catch, so no
                            // button changes.
                            if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                            {
                                double dato = 0;
                                // "1" means on and anything else means off.
                                if (structDevice.Value.ToString() == "1") dato = 1.0;
                                else dato = 0.0;

                                if (dato == 1)
                                {
                                    //Read File di configurazione
                                    bool bDescrizione = false;
                                    string wfileIni = "";
                                    wfileIni = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "Bin";
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "CfgMac.Dll";
                                    if (File.Exists(wfileIni)) bDescrizione = true;
                                    // An empty description starts with logging off. With no file,
                                    // it stays off.
                                    bool wInserisceDescrizione = stManut.sDescr != "";
                                    if (bDescrizione)
                                    {
                                        string sLine = "";
                                        using (StreamReader sr = new StreamReader(wfileIni))
                                        {
                                            while ((sLine = sr.ReadLine()) != null)
                                            {
                                                if (sLine.Trim() != "")
                                                {
                                                    string[] sCampi = sLine.Split(';');
                                                    if (sCampi.Length > 2)
                                                    {
                                                        // Compares the second field of each line with
                                                        // sDescr.
                                                        if (sCampi[1] == stManut.sDescr)
                                                        {
                                                            if (sCampi.Length > 3) wInserisceDescrizione = true;          //Inserisce la descrizione da sistema 
                                                            else wInserisceDescrizione = false;                             //                    da shortcuts
                                                        }
                                                    }
                                                }
                                            }
                                            sr.Close();
                                        }
                                    }
                                    else
                                    {
                                        if (stManut.sDescr != "") wInserisceDescrizione = true;
                                    }

                                    DateTime time = DateTime.Now;
                                    // The R2C3 delay is counted from AG_dtR2C3.
                                    TimeSpan oTime = time.Subtract(AG_dtR2C3);
                                    // Within AG_dRitardoManuten seconds of AG_dtR2C3, the key is
                                    // neither enabled nor logged, but the flag below is still set.
                                    if ((oTime.TotalSeconds) > AG_dRitardoManuten)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C3.ForeColor = Color.Black;
                                                _Manutenzione.btnTastiManR2C3.Enabled = true;
                                                _Manutenzione.btnTastiManR2C3.Pulse(1);
                                            }
                                        }
                                    }
                                    //Aggiunge la descrizione al file di configurazione
                                    if ((wInserisceDescrizione) && ((oTime.TotalSeconds) > AG_dRitardoManuten))
                                    {
                                        // Path rebuilt as for the read.
                                        wfileIni = TpaIni.GetDirBin();
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "Bin";
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "CfgMac.Dll";
                                        // AppendText also creates the file when it is absent.
                                        StreamWriter file = File.AppendText(wfileIni);
                                        file.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                                        file.Close();
                                        this.Refresh();
                                    }
                                    // Flag set on every on reading.
                                    AG_bManutenzione = true;
                                }
                                else
                                {
                                    // Input 0 disables the key immediately, with no delay check.
                                    if (dato == 0)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C3.ForeColor = SystemColors.ControlText;
                                                _Manutenzione.btnTastiManR2C3.Enabled = false;
                                                _Manutenzione.btnTastiManR2C3.StopPulse();
                                            }
                                        }
                                    }
                                }
                                // Only the first device that passes all checks is used.
                                break;
                            }
                        }
                        else if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                        {
                            // The message is repeated for every matching device with too high a
                            // PassLevel.
                            MessageBox.Show(ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                //Visualizza il messaggio di errore a monitor.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    // Only one system error is shown at a time, as the check above ensures.
                    SettaErrSys("BeamBoard: " + err.Message, 5);

                }
                // Always logs the message and stack trace under this method's name.
                Funzioni.ScriveDebug("btnTastiManR2C3_Pagina_Click", 1, 0, err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Runs the same steps for key R2C4, using the entry named "btnTastiManR2C4", the button
        /// btnTastiManR2C4 and the timestamp AG_dtR2C4.
        /// </summary>
        public void btnTastiManR2C4_Pagina_Click()
        {
            try
            {
                bool bDato = false;
                // A null table means no key can be found.
                if (AG_aManutenzione == null) return;

                stManutenzione stManut = new stManutenzione();
                //Verifica se è censito il tasto di manutenzione
                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    stManut = (stManutenzione)AG_aManutenzione[i];
                    // Looks up "btnTastiManR2C4"; without it, the method returns silently.
                    if (stManut.sNomeTasto == "btnTastiManR2C4")
                    {
                        bDato = true;
                        break;
                    }
                }
                if (!bDato) return;


                // TestIpc must succeed before any device is read.
                if (!TestIpc()) return;               //Lettura del Digitale.
                SynopticPage synPage = (SynopticPage)_devicesAndMsg.synoptics[0];
                //Elenco dei dispositivi
                foreach (DeviceStruct structDevice in synPage.digitalSynoptic1.synoptDevices)
                {
                    Device sDevice = structDevice.Device;
                    if (Convert.ToBoolean(sDevice.Notificable))             //Notificabile
                    {
                        if (synPage.synoptic.PasswordLevel >= sDevice.PassLevel)
                        {
                            // The matrix line in sTag selects the device that drives this key.
                            if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                            {
                                double dato = 0;
                                // The text "1" turns the key on; every other value turns it off.
                                if (structDevice.Value.ToString() == "1") dato = 1.0;
                                else dato = 0.0;

                                if (dato == 1)
                                {
                                    //Read File di configurazione
                                    bool bDescrizione = false;
                                    string wfileIni = "";
                                    wfileIni = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "Bin";
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "CfgMac.Dll";
                                    // If CfgMac.Dll is missing, the decision falls back to whether
                                    // sDescr is non-empty.
                                    if (File.Exists(wfileIni)) bDescrizione = true;
                                    bool wInserisceDescrizione = stManut.sDescr != "";
                                    if (bDescrizione)
                                    {
                                        string sLine = "";
                                        using (StreamReader sr = new StreamReader(wfileIni))
                                        {
                                            while ((sLine = sr.ReadLine()) != null)
                                            {
                                                if (sLine.Trim() != "")
                                                {
                                                    string[] sCampi = sLine.Split(';');
                                                    if (sCampi.Length > 2)
                                                    {
                                                        // A match in the second field decides by field
                                                        // count, and the last matching line wins.
                                                        if (sCampi[1] == stManut.sDescr)
                                                        {
                                                            if (sCampi.Length > 3) wInserisceDescrizione = true;          //Inserisce la descrizione da sistema 
                                                            else wInserisceDescrizione = false;                             //                    da shortcuts
                                                        }
                                                    }
                                                }
                                            }
                                            sr.Close();
                                        }
                                    }
                                    else
                                    {
                                        if (stManut.sDescr != "") wInserisceDescrizione = true;
                                    }

                                    DateTime time = DateTime.Now;
                                    // The R2C4 delay is counted from AG_dtR2C4.
                                    TimeSpan oTime = time.Subtract(AG_dtR2C4);
                                    // For example, with AG_dRitardoManuten at 3, an elapsed time
                                    // of 4 seconds enables and pulses the key.
                                    if ((oTime.TotalSeconds) > AG_dRitardoManuten)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C4.ForeColor = Color.Black;
                                                _Manutenzione.btnTastiManR2C4.Enabled = true;
                                                _Manutenzione.btnTastiManR2C4.Pulse(1);
                                            }
                                        }
                                    }
                                    //Aggiunge la descrizione al file di configurazione
                                    if ((wInserisceDescrizione) && ((oTime.TotalSeconds) > AG_dRitardoManuten))
                                    {
                                        // Path rebuilt as for the read.
                                        wfileIni = TpaIni.GetDirBin();
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "Bin";
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "CfgMac.Dll";
                                        StreamWriter file = File.AppendText(wfileIni);
                                        // The three-field line written here stops the same
                                        // description from being appended on later calls.
                                        file.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                                        file.Close();
                                        this.Refresh();
                                    }
                                    // Flag set on every on reading.
                                    AG_bManutenzione = true;
                                }
                                else
                                {
                                    // The off state clears the colour, the Enabled state and the
                                    // pulse.
                                    if (dato == 0)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C4.ForeColor = SystemColors.ControlText;
                                                _Manutenzione.btnTastiManR2C4.Enabled = false;
                                                _Manutenzione.btnTastiManR2C4.StopPulse();
                                            }
                                        }
                                    }
                                }
                                // The first qualifying device ends the scan.
                                break;
                            }
                        }
                        else if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                        {
                            // The warning is shown for each matching device with too high a
                            // PassLevel.
                            MessageBox.Show(ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                //Visualizza il messaggio di errore a monitor.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    // The system error is set only when the status label and the first module's
                    // error list are empty.
                    SettaErrSys("BeamBoard: " + err.Message, 5);

                }
                // The debug log records this method's name, the message and the stack trace.
                Funzioni.ScriveDebug("btnTastiManR2C4_Pagina_Click", 1, 0, err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Runs the same steps for key R2C5, using the entry named "btnTastiManR2C5", the button
        /// btnTastiManR2C5 and the timestamp AG_dtR2C5.
        /// </summary>
        public void btnTastiManR2C5_Pagina_Click()
        {
            try
            {
                bool bDato = false;
                // No table means no action.
                if (AG_aManutenzione == null) return;

                stManutenzione stManut = new stManutenzione();
                //Verifica se è censito il tasto di manutenzione
                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    stManut = (stManutenzione)AG_aManutenzione[i];
                    // Looks up the entry named "btnTastiManR2C5".
                    if (stManut.sNomeTasto == "btnTastiManR2C5")
                    {
                        bDato = true;
                        break;
                    }
                }
                if (!bDato) return;


                // The call returns early when TestIpc fails.
                if (!TestIpc()) return;               //Lettura del Digitale.
                SynopticPage synPage = (SynopticPage)_devicesAndMsg.synoptics[0];
                //Elenco dei dispositivi
                foreach (DeviceStruct structDevice in synPage.digitalSynoptic1.synoptDevices)
                {
                    Device sDevice = structDevice.Device;
                    if (Convert.ToBoolean(sDevice.Notificable))             //Notificabile
                    {
                        // Below the device's PassLevel, the warning branch is taken instead.
                        if (synPage.synoptic.PasswordLevel >= sDevice.PassLevel)
                        {
                            if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                            {
                                double dato = 0;
                                // Only the exact text "1" counts as on.
                                if (structDevice.Value.ToString() == "1") dato = 1.0;
                                else dato = 0.0;

                                if (dato == 1)
                                {
                                    //Read File di configurazione
                                    bool bDescrizione = false;
                                    string wfileIni = "";
                                    wfileIni = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "Bin";
                                    Funzioni.AggiungeSep(ref wfileIni);
                                    wfileIni += "CfgMac.Dll";
                                    if (File.Exists(wfileIni)) bDescrizione = true;
                                    // Logging starts as "description present" and may be changed
                                    // by the file scan.
                                    bool wInserisceDescrizione = stManut.sDescr != "";
                                    if (bDescrizione)
                                    {
                                        string sLine = "";
                                        using (StreamReader sr = new StreamReader(wfileIni))
                                        {
                                            while ((sLine = sr.ReadLine()) != null)
                                            {
                                                if (sLine.Trim() != "")
                                                {
                                                    string[] sCampi = sLine.Split(';');
                                                    if (sCampi.Length > 2)
                                                    {
                                                        if (sCampi[1] == stManut.sDescr)
                                                        {
                                                            // Three fields, the shape of this method's own
                                                            // lines, turn logging off; four or more turn it on.
                                                            if (sCampi.Length > 3) wInserisceDescrizione = true;          //Inserisce la descrizione da sistema 
                                                            else wInserisceDescrizione = false;                             //                    da shortcuts
                                                        }
                                                    }
                                                }
                                            }
                                            sr.Close();
                                        }
                                    }
                                    else
                                    {
                                        if (stManut.sDescr != "") wInserisceDescrizione = true;
                                    }

                                    DateTime time = DateTime.Now;
                                    // The R2C5 delay is counted from AG_dtR2C5, which is read here
                                    // and not set.
                                    TimeSpan oTime = time.Subtract(AG_dtR2C5);
                                    // The elapsed time must exceed AG_dRitardoManuten; an equal
                                    // time does not enable the key.
                                    if ((oTime.TotalSeconds) > AG_dRitardoManuten)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C5.ForeColor = Color.Black;
                                                _Manutenzione.btnTastiManR2C5.Enabled = true;
                                                _Manutenzione.btnTastiManR2C5.Pulse(1);
                                            }
                                        }
                                    }
                                    //Aggiunge la descrizione al file di configurazione
                                    if ((wInserisceDescrizione) && ((oTime.TotalSeconds) > AG_dRitardoManuten))
                                    {
                                        // Path rebuilt as for the read.
                                        wfileIni = TpaIni.GetDirBin();
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "Bin";
                                        Funzioni.AggiungeSep(ref wfileIni);
                                        wfileIni += "CfgMac.Dll";
                                        StreamWriter file = File.AppendText(wfileIni);
                                        // Appends "time;description;" using the current time
                                        // format.
                                        file.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                                        file.Close();
                                        this.Refresh();
                                    }
                                    // Flag set on every on reading.
                                    AG_bManutenzione = true;
                                }
                                else
                                {
                                    // The off branch applies only when the maintenance window is
                                    // loaded.
                                    if (dato == 0)
                                    {
                                        if (_Manutenzione != null)
                                        {
                                            if (_Manutenzione.AG_bManutenzioneLoad)
                                            {
                                                _Manutenzione.btnTastiManR2C5.ForeColor = SystemColors.ControlText;
                                                _Manutenzione.btnTastiManR2C5.Enabled = false;
                                                _Manutenzione.btnTastiManR2C5.StopPulse();
                                            }
                                        }
                                    }
                                }
                                // Scanning stops at the first qualifying device.
                                break;
                            }
                        }
                        else if (sDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
                        {
                            // The warning is shown per matching device whose PassLevel is above
                            // the current level.
                            MessageBox.Show(ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                //Visualizza il messaggio di errore a monitor.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    // The status message is set only if nothing is already displayed.
                    SettaErrSys("BeamBoard: " + err.Message, 5);

                }
                // Always writes the debug log entry for this method.
                Funzioni.ScriveDebug("btnTastiManR2C5_Pagina_Click", 1, 0, err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        
        
    }
}
