/*
 * Toggles or cycles one machine signal each time a function key is clicked, but only after a login
 * check. Each handler first refuses to act while the password manager's current level is 0. It
 * then looks up its own button name in BeamMainForm1.AG_aForzature to choose two-state or
 * three-state behaviour. Next it scans the devices of the first synoptic page for a notifiable
 * device whose MatrixLine equals the Tag of a paired btnTastiMan button. The new value is derived
 * from that device's current value and sent through the page's ipc channel, and the scan stops at
 * the first device written.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;

namespace BeamBoard
{
	public partial class Manutenzione : System.Windows.Forms.UserControl
	{
		#region APERTURA MANUTENZIONE
		/// <summary>
		/// Key F2 of page 1, row 4. It drives the device addressed by btnTastiManR4C6.Tag, not by
		/// its own Tag. Every handler in this file follows the same pattern with a different button
		/// pair.
		/// </summary>
		public void btnTastiFunP1R4F2_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				// When BeamMainForm1 is null the level check is skipped, but the lookup below
				// dereferences the form, so execution reaches the catch block and only the
				// exception text is shown.
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						// The refusal takes its text from message 6003 and its caption from
						// message 0 of the first synoptic page's language table. The same pair is
						// used for every refusal in this file.
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				// When the loop ends without a break, stForzature still holds the last entry it
				// examined, whether or not that entry matched.
				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunP1R4F2") 
						break;
				}
				// Without this reset, a non-matching last entry would supply its nTreStati. An
				// unlisted key therefore uses a freshly constructed stForzatura instead.
				if (stForzature.sNomeTasto != "btnTastiFunP1R4F2") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				// Only the first synoptic page is searched. Devices that are not Notificable are
				// skipped entirely, even if their MatrixLine matches.
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						// This compares the synoptic's PasswordLevel with the device's own
						// PassLevel. That is a separate check from the password manager level
						// tested at the top.
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// Convert.ToInt32 runs for each notifiable device. A Tag that cannot
							// be converted throws at the first such device, so nothing is sent and
							// the catch block reports it.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR4C6.Tag) )
							{
								double dDevVal;
								// When nTreStati is 0 the signal is a two-state toggle: a current
								// "1" sends 0, and any other text sends 1. Otherwise the value
								// cycles 0 to 1 to 2 and back to 0. For example, a current "1"
								// sends 2, and a current "2" or any unexpected text sends 0.
								if (stForzature.nTreStati==0) 
								{
									// The test compares the text form of Value, so only a value
									// whose text is exactly "1" counts as on.
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
								if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
								if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
                                    dDevVal = 0;

                                // The break ensures that only the first matching, permitted device
                                // receives the value.
                                synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR4C6.Tag))
						{					
							// A matching device whose PassLevel is too high triggers the refusal
							// message, but the scan continues. A later device with the same
							// MatrixLine could still be written.
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				// Any failure ends the click with only the exception message in a box. This
				// includes an unconvertible Tag or a missing synoptic page.
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F5 of page 1, row 4, paired with btnTastiManR4C7. It performs the same level check,
		/// mode lookup and single device write as the F2 handler.
		/// </summary>
		public void btnTastiFunP1R4F5_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				{
					// The extra braces only scope the block; the check behaves exactly like the
					// unbraced form in the other handlers.
					if (BeamMainForm1 != null)
						if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
						{
							SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
							MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}
				}
				#endregion

				#region Blocca Pezzo

				{
					BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
					for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
					{
						stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
						if (stForzature.sNomeTasto == "btnTastiFunP1R4F5") 
						break;
					}
					// Three-state cycling is used only if AG_aForzature holds an entry named
					// "btnTastiFunP1R4F5" with a non-zero nTreStati. Otherwise the newly
					// constructed entry decides the mode.
					if (stForzature.sNomeTasto != "btnTastiFunP1R4F5") stForzature = new BeamMainForm.stForzatura();

					int progr=0;
					SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				
					
						foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
					{
						Device dev = ds.Device;
						if (dev.Notificable==true) 
						{
							if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
							{
								// Only the device whose MatrixLine equals btnTastiManR4C7.Tag is
								// changed.
								if (dev.MatrixLine == Convert.ToInt32(btnTastiManR4C7.Tag) )
								{
									double dDevVal;
									if (stForzature.nTreStati==0) 
									{
										if (ds.Value.ToString()=="1")
											dDevVal=0;
										else
											dDevVal=1;
									}
									else
										if (ds.Value.ToString()=="0")	
										dDevVal=1;
									else
										if (ds.Value.ToString()=="1")	
										dDevVal=2;
									else
										dDevVal=0;

									// Writes the derived value and ends the scan, so at most one
									// device changes per click.
									synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
									break;
								}
							}
							else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR4C7.Tag))
							{					
								// This shows the refusal without breaking, so the user may see it
								// more than once if several devices share the line.
								MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
							}
						}
						progr++;
					}
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F3 of page 1, row 4, paired with btnTastiManR5C1.Tag. Its lookup key in
		/// AG_aForzature is the literal "btnTastiFunP1R4F3".
		/// </summary>
		public void btnTastiFunP1R4F3_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunP1R4F3") 
					break;
				}
				// The name tested here must match the loop's literal exactly. If it does not, the
				// reset always happens and three-state mode can never be selected.
				if (stForzature.sNomeTasto != "btnTastiFunP1R4F3") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// Renaming or re-tagging btnTastiManR5C1 changes which device this key
							// drives.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C1.Tag) )
							{
								double dDevVal;
								// Worked example: from a current "0", both modes send 1. The modes
								// diverge only from "1", where two-state sends 0 and three-state
								// sends 2.
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C1.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F4 of page 1, row 4, paired with btnTastiManR5C2.Tag. It follows the same sequence:
		/// level check, mode lookup, then a single device write.
		/// </summary>
		public void btnTastiFunP1R4F4_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunP1R4F4") 
					break;
				}
				// An unlisted key falls back to a new stForzatura rather than the last list entry.
				if (stForzature.sNomeTasto != "btnTastiFunP1R4F4") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// The device line comes from btnTastiManR5C2.Tag, converted to int for
							// each notifiable device.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C2.Tag) )
							{
								double dDevVal;
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								// Sends the toggled or cycled value and stops the scan at this
								// first match.
								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C2.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F2 of page 2, row 1, paired with btnTastiManR5C3.Tag and looked up in AG_aForzature
		/// as "btnTastiFunP2R1F2".
		/// </summary>
		public void btnTastiFunP2R1F2_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunP2R1F2") 
					break;
				}
				// Makes sure the mode comes only from this key's own entry, never from whichever
				// entry the loop saw last.
				if (stForzature.sNomeTasto != "btnTastiFunP2R1F2") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// If no notifiable device has this MatrixLine, the scan ends without
							// sending anything and without any message.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C3.Tag) )
							{
								double dDevVal;
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								// At most one SendDeviceValue call happens per click.
								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C3.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F3 of page 2, row 1, paired with btnTastiManR5C4.Tag.
		/// </summary>
		public void btnTastiFunP2R1F3_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				// These braces only group the nested check. Behaviour is the same as in the
				// handlers written without them.
				if (BeamMainForm1 != null)
				{
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				}
				#endregion

				#region Blocca Pezzo


				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunP2R1F3") 
					break;
				}
				// If no entry matches, the default entry replaces the last one examined.
				if (stForzature.sNomeTasto != "btnTastiFunP2R1F3") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// Only notifiable devices within the synoptic's password level and on
							// this MatrixLine are written.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C4.Tag) )
							{
								double dDevVal;
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								// Writes the new value and stops the scan.
								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C4.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F4 of page 2, row 1, paired with btnTastiManR5C5.Tag and keyed as
		/// "btnTastiFunP2R1F4" in AG_aForzature.
		/// </summary>
		public void btnTastiFunP2R1F4_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunP2R1F4") 
					break;
				}
				// Falls back to a fresh entry when this key is not listed.
				if (stForzature.sNomeTasto != "btnTastiFunP2R1F4") stForzature = new BeamMainForm.stForzatura();
			
				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// The device is chosen by btnTastiManR5C5.Tag, not by the clicked key.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C5.Tag) )
							{
								double dDevVal;
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								// Sends the value and ends the scan at the first permitted match.
								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C5.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F5 of page 2, row 1, paired with btnTastiManR5C6.Tag.
		/// </summary>
		public void btnTastiFunP2R1F5_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunP2R1F5") 
					break;
				}
				// A missing entry means the fresh stForzatura decides between toggle and cycle.
				if (stForzature.sNomeTasto != "btnTastiFunP2R1F5") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// A non-numeric btnTastiManR5C6.Tag throws here and is reported by the
							// catch block.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C6.Tag) )
							{
								double dDevVal;
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								// Only this first permitted match is written.
								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR5C6.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}


		/// <summary>
		/// Key F4 of row 3 on the newer page 1, paired with btnTastiManR3C4.Tag. Its lookup key is
		/// "btnTastiFunNewP1R3F4".
		/// </summary>
		public void btnTastiFunNewP1R3F4_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunNewP1R3F4") 
					break;
				}
				// Resets to a fresh entry when the key is absent from AG_aForzature.
				if (stForzature.sNomeTasto != "btnTastiFunNewP1R3F4") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// Selects the device on the line given by btnTastiManR3C4.Tag.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR3C4.Tag) )
							{
								double dDevVal;
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								// Sends the derived value, then stops.
								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR3C4.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F7 of row 1 on the newer page 1, paired with btnTastiManR1C7.Tag.
		/// </summary>
		public void btnTastiFunNewP1R1F7_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunNewP1R1F7") 
					break;
				}
				// Keeps the mode tied to this key's own entry, or to a fresh default.
				if (stForzature.sNomeTasto != "btnTastiFunNewP1R1F7") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// Only the device on btnTastiManR1C7.Tag's line is written.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR1C7.Tag) )
							{
								double dDevVal;
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								// One write per click, then the scan ends.
								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR1C7.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Key F6 of row 2 on the newer page 1, paired with btnTastiManR2C6.Tag. That is the same
		/// button whose click handler runs the maintenance reset in the other file.
		/// </summary>
		public void btnTastiFunNewP1R2F6_Click(object sender, System.EventArgs e)
		{
			try
			{

				#region Controllo Password
				if (BeamMainForm1 != null)
					if (BeamMainForm1._pswManager.CurrentPasswordLevel == 0)
					{
						SynopticPage synp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show(this.ParentForm, synp.synoptic.synLang.GetMessage(6003), synp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				#endregion

				#region Blocca Pezzo

				BeamMainForm.stForzatura stForzature = new BeamMainForm.stForzatura();
				for (int i= 0;i<BeamMainForm1.AG_aForzature.Count;i++)
				{
					stForzature = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
					if (stForzature.sNomeTasto == "btnTastiFunNewP1R2F6") 
					break;
				}
				// Falls back to a fresh entry when "btnTastiFunNewP1R2F6" is not listed.
				if (stForzature.sNomeTasto != "btnTastiFunNewP1R2F6") stForzature = new BeamMainForm.stForzatura();

				int progr=0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach( DeviceStruct ds in synPage.digitalSynoptic1.synoptDevices )
				{
					Device dev = ds.Device;
					if (dev.Notificable==true) 
					{
						if (synPage.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							// The device line is read from btnTastiManR2C6.Tag. The maintenance
							// handler instead reads the line from its list entry's sTag.
							if (dev.MatrixLine == Convert.ToInt32(btnTastiManR2C6.Tag) )
							{
								double dDevVal;
								if (stForzature.nTreStati==0) 
								{
									if (ds.Value.ToString()=="1")
										dDevVal=0;
									else
										dDevVal=1;
								}
								else
									if (ds.Value.ToString()=="0")	
									dDevVal=1;
								else
									if (ds.Value.ToString()=="1")	
									dDevVal=2;
								else
									dDevVal=0;

								// Sends the toggled or cycled value and stops scanning.
								synPage.mod.ipc.SendDeviceValue(dev.MatrixLine, dDevVal);
								break;
							}
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiManR2C6.Tag))
						{					
							MessageBox.Show(this.ParentForm,synPage.synoptic.synLang.GetMessage(6003),synPage.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						}
					}
					progr++;
				}
				#endregion
			}
			catch(Exception e1)
			{
				// Shows only the exception message; nothing already sent is undone.
				MessageBox.Show(e1.Message);
			}
		}
		#endregion


	}


}
