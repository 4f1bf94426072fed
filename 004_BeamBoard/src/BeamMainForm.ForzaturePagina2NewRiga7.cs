/*
 * Each handler below serves one function key and forces one device on the first synoptic page to
 * its next state. A click asks CercaForzatura to resolve the key into the shared btnForcing field,
 * reads the matrix line from that button's Tag, and looks up the key's stForzatura entry in
 * AG_aForzature by sNomeTasto. Once TestIpc reports true, it scans the synoptic devices for a
 * notificable one on that matrix line whose PassLevel the current PasswordLevel reaches. It
 * derives the next value from nTreStati and the device's present Value and sends it through
 * SendDeviceValue. The handlers differ only in the key name they pass and match, and any exception
 * ends the click in a message box showing its text.
 */
namespace BeamBoard
{
    using DevComponents.DotNetBar;
    using System;
    using System.Timers;
    using System.Windows.Forms;
    using RalneVo.CadLibrary.v2;
    using RalneVo.CncInizialization.v2;
    using RalneVo.DBConf.v2;
    using RalneVo.DigitalSynoptic.v2;
    using RalneVo.ProgList.v2;
    using RalneVo.SelveZo;

    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Forces the device bound to key P1R6F3. The body is the same in every handler here, so a
        /// change to the forcing rule has to be made in each of them.
        /// </summary>
        private void btnTastiFunNewP1R6F3_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // CercaForzatura gets the key name, the constant 1 and btnForcing by reference, so
                // it can replace the shared field before its Tag is read below. A false result
                // ends the click with nothing sent.
                if(CercaForzatura("btnTastiFunNewP1R6F3", 1, ref this.btnForcing))
                {
                    // The Tag holds the matrix line this key drives. The click goes on only when
                    // the Tag is not an empty string.
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        // Linear search of AG_aForzature by key name. The loop stops at the first
                        // entry whose sNomeTasto matches, so if a name appears twice, the earlier
                        // entry decides the forcing mode.
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R6F3")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R6F3") forzatura = new BeamMainForm.stForzatura();
                        // Nothing is scanned or sent unless TestIpc returns true; otherwise the
                        // click ends without a message.
                        if(this.TestIpc())
                        {
                            // Only synoptics[0] is used. If that list is empty, or its first entry
                            // is not a SynopticPage, the indexer or the cast throws and the catch
                            // below shows the error.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                // Devices whose Notificable is false are passed over without any
                                // message.
                                if(device.Notificable)
                                {
                                    // Access rule: the screen's PasswordLevel must be at least the
                                    // device's PassLevel. Equal levels pass, so level 2 may force
                                    // a device with PassLevel 2.
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        // The Tag is converted on every pass of the loop. A Tag
                                        // that is not numeric text makes Convert.ToInt32 throw,
                                        // and the catch reports it. Devices on other matrix lines
                                        // are skipped.
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        // Starts at 0. This is also the value sent when the cycle
                                        // search below finds no match, for example when the
                                        // current value is negative.
                                        double dValueToSend = 0.0;
                                        // An nTreStati of 0 selects plain on/off toggling. Any
                                        // other value is the top of a multi-state cycle.
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            // The toggle compares the value's text: only text
                                            // exactly equal to 1 sends 0. Any other current value,
                                            // such as 0 or 2, sends 1.
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // A current value above nTreStati wraps to 0. The
                                            // (int) unboxing throws if Value does not hold a boxed
                                            // int, and the catch reports that.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            // Steps the cycle forward. With nTreStati 2 the sent
                                            // values go 0 to 1, 1 to 2, 2 to 3, and then 3, being
                                            // above 2, goes back to 0, so the cycle has nTreStati
                                            // + 2 states.
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // Leaves the scan once the matching device has been sent a
                                        // value, so a click sends at most one value even if
                                        // several devices share the matrix line.
                                        break;
                                    }
                                    // Reached for a notificable device whose PassLevel is above
                                    // the current PasswordLevel. The text is message 0x177b and
                                    // the caption is message 0 from synLang, shown over
                                    // ParentForm.
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // Any exception from the lookups, conversions, casts or the send ends here. Only
                // its Message is shown, and nothing is retried.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R6F4. The name string given to CercaForzatura and the one compared with
        /// sNomeTasto must be the same text, or the key's forcing entry is not found.
        /// </summary>
        private void btnTastiFunNewP1R6F4_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // btnForcing is one field shared by all these handlers, so the Tag read next is
                // whatever CercaForzatura left in it during this call.
                if(CercaForzatura("btnTastiFunNewP1R6F4", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        // j serves only to walk AG_aForzature, and Count is read again on each
                        // pass.
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R6F4")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R6F4") forzatura = new BeamMainForm.stForzatura();
                        // The link test comes after the entry search, so the list is searched even
                        // when TestIpc then stops the click.
                        if(this.TestIpc())
                        {
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    // A device whose PassLevel exceeds PasswordLevel never reaches
                                    // the matrix-line comparison or the send.
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        // The mode comes only from the key's entry, not from the
                                        // device. Two keys that drive the same line with different
                                        // nTreStati therefore cycle it differently.
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // Example: with nTreStati 1 and a current value of 5,
                                            // the value is out of range and 0 is sent.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    // Adding one gives the next state. When i equals
                                                    // nTreStati the result is nTreStati + 1, the single
                                                    // value above the range, which the next click turns
                                                    // back into 0.
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // No further devices are checked after the send call
                                        // returns.
                                        break;
                                    }
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // The exception text is shown with no owner window or caption, unlike the access
                // message above.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Forcing handler for key P1R6F5, following the same steps as the other keys.
        /// </summary>
        private void btnTastiFunNewP1R6F5_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // The second argument is 1 in every handler here. The key name must be the same
                // literal as in the search a few lines down.
                if(CercaForzatura("btnTastiFunNewP1R6F5", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            // The == test is an ordinal, case-sensitive string comparison, so the
                            // stored sNomeTasto must match the literal exactly.
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R6F5")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R6F5") forzatura = new BeamMainForm.stForzatura();
                        if(this.TestIpc())
                        {
                            // Each DeviceStruct pairs a Device, which gives Notificable, PassLevel
                            // and MatrixLine, with the current Value used to choose the next
                            // state.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            // Two-state example: a current value of 1 sends 0, and
                                            // a current value of 0 sends 1.
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            // The range test above already keeps the value at or
                                            // below nTreStati, so this loop always matches unless
                                            // the value is negative.
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // One device per click: the foreach ends here after the
                                        // send.
                                        break;
                                    }
                                    // Shown through the synoptic's own language object, so the
                                    // text follows the language loaded into synLang.
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // Failures are reported to the operator here and do not propagate out of the click
                // handler.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R6F6. The button found by CercaForzatura, not the clicked sender, decides
        /// which matrix line is forced.
        /// </summary>
        private void btnTastiFunNewP1R6F6_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // The sender argument is never read. The key is identified only by the name
                // literal passed here.
                if(CercaForzatura("btnTastiFunNewP1R6F6", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            // If this name matches, forzatura holds this key's entry when the loop
                            // breaks.
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R6F6")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R6F6") forzatura = new BeamMainForm.stForzatura();
                        // TestIpc is called once per click, before the device scan starts.
                        if(this.TestIpc())
                        {
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    // The password level is read from the first synoptic page's
                                    // synoptic, the same page whose devices are scanned.
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        // The matrix-line test compares the device's MatrixLine
                                        // with the Tag's integer value. With no matching device
                                        // the scan ends and nothing is sent.
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        // nTreStati 0 means on/off. A positive value N lets the
                                        // key step the device through 0 to N + 1.
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // Any value above the cycle top restarts the cycle at
                                            // 0.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            // Example with nTreStati 3: a current value of 3
                                            // matches when i is 3 and sends 4, and the next click
                                            // sees 4, which is above 3, and sends 0.
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // The first device on the line that passes all checks is
                                        // the only one that receives a value.
                                        break;
                                    }
                                    // The message box blocks until the operator dismisses it, and
                                    // the scan then moves on to the next device.
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // Exceptions raised inside SendDeviceValue are reported here as well.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R6F7, the last key of this row; the steps are the same as for the other
        /// keys.
        /// </summary>
        private void btnTastiFunNewP1R6F7_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // Whether a button is found, and what its Tag holds, depends entirely on
                // CercaForzatura's result and the field it sets.
                if(CercaForzatura("btnTastiFunNewP1R6F7", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            // The loop leaves forzatura at the matching entry when the key name is
                            // found.
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R6F7")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R6F7") forzatura = new BeamMainForm.stForzatura();
                        if(this.TestIpc())
                        {
                            // Devices are visited in the order synoptDevices yields them, which
                            // decides which device is forced when two share a matrix line.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    // The password check happens before the matrix-line
                                    // comparison.
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        // The mode is read from forzatura, the entry found by the
                                        // name search above.
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            // Toggle example: the device shows 1, so 0 is sent and
                                            // the device turns off; on the next click it shows 0
                                            // and 1 is sent.
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // Wrap to 0 also catches values well outside the
                                            // cycle, for example a stale 9 when nTreStati is 2.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    // The state number is converted to double because
                                                    // the send call takes the value as dValueToSend's type.
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // Stops the foreach right after the value is sent.
                                        break;
                                    }
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // Only the exception's message text is shown; the stack and the exception type are
                // not displayed.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R7F1, the first key of the next row; it still reads its entry from
        /// AG_aForzature and sends through the first synoptic page.
        /// </summary>
        private void btnTastiFunNewP1R7F1_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // The key name literal changes per handler; everything else in the method is the
                // same.
                if(CercaForzatura("btnTastiFunNewP1R7F1", 1, ref this.btnForcing))
                {
                    // Without a usable Tag there is no matrix line to match, so the click stops
                    // here.
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R7F1")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R7F1") forzatura = new BeamMainForm.stForzatura();
                        if(this.TestIpc())
                        {
                            // Each click walks the full device list from the start until a device
                            // is forced.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        // A Tag that converts to a negative number or zero is
                                        // compared like any other value, and only a device with
                                        // that MatrixLine matches.
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        // A key set for toggling ignores any numeric meaning of
                                        // the value and looks only at whether its text is 1.
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // Out-of-range values are not clamped to the top
                                            // state; they restart the cycle at 0.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            // i climbs from 0 to the current value. For a value of
                                            // 1 with nTreStati 4, the loop stops at i 1 and sends
                                            // 2.
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // Ends the device scan; the handler then returns through
                                        // the try block.
                                        break;
                                    }
                                    // The access message is shown per device on the key's matrix
                                    // line that fails the level check, and does not stop the scan.
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // The message box has no owner here, unlike the access warning, which uses
                // ParentForm.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R7F2, with the same lookup, access check and next-state rule as the other
        /// handlers.
        /// </summary>
        private void btnTastiFunNewP1R7F2_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // CercaForzatura gets this key's name. A false return skips the entry search and
                // the send alike.
                if(CercaForzatura("btnTastiFunNewP1R7F2", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            // Each element of AG_aForzature is cast to stForzatura; an element of
                            // another type makes the cast throw, and the catch reports it.
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R7F2")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R7F2") forzatura = new BeamMainForm.stForzatura();
                        if(this.TestIpc())
                        {
                            // The devices come from digitalSynoptic1 on the first page, not from
                            // any page the operator may be viewing.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    // The level comparison is greater-than-or-equal, so raising
                                    // PasswordLevel can only widen the set of devices that may be
                                    // forced.
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        // Zero selects the two-state branch; every positive
                                        // setting selects the counting branch below.
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // Example: nTreStati 2 and a current value of 3, the
                                            // top of that cycle, sends 0.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    // i + 1 is computed as an int and widened to double
                                                    // for dValueToSend.
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // Once a value has been sent, the remaining devices are
                                        // not checked.
                                        break;
                                    }
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // Conversion, cast and link errors all end in this one message box.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R7F3. Keys in this group share the btnForcing field, so the button found
        /// here replaces the one any earlier click left there.
        /// </summary>
        private void btnTastiFunNewP1R7F3_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // The result of the search gates the whole forcing step, including the link test.
                if(CercaForzatura("btnTastiFunNewP1R7F3", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            // Entries for other keys are read and discarded until this name
                            // matches.
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R7F3")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R7F3") forzatura = new BeamMainForm.stForzatura();
                        if(this.TestIpc())
                        {
                            // The page is cast to SynopticPage each time it is used; each cast
                            // reads synoptics[0] again.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        // Comparing against the converted Tag ties the key to one
                                        // matrix line, so another key with the same Tag forces the
                                        // same device.
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            // ToString is called on Value, which throws if Value
                                            // is null, and the catch then reports the error.
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // This branch keeps the cycle bounded: no value above
                                            // nTreStati + 1 is ever sent by this handler.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            // The loop's upper bound includes nTreStati itself;
                                            // that is why the top state can move to nTreStati + 1
                                            // before it wraps.
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // A single send per click keeps the device moving one step
                                        // at a time.
                                        break;
                                    }
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // An exception leaves the device at its last value, because no send has happened
                // or the send itself failed.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R7F4 with the forcing sequence shared by all keys here.
        /// </summary>
        private void btnTastiFunNewP1R7F4_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a true result from CercaForzatura lets the Tag and forcing entry be used.
                if(CercaForzatura("btnTastiFunNewP1R7F4", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            // The search is repeated on every click rather than cached, so changes
                            // to AG_aForzature take effect on the next press.
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R7F4")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R7F4") forzatura = new BeamMainForm.stForzatura();
                        if(this.TestIpc())
                        {
                            // If no device passes all the checks, the loop ends on its own and
                            // nothing is sent.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        // Matching is by number only; MatrixLine is compared with
                                        // the converted Tag, not with any device name.
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        // Choosing between toggle and cycle depends only on
                                        // whether nTreStati is zero.
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // A device left above the cycle range by some other
                                            // source is reset to 0 by this key.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    // Example: nTreStati 1 gives the cycle 0, 1, 2, then
                                                    // back to 0, since 2 is above 1.
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // The break also skips the access message for any later
                                        // device in the list.
                                        break;
                                    }
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // After the message the handler returns normally; the click has no other failure
                // path.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R7F5. Its behaviour depends on the stForzatura entry whose sNomeTasto is
        /// this key's name.
        /// </summary>
        private void btnTastiFunNewP1R7F5_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // The button named in this call becomes the new btnForcing when CercaForzatura
                // assigns it through the ref argument.
                if(CercaForzatura("btnTastiFunNewP1R7F5", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            // Found entries are not checked further; their nTreStati is used as
                            // stored.
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R7F5")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R7F5") forzatura = new BeamMainForm.stForzatura();
                        if(this.TestIpc())
                        {
                            // The device scan is the only place where a value can be sent.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    // The current level comes from the synoptic, so logging in at
                                    // another level changes the outcome of this check on the next
                                    // click.
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        // For an entry with nTreStati 0, every click alternates
                                        // the device between 0 and 1.
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // Sending 0 here restarts the cycle from its first
                                            // state.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    // Worked case: nTreStati 5 and a current value of 4,
                                                    // the loop matches at i 4 and sends 5.
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // At most one SendDeviceValue call happens per click.
                                        break;
                                    }
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // The catch covers the whole handler body, from CercaForzatura through the send.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Handles key P1R7F6, the last key served here, with the same forcing steps as the others.
        /// </summary>
        private void btnTastiFunNewP1R7F6_Pagina2_Click(object sender, EventArgs e)
        {
            try
            {
                // This key's name is passed to CercaForzatura and matched against sNomeTasto in
                // the loop below.
                if(CercaForzatura("btnTastiFunNewP1R7F6", 1, ref this.btnForcing))
                {
                    if(!object.Equals(((BaseItem)this.btnForcing).Tag, ""))
                    {
                        int i;
                        int j;
                        BeamMainForm.stForzatura forzatura = new BeamMainForm.stForzatura();
                        for(j = 0; j < this.AG_aForzature.Count; j++)
                        {
                            forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[j];
                            // The break keeps forzatura at this key's entry.
                            if(forzatura.sNomeTasto == "btnTastiFunNewP1R7F6")
                            {
                                break;
                            }
                        }
                        if (forzatura.sNomeTasto != "btnTastiFunNewP1R7F6") forzatura = new BeamMainForm.stForzatura();
                        if(this.TestIpc())
                        {
                            // Every device is examined in turn until one on the key's matrix line
                            // is forced.
                            foreach(DeviceStruct deviceStruct in ((SynopticPage)this._devicesAndMsg.synoptics[0]).digitalSynoptic1.synoptDevices)
                            {
                                Device device = deviceStruct.Device;
                                if(device.Notificable)
                                {
                                    if(((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
                                    {
                                        // A device on another line is skipped before any value is
                                        // computed.
                                        if(device.MatrixLine != Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        {
                                            continue;
                                        }
                                        double dValueToSend = 0.0;
                                        if(forzatura.nTreStati == 0x00)
                                        {
                                            // On/off case: the text of the current value decides,
                                            // and only 1 turns into 0.
                                            if(deviceStruct.Value.ToString() == "1")
                                            {
                                                dValueToSend = 0.0;
                                            }
                                            else
                                            {
                                                dValueToSend = 1.0;
                                            }
                                        }
                                        else if(((int)deviceStruct.Value) > forzatura.nTreStati)
                                        {
                                            // Example: nTreStati 4 and a current value of 6 is
                                            // above the range, so 0 is sent.
                                            dValueToSend = 0.0;
                                        }
                                        else
                                        {
                                            // With the range already checked, this loop finds the
                                            // current value and moves one state forward.
                                            for(i = 0; i <= forzatura.nTreStati; i++)
                                            {
                                                if(((int)deviceStruct.Value) == i)
                                                {
                                                    dValueToSend = i + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        ((SynopticPage)this._devicesAndMsg.synoptics[0]).mod.ipc.SendDeviceValue(device.MatrixLine, dValueToSend);
                                        // The scan stops after this device is updated.
                                        break;
                                    }
                                    // The warning is shown over ParentForm, and the scan then
                                    // continues with the next device.
                                    if(device.MatrixLine == Convert.ToInt32(((BaseItem)this.btnForcing).Tag))
                                        MessageBox.Show(this.ParentForm, ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), ((SynopticPage)this._devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                // Shows the exception's text and ends the click.
                MessageBox.Show(exception.Message);
            }
        }
    }
}
