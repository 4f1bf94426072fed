/*
 * Each public method copies one forcing entry onto the check state of buttons. It first asks
 * CercaForzatura whether the named key applies, then finds that key's stForzatura in AG_aForzature
 * and requires TestIpc. It then scans the devices of the first synoptic page for a notifiable one
 * on the entry's matrix line. The device value is reduced to on or off according to nTreStati, and
 * nTipo decides whether six page buttons on this form or one button on the _Forzature object take
 * that state. A device whose PassLevel exceeds the synoptic's PasswordLevel brings up a localized
 * warning instead. Any exception is written through Funzioni.ScriveDebug, and it is also passed to
 * SettaErrSys when the status label is blank and the first page lists no errors.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using RalneVo.DigitalSynoptic.v2;
using DevComponents.DotNetBar;
using RalneVo.CncInizialization.v2;
#endregion

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Forzature tastiera
        #region Porta 1
        /// <summary>
        /// Updates the check state for key btnTastiFunNewP1R3F4. It is the only handler here that
        /// puts the matrix-line test in the outer condition, so only devices on the tag's line
        /// reach the password check. The result matches the other handlers: devices on other lines
        /// never show a warning.
        /// </summary>
        public void btnTastiFunNewP1R3F4_Pagina_Click()
        {
            try
            {
                // A false result from CercaForzatura ends the call before AG_aForzature or any
                // device is read. btnForcing is passed by ref, so the call may replace the field
                // seen by the other handlers.
                if (!CercaForzatura("btnTastiFunNewP1R3F4", 1, ref btnForcing)) return;

                // isEsiste records whether the loop below found an entry, because specKey alone
                // cannot tell. After a full pass without a match, specKey holds the last list
                // element, not an empty one.
                bool isEsiste = false;
                stForzatura specKey = new stForzatura();
                // A linear search over AG_aForzature that stops at the first entry whose
                // sNomeTasto equals the key name. With two entries of the same name, only the
                // earlier one is used. A list element of another type makes the cast throw, and
                // the catch handles it.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    specKey = (stForzatura)AG_aForzature[i];
                    if (specKey.sNomeTasto == "btnTastiFunNewP1R3F4")
                    {
                        isEsiste = true;
                        // The break keeps specKey on the matching entry, whose sTag, nTreStati and
                        // nTipo drive everything below. Without it, specKey would end on the last
                        // element of the list.
                        break;
                    }
                }
                if (!isEsiste) return;
                // TestIpc runs only after the entry is found, so a key with no entry returns
                // without calling it.
                if (!TestIpc()) return;

                // Only the first synoptic is scanned. A failing index or cast here goes straight
                // to the catch block, and no button changes.
                SynopticPage SP1 = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct dev in SP1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = dev.Device;
                    // The && means Convert.ToInt32 on sTag runs only for notifiable devices. It
                    // runs again for each of them, so a tag that cannot be converted throws on the
                    // first notifiable device and ends the scan in the catch.
                    if (device.Notificable && device.MatrixLine == Convert.ToInt32(specKey.sTag)) //gestire in arrivo tutti i valori 
                    {
                        // The current synoptic password level must be at least the device's
                        // PassLevel. For example, level 2 against PassLevel 3 goes to the warning
                        // branch, while 3 against 3 passes.
                        if (SP1.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != Convert.ToInt32(specKey.sTag)) continue;

                            // val is a double but only ever receives 0 or 1 below, so exactly one
                            // of the two following branches runs.
                            double val;
                            // With nTreStati 0, only the exact text "1" counts as on, so "0", "2"
                            // or "" all give 0. The comparison is ordinal and exact, so " 1" is
                            // also off.
                            if (specKey.nTreStati == 0)
                            {
                                val = (dev.Value.ToString() == "1" ? 1 : 0);
                            }
                            else
                            {
                                // With any nonzero nTreStati, the rule is reversed: only the exact
                                // text "0" counts as off. For example, "2" gives 1 here, while it
                                // would give 0 with nTreStati 0.
                                val = (dev.Value.ToString() == "0" ? 0 : 1);
                            }
                            if (val == 1)
                            {
                                // nTipo 0 sets all six page copies of this key on the form
                                // together, so they cannot disagree after the call. Any other
                                // nTipo leaves them untouched and sets only the button on
                                // _Forzature.
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R3F4_Pagina1.Checked = true;
                                    btnTastiFunNewP1R3F4_Pagina2.Checked = true;
                                    btnTastiFunNewP1R3F4_Pagina3.Checked = true;
                                    btnTastiFunNewP1R3F4_Pagina4.Checked = true;
                                    btnTastiFunNewP1R3F4_Pagina5.Checked = true;
                                    btnTastiFunNewP1R3F4_Pagina6.Checked = true;
                                }
                                else
                                {
                                    // If _Forzature is null, nothing is checked. The break still
                                    // ends the device scan, so later devices cannot set the form's
                                    // buttons either.
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R3F4.Checked = true;
                                }
                                // Stopping here means the first notifiable device on the line with
                                // enough password level decides the state. Later devices on the
                                // same line are not read.
                                break;
                            }
                            else if (val == 0)
                            {
                                // Off mirrors the on branch exactly, so a device reading 0 clears
                                // whichever buttons the same entry would have checked.
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R3F4_Pagina1.Checked = false;
                                    btnTastiFunNewP1R3F4_Pagina2.Checked = false;
                                    btnTastiFunNewP1R3F4_Pagina3.Checked = false;
                                    btnTastiFunNewP1R3F4_Pagina4.Checked = false;
                                    btnTastiFunNewP1R3F4_Pagina5.Checked = false;
                                    btnTastiFunNewP1R3F4_Pagina6.Checked = false;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R3F4.Checked = false;
                                }
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            // There is no break after the message, so the scan goes on. Every
                            // device on this line that lacks the level brings up its own modal
                            // box. A later device with enough level can still set the buttons
                            // after the boxes are closed.
                            MessageBox.Show(this.ParentForm, SP1.synoptic.synLang.GetMessage(6003), SP1.synoptic.synLang.GetMessage(0),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // SettaErrSys runs only when the status label is empty or whitespace and
                // modHash[0] of the first page in synPageList has no errors, so a message already
                // shown is not replaced. Because && short-circuits, errorList is read only when
                // the label is blank.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                // Logging runs whether or not SettaErrSys was called. It records the handler name
                // together with the exception message and stack trace, so a conversion or index
                // failure in the scan can be traced.
                Funzioni.ScriveDebug("btnTastiFunNewP1R3F4_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return;
        }

        /// <summary>
        /// Does the same as the handler above for key btnTastiFunNewP1R1F7, except that the outer
        /// test checks only Notificable. The matrix-line filter is applied separately inside each
        /// password branch.
        /// </summary>
        public void btnTastiFunNewP1R1F7_Pagina_Click()
        {
            try
            {
                // The key name passed here must match the sNomeTasto searched for below. If the
                // two strings differ, the handler passes CercaForzatura but then finds no entry
                // and returns.
                if (!CercaForzatura("btnTastiFunNewP1R1F7", 1, ref btnForcing)) return;

                bool isEsiste = false;
                stForzatura specKey = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    specKey = (stForzatura)AG_aForzature[i];
                    if (specKey.sNomeTasto == "btnTastiFunNewP1R1F7")
                    {
                        isEsiste = true;
                        break;
                    }
                }
                if (!isEsiste) return;
                // TestIpc is the last gate before any device is read. When it fails, the buttons
                // keep whatever state they had.
                if (!TestIpc()) return;

                SynopticPage SP1 = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct dev in SP1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = dev.Device;
                    // Every notifiable device enters here, whatever its line. Devices on other
                    // lines are then dropped either by the continue below or by the else-if that
                    // guards the warning, so Convert.ToInt32 on sTag runs for each notifiable
                    // device.
                    if (device.Notificable) //gestire in arrivo tutti i valori 
                    {
                        if (SP1.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // On a different line, the loop moves to the next device without
                            // touching any button and without the break, so scanning continues.
                            if (device.MatrixLine != Convert.ToInt32(specKey.sTag)) continue;

                            double val;
                            // The value is compared as text. For example, a Value whose ToString
                            // gives "1" is on in both modes, and "0" is off in both. Only other
                            // text depends on nTreStati.
                            if (specKey.nTreStati == 0)
                            {
                                val = (dev.Value.ToString() == "1" ? 1 : 0);
                            }
                            else
                            {
                                val = (dev.Value.ToString() == "0" ? 0 : 1);
                            }
                            if (val == 1)
                            {
                                // The six _Pagina buttons are separate controls for the same key,
                                // so each one is assigned in turn, not derived from one another.
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R1F7_Pagina1.Checked = true;
                                    btnTastiFunNewP1R1F7_Pagina2.Checked = true;
                                    btnTastiFunNewP1R1F7_Pagina3.Checked = true;
                                    btnTastiFunNewP1R1F7_Pagina4.Checked = true;
                                    btnTastiFunNewP1R1F7_Pagina5.Checked = true;
                                    btnTastiFunNewP1R1F7_Pagina6.Checked = true;
                                }
                                else
                                {
                                    // A null _Forzature with nonzero nTipo leaves every button as
                                    // it was for this call.
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R1F7.Checked = true;
                                }
                                // One matching device is enough to set the state. The break
                                // prevents a later device on the same line from overriding it
                                // within this call.
                                break;
                            }
                            else if (val == 0)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R1F7_Pagina1.Checked = false;
                                    btnTastiFunNewP1R1F7_Pagina2.Checked = false;
                                    btnTastiFunNewP1R1F7_Pagina3.Checked = false;
                                    btnTastiFunNewP1R1F7_Pagina4.Checked = false;
                                    btnTastiFunNewP1R1F7_Pagina5.Checked = false;
                                    btnTastiFunNewP1R1F7_Pagina6.Checked = false;
                                }
                                else
                                {
                                    // The null guard repeats in the off branch because _Forzature
                                    // may be null whichever value the device reports.
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R1F7.Checked = false;
                                }
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (device.MatrixLine == Convert.ToInt32(specKey.sTag))
                        {
                            // The warning appears only for a device lacking the level that sits on
                            // this key's line. Notifiable devices on other lines with a too-high
                            // PassLevel are passed over silently.
                            MessageBox.Show(this.ParentForm, SP1.synoptic.synLang.GetMessage(6003), SP1.synoptic.synLang.GetMessage(0),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The check reads synPageList here while the try block read synoptics. Either path
                // can fail if its collection is empty, and an exception thrown inside this catch
                // is not handled by this method.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                // The first argument names this handler, so log lines from the copies in this
                // region can be told apart.
                Funzioni.ScriveDebug("btnTastiFunNewP1R1F7_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return;
        }

        /// <summary>
        /// Handles key btnTastiFunNewP1R2F6, with the same gates and device scan as
        /// btnTastiFunNewP1R1F7, targeting the R2F6 buttons.
        /// </summary>
        public void btnTastiFunNewP1R2F6_Pagina_Click()
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R2F6", 1, ref btnForcing)) return;

                bool isEsiste = false;
                stForzatura specKey = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // Each iteration overwrites specKey, so only the break on a name match leaves
                    // it usable. The check on isEsiste below guards against reading the wrong
                    // entry.
                    specKey = (stForzatura)AG_aForzature[i];
                    if (specKey.sNomeTasto == "btnTastiFunNewP1R2F6")
                    {
                        isEsiste = true;
                        break;
                    }
                }
                if (!isEsiste) return;
                if (!TestIpc()) return;

                SynopticPage SP1 = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct dev in SP1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = dev.Device;
                    if (device.Notificable) //gestire in arrivo tutti i valori 
                    {
                        // Password failure and line mismatch are tested in this order, so a device
                        // lacking the level is judged by the else-if below, not by the continue.
                        if (SP1.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != Convert.ToInt32(specKey.sTag)) continue;

                            double val;
                            if (specKey.nTreStati == 0)
                            {
                                val = (dev.Value.ToString() == "1" ? 1 : 0);
                            }
                            else
                            {
                                val = (dev.Value.ToString() == "0" ? 0 : 1);
                            }
                            // If several notifiable devices share the line and only some have
                            // enough level, the first one in synoptDevices order that passes
                            // decides the state.
                            if (val == 1)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R2F6_Pagina1.Checked = true;
                                    btnTastiFunNewP1R2F6_Pagina2.Checked = true;
                                    btnTastiFunNewP1R2F6_Pagina3.Checked = true;
                                    btnTastiFunNewP1R2F6_Pagina4.Checked = true;
                                    btnTastiFunNewP1R2F6_Pagina5.Checked = true;
                                    btnTastiFunNewP1R2F6_Pagina6.Checked = true;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R2F6.Checked = true;
                                }
                                break;
                            }
                            else if (val == 0)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R2F6_Pagina1.Checked = false;
                                    btnTastiFunNewP1R2F6_Pagina2.Checked = false;
                                    btnTastiFunNewP1R2F6_Pagina3.Checked = false;
                                    btnTastiFunNewP1R2F6_Pagina4.Checked = false;
                                    btnTastiFunNewP1R2F6_Pagina5.Checked = false;
                                    btnTastiFunNewP1R2F6_Pagina6.Checked = false;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R2F6.Checked = false;
                                }
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (device.MatrixLine == Convert.ToInt32(specKey.sTag))
                        {
                            MessageBox.Show(this.ParentForm, SP1.synoptic.synLang.GetMessage(6003), SP1.synoptic.synLang.GetMessage(0),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Error reporting needs modHash to have an entry 0 on the first page. SettaErrSys
                // receives the exception message with a "BeamBoard: " prefix and the value 5.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunNewP1R2F6_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return;
        }

        /// <summary>
        /// Handles key btnTastiFunNewP1R2F7 in the same way, setting the R2F7 page buttons or the
        /// matching button on _Forzature.
        /// </summary>
        public void btnTastiFunNewP1R2F7_Pagina_Click()
        {
            try
            {
                // Nothing in this method reads btnForcing after this call, so its effect is
                // limited to CercaForzatura and any other code using that field.
                if (!CercaForzatura("btnTastiFunNewP1R2F7", 1, ref btnForcing)) return;

                bool isEsiste = false;
                stForzatura specKey = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    specKey = (stForzatura)AG_aForzature[i];
                    if (specKey.sNomeTasto == "btnTastiFunNewP1R2F7")
                    {
                        isEsiste = true;
                        break;
                    }
                }
                if (!isEsiste) return;
                if (!TestIpc()) return;

                SynopticPage SP1 = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct dev in SP1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = dev.Device;
                    // A device with Notificable false is never checked against the tag, so it can
                    // neither set the buttons nor bring up the warning.
                    if (device.Notificable) //gestire in arrivo tutti i valori 
                    {
                        if (SP1.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != Convert.ToInt32(specKey.sTag)) continue;

                            double val;
                            if (specKey.nTreStati == 0)
                            {
                                val = (dev.Value.ToString() == "1" ? 1 : 0);
                            }
                            else
                            {
                                // For example, with nTreStati 1 and a device reading "5", val
                                // becomes 1 and the buttons below are checked. The same reading
                                // with nTreStati 0 clears them.
                                val = (dev.Value.ToString() == "0" ? 0 : 1);
                            }
                            if (val == 1)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R2F7_Pagina1.Checked = true;
                                    btnTastiFunNewP1R2F7_Pagina2.Checked = true;
                                    btnTastiFunNewP1R2F7_Pagina3.Checked = true;
                                    btnTastiFunNewP1R2F7_Pagina4.Checked = true;
                                    btnTastiFunNewP1R2F7_Pagina5.Checked = true;
                                    btnTastiFunNewP1R2F7_Pagina6.Checked = true;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    // Only the button on _Forzature changes here. The six page
                                    // buttons on this form keep their previous state when nTipo is
                                    // nonzero.
                                    _Forzature.btnTastiFunNewP1R2F7.Checked = true;
                                }
                                break;
                            }
                            else if (val == 0)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R2F7_Pagina1.Checked = false;
                                    btnTastiFunNewP1R2F7_Pagina2.Checked = false;
                                    btnTastiFunNewP1R2F7_Pagina3.Checked = false;
                                    btnTastiFunNewP1R2F7_Pagina4.Checked = false;
                                    btnTastiFunNewP1R2F7_Pagina5.Checked = false;
                                    btnTastiFunNewP1R2F7_Pagina6.Checked = false;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R2F7.Checked = false;
                                }
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (device.MatrixLine == Convert.ToInt32(specKey.sTag))
                        {
                            // The owner is this.ParentForm, and the title and text come from
                            // synLang messages 0 and 6003 of the first synoptic.
                            MessageBox.Show(this.ParentForm, SP1.synoptic.synLang.GetMessage(6003), SP1.synoptic.synLang.GetMessage(0),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunNewP1R2F7_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return;
        }

        /// <summary>
        /// Handles key btnTastiFunNewP1R3F5 in the same way, targeting the R3F5 page buttons or the
        /// matching button on _Forzature.
        /// </summary>
        public void btnTastiFunNewP1R3F5_Pagina_Click()
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R3F5", 1, ref btnForcing)) return;

                bool isEsiste = false;
                stForzatura specKey = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    specKey = (stForzatura)AG_aForzature[i];
                    if (specKey.sNomeTasto == "btnTastiFunNewP1R3F5")
                    {
                        isEsiste = true;
                        break;
                    }
                }
                if (!isEsiste) return;
                // Because of the order of the checks, a key rejected by CercaForzatura or missing
                // from AG_aForzature never reaches TestIpc.
                if (!TestIpc()) return;

                SynopticPage SP1 = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct dev in SP1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = dev.Device;
                    if (device.Notificable) //gestire in arrivo tutti i valori 
                    {
                        if (SP1.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // The tag is parsed again for each device that passes the password
                            // check. The result does not change between iterations because specKey
                            // is fixed after the search.
                            if (device.MatrixLine != Convert.ToInt32(specKey.sTag)) continue;

                            double val;
                            if (specKey.nTreStati == 0)
                            {
                                val = (dev.Value.ToString() == "1" ? 1 : 0);
                            }
                            else
                            {
                                val = (dev.Value.ToString() == "0" ? 0 : 1);
                            }
                            if (val == 1)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    // All six assignments run before the break, so a partial
                                    // update happens only if a setter throws, which the catch then
                                    // logs.
                                    btnTastiFunNewP1R3F5_Pagina1.Checked = true;
                                    btnTastiFunNewP1R3F5_Pagina2.Checked = true;
                                    btnTastiFunNewP1R3F5_Pagina3.Checked = true;
                                    btnTastiFunNewP1R3F5_Pagina4.Checked = true;
                                    btnTastiFunNewP1R3F5_Pagina5.Checked = true;
                                    btnTastiFunNewP1R3F5_Pagina6.Checked = true;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R3F5.Checked = true;
                                }
                                break;
                            }
                            else if (val == 0)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R3F5_Pagina1.Checked = false;
                                    btnTastiFunNewP1R3F5_Pagina2.Checked = false;
                                    btnTastiFunNewP1R3F5_Pagina3.Checked = false;
                                    btnTastiFunNewP1R3F5_Pagina4.Checked = false;
                                    btnTastiFunNewP1R3F5_Pagina5.Checked = false;
                                    btnTastiFunNewP1R3F5_Pagina6.Checked = false;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R3F5.Checked = false;
                                }
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (device.MatrixLine == Convert.ToInt32(specKey.sTag))
                        {
                            MessageBox.Show(this.ParentForm, SP1.synoptic.synLang.GetMessage(6003), SP1.synoptic.synLang.GetMessage(0),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If the status label already shows text, the exception is only logged and the
                // user sees no new message.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunNewP1R3F5_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return;
        }

        /// <summary>
        /// Handles key btnTastiFunNewP1R3F6 in the same way, targeting the R3F6 page buttons or the
        /// matching button on _Forzature.
        /// </summary>
        public void btnTastiFunNewP1R3F6_Pagina_Click()
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R3F6", 1, ref btnForcing)) return;

                // The flag starts false on each call, so an entry removed from AG_aForzature
                // between calls makes the handler return at the check below.
                bool isEsiste = false;
                stForzatura specKey = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    specKey = (stForzatura)AG_aForzature[i];
                    if (specKey.sNomeTasto == "btnTastiFunNewP1R3F6")
                    {
                        isEsiste = true;
                        break;
                    }
                }
                if (!isEsiste) return;
                if (!TestIpc()) return;

                SynopticPage SP1 = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct dev in SP1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = dev.Device;
                    if (device.Notificable) //gestire in arrivo tutti i valori 
                    {
                        if (SP1.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != Convert.ToInt32(specKey.sTag)) continue;

                            double val;
                            if (specKey.nTreStati == 0)
                            {
                                // A null Value makes ToString throw before any button changes. The
                                // catch then logs it, and the scan does not go on to later
                                // devices.
                                val = (dev.Value.ToString() == "1" ? 1 : 0);
                            }
                            else
                            {
                                val = (dev.Value.ToString() == "0" ? 0 : 1);
                            }
                            if (val == 1)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R3F6_Pagina1.Checked = true;
                                    btnTastiFunNewP1R3F6_Pagina2.Checked = true;
                                    btnTastiFunNewP1R3F6_Pagina3.Checked = true;
                                    btnTastiFunNewP1R3F6_Pagina4.Checked = true;
                                    btnTastiFunNewP1R3F6_Pagina5.Checked = true;
                                    btnTastiFunNewP1R3F6_Pagina6.Checked = true;
                                }
                                else
                                {
                                    // The break here ends the whole foreach, not only this branch.
                                    // It skips the remaining devices even though no button was
                                    // set.
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R3F6.Checked = true;
                                }
                                break;
                            }
                            else if (val == 0)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R3F6_Pagina1.Checked = false;
                                    btnTastiFunNewP1R3F6_Pagina2.Checked = false;
                                    btnTastiFunNewP1R3F6_Pagina3.Checked = false;
                                    btnTastiFunNewP1R3F6_Pagina4.Checked = false;
                                    btnTastiFunNewP1R3F6_Pagina5.Checked = false;
                                    btnTastiFunNewP1R3F6_Pagina6.Checked = false;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R3F6.Checked = false;
                                }
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (device.MatrixLine == Convert.ToInt32(specKey.sTag))
                        {
                            MessageBox.Show(this.ParentForm, SP1.synoptic.synLang.GetMessage(6003), SP1.synoptic.synLang.GetMessage(0),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error list is consulted only when the label is blank, so an empty list with
                // a non-empty label still skips SettaErrSys.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunNewP1R3F6_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return;
        }

        /// <summary>
        /// Handles key btnTastiFunNewP1R3F7 in the same way, targeting the R3F7 page buttons or the
        /// matching button on _Forzature.
        /// </summary>
        public void btnTastiFunNewP1R3F7_Pagina_Click()
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R3F7", 1, ref btnForcing)) return;

                bool isEsiste = false;
                stForzatura specKey = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    specKey = (stForzatura)AG_aForzature[i];
                    if (specKey.sNomeTasto == "btnTastiFunNewP1R3F7")
                    {
                        isEsiste = true;
                        break;
                    }
                }
                if (!isEsiste) return;
                // After this point, every state change comes from the devices of the first
                // synoptic alone. Other synoptics in _devicesAndMsg are not read.
                if (!TestIpc()) return;

                SynopticPage SP1 = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct dev in SP1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = dev.Device;
                    if (device.Notificable) //gestire in arrivo tutti i valori 
                    {
                        if (SP1.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // This continue is what lets the loop keep searching for a device on
                            // the tag's line. The break statements further down end it on the
                            // first match.
                            if (device.MatrixLine != Convert.ToInt32(specKey.sTag)) continue;

                            double val;
                            if (specKey.nTreStati == 0)
                            {
                                val = (dev.Value.ToString() == "1" ? 1 : 0);
                            }
                            else
                            {
                                // For example, with nTreStati 2 and a device reading "0", val is 0
                                // and the off branch clears the buttons. Any other reading checks
                                // them.
                                val = (dev.Value.ToString() == "0" ? 0 : 1);
                            }
                            if (val == 1)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R3F7_Pagina1.Checked = true;
                                    btnTastiFunNewP1R3F7_Pagina2.Checked = true;
                                    btnTastiFunNewP1R3F7_Pagina3.Checked = true;
                                    btnTastiFunNewP1R3F7_Pagina4.Checked = true;
                                    btnTastiFunNewP1R3F7_Pagina5.Checked = true;
                                    btnTastiFunNewP1R3F7_Pagina6.Checked = true;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R3F7.Checked = true;
                                }
                                break;
                            }
                            else if (val == 0)
                            {
                                if (specKey.nTipo == 0)
                                {
                                    btnTastiFunNewP1R3F7_Pagina1.Checked = false;
                                    btnTastiFunNewP1R3F7_Pagina2.Checked = false;
                                    btnTastiFunNewP1R3F7_Pagina3.Checked = false;
                                    btnTastiFunNewP1R3F7_Pagina4.Checked = false;
                                    btnTastiFunNewP1R3F7_Pagina5.Checked = false;
                                    btnTastiFunNewP1R3F7_Pagina6.Checked = false;
                                }
                                else
                                {
                                    if (_Forzature == null) break;
                                    _Forzature.btnTastiFunNewP1R3F7.Checked = false;
                                }
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (device.MatrixLine == Convert.ToInt32(specKey.sTag))
                        {
                            // As with the other handlers, each device on the line lacking the
                            // level shows its own box, and the loop carries on after each one is
                            // closed.
                            MessageBox.Show(this.ParentForm, SP1.synoptic.synLang.GetMessage(6003), SP1.synoptic.synLang.GetMessage(0),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + ex.Message, 5);
                // This final log call is the last statement in the method. Callers receive no
                // exception and cannot tell from the method itself that the update failed.
                Funzioni.ScriveDebug("btnTastiFunNewP1R3F7_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return;
        }
        #endregion
        #endregion
    }
}
