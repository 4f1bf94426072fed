/*
 * Click handlers for a block of function keys. Each handler forces one controller device by
 * writing a new value to that device's matrix line. Every handler follows the same path.
 * CercaForzatura prepares the shared btnForcing field, whose Tag is read as a matrix line. The
 * key's entry in AG_aForzature supplies nTreStati. TestIpc must pass. The devices of the first
 * synoptic page are then scanned for a notificable device on that line. The new value comes from
 * the device's current value, either as a 0/1 toggle or as a counter that wraps back to 0, and is
 * sent with SendDeviceValue. The handlers differ only in the key name literal, which must be
 * identical in the CercaForzatura call and in the sNomeTasto comparison.
 */
using System;
using System.Windows.Forms;
using RalneVo.DBConf.v2;
using RalneVo.CadLibrary.v2;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using RalneVo.ProgList.v2;
using RalneVo.SelveZo;
using RalneVo.DigitalSynoptic.v2;
using Tao.OpenGl;

namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm
    {
        /// <summary>
        /// Forces the device tied to key P1R3F7. The two copies of the key name literal below must
        /// stay identical: one is passed to CercaForzatura and the other selects the configuration
        /// entry whose nTreStati drives the value.
        /// </summary>
        private void btnTastiFunNewP1R3F7_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // btnForcing is passed by ref, so CercaForzatura can reassign the shared field,
                // and everything after this reads the Tag of whatever it leaves there. When it
                // returns false the click is dropped without any message.
                if (!CercaForzatura("btnTastiFunNewP1R3F7", 1, ref btnForcing)) return;

                // The Tag is later converted to an integer and compared with device matrix lines.
                // A Tag equal to the empty string ends the click here, before the configuration
                // lookup and the controller check.
                if ((btnForcing.Tag as string) == "") return;

                // This fresh instance survives only when AG_aForzature is empty; otherwise the
                // loop below overwrites it with a list entry.
                stForzatura _Forzatura = new stForzatura();
                // Linear search by key name. When no entry matches, the entry is set back to the
                // default after the loop, so nTreStati is 0. With duplicate names the first one
                // wins.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R3F7") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R3F7") _Forzatura = new stForzatura();

                // TestIpc runs only after the configuration lookup. When it fails the handler
                // returns without sending anything and shows no message of its own.
                if (!TestIpc())
                    return;

                // Only the first synoptic page is searched for the device. An empty collection or
                // an element that is not a SynopticPage throws here, and the catch below reports
                // it.
                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    // Devices that are not notificable, or not on this key's line, are passed over
                    // silently: they are never forced and never trigger the password warning.
                    if (_device.Notificable && _device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        // The password test applies only to a device on this key's line. An
                        // operator below its PassLevel gets the warning, and the scan continues.
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            // Convert.ToInt32 runs again for every device that reaches this test.
                            // A Tag that is not an integer string throws FormatException, and the
                            // click ends in the catch.
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                // nTreStati 0 selects a plain two-state toggle. Any other value n
                                // makes successive clicks step the device 0, 1, ..., n+1 and then
                                // back to 0.
                                if (_Forzatura.nTreStati == 0)
                                {
                                    // The current value is compared as text, so only a value whose
                                    // string form is exactly "1" is switched off. Value 1 sends 0,
                                    // while value 0, 2 or anything else sends 1.
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    // Reached when the current value is above nTreStati, and wraps
                                    // it to 0. With nTreStati 2, a device at 3 is sent 0.
                                    val = 0;
                                }
                                else {
                                    // For a current value v from 0 to nTreStati, this loop sets
                                    // val to v + 1. With nTreStati 2, the clicks give 0→1, 1→2,
                                    // 2→3, and 3 is then wrapped by the test above. A negative
                                    // value matches no i and leaves val at 0.
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            val = i + 1;
                                            break;    
                                        }                                        
                                    }
                                }

                                // The value goes to the matrix line of the matched device, which
                                // is the same number as the key's Tag.
                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                // Ends the scan at the first device on the line, so one click
                                // forces one device even if several share the matrix line. If no
                                // device matches, nothing is sent and no message appears.
                                break;
                            }                            
                        }
                        else
                        {
                            // Both the message and its caption are fetched through synLang by
                            // message id, with ParentForm as the owner. The warning only informs
                            // and does not stop the scan.
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, the Tag conversion, the value cast or the send
                // ends here. Only its bare message is shown, without caption, and nothing is
                // retried.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R5F7 along the same path: Tag line, configuration entry
        /// by name, IPC check, first synoptic page, computed value, single send.
        /// </summary>
        private void btnTastiFunNewP1R5F7_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // If CercaForzatura rejects this key name, the click ends quietly and btnForcing
                // keeps whatever the call left in it.
                if (!CercaForzatura("btnTastiFunNewP1R5F7", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R5F7") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R5F7") _Forzatura = new stForzatura();

                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                // Example with nTreStati 1: current 0 sends 1, current 1 sends 2,
                                // and current 2 is above the limit and sends 0. That is three
                                // positions per cycle.
                                if (_Forzatura.nTreStati == 0)
                                {
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            // Once the matching i is found the loop stops, so val
                                            // is exactly the current value plus one.
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                // Stopping here also skips the password check for the remaining
                                // devices, so warnings only come from devices reached before the
                                // match.
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R6F1. Only the name literal differs from the sibling
        /// handlers, so a change to the forcing rule has to be made in every handler.
        /// </summary>
        private void btnTastiFunNewP1R6F1_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F1", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    // When the name is found, the loop stops with that entry. When it is not
                    // found, the default entry is used.
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R6F1") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R6F1") _Forzatura = new stForzatura();

                if (!TestIpc())
                    return;

                // Only the first synoptic page is searched, so a device that exists only on
                // another page can never be forced from this key.
                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            // Example with nTreStati 3: clicks move the device
                                            // 0→1→2→3→4, and at 4 the wrap test sends 0 again.
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R6F2. It sends at most one value per click, and only
        /// after the Tag, configuration and IPC checks have all passed.
        /// </summary>
        private void btnTastiFunNewP1R6F2_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F2", 1, ref btnForcing)) return;

                // This check comes before TestIpc, so a key with an empty Tag never touches the
                // controller link.
                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R6F2") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R6F2") _Forzatura = new stForzatura();

                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            // The Tag is parsed inside the loop, so it is never parsed when no
                            // device is notificable and allowed. In that case a non-numeric Tag
                            // raises no error.
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    // Example: nTreStati 4 with a current value of 7 is above the
                                    // limit and sends 0, even though 7 was never produced by this
                                    // key.
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R6F3 with the shared toggle or counter rule. The rule is
        /// chosen by the nTreStati of the entry named "btnTastiFunNewP1R6F3".
        /// </summary>
        private void btnTastiFunNewP1R6F3_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // The constant 1 is passed unchanged, exactly as in every other handler of this
                // block.
                if (!CercaForzatura("btnTastiFunNewP1R6F3", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R6F3") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R6F3") _Forzatura = new stForzatura();

                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            // The device's MatrixLine must equal the integer value of the Tag.
                            // Devices on other lines are skipped without any effect.
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    // Example in toggle mode: a current value of 2 has the text
                                    // "2", not "1", so the key sends 1 rather than 0.
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R6F4. It uses the same path as the other keys and
        /// differs only in the name literal.
        /// </summary>
        private void btnTastiFunNewP1R6F4_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F4", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R6F4") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R6F4") _Forzatura = new stForzatura();

                // A failed TestIpc leaves btnForcing and the configuration lookup already done,
                // but nothing is sent.
                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            // Reached only for notificable devices the operator is allowed to
                            // force. Here the key's line picks out the single target.
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    // Loop bounds are inclusive of nTreStati, which is why the
                                    // highest value it handles, nTreStati itself, yields nTreStati
                                    // + 1.
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                // The computed value is passed as a double, so counter positions
                                // and toggle states all travel in the same type.
                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R6F5. It relies on the shared btnForcing field, so it
        /// reads whatever CercaForzatura last stored there.
        /// </summary>
        private void btnTastiFunNewP1R6F5_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F5", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    // This name must match the literal passed to CercaForzatura. Otherwise the
                    // button and the nTreStati come from different keys.
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R6F5") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R6F5") _Forzatura = new stForzatura();

                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        // When the level check fails, the warning below is shown and the loop goes
                        // on to the next device.
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            // Example with nTreStati 1 and current value 0: i = 0
                                            // matches and val becomes 1.
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R6F6. The first notificable, permitted device on the Tag
        /// line receives the new value.
        /// </summary>
        private void btnTastiFunNewP1R6F6_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F6", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R6F6") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R6F6") _Forzatura = new stForzatura();

                // The controller link is checked only here, after the key and its configuration
                // have been resolved.
                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    // In toggle mode any current value other than "1" is driven to
                                    // 1, so a device left at 0 or at an unexpected value is
                                    // switched on by one click.
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                // After the send the scan ends, and the try block finishes without
                                // further messages.
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R6F7 with the same lookup, permission check and value
        /// rule as its siblings.
        /// </summary>
        private void btnTastiFunNewP1R6F7_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R6F7", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R6F7") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R6F7") _Forzatura = new stForzatura();

                // Without a passing TestIpc this key has no effect other than the earlier lookups.
                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    // Non-notificable devices can never be forced by this key, whatever their
                    // matrix line.
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                // Exactly one SendDeviceValue call happens per successful click,
                                // always on the matched device's line.
                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Forces the device tied to key P1R7F1. It starts a new row of keys but runs the identical
        /// forcing path.
        /// </summary>
        private void btnTastiFunNewP1R7F1_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunNewP1R7F1", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    // When several entries share this name, the first one ends the search and
                    // supplies nTreStati.
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R7F1") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R7F1") _Forzatura = new stForzatura();

                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            // Devices whose line differs from the Tag are skipped without any
                            // message, so only the password warnings are visible to the operator
                            // during the scan.
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            // Example with nTreStati 5 and current value 5: i
                                            // reaches 5, val becomes 6, and the next click wraps
                                            // it to 0.
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Forces the device tied to key P1R7F2, the last key in this block. It follows the same
        /// path as all the handlers above.
        /// </summary>
        private void btnTastiFunNewP1R7F2_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // The same key name must also appear in the sNomeTasto search below for the two
                // lookups to refer to one key.
                if (!CercaForzatura("btnTastiFunNewP1R7F2", 1, ref btnForcing)) return;

                if ((btnForcing.Tag as string) == "") return;

                stForzatura _Forzatura = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    _Forzatura = (stForzatura)AG_aForzature[i];
                    if (_Forzatura.sNomeTasto == "btnTastiFunNewP1R7F2") break;
                }
                if (_Forzatura.sNomeTasto != "btnTastiFunNewP1R7F2") _Forzatura = new stForzatura();

                if (!TestIpc())
                    return;

                SynopticPage synoptic = ((SynopticPage)_devicesAndMsg.synoptics[0]);
                //cerco la linea del device
                foreach (DeviceStruct str in synoptic.digitalSynoptic1.synoptDevices)
                {
                    Device _device = str.Device;
                    if (_device.Notificable)
                    {
                        if (synoptic.synoptic.PasswordLevel >= _device.PassLevel)
                        {
                            // The comparison is on integers, so a Tag that parses to the same
                            // number as MatrixLine matches regardless of how it is written.
                            if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double val = 0;
                                if (_Forzatura.nTreStati == 0)
                                {
                                    if ((str.Value.ToString() == "1")) val = 0;
                                    else val = 1;
                                }
                                else if (((int)str.Value) > _Forzatura.nTreStati)
                                {
                                    val = 0;
                                }
                                else {
                                    for (int i = 0; i <= _Forzatura.nTreStati; i++)
                                    {
                                        if (((int)str.Value) == i)
                                        {
                                            val = i + 1;
                                            break;
                                        }
                                    }
                                }

                                // Sends the toggled or stepped value to the controller for the
                                // matched device's line.
                                synoptic.mod.ipc.SendDeviceValue(_device.MatrixLine, val);
                                break;
                            }
                        }
                        else if (_device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(ParentForm, synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_PwdInsufficent),
                                            synoptic.synoptic.synLang.GetMessage((Int32)msg.Msg_Alarm),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from any step of this key are shown only as a bare message, with no
                // caption and no retry.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
