/*
 * Click handlers for function-key buttons that force one controller device each. Every handler
 * runs the same steps in order. CercaForzatura resolves the button's forcing entry and sets the
 * shared btnForcing field. The handler then finds the stForzatura named after the button in
 * AG_aForzature and confirms the controller link with TestIpc. Next it scans the notificable
 * devices of the first synoptic page for the one whose MatrixLine equals btnForcing's Tag. For
 * that device it computes a next value from the current one, either as a toggle or by stepping
 * through the states given by nTreStati, and sends it through pag.mod.ipc.SendDeviceValue. The
 * handlers differ only in the button name and, in the last one, the page argument and an extra Tag
 * check.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;

using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.CadLibrary.v2;

namespace BeamBoard
{
	public partial class BeamMainForm : Office2007RibbonForm
	{
		/// <summary>
		/// Handles btnTastiFunP1R2F3. It reads the forcing entry, the controller link and the
		/// device list, and writes one value to the controller for the device whose matrix line
		/// matches btnForcing's Tag. The handlers below repeat these steps.
		/// </summary>
		private void btnTastiFunP1R2F3_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				// CercaForzatura receives btnForcing by reference, and the Tag read further down
				// is whatever this call leaves there, so it must stay first. A false result ends
				// the click with nothing sent.
				if (!CercaForzatura("btnTastiFunP1R2F3", 6, ref btnForcing)) return;

				// This freshly constructed value is what the later code reads when AG_aForzature
				// is empty.
				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				// A linear scan that stops at the first entry named after this button, so a later
				// duplicate name is never read. When nothing matches, oForz ends holding the last
				// entry examined.
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R2F3") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R2F3") oForz = new BeamMainForm.stForzatura();

				// Runs after the lookup and before any synoptic page is touched, so a false result
				// means no device value is sent.
				if (!this.TestIpc()) return;

				// Only the first synoptic page is searched, so devices kept on other pages are
				// never forced from these keys.
				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					// Devices that are not Notificable are skipped with neither a send nor a
					// warning.
					if (dev.Notificable)
					{
						// The else branch runs only for a notificable device above the operator's
						// level whose matrix line matches, so other devices raise no warning.
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							// The Tag is converted again for each device tested. Convert.ToInt32
							// turns a null Tag into 0, and a non-numeric string throws
							// FormatException, which the catch below reports.
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								// nTreStati of 0 means a plain toggle. A current value whose text
								// is "1" becomes 0, and anything else, such as 0 or 2, becomes 1.
								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									// Multi-state stepping. With nTreStati = 2, current values 0,
									// 1 and 2 become 1, 2 and 3, and 3 is above nTreStati so it
									// returns to 0. Presses therefore cycle through nTreStati + 2
									// values. A negative value matches no T and leaves 0.
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										// The loop can only match T to the current value, so for
										// any value from 0 to nTreStati the result is that value
										// plus one.
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								// Sends the computed value for this matrix line. The break then
								// ends the scan, so only the first device with that matrix line is
								// written and later devices raise no warning.
								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							// The owner is ParentForm. The text is message 6003 and the caption is
							// message 0, both taken from synLang.
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				// Any exception from the lookup, the link check, the conversions or the send ends
				// the click here. Only its message is shown, with no owner window.
				MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R2F4. The button name
		/// appears both in the CercaForzatura call and in the AG_aForzature scan, and the two must
		/// match.
		/// </summary>
		private void btnTastiFunP1R2F4_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R2F4", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R2F4") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R2F4") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								// Traced with nTreStati = 1: current 0 sends 1, current 1 sends 2,
								// and current 2 is above 1 so it sends 0, giving a cycle of three
								// values.
								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								// Every computed value is a whole number, though it travels as a
								// double.
								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R2F5, with page argument
		/// 6.
		/// </summary>
		private void btnTastiFunP1R2F5_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R2F5", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R2F5") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R2F5") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								// Two presses on a toggling device whose value reads 1 send 0 and
								// then 1, as long as the controller reports each sent value back
								// in sd.Value.
								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									// Traced with nTreStati = 3: current 3 sends 4, and current 4
									// is above 3 so it sends 0.
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R2F6.
		/// </summary>
		private void btnTastiFunP1R2F6_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R2F6", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R2F6") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R2F6") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							// If no notificable device within the operator's level carries this
							// matrix line, the scan ends with nothing sent and no message.
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		
		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R2F8.
		/// </summary>
		private void btnTastiFunP1R2F8_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R2F8", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R2F8") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R2F8") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									// A value above nTreStati is reset to 0 rather than rejected,
									// so one press returns an out-of-range device to its first
									// state.
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R2F9.
		/// </summary>
		private void btnTastiFunP1R2F9_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R2F9", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R2F9") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R2F9") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							// The comparison uses the btnForcing that CercaForzatura set for this
							// button, not the sender argument, which the handler never reads.
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R3F2.
		/// </summary>
		private void btnTastiFunP1R3F2_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R3F2", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R3F2") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R3F2") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									// The state count comes from the oForz picked by the name
									// scan. An entry under a different name would make this branch
									// use that entry's nTreStati.
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	
		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R3F3.
		/// </summary>
		private void btnTastiFunP1R3F3_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R3F3", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R3F3") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R3F3") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						// The operator's PasswordLevel is read from the first synoptic page for
						// each device, so each device's PassLevel is weighed against that one
						// value.
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R3F4. Its forcing entry
		/// is keyed by this exact name, separate from btnTastiFunNewP1R3F4.
		/// </summary>
		private void btnTastiFunP1R3F4_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R3F4", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R3F4") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R3F4") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								// Only this device's matrix line is written. The values of other
								// devices on the page are untouched.
								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunP1R3F5.
		/// </summary>
		private void btnTastiFunP1R3F5_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunP1R3F5", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunP1R3F5") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunP1R3F5") oForz = new BeamMainForm.stForzatura();

				// If the link check fails, the button's entry has already been looked up but
				// nothing is sent and no message is shown here.
				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunNewP1R3F4. It uses its own
		/// entries, keyed by this name, and never reads those of btnTastiFunP1R3F4.
		/// </summary>
		private void btnTastiFunNewP1R3F4_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				if (!CercaForzatura("btnTastiFunNewP1R3F4", 6, ref btnForcing)) return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunNewP1R3F4") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunNewP1R3F4") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									// The toggle compares text, so a value whose string form is
									// "1" counts as set and every other text counts as not set.
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same steps as btnTastiFunP1R2F3_Pagina6_Click, for btnTastiFunNewP1R1F7. It passes 1
		/// instead of 6 to CercaForzatura and adds a Tag check before the link test.
		/// </summary>
		private void btnTastiFunNewP1R1F7_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{

				// The page argument here is 1, so the entry found may differ from one looked up
				// with 6 under the same name.
				if (!CercaForzatura("btnTastiFunNewP1R1F7", 1, ref btnForcing)) return;

				// Leaves before the controller check when the Tag is the empty-string object.
				// Convert.ToInt32 is then never reached, so the FormatException it would raise on
				// that value never occurs.
				if (this.btnForcing.Tag == (object)"") return;

				BeamMainForm.stForzatura oForz = new BeamMainForm.stForzatura();
				SynopticPage pag;

				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					oForz = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (oForz.sNomeTasto == "btnTastiFunNewP1R1F7") break;
				}
				if (oForz.sNomeTasto != "btnTastiFunNewP1R1F7") oForz = new BeamMainForm.stForzatura();

				if (!this.TestIpc()) return;

				pag = (SynopticPage)this._devicesAndMsg.synoptics[0];

				foreach (DeviceStruct sd in pag.digitalSynoptic1.synoptDevices)
				{
					Device dev = sd.Device;
					if (dev.Notificable)
					{
						if (pag.synoptic.PasswordLevel >= dev.PassLevel)
						{
							// Past the check above, a Tag that still does not convert ends in the
							// catch with its message.
							if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
							{
								double sendValue = 0.0;

								if (oForz.nTreStati == 0)
								{
									if (sd.Value.ToString() == "1") sendValue = 0.0;
									else sendValue = 1.0;
								}
								else
								{
									if ((int)sd.Value > oForz.nTreStati) sendValue = 0.0;
									else
									{
										for (int T = 0; T <= oForz.nTreStati; T++)
										{
											if ((int)sd.Value == T)
											{
												sendValue = T + 1.0;
												break;
											}
										}
									}
								}

								pag.mod.ipc.SendDeviceValue(dev.MatrixLine, sendValue);
								break;
							}
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, pag.synoptic.synLang.GetMessage(6003),
								pag.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

	}
}
