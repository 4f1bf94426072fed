/*
 * Handles the function-key buttons that force machine devices, each press turning a device's
 * current value into the next one and sending it to the controller. Every handler follows the same
 * path. CercaForzatura resolves the pressed key into the shared btnForcing item, whose Tag holds a
 * matrix line. The stForzatura entry with the same key name is taken from AG_aForzature to learn
 * how many states the device has. After TestIpc passes, the first synoptic page's device list is
 * scanned for the notifiable device on that matrix line. Any exception ends the press in a message
 * box showing its text.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using DevComponents.DotNetBar;
using Infragistics.Win;

using System.Data.OleDb;
using System.Resources;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Forces the device tied to key btnTastiFunP1R1F8. The handlers below repeat this sequence
        /// with only the key string changed. That string appears twice, in the CercaForzatura call
        /// and in the sNomeTasto comparison, and both must change together.
        /// </summary>
        private void btnTastiFunP1R1F8_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                // CercaForzatura may replace btnForcing through the ref argument. A false result
                // ends the press before any state is read or sent. Every handler in this file
                // passes the same 2.
                if (!this.CercaForzatura("btnTastiFunP1R1F8", 2, ref this.btnForcing))
                {
                    return;
                }
                if (this.btnForcing.Tag == (object)"")
                {
                    return;
                }
                // Starts from the default struct, so when AG_aForzature is empty nTreStati stays 0
                // and the device is handled as two-state.
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                // Linear search that assigns before it compares. On a match it breaks with that
                // entry. With no match, forzatura is set back to the default below, so the
                // device is handled as two-state.
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R1F8")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                // Runs only after the key and entry are resolved. A false result ends the press
                // silently, with nothing sent and no message.
                if (!this.TestIpc())
                {
                    return;
                }
                // Only the first synoptic page is consulted; everything used below comes from it.
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                // Devices are visited in list order and the scan stops at the first one written.
                // If two notifiable devices share the Tag's matrix line, only the earlier one
                // receives the value.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    // Devices not flagged Notificable are passed over without a password check or
                    // message.
                    if (device.Notificable)
                    {
                        // The matrix-line test runs before the password test, so the warning is
                        // only shown for a device that this key drives.
                        if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            continue;
                        }
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // Convert.ToInt32 reads the Tag again for each accessible notifiable
                            // device; a Tag of "12" selects the device whose MatrixLine is 12.
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            // Next value to send. It also stays 0.0 for a multi-state device whose
                            // current value is negative, since no pass of the loop below matches
                            // it.
                            double dValueToSend = 0.0;
                            // nTreStati 0 means a plain on/off toggle; a positive count steps the
                            // value upward and wraps back to 0.
                            if (forzatura.nTreStati == 0)
                            {
                                // The two-state case compares the text form of Value: "1" gives 0
                                // and any other value gives 1. A device left at 2 is therefore
                                // switched to 1, not 0.
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                // A value above nTreStati restarts the cycle: with nTreStati 2 and
                                // Value 3 the device is set to 0.
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                // The inclusive bound lets a Value equal to nTreStati still step
                                // up. With nTreStati 2 the sequence is 0, 1, 2, 3, then 0, so the
                                // device cycles through nTreStati + 2 values.
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        // For any Value in 0..nTreStati the result is Value + 1;
                                        // Value 1 yields 2.0.
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            // Sends on the device's own MatrixLine cast to int, which equals the
                            // Tag number just compared, with the computed value as a double.
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            // Leaving after the send means each press writes at most one value.
                            break;
                        }
                        else
                        {
                            // Text and caption come from synLang message ids 6003 and 0. The box
                            // is owned by ParentForm, and the scan continues after it closes.
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the lookup, the casts, the Tag conversion or the send all end
                // here. Only the Message is shown, the press is abandoned and nothing is retried.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Same sequence for key btnTastiFunP1R1F9, including the Tag check that R1F8 and R2F2 also
        /// perform before the search.
        /// </summary>
        private void btnTastiFunP1R1F9_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                // btnForcing is overwritten for this key, so the Tag read later belongs to R1F9
                // and not to the key pressed before.
                if (!this.CercaForzatura("btnTastiFunP1R1F9", 2, ref this.btnForcing))
                {
                    return;
                }
                if (this.btnForcing.Tag == (object)"")
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                // String == on sNomeTasto is ordinal and case-sensitive, so the entry must be
                // stored under exactly this name.
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R1F9")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                // Checked once per press before the device scan, so a failed check produces no
                // password warnings.
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        // The device is accessible when PasswordLevel is equal to or above
                        // PassLevel: level 3 opens devices with PassLevel 0 to 3.
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // A Tag that Convert.ToInt32 cannot parse throws FormatException here,
                            // on the first accessible notifiable device, and the press ends in the
                            // catch box.
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            // The entry found by the search, not the device itself, decides
                            // whether this key toggles or cycles.
                            if (forzatura.nTreStati == 0)
                            {
                                // This branch uses ToString while the multi-state branch casts
                                // Value to int, so the two-state path works whatever type Value
                                // holds.
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                // Any value set elsewhere above the configured count re-enters the
                                // cycle at its start.
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                // Looks for the current value among 0..nTreStati; with nTreStati 3
                                // and Value 3 it matches on the fourth pass and produces 4.
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            // The device list itself is not updated here; only the ipc call
                            // carries the new value.
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            // The warning does not stop the scan, so a later device on the same
                            // matrix line that the operator may access is still forced.
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are shown without an owner window, unlike the password warning, which is
                // owned by ParentForm.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R2F2. This is the last handler in the file that checks the Tag before
        /// the entry search.
        /// </summary>
        private void btnTastiFunP1R2F2_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Returning here leaves both AG_aForzature and the controller untouched.
                if (!this.CercaForzatura("btnTastiFunP1R2F2", 2, ref this.btnForcing))
                {
                    return;
                }
                if (this.btnForcing.Tag == (object)"")
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                // Each press repeats the full search; the matched entry is not kept between
                // presses.
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R2F2")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                if (!this.TestIpc())
                {
                    return;
                }
                // If the first element is not a SynopticPage, the cast throws
                // InvalidCastException, which is reported by the catch box.
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // Devices are matched on the number alone; no other device property is
                            // considered.
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    // Value 0, or any value whose text is not "1", becomes 1.0.
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                // Worked case: nTreStati 1 gives the cycle 0, 1, 2, then 0.
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            // Shown for a notifiable device on this key's line above the operator's
                            // level.
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R2F3. From here on, no Tag check comes before the search. A non-numeric
        /// Tag is only detected by Convert.ToInt32 inside the scan, after TestIpc has passed.
        /// </summary>
        private void btnTastiFunP1R2F3_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.CercaForzatura("btnTastiFunP1R2F3", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R2F3")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                // A failed check returns before any device is inspected, so a bad Tag on this key
                // is not reported then.
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // If no notifiable device is accessible to the operator, this
                            // conversion never runs. A bad Tag then goes unnoticed and the press
                            // does nothing.
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            // The value sent depends on the device's current Value at the time of
                            // the press, so two quick presses step twice only if Value has been
                            // refreshed between them.
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R2F4, same path as R2F3 without a Tag check.
        /// </summary>
        private void btnTastiFunP1R2F4_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                // CercaForzatura is the only call that decides which button item the Tag is read
                // from.
                if (!this.CercaForzatura("btnTastiFunP1R2F4", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                // If two entries share the name btnTastiFunP1R2F4, the first in list order wins
                // because the loop breaks on it.
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R2F4")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                // Worked case: nTreStati 4 and Value 7 gives 0.
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R2F5, handled exactly as the keys above.
        /// </summary>
        private void btnTastiFunP1R2F5_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.CercaForzatura("btnTastiFunP1R2F5", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R2F5")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                // TestIpc is consulted before synoptics[0] is read, so the page is never touched
                // while the check fails.
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                // Negative values never reach this branch, because they are not
                                // above nTreStati. They fall into the loop below and find no
                                // match.
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        // A Value of -1 matches no i, so 0 is sent.
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R2F6, handled exactly as the keys above.
        /// </summary>
        private void btnTastiFunP1R2F6_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.CercaForzatura("btnTastiFunP1R2F6", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R2F6")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // An int Tag converts directly and a numeric string Tag is parsed;
                            // both yield the matrix line compared here.
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                // Two-state rule traced: a current "0" sends 1, a current "1"
                                // sends 0.
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R2F8, handled exactly as the keys above.
        /// </summary>
        private void btnTastiFunP1R2F8_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.CercaForzatura("btnTastiFunP1R2F8", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R2F8")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            // An entry with nTreStati 0 and a device currently at 3 still sends 1,
                            // because only "1" maps to 0.
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            // At most one device receives this key's value per press.
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R2F9, handled exactly as the keys above.
        /// </summary>
        private void btnTastiFunP1R2F9_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.CercaForzatura("btnTastiFunP1R2F9", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R2F9")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        // Worked case: nTreStati 5 and Value 5 gives 6.0, and the
                                        // next press, seeing 6, sends 0.
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            // Being inside the loop, this warning may repeat within one press.
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R3F2, handled exactly as the keys above.
        /// </summary>
        private void btnTastiFunP1R3F2_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.CercaForzatura("btnTastiFunP1R3F2", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R3F2")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                // As in every handler, this check sits after the entry search, so the search runs
                // even when no value can be sent.
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            // The int cast of MatrixLine is what SendDeviceValue receives as the
                            // device address.
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R3F3, handled exactly as the keys above.
        /// </summary>
        private void btnTastiFunP1R3F3_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.CercaForzatura("btnTastiFunP1R3F3", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R3F3")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // A device whose MatrixLine differs from this key's Tag is skipped
                            // without any message once the password test has passed.
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            // Message id 6003 supplies the body and id 0 the caption, both from
                            // the first page's synLang.
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Key btnTastiFunP1R3F4, the last handler in this file, following the same sequence.
        /// </summary>
        private void btnTastiFunP1R3F4_Pagina2_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.CercaForzatura("btnTastiFunP1R3F4", 2, ref this.btnForcing))
                {
                    return;
                }
                BeamMainForm.stForzatura forzatura = default(BeamMainForm.stForzatura);
                int nInd;
                for (nInd = 0; nInd < this.AG_aForzature.Count; nInd++)
                {
                    forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[nInd];
                    if (forzatura.sNomeTasto == "btnTastiFunP1R3F4")
                    {
                        break;
                    }
                }
                if (nInd == this.AG_aForzature.Count)
                {
                    forzatura = default(BeamMainForm.stForzatura);
                }
                if (!this.TestIpc())
                {
                    return;
                }
                SynopticPage _synopticpage = (SynopticPage)this._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct deviceStruct in _synopticpage.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (_synopticpage.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != System.Convert.ToInt32(this.btnForcing.Tag))
                            {
                                continue;
                            }
                            double dValueToSend = 0.0;
                            if (forzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dValueToSend = 0.0;
                                }
                                else
                                {
                                    dValueToSend = 1.0;
                                }
                            }
                            else if ((int)deviceStruct.Value > forzatura.nTreStati)
                            {
                                dValueToSend = 0.0;
                            }
                            else
                            {
                                for (int i = 0; i <= forzatura.nTreStati; i++)
                                {
                                    if ((int)deviceStruct.Value == i)
                                    {
                                        dValueToSend = (double)(i + 1);
                                        break;
                                    }
                                }
                            }
                            // Like every handler here, it writes one device at most and leaves the
                            // device list unchanged.
                            _synopticpage.mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                            break;
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _synopticpage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The message box is the only feedback for a failed press; the exception is not
                // rethrown.
                MessageBox.Show(exception.Message);
            }
        }
    }
}
