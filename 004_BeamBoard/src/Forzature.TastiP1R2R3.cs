/*
 * Ten click handlers on this user control let an operator force one controller signal per button,
 * and all ten follow the same sequence. Each handler first refuses the action when the main form's
 * password manager reports level 0. It then scans the main form's AG_aForzature list for the entry
 * whose sNomeTasto equals the button's own name, to learn how many states the signal has. Next it
 * walks the devices of the first synoptic page, picks the notificable device whose MatrixLine
 * equals the integer in the button's Tag, works out the next state from the device's current value
 * and sends it through synPage.mod.ipc.SendDeviceValue. A button acts on its signal only when both
 * the name literal and the Tag are set to match.
 */
using System;
using System.Windows.Forms;

using RalneVo.DBConf.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.DigitalSynoptic.v2;

using DevComponents.DotNetBar;

namespace BeamBoard
{
	public partial class Forzature : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Handles btnTastiFunP1R4F7. The other nine handlers repeat this body and change only the
		/// name literal in the lookup and the button whose Tag is read, so any change to the
		/// stepping rule has to be made in all ten.
		/// </summary>
		public void btnTastiFunP1R4F7_Click(System.Object sender, System.EventArgs e)
		{
			// Wraps the whole body, so that an invalid cast of a list entry or page, a null
			// reference or an unconvertible Tag is shown to the operator instead of escaping the
			// click event.
			try
			{
				// Keeps this freshly constructed value only when AG_aForzature is empty, because
				// the lookup loop below overwrites it on every pass.
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				// Level 0 from the password manager blocks the action entirely. When BeamMainForm1
				// is null this test is skipped, the lines below still dereference it, and the
				// click ends in the catch block.
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					// Message 6003 of the first synoptic page's language table supplies the
					// warning text and message 0 supplies the caption. The same pair is used for
					// the per-device refusal further down.
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					// After the loop the variable holds the matching entry, or the default when no
					// sNomeTasto matches.
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					// Makes an exact, case-sensitive comparison against the literal button name,
					// so renaming the control without updating this literal and the list entry
					// breaks the lookup.
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R4F7")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R4F7") struttura_forzature = new BeamMainForm.stForzatura();

				// Always takes the devices from synoptics[0]. The cast throws, and the catch block
				// shows the error, if that element is not a SynopticPage.
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					// Skips devices that are not notificable without any message.
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							// Runs after the permission test, so a device the page's level does
							// not permit falls through to the warning below, which checks the
							// line itself. Convert.ToInt32 turns a null Tag into 0 and a
							// numeric string such as "12" into 12, while a non-numeric Tag throws
							// FormatException.
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R4F7.Tag))
								continue;

							// Treats nTreStati == 0 as a plain two-state signal toggled between 0
							// and 1.
							double dAnswerBits = 0;
							if (struttura_forzature.nTreStati == 0)
							{
								// Compares the value as text, so only a value whose ToString is
								// exactly "1" counts as on. A 1 becomes 0, and 0, 2 or any other
								// value becomes 1.
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								// In the multi-state case with nTreStati = N, values step
								// 0→1→…→N→N+1, and anything above N wraps to 0. For N = 2: 0 gives
								// 1, 1 gives 2, 2 gives 3, and 3 gives 0.
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									// Counts from 0 to N inclusive, so a negative current value
									// matches nothing and leaves dAnswerBits at 0.
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							// Sends the computed state on the device's matrix line. The break that
							// follows means only the first matching, permitted device is written
							// per click.
							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						// Runs for a notificable device of this button that the page's level does
						// not permit, and the scan then continues.
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F7.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				// Shows only the exception text, with no owner window and no caption.
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the same steps as btnTastiFunP1R4F7_Click, bound to the list entry named
		/// btnTastiFunP1R4F6 and to the matrix line in btnTastiFunP1R4F6.Tag.
		/// </summary>
		public void btnTastiFunP1R4F6_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				// Reads two different levels: CurrentPasswordLevel on the password manager gates
				// the whole click here, while synPage.synoptic.PasswordLevel is compared with each
				// device's PassLevel below.
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R4F6")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R4F6") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R4F6.Tag))
								continue;

							double dAnswerBits = 0;
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								// With N = 1 the signal cycles through three values: current 0
								// sends 1, 1 sends 2, and 2 sends 0.
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R4F6.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the same sequence for btnTastiFunP1R2F6, reading its state count from the entry of
		/// that name and its matrix line from btnTastiFunP1R2F6.Tag.
		/// </summary>
		public void btnTastiFunP1R2F6_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					// Picks the first entry in list order when several entries share this name,
					// because the loop breaks on it.
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R2F6")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R2F6") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R2F6.Tag))
								continue;

							double dAnswerBits = 0;
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								// Decides the wrap from the integer value of the current state,
								// while the two-state branch above decides from its text form.
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R2F6.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the shared forcing sequence for btnTastiFunP1R3F4 and its own Tag.
		/// </summary>
		public void btnTastiFunP1R3F4_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R3F4")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R3F4") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							// With a Tag of "7", only a device whose MatrixLine is 7 passes here.
							// Permitted devices on other lines are skipped and the scan goes on.
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R3F4.Tag))
								continue;

							double dAnswerBits = 0;
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								// With N = 3 the steps run 0→1→2→3→4, and then 4 exceeds N and
								// wraps to 0.
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R3F4.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the shared forcing sequence for btnTastiFunP1R1F3 and its own Tag.
		/// </summary>
		public void btnTastiFunP1R1F3_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					// When no entry carries this name, the default entry's state count is used.
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R1F3")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R1F3") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R1F3.Tag))
								continue;

							double dAnswerBits = 0;
							// Sends 0 or 1 in the two-state case and never any other value,
							// whatever the device currently holds.
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R1F3.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the shared forcing sequence for btnTastiFunP1R2F8 and its own Tag.
		/// </summary>
		public void btnTastiFunP1R2F8_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R2F8")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R2F8") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R2F8.Tag))
								continue;

							// Holds a double although every value produced here is a whole number
							// from 0 to N+1. That type is what the argument to SendDeviceValue
							// receives.
							double dAnswerBits = 0;
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							// Ends the click once the write is sent. If no device matches the Tag,
							// nothing is sent and no message appears.
							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R2F8.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the shared forcing sequence for btnTastiFunP1R2F9 and its own Tag.
		/// </summary>
		public void btnTastiFunP1R2F9_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R2F9")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R2F9") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							// Converts the Tag again for every permitted, notificable device, so
							// one bad Tag fails on the first such device and the catch block
							// reports it.
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R2F9.Tag))
								continue;

							double dAnswerBits = 0;
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R2F9.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the shared forcing sequence for btnTastiFunP1R3F2 and its own Tag.
		/// </summary>
		public void btnTastiFunP1R3F2_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R3F2")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R3F2") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R3F2.Tag))
								continue;

							double dAnswerBits = 0;
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								// Sends 0 for any current value above N, so a value left over from
								// a larger state count is reset rather than stepped.
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R3F2.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the shared forcing sequence for btnTastiFunP1R3F3 and its own Tag.
		/// </summary>
		public void btnTastiFunP1R3F3_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R3F3")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R3F3") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R3F3.Tag))
								continue;

							double dAnswerBits = 0;
							// Relies on the list entry found above, so this button's entry in
							// AG_aForzature decides between toggling and multi-state stepping.
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R3F3.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}

		/// <summary>
		/// Runs the shared forcing sequence for btnTastiFunP1R3F5 and its own Tag, and follows
		/// every rule described for the first handler.
		/// </summary>
		public void btnTastiFunP1R3F5_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				BeamMainForm.stForzatura struttura_forzature = new BeamMainForm.stForzatura();
				int nIndex;

				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage pagina = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show(this.ParentForm, pagina.synoptic.synLang.GetMessage(6003), pagina.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// reperimento numero di stati
				for (nIndex = 0; nIndex < BeamMainForm1.AG_aForzature.Count; nIndex++)
				{
					struttura_forzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[nIndex];
					if (struttura_forzature.sNomeTasto == "btnTastiFunP1R3F5")
						break;
				}
				if (struttura_forzature.sNomeTasto != "btnTastiFunP1R3F5") struttura_forzature = new BeamMainForm.stForzatura();

				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = ds.Device;
					if (device.Notificable)
					{
						/* I am allowed? */
						if (synPage.synoptic.PasswordLevel >= device.PassLevel)
						{
							if (device.MatrixLine != System.Convert.ToInt32(btnTastiFunP1R3F5.Tag))
								continue;

							double dAnswerBits = 0;
							if (struttura_forzature.nTreStati == 0)
							{
								if (ds.Value.ToString() == "1")
									dAnswerBits = 0;
								else
									dAnswerBits = 1;
							}
							else
							{
								if ((int)ds.Value > struttura_forzature.nTreStati)
									dAnswerBits = 0;
								else
								{
									for (int nContatoreStati = 0; nContatoreStati <= struttura_forzature.nTreStati; nContatoreStati++)
									{
										if ((int)ds.Value == nContatoreStati)
										{
											dAnswerBits = nContatoreStati + 1;
											break;
										}
									}
								}
							}

							// Sends the next state for this button's signal on its matrix line, as
							// computed from the current value and nTreStati.
							synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
							break;
						}
						if (device.MatrixLine == System.Convert.ToInt32(btnTastiFunP1R3F5.Tag))
							MessageBox.Show(this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception excpt)
			{
				MessageBox.Show(excpt.Message);
			}
		}
	}
}
