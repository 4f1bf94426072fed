/*
 * Handles forcing buttons for the first rows of page 1. Each click handler first checks the button
 * with CercaForzatura, which gets the shared btnForcing field by ref. It then finds the button's
 * stForzatura entry in AG_aForzature. Once TestIpc succeeds, it looks through the devices of the
 * first synoptic for the one on the button's matrix line and sends that device its next value over
 * IPC. btnTastiFunNewP1R7F7_Pagina_Click works the other way: it reads the device's current value
 * and mirrors it onto the Checked state of its buttons, sending nothing. In every handler,
 * exceptions are logged, and they reach the status bar through SettaErrSys only when nothing else
 * is already shown there.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms; 
using Tao.OpenGl;
using RalneVo.CncInizialization.v2;
using RalneVo.SelveZo;
using RalneVo.CadLibrary.v2;
using RalneVo.ProgList.v2;
using DevComponents.DotNetBar;
using System.Data.SqlClient;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		#region Forzature

		/// <summary>
		/// Mirrors the current value of the device assigned to btnTastiFunNewP1R7F7 onto the
		/// Checked state of that button's copies, either the six menu copies or the one on the
		/// _Forzature panel. Nothing is sent to the device. The method is public and takes no
		/// sender or event arguments.
		/// </summary>
		public void btnTastiFunNewP1R7F7_Pagina_Click()
		{
			// The search loop overwrites this with every entry it visits, so after the loop it
			// holds the wanted entry only when bForza has been set.
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunNewP1R7F7", 1, ref btnForcing))
				{
					// A false result from CercaForzatura ends the handler before the configuration
					// list or the synoptic is touched.
					return;
				}
				// bForza records whether the loop really hit the entry. Without it, a failed
				// search would leave stForzare holding the last entry of the list, with another
				// button's tag and state count.
				bool bForza = false;
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunNewP1R7F7")
					{
						bForza = true;
						break;
					}
				}
				if (!bForza)
				{
					// With no entry for this button there is no sTag to name the device line, so
					// the handler stops.
					return;
				}
				// cerco lo stato
				if (!TestIpc()) return;
				// The synoptic is read only after TestIpc has succeeded; a false result returns
				// silently.
				SynopticPage sp;
				// The device scan always uses the first element of synoptics, while the catch
				// block below reads the first element of synPageList.
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					// Devices that are not Notificable are passed over even when their matrix line
					// matches.
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							// Here the device line comes from the configuration entry's sTag, not
							// from btnForcing.Tag as in the handlers below. A non-numeric sTag
							// makes Convert.ToInt32 throw, and the catch handles it.
							if (devices.MatrixLine == Convert.ToInt32(stForzare.sTag))
							{
								// Worked values: a two-state entry (nTreStati 0) turns a device
								// value of "1" into 1 and anything else into 0. A multi-state
								// entry turns only "0" into 0, so 1, 2 or 3 all give 1 and check
								// the button.
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									// The comparison is on the text form of the value, so its
									// ToString must be exactly "1".
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 1; 
									}
									else
									{
										dValueToSend = 0; 
									}
								}
								// tre stati
								else
								{
									if (ds.Value.ToString() == "0")
									{
										dValueToSend = 0;
									}
									else
									{
										dValueToSend = 1; 
									}
								}


								// dValueToSend can only be 0 or 1 here, so exactly one of the two
								// branches runs.
								if (dValueToSend == 1)
								{
									// nTipo 0 means the menu form of the button, which has a copy
									// on each of six pages. All six are set together so every page
									// shows the same state.
									if (stForzare.nTipo == 0)			// menu
									{
										btnTastiFunNewP1R7F7_Pagina1.Checked = true;
										btnTastiFunNewP1R7F7_Pagina2.Checked = true;
										btnTastiFunNewP1R7F7_Pagina3.Checked = true;
										btnTastiFunNewP1R7F7_Pagina4.Checked = true;
										btnTastiFunNewP1R7F7_Pagina5.Checked = true;
										btnTastiFunNewP1R7F7_Pagina6.Checked = true;
									}
									else
									{
										// When _Forzature is null, this break leaves the device
										// loop at once and no button is updated.
										if (_Forzature == null)
										{
											break;
										}
										_Forzature.btnTastiFunNewP1R7F7.Checked = true;
									}									
								}
								else if (dValueToSend == 0)
								{
									if (stForzare.nTipo == 0)			// menu
									{
										btnTastiFunNewP1R7F7_Pagina1.Checked = false;
										btnTastiFunNewP1R7F7_Pagina2.Checked = false;
										btnTastiFunNewP1R7F7_Pagina3.Checked = false;
										btnTastiFunNewP1R7F7_Pagina4.Checked = false;
										btnTastiFunNewP1R7F7_Pagina5.Checked = false;
										btnTastiFunNewP1R7F7_Pagina6.Checked = false;
									}
									else
									{
										if (_Forzature == null)
										{
											break;
										}
										_Forzature.btnTastiFunNewP1R7F7.Checked = false;
									}
								}
								// Only the first matching device with enough password level drives
								// the buttons; the loop ends here.
								break;
							}
							else
							{
								continue;
							}
						}
						else if (devices.MatrixLine == Convert.ToInt32(stForzare.sTag))
						{
							// Shown when the device sits on the button's line but the current
							// PasswordLevel is below the device's PassLevel. The loop goes on
							// afterwards, so each such device on that line gives its own warning.
							MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (Exception e)
			{
				// SettaErrSys is called only when the status bar is empty and the first module of
				// the first synoptic page has no errors listed, so an exception never replaces a
				// message already on show.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + e.Message, 5);
					}
				}
				// Logging happens in every case, under this method's name, with the exception
				// message followed by its stack trace.
				Funzioni.ScriveDebug("btnTastiFunNewP1R7F7_Pagina_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					e.Message.ToString() + e.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}		
		/// <summary>
		/// Forces the device on the matrix line held in btnForcing.Tag to its next value. Two-state
		/// devices toggle between 0 and 1; multi-state devices step up by one per click and wrap
		/// back to 0. Only the first matching device is written.
		/// </summary>
		private void btnTastiFunP1R1F3_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R1F3", 1, ref btnForcing))
				{
					// btnForcing is a single shared field. The Tag read next is whatever it holds
					// after CercaForzatura returns.
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R1F3")
					{
						break;
					}
				}
				// After a failed search the loop leaves stForzare on the last list entry, so it is
				// replaced by a new stForzatura. That way another button's state count is never
				// used.
				if (stForzare.sNomeTasto != "btnTastiFunP1R1F3") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						// This early continue drops devices on other lines before the password
						// test. As a result, the inner MatrixLine test always holds, and the
						// warning in the else branch concerns only the button's own device.
						if (devices.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						{
							continue;
						}
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								// Worked values for two states: a device reading "1" is sent 0,
								// and any other reading is sent 1, so each click inverts it.
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0; 
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									// Worked values with nTreStati 2: 0 sends 1, 1 sends 2, and 2
									// sends 3. A reading of 3 is above 2, so it sends 0. The cycle
									// therefore has nTreStati + 2 values.
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0; 
									}
									else
									{
										// Only readings from 0 to nTreStati can match. A negative
										// reading matches nothing and leaves dValueToSend at 0.
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1; 
												break;
											}
										}
									}
								}
								// The new value goes out on the module's IPC link for this line.
								// The break means one click forces at most one device.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
                        else
                        {
                            // Reached only for the button's own line, because other lines were
                            // already skipped above. The loop then moves on without sending
                            // anything.
                            MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// The same rule as the other handlers: the status bar gets the error only when it
				// is empty and the first module has no errors queued.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				// Always logged with this handler's name, whether or not the status bar was
				// updated.
				Funzioni.ScriveDebug("btnTastiFunP1R1F3_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		/// <summary>
		/// Same forcing cycle as btnTastiFunP1R1F3, for the device behind btnTastiFunP1R1F5. Here
		/// the password test comes before the line test.
		/// </summary>
		private void btnTastiFunP1R1F5_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R1F5", 1, ref btnForcing))
				{
					// Stops without a message when CercaForzatura rejects this button.
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					// An empty shortcut tag means no device line is assigned, so nothing is
					// forced.
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R1F5")
					{
						break;
					}
				}
				// The reset keeps the values of a different button's entry from leaking in when
				// this button has none.
				if (stForzare.sNomeTasto != "btnTastiFunP1R1F5") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							// Convert.ToInt32(btnForcing.Tag) is evaluated again for each device.
							// A non-numeric Tag throws at the first notificable device and ends in
							// the catch.
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0;
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									// Worked values with nTreStati 1: 0 sends 1, 1 sends 2, and a
									// reading of 2 is above 1, so it sends 0.
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0;
									}
									else
									{
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1;
												break;
											}
										}
									}
								}
								// Sending and then breaking means later devices on the same line
								// are never written.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
                        else if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The line test on this else branch keeps protected devices on other
                            // lines from raising the warning.
                            MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// The error is pushed to SettaErrSys only when no status text and no module error
				// are already present.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				// The log entry joins the message and stack trace into one text, tagged with this
				// handler's name.
				Funzioni.ScriveDebug("btnTastiFunP1R1F5_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		/// <summary>
		/// Forcing handler for btnTastiFunP1R1F6, with the same lookup, state cycle and password
		/// rule as btnTastiFunP1R1F5.
		/// </summary>
		private void btnTastiFunP1R1F6_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R1F6", 1, ref btnForcing))
				{
					// No forcing and no message when CercaForzatura returns false.
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R1F6")
					{
						break;
					}
				}
				// Without this reset, an unmatched search would leave the entry of whatever button
				// is last in AG_aForzature.
				if (stForzare.sNomeTasto != "btnTastiFunP1R1F6") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									// Worked values: a reading of "1" is sent 0 and a reading of
									// "0" is sent 1.
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0; 
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									// Worked values with nTreStati 3: a reading of 5 is above 3
									// and is sent 0, which restarts the cycle.
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0; 
									}
									else
									{
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1; 
												break;
											}
										}
									}
								}
								// The value is written through sp.mod.ipc for the device's own
								// MatrixLine, which equals the Tag here.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
                        else if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The operator sees the localized insufficient-password text with the
                            // localized alarm caption, and the device is left unchanged.
                            MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// The exception text is prefixed with "BeamBoard: " before it reaches SettaErrSys.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiFunP1R1F6_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		/// <summary>
		/// Forcing handler for btnTastiFunP1R1F7, following the same steps as the other P1R1
		/// handlers.
		/// </summary>
		private void btnTastiFunP1R1F7_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R1F7", 1, ref btnForcing))
				{
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					// A Tag that is an empty string ends the click here. Any non-empty text must
					// later parse as an integer line number.
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R1F7")
					{
						break;
					}
				}
				// The reset is needed because the loop variable is the result variable: a failed
				// search leaves it on the final entry.
				if (stForzare.sNomeTasto != "btnTastiFunP1R1F7") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							// Devices are matched on MatrixLine alone; the first notificable,
							// permitted device on that line is the one forced.
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0; 
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									// A reading above nTreStati is treated as the end of the cycle
									// and brought back to 0.
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0; 
									}
									else
									{
										// The loop finds the reading's own index and sends the
										// next one up, so a reading of 1 becomes 2.
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1; 
												break;
											}
										}
									}
								}
								// At most one SendDeviceValue call happens per click.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
                        else if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // This warning is shown for every notificable device on the line whose
                            // PassLevel is above the current PasswordLevel.
                            MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// Status-bar reporting is skipped when an error is already visible, but the debug
				// log below is still written.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiFunP1R1F7_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		/// <summary>
		/// Forcing handler for btnTastiFunP1R1F8, with the same toggle or stepping behaviour as the
		/// other handlers in this region.
		/// </summary>
		private void btnTastiFunP1R1F8_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R1F8", 1, ref btnForcing))
				{
					// CercaForzatura decides whether this button may force at all; a false result
					// means no device is read.
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R1F8")
					{
						break;
					}
				}
				// An unmatched search falls back to a new stForzatura, not to the last entry the
				// loop visited.
				if (stForzare.sNomeTasto != "btnTastiFunP1R1F8") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							// The line number comes from the button's Tag, not from the
							// configuration entry's sTag.
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0; 
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									// Worked values with nTreStati 4: readings 0 to 4 send 1 to 5,
									// and any reading above 4 sends 0.
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0; 
									}
									else
									{
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1; 
												break;
											}
										}
									}
								}
								// The break right after the send ends the scan, so a second device
								// on the same line is not forced.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
                        else if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // No value is sent on this path; the click only raises the warning.
                            MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// Both conditions must hold, an empty status bar and an empty error list on the
				// first module, before SettaErrSys is called.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiFunP1R1F8_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		/// <summary>
		/// Forcing handler for btnTastiFunP1R1F9, the last of row 1.
		/// </summary>
		private void btnTastiFunP1R1F9_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R1F9", 1, ref btnForcing))
				{
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					// Stops here when the button's shortcut tag is the empty string.
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R1F9")
					{
						break;
					}
				}
				// When this button has no configuration entry, the default-constructed entry
				// decides between the two-state and multi-state paths.
				if (stForzare.sNomeTasto != "btnTastiFunP1R1F9") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									// The two-state test compares text, so the reading's ToString
									// must be exactly "1" to be sent 0.
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0; 
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0; 
									}
									else
									{
										// The bound is inclusive, so the top reading nTreStati is
										// still matched and sent nTreStati + 1.
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1; 
												break;
											}
										}
									}
								}
								// The chosen value is written once and the scan ends.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
                        else if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// This guard keeps an exception from hiding a message or module error already on
				// show.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiFunP1R1F9_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		/// <summary>
		/// Forcing handler for btnTastiFunP1R2F2, the first handled button of row 2, with the same
		/// cycle as row 1.
		/// </summary>
		private void btnTastiFunP1R2F2_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R2F2", 1, ref btnForcing))
				{
					// Returns without any message when CercaForzatura rejects the button.
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R2F2")
					{
						break;
					}
				}
				// Resets stForzare when the loop ended without finding btnTastiFunP1R2F2.
				if (stForzare.sNomeTasto != "btnTastiFunP1R2F2") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							// A Tag that is not a number throws at this conversion, and the
							// exception goes to the catch.
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0; 
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									// Worked values with nTreStati 2: a reading of 7 is above 2,
									// so it is sent 0.
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0; 
									}
									else
									{
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1; 
												break;
											}
										}
									}
								}
								// Only the first permitted device on the Tag's line receives the
								// value.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
                        else if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // The warning does not stop the loop; later devices are still checked.
                            MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// The status-bar error is set with level 5 only under the empty-bar,
				// no-module-error condition.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiFunP1R2F2_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		/// <summary>
		/// Forcing handler for btnTastiFunP1R2F3, with the same steps as btnTastiFunP1R2F2.
		/// </summary>
		private void btnTastiFunP1R2F3_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R2F3", 1, ref btnForcing))
				{
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					// An empty-string Tag means no device line, so the click does nothing.
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R2F3")
					{
						break;
					}
				}
				// Without this reset, stForzare would keep the state count of the last configured
				// button.
				if (stForzare.sNomeTasto != "btnTastiFunP1R2F3") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									// Worked values: a two-state device reading "1" is switched
									// off with 0; any other reading is switched on with 1.
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0; 
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0; 
									}
									else
									{
										// A reading that is not a whole number from 0 to nTreStati
										// matches nothing here, so 0 is sent.
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1; 
												break;
											}
										}
									}
								}
								// The value goes out over IPC, and the break stops the device
								// scan.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
                        else if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                        {
                            // Raised only for the device on the Tag's line whose password level is
                            // too high for the current user level.
                            MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
                                sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// The exception is reported in the status bar only when that bar is blank and no
				// module error is pending.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiFunP1R2F3_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		/// <summary>
		/// Forcing handler for btnTastiFunP1R2F4, the last handler of this region, following the
		/// same cycle.
		/// </summary>
		private void btnTastiFunP1R2F4_Pagina1_Click(object sender, EventArgs e)
		{
			stForzatura stForzare = new stForzatura();
			try
			{
				// controllo forzature
				if (!CercaForzatura("btnTastiFunP1R2F4", 1, ref btnForcing))
				{
					// A false result from CercaForzatura ends the click before the Tag is read.
					return;
				}
				// controllo le shortcut
				if ((btnForcing.Tag as string) == "")
				{
					return;
				}
				// cerco il dispositivo
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzare = (stForzatura)AG_aForzature[i];
					if (stForzare.sNomeTasto == "btnTastiFunP1R2F4")
					{
						break;
					}
				}
				// Falls back to a new entry when btnTastiFunP1R2F4 is not in AG_aForzature.
				if (stForzare.sNomeTasto != "btnTastiFunP1R2F4") stForzare = new stForzatura();
				// cerco lo stato
				if (!TestIpc()) return;
				SynopticPage sp;
				sp = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device devices = ds.Device;
					if (devices.Notificable == true)
					{
						if (sp.synoptic.PasswordLevel >= devices.PassLevel)
						{
							// The MatrixLine match uses the Tag number; other devices fall through
							// to the continue below.
							if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double dValueToSend = 0;
								// due stati
								if (stForzare.nTreStati == 0)
								{
									if (ds.Value.ToString() == "1")
									{
										dValueToSend = 0; 
									}
									else
									{
										dValueToSend = 1; 
									}
								}
								// tre stati
								else
								{
									// Worked values with nTreStati 1: a reading of 1 is sent 2,
									// and a reading of 2 is sent 0.
									if ((int)ds.Value > stForzare.nTreStati)
									{
										dValueToSend = 0; 
									}
									else
									{
										for (int index = 0; index <= stForzare.nTreStati; index++)
										{
											if ((int)ds.Value == index)
											{
												dValueToSend = index + 1; 
												break;
											}
										}
									}
								}
								// One device at most is forced, because the loop breaks right
								// after the send.
								sp.mod.ipc.SendDeviceValue(devices.MatrixLine, dValueToSend);
							    break;
							}
							else
							{
								continue;
							}
						}
						else if (devices.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							// The current PasswordLevel is below the device's PassLevel, so the
							// operator is warned and no value is sent.
							MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								sp.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The same guard as the other handlers keeps an existing status message or module
				// error visible.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + ex.Message, 5);
					}
				}
				// The debug log is written for every exception, with this handler's name, its
				// message and its stack trace.
				Funzioni.ScriveDebug("btnTastiFunP1R2F4_Pagina1_Click", Convert.ToInt32(FunzioniGlobali.TYL.ScriptError), (int)FunzioniGlobali.CopyType.NO_COPY,
					ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,
					AG_sLingua, false);
			}
		}
		#endregion
	}
}
