/*
 * Forces devices on the machine diagram from function-key buttons, one click handler per button,
 * each running the same steps with its own button name. A press passes the button name to
 * CercaForzatura, which can replace the shared btnForcing field, and looks up the entry for that
 * button in AG_aForzature. After TestIpc passes, the handler walks the devices of the first
 * synoptic page and finds the notifiable device whose MatrixLine equals btnForcing's Tag. It works
 * out the next value from that device's current one and sends it through the synoptic's ipc.
 * Devices above the page's password level raise a localized warning, and any exception is shown in
 * a message box.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;
using Tao.Platform.Windows;
using Tao.OpenGl;
using DevComponents.DotNetBar;
using RalneVo.CadLibrary.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.ProgList.v2;
using RalneVo.SelveZo;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
        /// <summary>
        /// Both the string passed to CercaForzatura and the one compared against sNomeTasto must be
        /// this button's name "btnTastiFunNewP1R6F7"; the other handlers differ from this one only
        /// in that string.
        /// </summary>
        private void btnTastiFunNewP1R6F7_Pagina1_Click(object sender, EventArgs e)
        {
            // Everything below runs inside one try, so a failure in any step, including the casts
            // and Convert.ToInt32 on the Tag, ends in the catch's message box and nothing is sent.
            try
            {                
                // btnForcing is passed by ref, so CercaForzatura can replace the shared field that
                // every later step reads; a false result ends the press without any message.
                if (!CercaForzatura("btnTastiFunNewP1R6F7", 1, ref btnForcing)) { return; }                
                
                // Tag holds the matrix line number later matched against each device; when it is
                // empty the press is ignored.
                if ((btnForcing.Tag as string) == "") { return; }
                // If AG_aForzature is empty, the loop never runs and this freshly created value is
                // the one whose nTreStati decides the step rule.
                stForzatura structForcing = new stForzatura();
                // Linear scan by button name; the break keeps the matching entry in structForcing,
                // whose nTreStati later picks between a plain on/off toggle and a multi-state
                // step.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // The cast back to stForzatura means every element of AG_aForzature must be
                    // one, or the cast throws into the catch.
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunNewP1R6F7")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunNewP1R6F7") structForcing = new stForzatura();
                
                // TestIpc gates the rest: when it returns false the press ends before any device
                // is read or any value is sent.
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				// Only the first synoptic page is searched; devices drawn on other pages cannot be
				// forced from these buttons.
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				// Walks the page's devices in their stored order; the first notifiable, permitted
				// device whose line matches the Tag is the one forced.
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					// Non-notifiable devices are skipped without a message, even when their
					// MatrixLine equals the Tag.
					if (Device.Notificable)
					{
						// The page's level must be at least the device's PassLevel; for example
						// level 2 may force devices at PassLevel 1 or 2 but not 3. A device above
						// the level raises the warning only when it drives the Tag's line.
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							// The Tag is converted on every permitted device; a Tag that is not an
							// integer string throws here and reaches the catch.
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							// Stays 0 if no branch below assigns it, for example when the
							// multi-state loop finds no state equal to the current value.
							double INewValue = 0;
							// An nTreStati of 0 selects a two-state on/off toggle; any other value
							// makes the device step through numbered states.
							if (structForcing.nTreStati == 0)
							{   
								// Compares the text form of Value, so only a value whose text is
								// exactly "1" counts as on.
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									// On goes to off: the command sent is 0.
									INewValue = 0;
								}
								else
								{
									// Any other text, such as "0" or "2", counts as off, so the
									// command sent is 1; a device showing 0 gets 1, and the next
									// press, reading 1, sends 0.
									INewValue = 1;
								}
							}
							else
							{    
								// A current value above nTreStati wraps back to 0; with nTreStati
								// 2 the presses send 1, 2, 3 and then 0, because 3 > 2, giving the
								// cycle 0, 1, 2, 3, 0.
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									// Searches 0 through nTreStati inclusive for the current
									// value, so the top state nTreStati still advances to
									// nTreStati + 1 before the wrap check above returns it to 0.
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											// The next state is one above the current; with
											// nTreStati 2 a device at 1 is sent 2.
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							// Leaving the loop right after the send means one press forces at most
							// one device, even if several devices share the same line.
							break;
						}
						else
						{
							// Shows text 6003 from the synoptic's language table, titled with text
							// 0, owned by ParentForm; the loop then goes on to the next device.
							if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
								MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                // Only the exception text is shown, with no title or icon, and no value has been
                // sent.
                MessageBox.Show(err.Message);
            }     
        }   
       	/// <summary>
       	/// Same steps as the other handlers, keyed on "btnTastiFunNewP1R7F1" both for
       	/// CercaForzatura, which again gets 1 as its second argument, and for the AG_aForzature
       	/// lookup.
       	/// </summary>
       	private void btnTastiFunNewP1R7F1_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                // A false result returns before the Tag check, so a button with no forcing found
                // gives the operator no feedback at all.
                if (!CercaForzatura("btnTastiFunNewP1R7F1", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunNewP1R7F1")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunNewP1R7F1") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }   
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunNewP1R7F2"; the two name strings inside must stay equal
       	/// to each other for the lookup to find this button's entry.
       	/// </summary>
       	private void btnTastiFunNewP1R7F2_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunNewP1R7F2", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunNewP1R7F2")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunNewP1R7F2") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								// With nTreStati 1 the device cycles through three values: 0 sends
								// 1, 1 sends 2, and 2 sends 0 because 2 > 1.
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }   
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunNewP1R7F3"; the device it forces is chosen only by the
       	/// number in btnForcing's Tag, not by the button name.
       	/// </summary>
       	private void btnTastiFunNewP1R7F3_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunNewP1R7F3", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunNewP1R7F3")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunNewP1R7F3") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								// In two-state mode each press reads the current value and sends
								// its opposite, so two presses in a row return the device to where
								// it started.
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }   
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunNewP1R7F4"; a press forces nothing unless
       	/// CercaForzatura, the Tag, TestIpc and the device search all succeed.
       	/// </summary>
       	private void btnTastiFunNewP1R7F4_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunNewP1R7F4", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunNewP1R7F4")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunNewP1R7F4") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							// The match is exact on the integer line: a Tag of "12" selects only a
							// device whose MatrixLine is 12.
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }   
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunNewP1R7F5"; the forced value always comes from the
       	/// device's current Value, so it depends on what the page shows at the moment of the press.
       	/// </summary>
       	private void btnTastiFunNewP1R7F5_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunNewP1R7F5", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunNewP1R7F5")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunNewP1R7F5") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						// An operator below PassLevel sees this warning for a notifiable device
						// on this key's matrix line, and the loop continues after it.
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }   
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunNewP1R7F6"; the step rule is taken from this button's
       	/// entry in AG_aForzature, not from the device.
       	/// </summary>
       	private void btnTastiFunNewP1R7F6_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunNewP1R7F6", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    // If several entries carry this name, the break makes the first one win.
                    if (structForcing.sNomeTasto == "btnTastiFunNewP1R7F6")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunNewP1R7F6") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }   
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunNewP1R7F7"; it is the last handler of the series whose
       	/// names contain New.
       	/// </summary>
       	private void btnTastiFunNewP1R7F7_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunNewP1R7F7", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunNewP1R7F7")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunNewP1R7F7") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				// When the page has no devices, the loop body never runs and the press ends with
				// nothing sent and no message.
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }   
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunP1R4F2", a name without New; only the name strings
       	/// differ from the handlers above.
       	/// </summary>
       	private void btnTastiFunP1R4F2_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunP1R4F2", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    // The lookup key must match the name used in CercaForzatura, or structForcing
                    // ends up holding another button's entry.
                    if (structForcing.sNomeTasto == "btnTastiFunP1R4F2")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunP1R4F2") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }    
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunP1R4F3".
       	/// </summary>
       	private void btnTastiFunP1R4F3_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunP1R4F3", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunP1R4F3")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunP1R4F3") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								// With nTreStati 3 successive presses send 1, 2, 3, 4 and then 0,
								// because 4 > 3.
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message);
            }     
        }     
       	/// <summary>
       	/// Same steps keyed on "btnTastiFunP1R4F4"; as in every handler, the two name strings must
       	/// stay equal to each other.
       	/// </summary>
       	private void btnTastiFunP1R4F4_Pagina1_Click(object sender, EventArgs e)
        {
            try
            {                
                if (!CercaForzatura("btnTastiFunP1R4F4", 1, ref btnForcing)) { return; }                
                
                if ((btnForcing.Tag as string) == "") { return; }
                stForzatura structForcing = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    structForcing = (stForzatura)AG_aForzature[i];
                    if (structForcing.sNomeTasto == "btnTastiFunP1R4F4")
                        break;
                }
                if (structForcing.sNomeTasto != "btnTastiFunP1R4F4") structForcing = new stForzatura();
                
                if (!TestIpc())
                	return;
                SynopticPage synoptic;
				synoptic = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (DeviceStruct SynDevice in synoptic.digitalSynoptic1.synoptDevices)
				{
					Device Device = SynDevice.Device;
					if (Device.Notificable)
					{
						if (synoptic.synoptic.PasswordLevel >= Device.PassLevel)
						{
							if (Device.MatrixLine != Convert.ToInt32(btnForcing.Tag))
								continue;
							double INewValue = 0;
							if (structForcing.nTreStati == 0)
							{   
								if (SynDevice.Value.ToString() == "1")// Value = 1 -> ACCESO !!!
								{
									INewValue = 0;
								}
								else
								{
									INewValue = 1;
								}
							}
							else
							{    
								if ((int)SynDevice.Value > structForcing.nTreStati)
								{
									INewValue = 0;
								}
								else
								{
									for (int ist = 0; ist <= structForcing.nTreStati; ist++)
									{
										if ((int)SynDevice.Value == ist)
										{
											INewValue = ist+1;
											break;
										}
									}
								}
							}                        
							// invio comando
							synoptic.mod.ipc.SendDeviceValue(Device.MatrixLine, INewValue);
							break;
						}
						else if (Device.MatrixLine == Convert.ToInt32(btnForcing.Tag))
						{
							MessageBox.Show(this.ParentForm, synoptic.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), synoptic.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
            catch (System.Exception err)
            {
                // Any exception from the lookup, the casts or the send ends here, and the press
                // leaves the device as it was unless the send had already gone out.
                MessageBox.Show(err.Message);
            }     
        }     
	}
}
