/*
 * Refreshes toolbar buttons from the live values of devices on the first synoptic page.
 * btnTastiManR7C7_Pagina_Click looks up its maintenance entry in AG_aManutenzione by button name
 * and finds the device whose MatrixLine equals the entry's sTag. When that device reads "1" it may
 * enable and pulse the maintenance form's button and append a timestamped record to the text file
 * CfgMac.Dll. When it reads anything else it turns the button off. The six
 * btnTastiFun…_Pagina_Click methods follow the same steps with AG_aForzature, after a
 * CercaForzatura check, and set Checked either on six page buttons of this form or on one button
 * of the forcing form.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;


using RalneVo.ClassLibraries;
using DevComponents.DotNetBar;
using RalneVo.DBConf.v2;

using BeamBoard;
using Infragistics.Win.UltraWinGrid;

using RalneVo.DigitalSynoptic.v2;
using System.Security.Cryptography;
using RalneVo.CadLibrary.v2;
using System.Drawing.Drawing2D;

namespace BeamBoard {
	partial class BeamMainForm {
        /// <summary>
        /// Returns without any change when AG_aManutenzione is null, when no entry has this button
        /// name, or when TestIpc fails. Only the first device that is notificable, has a matching
        /// MatrixLine and passes the password check is acted on, because of the break that ends its
        /// branch.
        /// </summary>
        public void btnTastiManR7C7_Pagina_Click() {
            try {
                // The flag is needed because stManutenzioneProgressivo still holds the last
                // element after the loop even when no name matched, so without it the last entry
                // would be used by mistake.
                bool bFound = false;
                if (AG_aManutenzione == null) return;
                stManutenzione stManutenzioneProgressivo = new stManutenzione();
                for (int i = 0; i < AG_aManutenzione.Count; i++) {
                    // A failed cast throws InvalidCastException, which ends in the catch block
                    // below. When several entries share the name, the first one wins because the
                    // loop breaks on it.
                    stManutenzioneProgressivo = (stManutenzione)AG_aManutenzione[i];
                    if (stManutenzioneProgressivo.sNomeTasto == "btnTastiManR7C7") {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) return;
                if (!TestIpc()) return;
                // Only the first synoptic page is read. An empty synoptics list throws here and is
                // handled by the catch.
                SynopticPage tp = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct ds in tp.digitalSynoptic1.synoptDevices) {
                    RalneVo.DBConf.v2.Device d = ds.Device;
                    // Devices that are not notificable are skipped silently, even when their
                    // MatrixLine would match.
                    if (d.Notificable) {
                        if (tp.synoptic.PasswordLevel >= d.PassLevel) {
                            // sTag is converted on every iteration. A non-numeric tag throws
                            // FormatException on the first authorized notificable device and
                            // aborts the whole refresh through the catch.
                            if (d.MatrixLine != Convert.ToInt32(stManutenzioneProgressivo.sTag)) continue;
                            double iStatoInCorso;
                            // The state is taken from the value's text. Only exactly "1" counts as
                            // active, so a value shown as "2" or "1.0" is treated as 0. The result
                            // is therefore always 0 or 1, and the two branches below cover every
                            // case.
                            if (ds.Value.ToString() == "1") iStatoInCorso = 1;
                            else iStatoInCorso = 0;
                            if (iStatoInCorso == (double)1) {
                                bool bEsisteCfgMac = false;
                                // The file path is built from GetDirBin, then the folder Bin, then
                                // the file name CfgMac.Dll. AggiungeSep is applied before each
                                // part is appended.
                                string sFileCfgMac = TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref sFileCfgMac);
                                sFileCfgMac = sFileCfgMac + "Bin";
                                Funzioni.AggiungeSep(ref sFileCfgMac);
                                sFileCfgMac = sFileCfgMac + "CfgMac.Dll";
                                if (File.Exists(sFileCfgMac)) bEsisteCfgMac = true;
                                // Default before the file is read: data collection is on exactly
                                // when the entry has a non-empty description.
                                bool bRaccoltaDati = stManutenzioneProgressivo.sDescr != "";
                                if (bEsisteCfgMac) {
                                    string sLinea = "";
                                    // The using block closes the reader before the append further
                                    // down reopens the same file. Every line is read, so the last
                                    // line whose second field equals sDescr decides the outcome.
                                    using (StreamReader srCfgMac = new StreamReader(sFileCfgMac)) {
                                        while ((sLinea = srCfgMac.ReadLine()) != null) {
                                            if (sLinea.Trim() != "") {
                                                // Lines are split on ';'. Lines with fewer than
                                                // three fields are ignored.
                                                string[] vsRigaCfgMac = sLinea.Split(new Char[] { ';' });
                                                // Example: "x;Pump;y" sets bRaccoltaDati to false,
                                                // and "x;Pump;y;z" sets it to true. A record written
                                                // by this method has the form "date;descr;", which
                                                // splits into three fields with an empty third. So
                                                // once such a record exists, this scan switches
                                                // collection off for that description.
                                                if (vsRigaCfgMac.Length > 2 && vsRigaCfgMac[1] == stManutenzioneProgressivo.sDescr) {
                                                    if (vsRigaCfgMac.Length > 3) {
                                                        bRaccoltaDati = true;
                                                    } else {
                                                        bRaccoltaDati = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                } else if (stManutenzioneProgressivo.sDescr != "") bRaccoltaDati = true;
                                // Elapsed time is measured from AG_dtR7C7, which this method reads
                                // but does not assign. Example: with AG_dRitardoManuten = 5 and
                                // 7.2 seconds elapsed, both delayed actions below run. At 3
                                // seconds neither runs.
                                DateTime dt = DateTime.Now;
                                TimeSpan ts = dt.Subtract(this.AG_dtR7C7);
                                // The maintenance form is touched only when it exists and reports
                                // AG_bManutenzioneLoad. Otherwise the button is left as it is,
                                // while the file record and AG_bManutenzione below are still
                                // handled.
                                if (ts.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad) {
                                    this._Manutenzione.btnTastiManR7C7.ForeColor = Color.Black;
                                    this._Manutenzione.btnTastiManR7C7.Enabled = true;
                                    // Pulse starts the blink effect. The inactive branch calls
                                    // StopPulse on the same button, so the two states stay paired.
                                    this._Manutenzione.btnTastiManR7C7.Pulse(1);
                                }
                                // While the device stays at "1" and collection stays on, each call
                                // after the delay appends another line. The line written here is
                                // then found by the scan above on the next call.
                                if (bRaccoltaDati && ts.TotalSeconds > AG_dRitardoManuten) {
                                    sFileCfgMac = TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref sFileCfgMac);
                                    sFileCfgMac = sFileCfgMac + "Bin";
                                    Funzioni.AggiungeSep(ref sFileCfgMac);
                                    sFileCfgMac = sFileCfgMac + "CfgMac.Dll";
                                    // File.AppendText creates the file when it is missing. So the
                                    // first record can come from the branch where the file did not
                                    // exist and sDescr was non-empty.
                                    StreamWriter writerCfgMac = File.AppendText(sFileCfgMac);
                                    // The timestamp uses DateTime.ToString with the current
                                    // culture's format, followed by the description and a trailing
                                    // semicolon.
                                    writerCfgMac.WriteLine(DateTime.Now.ToString() + ";" + stManutenzioneProgressivo.sDescr + ";");
                                    writerCfgMac.Close();
                                    // Refresh repaints the form immediately after the record is
                                    // written.
                                    this.Refresh();
                                }
                                // The flag is set whenever the device is active, whether or not
                                // the delay has passed or a record was written. The inactive
                                // branch does not reset it.
                                AG_bManutenzione = true;
                            } else if (iStatoInCorso == (double)0) {
                                if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad) {
                                    // Restores the default control text colour, disables the
                                    // button and stops its pulse. No record is written in this
                                    // state.
                                    this._Manutenzione.btnTastiManR7C7.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                                    this._Manutenzione.btnTastiManR7C7.Enabled = false;
                                    this._Manutenzione.btnTastiManR7C7.StopPulse();
                                }
                            }
                            // Ends the scan at the first authorized matching device, so later
                            // devices with the same MatrixLine are never evaluated.
                            break;
                        } else if (d.MatrixLine == Convert.ToInt32(stManutenzioneProgressivo.sTag)) {
                            // The device matches but the page's password level is below the
                            // device's level. A warning using language messages 6003 (text) and 0
                            // (caption) is shown, and the loop continues, so each such device can
                            // raise its own dialog.
                            MessageBox.Show(this.ParentForm, tp.synoptic.synLang.GetMessage(6003), tp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            } catch (Exception exc) {
                // The system error is set only when the status label is empty and the first module
                // of the first page has no errors, so a message already on screen is not replaced.
                // The debug entry is written in every case, with the method name, message and
                // stack trace.
                if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0) SettaErrSys("BeamBoard: " + exc.Message, 5);
                Funzioni.ScriveDebug("btnTastiManR7C7_Pagina_Click", 1, 0, "" + exc.Message + exc.StackTrace, "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Same structure as btnTastiManR7C7_Pagina_Click, but with forcing entries. The refresh
        /// starts only when CercaForzatura returns true for this button name with argument 1 and
        /// btnForcing passed by reference. There is no timer, file or maintenance form involved.
        /// The device state sets Checked instead.
        /// </summary>
        public void btnTastiFunP1R2F3_Pagina_Click() {
            try {
                if (!CercaForzatura("btnTastiFunP1R2F3", 1, ref btnForcing)) return;
                bool bFound = false;
                // As in the maintenance lookup, bFound stops the last element of AG_aForzature
                // from being used when no entry carries this name.
                stForzatura stForzaturaProgressivo = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++) {
                    stForzaturaProgressivo = (stForzatura)AG_aForzature[i];
                    if (stForzaturaProgressivo.sNomeTasto == "btnTastiFunP1R2F3") {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) return;
                if (!TestIpc()) return;
                SynopticPage tp = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct ds in tp.digitalSynoptic1.synoptDevices) {
                    RalneVo.DBConf.v2.Device d = ds.Device;
                    if (d.Notificable) {
                        if (tp.synoptic.PasswordLevel >= d.PassLevel) {
                            // Non-matching devices are skipped before the state is computed. A
                            // non-numeric sTag throws here and is caught below.
                            if (d.MatrixLine != Convert.ToInt32(stForzaturaProgressivo.sTag)) continue;
                            double iStatoInCorso;
                            // nTreStati chooses how the value maps to on/off. With 0, only "1" is
                            // on. With any other value, only "0" is off. Example: a value of "2"
                            // gives 0 in the first mode and 1 in the second.
                            if (stForzaturaProgressivo.nTreStati == 0) {
                                if (ds.Value.ToString() == "1") iStatoInCorso = 1;
                                else iStatoInCorso = 0;
                            } else {
                                if (ds.Value.ToString() == "0") iStatoInCorso = 0;
                                else iStatoInCorso = 1;
                            }
                            if (iStatoInCorso == (double)1) {
                                // nTipo 0 mirrors the state onto the six page copies of this
                                // button on the main form. Any other nTipo updates only the
                                // forcing form's button, and does nothing when that form is null.
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R2F3_Pagina1.Checked = true;
                                    this.btnTastiFunP1R2F3_Pagina2.Checked = true;
                                    this.btnTastiFunP1R2F3_Pagina3.Checked = true;
                                    this.btnTastiFunP1R2F3_Pagina4.Checked = true;
                                    this.btnTastiFunP1R2F3_Pagina5.Checked = true;
                                    this.btnTastiFunP1R2F3_Pagina6.Checked = true;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R2F3.Checked = true;
                            } else if (iStatoInCorso == (double)0) {
                                // Clearing follows the same nTipo choice as setting, so the page
                                // buttons and the forcing form button are never updated in the
                                // same call.
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R2F3_Pagina1.Checked = false;
                                    this.btnTastiFunP1R2F3_Pagina2.Checked = false;
                                    this.btnTastiFunP1R2F3_Pagina3.Checked = false;
                                    this.btnTastiFunP1R2F3_Pagina4.Checked = false;
                                    this.btnTastiFunP1R2F3_Pagina5.Checked = false;
                                    this.btnTastiFunP1R2F3_Pagina6.Checked = false;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R2F3.Checked = false;
                            }
                            // Stops at the first authorized matching device, as in the maintenance
                            // method.
                            break;
                        } else if (d.MatrixLine == Convert.ToInt32(stForzaturaProgressivo.sTag)) {
                            // Insufficient password level for the matching device: a warning is
                            // shown with messages 6003 and 0, and the scan continues.
                            MessageBox.Show(this.ParentForm, tp.synoptic.synLang.GetMessage(6003), tp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            } catch (Exception exc) {
                // Same error handling as the other methods. The system error is set only when
                // nothing is already shown, and the debug entry names this method.
                if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0) SettaErrSys("BeamBoard: " + exc.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R2F3_Pagina_Click", 1, 0, "" + exc.Message + exc.StackTrace, "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Same forcing refresh for btnTastiFunP1R1F6. Its entry is found by that exact name in
        /// AG_aForzature, and the entry's sTag selects the device.
        /// </summary>
        public void btnTastiFunP1R1F6_Pagina_Click() {
            try {
                if (!CercaForzatura("btnTastiFunP1R1F6", 1, ref btnForcing)) return;
                bool bFound = false;
                stForzatura stForzaturaProgressivo = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++) {
                    stForzaturaProgressivo = (stForzatura)AG_aForzature[i];
                    if (stForzaturaProgressivo.sNomeTasto == "btnTastiFunP1R1F6") {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) return;
                if (!TestIpc()) return;
                SynopticPage tp = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct ds in tp.digitalSynoptic1.synoptDevices) {
                    RalneVo.DBConf.v2.Device d = ds.Device;
                    if (d.Notificable) {
                        if (tp.synoptic.PasswordLevel >= d.PassLevel) {
                            if (d.MatrixLine != Convert.ToInt32(stForzaturaProgressivo.sTag)) continue;
                            double iStatoInCorso;
                            // With nTreStati 0, only "1" counts as set. Otherwise only "0" counts
                            // as clear, and any other value counts as set.
                            if (stForzaturaProgressivo.nTreStati == 0) {
                                if (ds.Value.ToString() == "1") iStatoInCorso = 1;
                                else iStatoInCorso = 0;
                            } else {
                                if (ds.Value.ToString() == "0") iStatoInCorso = 0;
                                else iStatoInCorso = 1;
                            }
                            if (iStatoInCorso == (double)1) {
                                // nTipo 0 checks or unchecks all six page buttons together. Other
                                // values update only the forcing form's button, when that form
                                // exists.
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R1F6_Pagina1.Checked = true;
                                    this.btnTastiFunP1R1F6_Pagina2.Checked = true;
                                    this.btnTastiFunP1R1F6_Pagina3.Checked = true;
                                    this.btnTastiFunP1R1F6_Pagina4.Checked = true;
                                    this.btnTastiFunP1R1F6_Pagina5.Checked = true;
                                    this.btnTastiFunP1R1F6_Pagina6.Checked = true;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R1F6.Checked = true;
                            } else if (iStatoInCorso == (double)0) {
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R1F6_Pagina1.Checked = false;
                                    this.btnTastiFunP1R1F6_Pagina2.Checked = false;
                                    this.btnTastiFunP1R1F6_Pagina3.Checked = false;
                                    this.btnTastiFunP1R1F6_Pagina4.Checked = false;
                                    this.btnTastiFunP1R1F6_Pagina5.Checked = false;
                                    this.btnTastiFunP1R1F6_Pagina6.Checked = false;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R1F6.Checked = false;
                            }
                            // The scan ends at the first device that passes all checks.
                            break;
                        } else if (d.MatrixLine == Convert.ToInt32(stForzaturaProgressivo.sTag)) {
                            // Raised for each notificable matching device whose required password
                            // level exceeds the page's level.
                            MessageBox.Show(this.ParentForm, tp.synoptic.synLang.GetMessage(6003), tp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            } catch (Exception exc) {
                // Reports the exception only when the status label is empty and no module error is
                // pending. It always logs with this method's name.
                if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0) SettaErrSys("BeamBoard: " + exc.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R1F6_Pagina_Click", 1, 0, "" + exc.Message + exc.StackTrace, "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Same forcing refresh, driven by the AG_aForzature entry named btnTastiFunP1R1F7. It
        /// returns early when CercaForzatura, the name lookup or TestIpc fails.
        /// </summary>
        public void btnTastiFunP1R1F7_Pagina_Click() {
            try {
                if (!CercaForzatura("btnTastiFunP1R1F7", 1, ref btnForcing)) return;
                bool bFound = false;
                stForzatura stForzaturaProgressivo = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++) {
                    stForzaturaProgressivo = (stForzatura)AG_aForzature[i];
                    if (stForzaturaProgressivo.sNomeTasto == "btnTastiFunP1R1F7") {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) return;
                if (!TestIpc()) return;
                SynopticPage tp = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct ds in tp.digitalSynoptic1.synoptDevices) {
                    RalneVo.DBConf.v2.Device d = ds.Device;
                    if (d.Notificable) {
                        if (tp.synoptic.PasswordLevel >= d.PassLevel) {
                            if (d.MatrixLine != Convert.ToInt32(stForzaturaProgressivo.sTag)) continue;
                            double iStatoInCorso;
                            // Maps the device value to 0 or 1 according to nTreStati, so the
                            // branches below see only those two states.
                            if (stForzaturaProgressivo.nTreStati == 0) {
                                if (ds.Value.ToString() == "1") iStatoInCorso = 1;
                                else iStatoInCorso = 0;
                            } else {
                                if (ds.Value.ToString() == "0") iStatoInCorso = 0;
                                else iStatoInCorso = 1;
                            }
                            if (iStatoInCorso == (double)1) {
                                // Page buttons for nTipo 0, forcing form button otherwise. A null
                                // forcing form leaves every button unchanged.
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R1F7_Pagina1.Checked = true;
                                    this.btnTastiFunP1R1F7_Pagina2.Checked = true;
                                    this.btnTastiFunP1R1F7_Pagina3.Checked = true;
                                    this.btnTastiFunP1R1F7_Pagina4.Checked = true;
                                    this.btnTastiFunP1R1F7_Pagina5.Checked = true;
                                    this.btnTastiFunP1R1F7_Pagina6.Checked = true;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R1F7.Checked = true;
                            } else if (iStatoInCorso == (double)0) {
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R1F7_Pagina1.Checked = false;
                                    this.btnTastiFunP1R1F7_Pagina2.Checked = false;
                                    this.btnTastiFunP1R1F7_Pagina3.Checked = false;
                                    this.btnTastiFunP1R1F7_Pagina4.Checked = false;
                                    this.btnTastiFunP1R1F7_Pagina5.Checked = false;
                                    this.btnTastiFunP1R1F7_Pagina6.Checked = false;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R1F7.Checked = false;
                            }
                            // Only one device is applied per call.
                            break;
                        } else if (d.MatrixLine == Convert.ToInt32(stForzaturaProgressivo.sTag)) {
                            // Password too low for the matching device: a warning is shown and the
                            // loop moves on.
                            MessageBox.Show(this.ParentForm, tp.synoptic.synLang.GetMessage(6003), tp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            } catch (Exception exc) {
                // Logs the failure under this method's name, and sets the system error only when
                // no other message is showing.
                if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0) SettaErrSys("BeamBoard: " + exc.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R1F7_Pagina_Click", 1, 0, "" + exc.Message + exc.StackTrace, "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Same forcing refresh for btnTastiFunP1R1F9. The entry's sTag must parse as an integer to
        /// select the device by MatrixLine.
        /// </summary>
        public void btnTastiFunP1R1F9_Pagina_Click() {
            try {
                if (!CercaForzatura("btnTastiFunP1R1F9", 1, ref btnForcing)) return;
                bool bFound = false;
                stForzatura stForzaturaProgressivo = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++) {
                    stForzaturaProgressivo = (stForzatura)AG_aForzature[i];
                    if (stForzaturaProgressivo.sNomeTasto == "btnTastiFunP1R1F9") {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) return;
                if (!TestIpc()) return;
                SynopticPage tp = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct ds in tp.digitalSynoptic1.synoptDevices) {
                    RalneVo.DBConf.v2.Device d = ds.Device;
                    if (d.Notificable) {
                        if (tp.synoptic.PasswordLevel >= d.PassLevel) {
                            if (d.MatrixLine != Convert.ToInt32(stForzaturaProgressivo.sTag)) continue;
                            double iStatoInCorso;
                            // nTreStati 0 treats only "1" as set. Any other nTreStati treats
                            // everything except "0" as set.
                            if (stForzaturaProgressivo.nTreStati == 0) {
                                if (ds.Value.ToString() == "1") iStatoInCorso = 1;
                                else iStatoInCorso = 0;
                            } else {
                                if (ds.Value.ToString() == "0") iStatoInCorso = 0;
                                else iStatoInCorso = 1;
                            }
                            if (iStatoInCorso == (double)1) {
                                // Checked is written on the six page buttons when nTipo is 0, and
                                // on the forcing form's button otherwise.
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R1F9_Pagina1.Checked = true;
                                    this.btnTastiFunP1R1F9_Pagina2.Checked = true;
                                    this.btnTastiFunP1R1F9_Pagina3.Checked = true;
                                    this.btnTastiFunP1R1F9_Pagina4.Checked = true;
                                    this.btnTastiFunP1R1F9_Pagina5.Checked = true;
                                    this.btnTastiFunP1R1F9_Pagina6.Checked = true;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R1F9.Checked = true;
                            } else if (iStatoInCorso == (double)0) {
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R1F9_Pagina1.Checked = false;
                                    this.btnTastiFunP1R1F9_Pagina2.Checked = false;
                                    this.btnTastiFunP1R1F9_Pagina3.Checked = false;
                                    this.btnTastiFunP1R1F9_Pagina4.Checked = false;
                                    this.btnTastiFunP1R1F9_Pagina5.Checked = false;
                                    this.btnTastiFunP1R1F9_Pagina6.Checked = false;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R1F9.Checked = false;
                            }
                            // Leaves the device loop after the first applied device.
                            break;
                        } else if (d.MatrixLine == Convert.ToInt32(stForzaturaProgressivo.sTag)) {
                            // The same warning as in the other methods, shown for each
                            // authorized-level failure on the matching line.
                            MessageBox.Show(this.ParentForm, tp.synoptic.synLang.GetMessage(6003), tp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            } catch (Exception exc) {
                // Sets the system error only when the status label is blank and the first module
                // has no errors. It always writes the debug entry.
                if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0) SettaErrSys("BeamBoard: " + exc.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R1F9_Pagina_Click", 1, 0, "" + exc.Message + exc.StackTrace, "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Same forcing refresh for btnTastiFunP1R2F5. It returns without change if the
        /// CercaForzatura check, the entry lookup or TestIpc fails.
        /// </summary>
        public void btnTastiFunP1R2F5_Pagina_Click() {
            try {
                if (!CercaForzatura("btnTastiFunP1R2F5", 1, ref btnForcing)) return;
                bool bFound = false;
                stForzatura stForzaturaProgressivo = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++) {
                    stForzaturaProgressivo = (stForzatura)AG_aForzature[i];
                    if (stForzaturaProgressivo.sNomeTasto == "btnTastiFunP1R2F5") {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) return;
                if (!TestIpc()) return;
                SynopticPage tp = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct ds in tp.digitalSynoptic1.synoptDevices) {
                    RalneVo.DBConf.v2.Device d = ds.Device;
                    if (d.Notificable) {
                        if (tp.synoptic.PasswordLevel >= d.PassLevel) {
                            if (d.MatrixLine != Convert.ToInt32(stForzaturaProgressivo.sTag)) continue;
                            double iStatoInCorso;
                            // Computes the on/off state from the device text using the two
                            // nTreStati modes described for the earlier methods.
                            if (stForzaturaProgressivo.nTreStati == 0) {
                                if (ds.Value.ToString() == "1") iStatoInCorso = 1;
                                else iStatoInCorso = 0;
                            } else {
                                if (ds.Value.ToString() == "0") iStatoInCorso = 0;
                                else iStatoInCorso = 1;
                            }
                            if (iStatoInCorso == (double)1) {
                                // With nTipo 0, all six page buttons take the same Checked value.
                                // With any other nTipo, only the forcing form's button does, when
                                // that form is not null.
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R2F5_Pagina1.Checked = true;
                                    this.btnTastiFunP1R2F5_Pagina2.Checked = true;
                                    this.btnTastiFunP1R2F5_Pagina3.Checked = true;
                                    this.btnTastiFunP1R2F5_Pagina4.Checked = true;
                                    this.btnTastiFunP1R2F5_Pagina5.Checked = true;
                                    this.btnTastiFunP1R2F5_Pagina6.Checked = true;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R2F5.Checked = true;
                            } else if (iStatoInCorso == (double)0) {
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R2F5_Pagina1.Checked = false;
                                    this.btnTastiFunP1R2F5_Pagina2.Checked = false;
                                    this.btnTastiFunP1R2F5_Pagina3.Checked = false;
                                    this.btnTastiFunP1R2F5_Pagina4.Checked = false;
                                    this.btnTastiFunP1R2F5_Pagina5.Checked = false;
                                    this.btnTastiFunP1R2F5_Pagina6.Checked = false;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R2F5.Checked = false;
                            }
                            // One matching device is applied, then the scan stops.
                            break;
                        } else if (d.MatrixLine == Convert.ToInt32(stForzaturaProgressivo.sTag)) {
                            MessageBox.Show(this.ParentForm, tp.synoptic.synLang.GetMessage(6003), tp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            } catch (Exception exc) {
                // Exception handling identical to the other refresh methods, logged under this
                // method's name.
                if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0) SettaErrSys("BeamBoard: " + exc.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R2F5_Pagina_Click", 1, 0, "" + exc.Message + exc.StackTrace, "", "", 0, AG_sLingua, false);
            }
        }
        /// <summary>
        /// Same forcing refresh for btnTastiFunP1R2F2. Its AG_aForzature entry supplies the device
        /// line, the value mode and the target buttons.
        /// </summary>
        public void btnTastiFunP1R2F2_Pagina_Click() {
            try {
                if (!CercaForzatura("btnTastiFunP1R2F2", 1, ref btnForcing)) return;
                bool bFound = false;
                stForzatura stForzaturaProgressivo = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++) {
                    stForzaturaProgressivo = (stForzatura)AG_aForzature[i];
                    if (stForzaturaProgressivo.sNomeTasto == "btnTastiFunP1R2F2") {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) return;
                if (!TestIpc()) return;
                SynopticPage tp = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct ds in tp.digitalSynoptic1.synoptDevices) {
                    RalneVo.DBConf.v2.Device d = ds.Device;
                    if (d.Notificable) {
                        if (tp.synoptic.PasswordLevel >= d.PassLevel) {
                            if (d.MatrixLine != Convert.ToInt32(stForzaturaProgressivo.sTag)) continue;
                            double iStatoInCorso;
                            // nTreStati 0 means only "1" is set. Otherwise any value other than
                            // "0" is set.
                            if (stForzaturaProgressivo.nTreStati == 0) {
                                if (ds.Value.ToString() == "1") iStatoInCorso = 1;
                                else iStatoInCorso = 0;
                            } else {
                                if (ds.Value.ToString() == "0") iStatoInCorso = 0;
                                else iStatoInCorso = 1;
                            }
                            if (iStatoInCorso == (double)1) {
                                // Page buttons for nTipo 0, forcing form button otherwise. A
                                // missing forcing form means no visible change.
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R2F2_Pagina1.Checked = true;
                                    this.btnTastiFunP1R2F2_Pagina2.Checked = true;
                                    this.btnTastiFunP1R2F2_Pagina3.Checked = true;
                                    this.btnTastiFunP1R2F2_Pagina4.Checked = true;
                                    this.btnTastiFunP1R2F2_Pagina5.Checked = true;
                                    this.btnTastiFunP1R2F2_Pagina6.Checked = true;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R2F2.Checked = true;
                            } else if (iStatoInCorso == (double)0) {
                                if (stForzaturaProgressivo.nTipo == 0) {
                                    this.btnTastiFunP1R2F2_Pagina1.Checked = false;
                                    this.btnTastiFunP1R2F2_Pagina2.Checked = false;
                                    this.btnTastiFunP1R2F2_Pagina3.Checked = false;
                                    this.btnTastiFunP1R2F2_Pagina4.Checked = false;
                                    this.btnTastiFunP1R2F2_Pagina5.Checked = false;
                                    this.btnTastiFunP1R2F2_Pagina6.Checked = false;
                                } else if (_Forzature != null) this._Forzature.btnTastiFunP1R2F2.Checked = false;
                            }
                            // The break limits the update to the first authorized matching device.
                            break;
                        } else if (d.MatrixLine == Convert.ToInt32(stForzaturaProgressivo.sTag)) {
                            // Each notificable matching device with a higher password level than
                            // the page raises this warning.
                            MessageBox.Show(this.ParentForm, tp.synoptic.synLang.GetMessage(6003), tp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            } catch (Exception exc) {
                // The system error is shown only when nothing else is displayed. The debug log
                // always records the exception under this method's name.
                if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0) SettaErrSys("BeamBoard: " + exc.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R2F2_Pagina_Click", 1, 0, "" + exc.Message + exc.StackTrace, "", "", 0, AG_sLingua, false);
            }
        }
	}
}
