/*
 * Sends a new value for one digital device to the controller when a function key on forcing page 4
 * or 5 is clicked. Each handler first calls CercaForzatura with its key name and page, which can
 * replace the shared btnForcing field whose Tag holds the target matrix line. It then scans
 * AG_aForzature for the same key name to read its nTreStati setting. Once TestIpc succeeds, it
 * walks the devices of the first synoptic page, and the first notificable, permitted device on
 * that matrix line gets a toggled or cycled value through SendDeviceValue. The handlers repeat the
 * same steps, so a rule change must be made in every one, and any exception ends in a plain
 * message box.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using RalneVo.ProgList.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using RalneVo.CncInizialization.v2;
using Microsoft.Win32;
using Infragistics.Win.UltraWinGrid;
using RalneVo.SelveZo;
using RalneVo.CadLibrary.v2;
using BeamBoard.Properties;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {

        /// <summary>
        /// Forces the device tied to key btnTastiFunP2R1F3 on page 4. The key name must be the same
        /// in the CercaForzatura call and in the search loop, or the handler uses the settings of a
        /// different entry.
        /// </summary>
        private void btnTastiFunP2R1F3_Pagina4_Click(object sender, System.EventArgs e)
        {
            try
            {

                // A false result ends the handler before any device is touched. btnForcing is
                // passed by ref, so after this call it can refer to a different button, and its
                // Tag picks the matrix line further down.
                if (!CercaForzatura("btnTastiFunP2R1F3", 4, ref btnForcing))
                    return;

                // This default survives only when AG_aForzature is empty, because otherwise the
                // loop overwrites it with each entry it visits.
                stForzatura FrzT = new stForzatura();
                // Linear search by key name. When no entry matches, FrzT is set back to the default
                // after the loop.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP2R1F3")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP2R1F3") FrzT = new stForzatura();

                // The link test runs after both lookups, so CercaForzatura has already been called
                // even when the controller cannot be reached.
                if (!TestIpc()) return;

                // Only the first synoptic page is searched. The cast throws if that element is of
                // another type, and an empty synoptics collection makes the index throw; both
                // failures land in the catch below.
                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    // Devices that are not notificable are passed over with no message and no
                    // command.
                    if (d.Notificable)
                    {
                        // Equal levels are allowed: a PasswordLevel of 3 may force a device whose
                        // PassLevel is 3.
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // Convert.ToInt32 turns a null Tag into 0 and throws FormatException
                            // on non-numeric text, which the catch then shows.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            // Stays 0 when neither branch below assigns a value.
                            double nCommand = 0;
                            // An nTreStati of 0 selects a two-state toggle, and any other value
                            // selects a multi-state cycle.
                            if (FrzT.nTreStati == 0)
                            {
                                // Compares the text form, so only a value that prints as 1 counts
                                // as on: 1 becomes 0, and 0 or 2 become 1.
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                // Values above the limit wrap back to 0. With nTreStati 2, a
                                // current value of 3 is sent as 0.
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    // Raises the value by one for 0 through nTreStati. With
                                    // nTreStati 2, presses go 0 to 1, 1 to 2 and 2 to 3, and then
                                    // 3 wraps to 0, so the cycle has nTreStati plus two states. A
                                    // negative value matches no i and keeps the command at 0.
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // The target is the device's own MatrixLine, which the check above
                            // made equal to the button Tag.
                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            // Leaves the scan after the first match, so a click sends at most one
                            // command.
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The scan then goes on with the next device, so this warning can
                            // appear more than once in one click.
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                // Any failure above, including the casts and the Tag conversion, ends here with
                // only the exception text and no owner window.
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Same steps as the other function keys, here for key btnTastiFunP2R1F4 on page 4.
        /// </summary>
        private void btnTastiFunP2R1F4_Pagina4_Click(object sender, System.EventArgs e)
        {
            try
            {

                // The page argument 4 goes along with the key name. When CercaForzatura finds
                // nothing, the handler returns without any message.
                if (!CercaForzatura("btnTastiFunP2R1F4", 4, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    // Matching is an exact, case-sensitive comparison against sNomeTasto.
                    if (FrzT.sNomeTasto == "btnTastiFunP2R1F4")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP2R1F4") FrzT = new stForzatura();

                // A failed link test produces no command and no warning from this handler.
                if (!TestIpc()) return;

                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable)
                    {
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                // Two-state example: a device showing 1 is sent 0, and one showing
                                // 0 is sent 1, so repeated presses alternate.
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                // Cycle example with nTreStati 1: 0 goes to 1, 1 goes to 2, and 2
                                // is above the limit, so the next press sends 0.
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // The computed whole number is passed to SendDeviceValue as a double.
                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The warning text is synLang message 6003, the caption is message 0,
                            // and ParentForm owns the box.
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Handler for key btnTastiFunP2R1F5 on page 4, which differs from its neighbours only in
        /// the key name.
        /// </summary>
        private void btnTastiFunP2R1F5_Pagina4_Click(object sender, System.EventArgs e)
        {
            try
            {

                if (!CercaForzatura("btnTastiFunP2R1F5", 4, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // If two entries share this key name, the first one wins because the loop
                    // breaks on it.
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP2R1F5")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP2R1F5") FrzT = new stForzatura();

                if (!TestIpc()) return;

                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                // The Value read from synoptDevices for the matching device decides which command
                // is sent next.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable && d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        // A user below the device's level gets the warning, and that device keeps
                        // its current state.
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                // Only values larger than nTreStati are reset here; values from 0
                                // up to the limit go through the loop.
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            // With nTreStati 3, a current value of 3 gives 4, and
                                            // the following press sends 0.
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                // Reports the error text and leaves the device state as it was, unless the send
                // itself had already gone out.
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// First of the page 5 handlers: from here on, the page passed to CercaForzatura is 5. This
        /// one serves key btnTastiFunP1R1F3.
        /// </summary>
        private void btnTastiFunP1R1F3_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                // btnForcing is a field shared by every handler, so the value that CercaForzatura
                // stores here is what this click compares against.
                if (!CercaForzatura("btnTastiFunP1R1F3", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // Each element is cast to stForzatura, and a list element of another type
                    // throws into the catch.
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP1R1F3")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R1F3") FrzT = new stForzatura();

                if (!TestIpc()) return;

                // Every handler on both pages uses synoptics[0], whatever page the key sits on.
                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable)
                    {
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // Devices on other matrix lines are skipped, but only after they have
                            // passed the notificable and level checks.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                // A value that prints as 1.0 or true does not equal "1", so such a
                                // device is sent 1.
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Nothing is sent when no device passes all three checks.
                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Forces the device of key btnTastiFunP1R1F5 on page 5.
        /// </summary>
        private void btnTastiFunP1R1F5_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                // The key string appears twice in this handler, and both copies must change
                // together when the key is renamed.
                if (!CercaForzatura("btnTastiFunP1R1F5", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                // An empty AG_aForzature skips the loop, and the default FrzT, whose nTreStati
                // holds the default value for its type, is used.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP1R1F5")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R1F5") FrzT = new stForzatura();

                if (!TestIpc()) return;

                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    // Notificable is the first filter, so a device without it is never sent a
                    // command from a function key.
                    if (d.Notificable && d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                // Toggle: the command is the opposite of the current on state.
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    // The loop tries every i from 0 to nTreStati and stops at the
                                    // equal one, so its result equals the current value plus one.
                                    // With nTreStati 4 and a current value of 2, the command is 3.
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // One command per click, addressed by matrix line.
                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Forces the device of key btnTastiFunP1R1F6 on page 5.
        /// </summary>
        private void btnTastiFunP1R1F6_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                if (!CercaForzatura("btnTastiFunP1R1F6", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP1R1F6")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R1F6") FrzT = new stForzatura();

                // Returning here skips the whole device scan, including the level warning.
                if (!TestIpc()) return;

                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable && d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        // The permission comes from the synoptic object of the first page, so the
                        // same level applies to every key.
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // The Tag is converted again for every device that reaches this check.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    // Example with nTreStati 2: a device reporting 5 is reset to
                                    // 0, not stepped to 6.
                                    nCommand = 0;
                                }
                                else
                                {
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            // Without this break, a second device on the same matrix line would
                            // also get a command.
                            break;
                        }
                        else
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Forces the device of key btnTastiFunP1R1F7 on page 5.
        /// </summary>
        private void btnTastiFunP1R1F7_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                // The settings entry is looked up only after CercaForzatura succeeds, so a failure
                // there never reaches AG_aForzature.
                if (!CercaForzatura("btnTastiFunP1R1F7", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP1R1F7")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R1F7") FrzT = new stForzatura();

                if (!TestIpc()) return;

                // The page found here supplies the device list, the permission level, the message
                // texts and the ipc channel used for sending.
                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable && d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            // nTreStati comes from the entry found above, or is 0 when none
                            // matched.
                            if (FrzT.nTreStati == 0)
                            {
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            // The value i plus one is assigned only once, because
                                            // the break leaves the loop at the first equal i.
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                // The message box carries only the exception text, without a caption or icon.
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Forces the device of key btnTastiFunP1R1F8 on page 5.
        /// </summary>
        private void btnTastiFunP1R1F8_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                if (!CercaForzatura("btnTastiFunP1R1F8", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // The loop variable i is reused by the inner cycle loop in a separate scope,
                    // so the two loops do not interfere.
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP1R1F8")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R1F8") FrzT = new stForzatura();

                if (!TestIpc()) return;

                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable)
                    {
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // Only the device whose MatrixLine equals the numeric Tag can be
                            // changed by this key.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                // Cycle with nTreStati 1 and a current value of 1: the value is
                                // not above 1, so the loop gives 2.
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // The command is sent through the mod.ipc of the first synoptic page.
                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The warning is modal, so the scan waits until the user closes it.
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                MessageBox.Show(M.Message);
            }

        }
 		
        /// <summary>
        /// Forces the device of key btnTastiFunP1R1F9 on page 5.
        /// </summary>
        private void btnTastiFunP1R1F9_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                // If the key is not found, the click has no visible effect.
                if (!CercaForzatura("btnTastiFunP1R1F9", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP1R1F9")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R1F9") FrzT = new stForzatura();

                if (!TestIpc()) return;

                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable && d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        // A user whose level is too low for this device is refused here, and the
                        // device keeps its state.
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                // With two states, any reading other than 1, including a negative
                                // one, sends 1.
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    // Example with nTreStati 2 and a current value of 0: i equals
                                    // 0 on the first pass, so the command is 1.
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // The command is 0, 1 or a value from 1 up to nTreStati plus one,
                            // depending on the branch taken.
                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Forces the device of key btnTastiFunP1R2F2, the first key of row 2 on page 5.
        /// </summary>
        private void btnTastiFunP1R2F2_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                if (!CercaForzatura("btnTastiFunP1R2F2", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    // The compared string must equal the name that CercaForzatura received, or the
                    // wrong nTreStati may be used.
                    if (FrzT.sNomeTasto == "btnTastiFunP1R2F2")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R2F2") FrzT = new stForzatura();

                if (!TestIpc()) return;

                // The first synoptic page is read again on every click.
                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable)
                    {
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            // The toggle branch ignores the current value except for whether it
                            // prints as 1.
                            if (FrzT.nTreStati == 0)
                            {
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    // Over-limit values are treated as the end of the cycle and
                                    // restart it at 0.
                                    nCommand = 0;
                                }
                                else
                                {
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // The device's MatrixLine and the computed command are the only data
                            // sent.
                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Forces the device of key btnTastiFunP1R2F3 on page 5.
        /// </summary>
        private void btnTastiFunP1R2F3_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                if (!CercaForzatura("btnTastiFunP1R2F3", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP1R2F3")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R2F3") FrzT = new stForzatura();

                // TestIpc decides alone whether the scan runs, and it prints nothing from this
                // handler.
                if (!TestIpc()) return;

                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable)
                    {
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    // With nTreStati 3, a value of 7 resets to 0.
                                    nCommand = 0;
                                }
                                else
                                {
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            // With nTreStati 3, a value of 1 becomes 2.
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                MessageBox.Show(M.Message);
            }

        }
		
        /// <summary>
        /// Forces the device of key btnTastiFunP1R2F4, the last function key handled here.
        /// </summary>
        private void btnTastiFunP1R2F4_Pagina5_Click(object sender, System.EventArgs e)
        {
            try
            {

                // As in the other handlers, the key name and page 5 must match an entry known to
                // CercaForzatura.
                if (!CercaForzatura("btnTastiFunP1R2F4", 5, ref btnForcing))
                    return;

                stForzatura FrzT = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    FrzT = (stForzatura)AG_aForzature[i];
                    if (FrzT.sNomeTasto == "btnTastiFunP1R2F4")
                        break;
                }
                if (FrzT.sNomeTasto != "btnTastiFunP1R2F4") FrzT = new stForzatura();

                if (!TestIpc()) return;

                // An empty synoptics collection throws here, and the catch shows its message.
                SynopticPage _SynPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct DetectedDevice in _SynPage.digitalSynoptic1.synoptDevices)
                {
                    Device d = DetectedDevice.Device;

                    if (d.Notificable)
                    {
                        if (_SynPage.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;
                            double nCommand = 0;
                            if (FrzT.nTreStati == 0)
                            {
                                // Two-state keys: 1 becomes 0, and any other reading becomes 1.
                                if (DetectedDevice.Value.ToString() == "1")
                                    nCommand = 0;
                                else
                                    nCommand = 1;
                            }
                            else
                            {
                                if ((int)DetectedDevice.Value > FrzT.nTreStati)
                                {
                                    nCommand = 0;
                                }
                                else
                                {
                                    // The cycle runs 0 up to nTreStati plus one and then back to
                                    // 0.
                                    for (int i = 0; i <= FrzT.nTreStati; i++)
                                    {
                                        if ((int)DetectedDevice.Value == i)
                                        {
                                            nCommand = i + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // SendDeviceValue is called at most once per click.
                            _SynPage.mod.ipc.SendDeviceValue(d.MatrixLine, nCommand);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                _SynPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }

                    }
                }


            }
            catch (Exception M)
            {
                // Any exception from the lookups, the casts, the conversion or the send ends the
                // click here.
                MessageBox.Show(M.Message);
            }

        }
    }
}
