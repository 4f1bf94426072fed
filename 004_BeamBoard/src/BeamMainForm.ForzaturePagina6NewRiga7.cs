/*
 * Click handlers for forcing buttons, each of which moves one controller output to the next value
 * in its cycle. Every handler takes the same path. CercaForzatura resolves the button's setup into
 * the shared btnForcing field. The stForzatura entry with the same button name is then taken from
 * AG_aForzature, and TestIpc gates on the controller link. Next, the device list of the first
 * synoptic page is scanned for the device whose MatrixLine equals the number held in
 * btnForcing.Tag. Its next value comes from its current value and the entry's nTreStati, and is
 * sent with SendDeviceValue. Order matters: btnForcing.Tag is only meaningful after CercaForzatura
 * has run, and stF must be picked before the value is computed.
 */
using DevComponents.DotNetBar;
using System;
using System.Windows.Forms;
using RalneVo.DBConf.v2;

namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm
    {
        /// <summary>
        /// Forces the output tied to button P1R6F6, group 1. The handler goes on past
        /// CercaForzatura only when it returns true. The literal name passed to it must also match
        /// an sNomeTasto in AG_aForzature; otherwise the state count used below comes from another
        /// entry. The sender argument is never read, so the button is identified only by these
        /// literals.
        /// </summary>
        private void btnTastiFunNewP1R6F6_Pagina6_Click(object sender, EventArgs e)
        {
            // Every step below runs inside this try: the lookups, the casts, Convert.ToInt32 on
            // the tag and the send. A failure anywhere ends the click with a message box, and
            // nothing is sent unless SendDeviceValue itself was reached.
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R6F6", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // Linear search by button name. If no entry carries this name, stF is set back to
                // the default instance after the loop.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // Entries are stored untyped and cast one at a time. An item of another type
                    // makes the cast throw, which the catch below reports.
                    stF = (stForzatura) AG_aForzature[i];
                    // The search stops at the first match, so when two entries share this name,
                    // the earlier one supplies nTreStati.
                    if (stF.sNomeTasto == "btnTastiFunNewP1R6F6") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R6F6") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                // Only synoptics[0] is searched, so devices on other synoptic pages are never
                // forced from here. The scan follows list order and stops at the first device that
                // passes every test and matches the tag.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    // The Device carries the addressing and access data (MatrixLine, PassLevel,
                    // Notificable), while the current value is read from the DeviceStruct p.
                    Device dLAM = p.Device;
                    // Devices that are not Notificable are skipped silently, with no warning, even
                    // when their MatrixLine equals the tag.
                    if (dLAM.Notificable)
                    {
                        // Access rule: the operator's PasswordLevel must be at least the device's
                        // PassLevel. For example, level 2 may force a PassLevel 1 or 2 device but
                        // not a PassLevel 3 one. This test runs before the tag match, so the else
                        // branch matches the tag itself and warns only for the linked device.
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            // dForce starts at 0. It is also what gets sent when the stepping
                            // branch finds no k equal to the current value, for example a negative
                            // one.
                            double dForce = 0;
                            // An nTreStati of 0 selects a plain on/off toggle, and any other value
                            // selects the stepping branch. The toggle compares text, so only a
                            // value whose ToString is "1" is switched off. A current 0 or 2 both
                            // give 1.
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // Values above the bound wrap to 0. With nTreStati = 2, successive
                                // presses send 0→1→2→3→0: a current 2 still passes this test and
                                // steps to 3, and only 3 exceeds the bound. The cycle therefore
                                // spans nTreStati + 2 values.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    // The loop looks for the k equal to the current value and
                                    // sends its successor. For values from 0 to nTreStati, this
                                    // gives the same result as adding 1.
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            // Example: with nTreStati = 4 and a current value of
                                            // 3, the loop stops at k = 3 and dForce becomes 4.
                                            dForce = k + 1;
                                            // Leaving at the match keeps k + 1 as the value sent.
                                            // Because values are unique, later k could not match
                                            // anyway.
                                            break;
                                        }
                                    }
                                }
                            }
                            // MatrixLine serves both as the key compared with the tag and as the
                            // address handed to SendDeviceValue, so the forced line is always the
                            // one named in the tag.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            // One press forces exactly one device: the scan ends here, and later
                            // devices with the same MatrixLine are left alone.
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                // Only the exception text is shown, without type or stack. Nothing is rethrown, so
                // the form stays usable and the next press starts again from CercaForzatura.
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R6F7 in group 1, using the same sequence of lookup,
        /// link test, device scan and send. The name literal appears twice and both copies must be
        /// kept equal when the button is renamed.
        /// </summary>
        private void btnTastiFunNewP1R6F7_Pagina6_Click(object sender, EventArgs e)
        {
            // An empty tag stops the click before the device scan. Past that point, the tag is
            // converted to an int for each permitted device, so a non-numeric tag raises a
            // FormatException that this try reports.
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R6F7", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // Each click scans AG_aForzature again, so changes made to that list after
                // start-up are seen on the next press.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunNewP1R6F7") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R6F7") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                // A device must pass three filters in order before it is forced: Notificable, a
                // sufficient password level, and a MatrixLine equal to the tag.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        // When the level is too low, the warning text comes from synLang message
                        // 6003 and the caption from message 0, so both follow the synoptic's
                        // language setting.
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            // Two-state case traced: a current 1 sends 0 and a current 0 sends 1.
                            // Pressing twice therefore returns the output to where it started.
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // With nTreStati = 1, presses cycle 0→1→2→0: 2 is still within the
                                // bound and steps to 2 + 1 = 3? No, the bound check fails only
                                // above 1, so a current 2 sends 0, while a current 1 sends 2.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The value goes out as a double even though every computed value is a
                            // whole number between 0 and nTreStati + 1.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                // The box shows no owner form and no caption, unlike the access warning above.
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R7F1 in group 1. Apart from the name literal, its
        /// body matches the other group 1 handlers.
        /// </summary>
        private void btnTastiFunNewP1R7F1_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R7F1", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // The entry is looked up by the same literal as in the CercaForzatura call. A typo
                // in either copy fails differently: an early return in one case, the wrong
                // nTreStati in the other.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunNewP1R7F1") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R7F1") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                // If the list holds no device with the tagged MatrixLine, the loop simply finishes
                // and nothing is sent, with no message to the operator.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        // The operator's level is read from sPag.synoptic on every pass, so a
                        // login change takes effect on the next click without reopening the form.
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // With nTreStati = 3, presses send 0→1→2→3→4→0. A current 5, for
                                // example one set elsewhere, also falls into this branch and sends
                                // 0.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // This is the only write to the controller in the handler. Every
                            // earlier failure returns or throws before it.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                // Because the send is the last statement before the break, an error reported here
                // means no value reached SendDeviceValue, unless SendDeviceValue itself threw.
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R7F2 in group 1. The group number passed to
        /// CercaForzatura selects which set of buttons the lookup searches.
        /// </summary>
        private void btnTastiFunNewP1R7F2_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R7F2", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // stF is reassigned on every pass until the match, so after the loop it reflects
                // either the matching entry or the final one examined.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunNewP1R7F2") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R7F2") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                // Iteration follows the order of synoptDevices, which decides which device wins
                // when several share a MatrixLine.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        // A device that fails the level test triggers the warning but does not
                        // stop the scan. A permitted device further on can still be forced in the
                        // same click.
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            // The toggle ignores nTreStati entirely. Only the text of the current
                            // value decides between 0 and 1.
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // Example: nTreStati = 2 with a current 7 sends 0, restarting the
                                // cycle from its first value.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The device's MatrixLine is sent rather than the converted tag, but
                            // the two are equal at this point because of the continue above.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R7F3 in group 1. It needs btnForcing to be set by
        /// CercaForzatura, because the tag read afterwards comes from that shared field.
        /// </summary>
        private void btnTastiFunNewP1R7F3_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R7F3", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // The list is read but never modified here, so repeated clicks leave AG_aForzature
                // as it was.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunNewP1R7F3") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R7F3") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    // Notificable is the first filter, so neither the level warning nor the tag
                    // conversion runs for devices without it.
                    if (dLAM.Notificable)
                    {
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // Stepping example: nTreStati = 5 with a current 0 sends 1, and
                                // six more presses walk it through 2, 3, 4, 5, 6 and back to 0.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Sending blocks the UI thread for as long as SendDeviceValue takes,
                            // since the handler runs on the click event.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R7F4 in group 1. TestIpc is called before the device
        /// scan, so a lost controller link ends the click before any value is computed.
        /// </summary>
        private void btnTastiFunNewP1R7F4_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R7F4", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // Finding the entry before the link test means the search runs even when TestIpc
                // later cancels the click.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunNewP1R7F4") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R7F4") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                // The cast of synoptics[0] to SynopticPage throws if the first synoptic is of
                // another type or the collection is empty. That case is reported by the catch.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        // Equal levels are allowed: an operator at level 3 may force a PassLevel 3
                        // device.
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // The comparison uses the value cast to int, while the two-state
                                // branch compares its text. The two branches read the same value
                                // in different ways.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // After this call the handler leaves the loop and returns without
                            // refreshing anything itself, so the new value appears on screen only
                            // through the synoptic's own update.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R7F5 in group 1, through the same sequence as its
        /// neighbours.
        /// </summary>
        private void btnTastiFunNewP1R7F5_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R7F5", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // If two buttons share this name in AG_aForzature, the earlier one's nTreStati
                // applies here, and the later one is never used.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunNewP1R7F5") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R7F5") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                // Tag conversion happens inside the loop, after the level test, so an unreadable
                // tag is only detected once a permitted notificable device is reached.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            // Two-state example: a current 1 sends 0. Any other current value,
                            // including 5, sends 1.
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            // Example: nTreStati = 1 and a current 0 give k = 0
                                            // and dForce = 1.
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The matched device gets the computed value, and the break below
                            // keeps any other device from being sent one in the same press.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R7F6 in group 1, the same flow keyed by its own
        /// literal.
        /// </summary>
        private void btnTastiFunNewP1R7F6_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R7F6", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // Names are compared with ordinal ==, so the case and spelling in sNomeTasto must
                // match the literal exactly.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunNewP1R7F6") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R7F6") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                // The device list is read live at click time, so the current value used below is
                // whatever the synoptic last stored.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // At the bound itself, for example a current 3 with nTreStati = 3,
                                // the value is not wrapped. It steps up to 4, and the wrap to 0
                                // happens on the following press.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Only one SendDeviceValue call happens per click, even when the loop
                            // would find further matching devices.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R7F7 in group 1, the last of the group 1 handlers.
        /// </summary>
        private void btnTastiFunNewP1R7F7_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FERMO POMPA (1). PULSANTI FUNZIONI manuali(3), 
                if (!CercaForzatura("btnTastiFunNewP1R7F7", 1, ref btnForcing)) return;

                //nudo il tag contenente l'informazione della linea da forzare
                if ((btnForcing.Tag as string) == "") return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // The loop bound is read on each pass, but the list is not changed inside it, so
                // every entry is visited at most once.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunNewP1R7F7") break;
                }
                if (stF.sNomeTasto != "btnTastiFunNewP1R7F7") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        // Operators below the device's level see the warning, and the device is
                        // left unforced for this click.
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // This branch is reached only when nTreStati is nonzero. A
                                // negative nTreStati sends 0 for any non-negative current value.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The forced value is sent once. Holding or repeating it is left to
                            // the controller and to further presses.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R4F2 in group 6. Unlike the group 1 handlers, it has
        /// no empty-tag check. Convert.ToInt32 turns a null Tag into 0, so such a button would
        /// match a device whose MatrixLine is 0.
        /// </summary>
        private void btnTastiFunP1R4F2_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FORZATURE chiusura pannelli in lavoro tab principale (4 ,5, 6)
                if (!CercaForzatura("btnTastiFunP1R4F2", 6, ref btnForcing)) return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // The entry is found by the literal "btnTastiFunP1R4F2", which has no "New" in it.
                // Entries for this group must be stored under that exact form.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunP1R4F2") break;
                }
                if (stF.sNomeTasto != "btnTastiFunP1R4F2") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                // Apart from the missing tag guard, the scan and the value rules are identical to
                // those of the group 1 buttons.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // Example: nTreStati = 2 with a current 2 sends 3, and the next
                                // press sends 0.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // The matrix line sent here is whatever the tag resolved to through
                            // CercaForzatura for group 6.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R4F3 in group 6, with the same flow as P1R4F2 and no
        /// empty-tag guard.
        /// </summary>
        private void btnTastiFunP1R4F3_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FORZATURE chiusura pannelli in lavoro tab principale (4 ,5, 6)
                if (!CercaForzatura("btnTastiFunP1R4F3", 6, ref btnForcing)) return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // A failed search still leaves stF usable: it holds the default instance.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunP1R4F3") break;
                }
                if (stF.sNomeTasto != "btnTastiFunP1R4F3") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        // A permitted device whose line differs from the tag is skipped by the
                        // continue, and the scan moves on.
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // With nTreStati = 1, presses cycle through 0, 1, 2 and back to 0.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // A send to a line that the controller does not accept is reported
                            // only if SendDeviceValue throws, in which case the catch shows the
                            // error.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Forces the output tied to button P1R4F4 in group 6, the last of the three group 6
        /// handlers in this set.
        /// </summary>
        private void btnTastiFunP1R4F4_Pagina6_Click(object sender, EventArgs e)
        {
            try
            {
                //se false è possibile effettuare la forzatura.
                //il flag nomeTasto in db indica il gruppo di appertenezza dei tasti
                //FORZATURE chiusura pannelli in lavoro tab principale (4 ,5, 6)
                if (!CercaForzatura("btnTastiFunP1R4F4", 6, ref btnForcing)) return;

                //cerco di recuperare i dati della forzatura per sapere i no stati della tabella
                stForzatura stF = new stForzatura();
                // The literal here must match the name passed to CercaForzatura, or the state
                // count is the default's.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stF = (stForzatura)AG_aForzature[i];
                    if (stF.sNomeTasto == "btnTastiFunP1R4F4") break;
                }
                if (stF.sNomeTasto != "btnTastiFunP1R4F4") stF = new stForzatura();

                //faccio il test della porta tcpip
                if (!TestIpc()) return;

                //faccio il test sulla periferica e sul livello di password
                //carico l'id dei dispositivi in condivisione che sono stati forzati
                SynopticPage sPag = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct p in sPag.digitalSynoptic1.synoptDevices)
                {
                    Device dLAM = p.Device;
                    if (dLAM.Notificable)
                    {
                        // The level comparison uses the synoptic's current login at the moment of
                        // the click.
                        if (sPag.synoptic.PasswordLevel >= dLAM.PassLevel)
                        {
                            //controllo se (nel TAG) vi è l'id del dispositivo forzato
                            if (dLAM.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;

                            double dForce = 0;
                            if (stF.nTreStati == 0)
                            {
                                //situazione classica
                                if (p.Value.ToString() == "1") dForce = 0;
                                else dForce = 1;
                            }
                            else
                            {
                                // Two examples with nTreStati = 4: a current 4 sends 5, and a
                                // current 5 sends 0.
                                if ((int)p.Value > stF.nTreStati)
                                    dForce = 0;
                                else
                                {
                                    for (int k = 0; k <= stF.nTreStati; k++)
                                    {
                                        if ((int)p.Value == k)
                                        {
                                            dForce = k + 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            // After this send the break ends the scan, and the handler returns
                            // without any further message.
                            sPag.mod.ipc.SendDeviceValue(dLAM.MatrixLine, dForce);
                            break;
                        }
                        else if (dLAM.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, sPag.synoptic.synLang.GetMessage(6003), sPag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Err)
            {
                // Errors are shown as a bare message, matching the other handlers, so the operator
                // cannot tell which step failed.
                MessageBox.Show(Err.Message);
            }
        }
    }
}
