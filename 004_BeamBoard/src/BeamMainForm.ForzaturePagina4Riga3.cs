using System;
using System.Windows.Forms;

using System.Data.Common;


using System.Net.Sockets;


using  RalneVo.DigitalSynoptic.v2;
using RalneVo.CncInizialization.v2;
using DevComponents.DotNetBar;			//libreria dei bottoni

using System.Xml.Serialization;
using TpaUBQ;
using Tao.Platform.Windows;
using Tao.OpenGl;
namespace BeamBoard
{
	/// <summary>
	/// Descrizione di riepilogo per BeamMainForm.
	/// </summary>
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm //altrimenti non si possono inserire i bottoni
	{

		private void btnTastiFunP1R2F8_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunP1R2F8",4,ref btnForcing)) //cerco il nome, false esco
					return;
			
			
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunP1R2F8")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunP1R2F8") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
							if (((int)ul.Value) > ft.nTreStati) ffValue=0;
							else
							{
								for (int i1 = 0;i1<=ft.nTreStati;i1++)
								{
									if (((int)ul.Value) == i1) 
									{
										ffValue = i1 + 1;break;
									}
								}
							}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}	
	
		
		private void btnTastiFunP1R2F9_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunP1R2F9",4,ref btnForcing)) //cerco il nome, false esco
					return;
			
			
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunP1R2F9")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunP1R2F9") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		

		//forzature pag4
		private void btnTastiFunP1R3F2_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunP1R3F2",4,ref btnForcing)) //cerco il nome, false esco
					return;
			
			
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunP1R3F2")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunP1R3F2") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	 
		private void btnTastiFunP1R3F3_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunP1R3F3",4,ref btnForcing)) //cerco il nome, false esco
					return;
			
			
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunP1R3F3")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunP1R3F3") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnTastiFunP1R3F4_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunP1R3F4",4,ref btnForcing)) //cerco il nome, false esco
					return;
			
			
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunP1R3F4")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunP1R3F4") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnTastiFunP1R3F5_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunP1R3F5",4,ref btnForcing)) //cerco il nome, false esco
					return;
			
			
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunP1R3F5")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunP1R3F5") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		/* pagina 4
		riga3
		*/
		private void btnTastiFunNewP1R3F4_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunNewP1R3F4",4,ref btnForcing)) //cerco il nome, false esco
					return;
			
			
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunNewP1R3F4")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunNewP1R3F4") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}	
	
				
				/* pagina 4
				riga1
				*/
				private void btnTastiFunNewP1R1F7_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
				{
					stForzatura ft = new stForzatura(); //struttura ponte
					SynopticPage syn1;
					int n;
					
					try
					{ 
					
						if (!CercaForzatura("btnTastiFunNewP1R1F7",1,ref btnForcing)) //cerco il nome, false esco
							return;
						if ((btnForcing.Tag as string) == "") return; //non c'è codice periferica in macchina
					
					
						for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
						{
							ft = (stForzatura)AG_aForzature[n];
							if (ft.sNomeTasto == "btnTastiFunNewP1R1F7")
								break;
						}
						if (ft.sNomeTasto != "btnTastiFunNewP1R1F7") ft = new stForzatura();
						
						
						if (! TestIpc()) return;
						syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
						
							foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
						{
							RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
							if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
							{
								if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
								{
									if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                                    
									double ffValue = 0;
									
									
									if (ft.nTreStati==0)
									{
										if(ul.Value.ToString()=="1") {ffValue=0;}
										else {ffValue=1;}
									}
									else
									{
										if (((int)ul.Value) > ft.nTreStati) ffValue=0;
										else
										{
											for (int i1 = 0;i1<=ft.nTreStati;i1++)
											{
												if (((int)ul.Value) == i1) 
												{
													ffValue = i1 + 1;break;
												}
											}
										}
										
									}

                                
									syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
									break; 
									
									
								} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
								else
								{
									// mostro il mess di errore per password
									MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
										syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
							} //  if (d.Notificable == true)
						} //foreach
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
		private void btnTastiFunNewP1R2F6_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunNewP1R2F6",1,ref btnForcing)) //cerco il nome, false esco
					return;
				if ((btnForcing.Tag as string) == "") return; //non c'è codice periferica in macchina
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunNewP1R2F6")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunNewP1R2F6") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private void btnTastiFunNewP1R2F7_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunNewP1R2F7",1,ref btnForcing)) //cerco il nome, false esco
					return;
				if ((btnForcing.Tag as string) == "") return; //non c'è codice periferica in macchina
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunNewP1R2F7")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunNewP1R2F7") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		
		
		/* pagina 4
		riga3
		*/
		private void btnTastiFunNewP1R3F5_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunNewP1R3F5",1,ref btnForcing)) //cerco il nome, false esco
					return;
				if ((btnForcing.Tag as string) == "") return; //non c'è codice periferica in macchina
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunNewP1R3F5")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunNewP1R3F5") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private void btnTastiFunNewP1R3F6_Pagina4_Click(object sender, System.EventArgs e)  //AGGIORNAMENTO 2013-06-17
		{
			stForzatura ft = new stForzatura(); //struttura ponte
			SynopticPage syn1;
			int n;
					
			try
			{ 
				
				if (!CercaForzatura("btnTastiFunNewP1R3F6",1,ref btnForcing)) //cerco il nome, false esco
					return;
				if ((btnForcing.Tag as string) == "") return; //non c'è codice periferica in macchina
			
			
				for ( n=0;n<AG_aForzature.Count ;n++) //cerco la descrizione coerente del nome argomento
				{
					ft = (stForzatura)AG_aForzature[n];
					if (ft.sNomeTasto == "btnTastiFunNewP1R3F6")
						break;
				}
				if (ft.sNomeTasto != "btnTastiFunNewP1R3F6") ft = new stForzatura();
				
				
				if (! TestIpc()) return;
				syn1= (SynopticPage)_devicesAndMsg.synoptics[0];
				
				foreach (DeviceStruct ul in syn1.digitalSynoptic1.synoptDevices) //tutte le periferiche nella pagina del synottico digitale
				{
					RalneVo.DBConf.v2.Device unaPeriferica = ul.Device;
					if (unaPeriferica.Notificable == true && unaPeriferica.MatrixLine == Convert.ToInt32(btnForcing.Tag))  //se il dispositivo accetta i comandi
					{
						if (syn1.synoptic.PasswordLevel >= unaPeriferica.PassLevel)
						{
							if (unaPeriferica.MatrixLine != Convert.ToInt32(btnForcing.Tag))continue;
                            
							double ffValue = 0;
							
							
							if (ft.nTreStati==0)
							{
								if(ul.Value.ToString()=="1") {ffValue=0;}
								else {ffValue=1;}
							}
							else
							{
								if (((int)ul.Value) > ft.nTreStati) ffValue=0;
								else
								{
									for (int i1 = 0;i1<=ft.nTreStati;i1++)
									{
										if (((int)ul.Value) == i1) 
										{
											ffValue = i1 + 1;break;
										}
									}
								}
								
							}

                        
							syn1.mod.ipc.SendDeviceValue(unaPeriferica.MatrixLine, ffValue);
							break; 
							
							
						} //if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
						else
						{
							// mostro il mess di errore per password
							MessageBox.Show(base.ParentForm, syn1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
								syn1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						} //else if ((int)syn.synoptic.PasswordLevel >= d.PassLevel)
					} //  if (d.Notificable == true)
				} //foreach
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}

}
