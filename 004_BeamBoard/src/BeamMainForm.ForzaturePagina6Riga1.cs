/*
 * Click handlers for function keys on pages 5 and 6, each of which forces the value of one device
 * in the first synoptic page. Every handler takes the same path. CercaForzatura, given the key
 * name and page number, gates the work and receives btnForcing by ref. AG_aForzature supplies the
 * key's stForzatura settings, and TestIpc gates the send. The devices are then scanned for the one
 * whose MatrixLine equals btnForcing's Tag. The new value comes from the device's current value
 * and nTreStati and is sent once through SendDeviceValue. Any exception ends the handler with a
 * message box showing its text.
 */
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;

using RalneVo;
using RalneVo.CadLibrary.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.OptiCutterBase;
using RalneVo.ProgList.v2;
using RalneVo.SelveZo;

using Infragistics.Win.UltraWinGrid;

using Tao.Platform.Windows;

using DevComponents.DotNetBar;


namespace BeamBoard
{
	public partial class BeamMainForm : Office2007RibbonForm
	{

		/// <summary>
		/// Handles the P1R4F7 key of page 5. The steps must keep their order: the device scan reads
		/// btnForcing.Tag, and btnForcing is passed by ref to CercaForzatura at the start, so that
		/// call has to come first.
		/// </summary>
		private void btnTastiFunP1R4F7_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A false result stops the handler before the settings lookup and the IPC test, so
				// nothing is sent and no message is shown.
				if(!CercaForzatura("btnTastiFunP1R4F7", 5, ref btnForcing))
				{
					return;
				}

				// Starts as a new instance so the variable is assigned even when AG_aForzature is
				// empty and the loop body never runs.
				stForzatura stForzatura = new stForzatura();

				// Linear search by key name. If the list holds duplicates, the first entry whose
				// sNomeTasto matches wins. Each element is cast to stForzatura, so an element of
				// another type throws and lands in the catch block.
				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP1R4F7")
					{
						break;
					}
				}
				// Without this reset, a failed search would leave the last list entry in the
				// variable, and this key would run with another key's nTreStati.
				if (stForzatura.sNomeTasto != "btnTastiFunP1R4F7") stForzatura = new stForzatura();

				// Checked after the settings lookup but before any device is read. When it returns
				// false the handler ends silently.
				if (!TestIpc())
				{
					return ;
				}

				// Only the first entry of _devicesAndMsg.synoptics is searched, whatever page
				// number was passed to CercaForzatura.
				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				// A device must pass three filters in turn: Notificable, a PasswordLevel at least
				// equal to its PassLevel, and a MatrixLine equal to the button Tag as an integer.
				// Convert.ToInt32 runs for each visited device. A null Tag gives 0, and a
				// non-numeric string Tag throws into the catch block.
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								// With nTreStati 0 the device is a two-state toggle. A current
								// value whose text is "1" sends 0, and anything else sends 1, so 0
								// sends 1 and 2 also sends 1.
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									// Multi-state cycle. A value above nTreStati wraps to 0;
									// otherwise the loop finds j equal to the value and sends j +
									// 1. With nTreStati 2: 0 sends 1, 1 sends 2, 2 sends 3, and 3
									// is above 2 so it sends 0. The cycle therefore spans
									// nTreStati + 2 values. A negative value matches no j and
									// keeps the initial 0.
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// The break after sending means only the first device on this
								// MatrixLine that passes every filter is written.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				// Any exception from the lookup, the casts, the Tag conversion or the send is
				// shown as its message text in a box with no owner window, and is not rethrown.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// Page 5 handler for P2R1F2. It differs from the P1R4F7 handler only in the key name. That
		/// name is passed to CercaForzatura and also searched in AG_aForzature, so every copy of
		/// the literal must match.
		/// </summary>
		private void btnTastiFunP2R1F2_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP2R1F2", 5, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP2R1F2")
					{
						break;
					}
				}
				// A name mismatch here, including a typo in one of the literals above, leaves a
				// new stForzatura, and its nTreStati then chooses between toggle and cycle.
				if (stForzatura.sNomeTasto != "btnTastiFunP2R1F2") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							// The Tag comparison sits inside the level check, so a device on
							// another line is passed over silently whether or not the user's level
							// is high enough.
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									// Worked case with nTreStati 1: current 0 sends 1, current 1
									// sends 2, and current 2 exceeds 1 and sends 0.
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// SendDeviceValue receives the device's own MatrixLine, which the
								// check above has made equal to the Tag value.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 5 handler for P2R1F3. Apart from the key name, the page number 5 given to
		/// CercaForzatura is the only thing that sets it apart from the page 6 handlers.
		/// </summary>
		private void btnTastiFunP2R1F3_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP2R1F3", 5, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP2R1F3")
					{
						break;
					}
				}
				// Keeps the settings of the matching entry, or a new instance when the name is
				// absent from AG_aForzature.
				if (stForzatura.sNomeTasto != "btnTastiFunP2R1F3") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									// The toggle compares the text of the value with "1", so only
									// a value whose ToString is exactly "1" sends 0.
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// Sending ends the scan, so devices later in synoptDevices are not
								// examined even if they share the line.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 5 handler for P2R1F4, following the same gate, lookup, IPC test and scan steps.
		/// </summary>
		private void btnTastiFunP2R1F4_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP2R1F4", 5, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP2R1F4")
					{
						break;
					}
				}
				if (stForzatura.sNomeTasto != "btnTastiFunP2R1F4") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				// The cast to SynopticPage throws into the catch block if the first synoptic entry
				// is of another type.
				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										// The loop bound is inclusive, so j reaches nTreStati
										// itself. A current value equal to nTreStati sends
										// nTreStati + 1; for example, 3 sends 4 when nTreStati is
										// 3.
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				// Errors end up here as plain message text. The device keeps whatever value it had
				// if the exception came before SendDeviceValue.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 5 handler for P2R1F5, the last page 5 key in this file.
		/// </summary>
		private void btnTastiFunP2R1F5_Pagina5_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP2R1F5", 5, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP2R1F5")
					{
						break;
					}
				}
				// Reset on a failed search, as in the other handlers.
				if (stForzatura.sNomeTasto != "btnTastiFunP2R1F5") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									// The cast to int of the current value happens only in the
									// multi-state branch. The toggle branch reads the value
									// through ToString alone.
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// One send per click at most; when no device passes all filters,
								// nothing is sent and no message appears.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// First page 6 handler in this file, for P1R1F3. It passes 6 to CercaForzatura but still
		/// scans synoptics[0], like the page 5 handlers.
		/// </summary>
		private void btnTastiFunP1R1F3_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F3", 6, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP1R1F3")
					{
						break;
					}
				}
				// An unknown key name drops to new settings instead of stopping the handler.
				if (stForzatura.sNomeTasto != "btnTastiFunP1R1F3") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							// btnForcing.Tag is read only after CercaForzatura has run with
							// btnForcing by ref, so the Tag used is the one held once that call
							// returns.
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// The value goes out through the ipc object of the same synoptic
								// page whose devices were scanned.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 6 handler for P1R1F5.
		/// </summary>
		private void btnTastiFunP1R1F5_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F5", 6, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP1R1F5")
					{
						break;
					}
				}
				if (stForzatura.sNomeTasto != "btnTastiFunP1R1F5") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								// Example in toggle mode: a current value of 1 sends 0, and the
								// next click, reading 0, sends 1.
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// Break here: the first qualifying device on the line takes the
								// value.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 6 handler for P1R1F6.
		/// </summary>
		private void btnTastiFunP1R1F6_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F6", 6, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP1R1F6")
					{
						break;
					}
				}
				if (stForzatura.sNomeTasto != "btnTastiFunP1R1F6") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							// A device that is not Notificable is skipped before this point, so it
							// can never be forced or trigger the level warning.
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// Sends the value computed above for the matching device and stops
								// the scan.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 6 handler for P1R1F7.
		/// </summary>
		private void btnTastiFunP1R1F7_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F7", 6, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP1R1F7")
					{
						break;
					}
				}
				if (stForzatura.sNomeTasto != "btnTastiFunP1R1F7") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									// Example with nTreStati 4: current 5 is above 4 and wraps to
									// 0.
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// Sends the computed value for the first device that passed every
								// filter.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 6 handler for P1R1F8.
		/// </summary>
		private void btnTastiFunP1R1F8_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F8", 6, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP1R1F8")
					{
						break;
					}
				}
				if (stForzatura.sNomeTasto != "btnTastiFunP1R1F8") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						// The comparison allows equality, so a user whose level equals the
						// device's PassLevel may force it.
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// Only one device per click, the first match, is written.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 6 handler for P1R1F9.
		/// </summary>
		private void btnTastiFunP1R1F9_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R1F9", 6, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP1R1F9")
					{
						break;
					}
				}
				if (stForzatura.sNomeTasto != "btnTastiFunP1R1F9") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									// A current value above the configured count restarts the
									// cycle at 0 rather than being rejected.
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// Sends the chosen value to the matching line and ends the scan.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Page 6 handler for P1R2F2, the last in this file.
		/// </summary>
		private void btnTastiFunP1R2F2_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!CercaForzatura("btnTastiFunP1R2F2", 6, ref btnForcing))
				{
					return;
				}

				stForzatura stForzatura = new stForzatura();

				for(int i = 0; i < AG_aForzature.Count; i++)
				{
					stForzatura = (stForzatura)AG_aForzature[i];
					if(stForzatura.sNomeTasto == "btnTastiFunP1R2F2")
					{
						break;
					}
				}
				if (stForzatura.sNomeTasto != "btnTastiFunP1R2F2") stForzatura = new stForzatura();

				if (!TestIpc())
				{
					return ;
				}

				SynopticPage synop = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct dev in synop.digitalSynoptic1.synoptDevices)
				{
					Device d = dev.Device;
					if (d.Notificable)
					{
						if (synop.synoptic.PasswordLevel >= d.PassLevel)
						{
							// The Tag is converted again for each notifiable device that reaches
							// this comparison, so a Tag that cannot be converted fails at the
							// first such device.
							if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							{
								double sendValue = 0;
								if(stForzatura.nTreStati == 0)
								{
									if(dev.Value.ToString() == "1")
									{
										sendValue = 0;
									}
									else
									{
										sendValue = 1;
									}
								}
								else
								{
									if((int)dev.Value > stForzatura.nTreStati)
									{
										sendValue = 0;
									}
									else
									{
										for(int j = 0; j <= stForzatura.nTreStati; j++)
										{
											if((int)dev.Value == j)
											{
												sendValue = j + 1;
												break;
											}
										}
									}
								}
								// Sends the result to the matching line and leaves the scan.
								synop.mod.ipc.SendDeviceValue(d.MatrixLine, sendValue);
								break;

							}
						}
						else if (d.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(
								this.ParentForm, synop.synoptic.synLang.GetMessage(6003), 
								synop.synoptic.synLang.GetMessage(0),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation);
						}
						
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
	}
}
