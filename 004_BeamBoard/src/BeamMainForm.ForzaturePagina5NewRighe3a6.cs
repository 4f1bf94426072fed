/*
 * Eleven click handlers each force one device line through the IPC link, and they share the same
 * steps. A handler passes its button name to CercaForzatura, which fills the shared btnForcing
 * field, and reads the target line number from that button's Tag. It then looks up the button's
 * own entry in AG_aForzature to learn how many states to cycle. Next it scans the devices of the
 * first synoptic page. The first notifiable device on that line whose PassLevel the page's
 * PasswordLevel meets gets a new value, computed from its current one and sent with
 * SendDeviceValue.
 */
namespace BeamBoard
{
    using System;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    public partial class BeamMainForm : Office2007RibbonForm
    {
		/// <summary>
		/// Forces the device line tied to btnTastiFunNewP1R3F5. Any exception on the way, such as a
		/// Tag that Convert.ToInt32 cannot parse or a device value that is not a boxed int, ends
		/// the handler with its message in a box.
		/// </summary>
		private void btnTastiFunNewP1R3F5_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{ 
				// CercaForzatura fills the btnForcing field through ref. When it returns false,
				// nothing is sent and this handler shows no message.
				if (!CercaForzatura("btnTastiFunNewP1R3F5", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				// The loop leaves Forzatura holding the last entry it examined. Without the check
				// after it, a button with no entry would borrow the settings of the last button in
				// the list.
				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R3F5")
						break;
				}
				// Resetting to a new stForzatura gives an unlisted button the same default
				// settings that an empty AG_aForzature leaves in place.
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R3F5") Forzatura = new stForzatura();

				// TestIpc is checked only after the button and its settings are resolved. A false
				// result ends the click without sending anything.
				if (!TestIpc())
					return;
				// Only synoptics[0] is searched, so its devices are the only candidates for the
				// line named in the Tag.
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					// Devices that are not notificable are skipped before any level or line test,
					// so they never trigger the password warning either.
					if (!dev.Notificable)
						continue;


					// A page level equal to or above the device's PassLevel allows forcing. When
					// the level falls short, the else branch only warns, and only for a device on
					// the Tag's line. The scan then goes on, so each such device shows its own
					// warning, and a later device on the same line with a lower PassLevel can
					// still be forced.
					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						// The Tag is parsed again for each device. A non-numeric Tag throws at the
						// first permitted notifiable device and lands in the catch.
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						// An nTreStati of zero toggles: a current value printed as "1" becomes 0,
						// and anything else (0, 2, a non-numeric value) becomes 1. Comparing the
						// ToString text lets this branch work whatever type Value holds.
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							// With nTreStati above zero, the value steps through 0..nTreStati+1
							// and wraps. For nTreStati 2, current 0 sends 1, 1 sends 2, 2 sends 3,
							// and 3 (greater than 2) sends 0.
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								// The loop only finds an i equal to the value, so it yields
								// value+1 for values 0..nTreStati. A negative value matches
								// nothing, and dParam stays 0.
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						// The computed value goes to the device's matrix line. The break means
						// only the first qualifying device on that line is forced per click.
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				// This box has no owner window, unlike the password warning, which is parented to
				// ParentForm.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Forces the line tied to btnTastiFunNewP1R3F6, using the same lookup, permission and
		/// value rules as the R3F5 handler.
		/// </summary>
		private void btnTastiFunNewP1R3F6_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R3F6", 1, ref btnForcing))
					return;

				// For example, a Tag of "12" passes this test and later selects devices with
				// MatrixLine 12. A Tag of "" ends the click before the settings lookup.
				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R3F6")
						break;
				}
				// If AG_aForzature is empty, the loop never runs and the fresh stForzatura created
				// before it is kept; this test then replaces it with another fresh one.
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R3F6") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								// Example with nTreStati 1: current 0 sends 1, current 1 sends 2,
								// and current 2 exceeds 1 and sends 0, so three values cycle.
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R3F7. The settings entry is found by the button's name string,
		/// so that string must match sNomeTasto exactly, case included.
		/// </summary>
		private void btnTastiFunNewP1R3F7_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R3F7", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R3F7")
						break;
				}
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R3F7") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				// The cast to SynopticPage throws InvalidCastException if synoptics[0] is another
				// type, and the catch then shows that message.
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							// (int)item.Value unboxes, so a Value that is not a boxed int throws
							// here, while the toggle branch accepts any type.
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						// No value is sent when no device passes the notifiable, level and line
						// tests. The click then ends with no message unless a level warning was
						// shown.
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R5F7. As in every handler here, CercaForzatura is called with 1,
		/// and its result decides whether anything further happens.
		/// </summary>
		private void btnTastiFunNewP1R5F7_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R5F7", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R5F7")
						break;
				}
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R5F7") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						// Devices on other lines are skipped only after the level test. A device
						// on another line that the page may not force is passed over without a
						// warning, because the else branch also checks the line.
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							// Toggle example: current value 0 sends 1, and current value 1 sends
							// 0.
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						// dParam is a double, yet every value computed for it is a whole number:
						// 0, 1 or i+1.
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R6F1, the first of seven handlers whose button names start with
		/// btnTastiFunNewP1R6.
		/// </summary>
		private void btnTastiFunNewP1R6F1_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R6F1", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R6F1")
						break;
				}
				// If two entries share this name, the loop stops at the first one, so a later
				// duplicate is never used.
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R6F1") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							// For nTreStati 3 the cycle is 0, 1, 2, 3, 4 and then back to 0, since
							// only values above 3 reset.
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R6F2; its device line is whatever number its Tag holds.
		/// </summary>
		private void btnTastiFunNewP1R6F2_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R6F2", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R6F2")
						break;
				}
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R6F2") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				// The synoptic holding the devices does not depend on the clicked button, because
				// every handler reads synoptics[0].
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						// nTreStati comes from this button's entry in AG_aForzature, so two
						// buttons tagged with the same line can toggle or cycle that line
						// differently.
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						// Leaving the loop here also stops any further warnings for devices later
						// in the list.
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R6F3 with the shared lookup, permission and value rules.
		/// </summary>
		private void btnTastiFunNewP1R6F3_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R6F3", 1, ref btnForcing))
					return;

				// A Tag holding a number type rather than a string also passes this test, since as
				// string yields null, and Convert.ToInt32 then converts the number directly.
				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R6F3")
						break;
				}
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R6F3") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							// Example with nTreStati 1 and current 5: 5 exceeds 1, so 0 is sent
							// rather than 6.
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R6F4.
		/// </summary>
		private void btnTastiFunNewP1R6F4_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R6F4", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R6F4")
						break;
				}
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R6F4") Forzatura = new stForzatura();

				// An empty Tag or a failed CercaForzatura ends the click before TestIpc is ever
				// called.
				if (!TestIpc())
					return;
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							// A value equal to nTreStati does not reset: with nTreStati 2, a
							// current 2 still advances to 3 through the loop below.
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R6F5.
		/// </summary>
		private void btnTastiFunNewP1R6F5_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R6F5", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R6F5")
						break;
				}
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R6F5") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					// A device on the Tag's line whose Notificable is false is neither forced nor
					// reported, even when the page level would allow it.
					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						// The IPC call goes through s.mod.ipc, taken from the same page whose
						// devices were scanned.
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R6F6.
		/// </summary>
		private void btnTastiFunNewP1R6F6_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R6F6", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R6F6")
						break;
				}
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R6F6") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handles btnTastiFunNewP1R6F7; as in the others, its line number is read from the Tag of
		/// the button CercaForzatura resolves.
		/// </summary>
		private void btnTastiFunNewP1R6F7_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R6F7", 1, ref btnForcing))
					return;

				if((btnForcing.Tag as string) == "") return;

				stForzatura Forzatura = new stForzatura();

				for (int iClk = 0; iClk < AG_aForzature.Count; iClk++)
				{
					Forzatura = (stForzatura)AG_aForzature[iClk];
					if (Forzatura.sNomeTasto == "btnTastiFunNewP1R6F7")
						break;
				}
				if (Forzatura.sNomeTasto != "btnTastiFunNewP1R6F7") Forzatura = new stForzatura();

				if (!TestIpc())
					return;
				SynopticPage s = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in s.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = item.Device;

					if (!dev.Notificable)
						continue;


					// A PasswordLevel of 2 against a device PassLevel of 3 falls to the warning
					// branch for a device on the Tag's line.
					if (s.synoptic.PasswordLevel >= dev.PassLevel)
					{
						if (dev.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							continue;

						double dParam = 0;
						if (Forzatura.nTreStati == 0)
						{
							if (item.Value.ToString() == "1")
								dParam = 0;
							else
								dParam = 1;
						}
						else
						{
							if ((int)item.Value > Forzatura.nTreStati)
								dParam = 0;
							else
							{
								for (int i = 0; i <= Forzatura.nTreStati; i++)
								{
									if ((int)item.Value == i)
									{
										dParam = i + 1;
										break;
									}
								}
							}
						}
						s.mod.ipc.SendDeviceValue(dev.MatrixLine, dParam);
						break;
					}
					else if (dev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						MessageBox.Show(ParentForm, s.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), s.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				// Catching every exception here keeps a failure in one click from escaping the
				// event handler, and the message text is all that gets reported.
				MessageBox.Show(ex.Message);
			}
		}
    }
}
