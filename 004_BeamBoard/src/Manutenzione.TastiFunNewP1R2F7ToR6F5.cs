/*
 * Toggles single controller devices from a grid of maintenance buttons, with one click handler per
 * button, all following the same path. Each handler first refuses operators at password level 0
 * with a localized warning. It then looks up the button's own entry in BeamMainForm1.AG_aForzature
 * by name to learn whether the button has two or three states. Next it walks the devices of the
 * first synoptic page and picks the notificable device whose MatrixLine equals the Tag of a paired
 * btnTastiMan button. It computes that device's next state from its current value and sends it
 * through spP.mod.ipc, and any exception along the way is shown as its message in a plain message
 * box.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RalneVo.DBConf.v2;
using RalneVo.CncInizialization.v2;

namespace BeamBoard
{
    public partial class Manutenzione : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Handles btnTastiFunNewP1R2F7. Its settings entry is found under that name, but the
        /// device it drives is chosen by the Tag of btnTastiManR2C7, so renaming either button or
        /// changing that Tag changes which device moves.
        /// </summary>
        public void btnTastiFunNewP1R2F7_Click(Object sender, EventArgs e)
        {
            // Everything below runs inside this try, including the casts, the list scans and the
            // send, so no failure escapes the click event.
            try
            {
                // Only level 0 is refused and every higher level passes. When BeamMainForm1 is
                // null this gate is not applied.
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    // The warning text comes from the language object of the first synoptic page,
                    // with message 6003 as the body and message 0 as the caption.
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Returning here means no lookup is made and nothing is sent to the
                    // controller.
                    return;
                }
                // Starts as a freshly constructed value so that it is defined even when
                // AG_aForzature is empty.
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                // Linear scan by button name that breaks on the first match, so with duplicate
                // names the earliest entry wins. If no entry matches, stTemp is set back to the
                // default after the loop.
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R2F7") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R2F7") stTemp = new BeamMainForm.stForzatura();
                // The same first synoptic page supplies both the device list and the ipc channel
                // used for the send.
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    // Devices that are not notificable are passed over silently, with no warning
                    // and no send.
                    if (d.Notificable == true)
                    {
                        // Compares the synoptic page's own PasswordLevel, not the _pswManager
                        // level tested at the top, against the device's PassLevel, and equal
                        // levels pass. On failure the warning is shown and the scan goes on.
                        // Because this test comes before the MatrixLine match, the else branch
                        // matches the line itself before it warns.
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // The Tag is converted again for every device visited. A Tag that is
                            // not numeric text throws a FormatException, which the catch below
                            // reports.
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR2C7.Tag)) continue;
                            double nNewValue = 0;
                            // nTreStati of 0 selects the two-state toggle, and any other value,
                            // not only 1, selects the three-state cycle.
                            if (stTemp.nTreStati == 0)
                            {
                                // The comparison is on text: a current value of "1" becomes 0, and
                                // anything else, such as "0" or "2", becomes 1.
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                // Cycles through the states: "0" becomes 1, "1" becomes 2, and any
                                // other text, such as "2", goes back to 0.
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // The new state is sent as a double on the device's MatrixLine.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            // Stops at the first device whose MatrixLine matches, so at most one
                            // value is sent per click.
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR2C7.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                // The exception text is shown with no owner window and no caption, unlike the
                // localized warnings above.
                MessageBox.Show(eee.Message);
            }
        }
        /// <summary>
        /// Handles btnTastiFunNewP1R3F5. It reads its two- or three-state mode from the entry named
        /// after itself and drives the device whose MatrixLine equals the Tag of btnTastiManR3C5.
        /// </summary>
        public void btnTastiFunNewP1R3F5_Click(Object sender, EventArgs e)
        {
            try
            {
                // Only the exact level 0 is blocked, so an operator at level 1 reaches the device
                // scan and meets the per-device PassLevel test below.
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                // If the list holds no entry named btnTastiFunNewP1R3F5, the mode used comes from
                // whichever entry is last in the list.
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R3F5") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R3F5") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.Notificable == true)//se il dispositivo nel passlevel puoò cambiarne lo stato
                    {
                        // A device with PassLevel 3 needs a synoptic PasswordLevel of 3 or more.
                        // At level 2 the warning is shown and the loop moves on to the next
                        // device.
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // If the Tag is null, Convert.ToInt32 returns 0, so the button would
                            // match a device on MatrixLine 0.
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR3C5.Tag)) continue;
                            double nNewValue = 0;
                            if (stTemp.nTreStati == 0)//tasto due stati
                            {
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else//tasto con tre stati (0=>1; 1=>2; 2=>0)
                            {
                                // For example, a three-state device now reading "1" is sent 2, and
                                // on the next click, reading "2", it is sent 0.
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // The current value is only read, never changed, in this panel. The
                            // new state is known only after the controller reports it back through
                            // the synoptic.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR3C5.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                // Covers failures such as an invalid cast of synoptics[0] or of a list entry, as
                // well as errors raised by the send itself.
                MessageBox.Show(eee.Message);
            }
        }
        /// <summary>
        /// Handles btnTastiFunNewP1R3F6. Its mode entry is keyed by its own name, and its target
        /// device is keyed by the Tag of btnTastiManR3C6.
        /// </summary>
        public void btnTastiFunNewP1R3F6_Click(Object sender, EventArgs e)
        {
            try
            {
                // _pswManager is read through BeamMainForm1, so the level check and the later list
                // access both depend on that same form reference.
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                // Only sNomeTasto is compared, with ordinal, case-sensitive string equality.
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R3F6") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R3F6") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    // The notificable test comes first, so a device that is not notificable never
                    // triggers the password warning, even when its PassLevel is high.
                    if (d.Notificable == true)
                    {
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // Devices on other matrix lines are skipped only after they have
                            // passed the two tests above.
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR3C6.Tag)) continue;
                            double nNewValue = 0;
                            if (stTemp.nTreStati == 0)
                            {
                                // A two-state button never sends 2. A device currently at "2" is
                                // sent 1.
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // The break sits after the send, so the scan ends only once a value
                            // has gone out. If no device matches, the loop ends with nothing sent
                            // and no message.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR3C6.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                // The message box has no owner here, so it is not tied to ParentForm the way the
                // warnings are.
                MessageBox.Show(eee.Message);
            }
        }
        /// <summary>
        /// Handles btnTastiFunNewP1R3F7, pairing its own AG_aForzature entry with the device on the
        /// matrix line held in the Tag of btnTastiManR3C7.
        /// </summary>
        public void btnTastiFunNewP1R3F7_Click(Object sender, EventArgs e)
        {
            try
            {
                // The guard and its early return must stay first; moving them below the scan would
                // let a level-0 operator send a value.
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                // The break leaves stTemp on the matching entry. Without it, stTemp would always
                // end on the last entry in the list.
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R3F7") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R3F7") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.Notificable == true)
                    {
                        // A device whose PassLevel exceeds the synoptic level is never sent a
                        // value from this handler, whatever its matrix line.
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR3C7.Tag)) continue;
                            double nNewValue = 0;
                            if (stTemp.nTreStati == 0)
                            {
                                // The test uses ToString of the current value, so only a value
                                // whose text is exactly "1" counts as on.
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // Uses the MatrixLine of the device that matched, which equals the Tag
                            // value, so the controller is addressed by line number.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR3C7.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                // Any exception ends the click after showing only its message, leaving no partial
                // state to undo.
                MessageBox.Show(eee.Message);
            }
        }

        /// <summary>
        /// Handles btnTastiFunNewP1R5F7, with the device selected by the Tag of btnTastiManR5C7 and
        /// the state mode read from its own named entry.
        /// </summary>
        public void btnTastiFunNewP1R5F7_Click(Object sender, EventArgs e)
        {
            try
            {
                // Two levels are in play: this gate uses _pswManager.CurrentPasswordLevel, while
                // the per-device check below uses the synoptic's PasswordLevel.
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                // The scan is repeated on every click rather than cached, so changes to
                // AG_aForzature take effect on the next press.
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R5F7") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R5F7") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.Notificable == true)
                    {
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // With a Tag of "14", only a device on MatrixLine 14 is acted on.
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR5C7.Tag)) continue;
                            double nNewValue = 0;
                            if (stTemp.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                // Text other than "0" or "1", including an empty string, resets a
                                // three-state device to 0.
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // Nothing more is sent after this call, since the break follows
                            // immediately.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR5C7.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                // Reports the error to the operator, and the click otherwise has no effect.
                MessageBox.Show(eee.Message);
            }
        }

        /// <summary>
        /// Handles btnTastiFunNewP1R6F1, driving the device on the line in the Tag of
        /// btnTastiManR6C1 as a two- or three-state toggle.
        /// </summary>
        public void btnTastiFunNewP1R6F1_Click(Object sender, EventArgs e)
        {
            try
            {
                // The whole handler is skipped for level 0 after a single warning.
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    // The name literal must match the sNomeTasto stored in AG_aForzature exactly,
                    // or another entry's mode is used.
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R6F1") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R6F1") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.Notificable == true)
                    {
                        // When a device of this button fails this check, the else branch shows
                        // the warning and the foreach continues.
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR6C1.Tag)) continue;
                            double nNewValue = 0;
                            // The mode chosen here decides whether the sequence is 0,1,0 or
                            // 0,1,2,0.
                            if (stTemp.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // The new state is computed from the value the synoptic holds at the
                            // moment of the click.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR6C1.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                // Shows the raw exception message.
                MessageBox.Show(eee.Message);
            }
        }
        /// <summary>
        /// Handles btnTastiFunNewP1R6F2, paired with the Tag of btnTastiManR6C2 for device
        /// selection.
        /// </summary>
        public void btnTastiFunNewP1R6F2_Click(Object sender, EventArgs e)
        {
            try
            {
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // When AG_aForzature is empty, the loop body never runs and this constructed value
                // supplies nTreStati.
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R6F2") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R6F2") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.Notificable == true)
                    {
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // Converting the Tag inside the loop means a bad Tag is only reported
                            // once a notificable device within the password level is reached.
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR6C2.Tag)) continue;
                            double nNewValue = 0;
                            if (stTemp.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // This is the only write to the controller in this handler.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR6C2.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                // The catch also covers a failed Tag conversion above.
                MessageBox.Show(eee.Message);
            }
        }
        /// <summary>
        /// Handles btnTastiFunNewP1R6F3, with its target device chosen by the Tag of
        /// btnTastiManR6C3.
        /// </summary>
        public void btnTastiFunNewP1R6F3_Click(Object sender, EventArgs e)
        {
            try
            {
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    // Entries are cast to stForzatura one by one, so a list element of another
                    // type throws before any later match is found.
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R6F3") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R6F3") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.Notificable == true)
                    {
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // Only an exact integer match selects the device, and the first device
                            // found in list order is used.
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR6C3.Tag)) continue;
                            double nNewValue = 0;
                            if (stTemp.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // At most one value reaches the controller per click.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR6C3.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                MessageBox.Show(eee.Message);
            }
        }
        /// <summary>
        /// Handles btnTastiFunNewP1R6F4, acting on the device whose MatrixLine equals the Tag of
        /// btnTastiManR6C4.
        /// </summary>
        public void btnTastiFunNewP1R6F4_Click(Object sender, EventArgs e)
        {
            try
            {
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    // Finds the mode entry for this handler's own button name.
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R6F4") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R6F4") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.Notificable == true)
                    {
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // A Tag stored as an int converts directly, while a Tag stored as
                            // numeric text is parsed.
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR6C4.Tag)) continue;
                            double nNewValue = 0;
                            if (stTemp.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // The value sent is always 0, 1 or 2.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR6C4.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                MessageBox.Show(eee.Message);
            }
        }
        /// <summary>
        /// Handles btnTastiFunNewP1R6F5, the last button in the panel, paired with the Tag of
        /// btnTastiManR6C5.
        /// </summary>
        public void btnTastiFunNewP1R6F5_Click(Object sender, EventArgs e)
        {
            try
            {
                if (BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                {
                    SynopticPage s = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                    MessageBox.Show(this.ParentForm, s.synoptic.synLang.GetMessage(6003),
                        s.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                BeamMainForm.stForzatura stTemp = new BeamMainForm.stForzatura();
                for (int q = 0; q < BeamMainForm1.AG_aForzature.Count; q++)
                {
                    stTemp = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[q];
                    // With duplicate names in the list, the first matching entry decides the mode.
                    if (stTemp.sNomeTasto == "btnTastiFunNewP1R6F5") break;
                }
                if (stTemp.sNomeTasto != "btnTastiFunNewP1R6F5") stTemp = new BeamMainForm.stForzatura();
                SynopticPage spP = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in spP.digitalSynoptic1.synoptDevices)
                {
                    Device d = ds.Device;
                    if (d.Notificable == true)
                    {
                        if (spP.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // Devices on other lines are skipped without any message.
                            if (d.MatrixLine != Convert.ToInt32(btnTastiManR6C5.Tag)) continue;
                            double nNewValue = 0;
                            if (stTemp.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1") nNewValue = (double)0;
                                else nNewValue = (double)1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0") nNewValue = (double)1;
                                else if (ds.Value.ToString() == "1") nNewValue = (double)2;
                                else nNewValue = (double)0;
                            }
                            // Sends the computed state, after which the break ends the scan.
                            spP.mod.ipc.SendDeviceValue(d.MatrixLine, nNewValue);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnTastiManR6C5.Tag)) MessageBox.Show(this.ParentForm, spP.synoptic.synLang.GetMessage(6003),
                            spP.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception eee)
            {
                // Shows the exception message and ends the click.
                MessageBox.Show(eee.Message);
            }
        }
    }
}
