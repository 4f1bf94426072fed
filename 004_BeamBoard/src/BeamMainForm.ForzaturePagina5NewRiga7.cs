/*
 * Click handlers for twelve function keys on one page each force a single machine device, and all
 * follow the same path. CercaForzatura first resolves the key's forcing setup into the shared
 * btnForcing field, whose Tag is later read as the device's matrix line. The handler then scans
 * AG_aForzature for the entry with the key's name, to learn whether the command is a plain toggle
 * or has extra states. After TestIpc confirms the controller link, the first synoptic page's
 * devices are scanned. The notificable device whose MatrixLine matches the Tag, if the operator's
 * PasswordLevel reaches its PassLevel, receives a new value through SendDeviceValue, and any
 * exception ends the click with its message shown in a box.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Xml.XPath;
using DevComponents.DotNetBar;
using RalneVo.CadLibrary.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.ProgList.v2;
using RalneVo.SelveZo;
using RalneVo.DBConf.v2;
using DevComponents.DotNetBar.Controls;

namespace BeamBoard
{
	public partial class BeamMainForm : Office2007RibbonForm
	{
		/// <summary>
		/// Handles F1 of row 7 by toggling or stepping the device whose matrix line is held in
		/// btnForcing.Tag. Nothing is sent if the forcing setup is not found, the Tag is empty, the
		/// IPC test fails or no notificable device matches. At most one value is sent per click.
		/// </summary>
		private void btnTastiFunNewP1R7F1_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// CercaForzatura receives btnForcing by ref, so it may replace the shared field
				// before the Tag is read. A false result ends the click before any device is
				// touched. The other row-7 keys also pass 1 here, while the row-4 keys pass 5.
				if (!CercaForzatura("btnTastiFunNewP1R7F1",1, ref btnForcing))
					return;
				// The click stops when the Tag is the empty string, because the Tag is later
				// parsed as the matrix line to match.
				if ((btnForcing.Tag as string) == "")
					return;

				BeamMainForm.stForzatura s;
				// s starts with default values, so when AG_aForzature is empty nTreStati reads 0
				// and the key acts as a plain two-state toggle.
				s = new BeamMainForm.stForzatura();
				// This is a linear scan for the setup named after this key, and the break keeps s
				// on the first entry whose sNomeTasto matches.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					// Each element is cast to stForzatura, so the list must hold only that type; a
					// failed cast throws and the catch below reports it.
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunNewP1R7F1")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunNewP1R7F1") s = new BeamMainForm.stForzatura();

                // The controller link is tested only after the setup is found and before any
                // device is scanned. When the link is down, no value is sent and no access warning
                // can appear.
                if (!TestIpc())
                    return;

                // Only the first synoptic page is searched, and its devices are the only
                // candidates for forcing.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    // Devices that are not Notificable are skipped silently, whatever their matrix
                    // line.
                    if (stdev.Notificable)
                    {
                        // The operator's PasswordLevel must be at least the device's PassLevel.
                        // For example, level 3 may force devices with PassLevel 2 or 3 but not 4.
                        // When the level is lower, a localized warning is shown and the scan moves
                        // on to the next device.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // Convert.ToInt32 parses the Tag for every eligible device visited. A
                            // Tag that is not a number throws FormatException, which the catch
                            // turns into a message box, and a null Tag converts to 0.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                // nVal stays 0 when no later branch assigns it, and 0 is then the
                                // value sent.
                                double nVal = 0;
                                // nTreStati of 0 marks a two-state command whose value flips
                                // between 0 and 1. Any current value whose text is not "1", such
                                // as 0 or 2, becomes 1.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // For a multi-state command, values run from 0 up to nTreStati
                                    // + 1 and then wrap. With nTreStati = 2, 0 goes to 1, 1 to 2
                                    // and 2 to 3, while a current 3 is above 2 and wraps to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // The loop finds the n equal to the current value and
                                        // sends n + 1. A negative current value matches no n, so
                                        // nVal stays 0.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // Leaving the scan after the first matching device means one click
                                // sends at most one value, even if several devices share the
                                // matrix line.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Failures in the lookup, Tag parsing, casting or sending all end up here. Only
				// the exception's message is shown, with no owner window.
				System.Windows.Forms.MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F2 of row 7 with the same steps as F1. Only the key name differs, and it must
		/// match the name that both CercaForzatura and AG_aForzature use for this key.
		/// </summary>
		private void btnTastiFunNewP1R7F2_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A false return from the lookup ends the click, leaving btnForcing as
				// CercaForzatura left it.
				if (!CercaForzatura("btnTastiFunNewP1R7F2",1, ref btnForcing))
					return;
				// This guard exists only on row-7 keys: an empty Tag gives no matrix line to
				// compare against, so the click is ignored without a message.
				if ((btnForcing.Tag as string) == "")
					return;

				BeamMainForm.stForzatura s;
				// The default s covers an empty AG_aForzature: nTreStati is then 0 and the
				// two-state toggle is used.
				s = new BeamMainForm.stForzatura();
				// The scan stops at the first entry named btnTastiFunNewP1R7F2, so later
				// duplicates in the list are never read.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunNewP1R7F2")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunNewP1R7F2") s = new BeamMainForm.stForzatura();

                // When TestIpc reports the link down, no send is attempted and the access check is
                // never reached.
                if (!TestIpc())
                    return;

                // The cast requires the first entry of synoptics to be a SynopticPage; any other
                // type throws InvalidCastException into the catch.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // The test is greater-or-equal, so operator level 1 against a device with
                        // PassLevel 1 passes.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // The matrix line ties the key to one device row on the controller,
                            // and devices on other lines are passed over.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // In the two-state toggle, a current value of 1 sends 0 and a
                                // current value of 0 sends 1.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // With nTreStati = 1 the cycle is 0, 1, 2 and back to 0,
                                    // because a current 2 is above 1 and wraps.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // The loop bound is inclusive, so the top in-range value
                                        // nTreStati itself steps to nTreStati + 1.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // Leaving the foreach here prevents a second SendDeviceValue to
                                // another device on the same matrix line.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Any error is shown as a plain message box carrying only the exception text.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F3 of row 7, and it behaves like the other row-7 keys apart from the key name.
		/// </summary>
		private void btnTastiFunNewP1R7F3_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The lookup must succeed before anything else, because the Tag read below comes
				// from the btnForcing that CercaForzatura set.
				if (!CercaForzatura("btnTastiFunNewP1R7F3",1, ref btnForcing))
					return;
				// With an empty Tag the click is ignored and no message is shown.
				if ((btnForcing.Tag as string) == "")
					return;

				BeamMainForm.stForzatura s;
				s = new BeamMainForm.stForzatura();
				// The scan reads each entry's sNomeTasto until it finds a match, so its cost grows
				// with the number of configured forcings.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunNewP1R7F3")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunNewP1R7F3") s = new BeamMainForm.stForzatura();

                // The link test comes before the device scan, so a down link leaves every device
                // untouched.
                if (!TestIpc())
                    return;

                // sinottico supplies the device list, the operator's PasswordLevel, the language
                // table for the warning and the IPC channel used to send.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    // Only Notificable devices can be forced or can trigger the access warning.
                    if (stdev.Notificable)
                    {
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // For example, a Tag of "12" matches only the device with MatrixLine
                            // 12.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // The two-state case compares the value's text with "1", so the
                                // choice does not depend on the numeric type of dev.Value.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // (int)dev.Value is evaluated here and again inside the loop,
                                    // and if the cast fails the exception reaches the catch.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // With nTreStati = 3, the values step 0 to 1, 1 to 2, 2 to
                                        // 3 and 3 to 4, and 4 wraps to 0, giving five states in
                                        // all.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // Only the first matching device is forced.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// The exception text alone is shown, and the click ends with nothing sent after
				// the failing step.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F4 of row 7 through the same lookup, link check, access check and value step as
		/// the other keys.
		/// </summary>
		private void btnTastiFunNewP1R7F4_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A setup that is not found ends the click with no message.
				if (!CercaForzatura("btnTastiFunNewP1R7F4",1, ref btnForcing))
					return;
				// An empty Tag means no matrix line, so nothing is forced.
				if ((btnForcing.Tag as string) == "")
					return;

				BeamMainForm.stForzatura s;
				// The default s applies when AG_aForzature is empty, and the key then behaves as a
				// toggle.
				s = new BeamMainForm.stForzatura();
				// The loop looks for the entry named btnTastiFunNewP1R7F4, and only its nTreStati
				// shapes the value sent.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunNewP1R7F4")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunNewP1R7F4") s = new BeamMainForm.stForzatura();

                // No device is scanned unless TestIpc returns true.
                if (!TestIpc())
                    return;

                // Only synoptics[0] is used, so devices shown on other pages cannot be forced from
                // this key.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // An operator below the device's PassLevel gets a warning instead of a
                        // send, and the scan continues.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // The Tag is converted on every comparison, so a non-numeric Tag fails
                            // at the first eligible device.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                // 0 is the fallback value when no branch below assigns nVal.
                                double nVal = 0;
                                if (s.nTreStati == 0)
                                {
                                    // For a toggle, "1" becomes 0, and everything else becomes 1.
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // A current value above nTreStati, such as 5 with nTreStati =
                                    // 2, wraps straight to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // For in-range values the loop yields the current value
                                        // plus one; with nTreStati = 2 and a current 1, it sends
                                        // 2.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // The foreach ends after the send, so at most one device is
                                // forced.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Errors raised while scanning or sending are reported here.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F5 of row 7 with the same flow as F1 to F4; only the key name in the two lookups
		/// changes.
		/// </summary>
		private void btnTastiFunNewP1R7F5_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The lookup fills btnForcing by ref and must succeed for the click to continue.
				if (!CercaForzatura("btnTastiFunNewP1R7F5",1, ref btnForcing))
					return;
				// The empty Tag check keeps the parse below from running when no matrix line is
				// configured.
				if ((btnForcing.Tag as string) == "")
					return;

				BeamMainForm.stForzatura s;
				// Default values give nTreStati = 0 if no entry is scanned at all.
				s = new BeamMainForm.stForzatura();
				// The first entry named btnTastiFunNewP1R7F5 wins, and the break keeps it in s.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunNewP1R7F5")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunNewP1R7F5") s = new BeamMainForm.stForzatura();

                // A failed link test ends the click quietly here.
                if (!TestIpc())
                    return;

                // The device list and the IPC channel both come from the first synoptic page.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // The access test is greater-or-equal: level 2 may force PassLevel 2, but
                        // not PassLevel 3.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // The device row is chosen by the numeric value of the Tag.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // nTreStati = 0 selects the two-state flip between 0 and 1.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // Values above nTreStati are reset to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // With nTreStati = 4 the states run from 0 to 5; a current
                                        // 5 is above 4, so the next press sends 0.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // Stopping here sends only one value per click.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Only the exception message is shown to the operator.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F6 of row 7 and follows the same flow as the other row-7 keys.
		/// </summary>
		private void btnTastiFunNewP1R7F6_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The shared btnForcing may be replaced here, so its Tag reflects this lookup and
				// not an earlier click.
				if (!CercaForzatura("btnTastiFunNewP1R7F6",1, ref btnForcing))
					return;
				// An empty Tag ends the click before the setup scan.
				if ((btnForcing.Tag as string) == "")
					return;

				BeamMainForm.stForzatura s;
				// With an empty AG_aForzature, s keeps its defaults and nTreStati is 0.
				s = new BeamMainForm.stForzatura();
				// The scan matches on sNomeTasto equal to btnTastiFunNewP1R7F6.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunNewP1R7F6")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunNewP1R7F6") s = new BeamMainForm.stForzatura();

                // The IPC link must be up before any value can be sent.
                if (!TestIpc())
                    return;

                // Devices are taken only from the first synoptic page.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // A device above the operator's level gets a warning, not a send.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // Only the device on the Tag's matrix line is forced.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // The toggle case: a current "1" sends 0, and any other value
                                // sends 1.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // With nTreStati = 1 a current value of 2 wraps to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // With nTreStati = 1, a current 0 sends 1 and a current 1
                                        // sends 2.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // The scan ends after the first send.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Any exception from the steps above is reported with its message only.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F7 of row 7, the last of the row-7 keys, all of which check for an empty Tag.
		/// </summary>
		private void btnTastiFunNewP1R7F7_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The lookup for btnTastiFunNewP1R7F7 must succeed first.
				if (!CercaForzatura("btnTastiFunNewP1R7F7",1, ref btnForcing))
					return;
				// The click is ignored when the Tag is the empty string.
				if ((btnForcing.Tag as string) == "")
					return;

				BeamMainForm.stForzatura s;
				// The default s makes a plain toggle when no setup entries exist.
				s = new BeamMainForm.stForzatura();
				// The entry named btnTastiFunNewP1R7F7 supplies nTreStati.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunNewP1R7F7")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunNewP1R7F7") s = new BeamMainForm.stForzatura();

                // A down link stops the click before the device scan.
                if (!TestIpc())
                    return;

                // Only the first synoptic page is searched.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // The operator's level is compared with each notificable device's
                        // PassLevel.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // The match is on the integer value of the Tag.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                // nVal defaults to 0 when nothing below assigns it.
                                double nVal = 0;
                                if (s.nTreStati == 0)
                                {
                                    // The two-state flip is decided by the text of the current
                                    // value.
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // A current value above nTreStati wraps to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // In-range values step to value + 1, so with nTreStati = 3
                                        // a current 3 sends 4.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // The scan stops after one send.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Failures show only their message text.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F2 of row 4, which passes 5 to CercaForzatura and has no empty-Tag check, but
		/// otherwise takes the same path as the row-7 keys.
		/// </summary>
		private void btnTastiFunP1R4F2_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A false return ends the click, and on success btnForcing holds this key's
				// forcing setup.
				if (!CercaForzatura("btnTastiFunP1R4F2",5, ref btnForcing))
					return;

				BeamMainForm.stForzatura s;
				// The default s gives a toggle when AG_aForzature is empty.
				s = new BeamMainForm.stForzatura();
				// The scan stops at the first entry named btnTastiFunP1R4F2.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunP1R4F2")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunP1R4F2") s = new BeamMainForm.stForzatura();

                // A failed link test ends the click before any device is read.
                if (!TestIpc())
                    return;

                // Devices come only from the first synoptic page.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // An operator below a device's PassLevel sees a warning for that device,
                        // and the scan continues.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // There is no empty-Tag guard on this key, so an empty Tag makes
                            // Convert.ToInt32 throw FormatException at the first eligible device,
                            // and the catch shows the message.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // When nTreStati is 0, the value flips between 0 and 1.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // With nTreStati = 2 a current value of 3 wraps to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // With nTreStati = 2 a current 0 sends 1 and a current 2
                                        // sends 3.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // Only the first matching device receives a value.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Parse, cast and send errors are all shown here as a message box.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F3 of row 4 and behaves like F2 of row 4, with no empty-Tag check before the
		/// parse.
		/// </summary>
		private void btnTastiFunP1R4F3_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The lookup passes 5, as all row-4 keys do, and must succeed for the click to
				// continue.
				if (!CercaForzatura("btnTastiFunP1R4F3",5, ref btnForcing))
					return;

				BeamMainForm.stForzatura s;
				// Default values make nTreStati 0 when the list is empty.
				s = new BeamMainForm.stForzatura();
				// The entry named btnTastiFunP1R4F3 is the one used.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunP1R4F3")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunP1R4F3") s = new BeamMainForm.stForzatura();

                // Nothing is sent while TestIpc returns false.
                if (!TestIpc())
                    return;

                // Only synoptics[0] supplies the devices.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // An empty or non-numeric Tag throws here and is reported by the
                            // catch.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // The toggle sends 0 for a current "1" and 1 otherwise.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // Values beyond nTreStati restart the cycle at 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // The inclusive loop bound lets the top value nTreStati
                                        // step once more before the wrap.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // The scan ends after the first send.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Only the exception message is shown.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F4 of row 4 through the same lookup, link test, access check and value step.
		/// </summary>
		private void btnTastiFunP1R4F4_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// btnForcing is filled by ref, and its Tag names the matrix line to force.
				if (!CercaForzatura("btnTastiFunP1R4F4",5, ref btnForcing))
					return;

				BeamMainForm.stForzatura s;
				// s keeps its defaults if AG_aForzature holds no entries.
				s = new BeamMainForm.stForzatura();
				// The entry named btnTastiFunP1R4F4 supplies nTreStati.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunP1R4F4")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunP1R4F4") s = new BeamMainForm.stForzatura();

                // The link must be up before devices are scanned.
                if (!TestIpc())
                    return;

                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // Level 4 may force devices with PassLevel 4 or lower.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // Without an empty-Tag guard, an empty Tag throws FormatException at
                            // this comparison.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // A zero nTreStati selects the two-state flip.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // A current value above nTreStati resets to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // With nTreStati = 1, a current 1 sends 2 and then the
                                        // next press wraps to 0.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // The scan ends after one value is sent.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Any exception is reported with its message.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F5 of row 4 in the same way as the other row-4 keys.
		/// </summary>
		private void btnTastiFunP1R4F5_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The lookup for btnTastiFunP1R4F5 must succeed first.
				if (!CercaForzatura("btnTastiFunP1R4F5",5, ref btnForcing))
					return;

				BeamMainForm.stForzatura s;
				// Default values mean a toggle if no setup entries exist.
				s = new BeamMainForm.stForzatura();
				// The entry named btnTastiFunP1R4F5 is the one used.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunP1R4F5")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunP1R4F5") s = new BeamMainForm.stForzatura();

                // A down link ends the click silently.
                if (!TestIpc())
                    return;

                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // A failed access check shows a warning and does not stop the scan.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // The Tag is parsed at every eligible device, so a bad Tag fails at
                            // the first one.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // For a two-state command the value flips between 0 and 1.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // Out-of-range values wrap to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // With nTreStati = 3 a current 2 sends 3.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // Only one device is forced per click.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Errors show only their message text.
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Handles F6 of row 4, the last handler, and follows the same row-4 flow with no empty-Tag
		/// check.
		/// </summary>
		private void btnTastiFunP1R4F6_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The lookup passes 5 and fills btnForcing by ref.
				if (!CercaForzatura("btnTastiFunP1R4F6",5, ref btnForcing))
					return;

				BeamMainForm.stForzatura s;
				// A default s gives a toggle when the list is empty.
				s = new BeamMainForm.stForzatura();
				// The entry named btnTastiFunP1R4F6 supplies nTreStati.
				for (int p = 0; p < AG_aForzature.Count; p++)
				{
					s = (BeamMainForm.stForzatura) AG_aForzature[p];
					if (s.sNomeTasto == "btnTastiFunP1R4F6")
						break;
				}
				if (s.sNomeTasto != "btnTastiFunP1R4F6") s = new BeamMainForm.stForzatura();

                // The link test must pass before any device is scanned.
                if (!TestIpc())
                    return;

                // Devices come from the first synoptic page only.
                SynopticPage sinottico = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sinottico.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device stdev = dev.Device;
                    if (stdev.Notificable)
                    {
                        // The operator's level must reach the device's PassLevel.
                        if (sinottico.synoptic.PasswordLevel >= stdev.PassLevel)
                        {
                            // An empty Tag throws FormatException here, and the exception is
                            // caught below.
                            if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            {
                                double nVal = 0;
                                // With nTreStati = 0 the current value flips between 0 and 1.
                                if (s.nTreStati == 0)
                                {
                                    if (dev.Value.ToString() == "1")
                                        nVal = 0;
                                    else
                                        nVal = 1;
                                }
                                else
                                {
                                    // With nTreStati = 2 a current value of 7 wraps to 0.
                                    if ((int)dev.Value > s.nTreStati)
                                        nVal = 0;
                                    else
                                    {
                                        // In-range values step by one, so with nTreStati = 2 a
                                        // current 0 sends 1.
                                        for (int n = 0; n <= s.nTreStati; n++)
                                        {
                                            if ((int)dev.Value == n)
                                            {
                                                nVal = n + 1;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // devo correggere il valore da inviare in base a quanti sono gli stati del comando...
                                sinottico.mod.ipc.SendDeviceValue(stdev.MatrixLine, nVal);
                                // The scan ends after the first send.
                                break;
                            }
                        }
                        else if (stdev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(base.ParentForm, sinottico.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), sinottico.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                }

			}
			catch (Exception err)
			{
				// Any failure is shown as a message box with the exception text.
				MessageBox.Show(err.Message);
			}
		}

	}
}
