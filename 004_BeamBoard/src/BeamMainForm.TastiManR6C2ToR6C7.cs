/*
 * Handles six maintenance keys, R6C2 to R6C7, for the main form. Each method finds its own entry
 * in AG_aManutenzione by key name, checks TestIpc, and then scans the notifiable devices of the
 * first synoptic page for the one whose MatrixLine equals the entry's tag. A device value of "1"
 * sets AG_bManutenzione and may append a history line to CfgMac.Dll in the Bin folder. Once
 * AG_dRitardoManuten seconds have passed since the key's own AG_dtR6Cn timestamp, it also lights
 * and pulses the matching button on the _Manutenzione form; any other value resets and stops that
 * button. The six methods differ only in the key name, the timestamp field and the button; they
 * share AG_aManutenzione, CfgMac.Dll and _Manutenzione, and each logs failures through
 * ScriveDebug.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using RalneVo.ClassLibraries;
using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;
using RalneVo.DigitalSynoptic.v2;
using System.IO;
using DeviceStruct = RalneVo.DigitalSynoptic.v2.DeviceStruct;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Takes no arguments and returns nothing; every outcome is a side effect on the R6C2
        /// button of _Manutenzione, on CfgMac.Dll or on AG_bManutenzione, so callers can invoke it
        /// repeatedly to follow the device state.
        /// </summary>
        public void btnTastiManR6C2_Pagina_Click()
        {

            try
            {
                Boolean trovato = false;
                // sKey is overwritten by every entry the search examines, so after the loop it
                // describes the R6C2 key only when trovato is true.
                BeamMainForm.stManutenzione sKey = new BeamMainForm.stManutenzione();

                // A null list ends the call silently, with no message and no debug log.
                if (AG_aManutenzione == null) return;

                // Linear search by sNomeTasto; if two entries share the name, the first one found
                // wins.
                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    sKey = (BeamMainForm.stManutenzione)AG_aManutenzione[i];
                    if (sKey.sNomeTasto == "btnTastiManR6C2")
                    {
                        trovato = true;
                        break;
                    }
                }
                // With no configuration entry for this key, no device is read and no button
                // changes.
                if (!trovato)
                    return;

                // Returning here skips the whole device scan, so the button keeps whatever state
                // it had.
                if (TestIpc() == false) // Axis non pronto, errore già segnalato
                {
                    return;
                }
                // Only the first synoptic page is scanned; an empty list or a different page type
                // throws, and the catch below logs it.
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in page.digitalSynoptic1.synoptDevices)
                {
                    Device synDev = device.Device;

                    // Devices not marked Notificable are skipped before their line is even
                    // compared with the tag.
                    if (!synDev.Notificable)
                        continue;

                    // Convert.ToInt32(sKey.sTag) runs once per device; a non-numeric tag throws
                    // FormatException, which lands in the catch, so nothing on screen changes.
                    // When the page's PasswordLevel is below the device's PassLevel, message 6003
                    // is shown with message 0 as title. The loop then continues without a break,
                    // so each such device on the line raises its own dialog and the button is left
                    // alone.
                    if (page.synoptic.PasswordLevel < synDev.PassLevel && synDev.MatrixLine == Convert.ToInt32(sKey.sTag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003), page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        // Devices on other matrix lines are ignored; the first device on this line
                        // that passes the password check ends the scan, because both branches
                        // below finish with break.
                        if (synDev.MatrixLine != Convert.ToInt32(sKey.sTag))
                            continue;
                        Double value;

                        // Only the exact text "1" counts as pressed: "1.0", "True", "0" or an
                        // empty string all give 0 and take the release branch.
                        if (device.Value.ToString() == "1")
                            value = 1;
                        else
                            value = (Double)0;

                        // value can only be 1 or 0 here, so the release branch below runs whenever
                        // this one does not.
                        if (value == 1)
                        {
                            // Acceso
                            Boolean esisteFileParam = false;
                            // The path is TpaIni.GetDirBin(), then the Bin folder, then
                            // CfgMac.Dll, with Funzioni.AggiungeSep called before each of the two
                            // appends.
                            String dirMac = TpaIni.GetDirBin();
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "Bin";
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "CfgMac.Dll";

                            if (File.Exists(dirMac))
                            {
                                esisteFileParam = true;
                            }

                            // Default before the file is read: history is written only when the
                            // entry has a non-empty description.
                            Boolean scriveStorico = sKey.sDescr != "";

                            if (esisteFileParam == true)
                            {
                                String sRec = "";
                                using (StreamReader sDefDescri = new StreamReader(dirMac))
                                {
                                    // The loop never breaks, so when several lines carry the same
                                    // description, the last one read decides scriveStorico.
                                    while ((sRec = sDefDescri.ReadLine()) != null)
                                    {
                                        if (sRec.Trim() != "")
                                        {
                                            // Lines with fewer than three fields are ignored. For
                                            // example, "x;Oil;y;z" splits into four fields and, if
                                            // sDescr is "Oil", sets scriveStorico true, while
                                            // "t;Oil;" splits into three fields and sets it false.
                                            String[] sMess = sRec.Split(new[] { ";" }, StringSplitOptions.None);
                                            if (sMess.Length > 2)
                                            {
                                                if (sMess[1] == sKey.sDescr)
                                                {
                                                    // Controllo se i campi vanno scritti a storico
                                                    if (sMess.Length > 3)
                                                    {
                                                        scriveStorico = true;
                                                    }
                                                    else
                                                    {
                                                        scriveStorico = false;
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without the file, scriveStorico simply follows whether a
                                // description exists.
                                if (sKey.sDescr != "")
                                    scriveStorico = true;
                            }

                            DateTime myDateTakeDevice = DateTime.Now;
                            // Elapsed time is measured from AG_dtR6C2. With AG_dRitardoManuten at
                            // 5 and the timestamp 3 seconds old, 3 > 5 is false, so the button is
                            // not lit and no history is written, although AG_bManutenzione is
                            // still set below.
                            TimeSpan secDeltaP = myDateTakeDevice.Subtract(AG_dtR6C2);
                            if (secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                // The button is touched only when the maintenance form exists and
                                // reports itself loaded through AG_bManutenzioneLoad.
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                                {
                                    _Manutenzione.btnTastiManR6C2.ForeColor = System.Drawing.Color.Black;
                                    _Manutenzione.btnTastiManR6C2.Enabled = true;
                                    _Manutenzione.btnTastiManR6C2.Pulse(1);
                                }
                            }

                            // The same delay gate as the button, so a history line is never
                            // appended before the button could be lit.
                            if (scriveStorico && secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                dirMac = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "Bin";
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "CfgMac.Dll";

                                // File.AppendText creates the file if it is missing. The written
                                // line "time;description;" splits into three fields, so on later
                                // presses it matches sDescr with Length 3 and sets scriveStorico
                                // false, which stops further appends unless a four-field line for
                                // the same description follows it.
                                StreamWriter sFileMac = File.AppendText(dirMac);
                                sFileMac.WriteLine(DateTime.Now.ToString() + ";" + sKey.sDescr + ";" + "");
                                sFileMac.Close();
                                // Repaints the form after the file write.
                                this.Refresh();
                            }

                            // Set whether or not the delay has passed; the break stops the scan
                            // after the first device handled on this line.
                            AG_bManutenzione = true;
                            break;
    
                        }
                        else if (value == 0)
                        {
                            //Rilascio

                            if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                            {
                                // Release restores the default text colour, disables the button
                                // and stops its pulse; AG_bManutenzione is not cleared here.
                                _Manutenzione.btnTastiManR6C2.ForeColor = System.Drawing.SystemColors.ControlText;
                                _Manutenzione.btnTastiManR6C2.Enabled = false;
                                _Manutenzione.btnTastiManR6C2.StopPulse();
                            }
                            
                            break;
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                // The system error is raised only when the status label is empty and the first
                // page's first error list has no entries, so an existing message is not
                // overwritten. This reads synPageList, whereas the try block reads synoptics.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    this.SettaErrSys("BeamBoard: " + ex3.Message, 5);
                }
                // The debug log is written on every exception, with the method name and the
                // message followed by the stack trace.
                this.Funzioni.ScriveDebug("btnTastiManR6C2_Pagina_Click", 1, 0, ex3.Message.ToString() + ex3.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Same flow as btnTastiManR6C2_Pagina_Click, but bound to the key name "btnTastiManR6C3",
        /// the timestamp AG_dtR6C3 and the R6C3 button of _Manutenzione.
        /// </summary>
        public void btnTastiManR6C3_Pagina_Click()
        {
            try
            {
                Boolean trovato = false;
                BeamMainForm.stManutenzione sKey = new BeamMainForm.stManutenzione();

                // A null configuration list returns before TestIpc is called.
                if (AG_aManutenzione == null) return;

                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    sKey = (BeamMainForm.stManutenzione)AG_aManutenzione[i];
                    // Only the key name differs from the other methods; the tag and description
                    // come from the entry matched here.
                    if (sKey.sNomeTasto == "btnTastiManR6C3")
                    {
                        trovato = true;
                        break;
                    }
                }
                if (!trovato)
                    return;

                if (TestIpc() == false) // Axis non pronto, errore già segnalato
                {
                    return;
                }
                // As in the other keys, only the first synoptic page is scanned.
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in page.digitalSynoptic1.synoptDevices)
                {
                    Device synDev = device.Device;

                    if (!synDev.Notificable)
                        continue;

                    // A tag that is not a number makes Convert.ToInt32 throw, ending in the catch
                    // below; an insufficient password shows message 6003 and does not stop the
                    // scan.
                    if (page.synoptic.PasswordLevel < synDev.PassLevel && synDev.MatrixLine == Convert.ToInt32(sKey.sTag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003), page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        if (synDev.MatrixLine != Convert.ToInt32(sKey.sTag))
                            continue;
                        Double value;

                        // Any text other than "1" is treated as released.
                        if (device.Value.ToString() == "1")
                            value = 1;
                        else
                            value = (Double)0;

                        if (value == 1)
                        {
                            // Acceso
                            Boolean esisteFileParam = false;
                            String dirMac = TpaIni.GetDirBin();
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "Bin";
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "CfgMac.Dll";

                            if (File.Exists(dirMac))
                            {
                                esisteFileParam = true;
                            }

                            // Starts from the presence of a description; a matching CfgMac.Dll
                            // line with more than three fields turns history writing on, while one
                            // with exactly three turns it off.
                            Boolean scriveStorico = sKey.sDescr != "";

                            if (esisteFileParam == true)
                            {
                                String sRec = "";
                                using (StreamReader sDefDescri = new StreamReader(dirMac))
                                {
                                    while ((sRec = sDefDescri.ReadLine()) != null)
                                    {
                                        if (sRec.Trim() != "")
                                        {
                                            // A line such as "t;Oil;" gives three fields, so it is
                                            // considered; "Oil" alone gives one and is skipped.
                                            String[] sMess = sRec.Split(new[] { ";" }, StringSplitOptions.None);
                                            if (sMess.Length > 2)
                                            {
                                                if (sMess[1] == sKey.sDescr)
                                                {
                                                    // Controllo se i campi vanno scritti a storico
                                                    if (sMess.Length > 3)
                                                    {
                                                        scriveStorico = true;
                                                    }
                                                    else
                                                    {
                                                        scriveStorico = false;
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (sKey.sDescr != "")
                                    scriveStorico = true;
                            }

                            DateTime myDateTakeDevice = DateTime.Now;
                            // The delay for this key is measured from AG_dtR6C3; when it is not
                            // exceeded, the button stays unlit and no history line is written.
                            TimeSpan secDeltaP = myDateTakeDevice.Subtract(AG_dtR6C3);
                            if (secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                                {
                                    _Manutenzione.btnTastiManR6C3.ForeColor = System.Drawing.Color.Black;
                                    _Manutenzione.btnTastiManR6C3.Enabled = true;
                                    _Manutenzione.btnTastiManR6C3.Pulse(1);
                                }
                            }

                            if (scriveStorico && secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                dirMac = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "Bin";
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "CfgMac.Dll";

                                // Appends "time;description;" to the same file that was just
                                // scanned, so the next scan finds this three-field line.
                                StreamWriter sFileMac = File.AppendText(dirMac);
                                sFileMac.WriteLine(DateTime.Now.ToString() + ";" + sKey.sDescr + ";" + "");
                                sFileMac.Close();
                                this.Refresh();
                            }

                            // Marks maintenance as active even if the delay blocked the button and
                            // the history line.
                            AG_bManutenzione = true;
                            break;
    
                        }
                        else if (value == 0)
                        {
                            //Rilascio

                            if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                            {
                                // Resetting on release only happens when the maintenance form is
                                // loaded; otherwise the method just stops scanning.
                                _Manutenzione.btnTastiManR6C3.ForeColor = System.Drawing.SystemColors.ControlText;
                                _Manutenzione.btnTastiManR6C3.Enabled = false;
                                _Manutenzione.btnTastiManR6C3.StopPulse();
                            }
                            
                            break;
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                // Reports to the status bar only when no other error is already visible.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    this.SettaErrSys("BeamBoard: " + ex3.Message, 5);
                }
                this.Funzioni.ScriveDebug("btnTastiManR6C3_Pagina_Click", 1, 0, ex3.Message.ToString() + ex3.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles the R6C4 key in the same way, using AG_dtR6C4 and the R6C4 button.
        /// </summary>
        public void btnTastiManR6C4_Pagina_Click()
        {
            try
            {
                Boolean trovato = false;
                BeamMainForm.stManutenzione sKey = new BeamMainForm.stManutenzione();

                if (AG_aManutenzione == null) return;

                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    sKey = (BeamMainForm.stManutenzione)AG_aManutenzione[i];
                    // The first entry named "btnTastiManR6C4" supplies sTag and sDescr for the
                    // rest of the method.
                    if (sKey.sNomeTasto == "btnTastiManR6C4")
                    {
                        trovato = true;
                        break;
                    }
                }
                if (!trovato)
                    return;

                // When TestIpc fails, the method returns without logging anything further here.
                if (TestIpc() == false) // Axis non pronto, errore già segnalato
                {
                    return;
                }
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in page.digitalSynoptic1.synoptDevices)
                {
                    Device synDev = device.Device;

                    if (!synDev.Notificable)
                        continue;

                    // Warning dialogs come only from devices on this key's line; devices on other
                    // lines fall through to the skip below.
                    if (page.synoptic.PasswordLevel < synDev.PassLevel && synDev.MatrixLine == Convert.ToInt32(sKey.sTag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003), page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        if (synDev.MatrixLine != Convert.ToInt32(sKey.sTag))
                            continue;
                        Double value;

                        // Example: a value whose text is "1" goes to the pressed branch; "0" goes
                        // to release.
                        if (device.Value.ToString() == "1")
                            value = 1;
                        else
                            value = (Double)0;

                        if (value == 1)
                        {
                            // Acceso
                            Boolean esisteFileParam = false;
                            String dirMac = TpaIni.GetDirBin();
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "Bin";
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "CfgMac.Dll";

                            if (File.Exists(dirMac))
                            {
                                esisteFileParam = true;
                            }

                            Boolean scriveStorico = sKey.sDescr != "";

                            if (esisteFileParam == true)
                            {
                                String sRec = "";
                                // The reader is disposed by using before the file may be reopened
                                // for appending further down.
                                using (StreamReader sDefDescri = new StreamReader(dirMac))
                                {
                                    while ((sRec = sDefDescri.ReadLine()) != null)
                                    {
                                        if (sRec.Trim() != "")
                                        {
                                            String[] sMess = sRec.Split(new[] { ";" }, StringSplitOptions.None);
                                            if (sMess.Length > 2)
                                            {
                                                // The comparison with sDescr is exact and
                                                // case-sensitive, so "oil" does not match "Oil".
                                                if (sMess[1] == sKey.sDescr)
                                                {
                                                    // Controllo se i campi vanno scritti a storico
                                                    if (sMess.Length > 3)
                                                    {
                                                        scriveStorico = true;
                                                    }
                                                    else
                                                    {
                                                        scriveStorico = false;
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (sKey.sDescr != "")
                                    scriveStorico = true;
                            }

                            DateTime myDateTakeDevice = DateTime.Now;
                            // The elapsed seconds come from AG_dtR6C4; with a delay of 2 and 10
                            // seconds elapsed, both the button and the history line are allowed.
                            TimeSpan secDeltaP = myDateTakeDevice.Subtract(AG_dtR6C4);
                            if (secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                                {
                                    _Manutenzione.btnTastiManR6C4.ForeColor = System.Drawing.Color.Black;
                                    _Manutenzione.btnTastiManR6C4.Enabled = true;
                                    _Manutenzione.btnTastiManR6C4.Pulse(1);
                                }
                            }

                            // Writing needs both a positive history decision and the elapsed
                            // delay.
                            if (scriveStorico && secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                dirMac = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "Bin";
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "CfgMac.Dll";

                                StreamWriter sFileMac = File.AppendText(dirMac);
                                sFileMac.WriteLine(DateTime.Now.ToString() + ";" + sKey.sDescr + ";" + "");
                                sFileMac.Close();
                                this.Refresh();
                            }

                            // The break ends the scan after the first handled device on this line.
                            AG_bManutenzione = true;
                            break;
    
                        }
                        else if (value == 0)
                        {
                            //Rilascio

                            if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                            {
                                // The colour goes back to SystemColors.ControlText, not to Black.
                                _Manutenzione.btnTastiManR6C4.ForeColor = System.Drawing.SystemColors.ControlText;
                                _Manutenzione.btnTastiManR6C4.Enabled = false;
                                _Manutenzione.btnTastiManR6C4.StopPulse();
                            }
                            
                            break;
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                // Same reporting rule as the other keys: the status bar is set only when it is
                // empty and there are no recorded errors.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    this.SettaErrSys("BeamBoard: " + ex3.Message, 5);
                }
                this.Funzioni.ScriveDebug("btnTastiManR6C4_Pagina_Click", 1, 0, ex3.Message.ToString() + ex3.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles the R6C5 key, paired with AG_dtR6C5 and the R6C5 button.
        /// </summary>
        public void btnTastiManR6C5_Pagina_Click()
        {
            try
            {
                Boolean trovato = false;
                BeamMainForm.stManutenzione sKey = new BeamMainForm.stManutenzione();

                if (AG_aManutenzione == null) return;

                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    sKey = (BeamMainForm.stManutenzione)AG_aManutenzione[i];
                    // An entry whose name differs only in case does not match, because the string
                    // comparison is exact.
                    if (sKey.sNomeTasto == "btnTastiManR6C5")
                    {
                        trovato = true;
                        break;
                    }
                }
                if (!trovato)
                    return;

                if (TestIpc() == false) // Axis non pronto, errore già segnalato
                {
                    return;
                }
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in page.digitalSynoptic1.synoptDevices)
                {
                    Device synDev = device.Device;

                    if (!synDev.Notificable)
                        continue;

                    // PasswordLevel is read from the first page's synoptic and compared with each
                    // device's own PassLevel.
                    if (page.synoptic.PasswordLevel < synDev.PassLevel && synDev.MatrixLine == Convert.ToInt32(sKey.sTag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003), page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        if (synDev.MatrixLine != Convert.ToInt32(sKey.sTag))
                            continue;
                        Double value;

                        // The device value is compared as text, so numeric types print through
                        // their own ToString.
                        if (device.Value.ToString() == "1")
                            value = 1;
                        else
                            value = (Double)0;

                        if (value == 1)
                        {
                            // Acceso
                            Boolean esisteFileParam = false;
                            String dirMac = TpaIni.GetDirBin();
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "Bin";
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "CfgMac.Dll";

                            if (File.Exists(dirMac))
                            {
                                esisteFileParam = true;
                            }

                            // With an empty description, history is skipped unless a CfgMac.Dll
                            // line whose second field is also empty has more than three fields.
                            Boolean scriveStorico = sKey.sDescr != "";

                            if (esisteFileParam == true)
                            {
                                String sRec = "";
                                using (StreamReader sDefDescri = new StreamReader(dirMac))
                                {
                                    while ((sRec = sDefDescri.ReadLine()) != null)
                                    {
                                        if (sRec.Trim() != "")
                                        {
                                            // The split keeps empty fields, so "t;;" gives three
                                            // fields with an empty second field.
                                            String[] sMess = sRec.Split(new[] { ";" }, StringSplitOptions.None);
                                            if (sMess.Length > 2)
                                            {
                                                if (sMess[1] == sKey.sDescr)
                                                {
                                                    // Controllo se i campi vanno scritti a storico
                                                    if (sMess.Length > 3)
                                                    {
                                                        scriveStorico = true;
                                                    }
                                                    else
                                                    {
                                                        scriveStorico = false;
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (sKey.sDescr != "")
                                    scriveStorico = true;
                            }

                            DateTime myDateTakeDevice = DateTime.Now;
                            // The delay for this key uses AG_dtR6C5; the same elapsed value gates
                            // both the button and the history write.
                            TimeSpan secDeltaP = myDateTakeDevice.Subtract(AG_dtR6C5);
                            if (secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                                {
                                    _Manutenzione.btnTastiManR6C5.ForeColor = System.Drawing.Color.Black;
                                    _Manutenzione.btnTastiManR6C5.Enabled = true;
                                    // Pulse(1) starts the pulse effect on the button that has just
                                    // been re-enabled.
                                    _Manutenzione.btnTastiManR6C5.Pulse(1);
                                }
                            }

                            if (scriveStorico && secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                dirMac = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "Bin";
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "CfgMac.Dll";

                                // The appended line ends with an empty third field, which keeps it
                                // at three fields when read back.
                                StreamWriter sFileMac = File.AppendText(dirMac);
                                sFileMac.WriteLine(DateTime.Now.ToString() + ";" + sKey.sDescr + ";" + "");
                                sFileMac.Close();
                                this.Refresh();
                            }

                            // The maintenance flag is set here and is not cleared on release.
                            AG_bManutenzione = true;
                            break;
    
                        }
                        else if (value == 0)
                        {
                            //Rilascio

                            if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                            {
                                _Manutenzione.btnTastiManR6C5.ForeColor = System.Drawing.SystemColors.ControlText;
                                _Manutenzione.btnTastiManR6C5.Enabled = false;
                                // StopPulse ends any pulse started when the key was pressed.
                                _Manutenzione.btnTastiManR6C5.StopPulse();
                            }
                            
                            break;
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                // The status bar check reads the first page of synPageList.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    this.SettaErrSys("BeamBoard: " + ex3.Message, 5);
                }
                this.Funzioni.ScriveDebug("btnTastiManR6C5_Pagina_Click", 1, 0, ex3.Message.ToString() + ex3.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles the R6C6 key, paired with AG_dtR6C6 and the R6C6 button.
        /// </summary>
        public void btnTastiManR6C6_Pagina_Click()
        {
            try
            {
                Boolean trovato = false;
                BeamMainForm.stManutenzione sKey = new BeamMainForm.stManutenzione();

                if (AG_aManutenzione == null) return;

                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    sKey = (BeamMainForm.stManutenzione)AG_aManutenzione[i];
                    // The search stops at the first entry with this name.
                    if (sKey.sNomeTasto == "btnTastiManR6C6")
                    {
                        trovato = true;
                        break;
                    }
                }
                if (!trovato)
                    return;

                if (TestIpc() == false) // Axis non pronto, errore già segnalato
                {
                    return;
                }
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in page.digitalSynoptic1.synoptDevices)
                {
                    Device synDev = device.Device;

                    if (!synDev.Notificable)
                        continue;

                    // Each device passing the Notificable check is compared with the tag here, so
                    // a failed conversion aborts on the first such device.
                    if (page.synoptic.PasswordLevel < synDev.PassLevel && synDev.MatrixLine == Convert.ToInt32(sKey.sTag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003), page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        if (synDev.MatrixLine != Convert.ToInt32(sKey.sTag))
                            continue;
                        Double value;

                        // Pressed only on the exact text "1".
                        if (device.Value.ToString() == "1")
                            value = 1;
                        else
                            value = (Double)0;

                        if (value == 1)
                        {
                            // Acceso
                            Boolean esisteFileParam = false;
                            String dirMac = TpaIni.GetDirBin();
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "Bin";
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "CfgMac.Dll";

                            if (File.Exists(dirMac))
                            {
                                esisteFileParam = true;
                            }

                            // The initial choice is overridden only by a CfgMac.Dll line whose
                            // second field equals the description.
                            Boolean scriveStorico = sKey.sDescr != "";

                            if (esisteFileParam == true)
                            {
                                String sRec = "";
                                using (StreamReader sDefDescri = new StreamReader(dirMac))
                                {
                                    while ((sRec = sDefDescri.ReadLine()) != null)
                                    {
                                        if (sRec.Trim() != "")
                                        {
                                            String[] sMess = sRec.Split(new[] { ";" }, StringSplitOptions.None);
                                            // Lines need at least three fields to be considered at
                                            // all.
                                            if (sMess.Length > 2)
                                            {
                                                if (sMess[1] == sKey.sDescr)
                                                {
                                                    // Controllo se i campi vanno scritti a storico
                                                    if (sMess.Length > 3)
                                                    {
                                                        scriveStorico = true;
                                                    }
                                                    else
                                                    {
                                                        scriveStorico = false;
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (sKey.sDescr != "")
                                    scriveStorico = true;
                            }

                            DateTime myDateTakeDevice = DateTime.Now;
                            // The elapsed time is taken from AG_dtR6C6 and compared with the
                            // shared AG_dRitardoManuten.
                            TimeSpan secDeltaP = myDateTakeDevice.Subtract(AG_dtR6C6);
                            if (secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                                {
                                    _Manutenzione.btnTastiManR6C6.ForeColor = System.Drawing.Color.Black;
                                    _Manutenzione.btnTastiManR6C6.Enabled = true;
                                    _Manutenzione.btnTastiManR6C6.Pulse(1);
                                }
                            }

                            if (scriveStorico && secDeltaP.TotalSeconds > AG_dRitardoManuten)
                            {
                                dirMac = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "Bin";
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "CfgMac.Dll";

                                // The line is appended to CfgMac.Dll in the Bin folder, the file
                                // the scan above just read.
                                StreamWriter sFileMac = File.AppendText(dirMac);
                                sFileMac.WriteLine(DateTime.Now.ToString() + ";" + sKey.sDescr + ";" + "");
                                sFileMac.Close();
                                this.Refresh();
                            }

                            // The scan ends here after the first handled device.
                            AG_bManutenzione = true;
                            break;
    
                        }
                        else if (value == 0)
                        {
                            //Rilascio

                            if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                            {
                                // On release, the button is greyed out again by disabling it.
                                _Manutenzione.btnTastiManR6C6.ForeColor = System.Drawing.SystemColors.ControlText;
                                _Manutenzione.btnTastiManR6C6.Enabled = false;
                                _Manutenzione.btnTastiManR6C6.StopPulse();
                            }
                            
                            break;
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                // Falls back to logging alone when another error is already displayed.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    this.SettaErrSys("BeamBoard: " + ex3.Message, 5);
                }
                this.Funzioni.ScriveDebug("btnTastiManR6C6_Pagina_Click", 1, 0, ex3.Message.ToString() + ex3.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles the R6C7 key, paired with AG_dtR6C7 and the R6C7 button; the elapsed value is
        /// named secDeltaM here but is used as in the other keys.
        /// </summary>
        public void btnTastiManR6C7_Pagina_Click()
        {
            try
            {
                Boolean trovato = false;
                BeamMainForm.stManutenzione sKey = new BeamMainForm.stManutenzione();

                if (AG_aManutenzione == null) return;

                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    sKey = (BeamMainForm.stManutenzione)AG_aManutenzione[i];
                    // The key name "btnTastiManR6C7" selects the entry that provides the tag and
                    // description.
                    if (sKey.sNomeTasto == "btnTastiManR6C7")
                    {
                        trovato = true;
                        break;
                    }
                }
                if (!trovato)
                    return;

                if (TestIpc() == false) // Axis non pronto, errore già segnalato
                {
                    return;
                }
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in page.digitalSynoptic1.synoptDevices)
                {
                    Device synDev = device.Device;

                    if (!synDev.Notificable)
                        continue;

                    // A device above the page password level triggers the warning and leaves the
                    // button unchanged.
                    if (page.synoptic.PasswordLevel < synDev.PassLevel && synDev.MatrixLine == Convert.ToInt32(sKey.sTag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003), page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        if (synDev.MatrixLine != Convert.ToInt32(sKey.sTag))
                            continue;
                        Double value;

                        // Any value other than the text "1" releases the button.
                        if (device.Value.ToString() == "1")
                            value = 1;
                        else
                            value = (Double)0;

                        if (value == 1)
                        {
                            // Acceso
                            Boolean esisteFileParam = false;
                            String dirMac = TpaIni.GetDirBin();
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "Bin";
                            Funzioni.AggiungeSep(ref dirMac);
                            dirMac += "CfgMac.Dll";

                            if (File.Exists(dirMac))
                            {
                                esisteFileParam = true;
                            }

                            // History writing starts from whether a description exists and may be
                            // changed by the file scan.
                            Boolean scriveStorico = sKey.sDescr != "";

                            if (esisteFileParam == true)
                            {
                                String sRec = "";
                                using (StreamReader sDefDescri = new StreamReader(dirMac))
                                {
                                    while ((sRec = sDefDescri.ReadLine()) != null)
                                    {
                                        if (sRec.Trim() != "")
                                        {
                                            // Example: "t;Oil;" read back after an earlier press
                                            // gives three fields and turns history writing off for
                                            // "Oil".
                                            String[] sMess = sRec.Split(new[] { ";" }, StringSplitOptions.None);
                                            if (sMess.Length > 2)
                                            {
                                                if (sMess[1] == sKey.sDescr)
                                                {
                                                    // Controllo se i campi vanno scritti a storico
                                                    if (sMess.Length > 3)
                                                    {
                                                        scriveStorico = true;
                                                    }
                                                    else
                                                    {
                                                        scriveStorico = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (sKey.sDescr != "")
                                    scriveStorico = true;
                            }

                            DateTime myDateTakeDevice = DateTime.Now;
                            // The elapsed time is measured from AG_dtR6C7 and reused for the
                            // history check below.
                            TimeSpan secDeltaM = myDateTakeDevice.Subtract(AG_dtR6C7);
                            if (secDeltaM.TotalSeconds > AG_dRitardoManuten)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                                {
                                    _Manutenzione.btnTastiManR6C7.ForeColor = System.Drawing.Color.Black;
                                    _Manutenzione.btnTastiManR6C7.Enabled = true;
                                    _Manutenzione.btnTastiManR6C7.Pulse(1);
                                }
                            }


                            // Appends only when the history decision is positive and the delay has
                            // passed.
                            if (scriveStorico && secDeltaM.TotalSeconds > AG_dRitardoManuten)
                            {
                                dirMac = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "Bin";
                                Funzioni.AggiungeSep(ref dirMac);
                                dirMac += "CfgMac.Dll";

                                StreamWriter sFileMac = File.AppendText(dirMac);
                                sFileMac.WriteLine(DateTime.Now.ToString() + ";" + sKey.sDescr + ";" + "");
                                sFileMac.Close();
                                this.Refresh();
                            }

                            // Sets the maintenance flag and stops the scan, as in the other keys.
                            AG_bManutenzione = true;
                            break;
    
                        }
                        else if (value == 0)
                        {
                            //Rilascio

                            if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad == true)
                            {
                                // Restores the default colour, disables the button and stops its
                                // pulse on release.
                                _Manutenzione.btnTastiManR6C7.ForeColor = System.Drawing.SystemColors.ControlText;
                                _Manutenzione.btnTastiManR6C7.Enabled = false;
                                _Manutenzione.btnTastiManR6C7.StopPulse();
                            }
                            
                            break;
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                // Exceptions from this key follow the same reporting and logging path as the other
                // five.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    this.SettaErrSys("BeamBoard: " + ex3.Message, 5);
                }
                this.Funzioni.ScriveDebug("btnTastiManR6C7_Pagina_Click", 1, 0, ex3.Message.ToString() + ex3.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

    }
}
