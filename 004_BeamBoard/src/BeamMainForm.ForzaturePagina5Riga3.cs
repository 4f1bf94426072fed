/*
 * Handles the forcing buttons of the synoptic page. Each click handler finds the pressed button's
 * forcing entry and the button item it drives, then walks the devices of the first synoptic page
 * to find the one whose MatrixLine equals that button's Tag. It computes a new value from the
 * device's current one: two-state entries flip between 0 and 1, and multi-state entries step
 * forward and wrap. It then sends the value through the page's ipc object. All handlers share
 * AG_aForzature and the btnForcing field, which CercaForzatura fills by reference and so must be
 * called first in each handler; any exception ends the click with a message box.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using RalneVo.CncInizialization.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using DevComponents.DotNetBar;

using RalneVo.CadLibrary.v2;


namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		/// <summary>
		/// Forcing entries, which every handler casts to stForzatura and matches on sNomeTasto
		/// against its own button name. An entry's nTreStati picks the rule: 0 means toggle between
		/// 0 and 1, and any other value means step through states up to that bound.
		/// </summary>
		public ArrayList AG_aForzature = new ArrayList();

		/// <summary>
		/// Shared scratch reference that each handler passes by ref to CercaForzatura and then
		/// reads the Tag of, as the target matrix line. Its content is only meaningful right after
		/// that call within the same click, since every handler overwrites it.
		/// </summary>
		private DevComponents.DotNetBar.ButtonItem btnForcing;




		
		#region Forzature eventhandlers	


		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunP1R2F5_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// A false result ends the click with nothing sent. On true, btnForcing has been
				// set by reference and its Tag is read further down as the matrix line to force.
				if(!CercaForzatura("btnTastiFunP1R2F5",5, ref btnForcing))
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				// Linear scan for the entry named after this button, stopping on the first match.
				// stForzaturaNext holds the entry read when the loop stops, and that entry's
				// nTreStati decides between toggling and stepping below.
				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunP1R2F5")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunP1R2F5") stForzaturaNext = new stForzatura();

				// Runs only after both forcing lookups, so when TestIpc returns false the synoptic
				// is never read and nothing is sent.
				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				// Only the first synoptic page is searched. An empty synoptics list or a different
				// object type there throws here and lands in the catch below.
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				// Devices are visited in list order and the loop breaks after the first send, so
				// at most one device receives a value per click.
				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					// Devices that are not notificable are never forced, even when their
					// MatrixLine equals the button's Tag.
					if(!retDevice.Notificable)
						continue;

					// The level test applies only to the device whose MatrixLine equals the
					// button's Tag. When its PassLevel is above the page's PasswordLevel it raises
					// the warning (text message 6003, title message 0) and is skipped.
					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					// The Tag goes through Convert.ToInt32, so a null Tag compares as 0 and a
					// non-numeric string throws into the catch.
					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					// Value to send. It starts at 0, and 0 is what gets sent when no branch below
					// assigns it.
					double dValueToSend=0;
					// nTreStati equal to 0 marks a two-state device; any other value is the bound
					// used for stepping.
					if(stForzaturaNext.nTreStati==0)
					{
						// Compares the text form, so only a current value that prints as "1" goes
						// to 0. A current 0, any other number or any other text all send 1.
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						// Worked cycle with nTreStati 2: current 0 sends 1, 1 sends 2, 2 sends 3,
						// and 3 (above 2) sends 0, giving 0,1,2,3,0. If Value cannot be cast to
						// int, the exception goes to the catch.
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							// Searches 0..nTreStati for the current value and sends the next one
							// up. A negative current value matches no j, so dValueToSend stays 0 and 0 is
							// sent.
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					// Sends the computed value for the device's MatrixLine. The handler does not
					// write retDeviceStruct.Value itself, so the next click reads whatever value
					// the list holds at that time.
					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					// Ends the device walk once one value has been sent, so a matrix line repeated
					// in the list is forced only once per click.
					break;
				}
			}
			catch(System.Exception ecc)
			{
				// Shows only the exception text, with no owner or title. This covers failures from
				// the lookup, the Tag conversion, the casts and the IPC send alike.
				MessageBox.Show(ecc.Message);
				return;
			}
		}

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunP1R2F6_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Same flow as the handler above. The name literal passed to CercaForzatura and
				// the one compared with sNomeTasto below must stay identical, so the entry found
				// belongs to this button.
				if(!CercaForzatura("btnTastiFunP1R2F6",5, ref btnForcing))
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunP1R2F6")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunP1R2F6") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					// Same rules as above: a two-state entry flips 1 to 0 and anything else to 1.
					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunP1R2F8_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Only the button name literal differs from the handlers above. Any change to the
				// toggle or stepping rules has to be repeated in every handler of this region.
				if(!CercaForzatura("btnTastiFunP1R2F8",5, ref btnForcing))
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunP1R2F8")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunP1R2F8") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunP1R2F9_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Same flow, keyed on btnTastiFunP1R2F9 in both lookups, with 5 as
				// CercaForzatura's second argument.
				if(!CercaForzatura("btnTastiFunP1R2F9",5, ref btnForcing))
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunP1R2F9")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunP1R2F9") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunP1R3F2_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Same flow and page argument 5; the device list is still taken from synoptics[0],
				// regardless of that argument.
				if(!CercaForzatura("btnTastiFunP1R3F2",5, ref btnForcing))
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunP1R3F2")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunP1R3F2") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunP1R3F3_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Identical body keyed on btnTastiFunP1R3F3; a false return sends nothing.
				if(!CercaForzatura("btnTastiFunP1R3F3",5, ref btnForcing))
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunP1R3F3")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunP1R3F3") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunP1R3F4_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Identical body keyed on btnTastiFunP1R3F4.
				if(!CercaForzatura("btnTastiFunP1R3F4",5, ref btnForcing))
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunP1R3F4")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunP1R3F4") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunP1R3F5_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Identical body keyed on btnTastiFunP1R3F5.
				if(!CercaForzatura("btnTastiFunP1R3F5",5, ref btnForcing))
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunP1R3F5")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunP1R3F5") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunNewP1R3F4_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Same flow; the braces around the return change nothing in behaviour.
				if(!CercaForzatura("btnTastiFunNewP1R3F4",5, ref btnForcing))
				{
					return;
				}

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunNewP1R3F4")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunNewP1R3F4") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunNewP1R1F7_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Passes 1 instead of 5 as CercaForzatura's second argument, as do the two
				// handlers below, while still reading devices from synoptics[0].
				if(!CercaForzatura("btnTastiFunNewP1R1F7",1, ref btnForcing))
					return;

				// Extra guard found only in the last three handlers. It returns before the IPC
				// test or any device search when this comparison with the empty string holds.
				if((btnForcing.Tag as string)=="")
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunNewP1R1F7")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunNewP1R1F7") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunNewP1R2F6_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Same as the previous handler, including page argument 1 and the Tag guard that
				// follows.
				if(!CercaForzatura("btnTastiFunNewP1R2F6",1, ref btnForcing))
					return;

				if((btnForcing.Tag as string)=="")
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunNewP1R2F6")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunNewP1R2F6") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		//Click sui tasti di forzatura - pagina 5
		private void btnTastiFunNewP1R2F7_Pagina5_Click(object sender, EventArgs e)
		{
			try
			{
				// Last handler, with the same flow keyed on btnTastiFunNewP1R2F7, page argument 1
				// and the Tag guard.
				if(!CercaForzatura("btnTastiFunNewP1R2F7",1, ref btnForcing))
					return;

				if((btnForcing.Tag as string)=="")
					return;

				stForzatura stForzaturaNext = new stForzatura();
				int nInd;

				for (nInd=0; nInd < AG_aForzature.Count; nInd++)
				{
					stForzaturaNext = (stForzatura)AG_aForzature[nInd];
					if(stForzaturaNext.sNomeTasto=="btnTastiFunNewP1R2F7")
						break;
				}
				if (stForzaturaNext.sNomeTasto != "btnTastiFunNewP1R2F7") stForzaturaNext = new stForzatura();

				if (!TestIpc()) return;
				SynopticPage retSynoptic;
				retSynoptic = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach(DeviceStruct retDeviceStruct in retSynoptic.digitalSynoptic1.synoptDevices)
				{
					Device retDevice = retDeviceStruct.Device;

					if(!retDevice.Notificable)
						continue;

					if(retSynoptic.synoptic.PasswordLevel < retDevice.PassLevel && retDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
					{
						MessageBox.Show(ParentForm, retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),retSynoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if(retDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
						continue;

					double dValueToSend=0;
					if(stForzaturaNext.nTreStati==0)
					{
						if(retDeviceStruct.Value.ToString()=="1")
							dValueToSend=0;
						else
							dValueToSend=1;
					}
					else
					{
						// Worked cycle with nTreStati 1: current 0 sends 1, 1 sends 2, and 2
						// (above 1) sends 0, so the button cycles through three values.
						if((int)retDeviceStruct.Value>stForzaturaNext.nTreStati)
							dValueToSend=0;
						else
						{
							for(int j=0; j<=stForzaturaNext.nTreStati; j++)
							{
								if((int)retDeviceStruct.Value==j)
								{
									dValueToSend=j+1;
									break;
								}
							}
						}
					}

					// As in every handler, this is the only send, and the break below keeps it to
					// one device.
					retSynoptic.mod.ipc.SendDeviceValue(retDevice.MatrixLine, dValueToSend);
					break;
				}
			}
			catch(System.Exception ecc)
			{
				MessageBox.Show(ecc.Message);
				return;
			}
		}		

		#endregion


	}

	
}
