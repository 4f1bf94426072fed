/*
 * Click handlers for twelve keys each force one controller device: one handler passes 3 to
 * CercaForzatura and eleven pass 4. CercaForzatura may replace the shared btnForcing field by ref,
 * and its Tag then names the matrix line to force. The handler looks up the key's entry in
 * AG_aForzature, whose nTreStati picks a two-state toggle or a multi-state step. After TestIpc
 * succeeds, the devices of synoptics[0] are scanned and the next value is sent to the first
 * notificable device on that line that the operator's PasswordLevel allows. Any exception ends the
 * click in a message box.
 */
using System; 
using System.Drawing.Drawing2D; 
using System.Windows.Forms; 

using Tao.Platform.Windows;
using Tao.OpenGl;
using DevComponents.DotNetBar;
using Microsoft.Win32;


namespace BeamBoard
{
	#region Atala routines
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		#region navigazione Automatismi bordino,lan,vess,foro,p1c
		/// <summary>
		/// Unlike the later handlers, this one tests the matrix line together with Notificable, so
		/// devices on other lines are skipped before any access check is made.
		/// </summary>
		private void btnTastiFunP2R1F5_Pagina3_Click (object sender, EventArgs e)
		{
			// Every step from the lookup to the send runs inside this try, so a failure at any
			// point ends the click with only a message box.
			try
			{
				// CercaForzatura receives btnForcing by ref and may replace the shared field
				// before its Tag is read. A false result ends the click before anything is scanned
				// or sent.
				if (!CercaForzatura ("btnTastiFunP2R1F5", 3, ref btnForcing))
					return;

				// sF starts as a fresh stForzatura, so it holds a value even when AG_aForzature is
				// empty and the loop body never runs.
				stForzatura sF = new stForzatura();
				int i;
				// This is a linear scan for the entry whose sNomeTasto equals this key's name. The
				// break keeps sF on the first match, so later duplicates are never read.
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP2R1F5")
						break;
				}
				// When nothing matched, sF still holds the last entry scanned, which belongs to
				// another key. Resetting it here keeps that key's nTreStati from shaping this
				// send.
				if (sF.sNomeTasto != "btnTastiFunP2R1F5") sF = new stForzatura();
				// The link is tested only after the setup lookup. When TestIpc returns false,
				// nothing is sent and no access warning can appear.
				if (!TestIpc())
					return;
				// Only synoptics[0] is searched, and the cast throws into the catch if that entry
				// is not a SynopticPage. The same object supplies the device list, PasswordLevel,
				// the language table and the IPC channel.
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					// Convert.ToInt32 parses the Tag once for each notificable device. A null Tag
					// converts to 0, while an empty or non-numeric string throws FormatException,
					// which the catch reports.
					if (Device.Notificable && Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
					{
						// The operator's PasswordLevel must be at least the device's PassLevel, so
						// level 3 may force PassLevel 2 or 3 but not 4. Otherwise a localized
						// warning is shown and the scan goes on, so each such device on the line
						// raises its own warning.
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							// valore stays 0 when no branch below assigns it, and 0 is then the
							// value sent.
							double valore = 0.0;

							// An nTreStati of 0 marks a two-state command. The test compares text,
							// so a current "1" sends 0 and anything else, such as 0 or 2, sends 1.
							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								// For a multi-state command, a current value above nTreStati wraps
								// to 0. With nTreStati = 2, a current 3 sends 0.
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											// An in-range value steps to itself plus one, and the
											// inclusive bound lets nTreStati itself step once
											// more. With nTreStati = 2, 0 sends 1, 1 sends 2 and 2
											// sends 3. A negative current value matches no z, so
											// valore stays 0.
											valore = z + 1;
											break;
										}
							}
							// The new value goes to the controller on the device's own matrix
							// line.
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							// Leaving the foreach after the send means one click forces at most
							// one device, even when several share the matrix line.
							break;
						}
						else
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				// Only the exception text is shown, with no owner window and no caption.
				MessageBox.Show (ex.Message);
			}
		}


		/// <summary>
		/// This handler passes 4, as all later ones do. The matrix line is compared inside the
		/// access check, so the warning branch has to test the line on its own.
		/// </summary>
		private void btnTastiFunP1R1F3_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				// A false result ends the click silently. On success, btnForcing.Tag holds the
				// matrix line that is compared below.
				if (!CercaForzatura ("btnTastiFunP1R1F3", 4, ref btnForcing))
					return;

				// The default sF covers an empty AG_aForzature.
				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R1F3")
						break;
				}
				// Without this reset, a missing entry would leave sF on the last entry in the
				// list.
				if (sF.sNomeTasto != "btnTastiFunP1R1F3") sF = new stForzatura();
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					// Devices that are not Notificable are passed over silently, whatever their
					// matrix line.
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							// There is no empty-Tag guard, so an empty Tag throws FormatException
							// at the first notificable device, whether that happens here or in the
							// warning test below.
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								// With nTreStati = 1, the cycle is 0, 1, 2 and back to 0, because
								// a current 2 is above 1.
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							// Only the first accessible device on the Tag's line is forced.
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}


		/// <summary>
		/// This handler follows the same steps as the one above. Only the key name string differs,
		/// and it must match the name used both by CercaForzatura and by the AG_aForzature entries.
		/// </summary>
		private void btnTastiFunP1R1F5_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R1F5", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R1F5")
						break;
				}
				// A missing entry falls back to a fresh stForzatura rather than to the last entry
				// scanned.
				if (sF.sNomeTasto != "btnTastiFunP1R1F5") sF = new stForzatura();
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						// A lower PasswordLevel leads to the warning branch, which fires only for
						// a device on the Tag's line.
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								// With nTreStati = 3 the values run from 0 to 4, and a current 4
								// is above 3 and wraps to 0, giving five states in all.
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}

		/// <summary>
		/// The flow is the same as in the handlers above; only the key name differs.
		/// </summary>
		private void btnTastiFunP1R1F6_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R1F6", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R1F6")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R1F6") sF = new stForzatura();
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							// For example, a Tag of "12" makes only the device with MatrixLine 12
							// a candidate for the send.
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								// The toggle reads dev.Value as text, so the choice does not
								// depend on the value's numeric type.
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}

		/// <summary>
		/// The flow is the same, with this key's name in both lookups.
		/// </summary>
		private void btnTastiFunP1R1F7_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R1F7", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R1F7")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R1F7") sF = new stForzatura();
				// A down link ends the click before any device is read.
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								// If this cast throws, the catch reports the message and nothing
								// is sent.
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}

		/// <summary>
		/// This is the same flow again, under its own key name.
		/// </summary>
		private void btnTastiFunP1R1F8_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R1F8", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R1F8")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R1F8") sF = new stForzatura();
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							// Accessible devices on other lines are skipped by continue, and the
							// scan moves on to the next device.
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											// With nTreStati = 4, a current 4 sends 5, and the
											// next press wraps to 0.
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}

		/// <summary>
		/// The same flow applies, and only the key name changes.
		/// </summary>
		private void btnTastiFunP1R1F9_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R1F9", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R1F9")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R1F9") sF = new stForzatura();
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						// The test is greater-or-equal, so level 2 against PassLevel 2 passes.
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}


		/// <summary>
		/// Same flow, with this key's name in both the CercaForzatura call and the AG_aForzature
		/// scan.
		/// </summary>
		private void btnTastiFunP1R2F2_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R2F2", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R2F2")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R2F2") sF = new stForzatura();
				// The IPC test comes after the lookup, so a missing setup returns before the link
				// is checked.
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								// Values beyond nTreStati restart the cycle at 0, whatever their
								// size.
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}

		/// <summary>
		/// Same flow as the other handlers in this group.
		/// </summary>
		private void btnTastiFunP1R2F3_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R2F3", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R2F3")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R2F3") sF = new stForzatura();
				// No device is scanned unless TestIpc returns true.
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							// The break stops the scan, so later devices are never visited, even
							// for a warning.
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}

		/// <summary>
		/// This handler follows the same lookup, link test, access check and value step.
		/// </summary>
		private void btnTastiFunP1R2F4_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R2F4", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R2F4")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R2F4") sF = new stForzatura();
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								// With nTreStati = 1, a current 1 sends 2, and the press after
								// that wraps to 0.
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}

		/// <summary>
		/// This key behaves like the others, apart from its name.
		/// </summary>
		private void btnTastiFunP1R2F5_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R2F5", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R2F5")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R2F5") sF = new stForzatura();
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								// With nTreStati = 2, a current 7 wraps straight to 0.
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (ex.Message);
			}
		}

		/// <summary>
		/// The last handler follows the same path as all the others.
		/// </summary>
		private void btnTastiFunP1R2F6_Pagina4_Click (object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura ("btnTastiFunP1R2F6", 4, ref btnForcing))
					return;

				stForzatura sF = new stForzatura();
				int i;
				for (i = 0; i < AG_aForzature.Count; i++)
				{
					sF = (stForzatura)AG_aForzature[i];
					if (sF.sNomeTasto == "btnTastiFunP1R2F6")
						break;
				}
				if (sF.sNomeTasto != "btnTastiFunP1R2F6") sF = new stForzatura();
				if (!TestIpc())
					return;
				SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device Device = dev.Device;
					if (Device.Notificable)
					{
						if (sp.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32 (btnForcing.Tag))
								continue;
							double valore = 0.0;

							if (sF.nTreStati == 0)
							{
								// With a current value of 0 the toggle sends 1, and with a current
								// value of 1 it sends 0.
								if (dev.Value.ToString () == "1")
									valore = 0;
								else
									valore = 1;
							}
							else
							{
								if ((int)dev.Value > sF.nTreStati)
									valore = 0;
								else
									for (int z = 0; z <= sF.nTreStati; z++)
										if ((int)dev.Value == z)
										{
											valore = z + 1;
											break;
										}
							}
							sp.mod.ipc.SendDeviceValue (Device.MatrixLine, valore);
							// One send per click at most.
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32 (btnForcing.Tag))
							MessageBox.Show (base.ParentForm,
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				// Lookup, parse, cast and send failures all end here with only their message
				// shown.
				MessageBox.Show (ex.Message);
			}
		}

		#endregion
		#endregion

	}
}
