/*
 * Mirrors the pressed or released state of hardware keys, read from the devices of the first
 * synoptic page, onto toggle buttons on this form or on the _Forzature form. Each handler follows
 * the same path. It asks CercaForzatura about its key name, finds the entry with that name in
 * AG_aForzature, requires TestIpc, then scans the devices of synoptics[0] for a notifiable device
 * whose MatrixLine equals the entry's sTag read as an integer. That device's Value is decoded to
 * pressed or released according to nTreStati, and nTipo chooses whether six page copies here or
 * one button on _Forzature are checked. A user whose PasswordLevel is below the device's PassLevel
 * gets a warning box instead. Exceptions are reported once to the system error display and always
 * logged with their stack trace.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using RalneVo.CadLibrary.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using DevComponents.DotNetBar;
using System.Diagnostics;
using System.Drawing.Printing;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Applies the state of the device mapped to the key "btnTastiFunP1R1F5" to that key's
        /// buttons. It takes no arguments and returns nothing, so callers learn of a failure only
        /// through the status display and the debug log written in the catch block. Everything runs
        /// inside one try, so a bad tag, a failed cast or a missing control ends the call at that
        /// point without visiting the remaining devices.
        /// </summary>
        public void btnTastiFunP1R1F5_Pagina_Click()
        {
            try
            {
                // CercaForzatura is consulted first with the key name and 1, sharing btnForcing by
                // reference. When it reports false, the method stops before any device is read, so
                // no button changes.
                if (!CercaForzatura("btnTastiFunP1R1F5", 1, ref btnForcing)) return;
                // Records whether the scan found an entry for this key. Without it, the last entry
                // visited would be used even when its name differs.
                bool bForzatura = false;
                // Gives the variable a value so it is definitely assigned even when AG_aForzature
                // is empty. That placeholder is never used, because bForzatura then stays false.
                stForzatura oForzatura = new stForzatura();

                // Linear scan in list order. If two entries carry the same key name, the break
                // means the first one wins.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // The cast expects every element to be an stForzatura. Any other element type
                    // throws InvalidCastException into the catch block.
                    oForzatura = (stForzatura)AG_aForzature[i];
                    // String equality here is ordinal and case-sensitive, so the stored name must
                    // match exactly.
                    if (oForzatura.sNomeTasto == "btnTastiFunP1R1F5")
                    {
                        bForzatura = true;
                        break;
                    }
                }
                // No entry means the key has no mapping; the method leaves quietly without
                // reporting anything.
                if (!bForzatura) return;

                // TestIpc confirms that synoptics exists and has at least one element, which the
                // index [0] on the next line relies on.
                if (!TestIpc()) return;
                // Only the first synoptic is consulted. If that element is not a SynopticPage, the
                // cast throws into the catch.
                SynopticPage oLinePage = (SynopticPage)_devicesAndMsg.synoptics[0];
                // Devices are visited in collection order until one on the key's line is applied,
                // after which the loop ends.
                foreach (DeviceStruct oDev in oLinePage.digitalSynoptic1.synoptDevices)
                {
                    Device oDBDev = oDev.Device;
                    // Devices that are not Notificable are skipped entirely: they neither update
                    // buttons nor raise the privilege warning.
                    if (oDBDev.Notificable)
                    {
                        // The second operand lets devices on other lines through to the inner line
                        // test, where they are ignored. The net effect matches the sibling
                        // handlers: the warning shows only when the user's level is below
                        // PassLevel and the device is on this key's line. For example, with
                        // PasswordLevel 2, PassLevel 5, MatrixLine 7 and tag "3", the condition is
                        // true through the line mismatch, the inner test fails and nothing
                        // happens.
                        if (oLinePage.synoptic.PasswordLevel >= oDBDev.PassLevel || oDBDev.MatrixLine != Convert.ToInt32(oForzatura.sTag))
                        {
                            if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                            {
                                // Holds the decoded key state, which is always exactly 0
                                // (released) or 1 (pressed) after the branch below.
                                double dValore;
                                // nTreStati chooses which raw value is treated as the exception.
                                // With 0, only the text "1" counts as pressed, so "2" reads as
                                // released. With any other value, only "0" counts as released, so
                                // "2" reads as pressed.
                                if (oForzatura.nTreStati == 0)
                                {
                                    // Value is compared through its string form, so the result
                                    // depends on how it formats: text such as "1.0" or " 1" reads
                                    // as released. A null Value throws into the catch.
                                    if (oDev.Value.ToString() == "1") dValore = 1;
                                    else dValore = 0;
                                }
                                else
                                {
                                    // In this mode "-1", "2" or any text other than exactly "0"
                                    // counts as a press.
                                    if (oDev.Value.ToString() == "0") dValore = 0;
                                    else dValore = 1;
                                }

                                
                                // Because dValore holds only exact 0 or 1, comparing the double
                                // with == is reliable here.
                                if (dValore == 1)//pressione del pulsante
                                {
                                    
                                    // nTipo 0 drives the six page copies of the key on this form.
                                    // Any other value drives the single button of the same name on
                                    // the _Forzature form.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        // All six copies receive the same value so they stay in
                                        // step. Adding a copy means adding a line here and in the
                                        // release branch.
                                        btnTastiFunP1R1F5_Pagina1.Checked = true;
                                        btnTastiFunP1R1F5_Pagina2.Checked = true;
                                        btnTastiFunP1R1F5_Pagina3.Checked = true;
                                        btnTastiFunP1R1F5_Pagina4.Checked = true;
                                        btnTastiFunP1R1F5_Pagina5.Checked = true;
                                        btnTastiFunP1R1F5_Pagina6.Checked = true;
                                    }
                                    else
                                    {
                                        // The null check means that, while _Forzature is not set,
                                        // a press is dropped instead of throwing into the catch.
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R1F5.Checked = true;
                                    }


                                }
                                else if (dValore == 0)//rilascio
                                {
                                    // Since dValore is only ever 0 or 1, this branch always runs
                                    // when the press branch does not. It clears exactly the
                                    // controls the press branch sets.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R1F5_Pagina1.Checked = false;
                                        btnTastiFunP1R1F5_Pagina2.Checked = false;
                                        btnTastiFunP1R1F5_Pagina3.Checked = false;
                                        btnTastiFunP1R1F5_Pagina4.Checked = false;
                                        btnTastiFunP1R1F5_Pagina5.Checked = false;
                                        btnTastiFunP1R1F5_Pagina6.Checked = false;
                                    }
                                    else
                                    {
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R1F5.Checked = false;
                                    }

                                }
                                // Stops after the first device on the key's line that the user may
                                // operate, so a later device on the same MatrixLine never
                                // overrides it.
                                break;
                            }
                        }
                        else
                        {
                            // Shown modally, owned by ParentForm, with texts from the synoptic's
                            // language table: message 6003 for the body and message 0 for the
                            // caption. There is no break here, so each such device on the line
                            // shows its own box, and a permitted device later in the list is still
                            // applied.
                            MessageBox.Show(this.ParentForm, oLinePage.synoptic.synLang.GetMessage(6003),//non hai privilegi sufficienti per utilizzare la periferica...
                                                oLinePage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // SettaErrSys is called only when the status label is blank after trimming and the
                // errorList of modHash[0] on the first synPageList page is empty, so an existing
                // status message is not replaced.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    // SettaErrSys receives the exception message prefixed with "BeamBoard: " and
                    // the second argument 5.
                    if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        SettaErrSys("BeamBoard: " + Err.Message, 5);
                }
                // Logging runs whatever the status checks decided. It uses the method name as
                // source and the message followed by the stack trace as text.
                Funzioni.ScriveDebug("btnTastiFunP1R1F5_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles the key "btnTastiFunP1R2F4" with the same lookup, decode and button update as
        /// btnTastiFunP1R1F5_Pagina_Click. Its privilege test has no line escape, so the line match
        /// is repeated in the else-if below to keep the warning limited to devices on this key's
        /// line.
        /// </summary>
        public void btnTastiFunP1R2F4_Pagina_Click()
        {
            try
            {
                // This name and the one compared in the scan below tie this handler to its own
                // forcing entry, so both strings must change together.
                if (!CercaForzatura("btnTastiFunP1R2F4", 1, ref btnForcing)) return;
                bool bForzatura = false;
                stForzatura oForzatura = new stForzatura();

                // Both a missing entry and an empty list leave bForzatura false, which ends the
                // call quietly.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    oForzatura = (stForzatura)AG_aForzature[i];
                    if (oForzatura.sNomeTasto == "btnTastiFunP1R2F4")
                    {
                        bForzatura = true;
                        break;
                    }
                }
                if (!bForzatura) return;

                // If synoptics is null or empty, the handler returns and every button keeps its
                // previous state.
                if (!TestIpc()) return;
                SynopticPage oLinePage = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct oDev in oLinePage.digitalSynoptic1.synoptDevices)
                {
                    Device oDBDev = oDev.Device;
                    if (oDBDev.Notificable)
                    {
                        // Devices the user may not operate fall to the else-if, whatever their
                        // line.
                        if (oLinePage.synoptic.PasswordLevel >= oDBDev.PassLevel)
                        {
                            // The tag is parsed for each device that passes the level test. Text
                            // that is not an integer throws FormatException.
                            if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                            {
                                double dValore;
                                // For example, a raw value of "5" reads as released when nTreStati
                                // is 0 and as pressed otherwise, while "1" and "0" decode the same
                                // way in both modes.
                                if (oForzatura.nTreStati == 0)
                                {
                                    if (oDev.Value.ToString() == "1") dValore = 1;
                                    else dValore = 0;
                                }
                                else
                                {
                                    if (oDev.Value.ToString() == "0") dValore = 0;
                                    else dValore = 1;
                                }
                                
                                if (dValore == 1)//pressione del pulsante
                                {

                                    // Target selection: 0 updates the six _PaginaN copies on this
                                    // form, and anything else updates only the _Forzature form's
                                    // button.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R2F4_Pagina1.Checked = true;
                                        btnTastiFunP1R2F4_Pagina2.Checked = true;
                                        btnTastiFunP1R2F4_Pagina3.Checked = true;
                                        btnTastiFunP1R2F4_Pagina4.Checked = true;
                                        btnTastiFunP1R2F4_Pagina5.Checked = true;
                                        btnTastiFunP1R2F4_Pagina6.Checked = true;
                                    }
                                    else
                                    {
                                        // With a non-zero nTipo, a press changes nothing until
                                        // _Forzature is set.
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R2F4.Checked = true;
                                    }


                                }
                                else if (dValore == 0)//rilascio
                                {
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R2F4_Pagina1.Checked = false;
                                        btnTastiFunP1R2F4_Pagina2.Checked = false;
                                        btnTastiFunP1R2F4_Pagina3.Checked = false;
                                        btnTastiFunP1R2F4_Pagina4.Checked = false;
                                        btnTastiFunP1R2F4_Pagina5.Checked = false;
                                        btnTastiFunP1R2F4_Pagina6.Checked = false;
                                    }
                                    else
                                    {
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R2F4.Checked = false;
                                    }

                                }
                                // Ends the scan once the first permitted device on the line has
                                // been applied.
                                break;
                            }
                        }
                        else if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                        {
                            // Reached only for a notifiable device on this line whose PassLevel
                            // exceeds the user's level. The scan then continues with the next
                            // device.
                            MessageBox.Show(this.ParentForm, oLinePage.synoptic.synLang.GetMessage(6003),//non hai privilegi sufficienti per utilizzare la periferica...
                                                oLinePage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // The reporting rule matches the other handlers: a blank status label and an empty
                // modHash[0] errorList are both required before SettaErrSys runs.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        SettaErrSys("BeamBoard: " + Err.Message, 5);
                }
                // Logged under this handler's own name, so its entries can be told apart from
                // those of the sibling handlers.
                Funzioni.ScriveDebug("btnTastiFunP1R2F4_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Applies the device state on the matrix line named by the "btnTastiFunP1R1F8" forcing
        /// entry to that key's buttons. Its checks and order match btnTastiFunP1R2F4_Pagina_Click.
        /// </summary>
        public void btnTastiFunP1R1F8_Pagina_Click()
        {
            try
            {
                // A false answer from CercaForzatura ends the call before the forcing list is
                // searched.
                if (!CercaForzatura("btnTastiFunP1R1F8", 1, ref btnForcing)) return;
                bool bForzatura = false;
                stForzatura oForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // Each visited entry overwrites oForzatura, so after the loop it holds the
                    // matching entry only when bForzatura is true.
                    oForzatura = (stForzatura)AG_aForzature[i];
                    if (oForzatura.sNomeTasto == "btnTastiFunP1R1F8")
                    {
                        bForzatura = true;
                        break;
                    }
                }
                if (!bForzatura) return;

                // Guards the synoptics[0] access on the next line against a null or empty
                // collection.
                if (!TestIpc()) return;
                SynopticPage oLinePage = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct oDev in oLinePage.digitalSynoptic1.synoptDevices)
                {
                    // Device carries the configuration fields (Notificable, PassLevel, MatrixLine)
                    // that the tests below read, while oDev.Value carries the live state.
                    Device oDBDev = oDev.Device;
                    if (oDBDev.Notificable)
                    {
                        if (oLinePage.synoptic.PasswordLevel >= oDBDev.PassLevel)
                        {
                            if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                            {
                                double dValore;
                                // When nTreStati is 0, "1" is the only pressed value; otherwise
                                // "0" is the only released value.
                                if (oForzatura.nTreStati == 0)
                                {
                                    if (oDev.Value.ToString() == "1") dValore = 1;
                                    else dValore = 0;
                                }
                                else
                                {
                                    if (oDev.Value.ToString() == "0") dValore = 0;
                                    else dValore = 1;
                                }
                                

                                if (dValore == 1)//pressione del pulsante
                                {

                                    // nTipo decides which set of controls reflects this key.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R1F8_Pagina1.Checked = true;
                                        btnTastiFunP1R1F8_Pagina2.Checked = true;
                                        btnTastiFunP1R1F8_Pagina3.Checked = true;
                                        btnTastiFunP1R1F8_Pagina4.Checked = true;
                                        btnTastiFunP1R1F8_Pagina5.Checked = true;
                                        btnTastiFunP1R1F8_Pagina6.Checked = true;
                                    }
                                    else
                                    {
                                        // Skipped without error while _Forzature is null.
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R1F8.Checked = true;
                                    }


                                }
                                else if (dValore == 0)//rilascio
                                {
                                    // Release clears the same targets that a press sets, chosen
                                    // again by nTipo.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R1F8_Pagina1.Checked = false;
                                        btnTastiFunP1R1F8_Pagina2.Checked = false;
                                        btnTastiFunP1R1F8_Pagina3.Checked = false;
                                        btnTastiFunP1R1F8_Pagina4.Checked = false;
                                        btnTastiFunP1R1F8_Pagina5.Checked = false;
                                        btnTastiFunP1R1F8_Pagina6.Checked = false;
                                    }
                                    else
                                    {
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R1F8.Checked = false;
                                    }

                                }

                                // Only the first permitted device on the line is applied.
                                break;
                            }
                        }
                        else if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                        {
                            // Warns for a device on this line whose PassLevel exceeds
                            // PasswordLevel. The loop continues, so several such devices produce
                            // several boxes.
                            MessageBox.Show(this.ParentForm, oLinePage.synoptic.synLang.GetMessage(6003),//non hai privilegi sufficienti per utilizzare la periferica...
                                                oLinePage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // The status error is raised only when nothing is already shown and the first
                // page's modHash[0] errorList is empty.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        SettaErrSys("BeamBoard: " + Err.Message, 5);
                }
                // The message and stack trace are logged in every case.
                Funzioni.ScriveDebug("btnTastiFunP1R1F8_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Same flow for the key "btnTastiFunP1R4F7": forcing check, entry lookup, IPC check, then
        /// the first permitted notifiable device on the entry's matrix line sets or clears the
        /// key's buttons.
        /// </summary>
        public void btnTastiFunP1R4F7_Pagina_Click()
        {
            try
            {
                // A false result from CercaForzatura leaves every control untouched.
                if (!CercaForzatura("btnTastiFunP1R4F7", 1, ref btnForcing)) return;
                bool bForzatura = false;
                stForzatura oForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    oForzatura = (stForzatura)AG_aForzature[i];
                    // The key name must equal sNomeTasto exactly, including case.
                    if (oForzatura.sNomeTasto == "btnTastiFunP1R4F7")
                    {
                        bForzatura = true;
                        break;
                    }
                }
                if (!bForzatura) return;

                // Without at least one synoptic, there is nothing to read and the method returns.
                if (!TestIpc()) return;
                SynopticPage oLinePage = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct oDev in oLinePage.digitalSynoptic1.synoptDevices)
                {
                    Device oDBDev = oDev.Device;
                    if (oDBDev.Notificable)
                    {
                        // A user level equal to PassLevel is enough, because the test is >=.
                        if (oLinePage.synoptic.PasswordLevel >= oDBDev.PassLevel)
                        {
                            // Example: with sTag "12", only devices whose MatrixLine is 12 are
                            // considered.
                            if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                            {
                                double dValore;
                                // Decodes the raw value to 1 or 0. With nTreStati 0 the default is
                                // release, otherwise the default is press.
                                if (oForzatura.nTreStati == 0)
                                {
                                    if (oDev.Value.ToString() == "1") dValore = 1;
                                    else dValore = 0;
                                }
                                else
                                {
                                    if (oDev.Value.ToString() == "0") dValore = 0;
                                    else dValore = 1;
                                }

                                if (dValore == 1)//pressione del pulsante
                                {

                                    // 0 targets the six _PaginaN copies here, and other values
                                    // target the _Forzature form.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R4F7_Pagina1.Checked = true;
                                        btnTastiFunP1R4F7_Pagina2.Checked = true;
                                        btnTastiFunP1R4F7_Pagina3.Checked = true;
                                        btnTastiFunP1R4F7_Pagina4.Checked = true;
                                        btnTastiFunP1R4F7_Pagina5.Checked = true;
                                        btnTastiFunP1R4F7_Pagina6.Checked = true;
                                    }
                                    else
                                    {
                                        // Null-checked so a missing _Forzature form does not
                                        // throw.
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R4F7.Checked = true;
                                    }


                                }
                                else if (dValore == 0)//rilascio
                                {
                                    // The release branch undoes the press branch on the same
                                    // targets.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R4F7_Pagina1.Checked = false;
                                        btnTastiFunP1R4F7_Pagina2.Checked = false;
                                        btnTastiFunP1R4F7_Pagina3.Checked = false;
                                        btnTastiFunP1R4F7_Pagina4.Checked = false;
                                        btnTastiFunP1R4F7_Pagina5.Checked = false;
                                        btnTastiFunP1R4F7_Pagina6.Checked = false;
                                    }
                                    else
                                    {
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R4F7.Checked = false;
                                    }

                                }

                                // The break keeps later devices on the same line from changing the
                                // result.
                                break;
                            }
                        }
                        else if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                        {
                            // The warning is limited to this key's line by the repeated MatrixLine
                            // test.
                            MessageBox.Show(this.ParentForm, oLinePage.synoptic.synLang.GetMessage(6003),//non hai privilegi sufficienti per utilizzare la periferica...
                                                oLinePage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // A blank status label is required before SettaErrSys may run.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        SettaErrSys("BeamBoard: " + Err.Message, 5);
                }
                // The log source is this method's name.
                Funzioni.ScriveDebug("btnTastiFunP1R4F7_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Handles the key "btnTastiFunP1R4F6" like the other handlers. The one difference is in
        /// the catch block, which also shows the exception text in a message box.
        /// </summary>
        public void btnTastiFunP1R4F6_Pagina_Click()
        {
            try
            {
                // CercaForzatura is checked first, with btnForcing passed by reference.
                if (!CercaForzatura("btnTastiFunP1R4F6", 1, ref btnForcing)) return;
                bool bForzatura = false;
                stForzatura oForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    oForzatura = (stForzatura)AG_aForzature[i];
                    // The first exact match for "btnTastiFunP1R4F6" is used.
                    if (oForzatura.sNomeTasto == "btnTastiFunP1R4F6")
                    {
                        bForzatura = true;
                        break;
                    }
                }
                if (!bForzatura) return;

                // Returns quietly when no synoptic is available.
                if (!TestIpc()) return;
                SynopticPage oLinePage = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct oDev in oLinePage.digitalSynoptic1.synoptDevices)
                {
                    Device oDBDev = oDev.Device;
                    if (oDBDev.Notificable)
                    {
                        // Devices above the user's level go to the else-if warning instead.
                        if (oLinePage.synoptic.PasswordLevel >= oDBDev.PassLevel)
                        {
                            // A sTag that cannot be parsed as an integer throws here and reaches
                            // the catch, which in this handler shows a box.
                            if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                            {
                                double dValore;
                                // Raw values other than "0" and "1" decode differently depending
                                // on nTreStati.
                                if (oForzatura.nTreStati == 0)
                                {
                                    if (oDev.Value.ToString() == "1") dValore = 1;
                                    else dValore = 0;
                                }
                                else
                                {
                                    if (oDev.Value.ToString() == "0") dValore = 0;
                                    else dValore = 1;
                                }

                                if (dValore == 1)//pressione del pulsante
                                {

                                    // nTipo chooses between the six local copies and the
                                    // _Forzature button.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R4F6_Pagina1.Checked = true;
                                        btnTastiFunP1R4F6_Pagina2.Checked = true;
                                        btnTastiFunP1R4F6_Pagina3.Checked = true;
                                        btnTastiFunP1R4F6_Pagina4.Checked = true;
                                        btnTastiFunP1R4F6_Pagina5.Checked = true;
                                        btnTastiFunP1R4F6_Pagina6.Checked = true;
                                    }
                                    else
                                    {
                                        // Dropped while _Forzature is null.
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R4F6.Checked = true;
                                    }


                                }
                                else if (dValore == 0)//rilascio
                                {
                                    // Clears the controls the press branch would have set.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R4F6_Pagina1.Checked = false;
                                        btnTastiFunP1R4F6_Pagina2.Checked = false;
                                        btnTastiFunP1R4F6_Pagina3.Checked = false;
                                        btnTastiFunP1R4F6_Pagina4.Checked = false;
                                        btnTastiFunP1R4F6_Pagina5.Checked = false;
                                        btnTastiFunP1R4F6_Pagina6.Checked = false;
                                    }
                                    else
                                    {
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R4F6.Checked = false;
                                    }

                                }

                                // Leaves the device loop after the first permitted device on the
                                // line.
                                break;
                            }
                        }
                        else if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                        {
                            // One warning per notifiable device on this line that the user lacks
                            // the level for.
                            MessageBox.Show(this.ParentForm, oLinePage.synoptic.synLang.GetMessage(6003),//non hai privilegi sufficienti per utilizzare la periferica...
                                                oLinePage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // This box has no owner and blocks until dismissed, so the status update and the
                // debug log below are written only after the user closes it.
                MessageBox.Show(Err.Message);
                // Afterwards the same reporting rule applies as in the other handlers.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        SettaErrSys("BeamBoard: " + Err.Message, 5);
                }
                // The exception is logged with its stack trace under this handler's name.
                Funzioni.ScriveDebug("btnTastiFunP1R4F6_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Same flow for the key "btnTastiFunP1R2F6", with a plain privilege test and the line
        /// match repeated in the else-if.
        /// </summary>
        public void btnTastiFunP1R2F6_Pagina_Click()
        {
            try
            {
                // A false answer here ends the call before any lookup.
                if (!CercaForzatura("btnTastiFunP1R2F6", 1, ref btnForcing)) return;
                bool bForzatura = false;
                stForzatura oForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    oForzatura = (stForzatura)AG_aForzature[i];
                    // The matching entry supplies sTag, nTreStati and nTipo for the rest of the
                    // method.
                    if (oForzatura.sNomeTasto == "btnTastiFunP1R2F6")
                    {
                        bForzatura = true;
                        break;
                    }
                }
                if (!bForzatura) return;

                // Protects the synoptics[0] index below.
                if (!TestIpc()) return;
                SynopticPage oLinePage = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct oDev in oLinePage.digitalSynoptic1.synoptDevices)
                {
                    Device oDBDev = oDev.Device;
                    if (oDBDev.Notificable)
                    {
                        // A user level equal to or above PassLevel lets the device update buttons.
                        if (oLinePage.synoptic.PasswordLevel >= oDBDev.PassLevel)
                        {
                            // The device must sit on the entry's matrix line to affect this key.
                            if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                            {
                                double dValore;
                                // With nTreStati 0 only "1" presses; otherwise only "0" releases.
                                if (oForzatura.nTreStati == 0)
                                {
                                    if (oDev.Value.ToString() == "1") dValore = 1;
                                    else dValore = 0;
                                }
                                else
                                {
                                    if (oDev.Value.ToString() == "0") dValore = 0;
                                    else dValore = 1;
                                }

                                if (dValore == 1)//pressione del pulsante
                                {

                                    // 0 updates the six local copies, and other values update the
                                    // _Forzature form.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R2F6_Pagina1.Checked = true;
                                        btnTastiFunP1R2F6_Pagina2.Checked = true;
                                        btnTastiFunP1R2F6_Pagina3.Checked = true;
                                        btnTastiFunP1R2F6_Pagina4.Checked = true;
                                        btnTastiFunP1R2F6_Pagina5.Checked = true;
                                        btnTastiFunP1R2F6_Pagina6.Checked = true;
                                    }
                                    else
                                    {
                                        // Ignored while _Forzature is null.
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R2F6.Checked = true;
                                    }


                                }
                                else if (dValore == 0)//rilascio
                                {
                                    // The same target choice applies on release.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R2F6_Pagina1.Checked = false;
                                        btnTastiFunP1R2F6_Pagina2.Checked = false;
                                        btnTastiFunP1R2F6_Pagina3.Checked = false;
                                        btnTastiFunP1R2F6_Pagina4.Checked = false;
                                        btnTastiFunP1R2F6_Pagina5.Checked = false;
                                        btnTastiFunP1R2F6_Pagina6.Checked = false;
                                    }
                                    else
                                    {
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R2F6.Checked = false;
                                    }

                                }

                                // The first permitted device on the line decides the state.
                                break;
                            }
                        }
                        else if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                        {
                            // Repeated for each device on this line that the user may not operate.
                            MessageBox.Show(this.ParentForm, oLinePage.synoptic.synLang.GetMessage(6003),//non hai privilegi sufficienti per utilizzare la periferica...
                                                oLinePage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // SettaErrSys runs only when the status label and the modHash[0] errorList are
                // both empty.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        SettaErrSys("BeamBoard: " + Err.Message, 5);
                }
                // Logged regardless of the status checks.
                Funzioni.ScriveDebug("btnTastiFunP1R2F6_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Same flow for the key "btnTastiFunP1R3F4"; the first permitted notifiable device on the
        /// entry's matrix line sets or clears its buttons.
        /// </summary>
        public void btnTastiFunP1R3F4_Pagina_Click()
        {
            try
            {
                // CercaForzatura must approve the key before anything else happens.
                if (!CercaForzatura("btnTastiFunP1R3F4", 1, ref btnForcing)) return;
                bool bForzatura = false;
                stForzatura oForzatura = new stForzatura();

                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    oForzatura = (stForzatura)AG_aForzature[i];
                    // The match is exact and case-sensitive on sNomeTasto.
                    if (oForzatura.sNomeTasto == "btnTastiFunP1R3F4")
                    {
                        bForzatura = true;
                        break;
                    }
                }
                if (!bForzatura) return;

                // A missing or empty synoptics collection ends the call quietly.
                if (!TestIpc()) return;
                SynopticPage oLinePage = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (DeviceStruct oDev in oLinePage.digitalSynoptic1.synoptDevices)
                {
                    Device oDBDev = oDev.Device;
                    if (oDBDev.Notificable)
                    {
                        // Privilege is judged per device against the synoptic's current
                        // PasswordLevel.
                        if (oLinePage.synoptic.PasswordLevel >= oDBDev.PassLevel)
                        {
                            // Convert.ToInt32 on the tag throws for text that is not an integer,
                            // and a null tag becomes 0.
                            if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                            {
                                double dValore;
                                // Values other than "0" and "1" count as released when nTreStati
                                // is 0 and as pressed otherwise.
                                if (oForzatura.nTreStati == 0)
                                {
                                    if (oDev.Value.ToString() == "1") dValore = 1;
                                    else dValore = 0;
                                }
                                else
                                {
                                    if (oDev.Value.ToString() == "0") dValore = 0;
                                    else dValore = 1;
                                }

                                if (dValore == 1)//pressione del pulsante
                                {

                                    // Local page copies when nTipo is 0, and the _Forzature button
                                    // otherwise.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R3F4_Pagina1.Checked = true;
                                        btnTastiFunP1R3F4_Pagina2.Checked = true;
                                        btnTastiFunP1R3F4_Pagina3.Checked = true;
                                        btnTastiFunP1R3F4_Pagina4.Checked = true;
                                        btnTastiFunP1R3F4_Pagina5.Checked = true;
                                        btnTastiFunP1R3F4_Pagina6.Checked = true;
                                    }
                                    else
                                    {
                                        // A null _Forzature makes the press a no-op.
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R3F4.Checked = true;
                                    }


                                }
                                else if (dValore == 0)//rilascio
                                {
                                    // Release mirrors press on the same controls.
                                    if (oForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R3F4_Pagina1.Checked = false;
                                        btnTastiFunP1R3F4_Pagina2.Checked = false;
                                        btnTastiFunP1R3F4_Pagina3.Checked = false;
                                        btnTastiFunP1R3F4_Pagina4.Checked = false;
                                        btnTastiFunP1R3F4_Pagina5.Checked = false;
                                        btnTastiFunP1R3F4_Pagina6.Checked = false;
                                    }
                                    else
                                    {
                                        if (_Forzature != null) _Forzature.btnTastiFunP1R3F4.Checked = false;
                                    }

                                }

                                // Ends the scan after the first applied device.
                                break;
                            }
                        }
                        else if (oDBDev.MatrixLine == Convert.ToInt32(oForzatura.sTag))
                        {
                            // The warning is shown without stopping the scan.
                            MessageBox.Show(this.ParentForm, oLinePage.synoptic.synLang.GetMessage(6003),//non hai privilegi sufficienti per utilizzare la periferica...
                                                oLinePage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // The status error is raised only when no message is already displayed and no
                // module error is pending.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        SettaErrSys("BeamBoard: " + Err.Message, 5);
                }
                // Message and stack trace are logged under this handler's name.
                Funzioni.ScriveDebug("btnTastiFunP1R3F4_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Reports whether synoptics can be indexed at [0]: false when _devicesAndMsg or its
        /// synoptics collection is null or the collection is empty, and true otherwise. It checks
        /// only presence, not element type, so a caller's cast to SynopticPage can still throw.
        /// </summary>
        public bool TestIpc()
        {
            try
            {
                // The checks run in order, and each relies on the one before it having found a
                // non-null object.
                if (_devicesAndMsg == null) return false;
                if (_devicesAndMsg.synoptics == null) return false;
                // A collection with zero elements fails here, so callers never index an empty
                // collection.
                if (_devicesAndMsg.synoptics.Count <= 0) return false;
                return true;
            }
            catch (Exception eErr)
            {
                // Any exception from these property reads is logged under "BeamMainForm" with a
                // "TestIpc-" prefix and turned into false, so callers simply return.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "TestIpc-" + eErr.Message.ToString() + eErr.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
                return false;
            }
        }

    }
}
