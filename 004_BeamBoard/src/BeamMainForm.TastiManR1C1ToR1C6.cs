/*
 * Drives six maintenance-slot buttons on a maintenance panel from live synoptic device values,
 * with one public method per slot. Each method looks up its slot entry by button name in
 * AG_aManutenzione, then finds the device whose MatrixLine equals that entry's sTag. When the
 * device value is "1" and more than AG_dRitardoManuten seconds have passed since the slot's own
 * AG_dtR1Cx timestamp, the _Manutenzione button is enabled and pulsed, and a "time;description;"
 * line may be appended to Bin\CfgMac.Dll. Any other value disables the button and stops the pulse.
 * All six methods share the form, that file and AG_bManutenzione, and each requires TestIpc to
 * pass and synoptics[0] to be a SynopticPage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;
using RalneVo.ClassLibraries;
using System.IO;
using System.Diagnostics;
using Tao.OpenGl;
namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm
    {
        /// <summary>
        /// Handles slot R1C1. It returns early if AG_aManutenzione is null, if no entry has
        /// sNomeTasto "btnTastiManR1C1", or if TestIpc fails. Otherwise it scans the synoptic
        /// devices and acts on the first notifiable device, allowed by the current password level,
        /// whose MatrixLine equals the entry's sTag, then stops. It takes no arguments and returns
        /// nothing; every effect lands on the panel button, the CfgMac.Dll file, AG_bManutenzione
        /// or the logs.
        /// </summary>
        public void btnTastiManR1C1_Pagina_Click()
        {
            try
            {
                // The flag is needed because stDevice is overwritten on every pass, so after the
                // loop it holds the last entry visited whether or not a match was found.
                Boolean bIsDeviceInConfiguration = false;
                if (AG_aManutenzione == null) return;
                // This new instance is only a starting value; once the loop breaks, stDevice holds
                // the matching entry, whose sTag and sDescr drive the rest of the method.
                stManutenzione stDevice = new stManutenzione();
                for (int i = 0; i < this.AG_aManutenzione.Count; i++)
                {
                    // The cast assumes every element of AG_aManutenzione is a stManutenzione; any
                    // other element throws and ends the call in the catch block.
                    stDevice = (stManutenzione)this.AG_aManutenzione[i];
                    // Exact, case-sensitive comparison; the first entry with this name wins, and
                    // any later duplicate is never read.
                    if (stDevice.sNomeTasto == "btnTastiManR1C1")
                    {
                        bIsDeviceInConfiguration = true;
                        break;
                    }
                }
                // An unconfigured slot does nothing at all: no button change, no file access, no
                // message.
                if (bIsDeviceInConfiguration == false) return;

                // TestIpc is reached only for configured slots, and nothing below runs unless it
                // returns true.
                if (!TestIpc()) return;
                // Only the first synoptic page is consulted; if it holds another type the cast
                // throws into the catch block.
                SynopticPage _synBoard = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in _synBoard.digitalSynoptic1.synoptDevices)
                {
                    Device _dev = device.Device;
                    // Devices not marked notifiable are skipped silently, with no password check
                    // and no message.
                    if (_dev.Notificable)
                    {
                        // The password test comes before the MatrixLine test, so the else branch
                        // checks the MatrixLine itself and warns only for this slot's device.
                        if (_synBoard.synoptic.PasswordLevel >= _dev.PassLevel)
                        {
                            // sTag is converted again on every pass; an empty or non-numeric tag
                            // throws FormatException at the first authorised notifiable device,
                            // and the call ends in the catch block.
                            if (_dev.MatrixLine != Convert.ToInt32(stDevice.sTag)) continue;

                            // dInf only ever becomes 1 or 0: the exact string "1" counts as
                            // active, while any other text, such as "0", "1.0" or "True", counts
                            // as inactive.
                            double dInf = 0;
                            if (device.Value.ToString() == "1")
                                dInf = 1;
                            else
                                dInf = 0;
                            if (dInf == 1)
                            {
                                // viene mosttata la nota

                                // 1 verifica se ci sono note da visualizzare. E' vero solo se il file \Bin\CfgMac.Dll esiste oppure
                                // è stata impostata una nota di manutenzione per le sezioni di manutenzione
                                Boolean bIsFilePresent = false;
                                // The path is the directory from TpaIni.GetDirBin, then "Bin",
                                // then "CfgMac.Dll", with Funzioni.AggiungeSep applied to it
                                // before each of the two appends.
                                String sPathFile = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "Bin";
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "CfgMac.Dll";
                                if (File.Exists(sPathFile)) bIsFilePresent = true;

                                // Starts from sDescr being non-empty; if the file exists, the last
                                // of its lines that carries this description decides instead.
                                Boolean bInformazioneDaMostrare = stDevice.sDescr != "";
                                if (bIsFilePresent) // se il file è presente devo verifyare se è stata already inserita una nota
                                {
                                    String sStringRead = "";
                                    // The using block closes the reader before the append further
                                    // down opens the same file.
                                    using (StreamReader srCfgMac = new StreamReader(sPathFile))
                                    {
                                        // Every line is read to the end and each match overwrites
                                        // the flag, so the last line carrying this description
                                        // decides it.
                                        while ((sStringRead = srCfgMac.ReadLine()) != null)
                                        {
                                            if (sStringRead.Trim() != "")
                                            {
                                                // Trace: a line this method wrote, "<time>;Filter;",
                                                // splits into three fields (time, "Filter", empty),
                                                // so it matches with Length 3 and sets the flag to
                                                // false; only a matching line with four or more
                                                // fields sets it true.
                                                string[] split = sStringRead.Split(new Char[] { ';' });
                                                // Lines with fewer than three fields, or whose
                                                // second field differs from sDescr, leave the flag
                                                // unchanged; if no line matches, a non-empty
                                                // description gets its note, as without the file.
                                                if (split.Length > 2 && split[1] == stDevice.sDescr)
                                                {
                                                    if (split.Length > 3) bInformazioneDaMostrare = true;
                                                    else bInformazioneDaMostrare = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without the file, any non-empty description allows a note;
                                    // an empty sDescr means none.
                                    if (stDevice.sDescr != "") bInformazioneDaMostrare = true;
                                }

                                // Il pulse lo metto subito, poi al prossimo giro, se ci sono note da inserire le inserisce
                                System.DateTime dtNow = System.DateTime.Now;
                                // Seconds since the slot timestamp AG_dtR1C1, which this method
                                // never updates. Example: with the stamp at 10:00:00 and
                                // AG_dRitardoManuten at 30, the value at 10:00:31 is 31 and passes
                                // the strict > test, but at exactly 10:00:30 the value 30 does
                                // not.
                                TimeSpan tmsp =  dtNow.Subtract(AG_dtR1C1);
                                // The button changes only when the panel object exists and reports
                                // AG_bManutenzioneLoad, so a missing or unloaded panel is left
                                // alone while the note step below still runs.
                                if (tmsp.TotalSeconds > AG_dRitardoManuten 
                                    && _Manutenzione != null
                                    && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C1.ForeColor = Color.Black;
                                    _Manutenzione.btnTastiManR1C1.Enabled = true;
                                    // The button is painted black and enabled just before the
                                    // pulse starts; this repeats on every active call past the
                                    // delay.
                                    _Manutenzione.btnTastiManR1C1.Pulse(1);
                                }

                                // Same delay test as the pulse but without the panel checks, so a
                                // note can be written even when the panel is not loaded.
                                if (bInformazioneDaMostrare && (tmsp.TotalSeconds > AG_dRitardoManuten))
                                {
                                    // scrive la nota sul file legalPart
                                    String sFileLegalPart = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "Bin";
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "CfgMac.Dll";
                                    // AppendText creates the file if it is missing. Trace with
                                    // description "Filter" and no file: the flag is true and one
                                    // "<time>;Filter;" line is written; on the next active call
                                    // the file exists, that line is read back with three fields,
                                    // the flag is false, and no second line is written.
                                    StreamWriter _LegOut = File.AppendText(sFileLegalPart);

                                    // The time uses the default DateTime text of the current
                                    // culture; the trailing ";" yields the empty third field that
                                    // the read step counts.
                                    _LegOut.WriteLine(System.DateTime.Now.ToString() + ";" + stDevice.sDescr + ";");
                                    // Closing flushes the line and releases the file before any
                                    // later call reads it.
                                    _LegOut.Close();
                                    this.Refresh();
                                }
                                // Set on every active reading, even before the delay has passed;
                                // these methods never set it back to false.
                                AG_bManutenzione = true;
                            }
                            else if (dInf == 0)
                            {
                                // The inactive branch uses the same panel checks as the active
                                // one: it restores the system text colour, disables the button and
                                // stops the pulse, and touches no file.
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C1.ForeColor = System.Drawing.SystemColors.ControlText;
                                    _Manutenzione.btnTastiManR1C1.Enabled = false;
                                    _Manutenzione.btnTastiManR1C1.StopPulse();
                                }
                            }
                            // Ends the scan after the first device that matched and passed the
                            // password check, whatever its value, so later devices with the same
                            // MatrixLine are ignored.
                            break;
                        }
                        else if (_dev.MatrixLine == Convert.ToInt32(stDevice.sTag))
                        {
                            // Title and text come from synLang by message ID; the box is modal
                            // over ParentForm, so the scan waits until the user closes it, then
                            // moves on to the next device.
                            MessageBox.Show(this.ParentForm, _synBoard.synoptic.synLang.GetMessage(6003),
                                 _synBoard.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The status message is set only if the status label is blank and the first page's
                // first module has an empty errorList, so an error already on screen is not
                // replaced.
                if (Convert.ToString(toolStripStatusLabel1.Text).Trim() == ""
                    && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    // The "BeamBoard: " prefix lets this error be told apart from module errors in
                    // the status area.
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                }
                // Always logs the method name, the exception message and the stack trace, whether
                // or not the status bar was updated.
                Funzioni.ScriveDebug("btnTastiManR1C1_Pagina_Click",1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles slot R1C2 with the same steps as R1C1, but keyed on "btnTastiManR1C2", timed
        /// from AG_dtR1C2 and driving _Manutenzione.btnTastiManR1C2. Any change to the shared logic
        /// has to be repeated in all six methods to keep the slots behaving alike.
        /// </summary>
        public void btnTastiManR1C2_Pagina_Click()
        {
            try
            {
                Boolean bIsDeviceInConfiguration = false;
                if (AG_aManutenzione == null) return;
                stManutenzione stDevice = new stManutenzione();
                // Linear scan of the whole configuration list; an empty list leaves the flag false
                // and the method returns.
                for (int i = 0; i < this.AG_aManutenzione.Count; i++)
                {
                    stDevice = (stManutenzione)this.AG_aManutenzione[i];
                    if (stDevice.sNomeTasto == "btnTastiManR1C2")
                    {
                        bIsDeviceInConfiguration = true;
                        break;
                    }
                }
                if (bIsDeviceInConfiguration == false) return;

                // TestIpc runs only after the configuration lookup, so an unconfigured slot
                // returns without calling it.
                if (!TestIpc()) return;
                SynopticPage _synBoard = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in _synBoard.digitalSynoptic1.synoptDevices)
                {
                    Device _dev = device.Device;
                    if (_dev.Notificable)
                    {
                        if (_synBoard.synoptic.PasswordLevel >= _dev.PassLevel)
                        {
                            // continue moves to the next device, so devices of other slots get
                            // neither a value nor a warning.
                            if (_dev.MatrixLine != Convert.ToInt32(stDevice.sTag)) continue;

                            double dInf = 0;
                            // Only the text form of the value is compared, so the device value's
                            // type does not matter as long as its ToString gives "1" when active.
                            if (device.Value.ToString() == "1")
                                dInf = 1;
                            else
                                dInf = 0;
                            if (dInf == 1)
                            {
                                // viene mosttata la nota

                                // 1 verifica se ci sono note da visualizzare. E' vero solo se il file \Bin\CfgMac.Dll esiste oppure
                                // è stata impostata una nota di manutenzione per le sezioni di manutenzione
                                Boolean bIsFilePresent = false;
                                String sPathFile = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "Bin";
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "CfgMac.Dll";
                                // Existence is checked on each active reading, so if the file is
                                // deleted between calls, the next call falls back to the sDescr
                                // test.
                                if (File.Exists(sPathFile)) bIsFilePresent = true;

                                Boolean bInformazioneDaMostrare = stDevice.sDescr != "";
                                if (bIsFilePresent) // se il file è presente devo verifyare se è stata already inserita una nota
                                {
                                    String sStringRead = "";
                                    using (StreamReader srCfgMac = new StreamReader(sPathFile))
                                    {
                                        while ((sStringRead = srCfgMac.ReadLine()) != null)
                                        {
                                            if (sStringRead.Trim() != "")
                                            {
                                                string[] split = sStringRead.Split(new Char[] { ';' });
                                                // The file is shared by all six slots; a slot whose
                                                // description appears on no line gets its note as
                                                // if the file did not exist.
                                                if (split.Length > 2 && split[1] == stDevice.sDescr)
                                                {
                                                    if (split.Length > 3) bInformazioneDaMostrare = true;
                                                    else bInformazioneDaMostrare = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (stDevice.sDescr != "") bInformazioneDaMostrare = true;
                                }

                                // Il pulse lo metto subito, poi al prossimo giro, se ci sono note da inserire le inserisce
                                System.DateTime dtNow = System.DateTime.Now;
                                // Each slot keeps its own timestamp, here AG_dtR1C2, while all six
                                // share the single delay AG_dRitardoManuten.
                                TimeSpan tmsp = dtNow.Subtract(AG_dtR1C2);
                                if (tmsp.TotalSeconds > AG_dRitardoManuten 
                                    && _Manutenzione != null
                                    && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C2.ForeColor = Color.Black;
                                    _Manutenzione.btnTastiManR1C2.Enabled = true;
                                    _Manutenzione.btnTastiManR1C2.Pulse(1);
                                }

                                // Both conditions are needed: the delay alone does not write, and
                                // a pending note before the delay has passed waits for a later
                                // call.
                                if (bInformazioneDaMostrare && (tmsp.TotalSeconds > AG_dRitardoManuten))
                                {
                                    // scrive la nota sul file legalPart
                                    String sFileLegalPart = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "Bin";
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "CfgMac.Dll";
                                    // Same path as the one read above, rebuilt the same way, so
                                    // the note lands in the file this method searches on its next
                                    // call.
                                    StreamWriter _LegOut = File.AppendText(sFileLegalPart);

                                    _LegOut.WriteLine(System.DateTime.Now.ToString() + ";" + stDevice.sDescr + ";");
                                    _LegOut.Close();
                                    // Redraws the form only after a note has been written, not on
                                    // every reading.
                                    this.Refresh();
                                }
                                // This flag is shared by all six methods, so any active slot
                                // leaves it true.
                                AG_bManutenzione = true;
                            }
                            else if (dInf == 0)
                            {
                                // A missing or unloaded panel is skipped, so a button can stay
                                // pulsing until a later call finds the panel loaded.
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C2.ForeColor = System.Drawing.SystemColors.ControlText;
                                    _Manutenzione.btnTastiManR1C2.Enabled = false;
                                    _Manutenzione.btnTastiManR1C2.StopPulse();
                                }
                            }
                            // Without this break, a second device with the same MatrixLine could
                            // undo the button state just set.
                            break;
                        }
                        else if (_dev.MatrixLine == Convert.ToInt32(stDevice.sTag))
                        {
                            // Shown when this slot's device is above the authorised level.
                            MessageBox.Show(this.ParentForm, _synBoard.synoptic.synLang.GetMessage(6003),
                                 _synBoard.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reads the first entry of synPageList, whereas the main path uses synoptics; an
                // empty list or empty modHash would throw inside this handler.
                if (Convert.ToString(toolStripStatusLabel1.Text).Trim() == ""
                    && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                }
                // The name passed here identifies which of the six slots failed in the debug log.
                Funzioni.ScriveDebug("btnTastiManR1C2_Pagina_Click",1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles slot R1C3 with the same steps as R1C1, keyed on "btnTastiManR1C3", timed from
        /// AG_dtR1C3 and driving _Manutenzione.btnTastiManR1C3.
        /// </summary>
        public void btnTastiManR1C3_Pagina_Click()
        {
            try
            {
                Boolean bIsDeviceInConfiguration = false;
                if (AG_aManutenzione == null) return;
                stManutenzione stDevice = new stManutenzione();
                for (int i = 0; i < this.AG_aManutenzione.Count; i++)
                {
                    stDevice = (stManutenzione)this.AG_aManutenzione[i];
                    if (stDevice.sNomeTasto == "btnTastiManR1C3")
                    {
                        bIsDeviceInConfiguration = true;
                        break;
                    }
                }
                // Returning here also skips TestIpc, the device scan and any file access for this
                // slot.
                if (bIsDeviceInConfiguration == false) return;

                if (!TestIpc()) return;
                SynopticPage _synBoard = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in _synBoard.digitalSynoptic1.synoptDevices)
                {
                    Device _dev = device.Device;
                    if (_dev.Notificable)
                    {
                        if (_synBoard.synoptic.PasswordLevel >= _dev.PassLevel)
                        {
                            // Compared as integers, so a tag such as "07" matches MatrixLine 7.
                            if (_dev.MatrixLine != Convert.ToInt32(stDevice.sTag)) continue;

                            double dInf = 0;
                            if (device.Value.ToString() == "1")
                                dInf = 1;
                            else
                                dInf = 0;
                            if (dInf == 1)
                            {
                                // viene mosttata la nota

                                // 1 verifica se ci sono note da visualizzare. E' vero solo se il file \Bin\CfgMac.Dll esiste oppure
                                // è stata impostata una nota di manutenzione per le sezioni di manutenzione
                                Boolean bIsFilePresent = false;
                                String sPathFile = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "Bin";
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "CfgMac.Dll";
                                if (File.Exists(sPathFile)) bIsFilePresent = true;

                                Boolean bInformazioneDaMostrare = stDevice.sDescr != "";
                                if (bIsFilePresent) // se il file è presente devo verifyare se è stata already inserita una nota
                                {
                                    String sStringRead = "";
                                    // The file is read in full on every active call of every slot,
                                    // so its size affects each scan.
                                    using (StreamReader srCfgMac = new StreamReader(sPathFile))
                                    {
                                        while ((sStringRead = srCfgMac.ReadLine()) != null)
                                        {
                                            if (sStringRead.Trim() != "")
                                            {
                                                string[] split = sStringRead.Split(new Char[] { ';' });
                                                if (split.Length > 2 && split[1] == stDevice.sDescr)
                                                {
                                                    // A matching line with four or more fields, such as
                                                    // one with a text after the second ";", re-enables
                                                    // writing until a later three-field line for the
                                                    // same description turns it off again.
                                                    if (split.Length > 3) bInformazioneDaMostrare = true;
                                                    else bInformazioneDaMostrare = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Used only when the file is absent; once any slot has written
                                    // a note, this branch no longer runs for any slot.
                                    if (stDevice.sDescr != "") bInformazioneDaMostrare = true;
                                }

                                // Il pulse lo metto subito, poi al prossimo giro, se ci sono note da inserire le inserisce
                                System.DateTime dtNow = System.DateTime.Now;
                                // If AG_dtR1C3 lies in the future, the span is negative and
                                // neither the pulse nor the note can happen.
                                TimeSpan tmsp = dtNow.Subtract(AG_dtR1C3);
                                if (tmsp.TotalSeconds > AG_dRitardoManuten 
                                    && _Manutenzione != null
                                    && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C3.ForeColor = Color.Black;
                                    _Manutenzione.btnTastiManR1C3.Enabled = true;
                                    // The pulse is restarted on each qualifying call while the
                                    // signal stays at "1".
                                    _Manutenzione.btnTastiManR1C3.Pulse(1);
                                }

                                if (bInformazioneDaMostrare && (tmsp.TotalSeconds > AG_dRitardoManuten))
                                {
                                    // scrive la nota sul file legalPart
                                    String sFileLegalPart = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "Bin";
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "CfgMac.Dll";
                                    // AppendText opens in append mode, so earlier notes from every
                                    // slot are kept.
                                    StreamWriter _LegOut = File.AppendText(sFileLegalPart);

                                    _LegOut.WriteLine(System.DateTime.Now.ToString() + ";" + stDevice.sDescr + ";");
                                    _LegOut.Close();
                                    this.Refresh();
                                }
                                // Set before the scan ends, so it reflects the reading even if the
                                // panel update was skipped.
                                AG_bManutenzione = true;
                            }
                            else if (dInf == 0)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    // Restores the system default text colour rather than a stored
                                    // one, so any custom colour the button had is lost.
                                    _Manutenzione.btnTastiManR1C3.ForeColor = System.Drawing.SystemColors.ControlText;
                                    _Manutenzione.btnTastiManR1C3.Enabled = false;
                                    _Manutenzione.btnTastiManR1C3.StopPulse();
                                }
                            }
                            break;
                        }
                        else if (_dev.MatrixLine == Convert.ToInt32(stDevice.sTag))
                        {
                            // The user's password level is only read here, never changed, so the
                            // warning repeats on every call until the level is raised.
                            MessageBox.Show(this.ParentForm, _synBoard.synoptic.synLang.GetMessage(6003),
                                 _synBoard.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If this check itself throws, the exception leaves the method uncaught.
                if (Convert.ToString(toolStripStatusLabel1.Text).Trim() == ""
                    && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                }
                // Logged even when the status message was suppressed, so the debug log holds every
                // failure.
                Funzioni.ScriveDebug("btnTastiManR1C3_Pagina_Click",1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles slot R1C4 with the same steps as R1C1, keyed on "btnTastiManR1C4", timed from
        /// AG_dtR1C4 and driving _Manutenzione.btnTastiManR1C4; unlike the other slots, it also
        /// redraws the form after every matched reading.
        /// </summary>
        public void btnTastiManR1C4_Pagina_Click()
        {
            try
            {
                Boolean bIsDeviceInConfiguration = false;
                if (AG_aManutenzione == null) return;
                stManutenzione stDevice = new stManutenzione();
                for (int i = 0; i < this.AG_aManutenzione.Count; i++)
                {
                    stDevice = (stManutenzione)this.AG_aManutenzione[i];
                    if (stDevice.sNomeTasto == "btnTastiManR1C4")
                    {
                        bIsDeviceInConfiguration = true;
                        break;
                    }
                }
                if (bIsDeviceInConfiguration == false) return;

                if (!TestIpc()) return;
                SynopticPage _synBoard = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in _synBoard.digitalSynoptic1.synoptDevices)
                {
                    Device _dev = device.Device;
                    if (_dev.Notificable)
                    {
                        if (_synBoard.synoptic.PasswordLevel >= _dev.PassLevel)
                        {
                            // The tag is converted per device, so a bad tag fails only once an
                            // authorised notifiable device is reached.
                            if (_dev.MatrixLine != Convert.ToInt32(stDevice.sTag)) continue;

                            double dInf = 0;
                            if (device.Value.ToString() == "1")
                                dInf = 1;
                            else
                                dInf = 0;
                            if (dInf == 1)
                            {
                                // viene mosttata la nota

                                // 1 verifica se ci sono note da visualizzare. E' vero solo se il file \Bin\CfgMac.Dll esiste oppure
                                // è stata impostata una nota di manutenzione per le sezioni di manutenzione
                                Boolean bIsFilePresent = false;
                                String sPathFile = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "Bin";
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "CfgMac.Dll";
                                if (File.Exists(sPathFile)) bIsFilePresent = true;

                                Boolean bInformazioneDaMostrare = stDevice.sDescr != "";
                                // When the file exists, sDescr is also its search key; an
                                // empty description matches lines whose second field is empty.
                                if (bIsFilePresent) // se il file è presente devo verifyare se è stata already inserita una nota
                                {
                                    String sStringRead = "";
                                    using (StreamReader srCfgMac = new StreamReader(sPathFile))
                                    {
                                        while ((sStringRead = srCfgMac.ReadLine()) != null)
                                        {
                                            if (sStringRead.Trim() != "")
                                            {
                                                string[] split = sStringRead.Split(new Char[] { ';' });
                                                if (split.Length > 2 && split[1] == stDevice.sDescr)
                                                {
                                                    if (split.Length > 3) bInformazioneDaMostrare = true;
                                                    else bInformazioneDaMostrare = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (stDevice.sDescr != "") bInformazioneDaMostrare = true;
                                }

                                // Il pulse lo metto subito, poi al prossimo giro, se ci sono note da inserire le inserisce
                                System.DateTime dtNow = System.DateTime.Now;
                                // The elapsed time is measured from AG_dtR1C4, which this slot
                                // never resets.
                                TimeSpan tmsp = dtNow.Subtract(AG_dtR1C4);
                                if (tmsp.TotalSeconds > AG_dRitardoManuten 
                                    && _Manutenzione != null
                                    && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C4.ForeColor = Color.Black;
                                    _Manutenzione.btnTastiManR1C4.Enabled = true;
                                    _Manutenzione.btnTastiManR1C4.Pulse(1);
                                }

                                if (bInformazioneDaMostrare && (tmsp.TotalSeconds > AG_dRitardoManuten))
                                {
                                    // scrive la nota sul file legalPart
                                    String sFileLegalPart = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "Bin";
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "CfgMac.Dll";
                                    // The path is rebuilt rather than reusing the one read above,
                                    // but the two are built the same way.
                                    StreamWriter _LegOut = File.AppendText(sFileLegalPart);

                                    _LegOut.WriteLine(System.DateTime.Now.ToString() + ";" + stDevice.sDescr + ";");
                                    _LegOut.Close();
                                    this.Refresh();
                                }
                                AG_bManutenzione = true;
                            }
                            else if (dInf == 0)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C4.ForeColor = System.Drawing.SystemColors.ControlText;
                                    _Manutenzione.btnTastiManR1C4.Enabled = false;
                                    _Manutenzione.btnTastiManR1C4.StopPulse();
                                }
                            }
						    // Runs after either branch, so this slot repaints the form on every
						    // matched reading, including inactive ones.
						    this.Refresh();
                            // The repaint above happens before the scan stops, once per call at
                            // most.
                            break;
                        }
                        else if (_dev.MatrixLine == Convert.ToInt32(stDevice.sTag))
                        {
                            MessageBox.Show(this.ParentForm, _synBoard.synoptic.synLang.GetMessage(6003),
                                 _synBoard.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Convert.ToString(toolStripStatusLabel1.Text).Trim() == ""
                    && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                }
                Funzioni.ScriveDebug("btnTastiManR1C4_Pagina_Click",1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles slot R1C5 with the same steps as R1C1, keyed on "btnTastiManR1C5", timed from
        /// AG_dtR1C5 and driving _Manutenzione.btnTastiManR1C5.
        /// </summary>
        public void btnTastiManR1C5_Pagina_Click()
        {
            try
            {
                Boolean bIsDeviceInConfiguration = false;
                if (AG_aManutenzione == null) return;
                stManutenzione stDevice = new stManutenzione();
                for (int i = 0; i < this.AG_aManutenzione.Count; i++)
                {
                    stDevice = (stManutenzione)this.AG_aManutenzione[i];
                    if (stDevice.sNomeTasto == "btnTastiManR1C5")
                    {
                        bIsDeviceInConfiguration = true;
                        break;
                    }
                }
                // A slot without configuration cannot change its button here, so its button keeps
                // whatever state it was last given.
                if (bIsDeviceInConfiguration == false) return;

                if (!TestIpc()) return;
                SynopticPage _synBoard = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in _synBoard.digitalSynoptic1.synoptDevices)
                {
                    Device _dev = device.Device;
                    if (_dev.Notificable)
                    {
                        if (_synBoard.synoptic.PasswordLevel >= _dev.PassLevel)
                        {
                            // Only one device per slot is expected; the first match ends the scan.
                            if (_dev.MatrixLine != Convert.ToInt32(stDevice.sTag)) continue;

                            double dInf = 0;
                            if (device.Value.ToString() == "1")
                                dInf = 1;
                            else
                                dInf = 0;
                            if (dInf == 1)
                            {
                                // viene mosttata la nota

                                // 1 verifica se ci sono note da visualizzare. E' vero solo se il file \Bin\CfgMac.Dll esiste oppure
                                // è stata impostata una nota di manutenzione per le sezioni di manutenzione
                                Boolean bIsFilePresent = false;
                                String sPathFile = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "Bin";
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "CfgMac.Dll";
                                // A directory named CfgMac.Dll would make File.Exists false, so
                                // the sDescr branch would be used.
                                if (File.Exists(sPathFile)) bIsFilePresent = true;

                                Boolean bInformazioneDaMostrare = stDevice.sDescr != "";
                                if (bIsFilePresent) // se il file è presente devo verifyare se è stata already inserita una nota
                                {
                                    String sStringRead = "";
                                    using (StreamReader srCfgMac = new StreamReader(sPathFile))
                                    {
                                        while ((sStringRead = srCfgMac.ReadLine()) != null)
                                        {
                                            if (sStringRead.Trim() != "")
                                            {
                                                string[] split = sStringRead.Split(new Char[] { ';' });
                                                if (split.Length > 2 && split[1] == stDevice.sDescr)
                                                {
                                                    if (split.Length > 3) bInformazioneDaMostrare = true;
                                                    else bInformazioneDaMostrare = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (stDevice.sDescr != "") bInformazioneDaMostrare = true;
                                }

                                // Il pulse lo metto subito, poi al prossimo giro, se ci sono note da inserire le inserisce
                                System.DateTime dtNow = System.DateTime.Now;
                                // Elapsed time is taken from AG_dtR1C5; the same delay value
                                // applies to every slot.
                                TimeSpan tmsp = dtNow.Subtract(AG_dtR1C5);
                                if (tmsp.TotalSeconds > AG_dRitardoManuten 
                                    && _Manutenzione != null
                                    && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C5.ForeColor = Color.Black;
                                    _Manutenzione.btnTastiManR1C5.Enabled = true;
                                    _Manutenzione.btnTastiManR1C5.Pulse(1);
                                }

                                if (bInformazioneDaMostrare && (tmsp.TotalSeconds > AG_dRitardoManuten))
                                {
                                    // scrive la nota sul file legalPart
                                    String sFileLegalPart = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "Bin";
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "CfgMac.Dll";
                                    StreamWriter _LegOut = File.AppendText(sFileLegalPart);

                                    _LegOut.WriteLine(System.DateTime.Now.ToString() + ";" + stDevice.sDescr + ";");
                                    _LegOut.Close();
                                    this.Refresh();
                                }
                                // Records that a maintenance signal was seen active; nothing in
                                // these methods clears it.
                                AG_bManutenzione = true;
                            }
                            else if (dInf == 0)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C5.ForeColor = System.Drawing.SystemColors.ControlText;
                                    _Manutenzione.btnTastiManR1C5.Enabled = false;
                                    // StopPulse runs on every inactive reading while the panel is
                                    // loaded, not only when the value changes.
                                    _Manutenzione.btnTastiManR1C5.StopPulse();
                                }
                            }
                            break;
                        }
                        else if (_dev.MatrixLine == Convert.ToInt32(stDevice.sTag))
                        {
                            // The warning blocks the whole scan, including the later devices that
                            // belong to this slot.
                            MessageBox.Show(this.ParentForm, _synBoard.synoptic.synLang.GetMessage(6003),
                                 _synBoard.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Convert.ToString(toolStripStatusLabel1.Text).Trim() == ""
                    && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    // Same status message format as the other slots; the slot shows only in the
                    // debug entry below.
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                }
                Funzioni.ScriveDebug("btnTastiManR1C5_Pagina_Click",1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles slot R1C6 with the same steps as R1C1, keyed on "btnTastiManR1C6", timed from
        /// AG_dtR1C6 and driving _Manutenzione.btnTastiManR1C6.
        /// </summary>
        public void btnTastiManR1C6_Pagina_Click()
        {
            try
            {
                Boolean bIsDeviceInConfiguration = false;
                if (AG_aManutenzione == null) return;
                stManutenzione stDevice = new stManutenzione();
                for (int i = 0; i < this.AG_aManutenzione.Count; i++)
                {
                    stDevice = (stManutenzione)this.AG_aManutenzione[i];
                    if (stDevice.sNomeTasto == "btnTastiManR1C6")
                    {
                        bIsDeviceInConfiguration = true;
                        break;
                    }
                }
                if (bIsDeviceInConfiguration == false) return;

                // Past this point the call depends on the first synoptic page and its device list
                // being present.
                if (!TestIpc()) return;
                SynopticPage _synBoard = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct device in _synBoard.digitalSynoptic1.synoptDevices)
                {
                    Device _dev = device.Device;
                    if (_dev.Notificable)
                    {
                        if (_synBoard.synoptic.PasswordLevel >= _dev.PassLevel)
                        {
                            // A device of another slot is skipped here only after it has passed
                            // the password check.
                            if (_dev.MatrixLine != Convert.ToInt32(stDevice.sTag)) continue;

                            double dInf = 0;
                            if (device.Value.ToString() == "1")
                                dInf = 1;
                            else
                                dInf = 0;
                            if (dInf == 1)
                            {
                                // viene mosttata la nota

                                // 1 verifica se ci sono note da visualizzare. E' vero solo se il file \Bin\CfgMac.Dll esiste oppure
                                // è stata impostata una nota di manutenzione per le sezioni di manutenzione
                                Boolean bIsFilePresent = false;
                                String sPathFile = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "Bin";
                                Funzioni.AggiungeSep(ref sPathFile);
                                sPathFile = sPathFile + "CfgMac.Dll";
                                if (File.Exists(sPathFile)) bIsFilePresent = true;

                                Boolean bInformazioneDaMostrare = stDevice.sDescr != "";
                                if (bIsFilePresent) // se il file è presente devo verifyare se è stata already inserita una nota
                                {
                                    String sStringRead = "";
                                    using (StreamReader srCfgMac = new StreamReader(sPathFile))
                                    {
                                        while ((sStringRead = srCfgMac.ReadLine()) != null)
                                        {
                                            if (sStringRead.Trim() != "")
                                            {
                                                string[] split = sStringRead.Split(new Char[] { ';' });
                                                if (split.Length > 2 && split[1] == stDevice.sDescr)
                                                {
                                                    // A three-field match turns the flag off even if an
                                                    // earlier line had turned it on.
                                                    if (split.Length > 3) bInformazioneDaMostrare = true;
                                                    else bInformazioneDaMostrare = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (stDevice.sDescr != "") bInformazioneDaMostrare = true;
                                }

                                // Il pulse lo metto subito, poi al prossimo giro, se ci sono note da inserire le inserisce
                                System.DateTime dtNow = System.DateTime.Now;
                                // Uses AG_dtR1C6, so this slot's delay runs independently of the
                                // other five.
                                TimeSpan tmsp = dtNow.Subtract(AG_dtR1C6);
                                if (tmsp.TotalSeconds > AG_dRitardoManuten 
                                    && _Manutenzione != null
                                    && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C6.ForeColor = Color.Black;
                                    _Manutenzione.btnTastiManR1C6.Enabled = true;
                                    _Manutenzione.btnTastiManR1C6.Pulse(1);
                                }

                                if (bInformazioneDaMostrare && (tmsp.TotalSeconds > AG_dRitardoManuten))
                                {
                                    // scrive la nota sul file legalPart
                                    String sFileLegalPart = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "Bin";
                                    Funzioni.AggiungeSep(ref sFileLegalPart);
                                    sFileLegalPart = sFileLegalPart + "CfgMac.Dll";
                                    // The note line from this slot goes to the same file as the
                                    // other five slots.
                                    StreamWriter _LegOut = File.AppendText(sFileLegalPart);

                                    _LegOut.WriteLine(System.DateTime.Now.ToString() + ";" + stDevice.sDescr + ";");
                                    _LegOut.Close();
                                    this.Refresh();
                                }
                                // Shared with the other slots, so its value alone cannot tell
                                // which slot was active.
                                AG_bManutenzione = true;
                            }
                            else if (dInf == 0)
                            {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    _Manutenzione.btnTastiManR1C6.ForeColor = System.Drawing.SystemColors.ControlText;
                                    _Manutenzione.btnTastiManR1C6.Enabled = false;
                                    // Stopping the pulse and disabling the button go together, so
                                    // an inactive slot cannot be clicked on the panel.
                                    _Manutenzione.btnTastiManR1C6.StopPulse();
                                }
                            }
                            break;
                        }
                        else if (_dev.MatrixLine == Convert.ToInt32(stDevice.sTag))
                        {
                            MessageBox.Show(this.ParentForm, _synBoard.synoptic.synLang.GetMessage(6003),
                                 _synBoard.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same guard as the other slots: an existing status text or module error keeps
                // this message from showing.
                if (Convert.ToString(toolStripStatusLabel1.Text).Trim() == ""
                    && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                {
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                }
                // The debug entry is written for every exception caught in this slot, even when
                // the status message is suppressed.
                Funzioni.ScriveDebug("btnTastiManR1C6_Pagina_Click",1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
    }
}
