/*
 * Eleven click handlers for operator-panel function keys, split over two panel pages, each force
 * one device on the first synoptic page to its next state and send that state over the synoptic's
 * IPC link. Every handler follows the same steps. It asks CercaForzatura to resolve the key and
 * fill the shared btnForcing field, takes the key's forcing entry from AG_aForzature, and checks
 * the link with TestIpc. It then walks the synoptic devices until the one whose MatrixLine equals
 * btnForcing.Tag accepts a new value. Any exception along the way ends the handler with a plain
 * message box.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using RalneVo.DigitalSynoptic.v2;
using RalneVo.SelveZo;
using Tao.OpenGl;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region SezioneForzature

        /// <summary>
        /// Forces the device bound to key F5 of row 4 on panel page 1. The key name string appears
        /// twice below, in the CercaForzatura call and in the AG_aForzature lookup, so both must
        /// change together if the key is renamed.
        /// </summary>
        private void btnTastiFunP1R4F5_Pagina1_Click(object sender, System.EventArgs e)
        {

            try
            {
                // CercaForzatura gets the key name and page number 1 and receives btnForcing by
                // ref, so it can replace the shared field before the Tag is read below. A false
                // result ends the click with nothing sent.
                if (!CercaForzatura("btnTastiFunP1R4F5", 1, ref this.btnForcing))
                    return;

                // The Tag holds the matrix line of the target device. An empty Tag means no device
                // is bound to this key, so the handler stops here.
                if ((this.btnForcing.Tag as string) == "") return;

                // value starts at 0, and this matters for the multi-state branch below: when the
                // current device value matches no step of the cycle, 0 is what gets sent.
                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                // Takes the first forcing entry whose sNomeTasto equals the key name. When nothing
                // matches, or the list is empty, stForzRichiesta is the default-constructed struct
                // after the loop, whose nTreStati is 0 and selects the on/off branch.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP1R4F5")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP1R4F5") stForzRichiesta = new stForzatura();

                // The controller link is checked only after the key and its forcing entry are
                // resolved, but before any device is read or written. When TestIpc returns false,
                // nothing is sent.
                if (!this.TestIpc())
                    return;

                // Only the first synoptic page is searched, so the target device must be
                // configured there.
                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                // Devices are visited in collection order, and the loop breaks after the first
                // send. If two devices share the same MatrixLine, only the earlier one is forced.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    // Devices that are not Notificable are skipped without a message, whatever
                    // their matrix line.
                    if (device.Notificable)
                    {

                        // The operator's current PasswordLevel must be at least the device's
                        // PassLevel. This test runs before the matrix-line test below, so the else
                        // branch compares the matrix line itself before it warns.
                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // Convert.ToInt32 turns the Tag into the matrix line for each device
                            // tested. A Tag that is not a number raises an exception, which the
                            // outer catch shows to the operator.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            // An nTreStati of 0 marks a plain on/off device. Any other value is
                            // the highest step of a multi-state cycle.
                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // The comparison is on text, so only a value whose string form is
                                // exactly "1" is turned off. Values 0, 2 or any other value send
                                // 1.
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // The cast unboxes dev.Value as an int, so a value held as another
                                // type raises an exception that reaches the catch. Once the value
                                // is past the top step, the device wraps to 0. For example, with
                                // nTreStati 2 and a current value of 3, the device receives 0.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    // Searches steps 0 through nTreStati for the current value and
                                    // sends the following step. With nTreStati 2, the current
                                    // values 0, 1 and 2 send 1, 2 and 3. A negative value matches
                                    // no step and sends the initial 0.
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            // Because x runs up to nTreStati itself, the top step
                                            // sends nTreStati + 1. Only on the next press does the
                                            // value exceed nTreStati and wrap to 0.
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }


                               
                            }

                            // The new value goes to the controller by matrix line through the
                            // synoptic's IPC object. Nothing on this form records it, so the next
                            // press computes again from whatever dev.Value then reports.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            // Leaving the foreach after the first send means at most one device is
                            // forced per click.
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The warning text and caption come from message numbers 6003 and 0 of
                            // the synoptic's language table. The loop continues afterwards.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK,MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                // Any exception from the lookups, the conversions, the casts or the IPC send ends
                // the click here and shows only the exception message. No value is sent after a
                // failure.
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F6 of row 4 on page 1, with the same steps as the F5
        /// handler. Only the key name string differs, and it appears at both places where it is
        /// used.
        /// </summary>
        private void btnTastiFunP1R4F6_Pagina1_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Passes page 1 and the F6 key name. A false result from CercaForzatura, or an
                // empty Tag on the button it leaves in btnForcing, ends the click.
                if (!CercaForzatura("btnTastiFunP1R4F6", 1, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    // The struct is copied out of the list on each pass. When no entry is named
                    // for F6, the default struct selects the on/off branch.
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP1R4F6")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP1R4F6") stForzRichiesta = new stForzatura();

                // The link check comes before any device is touched. A failed check returns
                // silently, because any message comes from TestIpc itself.
                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // Only the device whose MatrixLine equals the numeric Tag goes on to
                            // value computation. Every other device passes through the continue.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // Turns on/off into a toggle: "1" becomes 0, and anything else
                                // becomes 1.
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // Multi-state wrap, traced with nTreStati 3: the current values 0,
                                // 1, 2 and 3 send 1, 2, 3 and 4, and a current value of 4 sends 0.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // Sends the computed value, then the break below stops the search so
                            // no further device gets this press.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Shown when the operator's password level is below the device's
                            // PassLevel. Nothing is sent for that device, and the search
                            // continues.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F7 of row 4 on page 1. It follows the F5 handler's
        /// sequence, with the F7 key name in both the CercaForzatura call and the forcing lookup.
        /// </summary>
        private void btnTastiFunP1R4F7_Pagina1_Click(object sender, System.EventArgs e)
        {

            try
            {
                // The page number 1 tells CercaForzatura which panel page the key belongs to.
                if (!CercaForzatura("btnTastiFunP1R4F7", 1, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // The lookup matches on the exact, case-sensitive key name, so a forcing entry
                    // spelled differently is never found.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP1R4F7")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP1R4F7") stForzRichiesta = new stForzatura();

                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // The Tag conversion runs for each device that passes the level test.
                            // The matching device is found by MatrixLine, not by its position in
                            // synoptDevices.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // With nTreStati 1, a current value of 0 sends 1, 1 sends 2, and 2
                                // sends 0, so the device has three values: 0, 1 and 2.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // The controller receives the value as a double, even though the
                            // states computed here are whole numbers.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Access is refused with the same localized texts as the other keys.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F2 of row 1 on panel page 2 of the keys, yet still
        /// registered as page 1 for CercaForzatura. The device handling matches the F5 handler.
        /// </summary>
        private void btnTastiFunP2R1F2_Pagina1_Click(object sender, System.EventArgs e)
        {

            try
            {
                // This key is registered on page 1 of CercaForzatura even though its name carries
                // P2. Only the number passed here selects the page.
                if (!CercaForzatura("btnTastiFunP2R1F2", 1, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // Finds the forcing entry named btnTastiFunP2R1F2. Its nTreStati decides
                    // whether this key toggles or cycles.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP2R1F2")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP2R1F2") stForzRichiesta = new stForzatura();

                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // Devices on other matrix lines are skipped before any value is
                            // computed, so their values are never read as int here.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // dev.Value is compared through ToString, so a boxed double 1
                                // would give "1" and turn off, while a value such as "1.0" would
                                // not.
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // Wraps to 0 only when the current value is strictly above
                                // nTreStati. Equal is still a valid step and sends nTreStati + 1.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // Sends to the matrix line read from the device, which equals the Tag
                            // after the test above.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The warning is modal and owned by ParentForm. The handler waits
                            // until the operator closes it and then continues the loop.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F3 of row 1 on page 2 of the keys, registered as page 1.
        /// It uses the same lookup, link check, access test and next-state rule as the F5 handler.
        /// </summary>
        private void btnTastiFunP2R1F3_Pagina1_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Resolves btnTastiFunP2R1F3 on page 1. btnForcing is shared by all handlers, so
                // after this call it points to this key's button.
                if (!CercaForzatura("btnTastiFunP2R1F3", 1, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // If several entries carry this key name, the first one in AG_aForzature wins.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP2R1F3")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP2R1F3") stForzRichiesta = new stForzatura();

                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // The target device is selected by the key's Tag, not by which device
                            // sits first in the list.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // For a two-state key, the sent value is always 0 or 1, whatever
                                // the device currently reports.
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // A multi-state device whose current value is far above the range,
                                // for example 9 with nTreStati 2, is reset straight to 0.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // One send per press. Pressing again repeats the computation from the
                            // value the device reports at that moment.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Both the warning text and its caption come from the synoptic's
                            // language table, so they follow the selected language.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F4 of row 1 on page 2 of the keys, registered as page 1.
        /// It follows the F5 handler's steps with this key's name.
        /// </summary>
        private void btnTastiFunP2R1F4_Pagina1_Click(object sender, System.EventArgs e)
        {

            try
            {
                // A false result here, an empty Tag or a failed link check returns before any
                // device is read.
                if (!CercaForzatura("btnTastiFunP2R1F4", 1, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // Selects this key's forcing entry by name. A missing entry leaves the last
                    // entry read in stForzRichiesta.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP2R1F4")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP2R1F4") stForzRichiesta = new stForzatura();

                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // Matching on MatrixLine ties the key to one controller line, as set
                            // in the button's Tag.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // Toggle rule: the device receives 0 only when its value reads
                                // "1", and 1 otherwise.
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // Unboxes the current value as an int to compare it with the step
                                // count. A non-int value throws and ends in the catch.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // Forced value goes out through the IPC object of the first synoptic
                            // page.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Only devices that are Notificable, on this key's matrix line and above
                            // the operator's level reach this warning.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F5 of row 1 on page 2 of the keys, registered as page 1,
        /// with the same next-state rule as the other handlers.
        /// </summary>
        private void btnTastiFunP2R1F5_Pagina1_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Resolves btnTastiFunP2R1F5 on page 1. Each handler passes its own name, because
                // btnForcing is overwritten on every click.
                if (!CercaForzatura("btnTastiFunP2R1F5", 1, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // The name compared here must equal the name given to CercaForzatura above,
                    // otherwise the forcing entry comes from a different key.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP2R1F5")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP2R1F5") stForzRichiesta = new stForzatura();

                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // Devices whose MatrixLine differs from the Tag are passed over, even
                            // when the operator's level allows them.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // For a device currently at 0, this branch sends 1. At 1 it sends
                                // 0.
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // Traced with nTreStati 4: 4 sends 5, and 5 sends 0.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }
                            // After the send, the break ends the device search for this click.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Denied access shows a warning and leaves that device unchanged.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }

        /// <summary>
        /// Forces the device bound to key F3 of row 1 on panel page 2. The devices are still taken
        /// from the first synoptic page, and only CercaForzatura receives the page number.
        /// </summary>
        private void btnTastiFunP1R1F3_Pagina2_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Page number 2 sends CercaForzatura to the second page's keys, which reuse names
                // also found on page 1.
                if (!CercaForzatura("btnTastiFunP1R1F3", 2, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // The forcing lookup matches on the key name alone, without the page. A page 1
                    // entry with the same name would also match, and the first match in the list
                    // wins.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP1R1F3")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP1R1F3") stForzRichiesta = new stForzatura();

                // Same link test as on page 1. Nothing is sent while TestIpc reports no link.
                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // The Tag comes from the button that CercaForzatura found for page 2,
                            // so its matrix line can differ from the page 1 key of the same name.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // Two-state toggle, the same as on page 1.
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // Multi-state wrap to 0 once the current value exceeds nTreStati.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // Sends the value to the controller for the matched matrix line.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Access warning for a device above the operator's password level.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F5 of row 1 on panel page 2, following the page 2 F3
        /// handler with a different key name.
        /// </summary>
        private void btnTastiFunP1R1F5_Pagina2_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Page 2 lookup of btnTastiFunP1R1F5. The button left in btnForcing supplies the
                // target line through its Tag.
                if (!CercaForzatura("btnTastiFunP1R1F5", 2, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // The forcing entry is found by name only, so its nTreStati applies to this
                    // key on either page.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP1R1F5")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP1R1F5") stForzRichiesta = new stForzatura();

                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // Only the device on the Tag's matrix line is forced.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // Toggle: 1 becomes 0, and every other value becomes 1.
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // Traced with nTreStati 2: a current value of 1 matches x = 1
                                // below and sends 2.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // Single send, followed by the break that ends the search.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Shown for a Notificable device on the key's matrix line whose
                            // PassLevel is above the operator's level.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F6 of row 1 on panel page 2, with the same steps as the
        /// other page 2 handlers.
        /// </summary>
        private void btnTastiFunP1R1F6_Pagina2_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Passes page 2. A key that CercaForzatura does not find there ends the click
                // before any device is read.
                if (!CercaForzatura("btnTastiFunP1R1F6", 2, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // The first AG_aForzature entry named btnTastiFunP1R1F6 supplies nTreStati.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP1R1F6")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP1R1F6") stForzRichiesta = new stForzatura();

                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // The matrix line comes from the Tag of the page 2 button, converted
                            // to an int for each device tested.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // For an on/off device, the state sent is the opposite of "1".
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // A value above the top step resets the cycle to 0.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // The new state is sent to the controller.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Warns that the operator's level is too low for this device.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

        }
        /// <summary>
        /// Forces the device bound to key F7 of row 1 on panel page 2, the last of the forcing
        /// keys, with the same sequence as the rest.
        /// </summary>
        private void btnTastiFunP1R1F7_Pagina2_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Page 2 lookup. A false result, an empty Tag or a failed TestIpc ends the click
                // silently.
                if (!CercaForzatura("btnTastiFunP1R1F7", 2, ref this.btnForcing))
                    return;

                if ((this.btnForcing.Tag as string) == "") return;

                stForzatura stForzRichiesta = new stForzatura(); int i; double value = 0;

                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzRichiesta = (stForzatura)AG_aForzature[i];
                    // Same name-only lookup. The entry found decides between the toggle and the
                    // cycle.
                    if (stForzRichiesta.sNomeTasto == "btnTastiFunP1R1F7")
                        break;
                }
                if (stForzRichiesta.sNomeTasto != "btnTastiFunP1R1F7") stForzRichiesta = new stForzatura();

                if (!this.TestIpc())
                    return;

                SynopticPage pageSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in pageSynoptic.digitalSynoptic1.synoptDevices)
                {

                    RalneVo.DBConf.v2.Device device = dev.Device;

                    if (device.Notificable)
                    {

                        if (pageSynoptic.synoptic.PasswordLevel >= device.PassLevel)
                        {


                            // The target is the device on the Tag's matrix line.
                            if (device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }


                            if (stForzRichiesta.nTreStati == 0)
                            {
                                // Toggle between 0 and 1, keyed on the text "1".
                                if (dev.Value.ToString() == "1")
                                {
                                    value = 0;
                                }
                                else
                                {
                                    value = 1;
                                }
                            }
                            else
                            {
                                // Traced with nTreStati 1: 0 sends 1, 1 sends 2, and 2 wraps to 0.
                                if ((System.Int32)dev.Value > stForzRichiesta.nTreStati)
                                    value = 0;
                                else
                                {
                                    for (int x = 0; x <= stForzRichiesta.nTreStati; x++)
                                    {
                                        if ((System.Int32)dev.Value == x)
                                        {
                                            value = x + 1;
                                            break;
                                        }
                                    }
                                }



                            }

                            // Sends the next state over the first synoptic page's IPC link.
                            pageSynoptic.mod.ipc.SendDeviceValue(device.MatrixLine, value);

                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Same localized access warning as every other key.
                            MessageBox.Show(this.ParentForm, pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), pageSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }

                }

            }

            catch (Exception err)
            {
                // Exceptions end the click with their message, and no value is sent afterwards.
                MessageBox.Show(err.Message);
            }

        }
        #endregion
    }
}
