/*
 * Forces PLC outputs from the operator panel's function keys. Every handler runs the same steps
 * and differs only in the key name it searches for and the button whose Tag it reads. A click
 * first refuses an operator at global password level 0. It then scans the shared AG_aForzature
 * list on BeamMainForm1 for the entry whose sNomeTasto equals the key name. Next it walks the
 * devices of the first synoptic page to find the notificable device whose MatrixLine equals the
 * button's Tag, and for that device it works out the next value from the device's current Value
 * and the entry's nTreStati, sends it through the page's ipc and stops. Any exception ends the
 * click with its message shown.
 */
using System;
using System.Windows.Forms;

using RalneVo.CadLibrary.v2;
using RalneVo.ProgList.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;
using RalneVo.CncInizialization.v2;

namespace BeamBoard
{
    public partial class Forzature : UserControl
    {


        //******************  FORZATURE ********************************************************


        #region FORZATURE

        public void btnTastiFunNewP1R3F4_Click(object sender, EventArgs e)
        {
            #region Forzatura

            // Everything below runs inside one try, so a failing cast, lookup or send stops the
            // click at that point and lands in the catch. No value is sent unless the send line
            // itself was reached.
            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        // Level 0 blocks the key before the forcing list or any device is read.
                        // The warning uses message 6003 as its text and message 0 as its caption,
                        // both from the first synoptic page's synLang.
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Leaving here means nothing is searched and nothing reaches the PLC for
                        // this click.
                        return;
                    }

                // acForzatura receives each entry in turn, so after the loop it holds the entry
                // the break stopped on. Each entry is cast to BeamMainForm.stForzatura, so an
                // entry of another type throws into the catch.
                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // This is an exact, case-sensitive string compare against a literal, so the
                    // literal must stay equal to the name stored in AG_aForzature. Renaming the
                    // button does not change it.
                    if (acForzatura.sNomeTasto == "btnTastiFunNewP1R3F4")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunNewP1R3F4") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                // Devices are scanned in list order. The first notificable device whose MatrixLine
                // equals the Tag gets the value, and the break below ends the scan, so a second
                // device on the same line is never sent anything.
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    // Device carries the line number and access level, while deviceStruct holds
                    // the live Value read further down.
                    Device device = deviceStruct.Device;
                    // Devices that are not notificable are passed over with no access check and no
                    // line comparison.
                    if (device.Notificable)
                    {
                        // The access test also matches the line, so only a device on this key's
                        // line is refused. Then the warning is shown and the scan goes on with the
                        // next device instead of returning.
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R3F4.Tag))
                        {
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R3F4.Tag))
                        {
                            // Reached only for the device whose MatrixLine equals the button's
                            // Tag, which is run through Convert.ToInt32 on each pass. A null Tag
                            // converts to 0, and a non-numeric Tag throws into the catch. dAnswerBits
                            // starts at 0, which is also the value sent when nothing below changes
                            // it.
                            double dAnswerBits = 0;
                            // nTreStati 0 selects a plain on/off toggle. Any other value makes the
                            // key step through a cycle whose top is nTreStati.
                            if (acForzatura.nTreStati == 0)
                            {
                                // The toggle compares the text of Value with "1". A device reading
                                // 1 is sent 0, and a device reading 0 is sent 1, so repeated
                                // presses alternate 1, 0, 1.
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // A Value above the top of the cycle restarts it at 0. With
                                // nTreStati 2, a Value of 3 sends 0.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    // The loop looks for the index equal to Value and sends the
                                    // one above it. With nTreStati 2: Value 0 sends 1, 1 sends 2,
                                    // 2 sends 3, and on the next press 3 is above the top and
                                    // sends 0, giving the cycle 0, 1, 2, 3, 0. A negative Value
                                    // matches no index and leaves dAnswerBits at 0.
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // MatrixLine, the same number that matched the Tag, addresses the
                            // output. dAnswerBits is the forced value chosen above.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            // Stops the foreach after exactly one send.
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Only the exception's message is shown, with no owner window or caption. The
                // click ends there with nothing further sent.
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        /// <summary>
        /// Same forcing steps, bound to the name "btnTastiFunP1R4F2" and to btnTastiFunP1R4F2.Tag.
        /// sender is not read, so attaching this handler to another button still forces the line in
        /// this button's Tag.
        /// </summary>
        public void btnTastiFunP1R4F2_Click(object sender, EventArgs e)
        {
            #region Forzatura

            // A failure anywhere from the password read to the send is shown by the catch at the
            // end of this handler.
            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        // Message 6003 with caption 0 is the same dialog the per-device check
                        // further down uses, so the operator sees one text for both kinds of
                        // refusal.
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // This literal must match the sNomeTasto entry configured for this key. A
                    // mismatch in case or spelling fails the compare.
                    if (acForzatura.sNomeTasto == "btnTastiFunP1R4F2")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunP1R4F2") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        // synoptic.PasswordLevel is the page's own level, read separately from the
                        // global level tested at the top. An operator above level 0 can still be
                        // refused here by a device with a higher PassLevel.
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F2.Tag))
                        {
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F2.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // With nTreStati 1 the cycle traced through these branches is 0,
                                // 1, 2, then 0, because 2 is above the top and restarts it.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Only the first notificable device on the Tag's line gets this value.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        /// <summary>
        /// Forcing key bound to the name "btnTastiFunP1R4F5" and to the Tag of btnTastiFunP1R4F5.
        /// Apart from these two, its steps and results match the other handlers.
        /// </summary>
        public void btnTastiFunP1R4F5_Click(object sender, EventArgs e)
        {
            #region Forzatura

            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The early return happens before the forcing list is read, so a level-0
                        // click costs no search.
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // The search compares names only. The device to force is chosen afterwards
                    // from the Tag, so the entry supplies just the toggle-or-cycle setting.
                    if (acForzatura.sNomeTasto == "btnTastiFunP1R4F5")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunP1R4F5") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                // The device list comes from digitalSynoptic1 on synoptics[0], so only devices
                // shown on the first synoptic page can be forced by this key.
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F5.Tag))
                        {
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F5.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                // Only the text "1" counts as on here. Any other text, such as 2
                                // left over from a cycle setting, is treated as off and sent 1.
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    // nContatoreStati runs from 0 up to and including nTreStati, so the top
                                    // value itself is matched and sent as nTreStati + 1.
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }


                            // The send uses the page's ipc, the same page whose devices were
                            // scanned.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        /// <summary>
        /// Forcing key bound to the name "btnTastiFunP1R4F3" and to btnTastiFunP1R4F3.Tag. Keep
        /// both names in step if the button is renamed.
        /// </summary>
        public void btnTastiFunP1R4F3_Click(object sender, EventArgs e)
        {
            #region Forzatura

            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // When the compare succeeds, the break leaves acForzatura holding this key's
                    // entry for the value choice below.
                    if (acForzatura.sNomeTasto == "btnTastiFunP1R4F3")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunP1R4F3") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F3.Tag))
                        {
                            // Each refused device of this key opens its own dialog.
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F3.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // This branch is reached only when nTreStati is nonzero. With a
                                // negative nTreStati, every nonnegative Value exceeds it, so the
                                // key always sends 0.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }


                            // A Value already at the forced level is still sent again on every
                            // press, because dAnswerBits is always recomputed and transmitted for the
                            // matched device.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        /// <summary>
        /// Forcing key bound to the name "btnTastiFunP1R4F4" and to btnTastiFunP1R4F4.Tag, running
        /// the same lookup, access check and value choice as its neighbours.
        /// </summary>
        public void btnTastiFunP1R4F4_Click(object sender, EventArgs e)
        {
            #region Forzatura

            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returning leaves the device scan unrun, so the per-device access
                        // warnings below cannot also appear for this click.
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // Entries are tested in list order, and the first one with this name is the
                    // one used.
                    if (acForzatura.sNomeTasto == "btnTastiFunP1R4F4")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunP1R4F4") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F4.Tag))
                        {
                            // The dialog is owned by the parent form, so it stays in front of the
                            // panel that holds this control.
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F4.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // With nTreStati 3 the cycle runs 0, 1, 2, 3, 4, and the press
                                // after 4 sends 0 because 4 is above the top.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }


                            // The break right after the send means later devices, even ones on the
                            // same line, are neither checked nor warned about.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            #endregion
        }
        
        /// <summary>
        /// Forcing key bound to the name "btnTastiFunP2R1F2" and to btnTastiFunP2R1F2.Tag. Only
        /// these two names separate it from the other handlers.
        /// </summary>
        public void btnTastiFunP2R1F2_Click(object sender, EventArgs e)
        {
            #region Forzatura

            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Nothing is sent when the global level is 0, whatever the device's own
                        // PassLevel.
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // The exact name compare ties this handler to one configured forcing entry.
                    // Keys without an entry named like this have no toggle-or-cycle setting of
                    // their own.
                    if (acForzatura.sNomeTasto == "btnTastiFunP2R1F2")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunP2R1F2") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunP2R1F2.Tag))
                        {
                            // This warning does not end the handler, so a later device on the
                            // matching line can still be forced after the dialog closes.
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiFunP2R1F2.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // The (int) cast of Value feeds both this range test and the index
                                // loop below, so both read the same integer.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // The value goes out as a double, so the integer steps computed above
                            // travel as whole numbers.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        /// <summary>
        /// Forcing key bound to the name "btnTastiFunP2R1F3" and to btnTastiFunP2R1F3.Tag,
        /// otherwise following the shared forcing steps.
        /// </summary>
        public void btnTastiFunP2R1F3_Click(object sender, EventArgs e)
        {
            #region Forzatura

            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The same return ends every forcing handler at level 0, before any device
                        // is read.
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // The literal here is the only link between this button and its forcing entry.
                    if (acForzatura.sNomeTasto == "btnTastiFunP2R1F3")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunP2R1F3") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == System.Convert.ToInt32(btnTastiFunP2R1F3.Tag))
                        {
                            // A refusal here depends only on the page level and the device's
                            // PassLevel, not on which key was pressed.
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP2R1F3.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // Example with nTreStati 4: a Value of 5 is above the top, so the
                                // key sends 0.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Line and value go out in one call. Any exception it raises ends the
                            // handler in the catch.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        /// <summary>
        /// Forcing key bound to the name "btnTastiFunP2R1F4" and to btnTastiFunP2R1F4.Tag. sender
        /// is ignored, as in the other handlers.
        /// </summary>
        public void btnTastiFunP2R1F4_Click(object sender, EventArgs e)
        {
            #region Forzatura

            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Level 0 is tested with ==, so any nonzero level passes this gate and is
                        // checked again per device below.
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // The break keeps the matching entry in acForzatura. Code placed after the
                    // loop must not reset it before the value is chosen.
                    if (acForzatura.sNomeTasto == "btnTastiFunP2R1F4")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunP2R1F4") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunP2R1F4.Tag))
                        {
                            // The access test runs before the line match, so the else branch
                            // matches the line itself before it warns.
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiFunP2R1F4.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // Example with nTreStati 2 and a Value of 2: the value is not
                                // above the top, so the loop below finds index 2 and sends 3.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }


                            // The forced output is addressed by MatrixLine. Changing the button's
                            // Tag changes which output this key drives.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        /// <summary>
        /// Forcing key bound to the name "btnTastiFunP2R1F5" and to btnTastiFunP2R1F5.Tag, running
        /// the shared sequence of access checks, search, value choice and send.
        /// </summary>
        public void btnTastiFunP2R1F5_Click(object sender, EventArgs e)
        {
            #region Forzatura

            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returning here skips the catch, since no exception is involved.
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    // The compare runs on every click, so entries changed in AG_aForzature take
                    // effect on the next press.
                    if (acForzatura.sNomeTasto == "btnTastiFunP2R1F5")
                    {
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunP2R1F5") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunP2R1F5.Tag))
                        {
                            // The text and caption come from the page's synLang lookups, so they
                            // follow whatever messages that object returns for 6003 and 0.
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiFunP2R1F5.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // Example with nTreStati 1 and a Value of 0: the value is not
                                // above the top, so index 0 matches and the key sends 1.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }


                            // The value is computed from the Value read during this scan, so it
                            // reflects the device state at the moment of the click.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        /// <summary>
        /// Forcing key bound to the name "btnTastiFunNewP1R1F7" and to btnTastiFunNewP1R1F7.Tag,
        /// using the same lookup, checks and value rules as the others.
        /// </summary>
        public void btnTastiFunNewP1R1F7_Click(object sender, EventArgs e)
        {
            #region Forzatura

            try
            {
                // Gestione livello di Password globale
                if (BeamMainForm1 != null)
                    if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
                    {
                        SynopticPage synopticPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        MessageBox.Show(this.ParentForm, synopticPage.synoptic.synLang.GetMessage(6003), synopticPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The click stops here for level-0 operators, before the device scan and
                        // the send.
                        return;
                    }

                BeamMainForm.stForzatura acForzatura = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // Cerco la forzatura con il nome come per nome mio nella struttura AG_aForzature che ho compilato nell application_load
                    acForzatura = (BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]);
                    if (acForzatura.sNomeTasto == "btnTastiFunNewP1R1F7")
                    {
                        // Leaving the loop early keeps this key's entry, whose nTreStati selects
                        // toggling or cycling below.
                        break;
                    }
                }
                if (acForzatura.sNomeTasto != "btnTastiFunNewP1R1F7") acForzatura = new BeamMainForm.stForzatura();

                // Recupero i dati per invio al PLC dalle variabili di stato

                SynopticPage synopticPage2 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (DeviceStruct deviceStruct in synopticPage2.digitalSynoptic1.synoptDevices)
                {
                    Device device = deviceStruct.Device;
                    if (device.Notificable)
                    {
                        if (synopticPage2.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R1F7.Tag))
                        {
                            // The warning is shown and the loop continues, so a matching device
                            // later in the list can still be forced.
                            MessageBox.Show(this.ParentForm, synopticPage2.synoptic.synLang.GetMessage(6003), synopticPage2.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R1F7.Tag))
                        {
                            double dAnswerBits = 0;
                            if (acForzatura.nTreStati == 0)
                            {
                                if (deviceStruct.Value.ToString() == "1")
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    dAnswerBits = 1;
                                }
                            }
                            else
                            {
                                // Example with nTreStati 2 and a Value of 4: the value is above
                                // the top, so the key sends 0 and the cycle restarts.
                                if ((int)deviceStruct.Value > acForzatura.nTreStati) // troppo alto per rientrare nel caso max
                                {
                                    dAnswerBits = 0;
                                }
                                else
                                {
                                    for (int nContatoreStati = 0; nContatoreStati <= acForzatura.nTreStati; nContatoreStati++) // giro per i valori dei tre casi
                                    {
                                        if ((int)deviceStruct.Value == nContatoreStati) // quale valore ho impostato?
                                        {
                                            dAnswerBits = nContatoreStati + 1;
                                            break;
                                        }
                                    }
                                }
                            }

                            // The value and line chosen above reach the PLC only through this
                            // call.
                            synopticPage2.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
                            break;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Shows the failure text. Nothing from this click has reached the PLC unless the
                // send had already completed.
                MessageBox.Show(ee.Message);
            }

            #endregion
        }

        #endregion

        //******************  FINE FORZATURE ********************************************************
        //**********************************************************************************************

    }
}
