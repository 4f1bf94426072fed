/*
 * Click handlers for a set of function buttons force a value onto one synoptic device over the IPC
 * link. Each handler follows the same path. CercaForzatura resolves the button into the shared
 * btnForcing field. The handler then finds the button's stForzatura entry in AG_aForzature by
 * name, and TestIpc gates any send. Finally it scans the first synoptic page for a notificable
 * device whose MatrixLine equals btnForcing.Tag. The sent value is derived from that device's
 * current value and the entry's nTreStati, and only the first permitted match is forced. Some
 * handlers filter by matrix line before checking the password level, while others check the
 * password first and match the line afterwards.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.Serialization;
using Microsoft.Win32;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using DevComponents.DotNetBar;

namespace BeamBoard
{
	#region Struct

	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		#region Handlers
		/// <summary>
		/// Forces the device tied to button btnTastiFunP1R3F2. The outer filter already requires a
		/// matching matrix line, so the password check and its warning only ever concern devices on
		/// that line.
		/// </summary>
		private void btnTastiFunP1R3F2_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				// CercaForzatura takes the shared btnForcing field by ref, and all code below
				// reads btnForcing.Tag as the target matrix line, so this call must run first. A
				// false result ends the click with nothing sent.
				if (!CercaForzatura("btnTastiFunP1R3F2", 3, ref btnForcing))
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				// Linear search by button name. A break leaves struForzatura on the matching
				// entry, while a miss leaves it on the list's last entry, which the next line
				// discards.
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunP1R3F2")
					{
						break;
					}
				}
				// Falls back to a fresh stForzatura when no entry names this button, so another
				// button's nTreStati is never used. With an empty AG_aForzature the loop never
				// runs and the value from the declaration stays.
				if (struForzatura.sNomeTasto != "btnTastiFunP1R3F2") struForzatura = new stForzatura();
					
					
				int j = 0;
				// Nothing is sent when TestIpc reports false. The entry lookup above has already
				// run by then.
				if (!TestIpc()) return;
				// Only the first synoptic page is scanned. The explicit cast throws
				// InvalidCastException into the catch below if that entry is of another type.
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					// Convert.ToInt32 parses Tag again for each device. A non-numeric string Tag
					// throws FormatException, which the catch shows as a message.
					if(pDev.Notificable && pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{						
						// A device is forced only when the synoptic's current password level is at
						// least the device's PassLevel. Otherwise the warning below is shown and
						// the scan goes on to the next device.
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							// An nTreStati of 0 makes a two-state toggle driven by the text of the
							// current value. "1" gives 0, and anything else, such as "0" or "2",
							// gives 1.
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								// With nTreStati = n > 0 the value steps forward. A current value
								// above n resets to 0, and a value k in 0..n becomes k + 1. For n
								// = 2 the mapping is 0->1, 1->2, 2->3, 3->0. A negative value
								// matches no k and leaves Stato at 0. The (int) cast needs Value
								// to hold a boxed int, otherwise it throws into the catch.
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									// Searches for the current value among 0..n, so the result
									// equals Value + 1 whenever 0 <= Value <= n.
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							// Sends the computed state, as a double, to the device's matrix line
							// through the page's IPC module.
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							// Stops after the first forced device, so a click makes at most one
							// SendDeviceValue call even when several notificable devices share the
							// line.
							break;
						}
						else
						{
							// The loop does not break here, so this warning appears once for each
							// matching device whose PassLevel is too high. Both texts come from
							// the synoptic's language table.
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}																
					j++;
				}
			}
			catch (Exception ex)
			{
				// Any failure in lookup, parsing, casting or sending ends the click with only the
				// exception text shown.
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Same flow and value mapping as btnTastiFunP1R3F2_Pagina3_Click, bound to button
		/// btnTastiFunP1R3F3, with 3 passed as CercaForzatura's second argument.
		/// </summary>
		private void btnTastiFunP1R3F3_Pagina3_Click(object sender, System.EventArgs e)
		{		
			try
			{
				// Must precede every read of btnForcing.Tag, because the ref call is what sets the
				// field for this button.
				if (!CercaForzatura("btnTastiFunP1R3F3", 3, ref btnForcing))
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunP1R3F3")
					{
						break;
					}
				}
				// Discards the last list entry when the search found no entry named
				// btnTastiFunP1R3F3.
				if (struForzatura.sNomeTasto != "btnTastiFunP1R3F3") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					// Line matching happens before the password test, so devices on other lines
					// never produce the warning.
					if(pDev.Notificable && pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							// Same toggle rule: a current "1" sends 0, and any other value sends
							// 1.
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								// Same stepping rule. For example, with n = 1 the values cycle
								// 0->1, 1->2, 2->0.
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							// Only the first permitted match on the line is forced.
							break;
						}
						else
						{
							// Repeats once for each matching device the password level does not
							// cover.
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same flow as the two handlers above, bound to button btnTastiFunP1R3F4 on page 3.
		/// </summary>
		private void btnTastiFunP1R3F4_Pagina3_Click(object sender, System.EventArgs e)
		{
		
			try
			{
				if (!CercaForzatura("btnTastiFunP1R3F4", 3, ref btnForcing))
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunP1R3F4")
					{
						break;
					}
				}
				// Ensures nTreStati comes from this button's own entry or from a fresh default,
				// never from the last entry in the list.
				if (struForzatura.sNomeTasto != "btnTastiFunP1R3F4") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					// Both Notificable and the matrix line from btnForcing.Tag must hold before
					// the password level is considered.
					if(pDev.Notificable && pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								// For example, with n = 3 and a current value of 5, the device is
								// reset to 0.
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							// Ends the scan after sending, so later devices on the same line keep
							// their values.
							break;
						}
						else
						{
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same flow, bound to button btnTastiFunP1R3F5 on page 3.
		/// </summary>
		private void btnTastiFunP1R3F5_Pagina3_Click(object sender, System.EventArgs e)
		{
		
			try
			{
				if (!CercaForzatura("btnTastiFunP1R3F5", 3, ref btnForcing))
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunP1R3F5")
					{
						break;
					}
				}
				if (struForzatura.sNomeTasto != "btnTastiFunP1R3F5") struForzatura = new stForzatura();
					
					
				int j = 0;
				// Stops here without sending when the IPC link test fails.
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					if(pDev.Notificable && pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								// A value of exactly n steps to n + 1, and the next click resets
								// it to 0.
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							break;
						}
						else
						{
							// The warning does not stop the scan, so a later device on the same
							// line can still be forced if its PassLevel allows.
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region NEW MENU DEI BASTONAGGI
		/// <summary>
		/// Same flow as the page-3 handlers above, bound to button btnTastiFunNewP1R3F4, and
		/// without a check for an empty Tag.
		/// </summary>
		private void btnTastiFunNewP1R3F4_Pagina3_Click(object sender, System.EventArgs e)
		{
		
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R3F4", 3, ref btnForcing))
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunNewP1R3F4")
					{
						break;
					}
				}
				if (struForzatura.sNomeTasto != "btnTastiFunNewP1R3F4") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					// Filters by line first, so warnings are limited to devices on the button's
					// matrix line.
					if(pDev.Notificable && pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							// At most one device is sent a value per click.
							break;
						}
						else
						{
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}				
						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Differs from the earlier handlers in two ways: CercaForzatura gets 1 as its second
		/// argument, and a Tag holding an empty string ends the click early.
		/// </summary>
		private void btnTastiFunNewP1R1F7_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R1F7", 1, ref btnForcing))
				{
					return;
				}

				// Convert.ToInt32 would throw FormatException on an empty string, so this return
				// ends the click quietly instead of through the catch. A Tag that is not a string
				// gives null here and passes this check.
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunNewP1R1F7")
					{
						break;
					}
				}
				// Falls back to a fresh entry when none is named btnTastiFunNewP1R1F7, so a toggle
				// is used unless the fresh entry says otherwise.
				if (struForzatura.sNomeTasto != "btnTastiFunNewP1R1F7") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					// Matrix line and Notificable are tested together, so the inner line test
					// repeats a condition already met.
					if(pDev.Notificable && pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							// Ends the scan after the first forced device.
							break;
						}
						else
						{
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same as btnTastiFunNewP1R1F7_Pagina3_Click, bound to button btnTastiFunNewP1R2F6 with 1
		/// passed to CercaForzatura.
		/// </summary>
		private void btnTastiFunNewP1R2F6_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R2F6", 1, ref btnForcing))
				{
					return;
				}

				// An empty Tag string ends the click before the lookup, the IPC test or any parse.
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunNewP1R2F6")
					{
						break;
					}
				}
				if (struForzatura.sNomeTasto != "btnTastiFunNewP1R2F6") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					// The device must be notificable and on the button's line before its PassLevel
					// is compared.
					if(pDev.Notificable && pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							// A single device is forced per click.
							break;
						}
						else
						{
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}				
					
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Scans in the other order: each notificable device is first compared against the password
		/// level, then skipped unless its matrix line matches.
		/// </summary>
		private void btnTastiFunNewP1R2F7_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R2F7", 1, ref btnForcing))
				{
					return;
				}

				if ((btnForcing.Tag as string) == "")
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunNewP1R2F7")
					{
						break;
					}
				}
				if (struForzatura.sNomeTasto != "btnTastiFunNewP1R2F7") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					// Only Notificable filters here, and the matrix line is tested separately
					// inside each branch below.
					if(pDev.Notificable)
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							// A device on another line is skipped only after it passes the
							// password check, so it costs a Tag parse but never triggers the
							// warning.
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							// Sends using the same mapping as the other handlers, driven by the
							// entry found for btnTastiFunNewP1R2F7.
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							break;
						}
						else if (pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							// The else-if above limits this warning to devices on the button's
							// line. Devices on other lines whose PassLevel is too high are passed
							// over silently.
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Uses the same password-first scan as btnTastiFunNewP1R2F7_Pagina3_Click, bound to button
		/// btnTastiFunNewP1R3F5.
		/// </summary>
		private void btnTastiFunNewP1R3F5_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R3F5", 1, ref btnForcing))
				{
					return;
				}

				// Returns before the scan so that an empty Tag string is never handed to
				// Convert.ToInt32.
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunNewP1R3F5")
					{
						break;
					}
				}
				if (struForzatura.sNomeTasto != "btnTastiFunNewP1R3F5") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					if(pDev.Notificable)
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							// Continues past every permitted device whose line differs, until the
							// first match is forced or the list ends.
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							break;
						}
						else if (pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							// Only shown for a device on the button's own line whose PassLevel is
							// above the current level.
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region MENU FRECCE BASTONAGGIO
		/// <summary>
		/// Uses the line-first scan again, bound to button btnTastiFunNewP1R3F6, with 1 passed to
		/// CercaForzatura.
		/// </summary>
		private void btnTastiFunNewP1R3F6_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R3F6", 1, ref btnForcing))
				{
					return;
				}

				if ((btnForcing.Tag as string) == "")
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunNewP1R3F6")
					{
						break;
					}
				}
				if (struForzatura.sNomeTasto != "btnTastiFunNewP1R3F6") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					// Matching the line up front means the password warning below only concerns
					// this button's devices.
					if(pDev.Notificable && pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							// Stops after the first device forced on that line.
							break;
						}
						else
						{
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Password-first scan, as in btnTastiFunNewP1R2F7_Pagina3_Click, bound to button
		/// btnTastiFunNewP1R3F7.
		/// </summary>
		private void btnTastiFunNewP1R3F7_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R3F7", 1, ref btnForcing))
				{
					return;
				}

				if ((btnForcing.Tag as string) == "")
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunNewP1R3F7")
					{
						break;
					}
				}
				if (struForzatura.sNomeTasto != "btnTastiFunNewP1R3F7") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					if(pDev.Notificable)
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							// Permitted devices on other lines are skipped here, after the
							// password comparison.
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							break;
						}
						else if (pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							// Unlike the line-first handlers, the line is matched only in the
							// else-if, which keeps the warning to this button's line.
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
						
					j++;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Password-first scan bound to button btnTastiFunNewP1R5F7, with 1 passed to
		/// CercaForzatura and an early return on an empty Tag.
		/// </summary>
		private void btnTastiFunNewP1R5F7_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!CercaForzatura("btnTastiFunNewP1R5F7", 1, ref btnForcing))
				{
					return;
				}

				// Guards the later Convert.ToInt32 calls against an empty Tag string.
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}

				stForzatura struForzatura = new stForzatura();
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					struForzatura = (stForzatura)(AG_aForzature[i]);
					if (struForzatura.sNomeTasto == "btnTastiFunNewP1R5F7")
					{
						break;
					}
				}
				if (struForzatura.sNomeTasto != "btnTastiFunNewP1R5F7") struForzatura = new stForzatura();
					
					
				int j = 0;
				if (!TestIpc()) return;
				SynopticPage ngBeam = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct vDevs in ngBeam.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device pDev = vDevs.Device;										
					if(pDev.Notificable)
					{						
						if (ngBeam.synoptic.PasswordLevel >= pDev.PassLevel)
						{					
							// Skips permitted devices whose matrix line differs from the parsed
							// Tag.
							if(pDev.MatrixLine != Convert.ToInt32(btnForcing.Tag)) continue;
							double Stato = 0;
							if (struForzatura.nTreStati == 0)
							{
								if (vDevs.Value.ToString() == "1")
								{
									Stato = 0;
								}
								else
								{
									Stato = 1;
								}
							}
							else
							{
								// For example, with n = 4 and a current value of 2, the loop sends
								// 3.
								if ((int)vDevs.Value > struForzatura.nTreStati)
								{
									Stato = 0;
								}
								else
								{
									for (int k = 0; k <= struForzatura.nTreStati; k++)
									{
										if ((int)vDevs.Value == k)
										{
											Stato = k + 1;
											break;
										}
									}
								}
							}								
							ngBeam.mod.ipc.SendDeviceValue(pDev.MatrixLine, Stato);	
							// Only the first permitted device on the button's line is forced.
							break;
						}
						else if (pDev.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								ngBeam.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}						
					j++;
				}
			}
			catch (Exception ex)
			{
				// The exception message is the only feedback for any failure in this handler.
				MessageBox.Show(ex.Message);
			}
		}


		#endregion

	}

	#endregion
}
