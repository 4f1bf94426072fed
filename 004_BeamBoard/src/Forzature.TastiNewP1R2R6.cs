/*
 * Sends a new value to one device when a function button on the Forzature control is clicked,
 * using the IPC link of the first synoptic page. Each handler follows the same path. It refuses
 * the click when the password manager level is 0. It then finds the button's entry in
 * BeamMainForm1.AG_aForzature by a name string and walks the page's devices to the first
 * notificable one whose MatrixLine equals the button's Tag. From the current value it computes
 * either a two-value toggle or a counter that wraps to 0, chosen by the entry's nTreStati, and
 * sends the result. Any exception is reported in a plain message box.
 */
using System;
using System.Windows.Forms;
using RalneVo.DigitalSynoptic.v2;



namespace BeamBoard
{
  	/// <summary>
   	/// Descrizione di riepilogo per Forzature.
   	/// </summary>
 	public partial class Forzature : System.Windows.Forms.UserControl
   	{
     	/// <summary>
     	/// Handles btnTastiFunNewP1R2F6. The button's Tag must hold the device's MatrixLine as a
     	/// number: a null Tag makes Convert.ToInt32 return 0, and non-numeric text throws into the
     	/// catch block. The string literal in the lookup and the button field read for Tag must
     	/// name the same button, or the entry and the device will not correspond.
     	/// </summary>
     	public void btnTastiFunNewP1R2F6_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Level 0 stops here with localized message 6003 and caption message 0. When
				// BeamMainForm1 is null this guard is skipped, the later access to AG_aForzature
				// throws, and the user sees the exception text instead.
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				// Linear scan that stops at the first entry whose sNomeTasto equals this button's
				// name, so with duplicate names the earliest entry wins.
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R2F6")
						break;
				}
				// After a scan with no match, the variable holds the last list entry, or the
				// initial instance if the list is empty. It is replaced with a fresh entry so that
				// another button's nTreStati is never used.
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R2F6") stTempForzatura = new BeamMainForm.stForzatura();
				// Only the first synoptic page is consulted; an empty synoptics collection makes
				// this index throw.
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					// Devices that are not Notificable are passed over silently.
					if (dev.Notificable) 
					{
						// This compares the page's synoptic.PasswordLevel, not the _pswManager
						// level tested at the top, so both levels must allow the action.
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R2F6.Tag))
								continue;
							Double dbNewVal = 0;
							// With nTreStati 0 the value is a plain toggle compared as text: "1"
							// becomes 0, and anything else, such as 0 or 2, becomes 1.
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								// Stepped mode: any value above nTreStati wraps to 0. With
								// nTreStati 2 the sequence is 0→1, 1→2, 2→3, 3→0.
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									// For a value from 0 to nTreStati the loop yields value + 1. A
									// negative value matches no j, so dbNewVal stays 0. If the
									// (int) cast is not valid for Value's runtime type, it throws
									// into the catch block.
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							// The break after sending stops at the first authorized matching
							// device, so later devices on the same line keep their values.
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R2F6.Tag))	
						{
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Shown without an owner window, unlike the warnings above, which pass
				// this.ParentForm.
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R2F7 with the same steps as the P1R2F6 handler, keyed by its own
     	/// name string and Tag.
     	/// </summary>
     	public void btnTastiFunNewP1R2F7_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R2F7")
						break;
				}
				// Without a matching entry, the fresh instance's nTreStati decides between toggle
				// and stepped mode.
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R2F7") stTempForzatura = new BeamMainForm.stForzatura();
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R2F7.Tag))
								continue;
							Double dbNewVal = 0;
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								// With nTreStati 1 the cycle has three values: 0→1, 1→2, 2→0.
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							// If no notificable, authorized device carries this line, the loop
							// ends with nothing sent and no message.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R2F7.Tag))	
						{
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R3F5 with the same steps, keyed by the string
     	/// btnTastiFunNewP1R3F5 and that button's Tag.
     	/// </summary>
     	public void btnTastiFunNewP1R3F5_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R3F5")
						break;
				}
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R3F5") stTempForzatura = new BeamMainForm.stForzatura();
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							// The Tag is converted again for every device checked, so a bad Tag
							// throws on the first notificable, authorized device.
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R3F5.Tag))
								continue;
							Double dbNewVal = 0;
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								// With nTreStati 3 a value of 3 steps to 4, and 4 or anything
								// higher becomes 0.
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R3F5.Tag))	
						{
							// This warning comes from the per-device level check and is separate
							// from the level-0 warning at the top.
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R3F6 with the same steps, keyed by its own name and Tag.
     	/// </summary>
     	public void btnTastiFunNewP1R3F6_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				// The list is read by index and each item is cast to stForzatura; an item of
				// another type throws into the catch block.
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R3F6")
						break;
				}
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R3F6") stTempForzatura = new BeamMainForm.stForzatura();
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R3F6.Tag))
								continue;
							Double dbNewVal = 0;
							// The toggle compares the ToString text of Value, so only a value
							// whose text is exactly "1" is switched off.
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							// Only one value is sent per click, to the device's MatrixLine, which
							// equals this button's Tag at this point.
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R3F6.Tag))	
						{
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R3F7 with the same steps, keyed by its own name and Tag.
     	/// </summary>
     	public void btnTastiFunNewP1R3F7_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only an exact level of 0 is refused here; any other level goes on to the
				// per-device check.
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R3F7")
						break;
				}
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R3F7") stTempForzatura = new BeamMainForm.stForzatura();
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						// Devices at or below the page password level are acted on; a higher
						// PassLevel leads to the warning branch instead.
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R3F7.Tag))
								continue;
							Double dbNewVal = 0;
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							// The new value depends only on the device's current value and
							// nTreStati, not on which page level allowed it.
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R3F7.Tag))	
						{
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R5F7 with the same steps, keyed by its own name and Tag.
     	/// </summary>
     	public void btnTastiFunNewP1R5F7_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R5F7")
						break;
				}
				// Resetting here keeps a last-scanned entry from another button from setting this
				// button's mode.
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R5F7") stTempForzatura = new BeamMainForm.stForzatura();
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R5F7.Tag))
								continue;
							Double dbNewVal = 0;
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									// The loop runs j from 0 up to and including nTreStati, so the
									// top step nTreStati still advances by one before wrapping.
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R5F7.Tag))	
						{
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R6F1 with the same steps, keyed by its own name and Tag.
     	/// </summary>
     	public void btnTastiFunNewP1R6F1_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R6F1")
						break;
				}
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R6F1") stTempForzatura = new BeamMainForm.stForzatura();
				// The same first page supplies the devices, the password level, the language
				// messages and the IPC link used to send.
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							// A device whose MatrixLine differs is skipped with continue, which
							// leaves the search running for the matching one.
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R6F1.Tag))
								continue;
							Double dbNewVal = 0;
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R6F1.Tag))	
						{
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R6F2 with the same steps, keyed by its own name and Tag.
     	/// </summary>
     	public void btnTastiFunNewP1R6F2_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R6F2")
						break;
				}
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R6F2") stTempForzatura = new BeamMainForm.stForzatura();
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R6F2.Tag))
								continue;
							Double dbNewVal = 0;
							// A nonzero nTreStati switches to stepped mode even when it is
							// negative; then any value of 0 or more exceeds it and becomes 0.
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							// Sent through the page's mod.ipc, then the device loop ends.
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R6F2.Tag))	
						{
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R6F3 with the same steps, keyed by its own name and Tag.
     	/// </summary>
     	public void btnTastiFunNewP1R6F3_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The level-0 warning uses the language of the first synoptic page, the same page
				// the devices come from.
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R6F3")
						break;
				}
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R6F3") stTempForzatura = new BeamMainForm.stForzatura();
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R6F3.Tag))
								continue;
							Double dbNewVal = 0;
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										// The first j equal to the current value sets the result;
										// for example, a value of 0 with any nTreStati of 1 or
										// more becomes 1.
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R6F3.Tag))	
						{
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
     	/// <summary>
     	/// Handles btnTastiFunNewP1R6F4 with the same steps, keyed by its own name and Tag. A
     	/// copied handler needs both the string and the button field changed.
     	/// </summary>
     	public void btnTastiFunNewP1R6F4_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage synTemp = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
					MessageBox.Show(this.ParentForm, synTemp.synoptic.synLang.GetMessage(6003), synTemp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				BeamMainForm.stForzatura stTempForzatura = new BeamMainForm.stForzatura();
				for (int i= 0; i < BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempForzatura = ((BeamMainForm.stForzatura)(BeamMainForm1.AG_aForzature[i]));
					if (stTempForzatura.sNomeTasto == "btnTastiFunNewP1R6F4")
						break;
				}
				// The fresh entry used when no match is found carries no button name, so nothing
				// later depends on sNomeTasto.
				if (stTempForzatura.sNomeTasto != "btnTastiFunNewP1R6F4") stTempForzatura = new BeamMainForm.stForzatura();
				SynopticPage synPagRif = (SynopticPage) (BeamMainForm1._devicesAndMsg.synoptics[0]);
				foreach(DeviceStruct synDev in synPagRif.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = synDev.Device;
					if (dev.Notificable) 
					{
						if (synPagRif.synoptic.PasswordLevel >= dev.PassLevel)
						{
							if (dev.MatrixLine != Convert.ToInt32(btnTastiFunNewP1R6F4.Tag))
								continue;
							Double dbNewVal = 0;
							if (stTempForzatura.nTreStati == 0)
							{
								if (synDev.Value.ToString() == "1")
									dbNewVal = 0;
								else
									dbNewVal = 1;
							}
							else
							{
								if ((int)synDev.Value > stTempForzatura.nTreStati)
									dbNewVal = 0;
								else
								{
									for (int j = 0; j <= stTempForzatura.nTreStati; j++)
									{
										if ((int)synDev.Value == j)
										{
											dbNewVal = j + 1;
											break;
										}
									}
								}
							}
							// The value stays a Double even though every branch computes a whole
							// number.
							synPagRif.mod.ipc.SendDeviceValue(dev.MatrixLine, dbNewVal);
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R6F4.Tag))	
						{
							// Repeated for each matching device the page level does not cover.
							MessageBox.Show(this.ParentForm, synPagRif.synoptic.synLang.GetMessage(6003), synPagRif.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK,MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any failure in lookup, casting, Tag conversion or sending ends up here, and
				// nothing is sent after it.
				MessageBox.Show(ex.Message);
			}
		}
   	}
}
