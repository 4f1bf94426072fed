/*
 * Forces machine devices from the page-3 function keys. Every handler takes the same path:
 * CercaForzatura resolves the pressed key into btnForcing, the key's stForzatura entry is found in
 * AG_aForzature, and TestIpc checks the controller link. The handler then scans the devices of the
 * first synoptic page for the one whose MatrixLine equals btnForcing's Tag. For that device the
 * next value is derived from its current value and the entry's nTreStati, and sent with
 * SendDeviceValue. btnForcing and AG_aForzature are shared with the rest of the form, and any
 * exception along the way ends in a message box.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using RalneVo.SelveZo;
using System.Security;

using System.Xml.Serialization;

using RalneVo.ProgList.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using DevComponents.DotNetBar;

namespace BeamBoard
{
	public partial class BeamMainForm
	{
		#region Click pagina 3 da btnTastiFunP1R1F5 a btnTastiFunP1R2F9
		/// <summary>
		/// Forces the device bound to row 1, key F5. The key name appears twice, for CercaForzatura
		/// and for the AG_aForzature search, and both must match the name the forcing entry is
		/// stored under.
		/// </summary>
		private void btnTastiFunP1R1F5_Pagina3_Click(object sender, System.EventArgs e)
		{
			// One try covers the whole click, so a failed cast, a bad Tag or an IPC error ends in
			// a message box and the form keeps running.
			try
			{
				// CercaForzatura gets the key name and page 3 and fills btnForcing by reference. A
				// false result ends the click before anything is sent. btnForcing.Tag later
				// supplies the matrix line to match.
				if(!CercaForzatura("btnTastiFunP1R1F5",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				double dStato=0;
				
				// Linear search by key name, and the first match wins. stF keeps the entry the
				// loop stopped on. With no match, or an empty list, it is the default after
				// the loop.
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R1F5") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R1F5") stF = new stForzatura();
				nLineaMatrice=0;
				// When TestIpc returns false the handler exits without scanning devices or sending
				// anything.
				if(!TestIpc())	{ return;}
				
				// Only the first synoptic page is searched, so a device forced from these keys
				// must be defined on it.
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					// Devices not marked Notificable are skipped without a password check or a
					// warning.
					if (dev.Notificable) 
					{
						// The operator's level must be at least the device's PassLevel, and an
						// equal level is enough.
						if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							// The Tag is converted on every pass. Convert.ToInt32 turns a null Tag
							// into 0, and a non-numeric Tag throws and ends in the catch. Devices
							// on other lines are passed over by continue, so the scan goes on.
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							dStato=0;
							// An nTreStati of 0 marks a two-state device that toggles between 0
							// and 1.
							if(stF.nTreStati == 0)
							{
								// The test compares text, so only a value that prints exactly as
								// "1" goes to 0. A current 0, 2 or any other value is sent as 1.
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								// Multi-state step with N = nTreStati. A value v from 0 to N goes
								// to v+1, and a value above N wraps to 0. With N = 2 a press
								// sequence sends 1, 2, 3, then 0. A negative value matches no j
								// and leaves dStato at 0. If the cast fails, the exception ends in
								// the catch.
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									// This loop works out to dStato = v + 1 for any v from 0 to N.
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							// The value goes to the controller as a double on the device's matrix
							// line. The break stops the scan, so only the first matching device
							// receives it.
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							// Shown when the operator's level is below the device's PassLevel.
							// Title and text come from the synoptic's language table, and the scan
							// then moves on to the next device.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}		
			}
			catch(Exception ex)
			{
				// Only the exception text is shown, with no owner window or title.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 1, key F6. Unlike the F5 handler, dStato is declared inside the loop, so it starts
		/// at 0 each time a device matches.
		/// </summary>
		private void btnTastiFunP1R1F6_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				// When CercaForzatura fails, this handler shows no message and the press does
				// nothing.
				if(!CercaForzatura("btnTastiFunP1R1F6",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R1F6") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R1F6") stF = new stForzatura();
				nLineaMatrice=0;
				// The link check comes after the forcing lookup, so a key with no forcing entry
				// returns before the link is touched.
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								// Example: a current value of 1 sends 0, and a current value of 0
								// sends 1.
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							// MatrixLine, not the device's position in synoptDevices, is what
							// identifies it to the controller.
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}	
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 1, key F7. It differs from its neighbours only in the key name string, which must
		/// change in both places together.
		/// </summary>
		private void btnTastiFunP1R1F7_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F7",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R1F7") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R1F7") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
						if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							// Example: a Tag holding 12 matches only a device whose MatrixLine is
							// 12.
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								// Example with nTreStati = 3: a current 1 sends 2, a current 3
								// sends 4, and a current 4 sends 0.
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}		
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 1, key F8, with the same lookup, permission check and state step as the keys before
		/// it.
		/// </summary>
		private void btnTastiFunP1R1F8_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F8",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R1F8") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R1F8") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							// A device is matched only after it has passed both the Notificable
							// and the password test.
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								// A value equal to nTreStati is not above it, so it steps once
								// more to nTreStati + 1 before wrapping.
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}		
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 1, key F9, the last row-1 key handled on this page.
		/// </summary>
		private void btnTastiFunP1R1F9_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F9",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					// The search uses an exact, case-sensitive string comparison on sNomeTasto.
					if(stF.sNomeTasto == "btnTastiFunP1R1F9") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R1F9") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								// Example with nTreStati = 1: 0 sends 1, 1 sends 2, and 2 sends 0.
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}		
						
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 2, key F2, following the same sequence as the row-1 handlers.
		/// </summary>
		private void btnTastiFunP1R2F2_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R2F2",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R2F2") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R2F2") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								// Toggling reads the value shown at click time, so the sent value
								// is always the opposite of that reading.
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}		
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 2, key F3.
		/// </summary>
		private void btnTastiFunP1R2F3_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R2F3",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R2F3") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R2F3") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							// The Tag conversion happens inside the loop, so a non-numeric Tag
							// throws only when a notificable device passes the password test.
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
								System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}		
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 2, key F4.
		/// </summary>
		private void btnTastiFunP1R2F4_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R2F4",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R2F4") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R2F4") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								// A current value one step above nTreStati already counts as out
								// of range and resets to 0.
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}	
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 2, key F5.
		/// </summary>
		private void btnTastiFunP1R2F5_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R2F5",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R2F5") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R2F5") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							// Only one SendDeviceValue call happens per press, because of the
							// break that follows.
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
								System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}	
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 2, key F6.
		/// </summary>
		private void btnTastiFunP1R2F6_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R2F6",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R2F6") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R2F6") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								// A device with nTreStati of 0 never receives a value other than 0
								// or 1.
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}	
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 2, key F8.
		/// </summary>
		private void btnTastiFunP1R2F8_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R2F8",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R2F8") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R2F8") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								// The upper bound comes from the key's stForzatura entry, not from
								// the device, so two keys on one line could step it differently.
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}	
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Row 2, key F9, the last key handled by this group.
		/// </summary>
		private void btnTastiFunP1R2F9_Pagina3_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R2F9",3,ref btnForcing)) {return;}
				
				stForzatura stF = new stForzatura();
				int nLineaMatrice;
				SynopticPage	page;
				
				for(int i=0; i<AG_aForzature.Count; i++)
				{
					stF=(stForzatura)AG_aForzature[i];
					if(stF.sNomeTasto == "btnTastiFunP1R2F9") {break;}
				}
				if (stF.sNomeTasto != "btnTastiFunP1R2F9") stF = new stForzatura();
				nLineaMatrice=0;
				if(!TestIpc())	{ return;}
				
				page=(SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (DeviceStruct ds in page.digitalSynoptic1.synoptDevices) 
				{
					Device dev=(Device) ds.Device;
					if (dev.Notificable) 
					{
							if (page.synoptic.PasswordLevel >= dev.PassLevel) 
						{	
							if(dev.MatrixLine != System.Convert.ToInt32(btnForcing.Tag)) continue;
							double dStato=0;
							if(stF.nTreStati == 0)
							{
								if(ds.Value.ToString() == "1") dStato=0; else dStato=1;
							}
							else
							{
								if((int)ds.Value > stF.nTreStati) dStato=0;
								else
								{
									for(int j=0; j<=stF.nTreStati;j++)
									{
										if((int)ds.Value==j)
										{
											dStato =j+1;
											break;
										}	
									}
								}
							}
							// Sends the computed state for the matched line and ends the scan.
							page.mod.ipc.SendDeviceValue (dev.MatrixLine, dStato);
							
							break;
						}
						else if (dev.MatrixLine == System.Convert.ToInt32(btnForcing.Tag)) 
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}	
			}
			catch(Exception ex)
			{
				// Any exception from the lookup, the casts or the send reaches the operator here
				// as its message text alone.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		#endregion Click pagina 3 da btnTastiFunP1R1F5 a btnTastiFunP1R2F9
    }
}
