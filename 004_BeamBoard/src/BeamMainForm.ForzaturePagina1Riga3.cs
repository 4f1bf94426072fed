/*
 * Function keys on the first synoptic page each force or cycle one plant device. Every handler
 * takes the same path: CercaForzatura resolves the key into the shared btnForcing field, and
 * AG_aForzature supplies the entry whose sNomeTasto matches the key name. TestIpc must then pass.
 * The devices of synoptics[0] are scanned for the notifiable, permitted one whose MatrixLine
 * equals the button Tag. The next value comes from that device's current value and the entry's
 * nTreStati, and is sent through page.mod.ipc. The handlers differ only in the key name and in how
 * they report exceptions.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Timers;

using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.CadLibrary.v2;


namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		/// <summary>
		/// Handles the P1R2F5 key. Unlike the other handlers, it records failures as a system error
		/// and in the debug log instead of a message box.
		/// </summary>
		private void btnTastiFunP1R2F5_Pagina1_Click(object sender, System.EventArgs e)
		{
			int nIndiceForzatura;
			// Starts as a default entry. It is kept only when AG_aForzature is empty, since the
			// search loop below overwrites it on every pass.
			stForzatura st = new stForzatura();
			SynopticPage page;
			try
			{
				// CercaForzatura fills btnForcing by ref. btnForcing is a form field shared by
				// every handler here, so its Tag reflects the last key looked up. A false result
				// ends the click before anything reaches the controller.
				if (CercaForzatura("btnTastiFunP1R2F5", 1, ref this.btnForcing) == false)
					return;
		
				if (this.btnForcing.Tag == (object)"")
					return;
		
				// Linear search by key name. If no entry matches, st is set back to the default
				// after the loop, so nTreStati is 0.
				for (nIndiceForzatura = 0; nIndiceForzatura < this.AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)this.AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunP1R2F5")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunP1R2F5") st = new stForzatura();
				
				// test IPC
				if (TestIpc() == false)
					return;
				
				// Devices are always taken from the first synoptic page. The cast throws into the
				// catch if that entry is not a SynopticPage.
				page = (SynopticPage)this._devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
							continue;

						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							// The matrix-line match comes before the level check, so the warning
							// below appears only for a device this key drives. Convert.ToInt32 on
							// a null Tag gives 0, and a non-numeric Tag throws into the catch.
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							// With nTreStati 0 the device toggles: a current value of 1 sends 0
							// and anything else sends 1. Otherwise it counts up. With nTreStati 2,
							// values 0, 1 and 2 send 1, 2 and 3, and a value of 3 sends 0. A value
							// that no t matches, such as -1, leaves Set at 0.
							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							// Only the first matching device receives a value. The break ends the
							// scan, so a second device on the same matrix line is left unchanged.
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}			
						else
						{			
							// Shows message 6003 with message 0 as its title, both from the
							// synoptic language table. The scan then carries on to the next
							// device.
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}			
					}			
				}
			}
			catch (Exception exc)
			{
				// A system error is raised only when the status strip is blank and the first
				// module of the first page in synPageList has no pending errors, so an error
				// already shown is not replaced. The debug log below is written in every case.
				if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					SettaErrSys("BeamBoard: " + exc.Message, 5);

				// Logs the exception message and stack trace under this handler's name, in the
				// AG_sLingua language.
				Funzioni.ScriveDebug("btnTastiFunP1R2F5_Pagina1_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>
		/// Same flow for key P1R2F6. Any exception raised on the way, including one from a
		/// non-numeric Tag, is shown as a plain message box.
		/// </summary>
		private void btnTastiFunP1R2F6_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				// On a false return btnForcing is left as it was, and the Tag check below is
				// skipped too.
				if (CercaForzatura("btnTastiFunP1R2F6", 1, ref this.btnForcing) == false)
					return;
		
				if (btnForcing.Tag == (object)"")
					return;
		
				// st must be found before the value is computed, because nTreStati decides between
				// toggling and counting.
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunP1R2F6")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunP1R2F6") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;
				
				// Always the first synoptic page, as in every handler here. A wrong entry type
				// throws into the catch.
				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							// The value goes to the controller keyed by matrix line, the same
							// number that links the button Tag to this device.
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}			
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{			
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Key P1R2F8 runs the identical steps. The key name passed to CercaForzatura and the one
		/// compared in the search must both agree with the forcing configuration.
		/// </summary>
		private void btnTastiFunP1R2F8_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				if (CercaForzatura("btnTastiFunP1R2F8", 1, ref this.btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunP1R2F8")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunP1R2F8") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;

				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					// A device that is not Notificable is passed over silently, with no warning.
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							// Example with nTreStati 0: current values 0, 1 and 5 send 1, 0 and 1.
							// The test compares the value's string form with "1".
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}			
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{			
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}
		
		/// <summary>
		/// Key P1R2F9, same sequence as the keys above.
		/// </summary>
		private void btnTastiFunP1R2F9_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				if (CercaForzatura("btnTastiFunP1R2F9", 1, ref btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunP1R2F9")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunP1R2F9") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;
				
				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							// The Tag is converted anew for every device compared; it is not
							// cached before the scan.
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											// Set is one above the matched current value. The loop
											// stops at the first equal t, so it runs at most
											// nTreStati + 1 times.
											Set = t + 1;
											break;
										}
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}			
					}			
				}
				
			}
			catch (Exception exc)
			{
				// Errors here are only shown, not logged.
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Key P1R3F2, with the same sequence and reporting as the P1R2F6 handler.
		/// </summary>
		private void btnTastiFunP1R3F2_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				// CercaForzatura runs before TestIpc, so a key without a forcing entry never
				// checks the controller link.
				if (CercaForzatura("btnTastiFunP1R3F2", 1, ref btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunP1R3F2")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunP1R3F2") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;
				
				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							// The new value is based on the device value read during this scan, so
							// it reflects the state at the moment of the click.
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}			
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{			
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Key P1R3F3.
		/// </summary>
		private void btnTastiFunP1R3F3_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				if (CercaForzatura("btnTastiFunP1R3F3", 1, ref btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunP1R3F3")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunP1R3F3") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;

				// Devices come from digitalSynoptic1 of the page, while the password level and the
				// messages come from its synoptic member.
				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							// A device whose value equals nTreStati is sent nTreStati + 1 on the
							// next press, and the press after that sends 0. The cycle therefore
							// has nTreStati + 2 steps.
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}					
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{			
							// The warning names no device. It appears for a protected notifiable
							// device on this key's matrix line.
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}			
					}			
				}			
				
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Key P1R3F4. The key btnTastiFunNewP1R3F4 has its own handler and its own forcing entry.
		/// </summary>
		private void btnTastiFunP1R3F4_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				if (CercaForzatura("btnTastiFunP1R3F4", 1, ref btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunP1R3F4")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunP1R3F4") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;

				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							// If no device matches the Tag, the scan ends with nothing sent and no
							// message.
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}			
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{			
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}			
					}			
				}			
				
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Key P1R3F5, same sequence as the keys above.
		/// </summary>
		private void btnTastiFunP1R3F5_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				if (CercaForzatura("btnTastiFunP1R3F5", 1, ref this.btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunP1R3F5")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunP1R3F5") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;
				
				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							// SendDeviceValue receives a double, though Set only holds whole
							// numbers on this path.
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{		
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}			
					}			
				}			
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Key NewP1R3F4, handled the same way as the older keys.
		/// </summary>
		private void btnTastiFunNewP1R3F4_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				// The name passed here and the one compared in the search both carry the New
				// prefix. The plain P1R3F4 entry is a different one.
				if (CercaForzatura("btnTastiFunNewP1R3F4", 1, ref this.btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunNewP1R3F4")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunNewP1R3F4") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;
				
				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}									
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{			
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}								
					}
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Key NewP1R1F7.
		/// </summary>
		private void btnTastiFunNewP1R1F7_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				if (CercaForzatura("btnTastiFunNewP1R1F7", 1, ref this.btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					if (st.sNomeTasto == "btnTastiFunNewP1R1F7")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunNewP1R1F7") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;
				
				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{			
							// The warning is modal. The scan resumes only after the operator
							// confirms it.
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}							
					}			
				}			
				
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}

		/// <summary>
		/// Key NewP1R2F6, a separate entry from the plain P1R2F6 key.
		/// </summary>
		private void btnTastiFunNewP1R2F6_Pagina1_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nIndiceForzatura;
				stForzatura st = new stForzatura();

				SynopticPage page;

				if (CercaForzatura("btnTastiFunNewP1R2F6", 1, ref this.btnForcing) == false)
					return;
		
				if(btnForcing.Tag == (object)"")
					return;
		
				for (nIndiceForzatura = 0; nIndiceForzatura < AG_aForzature.Count; nIndiceForzatura++)
				{
					st = (stForzatura)AG_aForzature[nIndiceForzatura];
					// The search ends at the first matching name, so a later duplicate entry for
					// this key is never used.
					if (st.sNomeTasto == "btnTastiFunNewP1R2F6")
						break;
				}
				if (st.sNomeTasto != "btnTastiFunNewP1R2F6") st = new stForzatura();
				
				// test IPC
				if(TestIpc() == false)
					return;
				
				page = (SynopticPage)_devicesAndMsg.synoptics[0]; 
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dispositivi in page.digitalSynoptic1.synoptDevices)
				{
					Device pDispositivo = dispositivi.Device;
		
					// verifica se il dispositivo è notificabile
					if (pDispositivo.Notificable)
					{
						// verifica se il livello è autorizzato
						if (page.synoptic.PasswordLevel >= pDispositivo.PassLevel)
						{
							if (pDispositivo.MatrixLine != Convert.ToInt32(this.btnForcing.Tag))
								continue;

							double Set = 0;
							if (st.nTreStati == 0)
								if (dispositivi.Value.ToString() == "1") 
									Set = 0;
								else 
									Set = 1;
							else
								if ((int) dispositivi.Value > st.nTreStati)
									Set = 0;
								else
									for (int t= 0; t <= st.nTreStati; t++)
										if ((int) dispositivi.Value == t)
										{
											Set = t + 1;
											break;
										}
							// Sends once and stops, as in every handler here.
							page.mod.ipc.SendDeviceValue(pDispositivo.MatrixLine, Set);
							break;
						}
						else if (pDispositivo.MatrixLine == Convert.ToInt32(this.btnForcing.Tag))
						{			
							MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);		
						}			
					}			
				}			
				
			}
			catch (Exception exc)
			{
				// As in every handler except the first, the exception message is shown without
				// owner or title.
				MessageBox.Show(exc.Message);
			}
		}
	}
}
