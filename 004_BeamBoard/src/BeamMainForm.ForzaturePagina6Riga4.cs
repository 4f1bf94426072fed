/*
 * Click handlers for page 6 function keys, each forcing one device value with the same checks and
 * value rules as the other forcing handlers, but with a flatter device loop. Each handler calls
 * CercaForzatura with its key name and page 6, finds the key's stForzatura in AG_aForzature,
 * requires TestIpc, then walks the devices of the first synoptic page. A notifiable device the
 * user's PasswordLevel allows is skipped with continue unless its MatrixLine equals btnForcing's
 * Tag. The first match receives the value computed from nTreStati and the loop stops, while a
 * matching device above the user's level raises a warning instead.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace BeamBoard
{
	public partial class BeamMainForm : Office2007RibbonForm
	{
        #region btnTastiFunP1R4F5_Pagina6_Click
        /// <summary>
        /// Handles the P1R4F5 key of page 6. The key name literal appears three times in the method
        /// and all three must agree, or the settings lookup falls back to a new stForzatura.
        /// </summary>
        private void btnTastiFunP1R4F5_Pagina6_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Must run first because btnForcing, whose Tag selects the device later, is passed
				// here by ref. A false result ends the click with no send and no message.
				if (!CercaForzatura("btnTastiFunP1R4F5", 6, ref btnForcing))
				{
					return;
				}
				// Initial value for the search, kept as is when AG_aForzature is empty.
				stForzatura stRicercaForza = new BeamMainForm.stForzatura();
				// First entry with a matching sNomeTasto wins. A list element that is not a
				// stForzatura makes the cast throw into the catch block.
				for (int i = 0; i < AG_aForzature.Count; i++)
				{
					stRicercaForza = (BeamMainForm.stForzatura)AG_aForzature[i];
					if (stRicercaForza.sNomeTasto == "btnTastiFunP1R4F5")
					{
						break;
					}
				}
				// After a failed search the variable holds the last list entry, so it is replaced
				// to keep another key's nTreStati from being used.
				if (stRicercaForza.sNomeTasto != "btnTastiFunP1R4F5") stRicercaForza = new BeamMainForm.stForzatura();
				// The IPC test comes after the lookup, so a failed lookup cast still surfaces as
				// an error even when IPC is down.
				if (!TestIpc())
				{
					return;
				}
				// Only the first synoptic page is scanned for the device, even though this handler
				// belongs to page 6.
				SynopticPage _pag1 = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct currentStruct in _pag1.digitalSynoptic1.synoptDevices)
				{
					// Explicit cast of the struct's Device; a device of another type throws into
					// the catch block.
					RalneVo.DBConf.v2.Device currentDevice = (RalneVo.DBConf.v2.Device)currentStruct.Device;
					if (currentDevice.Notificable)
					{
						if (_pag1.synoptic.PasswordLevel >= currentDevice.PassLevel)
						{
							// Inside the allowed-level branch, a device on another line is
							// skipped. Every path through this branch ends in continue or break,
							// so the warning below is reached only when the level check fails.
							if (currentDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
							{
								continue;
							}
							double Wparam = 0;
							// nTreStati 0 means toggle: a value reading "1" sends 0, and anything
							// else, such as 0 or 2, sends 1.
							if (stRicercaForza.nTreStati == 0)
							{
								if (currentStruct.Value.ToString() == "1")
								{
									Wparam = 0;
								}
								else
								{
									Wparam = 1;
								}
							}
							else if (((int)currentStruct.Value) > stRicercaForza.nTreStati)
							{
								Wparam = 0;
							}
							else
							{
								// Cycle mode with nTreStati 2: current 0 sends 1, 1 sends 2, 2
								// sends 3, and 3, being above 2, sends 0 from the branch above. A
								// negative current value matches no i, so Wparam stays 0.
								for (int i = 0; i <= stRicercaForza.nTreStati; i++)
								{
									if (((int)currentStruct.Value) == i)
									{
										Wparam = i + 1;
										break;
									}
								}
							}
							// Sends Wparam to the matching line; the following break limits each
							// click to one device.
							_pag1.mod.ipc.SendDeviceValue(currentDevice.MatrixLine, Wparam);
							break;
						}
						// The user's level is below the device's PassLevel. Message 6003 is shown
						// with message 0 as caption, and the loop continues, so several such
						// devices on the line each raise it.
						if (currentDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
							MessageBox.Show(this.ParentForm, _pag1.synoptic.synLang.GetMessage(6003).ToString(), _pag1.synoptic.synLang.GetMessage(0).ToString(), 
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, from a cast, the Tag conversion or the IPC send, is shown as
				// message text and swallowed.
				MessageBox.Show(ex.Message.ToString());
			}
		}
		#endregion

        #region btnTastiFunP1R4F6_Pagina6_Click
        /// <summary>
        /// Page 6 handler for P1R4F6.
        /// </summary>
        private void btnTastiFunP1R4F6_Pagina6_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Gate call that also hands btnForcing over by ref before its Tag is read.
                if (!CercaForzatura("btnTastiFunP1R4F6", 6, ref btnForcing))
                {
                    return;
                }
                stForzatura stRicercaForza = new BeamMainForm.stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stRicercaForza = (BeamMainForm.stForzatura)AG_aForzature[i];
                    if (stRicercaForza.sNomeTasto == "btnTastiFunP1R4F6")
                    {
                        break;
                    }
                }
                // Falls back to a new stForzatura when no entry is named btnTastiFunP1R4F6.
                if (stRicercaForza.sNomeTasto != "btnTastiFunP1R4F6") stRicercaForza = new BeamMainForm.stForzatura();
                if (!TestIpc())
                {
                    return;
                }
                SynopticPage _pag1 = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct currentStruct in _pag1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device currentDevice = (RalneVo.DBConf.v2.Device)currentStruct.Device;
                    if (currentDevice.Notificable)
                    {
                        if (_pag1.synoptic.PasswordLevel >= currentDevice.PassLevel)
                        {
                            // Convert.ToInt32 of a null Tag gives 0, so with no Tag set only a
                            // device on MatrixLine 0 can match. A non-numeric string Tag throws.
                            if (currentDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }
                            double Wparam = 0;
                            // Toggle example: current 1 sends 0, and current 0 sends 1.
                            if (stRicercaForza.nTreStati == 0)
                            {
                                if (currentStruct.Value.ToString() == "1")
                                {
                                    Wparam = 0;
                                }
                                else
                                {
                                    Wparam = 1;
                                }
                            }
                            else if (((int)currentStruct.Value) > stRicercaForza.nTreStati)
                            {
                                Wparam = 0;
                            }
                            else
                            {
                                // The bound includes nTreStati, so with nTreStati 3 a current
                                // value of 3 sends 4, and the click after that wraps to 0.
                                for (int i = 0; i <= stRicercaForza.nTreStati; i++)
                                {
                                    if (((int)currentStruct.Value) == i)
                                    {
                                        Wparam = i + 1;
                                        break;
                                    }
                                }
                            }
                            // One send, then the scan stops.
                            _pag1.mod.ipc.SendDeviceValue(currentDevice.MatrixLine, Wparam);
                            break;
                        }
                        // Only for a line match above the user's level; unrelated devices raise
                        // nothing.
                        if (currentDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, _pag1.synoptic.synLang.GetMessage(6003).ToString(), _pag1.synoptic.synLang.GetMessage(0).ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        #endregion

        #region btnTastiFunP1R4F7_Pagina6_Click
        /// <summary>
        /// Page 6 handler for P1R4F7.
        /// </summary>
        private void btnTastiFunP1R4F7_Pagina6_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunP1R4F7", 6, ref btnForcing))
                {
                    return;
                }
                stForzatura stRicercaForza = new BeamMainForm.stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stRicercaForza = (BeamMainForm.stForzatura)AG_aForzature[i];
                    if (stRicercaForza.sNomeTasto == "btnTastiFunP1R4F7")
                    {
                        break;
                    }
                }
                // Replaces leftover data from the last list entry when the key has no entry.
                if (stRicercaForza.sNomeTasto != "btnTastiFunP1R4F7") stRicercaForza = new BeamMainForm.stForzatura();
                if (!TestIpc())
                {
                    return;
                }
                SynopticPage _pag1 = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct currentStruct in _pag1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device currentDevice = (RalneVo.DBConf.v2.Device)currentStruct.Device;
                    if (currentDevice.Notificable)
                    {
                        if (_pag1.synoptic.PasswordLevel >= currentDevice.PassLevel)
                        {
                            // The continue keeps non-matching but allowed devices from reaching
                            // the value computation.
                            if (currentDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }
                            double Wparam = 0;
                            // The toggle reads the value as text, while the cycle below casts it
                            // to int.
                            if (stRicercaForza.nTreStati == 0)
                            {
                                if (currentStruct.Value.ToString() == "1")
                                {
                                    Wparam = 0;
                                }
                                else
                                {
                                    Wparam = 1;
                                }
                            }
                            else if (((int)currentStruct.Value) > stRicercaForza.nTreStati)
                            {
                                // Current value above nTreStati wraps the cycle to 0.
                                Wparam = 0;
                            }
                            else
                            {
                                for (int i = 0; i <= stRicercaForza.nTreStati; i++)
                                {
                                    if (((int)currentStruct.Value) == i)
                                    {
                                        Wparam = i + 1;
                                        break;
                                    }
                                }
                            }
                            // SendDeviceValue gets the device's MatrixLine, equal to the Tag value
                            // by the check above.
                            _pag1.mod.ipc.SendDeviceValue(currentDevice.MatrixLine, Wparam);
                            break;
                        }
                        if (currentDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, _pag1.synoptic.synLang.GetMessage(6003).ToString(), _pag1.synoptic.synLang.GetMessage(0).ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text; the click has no further effect.
                MessageBox.Show(ex.Message.ToString());
            }
        }
        #endregion

        #region btnTastiFunP2R1F2_Pagina6_Click
        /// <summary>
        /// Page 6 handler for P2R1F2.
        /// </summary>
        private void btnTastiFunP2R1F2_Pagina6_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunP2R1F2", 6, ref btnForcing))
                {
                    return;
                }
                stForzatura stRicercaForza = new BeamMainForm.stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stRicercaForza = (BeamMainForm.stForzatura)AG_aForzature[i];
                    if (stRicercaForza.sNomeTasto == "btnTastiFunP2R1F2")
                    {
                        break;
                    }
                }
                // A missing entry leaves a new stForzatura, whose nTreStati decides the branch
                // below.
                if (stRicercaForza.sNomeTasto != "btnTastiFunP2R1F2") stRicercaForza = new BeamMainForm.stForzatura();
                if (!TestIpc())
                {
                    return;
                }
                SynopticPage _pag1 = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct currentStruct in _pag1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device currentDevice = (RalneVo.DBConf.v2.Device)currentStruct.Device;
                    if (currentDevice.Notificable)
                    {
                        if (_pag1.synoptic.PasswordLevel >= currentDevice.PassLevel)
                        {
                            // Matching is on MatrixLine alone, so the first allowed device in
                            // synoptDevices order on that line is the one written.
                            if (currentDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }
                            double Wparam = 0;
                            if (stRicercaForza.nTreStati == 0)
                            {
                                if (currentStruct.Value.ToString() == "1")
                                {
                                    Wparam = 0;
                                }
                                else
                                {
                                    Wparam = 1;
                                }
                            }
                            else if (((int)currentStruct.Value) > stRicercaForza.nTreStati)
                            {
                                Wparam = 0;
                            }
                            else
                            {
                                // Example with nTreStati 1: current 0 sends 1, 1 sends 2, and 2
                                // exceeds 1 so it sends 0.
                                for (int i = 0; i <= stRicercaForza.nTreStati; i++)
                                {
                                    if (((int)currentStruct.Value) == i)
                                    {
                                        Wparam = i + 1;
                                        break;
                                    }
                                }
                            }
                            // Sends and ends the scan.
                            _pag1.mod.ipc.SendDeviceValue(currentDevice.MatrixLine, Wparam);
                            break;
                        }
                        if (currentDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, _pag1.synoptic.synLang.GetMessage(6003).ToString(), _pag1.synoptic.synLang.GetMessage(0).ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        #endregion

        #region btnTastiFunP2R1F3_Pagina6_Click
        /// <summary>
        /// Page 6 handler for P2R1F3.
        /// </summary>
        private void btnTastiFunP2R1F3_Pagina6_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunP2R1F3", 6, ref btnForcing))
                {
                    return;
                }
                stForzatura stRicercaForza = new BeamMainForm.stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stRicercaForza = (BeamMainForm.stForzatura)AG_aForzature[i];
                    if (stRicercaForza.sNomeTasto == "btnTastiFunP2R1F3")
                    {
                        break;
                    }
                }
                // Name reset as in the handlers above.
                if (stRicercaForza.sNomeTasto != "btnTastiFunP2R1F3") stRicercaForza = new BeamMainForm.stForzatura();
                if (!TestIpc())
                {
                    return;
                }
                SynopticPage _pag1 = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct currentStruct in _pag1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device currentDevice = (RalneVo.DBConf.v2.Device)currentStruct.Device;
                    if (currentDevice.Notificable)
                    {
                        if (_pag1.synoptic.PasswordLevel >= currentDevice.PassLevel)
                        {
                            // Skip unless this device sits on the button's line.
                            if (currentDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }
                            double Wparam = 0;
                            if (stRicercaForza.nTreStati == 0)
                            {
                                // Only a value whose text is exactly "1" counts as on.
                                if (currentStruct.Value.ToString() == "1")
                                {
                                    Wparam = 0;
                                }
                                else
                                {
                                    Wparam = 1;
                                }
                            }
                            else if (((int)currentStruct.Value) > stRicercaForza.nTreStati)
                            {
                                Wparam = 0;
                            }
                            else
                            {
                                for (int i = 0; i <= stRicercaForza.nTreStati; i++)
                                {
                                    if (((int)currentStruct.Value) == i)
                                    {
                                        Wparam = i + 1;
                                        break;
                                    }
                                }
                            }
                            // Writes the new value and stops.
                            _pag1.mod.ipc.SendDeviceValue(currentDevice.MatrixLine, Wparam);
                            break;
                        }
                        if (currentDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, _pag1.synoptic.synLang.GetMessage(6003).ToString(), _pag1.synoptic.synLang.GetMessage(0).ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        #endregion

        #region btnTastiFunP2R1F4_Pagina6_Click
        /// <summary>
        /// Page 6 handler for P2R1F4.
        /// </summary>
        private void btnTastiFunP2R1F4_Pagina6_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunP2R1F4", 6, ref btnForcing))
                {
                    return;
                }
                stForzatura stRicercaForza = new BeamMainForm.stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stRicercaForza = (BeamMainForm.stForzatura)AG_aForzature[i];
                    if (stRicercaForza.sNomeTasto == "btnTastiFunP2R1F4")
                    {
                        break;
                    }
                }
                // Without this reset, a failed search would keep the last entry of AG_aForzature.
                if (stRicercaForza.sNomeTasto != "btnTastiFunP2R1F4") stRicercaForza = new BeamMainForm.stForzatura();
                if (!TestIpc())
                {
                    return;
                }
                SynopticPage _pag1 = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct currentStruct in _pag1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device currentDevice = (RalneVo.DBConf.v2.Device)currentStruct.Device;
                    if (currentDevice.Notificable)
                    {
                        if (_pag1.synoptic.PasswordLevel >= currentDevice.PassLevel)
                        {
                            // Non-matching allowed devices are skipped here.
                            if (currentDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }
                            double Wparam = 0;
                            if (stRicercaForza.nTreStati == 0)
                            {
                                if (currentStruct.Value.ToString() == "1")
                                {
                                    Wparam = 0;
                                }
                                else
                                {
                                    Wparam = 1;
                                }
                            }
                            else if (((int)currentStruct.Value) > stRicercaForza.nTreStati)
                            {
                                Wparam = 0;
                            }
                            else
                            {
                                // Finds the position equal to the current value and sends the next
                                // one, for example 1 sends 2.
                                for (int i = 0; i <= stRicercaForza.nTreStati; i++)
                                {
                                    if (((int)currentStruct.Value) == i)
                                    {
                                        Wparam = i + 1;
                                        break;
                                    }
                                }
                            }
                            // Single send per click.
                            _pag1.mod.ipc.SendDeviceValue(currentDevice.MatrixLine, Wparam);
                            break;
                        }
                        if (currentDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, _pag1.synoptic.synLang.GetMessage(6003).ToString(), _pag1.synoptic.synLang.GetMessage(0).ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
        #endregion

        #region btnTastiFunP2R1F5_Pagina6_Click
        /// <summary>
        /// Page 6 handler for P2R1F5, the last one in this file.
        /// </summary>
        private void btnTastiFunP2R1F5_Pagina6_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!CercaForzatura("btnTastiFunP2R1F5", 6, ref btnForcing))
                {
                    return;
                }
                stForzatura stRicercaForza = new BeamMainForm.stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stRicercaForza = (BeamMainForm.stForzatura)AG_aForzature[i];
                    if (stRicercaForza.sNomeTasto == "btnTastiFunP2R1F5")
                    {
                        break;
                    }
                }
                // Falls back to a new stForzatura for an unlisted key.
                if (stRicercaForza.sNomeTasto != "btnTastiFunP2R1F5") stRicercaForza = new BeamMainForm.stForzatura();
                if (!TestIpc())
                {
                    return;
                }
                SynopticPage _pag1 = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct currentStruct in _pag1.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device currentDevice = (RalneVo.DBConf.v2.Device)currentStruct.Device;
                    if (currentDevice.Notificable)
                    {
                        if (_pag1.synoptic.PasswordLevel >= currentDevice.PassLevel)
                        {
                            // Only the device on the button's line goes on to the value
                            // computation.
                            if (currentDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
                            {
                                continue;
                            }
                            double Wparam = 0;
                            if (stRicercaForza.nTreStati == 0)
                            {
                                if (currentStruct.Value.ToString() == "1")
                                {
                                    Wparam = 0;
                                }
                                else
                                {
                                    Wparam = 1;
                                }
                            }
                            else if (((int)currentStruct.Value) > stRicercaForza.nTreStati)
                            {
                                Wparam = 0;
                            }
                            else
                            {
                                // With nTreStati 2, the values cycle 0, 1, 2, 3, then back to 0.
                                for (int i = 0; i <= stRicercaForza.nTreStati; i++)
                                {
                                    if (((int)currentStruct.Value) == i)
                                    {
                                        Wparam = i + 1;
                                        break;
                                    }
                                }
                            }
                            // Sends the cycled or toggled value and ends the loop.
                            _pag1.mod.ipc.SendDeviceValue(currentDevice.MatrixLine, Wparam);
                            break;
                        }
                        if (currentDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
                            MessageBox.Show(this.ParentForm, _pag1.synoptic.synLang.GetMessage(6003).ToString(), _pag1.synoptic.synLang.GetMessage(0).ToString(),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported as text only.
                MessageBox.Show(ex.Message.ToString());
            }
        }
        #endregion
    }
}
