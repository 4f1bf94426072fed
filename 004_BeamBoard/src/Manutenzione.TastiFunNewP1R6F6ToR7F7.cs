/*
 * Lets the maintenance panel force single machine devices from nine buttons whose click handlers
 * all follow the same path. Each handler first refuses to act while the password manager reports
 * level 0. It then looks up its own entry in the main form's forcing list by button name, to learn
 * whether the device toggles between two states or cycles through three. Next it walks the devices
 * of the first synoptic page and picks the notificable device whose matrix line equals the Tag of
 * its paired btnTastiMan control and whose level the synoptic password allows. It computes the
 * next value from that device's current one and sends it over the synoptic's ipc link, while
 * warnings use localized texts 6003 and 0 and any exception ends in a plain message box.
 */
using System;
using System.Windows.Forms;
using RalneVo.CadLibrary.v2;
using RalneVo.DigitalSynoptic.v2;
using System.Security.Cryptography;

namespace BeamBoard
{
	public partial class Manutenzione : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Handles the click for forcing entry "btnTastiFunNewP1R6F6" and for the device whose
        /// matrix line is stored in btnTastiManR6C6.Tag. At most one value is sent per click. When
        /// no device qualifies, nothing is sent, and the operator sees only the warnings raised
        /// inside the loop, if any.
        /// </summary>
        public void btnTastiFunNewP1R6F6_Click(System.Object sender, System.EventArgs e)
        {
             // Everything runs inside this try, including the casts of list items and the parsing
             // of the Tag. A failing cast, a missing synoptic page or a non-numeric Tag therefore
             // ends in the catch instead of escaping the event handler.
             try
             {
                 #region CONTROLLO PASSWORD

                 // Level 0 blocks every forcing before any lookup is made. When BeamMainForm1 is
                 // null this test is false and execution goes on; the first access to
                 // BeamMainForm1 below then throws, and the catch shows that exception's text.
                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     // The warning texts come from the first synoptic page's language table:
                     // message 6003 is the body and message 0 the caption.
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     // Passing ParentForm as owner keeps the dialog modal over the form that hosts
                     // the panel.
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    // Starts as a fresh instance, so that when AG_aForzature is empty, nTreStati
                    // keeps the value it got at construction.
                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    // Linear search by button name, done once per click before the device loop. On
                    // a match the loop stops with that entry in ForzaturaStruc. With no match the
                    // variable is set back to the default after the loop, so the mode is the
                    // two-state toggle.
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R6F6"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R6F6") ForzaturaStruc = new BeamMainForm.stForzatura();
                    // Only the first synoptic page is searched for the device, and the cast throws
                    // if that item is not a SynopticPage.
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR6C6.Tag)))
                        {
                            double evUrgentInProduction;
                            // nTreStati 0 means a two-state toggle: a current "1" gives 0 and
                            // anything else gives 1. A device reading "0" is thus forced to 1, and
                            // forced back to 0 on the next click.
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                // Any nonzero nTreStati selects the three-step cycle from 0 to 1
                                // to 2 and back to 0; a current "0" gives 1 here.
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                // Every other text, such as "2", closes the cycle by sending 0.
                                // The test is on the text of Value, so only readings that print
                                // exactly "0" or "1" take the earlier branches.
                                evUrgentInProduction = 0;
                            }

                            // The value is sent as a double addressed by the matrix line. The
                            // return ends the loop, so only the first qualifying device is forced.
                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            return;

                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR6C6.Tag))
                        {
                            // This branch fires for a notificable device on this button's matrix
                            // line whose PassLevel is above the synoptic's level, and the loop
                            // continues afterwards.
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 // Shows the raw exception text with no owner window, caption or localized
                 // wording, and the handler then ends.
                 MessageBox.Show(ex.Message);
             }

        }
        
        /// <summary>
        /// Same flow as the R6F6 handler, keyed by "btnTastiFunNewP1R6F7" in the forcing list and
        /// by btnTastiManR6C7.Tag for the matrix line. The nine handlers differ only in these two
        /// keys, so a change to the logic has to be repeated in each of them.
        /// </summary>
        public void btnTastiFunNewP1R6F7_Click(System.Object sender, System.EventArgs e)
        {
             try
             {
                 #region CONTROLLO PASSWORD

                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    // The name must match sNomeTasto exactly, case included, since == on strings
                    // compares ordinally. An entry stored under another spelling is never matched,
                    // and the default entry then sets the mode.
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R6F7"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R6F7") ForzaturaStruc = new BeamMainForm.stForzatura();
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        // btnTastiManR6C7.Tag alone picks the device. Two buttons whose Tags hold
                        // the same number would therefore drive the same device.
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR6C7.Tag)))
                        {
                            double evUrgentInProduction;
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                evUrgentInProduction = 0;
                            }

                            // Example in three-state mode: a device reading "1" receives 2 here,
                            // and the next click, now reading "2", sends 0.
                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            return;

                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR6C7.Tag))
                        {
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 MessageBox.Show(ex.Message);
             }

        }

        /// <summary>
        /// Forces the device on the matrix line held in btnTastiManR7C1.Tag, using the forcing
        /// entry named "btnTastiFunNewP1R7F1".
        /// </summary>
        public void btnTastiFunNewP1R7F1_Click(System.Object sender, System.EventArgs e)
        {
             try
             {
                 #region CONTROLLO PASSWORD

                 // The password manager's CurrentPasswordLevel gates the whole handler, while the
                 // per-device test below uses the synoptic's own PasswordLevel. A value is sent
                 // only when both allow it.
                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    // Count is read on every pass, and each item is cast to stForzatura, so an
                    // item of any other type throws into the catch.
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R7F1"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R7F1") ForzaturaStruc = new BeamMainForm.stForzatura();
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C1.Tag)))
                        {
                            double evUrgentInProduction;
                            // Example in two-state mode: a reading of "1" sends 0, while a reading
                            // of "0" or any other text sends 1.
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                evUrgentInProduction = 0;
                            }

                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            // Returning here also skips any warnings that devices later in the
                            // list would have raised.
                            return;
                           
                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C1.Tag))
                        {
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 MessageBox.Show(ex.Message);
             }

        }

        /// <summary>
        /// Forces the device on the matrix line held in btnTastiManR7C2.Tag, using the forcing
        /// entry named "btnTastiFunNewP1R7F2".
        /// </summary>
        public void btnTastiFunNewP1R7F2_Click(System.Object sender, System.EventArgs e)
        {
             try
             {
                 #region CONTROLLO PASSWORD

                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     // The body is the same 6003 text that the per-device level check below uses.
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R7F2"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R7F2") ForzaturaStruc = new BeamMainForm.stForzatura();
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    // Devices are visited in the order synoptDevices yields them. That order
                    // decides which device receives the value when several match, and which
                    // warnings appear before the send.
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        // PassLevel equal to PasswordLevel is accepted, because the test is >= and
                        // not >.
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C2.Tag)))
                        {
                            double evUrgentInProduction;
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                evUrgentInProduction = 0;
                            }

                            // The value sent depends only on the current reading held in
                            // device.Value at the moment of the click, not on what earlier clicks
                            // sent.
                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            return;
                           
                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C2.Tag))
                        {
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 MessageBox.Show(ex.Message);
             }

        }

        /// <summary>
        /// Forces the device on the matrix line held in btnTastiManR7C3.Tag, using the forcing
        /// entry named "btnTastiFunNewP1R7F3".
        /// </summary>
        public void btnTastiFunNewP1R7F3_Click(System.Object sender, System.EventArgs e)
        {
             try
             {
                 #region CONTROLLO PASSWORD

                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    // Only sNomeTasto is compared. When the list holds two entries with this name,
                    // the first one wins.
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R7F3"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R7F3") ForzaturaStruc = new BeamMainForm.stForzatura();
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        // A device on the right matrix line whose PassLevel is too high fails this
                        // test and falls to the warning branch below, so it receives no value.
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C3.Tag)))
                        {
                            double evUrgentInProduction;
                            // Only zero counts as two-state; any other value, such as 2 or -1,
                            // selects the three-step cycle.
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                evUrgentInProduction = 0;
                            }

                            // evUrgentInProduction is assigned on every branch above, so the send
                            // always carries one of 0, 1 or 2.
                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            return;

                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C3.Tag))
                        {
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 MessageBox.Show(ex.Message);
             }

        }

        /// <summary>
        /// Forces the device on the matrix line held in btnTastiManR7C4.Tag, using the forcing
        /// entry named "btnTastiFunNewP1R7F4".
        /// </summary>
        public void btnTastiFunNewP1R7F4_Click(System.Object sender, System.EventArgs e)
        {
             try
             {
                 #region CONTROLLO PASSWORD

                 // The check runs before the forcing list is read, so a refused click leaves
                 // everything untouched.
                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R7F4"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R7F4") ForzaturaStruc = new BeamMainForm.stForzatura();
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        // The Tag is converted again for each device that passes the first two
                        // tests. Its value does not change during the loop, so each conversion
                        // gives the same number.
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C4.Tag)))
                        {
                            double evUrgentInProduction;
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                evUrgentInProduction = 0;
                            }

                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            return;

                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C4.Tag))
                        {
                            // The warning is shown inside the loop, and each dialog blocks until
                            // the operator confirms before the next device is tested.
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 MessageBox.Show(ex.Message);
             }

        }

        /// <summary>
        /// Forces the device on the matrix line held in btnTastiManR7C5.Tag, using the forcing
        /// entry named "btnTastiFunNewP1R7F5".
        /// </summary>
        public void btnTastiFunNewP1R7F5_Click(System.Object sender, System.EventArgs e)
        {
             try
             {
                 #region CONTROLLO PASSWORD

                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    // When the list is empty the loop body never runs, and the fresh instance from
                    // above decides the mode.
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R7F5"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R7F5") ForzaturaStruc = new BeamMainForm.stForzatura();
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        // Devices that are not notificable are skipped entirely, with neither a
                        // send nor a warning, whatever their matrix line.
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C5.Tag)))
                        {
                            double evUrgentInProduction;
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                evUrgentInProduction = 0;
                            }

                            // Example: with nTreStati 1 and a reading of "0", this line sends 1 to
                            // the matrix line taken from btnTastiManR7C5.Tag.
                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            return;

                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C5.Tag))
                        {
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 MessageBox.Show(ex.Message);
             }

        }

        /// <summary>
        /// Forces the device on the matrix line held in btnTastiManR7C6.Tag, using the forcing
        /// entry named "btnTastiFunNewP1R7F6".
        /// </summary>
        public void btnTastiFunNewP1R7F6_Click(System.Object sender, System.EventArgs e)
        {
             try
             {
                 #region CONTROLLO PASSWORD

                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    // The forcing entry is resolved once per click, before the device loop, and is
                    // read only for its nTreStati value.
                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R7F6"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R7F6") ForzaturaStruc = new BeamMainForm.stForzatura();
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C6.Tag)))
                        {
                            double evUrgentInProduction;
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                evUrgentInProduction = 0;
                            }

                            // After a successful send the handler returns from inside the try, so
                            // no message of any kind follows.
                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            return;

                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C6.Tag))
                        {
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 MessageBox.Show(ex.Message);
             }

        }

        /// <summary>
        /// Forces the device on the matrix line held in btnTastiManR7C7.Tag, using the forcing
        /// entry named "btnTastiFunNewP1R7F7".
        /// </summary>
        public void btnTastiFunNewP1R7F7_Click(System.Object sender, System.EventArgs e)
        {
             try
             {
                 #region CONTROLLO PASSWORD

                 // A level above 0 passes here. Whether the device may actually be forced is
                 // decided later by the synoptic's PasswordLevel.
                 if ((BeamMainForm1 != null && BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
                 {
                     SynopticPage Pagina = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                     MessageBox.Show(this.ParentForm, Pagina.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Pagina.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                     return;
                 }	

             #endregion                 

                    BeamMainForm.stForzatura ForzaturaStruc = new BeamMainForm.stForzatura();
                    for (int i = 0; (i < BeamMainForm1.AG_aForzature.Count); i++)
                    {
                        ForzaturaStruc = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
                        if ((ForzaturaStruc.sNomeTasto == "btnTastiFunNewP1R7F7"))
                        {
                            break;
                        }
                    }
                    if (ForzaturaStruc.sNomeTasto != "btnTastiFunNewP1R7F7") ForzaturaStruc = new BeamMainForm.stForzatura();
                    SynopticPage Sinottico = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                    foreach (DeviceStruct device in Sinottico.digitalSynoptic1.synoptDevices)
                    {
                        RalneVo.DBConf.v2.Device dvc = device.Device;

                        #region CONTROLLO LIVELLO PWD
                        // A device meeting all three tests is forced, even if warnings for other
                        // devices on its line were already shown during this click.
                        if (dvc.Notificable && (Sinottico.synoptic.PasswordLevel >= dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C7.Tag)))
                        {
                            double evUrgentInProduction;
                            if ((ForzaturaStruc.nTreStati == 0))
                            {
                                if ((device.Value.ToString() == "1"))
                                {
                                    evUrgentInProduction = 0;
                                }
                                else
                                {
                                    evUrgentInProduction = 1;
                                }
                            }
                            else if ((device.Value.ToString() == "0"))
                            {
                                evUrgentInProduction = 1;
                            }
                            else if ((device.Value.ToString() == "1"))
                            {
                                evUrgentInProduction = 2;
                            }
                            else
                            {
                                evUrgentInProduction = 0;
                            }

                            // The send is the only change this handler makes to the machine;
                            // everything before it only reads the form, the list and the device
                            // readings.
                            Sinottico.mod.ipc.SendDeviceValue(dvc.MatrixLine, evUrgentInProduction);
                            return;

                        }
                        else if (dvc.Notificable && Sinottico.synoptic.PasswordLevel < dvc.PassLevel && dvc.MatrixLine == Convert.ToInt32(this.btnTastiManR7C7.Tag))
                        {
                            MessageBox.Show(this.ParentForm, Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), Sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        #endregion
                    }
             }
             catch (System.Exception ex)
             {
                 // The catch covers failures from the lookups, the casts, the Tag parsing and the
                 // send alike, and reports all of them the same way.
                 MessageBox.Show(ex.Message);
             }

        }

	}
}
