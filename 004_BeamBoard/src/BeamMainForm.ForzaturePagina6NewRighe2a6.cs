/*
 * Eleven click handlers on the main form each force one controller device from a function key, and
 * all follow the same sequence. CercaForzatura resolves the key name into btnForcing, whose Tag
 * gives the target device line, and the handler finds the key's stForzatura entry in AG_aForzature
 * by sNomeTasto. After TestIpc passes, the handler scans the devices of the first synoptic page.
 * The first device that is notificable, allowed by the operator's level and on the Tag's line gets
 * its next value sent through page.mod.ipc.SendDeviceValue. The handlers share btnForcing,
 * AG_aForzature and _devicesAndMsg with the rest of the partial class and differ only in the key
 * name they look up.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using DevComponents.DotNetBar;

using RalneVo.CncInizialization.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using RalneVo.CadLibrary.v2;
using RalneVo.ProgList.v2;

namespace BeamBoard
{
	/// <summary>
	/// Summary description for BeamMainForm.
	/// </summary>
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		/// <summary>
		/// Handles the P1R2F6 key. The key name string appears twice below, once to select the
		/// button and once to select the stForzatura entry, so both copies must be changed together
		/// if the key is renamed.
		/// </summary>
		private void btnTastiFunNewP1R2F6_Pagina6_Click(object sender, System.EventArgs e)
		{
            try
            {
                // btnForcing is passed by ref, so CercaForzatura can replace it, and the handler
                // reads its Tag afterwards. A false result ends the click before any device is
                // touched or any message is shown.
                if (!CercaForzatura("btnTastiFunNewP1R2F6", 1, ref btnForcing))
                    return;

                // The Tag is read further down as the device line number; when it compares equal
                // to an empty string the click ends here.
                if ((btnForcing.Tag as string) == "")
                    return;

                // Starts from a default stForzatura, which the search below overwrites with each
                // entry it visits.
                stForzatura curForzatura = new stForzatura();

                int i;
                // Linear search by sNomeTasto; the loop breaks on the first entry carrying this
                // key's name, so a duplicate name later in AG_aForzature is never used. Each
                // element is cast to stForzatura, so any other type in the list raises an
                // exception that the catch below shows.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R2F6")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R2F6") curForzatura = new stForzatura();

                int nCountDevice = 0;

                // The IPC link is checked before the device scan. When TestIpc returns false the
                // click ends without sending anything and without a message from this method.
                if (!TestIpc())
                {
                    return;
                }

                // Only the first synoptic page is scanned. If synoptics[0] is not a SynopticPage,
                // the cast throws and the catch below shows the message.
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                // Devices are visited in synoptDevices order, and the loop stops after the first
                // send, so at most one value reaches the controller per click.
                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    // Devices that are not notificable are skipped without any message.
                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    // A device on the key's line whose PassLevel is above the synoptic's current
                    // PasswordLevel is skipped after a warning from synLang. Equal levels pass, so
                    // an operator at level 3 may force a device with PassLevel 3.
                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    // The Tag is converted on every pass of the loop. Convert.ToInt32 turns a null
                    // Tag into 0 and throws FormatException for a non-numeric string, which the
                    // catch shows.
                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    // The value to send starts at 0, and 0 is what gets sent if none of the
                    // branches below changes it.
                    double dblForzatura = 0;
                    // nTreStati 0 marks a two-state device that toggles. A current value whose
                    // text is "1" sends 0, and anything else, such as 0 or 2, sends 1.
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        // A current value above nTreStati wraps back to 0; with nTreStati 2, a
                        // value of 3 sends 0.
                        dblForzatura = 0;
                    }
                    else
                    {
                        // Otherwise the value steps up by one: the loop finds j equal to the
                        // current value within 0..nTreStati and sends j+1. With nTreStati 2 the
                        // sequence runs 0 to 1, 1 to 2, 2 to 3, then 3 back to 0 through the
                        // branch above, so nTreStati+2 values are cycled. A negative value matches
                        // no j and sends 0.
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j + 1;
                                break;
                            }
                        }
                    }
                    // At this point dev.MatrixLine equals the key's Tag, so the value goes to the
                    // line the key is bound to.
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    // Ends the scan after the first matching device, so other devices on the same
                    // line are never forced by this click.
                    break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, the casts, the Tag conversion or the IPC call is
                // shown as a plain message box, and the click ends there.
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R2F7 key with the same steps as the P1R2F6 handler; only the key name
		/// passed to CercaForzatura and compared with sNomeTasto differs.
		/// </summary>
		private void btnTastiFunNewP1R2F7_Pagina6_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Every handler here passes 1 as the second argument, together with its own key
                // name.
                if (!CercaForzatura("btnTastiFunNewP1R2F7", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    // String == is an ordinal, case-sensitive comparison, so sNomeTasto must carry
                    // exactly this spelling for the entry to be chosen.
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R2F7")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R2F7") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    // PasswordLevel is read on each pass, so a change in the operator's level
                    // applies from the next click without any other step.
                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    // Worked example for nTreStati 1: value 0 sends 1, value 1 sends 2 through the
                    // stepping loop, and value 2 sends 0 because it exceeds nTreStati, so three
                    // values cycle.
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j +1;
                                break;
                            }
                        }
                    }
                    // Reached only after all three filters pass; the line number sent is the
                    // device's own MatrixLine rather than a fresh read of the Tag.
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}
		
		/// <summary>
		/// Handles the P1R3F5 key, following the same lookup, filter and step sequence as the
		/// handlers above.
		/// </summary>
		private void btnTastiFunNewP1R3F5_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // If CercaForzatura finds nothing for this name, the method returns before
                // AG_aForzature is searched.
                if (!CercaForzatura("btnTastiFunNewP1R3F5", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R3F5")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R3F5") curForzatura = new stForzatura();

                int nCountDevice = 0;

                // The IPC check comes after the stForzatura search, so the search runs even when
                // no value can be sent.
                if (!TestIpc())
                {
                    return;
                }

                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    // The warning box is owned by ParentForm, and its text and caption come from
                    // synLang.
                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    // Worked example for a toggle key: a current value of 0 sends 1, and once the
                    // page shows 1 the next click sends 0.
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j +1;
                                break;
                            }
                        }
                    }
                    // The forced value travels as a double, although every value chosen above is a
                    // whole number.
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R3F6 key with the same sequence; its stForzatura entry supplies nTreStati,
		/// which selects toggling or stepping below.
		/// </summary>
		private void btnTastiFunNewP1R3F6_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // The same btnForcing field is reused by every handler, so its Tag is only
                // meaningful right after this call.
                if (!CercaForzatura("btnTastiFunNewP1R3F6", 1, ref btnForcing))
                    return;

                // An empty Tag here means no device line is read and nothing is sent.
                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R3F6")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R3F6") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    // Worked example for nTreStati 3: values 0, 1, 2 and 3 send 1, 2, 3 and 4, and
                    // a value of 4 sends 0, so five values cycle.
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j +1;
                                break;
                            }
                        }
                    }
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    // Only the first device that passes every filter is forced, even if later
                    // devices share the line.
                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R3F7 key in the same way as the keys above.
		/// </summary>
		private void btnTastiFunNewP1R3F7_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // A false result from CercaForzatura skips every later step, including the IPC
                // check.
                if (!CercaForzatura("btnTastiFunNewP1R3F7", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R3F7")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R3F7") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                // The devices come from digitalSynoptic1 of the first page, so devices on other
                // synoptic pages cannot be forced from this key.
                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    if (curForzatura.nTreStati == 0)
                    {
                        // This branch compares the value's text, while the stepping branches below
                        // cast it to int.
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j+1;
                                break;
                            }
                        }
                    }
                    // After the send the loop breaks, so the remaining devices are not examined.
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R5F7 key with the same sequence as the other handlers.
		/// </summary>
		private void btnTastiFunNewP1R5F7_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // The key name must match both the name known to CercaForzatura and the sNomeTasto
                // compared below.
                if (!CercaForzatura("btnTastiFunNewP1R5F7", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R5F7")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R5F7") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                // The page is fetched after the IPC check, so a failed check never touches
                // _devicesAndMsg.
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    // The line filter is applied last, after the notificable and password filters.
                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        dblForzatura = 0;
                    }
                    else
                    {
                        // The loop bound includes nTreStati itself, which is why a current value
                        // equal to nTreStati still steps up to nTreStati+1.
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j+1;
                                break;
                            }
                        }
                    }
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R6F1 key; the body matches the other handlers apart from the key name.
		/// </summary>
		private void btnTastiFunNewP1R6F1_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // CercaForzatura is given this key's name, and btnForcing receives the result by
                // ref.
                if (!CercaForzatura("btnTastiFunNewP1R6F1", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                // If several entries share this name, the first one wins because the loop breaks
                // at once.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R6F1")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R6F1") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    // Non-notificable devices never reach the password check, so they raise no
                    // warning.
                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        // Worked example for nTreStati 4: a value of 5 exceeds the limit and sends
                        // 0, restarting the cycle.
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j +1;
                                break;
                            }
                        }
                    }
                    // The device value is sent through the page's ipc object, the same channel
                    // TestIpc checked above.
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R6F2 key with the shared forcing sequence.
		/// </summary>
		private void btnTastiFunNewP1R6F2_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // Returning here leaves the device untouched and shows no message.
                if (!CercaForzatura("btnTastiFunNewP1R6F2", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R6F2")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R6F2") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                // Assumes the first synoptic page exists; an empty list throws, and the catch
                // shows the message.
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            // Any value other than "1", including a value already above 1, turns a
                            // toggle device back on with 1.
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                // j+1 is computed from the matched j, which equals the current
                                // value, so the result is always one more than that value.
                                dblForzatura = j+1;
                                break;
                            }
                        }
                    }
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R6F3 key in the same way as the handlers above.
		/// </summary>
		private void btnTastiFunNewP1R6F3_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // Each handler carries its own copy of the key name, so renaming this key means
                // editing both strings in this method.
                if (!CercaForzatura("btnTastiFunNewP1R6F3", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R6F3")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R6F3") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    // A higher PasswordLevel on the synoptic allows more devices, since only a
                    // device with a greater PassLevel is blocked.
                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        // Worked example for nTreStati 1: a current value of 2 is above the limit,
                        // so 0 is sent.
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j +1;
                                break;
                            }
                        }
                    }
                    // One IPC send per click, for the device on the key's line.
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R6F4 key with the same sequence as the other keys.
		/// </summary>
		private void btnTastiFunNewP1R6F4_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // The second argument is 1 here as in every other handler shown.
                if (!CercaForzatura("btnTastiFunNewP1R6F4", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R6F4")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R6F4") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                // The page cast and the device list are taken afresh on each click.
                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    // Whether the device toggles or steps is decided only by the stForzatura entry
                    // found above, not by the device itself.
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j+1;
                                break;
                            }
                        }
                    }
                    // The value reaches the controller only after all three filters pass for this
                    // device.
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Handles the P1R6F5 key with the shared forcing sequence.
		/// </summary>
		private void btnTastiFunNewP1R6F5_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
            {
                // A false result ends the click before the Tag or the stForzatura list is read.
                if (!CercaForzatura("btnTastiFunNewP1R6F5", 1, ref btnForcing))
                    return;

                if ((btnForcing.Tag as string) == "")
                    return;

                stForzatura curForzatura = new stForzatura();

                int i;
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    curForzatura = (stForzatura)AG_aForzature[i];
                    if (curForzatura.sNomeTasto == "btnTastiFunNewP1R6F5")
                        break;
                }
                if (curForzatura.sNomeTasto != "btnTastiFunNewP1R6F5") curForzatura = new stForzatura();

                int nCountDevice = 0;

                if (!TestIpc())
                {
                    return;
                }

                SynopticPage page = (SynopticPage)_devicesAndMsg.synoptics[0];

                // The scan follows synoptDevices order, so the first matching device in that list
                // is the one forced.
                foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices)
                {
                    Device dev = ds.Device;

                    if (dev.Notificable == false)
                    {
                        nCountDevice++;
                        continue;
                    }

                    if (page.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                    {
                        MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage(6003),
                            page.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        nCountDevice++;
                        continue;
                    }

                    if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                    {
                        nCountDevice++;
                        continue;
                    }

                    double dblForzatura = 0;
                    if (curForzatura.nTreStati == 0)
                    {
                        if (ds.Value.ToString() == "1")
                        {
                            dblForzatura = 0;
                        }
                        else
                        {
                            dblForzatura = 1;
                        }
                    }
                    else if ((int)ds.Value > curForzatura.nTreStati)
                    {
                        // Values above nTreStati wrap to 0 instead of stepping further.
                        dblForzatura = 0;
                    }
                    else
                    {
                        for (int j = 0; j <= curForzatura.nTreStati; j++)
                        {
                            if ((int)ds.Value == j)
                            {
                                dblForzatura = j+1;
                                break;
                            }
                        }
                    }
                    // Sends the chosen value for the device's line; the break below ends the scan.
                    page.mod.ipc.SendDeviceValue(dev.MatrixLine, dblForzatura);

                    break;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with the exception text alone, and the click ends without a
                // retry.
                MessageBox.Show(ex.Message);
            }
		}		
	}
}
