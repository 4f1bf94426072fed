/*
 * Eleven click handlers share one routine that advances a device value on the first synoptic page
 * and sends it over the IPC link. Each handler passes its own button name to CercaForzatura, which
 * fills the shared btnForcing field by reference. That field's Tag then selects the device by
 * MatrixLine, so the lookup must run before any Tag is read. The matching stForzatura entry from
 * AG_aForzature supplies nTreStati, which picks either a two-state toggle or a counting cycle.
 * Password level is checked per device, and any exception ends in a plain message box.
 */
#region .  Using  .

using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using RalneVo.DBConf.v2;
using RalneVo.SelveZo;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.CadLibrary.v2;
using RalneVo;
using RalneVo.ProgList.v2;
using RalneVo.CncInizialization.v2;
using BeamBoard.Properties;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Tao.OpenGl;



#endregion

namespace BeamBoard
{
	public partial class BeamMainForm : Office2007RibbonForm
	{

		#region .  Buttons  .

		#region .  Forcings  .

		/// <summary>
		/// Handles the P1R3F5 button on this page. Like the next handler, it passes 2 to
		/// CercaForzatura and has no empty-Tag guard, so the Tag goes straight to Convert.ToInt32.
		/// The nine handlers from btnTastiFunNewP1R1F7 on pass 1 and do have that guard.
		/// </summary>
		private void btnTastiFunP1R3F5_Pagina2_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A false result aborts the click before any device is touched. Otherwise
				// btnForcing, passed by ref, is the control whose Tag is parsed below to pick the
				// MatrixLine.
				if (!this.CercaForzatura("btnTastiFunP1R3F5", 2, ref this.btnForcing))
				{
					return;
				}
				// Linear scan by button name. The copy held after the loop is the matching entry,
				// or the last entry in the list if none matched, or the default if the list is
				// empty.
				stForzatura forzatura = default(stForzatura);
				for (int i = 0; i < this.AG_aForzature.Count; i++)
				{
					forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
					if (forzatura.sNomeTasto == "btnTastiFunP1R3F5")
					{
						break;
					}
				}
				// Without this reset, an unmatched name would reuse the nTreStati of whichever
				// entry was scanned last. A freshly constructed entry is used instead.
				if (forzatura.sNomeTasto != "btnTastiFunP1R3F5") forzatura = new BeamMainForm.stForzatura();
				// A false result aborts before the synoptic page or any device is read.
				if (!this.TestIpc())
				{
					return;
				}
				// This handler searches only the first synoptic page. An empty synoptics
				// collection throws here and ends in the catch below.
				SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
				{
					Device device = deviceStruct.Device;
					// Devices that are not Notificable are skipped even when their MatrixLine
					// equals the Tag.
					if (device.Notificable)
					{
						// The Tag is converted again for every device compared, and a non-numeric
						// string throws FormatException, which the catch shows. No break follows
						// the warning, so the scan continues. A later device on the same
						// MatrixLine with a low enough PassLevel can still be written after the
						// warning appears. Example: PasswordLevel 1 against PassLevel 2 gives the
						// warning.
						if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						else
						{
							if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								double value = 0.0;
								// Two-state mode. The current value is compared as text, so only a
								// value printing exactly "1" is switched to 0. A current 0, 2 or
								// anything else sends 1.
								if (forzatura.nTreStati == 0)
								{
									if (deviceStruct.Value.ToString() == "1")
									{
										value = 0.0;
									}
									else
									{
										value = 1.0;
									}
								}
								else
								{
									// Counting mode. With nTreStati 2 the presses send 1, 2, 3 and
									// then 0 again, because a current 3 exceeds 2 and resets. The
									// cycle therefore has nTreStati + 2 values.
									if ((int)deviceStruct.Value > forzatura.nTreStati)
									{
										value = 0.0;
									}
									else
									{
										// This loop only yields the current value plus one when
										// that value lies in 0..nTreStati. A negative current
										// value matches no i, and the initial 0.0 is sent.
										for (int i = 0; i <= forzatura.nTreStati; i++)
										{
											if ((int)deviceStruct.Value == i)
											{
												value = (double)(i + 1);
												break;
											}
										}
									}
								}
								// The break after the send means only the first matching device is
								// written, even if several devices share this MatrixLine.
								synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Tag parsing, IPC errors and indexing failures all end here, with only the
				// message text and no owner, caption or icon.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same routine for the NewP1R3F4 button. It also passes 2 to CercaForzatura and has no
		/// empty-Tag guard.
		/// </summary>
		private void btnTastiFunNewP1R3F4_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R3F4", 2, ref this.btnForcing))
				{
					return;
				}
				stForzatura forzatura = default(stForzatura);
				// The match is on the button name literal, which must equal the sNomeTasto stored
				// in AG_aForzature for this button's settings to apply.
				for (int i = 0; i < this.AG_aForzature.Count; i++)
				{
					forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
					if (forzatura.sNomeTasto == "btnTastiFunNewP1R3F4")
					{
						break;
					}
				}
				if (forzatura.sNomeTasto != "btnTastiFunNewP1R3F4") forzatura = new BeamMainForm.stForzatura();
				if (!this.TestIpc())
				{
					return;
				}
				SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
				{
					Device device = deviceStruct.Device;
					if (device.Notificable)
					{
						// A device is refused only when both conditions hold: the synoptic's
						// PasswordLevel is below the device's PassLevel, and the device is on the
						// Tag's MatrixLine.
						if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						else
						{
							if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								double value = 0.0;
								if (forzatura.nTreStati == 0)
								{
									if (deviceStruct.Value.ToString() == "1")
									{
										value = 0.0;
									}
									else
									{
										value = 1.0;
									}
								}
								else
								{
									// Example with nTreStati 1: current 0 sends 1, current 1 sends
									// 2, and current 2 exceeds 1, so it sends 0.
									if ((int)deviceStruct.Value > forzatura.nTreStati)
									{
										value = 0.0;
									}
									else
									{
										for (int i = 0; i <= forzatura.nTreStati; i++)
										{
											if ((int)deviceStruct.Value == i)
											{
												value = (double)(i + 1);
												break;
											}
										}
									}
								}
								// The value is sent as a double even though every computed value
								// here is a whole number.
								synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
								break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// From here on, each handler passes 1 to CercaForzatura and does nothing further if the
		/// button's Tag is the empty string.
		/// </summary>
		private void btnTastiFunNewP1R1F7_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R1F7", 1, ref this.btnForcing))
				{
					return;
				}
				// Only a Tag equal to "" stops here. With as, a null or non-string Tag compares
				// unequal to "" and proceeds, and Convert.ToInt32 then reads a null Tag as 0.
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R1F7")
						{
							break;
						}
					}
					// The reset only matters when no entry carries this name. A matched entry
					// keeps its own nTreStati.
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R1F7") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					// The IPC test sits inside the Tag guard, so an empty Tag returns without
					// checking the link.
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									if (forzatura.nTreStati == 0)
									{
										// Example in two-state mode: a device reading 1 is forced
										// to 0, and one reading 0 is forced to 1. Repeated presses
										// alternate.
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										// Example with nTreStati 3: a current value of 5 is above
										// 3, so 0 is sent and the cycle restarts from the bottom.
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									// Writing goes through the page's own mod.ipc link, which
									// TestIpc was checked against just above.
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same guarded routine for the NewP1R2F6 button.
		/// </summary>
		private void btnTastiFunNewP1R2F6_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R2F6", 1, ref this.btnForcing))
				{
					return;
				}
				// As in the handlers above, the guard tests the Tag set on btnForcing by
				// CercaForzatura, not the clicked sender.
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R2F6")
						{
							break;
						}
					}
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R2F6") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							// When this warning appears, the loop keeps scanning instead of
							// returning, so more than one warning can appear for a single click.
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									if (forzatura.nTreStati == 0)
									{
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										// The comparison with nTreStati uses the current value
										// cast to int, so it needs Value to hold a value that cast
										// accepts. Otherwise the exception is shown by the catch.
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									// The break leaves the device loop only, and the handler then
									// returns normally.
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same guarded routine for the NewP1R2F7 button.
		/// </summary>
		private void btnTastiFunNewP1R2F7_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R2F7", 1, ref this.btnForcing))
				{
					return;
				}
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R2F7")
						{
							break;
						}
					}
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R2F7") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							// The Tag conversion inside this condition runs before the MatrixLine
							// comparison decides anything, so a bad Tag fails on the first
							// Notificable device.
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									if (forzatura.nTreStati == 0)
									{
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											// Example with nTreStati 4: a current value of 4 is
											// not above 4, so this loop reaches i = 4 and sends 5.
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same guarded routine for the NewP1R3F5 button, distinct from the P1R3F5 handler at the
		/// top, which passes 2 and has no guard.
		/// </summary>
		private void btnTastiFunNewP1R3F5_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R3F5", 1, ref this.btnForcing))
				{
					return;
				}
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R3F5")
						{
							break;
						}
					}
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R3F5") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							// Devices with a PassLevel at or below the synoptic's PasswordLevel
							// fall through to the write branch.
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									if (forzatura.nTreStati == 0)
									{
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										// Values above nTreStati wrap to 0 rather than being
										// clamped, so an out-of-range reading restarts the cycle.
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same guarded routine for the NewP1R3F6 button.
		/// </summary>
		private void btnTastiFunNewP1R3F6_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R3F6", 1, ref this.btnForcing))
				{
					return;
				}
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R3F6")
						{
							break;
						}
					}
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R3F6") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							// The MatrixLine test is repeated in the else branch, so devices on
							// other lines pass through both branches untouched.
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									if (forzatura.nTreStati == 0)
									{
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same guarded routine for the NewP1R3F7 button.
		/// </summary>
		private void btnTastiFunNewP1R3F7_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R3F7", 1, ref this.btnForcing))
				{
					return;
				}
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R3F7")
						{
							break;
						}
					}
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R3F7") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									// The mode is chosen from the entry found by name, so changing
									// nTreStati in AG_aForzature changes this button's behaviour
									// without touching the handler.
									if (forzatura.nTreStati == 0)
									{
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same guarded routine for the NewP1R5F7 button.
		/// </summary>
		private void btnTastiFunNewP1R5F7_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R5F7", 1, ref this.btnForcing))
				{
					return;
				}
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R5F7")
						{
							break;
						}
					}
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R5F7") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									if (forzatura.nTreStati == 0)
									{
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									// Nothing is sent when no Notificable device on the Tag's
									// MatrixLine exists, and no message tells the user so.
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same guarded routine for the NewP1R6F1 button.
		/// </summary>
		private void btnTastiFunNewP1R6F1_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R6F1", 1, ref this.btnForcing))
				{
					return;
				}
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R6F1")
						{
							break;
						}
					}
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R6F1") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									if (forzatura.nTreStati == 0)
									{
										// ToString on the current value decides the toggle, so a
										// reading of 1 in any form that prints as "1" counts as
										// on.
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same guarded routine for the NewP1R6F2 button, the last of the eleven handlers.
		/// </summary>
		private void btnTastiFunNewP1R6F2_Pagina2_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.CercaForzatura("btnTastiFunNewP1R6F2", 1, ref this.btnForcing))
				{
					return;
				}
				if ((this.btnForcing.Tag as string) != "")
				{
					stForzatura forzatura = default(stForzatura);
					for (int i = 0; i < this.AG_aForzature.Count; i++)
					{
						forzatura = (BeamMainForm.stForzatura)this.AG_aForzature[i];
						if (forzatura.sNomeTasto == "btnTastiFunNewP1R6F2")
						{
							break;
						}
					}
					if (forzatura.sNomeTasto != "btnTastiFunNewP1R6F2") forzatura = new BeamMainForm.stForzatura();
					if (!this.TestIpc())
					{
						return;
					}
					SynopticPage synopticPage = (SynopticPage)this._devicesAndMsg.synoptics[0];
					foreach (DeviceStruct deviceStruct in synopticPage.digitalSynoptic1.synoptDevices)
					{
						Device device = deviceStruct.Device;
						if (device.Notificable)
						{
							if (synopticPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
							{
								MessageBox.Show(base.ParentForm, synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synopticPage.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								if (device.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
								{
									double value = 0.0;
									if (forzatura.nTreStati == 0)
									{
										if (deviceStruct.Value.ToString() == "1")
										{
											value = 0.0;
										}
										else
										{
											value = 1.0;
										}
									}
									else
									{
										// Example with nTreStati 1 and a current value of 1: the
										// loop stops at i = 1 and sends 2, and the next press
										// sends 0.
										if ((int)deviceStruct.Value > forzatura.nTreStati)
										{
											value = 0.0;
										}
										else
										{
											for (int i = 0; i <= forzatura.nTreStati; i++)
											{
												if ((int)deviceStruct.Value == i)
												{
													value = (double)(i + 1);
													break;
												}
											}
										}
									}
									synopticPage.mod.ipc.SendDeviceValue(device.MatrixLine, value);
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The message box shows the exception text only, so the user does not learn which
				// device or button failed.
				MessageBox.Show(ex.Message);
			}
		}

		#endregion

		#endregion

	}
}
