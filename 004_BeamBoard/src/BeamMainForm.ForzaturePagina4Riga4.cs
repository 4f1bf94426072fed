/*
 * Each click handler here toggles or steps the value of one device line. It resolves its button
 * through CercaForzatura, then finds the AG_aForzature entry whose sNomeTasto equals the button's
 * name, and treats the button's Tag as a matrix line number. It then walks the devices of the
 * first synoptic page. For the first notifiable device on that line that the current password
 * level permits, it derives a next value from the device's current value and sends it through that
 * page's ipc. btnForcing is a form field that CercaForzatura fills by reference, so each handler
 * reads its Tag only after that call. The handlers differ in the button name, the second argument
 * to CercaForzatura, whether an empty-string Tag ends the click early, and, in the first one, the
 * order of the line and password checks. Any exception is shown in a message box instead of
 * leaving the handler.
 */
using System;
using System.Windows.Forms;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using DevComponents.DotNetBar;
using Tao.Platform.Windows;
using Tao.OpenGl;


namespace BeamBoard
{
	public partial class BeamMainForm: DevComponents.DotNetBar.Office2007RibbonForm
	{
        /// <summary>
        /// Returns without sending when the button isn't resolved, its Tag is an empty string, or
        /// TestIpc reports false. Otherwise it sends at most one value, because the scan breaks
        /// after the first send.
        /// </summary>
        private void btnTastiFunNewP1R7F3_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // btnForcing is passed by reference and its Tag is read further down, so this call
                // has to come first. A false result ends the click with nothing sent.
                if (!CercaForzatura("btnTastiFunNewP1R7F3", 1, ref btnForcing))
                    return;
                // Only an empty string stops here. `as string` yields null for a Tag that is not a
                // string, and null is not equal to "", so such a Tag goes on to Convert.ToInt32
                // below.
                if ((btnForcing.Tag as string) == "")
                    return;



                // Starts from a fresh instance so the variable holds something even when
                // AG_aForzature is empty and the loop body never runs.
                stForzatura obj_stForzatura = new stForzatura();

                // Linear scan that stops at the first entry named after this button; a later entry
                // with the same name is never reached.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // The cast from the list element means every entry in AG_aForzature must be an
                    // stForzatura, or this throws and ends in the catch below.
                    obj_stForzatura = (stForzatura)AG_aForzature[i];
                    if (obj_stForzatura.sNomeTasto == "btnTastiFunNewP1R7F3")
                        break;
                }
                // When no entry matched, the loop leaves the last scanned entry in the variable.
                // It is replaced so that another button's nTreStati is not used for this one.
                if (obj_stForzatura.sNomeTasto != "btnTastiFunNewP1R7F3") obj_stForzatura = new stForzatura();

                int n = 0; ;
                // Exits before any device is read when TestIpc returns false.
                if (!TestIpc()) return;

                // Only the first element of _devicesAndMsg.synoptics is used, cast to
                // SynopticPage. Its device list supplies current values and PasswordLevel, and its
                // mod.ipc carries the new value.
                SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                // Devices are visited in list order; the break after sending means only the first
                // qualifying device on the line is written.
                foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                {
                    Device d = dev.Device;

                    // Devices that are not Notificable are passed over with no password check and
                    // no warning.
                    if (d.Notificable)
                    {
                        // Convert.ToInt32 parses a numeric string Tag, so "12" matches MatrixLine
                        // 12. A null Tag converts to 0, and a non-numeric string throws into the
                        // catch. In this handler the line filter runs before the password check,
                        // so the warning below can only concern a device on this line.
                        if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            continue;

                        // The page's PasswordLevel must be at least the device's PassLevel; equal
                        // levels are accepted.
                        if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                        {

                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;

                            // v starts at 0, which is also what is sent when none of the branches
                            // below assigns it.
                            double v = 0;
                            // An nTreStati of 0 selects a two-state toggle; a positive value
                            // selects a cycle through 0 to nTreStati + 1.
                            if (obj_stForzatura.nTreStati == 0)
                            {
                                // Compares the text form of the current value, so only a value
                                // that prints as "1" becomes 0; 0, 2 or any other value becomes 1.
                                if (dev.Value.ToString() == "1")
                                    v = 0;
                                else
                                    v = 1;
                            }
                            else
                            {
                                // Worked cycle with nTreStati = 2: current 0 sends 1, 1 sends 2, 2
                                // sends 3, and 3 is greater than 2 so the next press sends 0. That
                                // gives four states in all.
                                if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                    v = 0;
                                else
                                {
                                    // At most one j can equal the current value, so v ends as that
                                    // value plus one. A negative current value matches no j, and v
                                    // stays 0.
                                    for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                    {
                                        if ((int)(dev.Value) == j)
                                            v = (j + 1);
                                    }
                                }
                            }
                            // Sent on the device's own MatrixLine, which equals the Tag line
                            // because of the filter above.
                            _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                            // Ends the scan so no other device sharing the line receives a value
                            // from this click.
                            break;
                        }
                        else
                        {
                            // Localized warning built from synLang messages and owned by
                            // ParentForm. The loop does not break here, so a later device on the
                            // same line can raise another warning or still receive the value.
                            MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    n++;
                }
            }
            catch (Exception ex)
            {
                // Reports any exception from the steps above, such as a Tag that does not parse,
                // without rethrowing.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same steps as the handler above for its own button, except that the password test runs
        /// before the line filter. The result matches because the warning branch repeats the line
        /// comparison.
        /// </summary>
        private void btnTastiFunNewP1R7F4_Pagina4_Click(object sender, EventArgs e)
        {

                try
                {
                    // The 1 passed here is also used by the other handlers whose button names
                    // contain P1R7; the P1R4 and P2R1 handlers pass 4.
                    if (!CercaForzatura("btnTastiFunNewP1R7F4", 1, ref btnForcing))
                        return;
                    // An empty-string Tag holds no line number to parse, so the click ends before
                    // the settings lookup or any IPC check.
                    if ((btnForcing.Tag as string) == "")
                        return;



                    stForzatura obj_stForzatura = new stForzatura();

                    // Picks the settings entry for this button by exact, case-sensitive string
                    // equality on sNomeTasto.
                    for (int i = 0; i < AG_aForzature.Count; i++)
                    {
                        obj_stForzatura = (stForzatura)AG_aForzature[i];
                        if (obj_stForzatura.sNomeTasto == "btnTastiFunNewP1R7F4")
                            break;
                    }
                    // Discards whatever entry the scan stopped on when no name matched.
                    if (obj_stForzatura.sNomeTasto != "btnTastiFunNewP1R7F4") obj_stForzatura = new stForzatura();

                    int n = 0; ;
                    // Nothing below runs unless TestIpc returns true.
                    if (!TestIpc()) return;

                    // Uses the page at index 0; an empty synoptics collection throws here and the
                    // catch reports it.
                    SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                    foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                    {
                        Device d = dev.Device;

                        if (d.Notificable)
                        {
                            // Because this test comes first, a device on another line whose
                            // PassLevel is too high falls to the else-if. That branch rejects it
                            // by line, so no warning appears for unrelated devices.
                            if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                            {

                                // Skips an authorised device on a different line without sending
                                // anything.
                                if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                    continue;

                                double v = 0;
                                // The toggle branch ignores the cycle length entirely; only the
                                // current value decides.
                                if (obj_stForzatura.nTreStati == 0)
                                {
                                    // For example, current value 1 sends 0 and current value 0
                                    // sends 1.
                                    if (dev.Value.ToString() == "1")
                                        v = 0;
                                    else
                                        v = 1;
                                }
                                else
                                {
                                    // With nTreStati = 1 the cycle is 0 → 1 → 2 → 0. A current
                                    // value of 5 is above 1, so 0 is sent.
                                    if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                        v = 0;
                                    else
                                    {
                                        // The loop runs nTreStati + 1 times, covering every
                                        // current value from 0 up to nTreStati inclusive.
                                        for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                        {
                                            if ((int)(dev.Value) == j)
                                                v = (j + 1);
                                        }
                                    }
                                }
                                // Writes the derived value through the first page's mod.ipc, keyed
                                // by line number.
                                _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                                // One send per click: the first matching, authorised device wins.
                                break;
                            }
                            else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                // Limits the warning to devices on the button's line; the scan
                                // keeps going afterwards.
                                MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        n++;
                    }
                }catch(Exception ex)
                {
                    // Shows only the exception's message text, with the default caption and
                    // buttons.
                    MessageBox.Show(ex.Message);
                }
        }
        /// <summary>
        /// Same flow as the previous handler for its own button, including the empty-Tag early
        /// return and the same value rules.
        /// </summary>
        private void btnTastiFunNewP1R7F5_Pagina4_Click(object sender, EventArgs e)
        {
                try
                {
                    // A false return means no forcing button was resolved for this name, and the
                    // click does nothing.
                    if (!CercaForzatura("btnTastiFunNewP1R7F5", 1, ref btnForcing))
                        return;
                    // btnForcing.Tag here is the value just set by CercaForzatura, not one left
                    // from an earlier click.
                    if ((btnForcing.Tag as string) == "")
                        return;



                    stForzatura obj_stForzatura = new stForzatura();

                    for (int i = 0; i < AG_aForzature.Count; i++)
                    {
                        obj_stForzatura = (stForzatura)AG_aForzature[i];
                        if (obj_stForzatura.sNomeTasto == "btnTastiFunNewP1R7F5")
                            break;
                    }
                    // Fallback when AG_aForzature has no entry for this button.
                    if (obj_stForzatura.sNomeTasto != "btnTastiFunNewP1R7F5") obj_stForzatura = new stForzatura();

                    int n = 0; ;
                    // Checked after the settings lookup, so the lookup runs even when no value can
                    // be sent.
                    if (!TestIpc()) return;

                    SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                    foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                    {
                        Device d = dev.Device;

                        if (d.Notificable)
                        {
                            if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                            {

                                // The Tag is converted again for each device that reaches this
                                // test.
                                if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                    continue;

                                double v = 0;
                                if (obj_stForzatura.nTreStati == 0)
                                {
                                    // Example: a current value of 2 prints as "2", not "1", so 1
                                    // is sent.
                                    if (dev.Value.ToString() == "1")
                                        v = 0;
                                    else
                                        v = 1;
                                }
                                else
                                {
                                    // With nTreStati = 3, a current value of 4 or more resets the
                                    // line to 0.
                                    if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                        v = 0;
                                    else
                                    {
                                        for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                        {
                                            if ((int)(dev.Value) == j)
                                                v = (j + 1);
                                        }
                                    }
                                }
                                // Any exception thrown by the send is caught below and shown.
                                _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                                break;
                            }
                            else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                // Warns once per notifiable device on this line whose PassLevel is
                                // above the page's level.
                                MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        n++;
                    }
                }catch(Exception ex)
                {
                    // Keeps a failure in this handler from propagating out of the click event.
                    MessageBox.Show(ex.Message);
                }
        }
        /// <summary>
        /// Repeats the same forcing steps for its own button name and settings entry.
        /// </summary>
        private void btnTastiFunNewP1R7F6_Pagina4_Click(object sender, EventArgs e)
        {
            
                try
                {
                    // Passes 1 as the second argument, like the other P1R7 handlers.
                    if (!CercaForzatura("btnTastiFunNewP1R7F6", 1, ref btnForcing))
                        return;
                    // Returns before the settings lookup when the Tag is an empty string.
                    if ((btnForcing.Tag as string) == "")
                        return;



                    stForzatura obj_stForzatura = new stForzatura();

                    for (int i = 0; i < AG_aForzature.Count; i++)
                    {
                        obj_stForzatura = (stForzatura)AG_aForzature[i];
                        if (obj_stForzatura.sNomeTasto == "btnTastiFunNewP1R7F6")
                            break;
                    }
                    // Guarantees the settings used below belong to this button or are a fresh
                    // default instance.
                    if (obj_stForzatura.sNomeTasto != "btnTastiFunNewP1R7F6") obj_stForzatura = new stForzatura();

                    int n = 0; ;
                    if (!TestIpc()) return;

                    // Device values are read from the same page whose ipc later sends the new
                    // value.
                    SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                    foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                    {
                        Device d = dev.Device;

                        if (d.Notificable)
                        {
                            if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                            {

                                // Unauthorised devices never reach this filter; they are handled
                                // by the else-if below.
                                if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                    continue;

                                double v = 0;
                                if (obj_stForzatura.nTreStati == 0)
                                {
                                    // A current value of 1 is the only case that sends 0 in toggle
                                    // mode.
                                    if (dev.Value.ToString() == "1")
                                        v = 0;
                                    else
                                        v = 1;
                                }
                                else
                                {
                                    // Values above nTreStati wrap the cycle back to 0.
                                    if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                        v = 0;
                                    else
                                    {
                                        // Maps current j to j + 1; for example, with nTreStati = 4
                                        // a current value of 4 sends 5, and the next press sends
                                        // 0.
                                        for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                        {
                                            if ((int)(dev.Value) == j)
                                                v = (j + 1);
                                        }
                                    }
                                }
                                // The value is a double, though every branch above produces a
                                // whole number.
                                _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                                break;
                            }
                            else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                // The warning text and caption both come from the page's synLang,
                                // so they follow its language setting.
                                MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        n++;
                    }
                }catch(Exception ex)
                {
                    // Displays the error text; the device value is left unchanged if the failure
                    // came before the send.
                    MessageBox.Show(ex.Message);
                }
        }
        /// <summary>
        /// Same forcing steps for its own button; it is the last of the handlers that check for an
        /// empty Tag.
        /// </summary>
        private void btnTastiFunNewP1R7F7_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // Fills btnForcing for this button name; the rest of the handler depends on that.
                if (!CercaForzatura("btnTastiFunNewP1R7F7", 1, ref btnForcing))
                    return;
                // An empty-string Tag ends the click here.
                if ((btnForcing.Tag as string) == "")
                    return;



                stForzatura obj_stForzatura = new stForzatura();
                
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    obj_stForzatura = (stForzatura)AG_aForzature[i];
                    if (obj_stForzatura.sNomeTasto == "btnTastiFunNewP1R7F7")
                        break;
                }
                // A missing settings entry falls back to a fresh instance instead of the last one
                // scanned.
                if (obj_stForzatura.sNomeTasto != "btnTastiFunNewP1R7F7") obj_stForzatura = new stForzatura();

                int n = 0; ;
                // Stops before reading device values when TestIpc reports false.
                if (!TestIpc()) return;

                SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                {
                    Device d = dev.Device;

                    if (d.Notificable)
                    {
                        if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                        {

                            // Convert.ToInt32 turns the Tag into the line number compared against
                            // each device.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;

                            double v = 0;
                            if (obj_stForzatura.nTreStati == 0)
                            {
                                // Toggle mode: 1 becomes 0; anything else becomes 1.
                                if (dev.Value.ToString() == "1")
                                    v = 0;
                                else
                                    v = 1;
                            }
                            else
                            {
                                // Multi-state mode: a current value above nTreStati sends 0.
                                if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                    v = 0;
                                else
                                {
                                    // Otherwise the current value from 0 to nTreStati is advanced
                                    // by one.
                                    for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                    {
                                        if ((int)(dev.Value) == j)
                                            v = (j + 1);
                                    }
                                }
                            }
                            // Only one device is written, then the scan stops.
                            _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Shown when this line's device needs a higher password level than the
                            // page has.
                            MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    n++;
                }
            }catch (Exception ex){
                // Any failure in the steps above ends here as a message box.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same forcing steps, but CercaForzatura receives 4 and there is no empty-Tag return. An
        /// empty-string Tag therefore reaches Convert.ToInt32, which throws a FormatException, and
        /// the catch shows its message.
        /// </summary>
        private void btnTastiFunP1R4F2_Pagina4_Click(object sender, EventArgs e)
        {
           try
           {
                // The resolved button is stored in btnForcing, whose Tag supplies the line below.
                if (!CercaForzatura("btnTastiFunP1R4F2", 4, ref btnForcing))
                    return;


                   // Default instance used when no settings entry names this button.
                   stForzatura obj_stForzatura = new stForzatura();

                   for (int i = 0; i < AG_aForzature.Count; i++)
                   {
                       obj_stForzatura = (stForzatura)AG_aForzature[i];
                       if (obj_stForzatura.sNomeTasto == "btnTastiFunP1R4F2")
                           break;
                   }
                   // Replaces the last scanned entry when the name was not found.
                   if (obj_stForzatura.sNomeTasto != "btnTastiFunP1R4F2") obj_stForzatura = new stForzatura();

                   int n = 0; ;
                   // No device is touched unless TestIpc returns true.
                   if (!TestIpc()) return;

                   // Values are read from and sent through synoptic page 0 only.
                   SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                   foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                   {
                       Device d = dev.Device;

                       if (d.Notificable)
                       {
                           if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                           {

                               // A Tag of "7", for example, limits the send to the device whose
                               // MatrixLine is 7.
                               if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                   continue;

                               double v = 0;
                               if (obj_stForzatura.nTreStati == 0)
                               {
                                   // Two-state mode inverts 1 to 0 and sends 1 for every other
                                   // value.
                                   if (dev.Value.ToString() == "1")
                                       v = 0;
                                   else
                                       v = 1;
                               }
                               else
                               {
                                   // Above the top state, the cycle restarts at 0.
                                   if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                       v = 0;
                                   else
                                   {
                                       // Advances a current value of j to j + 1 for j from 0 to
                                       // nTreStati.
                                       for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                       {
                                           if ((int)(dev.Value) == j)
                                               v = (j + 1);
                                       }
                                   }
                               }
                               // Sends through mod.ipc and then leaves the loop.
                               _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                               break;
                           }
                           else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                           {
                               // Localized password warning; the scan continues after it.
                               MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                           }
                       }

                       n++;
                   }
               }
               catch (Exception ex)
               {
                   // The catch covers the Tag conversion as well as the send.
                   MessageBox.Show(ex.Message);
               }
        }
        /// <summary>
        /// Same steps as the previous handler, for its own button name and settings entry.
        /// </summary>
        private void btnTastiFunP1R4F3_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // Second argument 4, as in the other handlers without the empty-Tag check.
                if (!CercaForzatura("btnTastiFunP1R4F3", 4, ref btnForcing))
                    return;


                stForzatura obj_stForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    obj_stForzatura = (stForzatura)AG_aForzature[i];
                    if (obj_stForzatura.sNomeTasto == "btnTastiFunP1R4F3")
                        break;
                }
                // A missing entry yields a fresh default instance.
                if (obj_stForzatura.sNomeTasto != "btnTastiFunP1R4F3") obj_stForzatura = new stForzatura();

                int n = 0; ;
                // IPC availability is checked only after the settings lookup.
                if (!TestIpc()) return;

                SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                {
                    Device d = dev.Device;

                    if (d.Notificable)
                    {
                        if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                        {

                            // Each authorised device is compared against the Tag line; a mismatch
                            // moves to the next device.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;

                            double v = 0;
                            // nTreStati of 0 picks the toggle branch.
                            if (obj_stForzatura.nTreStati == 0)
                            {
                                if (dev.Value.ToString() == "1")
                                    v = 0;
                                else
                                    v = 1;
                            }
                            else
                            {
                                // A current value greater than nTreStati sends 0.
                                if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                    v = 0;
                                else
                                {
                                    // With nTreStati = 2, a current value of 1 sends 2.
                                    for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                    {
                                        if ((int)(dev.Value) == j)
                                            v = (j + 1);
                                    }
                                }
                            }
                            // The first authorised device on the line receives the value.
                            _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The warning repeats for each unauthorised device on the line.
                            MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    n++;
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text without a caption.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same steps again for its own button name and settings entry.
        /// </summary>
        private void btnTastiFunP1R4F4_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // CercaForzatura must succeed before btnForcing.Tag is read.
                if (!CercaForzatura("btnTastiFunP1R4F4", 4, ref btnForcing))
                    return;


                stForzatura obj_stForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    obj_stForzatura = (stForzatura)AG_aForzature[i];
                    if (obj_stForzatura.sNomeTasto == "btnTastiFunP1R4F4")
                        break;
                }
                // Settings fallback when no entry has this button's name.
                if (obj_stForzatura.sNomeTasto != "btnTastiFunP1R4F4") obj_stForzatura = new stForzatura();

                int n = 0; ;
                if (!TestIpc()) return;

                // Uses page 0 of _devicesAndMsg.synoptics.
                SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                {
                    Device d = dev.Device;

                    if (d.Notificable)
                    {
                        if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                        {

                            // Devices on other lines are skipped.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;

                            double v = 0;
                            if (obj_stForzatura.nTreStati == 0)
                            {
                                // Toggle example: a current value of 0 sends 1.
                                if (dev.Value.ToString() == "1")
                                    v = 0;
                                else
                                    v = 1;
                            }
                            else
                            {
                                // Multi-state example: with nTreStati = 1, a current value of 2
                                // sends 0.
                                if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                    v = 0;
                                else
                                {
                                    for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                    {
                                        if ((int)(dev.Value) == j)
                                            v = (j + 1);
                                    }
                                }
                            }
                            // Sent on the matched line, then the loop ends.
                            _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Warning for an insufficient password level on this line.
                            MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    n++;
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported here.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same steps for its own button name and settings entry.
        /// </summary>
        private void btnTastiFunP1R4F5_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops silently if CercaForzatura cannot resolve the button.
                if (!CercaForzatura("btnTastiFunP1R4F5", 4, ref btnForcing))
                    return;


                stForzatura obj_stForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    obj_stForzatura = (stForzatura)AG_aForzature[i];
                    if (obj_stForzatura.sNomeTasto == "btnTastiFunP1R4F5")
                        break;
                }
                // Default settings when no entry matches.
                if (obj_stForzatura.sNomeTasto != "btnTastiFunP1R4F5") obj_stForzatura = new stForzatura();

                int n = 0; ;
                if (!TestIpc()) return;

                // The first synoptic page provides both the values and the ipc.
                SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                {
                    Device d = dev.Device;

                    if (d.Notificable)
                    {
                        if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                        {

                            // Filters by the line parsed from the Tag.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;

                            double v = 0;
                            if (obj_stForzatura.nTreStati == 0)
                            {
                                // A current value printing as "1" turns off; anything else turns
                                // on.
                                if (dev.Value.ToString() == "1")
                                    v = 0;
                                else
                                    v = 1;
                            }
                            else
                            {
                                // A current value beyond nTreStati resets to 0.
                                if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                    v = 0;
                                else
                                {
                                    // For example, with nTreStati = 3, a current value of 3 sends
                                    // 4.
                                    for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                    {
                                        if ((int)(dev.Value) == j)
                                            v = (j + 1);
                                    }
                                }
                            }
                            // The write happens once, then the loop exits.
                            _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Warns about the password level for the device on this line.
                            MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    n++;
                }
            }
            catch (Exception ex)
            {
                // The error is shown and the click ends.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same steps for its own button name and settings entry.
        /// </summary>
        private void btnTastiFunP1R4F6_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes 4, like the neighbouring handlers.
                if (!CercaForzatura("btnTastiFunP1R4F6", 4, ref btnForcing))
                    return;


                stForzatura obj_stForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    obj_stForzatura = (stForzatura)AG_aForzature[i];
                    if (obj_stForzatura.sNomeTasto == "btnTastiFunP1R4F6")
                        break;
                }
                // Fallback keeps another button's nTreStati out of the calculation.
                if (obj_stForzatura.sNomeTasto != "btnTastiFunP1R4F6") obj_stForzatura = new stForzatura();

                int n = 0; ;
                if (!TestIpc()) return;

                // Page 0 is the only synoptic page consulted.
                SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                {
                    Device d = dev.Device;

                    if (d.Notificable)
                    {
                        if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                        {

                            // Only the device on the Tag's line gets past this point.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;

                            double v = 0;
                            if (obj_stForzatura.nTreStati == 0)
                            {
                                // Toggle: 1 → 0, otherwise → 1.
                                if (dev.Value.ToString() == "1")
                                    v = 0;
                                else
                                    v = 1;
                            }
                            else
                            {
                                // Cycle wraps to 0 above nTreStati.
                                if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                    v = 0;
                                else
                                {
                                    // Steps 0..nTreStati up by one.
                                    for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                    {
                                        if ((int)(dev.Value) == j)
                                            v = (j + 1);
                                    }
                                }
                            }
                            // A single send, then the scan stops.
                            _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Warning appears per unauthorised device on the line.
                            MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    n++;
                }
            }
            catch (Exception ex)
            {
                // Catches conversion, cast and send errors alike.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same steps for its own button name and settings entry.
        /// </summary>
        private void btnTastiFunP1R4F7_Pagina4_Click(object sender, EventArgs e)
        {
            try
            {
                // The resolved button's Tag decides which line is written.
                if (!CercaForzatura("btnTastiFunP1R4F7", 4, ref btnForcing))
                    return;


                stForzatura obj_stForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    obj_stForzatura = (stForzatura)AG_aForzature[i];
                    if (obj_stForzatura.sNomeTasto == "btnTastiFunP1R4F7")
                        break;
                }
                // The fresh instance replaces a non-matching last entry.
                if (obj_stForzatura.sNomeTasto != "btnTastiFunP1R4F7") obj_stForzatura = new stForzatura();

                int n = 0; ;
                if (!TestIpc()) return;

                // Device values come from page 0's digitalSynoptic1.
                SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                {
                    Device d = dev.Device;

                    if (d.Notificable)
                    {
                        if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                        {

                            // Line filter applied after the password test.
                            if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                continue;

                            double v = 0;
                            if (obj_stForzatura.nTreStati == 0)
                            {
                                // A current value of 1 sends 0; otherwise 1 is sent.
                                if (dev.Value.ToString() == "1")
                                    v = 0;
                                else
                                    v = 1;
                            }
                            else
                            {
                                // A current value over nTreStati sends 0.
                                if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                    v = 0;
                                else
                                {
                                    // Otherwise the next state is the current value plus one.
                                    for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                    {
                                        if ((int)(dev.Value) == j)
                                            v = (j + 1);
                                    }
                                }
                            }
                            // Writes the value and stops scanning.
                            _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                            break;
                        }
                        else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Localized warning for too low a password level.
                            MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    n++;
                }
            }
            catch (Exception ex)
            {
                // Reports the exception's message.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same steps as the handlers above, for the button name and settings entry used below.
        /// </summary>
        private void btnTastiFunP2R1F2_Pagina4_Click(object sender, EventArgs e)
        {
           try
           {
                // Also passes 4 and has no empty-Tag return before the conversion.
                if (!CercaForzatura("btnTastiFunP2R1F2", 4, ref btnForcing))
                    return;


                   stForzatura obj_stForzatura = new stForzatura();

                   for (int i = 0; i < AG_aForzature.Count; i++)
                   {
                       obj_stForzatura = (stForzatura)AG_aForzature[i];
                       if (obj_stForzatura.sNomeTasto == "btnTastiFunP2R1F2")
                           break;
                   }
                   // No matching entry means a fresh default instance.
                   if (obj_stForzatura.sNomeTasto != "btnTastiFunP2R1F2") obj_stForzatura = new stForzatura();

                   int n = 0; ;
                   if (!TestIpc()) return;

                   // Synoptic page 0 supplies devices and the ipc.
                   SynopticPage _SynPg = (SynopticPage)_devicesAndMsg.synoptics[0];
                   foreach (DeviceStruct dev in _SynPg.digitalSynoptic1.synoptDevices)
                   {
                       Device d = dev.Device;

                       if (d.Notificable)
                       {
                           if (_SynPg.synoptic.PasswordLevel >= d.PassLevel)
                           {

                               // Only the device whose MatrixLine equals the parsed Tag continues.
                               if (d.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                                   continue;

                               double v = 0;
                               if (obj_stForzatura.nTreStati == 0)
                               {
                                   // Toggle branch: the value printing "1" goes to 0, everything
                                   // else to 1.
                                   if (dev.Value.ToString() == "1")
                                       v = 0;
                                   else
                                       v = 1;
                               }
                               else
                               {
                                   // With nTreStati = 2, a current value of 3 sends 0.
                                   if ((int)(dev.Value) > obj_stForzatura.nTreStati)
                                       v = 0;
                                   else
                                   {
                                       // With nTreStati = 2, a current value of 0 sends 1.
                                       for (int j = 0; j <= obj_stForzatura.nTreStati; j++)
                                       {
                                           if ((int)(dev.Value) == j)
                                               v = (j + 1);
                                       }
                                   }
                               }
                               // One value sent per click, then the scan ends.
                               _SynPg.mod.ipc.SendDeviceValue(d.MatrixLine, v);
                               break;
                           }
                           else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                           {
                               // Password warning limited to devices on this line.
                               MessageBox.Show(this.ParentForm, _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), _SynPg.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                           }
                       }

                       n++;
                   }
               }
               catch (Exception ex)
               {
                   // Any exception from this click ends here as a message box.
                   MessageBox.Show(ex.Message);
               }
        }
    }
}
