/*
 * Each of the eleven handlers below first checks that the main form's current password level is
 * not 0. It then looks up its own forcing entry in BeamMainForm1.AG_aForzature by button name and
 * changes one device on the first synoptic page. The device is chosen by matching its MatrixLine
 * against the Tag of a paired btnTastiMan control. The entry's nTreStati decides whether the value
 * toggles between 0 and 1 or steps through 0, 1 and 2. The new value goes out through
 * syn.mod.ipc.SendDeviceValue, and any exception ends in a message box showing its text.
 */
using System;
using System.Windows.Forms;
using Tao.OpenGl;
using Tao.Platform.Windows;
using DevComponents.DotNetBar;
namespace BeamBoard
{
	/// <summary>
	/// Gestione della pagina Manutenzione
	/// </summary>
	public partial class Manutenzione : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Reads the forcing entry named btnTastiFunP1R1F8 to choose two-state or three-state
		/// behaviour and changes the device whose matrix line is held in btnTastiManR2C3.Tag. It
		/// sends at most one value per click.
		/// </summary>
		public void btnTastiFunP1R1F8_Click(object sender, System.EventArgs e)
		{
			// Every failure below ends in the catch block instead of leaving the handler, for
			// example a bad cast or a Tag that is not numeric.
			try
			{
				#region Controllo del Password
				// A current level of exactly 0 on the main form's password manager blocks the
				// whole action before any setting is looked up or any value is sent.
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					// The text is message 6003 and the caption is message 0 from the first
					// synoptic's language table; passing ParentForm as owner keeps the box in
					// front of that form.
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                // Starting from a new value means the variable is assigned even when AG_aForzature
                // has no entries.
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                // Linear scan by button name. On a match the loop breaks with that entry kept in
                // stTestoIngresso. When nothing matches, the variable is left holding the last
                // entry scanned.
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    // If the collection holds an element of another type, this cast raises an
                    // InvalidCastException that the catch block reports.
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // The name compared is this handler's own button name, so each handler reads
                    // only its own forcing entry.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R1F8")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R1F8") stTestoIngresso = new BeamMainForm.stForzatura();

                // Both the device list and the page password level come from the first synoptic
                // page only.
                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                // Walks the devices of the digital synoptic in list order. The loop ends at the
                // first device that is sent a value, and if no device qualifies nothing is sent.
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    // Devices that are not Notificable are skipped without any message.
                    if (device.Notificable)
                    {
                        // The page's PasswordLevel must reach the device's PassLevel. This test
                        // comes before the matrix-line test, so the else branch matches the line
                        // itself and warns only for a device tied to this button.
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // btnTastiManR2C3.Tag names the target matrix line. It is converted
                            // again for every device checked, and a null Tag converts to 0.
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR2C3.Tag))
                                continue;
                            double doValue;
                            // An nTreStati of 0 selects the two-state toggle; any other value
                            // selects the three-state cycle.
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                // Values are compared as text. A current "1" sends 0, and anything
                                // else, such as "0" or "2", sends 1.
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                // In the three-state cycle, "0" sends 1, "1" sends 2 and any other
                                // text, such as "2", sends 0. Three clicks starting from 0
                                // therefore send 1, 2 and 0.
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            // Sends the computed value for this device's matrix line to the
                            // control through the synoptic's IPC link.
                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            // Stops after the first matching device, so a second device on the
                            // same matrix line is never sent a value.
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR2C3.Tag))
                        {
                            // Same text as the login warning, but here it is triggered by a single
                            // device's PassLevel.
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				// Shows only the exception message, with no owner window and no caption.
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Follows the same flow as the P1R1F8 handler, but reads the forcing entry
		/// btnTastiFunP1R4F7 and targets the matrix line held in btnTastiManR2C4.Tag.
		/// </summary>
		public void btnTastiFunP1R4F7_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				// Only a level of exactly 0 stops here; any other level, including a negative one,
				// goes on to the lookup.
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // If btnTastiFunP1R4F7 is absent from AG_aForzature, the nTreStati of
                    // whichever entry was scanned last decides the toggle mode.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R4F7")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R4F7") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR2C4.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                // For example, a device showing 1 is sent 0, and one showing 0 is
                                // sent 1.
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                // For example, with nTreStati not 0, a device showing 1 is sent 2
                                // and one showing 2 is sent 0.
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            // doValue is passed as a double even though only 0, 1 or 2 can be
                            // produced.
                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR2C4.Tag))
                        {
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R4F6 with the device whose matrix line is held in
		/// btnTastiManR2C5.Tag.
		/// </summary>
		public void btnTastiFunP1R4F6_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					// syn1 is the same first synoptic page that the main path reads later; it is
					// fetched here only to reach its language table.
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // The match is an exact, case-sensitive string comparison on sNomeTasto.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R4F6")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R4F6") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // Devices on other matrix lines are skipped with continue, but only
                            // after they have already passed the Notificable and level tests.
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR2C5.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                // The outcome depends on how ds.Value formats as text; only the
                                // exact string "1" leads to 0.
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            // Leaving the loop here means later devices are never examined, even
                            // ones that would have raised the level warning.
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR2C5.Tag))
                        {
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R2F6 with the device whose matrix line is held in
		/// btnTastiManR3C1.Tag.
		/// </summary>
		public void btnTastiFunP1R2F6_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					// Message 6003 is also the text used when a single device's level is too high,
					// so the operator sees the same warning for both refusals.
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // Only sNomeTasto is used to find the entry; of that entry, only nTreStati is
                    // read further on.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R2F6")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R2F6") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        // The level compared here is the synoptic page's PasswordLevel, not the
                        // password manager's CurrentPasswordLevel checked at the start.
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR3C1.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                // A current value of "3" or any text other than "0" or "1" also
                                // sends 0, which brings the device back to the start of the cycle.
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR3C1.Tag))
                        {
                            // Showing this warning does not stop the loop, so a later device on
                            // the target line can still be sent a value in the same click.
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R3F4 with the device whose matrix line is held in
		/// btnTastiManR3C2.Tag.
		/// </summary>
		public void btnTastiFunP1R3F4_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					// If synoptics[0] is not a SynopticPage, this cast throws, and the catch block
					// shows that message instead of the warning.
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // Even when a match is found early, entries after it are not read, so the
                    // first entry with this name wins.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R3F4")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R3F4") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR3C2.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                // In two-state mode, a device showing 2 is treated like 0 and is
                                // sent 1.
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            // Only the matrix line and the new value are sent; the forcing entry
                            // itself is not passed on.
                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR3C2.Tag))
                        {
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R1F3 with the device whose matrix line is held in
		/// btnTastiManR3C3.Tag.
		/// </summary>
		public void btnTastiFunP1R1F3_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					// The return after this warning skips the forcing lookup and the device loop
					// entirely.
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R1F3")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R1F3") stTestoIngresso = new BeamMainForm.stForzatura();

                // The device loop depends on stTestoIngresso only through nTreStati; device
                // selection comes from the Tag alone.
                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // A device whose PassLevel is above the page level never reaches this
                            // test, so it cannot be changed from this button.
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR3C3.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                // Example: starting from "1", this branch sends 2; on the next
                                // click the device shows "2" and is sent 0.
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            // After this break, control leaves the try block normally and no
                            // further message is shown.
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR3C3.Tag))
                        {
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R2F8 with the device whose matrix line is held in
		/// btnTastiManR4C1.Tag.
		/// </summary>
		public void btnTastiFunP1R2F8_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // The name here must match the text stored in the forcing table; the handler's
                    // method name is not read.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R2F8")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R2F8") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // Tag is not cached, so a change made to btnTastiManR4C1.Tag affects
                            // the very next click.
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR4C1.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                // Example: a device showing "1" is sent 0; a device showing "0" is
                                // sent 1.
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            // If the IPC call throws, the exception skips the break and goes to
                            // the catch block, which shows its message.
                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR4C1.Tag))
                        {
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R2F9 with the device whose matrix line is held in
		/// btnTastiManR4C2.Tag.
		/// </summary>
		public void btnTastiFunP1R2F9_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // A name that appears twice in AG_aForzature resolves to its first occurrence.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R2F9")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R2F9") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // Only notifiable devices within the page level reach this comparison;
                            // all other devices are filtered out before it.
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR4C2.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                // From "0" this sends 1; the next two clicks send 2 and then 0,
                                // following the device's reported value.
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR4C2.Tag))
                        {
                            // The warning is owned by ParentForm, so it is modal to the form
                            // hosting this page.
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R3F2 with the device whose matrix line is held in
		/// btnTastiManR4C3.Tag.
		/// </summary>
		public void btnTastiFunP1R3F2_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // With an empty AG_aForzature the loop body never runs, and the initial value
                    // reaches the device loop.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R3F2")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R3F2") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR4C3.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                // Only "1" leads to 0, so any state that is not recognised ends up
                                // at 1 after one click.
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            // The value is sent through the IPC object belonging to syn.mod on the
                            // first synoptic page.
                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR4C3.Tag))
                        {
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R3F3 with the device whose matrix line is held in
		/// btnTastiManR4C4.Tag.
		/// </summary>
		public void btnTastiFunP1R3F3_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					// This warning is shown and the handler returns; no device is examined and
					// nothing is sent.
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion

                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // Finding the entry here only fixes the toggle mode; the device is still
                    // chosen by Tag below.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R3F3")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R3F3") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // Devices that pass the level test but sit on another matrix line are
                            // passed over silently.
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR4C4.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                // Example: a device showing "2" is sent 0, restarting the
                                // three-state cycle.
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            // The device's own matrix line is sent, which at this point equals the
                            // converted Tag value.
                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR4C4.Tag))
                        {
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}
		/// <summary>
		/// Pairs the forcing entry btnTastiFunP1R3F5 with the device whose matrix line is held in
		/// btnTastiManR4C5.Tag.
		/// </summary>
		public void btnTastiFunP1R3F5_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region Controllo del Password
				if ((BeamMainForm1 != null) && (BeamMainForm1._pswManager.CurrentPasswordLevel == 0))
				{
					SynopticPage syn1 = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm,syn1.synoptic.synLang.GetMessage(6003) ,syn1.synoptic.synLang.GetMessage(0),MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				#endregion
                BeamMainForm.stForzatura stTestoIngresso = new BeamMainForm.stForzatura();
                for (int i = 0; i < BeamMainForm1.AG_aForzature.Count; i++)
                {
                    stTestoIngresso = (BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[i];
                    // Once this entry is found, stTestoIngresso keeps it for the rest of the
                    // click.
                    if (stTestoIngresso.sNomeTasto == "btnTastiFunP1R3F5")
                        break;
                }
                if (stTestoIngresso.sNomeTasto != "btnTastiFunP1R3F5") stTestoIngresso = new BeamMainForm.stForzatura();

                SynopticPage syn = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct ds in syn.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device device = ds.Device;
                    if (device.Notificable)
                    {
                        if (syn.synoptic.PasswordLevel >= device.PassLevel)
                        {
                            // This is the only place the paired btnTastiManR4C5 control is used,
                            // and only for its Tag value.
                            if (device.MatrixLine != Convert.ToInt32(btnTastiManR4C5.Tag))
                                continue;
                            double doValue;
                            if (stTestoIngresso.nTreStati == 0)
                            {
                                // A device showing "1" is sent 0; any other shown value is sent 1.
                                if (ds.Value.ToString() == "1")
                                    doValue = 0;
                                else
                                    doValue = 1;
                            }
                            else
                            {
                                // Values 0, 1 and 2 cycle in that order; any other value falls
                                // back to 0.
                                if (ds.Value.ToString() == "0")
                                    doValue = 1;
                                else if (ds.Value.ToString() == "1")
                                    doValue = 2;
                                else
                                    doValue = 0;
                            }

                            // At most one SendDeviceValue call is made per click, because the
                            // break that follows ends the device loop.
                            syn.mod.ipc.SendDeviceValue(device.MatrixLine, doValue);
                            break;
                        }
                        else if (device.MatrixLine == Convert.ToInt32(btnTastiManR4C5.Tag))
                        {
                            System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
			}
			catch(System.Exception e1)
			{
				// Catching every exception here keeps a failure in this handler from propagating
				// out of the click event.
				MessageBox.Show(e1.Message);
			}
		}
	}
}
