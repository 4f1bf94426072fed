/*
 * Runs eleven click handlers that differ only in the button name they look up. Each one steps or
 * toggles one device of the first synoptic page and sends the new value over IPC. CercaForzatura
 * fills the shared btnForcing field, whose Tag gives the matrix line. AG_aForzature is then
 * searched by button name for its nTreStati, and TestIpc must pass. The synoptic devices are
 * scanned for a notifiable one on that line, with a localized warning wherever PasswordLevel is
 * below PassLevel. At most one value is sent per click, and any exception ends in a message box
 * with its text.
 */
using System;
using System.Windows.Forms;

using Tao.OpenGl;
using Tao.Platform.Windows;
using Infragistics.Win.UltraWinGrid;

using DevComponents.DotNetBar;

using RalneVo.ProgList.v2;
using RalneVo.DBConf.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.CadLibrary.v2;
using RalneVo.DigitalSynoptic.v2;

namespace BeamBoard
{
    /// <summary>
    /// This is the main form for BeamBoard.
    /// </summary>
    public partial class BeamMainForm : Office2007RibbonForm
    {
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R6F1. Its name appears as a literal in CercaForzatura, in
        /// the search loop and in the reset check, and all three must stay identical or the button
        /// loses its forcing entry.
        /// </summary>
        private void btnTastiFunNewP1R6F1_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                // CercaForzatura writes the form field btnForcing by reference. Every handler
                // overwrites that same field, so all later steps read the Tag of the button
                // resolved here. A false result stops the click with no message.
                if (!CercaForzatura("btnTastiFunNewP1R6F1", 1, ref btnForcing)) { return; }
                // An empty string Tag ends the click here. A Tag that is not a string makes the
                // as-cast return null, which is not equal to the empty string, so execution goes
                // on to Convert.ToInt32 below.
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // Linear scan by button name. The first match wins, so a later entry with the
                    // same name is never read.
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R6F1") { break; }
                }
                // Without this reset, a missed search would leave dato holding the last list
                // entry, whose nTreStati belongs to another button. It also covers an empty list,
                // where the loop body never runs.
                if (dato.sNomeTasto != "btnTastiFunNewP1R6F1") dato = new stForzatura();
                // A failed IPC test ends the click silently: no message, no value sent.
                if (!this.TestIpc()) { return; }
                // Only the first synoptic page is scanned, so devices on any other page are never
                // reached from these buttons.
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    // Non-notifiable devices are skipped before the line and password checks, so
                    // they can never raise the warning.
                    if (!dd.Notificable) { continue; }
                    // The password check only applies to devices on the target matrix line. A
                    // failure shows the warning and continues instead of breaking. A later device
                    // on the same line with a lower PassLevel can still be changed, and each
                    // underprivileged device on that line shows its own warning.
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    // The Tag is converted again for each device. A non-numeric Tag throws
                    // FormatException here or on the line above, and the catch block shows it.
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    // Zero is the fallback sent when none of the branches below assigns a value.
                    double _val = 0;
                    // An nTreStati of 0 selects two-state toggling. Any other value selects
                    // stepping through numbered states.
                    if (dato.nTreStati == 0)
                    {
                        // The test compares text, so only a value that renders as "1" switches
                        // off. A current 1 sends 0, while 0 or 2 sends 1.
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        // Values above nTreStati wrap to 0. For example, with nTreStati 2, a
                        // current value of 3 sends 0.
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            // The loop looks for the i equal to the current value and sends i + 1.
                            // With nTreStati 2, a current 1 sends 2. A negative value matches no i
                            // and leaves the fallback 0.
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    // The new value goes to the device's own matrix line through the synoptic's
                    // IPC module.
                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    // Breaking after the first send limits each click to one device, even if
                    // several share the matrix line.
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Same sequence as the R6F1 handler, keyed on btnTastiFunNewP1R6F2.
        /// </summary>
        private void btnTastiFunNewP1R6F2_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F2", 1, ref btnForcing)) { return; }
                // Only an empty string Tag stops the click at this point.
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R6F2") { break; }
                }
                // If the name was not found, this discards whatever entry the scan ended on, so no
                // other button's nTreStati can leak into this one.
                if (dato.sNomeTasto != "btnTastiFunNewP1R6F2") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    // The warning text and caption both come from the synoptic's language table,
                    // so they follow its current language.
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        // With nTreStati 1, a current 0 sends 1, 1 sends 2, and 2 or more sends 0.
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    // Sending happens inside the loop, so nothing is sent when no device passes
                    // all three filters.
                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R6F3. Apart from the name literals, its logic is identical
        /// to the other handlers in this file, so any change to the sequence has to be repeated in
        /// all eleven.
        /// </summary>
        private void btnTastiFunNewP1R6F3_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F3", 1, ref btnForcing)) { return; }
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R6F3") { break; }
                }
                if (dato.sNomeTasto != "btnTastiFunNewP1R6F3") dato = new stForzatura();
                // This check comes after the forcing lookup, so the lookup runs even when IPC is
                // unavailable.
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    // PasswordLevel is read from the synoptic on every iteration rather than
                    // cached before the loop.
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        // The (int) cast throws when the stored value cannot be cast to int, and
                        // the catch block then shows the error.
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R6F4. It resolves its button through CercaForzatura and then
        /// follows the shared toggle or step sequence.
        /// </summary>
        private void btnTastiFunNewP1R6F4_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F4", 1, ref btnForcing)) { return; }
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R6F4") { break; }
                }
                // Compares by exact string, so a difference in letter case counts as a miss and
                // falls back to a fresh record.
                if (dato.sNomeTasto != "btnTastiFunNewP1R6F4") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    // A device on another matrix line is never compared against the password
                    // level, because the second condition of this test fails first.
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        // The upper bound is inclusive, so a value equal to nTreStati still steps
                        // to nTreStati + 1.
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R6F5, following the same lookup, filter, compute and send
        /// steps.
        /// </summary>
        private void btnTastiFunNewP1R6F5_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F5", 1, ref btnForcing)) { return; }
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R6F5") { break; }
                }
                if (dato.sNomeTasto != "btnTastiFunNewP1R6F5") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                // The synoptics list is cast to SynopticPage. An empty list or a different element
                // type throws here and ends in the catch block.
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        // Any value other than "1" toggles to 1, including values above 1.
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R6F6.
        /// </summary>
        private void btnTastiFunNewP1R6F6_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F6", 1, ref btnForcing)) { return; }
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R6F6") { break; }
                }
                // After this line, dato is either the button's own entry or a fresh record, never
                // another button's entry.
                if (dato.sNomeTasto != "btnTastiFunNewP1R6F6") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    // The loop continues after the warning, so the user can see it more than once
                    // in a single click.
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            // The loop runs nTreStati + 1 times at most and stops at the first
                            // match, so for non-negative values within range it always assigns a
                            // value.
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R6F7.
        /// </summary>
        private void btnTastiFunNewP1R6F7_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F7", 1, ref btnForcing)) { return; }
                // btnForcing here is the button that CercaForzatura just resolved, not the sender
                // argument, which this handler ignores.
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R6F7") { break; }
                }
                if (dato.sNomeTasto != "btnTastiFunNewP1R6F7") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    // Only devices on the line parsed from the Tag reach the value computation.
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    // SendDeviceValue gets a double even though the branches only produce whole
                    // numbers.
                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R7F1, the first of the four buttons keyed with R7.
        /// </summary>
        private void btnTastiFunNewP1R7F1_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R7F1", 1, ref btnForcing)) { return; }
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // The cast to stForzatura throws if the list holds an element of another type,
                    // and the catch block shows the error.
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R7F1") { break; }
                }
                if (dato.sNomeTasto != "btnTastiFunNewP1R7F1") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        // Two-state mode: a current value of "1" sends 0, anything else sends 1.
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R7F2.
        /// </summary>
        private void btnTastiFunNewP1R7F2_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R7F2", 1, ref btnForcing)) { return; }
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R7F2") { break; }
                }
                if (dato.sNomeTasto != "btnTastiFunNewP1R7F2") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    // A user without enough rights gets the warning, and no value is sent for that
                    // device.
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            // Stepping mode: the value sent is one more than the current value, as
                            // long as the current value lies between 0 and nTreStati.
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R7F3.
        /// </summary>
        private void btnTastiFunNewP1R7F3_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R7F3", 1, ref btnForcing)) { return; }
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R7F3") { break; }
                }
                if (dato.sNomeTasto != "btnTastiFunNewP1R7F3") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    // Skip devices on other matrix lines. Only the line parsed from the Tag is
                    // acted on.
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    // This is the only place the handler changes machine state. All earlier exits
                    // leave the device untouched.
                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
        /// <summary>
        /// Handler for btnTastiFunNewP1R7F4, the last of the eleven.
        /// </summary>
        private void btnTastiFunNewP1R7F4_Pagina3_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R7F4", 1, ref btnForcing)) { return; }
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura dato = new stForzatura();

                //CERCO FORZATURA
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // The scan stops at the first entry named btnTastiFunNewP1R7F4. If there is
                    // none, dato ends on the last element and is replaced below.
                    dato = (stForzatura)AG_aForzature[i];
                    if (dato.sNomeTasto == "btnTastiFunNewP1R7F4") { break; }
                }
                if (dato.sNomeTasto != "btnTastiFunNewP1R7F4") dato = new stForzatura();
                if (!this.TestIpc()) { return; }
                SynopticPage s = (SynopticPage)(_devicesAndMsg.synoptics[0]);
                foreach (DeviceStruct d in s.digitalSynoptic1.synoptDevices)
                {
                    Device dd = d.Device;
                    if (!dd.Notificable) { continue; }
                    if (s.synoptic.PasswordLevel < dd.PassLevel && dd.MatrixLine == Convert.ToInt32(btnForcing.Tag)) { MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }
                    if (dd.MatrixLine != Convert.ToInt32(btnForcing.Tag)) { continue; }

                    double _val = 0;
                    if (dato.nTreStati == 0)
                    {
                        // The value is compared as text, so a value of 1 stored in a non-integer
                        // form may not render as "1" and would then toggle to 1 instead of 0.
                        if (d.Value.ToString() == "1") { _val = 0; } else { _val = 1; }
                    }
                    else
                    {
                        if ((int)d.Value > dato.nTreStati) { _val = 0; }
                        else
                        {
                            for (int i = 0; i <= dato.nTreStati; i++) { if ((int)d.Value == i) { _val = i + 1; break; } }
                        }
                    }

                    // One send per click. The break below ends the device scan right after it.
                    s.mod.ipc.SendDeviceValue(dd.MatrixLine, _val);
                    break;
                }

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
                
    }
}
