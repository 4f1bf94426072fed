/*
 * Handles clicks on a group of operator-panel function keys whose handlers are identical apart
 * from the key name. Each handler calls CercaForzatura with the key name and the shared btnForcing
 * field by ref, and reads that button's Tag as a device matrix line. It finds the key's entry in
 * AG_aForzature, checks the IPC link with TestIpc, and walks the devices of the first synoptic
 * page. For the first notifiable, level-permitted device on that matrix line, it computes a new
 * value from the device's current one and sends it once through SendDeviceValue; any exception is
 * shown in a message box.
 */
#region Using

using System;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using Tao.Platform.Windows;
using Tao.OpenGl;

#endregion

using System;


using RalneVo.DigitalSynoptic.v2;

using RalneVo.CadLibrary.v2;



namespace BeamBoard
{
public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
{
	#region Pagina1 - Riga 2

	// FUNZIONI MACCHINA NEW BEAMBOARD P26/27 - RIGA 2
	private void btnTastiFunNewP1R2F7_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			// CercaForzatura gets the key name and may write the shared btnForcing field through
			// ref. A false result ends the handler before any later step. The second argument is 1
			// in every handler here.
			if (!CercaForzatura("btnTastiFunNewP1R2F7", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			// Linear search of AG_aForzature for the entry whose sNomeTasto equals this key's
			// name; break leaves that entry in stForzaturaTmp. With no match, or an empty list,
			// stForzaturaTmp is a new instance after the loop, so nTreStati is 0.
			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				// Each element is cast to stForzatura; an element of another type throws
				// InvalidCastException, which the catch at the end turns into a message box.
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				// An ordinal, case-sensitive comparison against the key name.
				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R2F7")
				{ continue; }

				// Stops at the first match, so if two entries share the name the earlier one is
				// used.
				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R2F7") stForzaturaTmp = new stForzatura();

			// The IPC link is checked only after both lookups. If TestIpc returns false the
			// handler returns silently, without touching the synoptic or sending anything.
			if (!TestIpc()) return;

			// Only the first page in _devicesAndMsg.synoptics is searched. A failed cast or an
			// empty list throws on this line, and that ends in the catch.
			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];


			// Devices are visited in list order and the loop returns after the first send, so at
			// most one device gets a value per click. If none passes all three filters, nothing is
			// sent and no message says so.
			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				// Devices not marked Notificable are skipped before any other check.
				if (!tmpDevice.Notificable)
				{ continue; }

				// The level check runs before the matrix-line match, but only for a device on this
				// key's matrix line. So the warning built from synLang messages 6003 and 0 is shown
				// when such a device's PassLevel is above the operator's PasswordLevel, and then
				// the loop moves on.
				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				// Convert.ToInt32 parses the Tag on every pass. A Tag that is not integer text
				// throws FormatException, which is handled by the catch, and a null Tag converts
				// to 0. Only a device whose MatrixLine equals that number goes on to get a value.
				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				// ipcValue starts at 0, and 0 is sent when neither branch assigns another value.
				// In the single-bit branch, only a value whose text is exactly "1" gives 0; 0
				// gives 1, and so does any other value such as 2.
				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					// Steps the state: a current value i from 0 to nTreStati becomes i + 1, and
					// any value above nTreStati was already set to 0 just before. With nTreStati =
					// 2, 0 sends 1, 1 sends 2, 2 sends 3, and 3 sends 0. A negative value matches
					// nothing and keeps 0.
					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				// The value goes to the device's MatrixLine, which equals the number parsed from
				// the button's Tag.
				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				// Returning here ends the handler after a single send, so later devices on the
				// same matrix line are never reached.
				return;
			}
		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Click handler for btnTastiFunNewP1R3F5, with the same steps as the first handler. The key
	/// name appears both in the CercaForzatura call and in the AG_aForzature match, so both must
	/// change together.
	/// </summary>
	private void btnTastiFunNewP1R3F5_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{

			if (!CercaForzatura("btnTastiFunNewP1R3F5", 1, ref btnForcing))
			{ return; }

			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				// If this literal differed from the one passed to CercaForzatura, the Tag and the
				// forcing entry would come from different keys.
				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R3F5")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R3F5") stForzaturaTmp = new stForzatura();


			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];

			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}
		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R3F6. It toggles or steps the device whose MatrixLine equals the
	/// Tag of the button that CercaForzatura returned.
	/// </summary>
	private void btnTastiFunNewP1R3F6_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			if (!CercaForzatura("btnTastiFunNewP1R3F6", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R3F6")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R3F6") stForzaturaTmp = new stForzatura();

			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];


			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				// A level warning does not stop the search; the loop continues with the next
				// device.
				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}
		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R3F7, identical to the others apart from the key name.
	/// </summary>
	private void btnTastiFunNewP1R3F7_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			if (!CercaForzatura("btnTastiFunNewP1R3F7", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R3F7")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R3F7") stForzaturaTmp = new stForzatura();

			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];

			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					// With nTreStati = 1, repeated presses cycle the value 0 to 1 to 2 and back to
					// 0, since 2 is above 1.
					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}
		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R5F7. Nothing is sent unless CercaForzatura succeeds, the Tag is
	/// non-empty and TestIpc passes, checked in that order.
	/// </summary>
	private void btnTastiFunNewP1R5F7_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{

			if (!CercaForzatura("btnTastiFunNewP1R5F7", 1, ref btnForcing))
			{ return; }

			
			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R5F7")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R5F7") stForzaturaTmp = new stForzatura();


			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];

			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				// Every notifiable device is compared against the same Tag number; the conversion
				// repeats for each device but always gives the same result.
				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}


		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R6F1.
	/// </summary>
	private void btnTastiFunNewP1R6F1_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			if (!CercaForzatura("btnTastiFunNewP1R6F1", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F1")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F1") stForzaturaTmp = new stForzatura();

			// Nothing before this point talks to the controller, so a failed IPC test leaves the
			// device unchanged.
			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];


			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}

		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R6F2, following the same lookup, check and send sequence.
	/// </summary>
	private void btnTastiFunNewP1R6F2_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			if (!CercaForzatura("btnTastiFunNewP1R6F2", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F2")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F2") stForzaturaTmp = new stForzatura();

			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];


			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				// ipcValue is a double, and both branches only ever give it a whole number.
				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}

		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R6F3.
	/// </summary>
	private void btnTastiFunNewP1R6F3_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			if (!CercaForzatura("btnTastiFunNewP1R6F3", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F3")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F3") stForzaturaTmp = new stForzatura();

			if (!TestIpc()) return;

			// The cast is made on every press, so the handler reads whatever devices that page
			// holds at click time.
			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];


			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}

		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R6F4.
	/// </summary>
	private void btnTastiFunNewP1R6F4_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			// btnForcing is a form field, so this call replaces whatever button an earlier key
			// press left there.
			if (!CercaForzatura("btnTastiFunNewP1R6F4", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F4")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F4") stForzaturaTmp = new stForzatura();

			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];


			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}

		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R6F5.
	/// </summary>
	private void btnTastiFunNewP1R6F5_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			if (!CercaForzatura("btnTastiFunNewP1R6F5", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F5")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F5") stForzaturaTmp = new stForzatura();

			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];


			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					// The loop bound is inclusive, so a current value equal to nTreStati still
					// matches and sends nTreStati + 1.
					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}

		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}


	/// <summary>
	/// Handler for btnTastiFunNewP1R6F6, the last one in this group.
	/// </summary>
	private void btnTastiFunNewP1R6F6_Pagina1_Click(object sender, System.EventArgs e)
	{
		// su questa macchina ci sono altri tasti che generano un comando diretto verso
		// il PLC, per cui si è pensato di utilizzare le quattro textbox anche senza il messaggio.
		try
		{
			if (!CercaForzatura("btnTastiFunNewP1R6F6", 1, ref btnForcing))
			{ return; }


			// Verifico che ci sia sul button il messaggio corrispondente
			if ((btnForcing.Tag as string) == "")
			{ return; }

			stForzatura stForzaturaTmp = new stForzatura();
			for (int nCont = 0; nCont < AG_aForzature.Count; nCont++)
			{
				stForzaturaTmp = (stForzatura)AG_aForzature[nCont];

				if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F6")
				{ continue; }

				break;
			}
			if (stForzaturaTmp.sNomeTasto != "btnTastiFunNewP1R6F6") stForzaturaTmp = new stForzatura();

			if (!TestIpc()) return;

			SynopticPage syn = (SynopticPage)_devicesAndMsg.synoptics[0];


			foreach (DeviceStruct device in syn.digitalSynoptic1.synoptDevices)
			{
				RalneVo.DBConf.v2.Device tmpDevice = device.Device;

				if (!tmpDevice.Notificable)
				{ continue; }

				if (syn.synoptic.PasswordLevel < tmpDevice.PassLevel && tmpDevice.MatrixLine == Convert.ToInt32(btnForcing.Tag))
				{ MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), syn.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Warning); continue; }

				if (tmpDevice.MatrixLine != Convert.ToInt32(btnForcing.Tag))
				{ continue; }

				double ipcValue = 0;

				// Solo un Bit
				if (stForzaturaTmp.nTreStati == 0)
				{
					// Se il Bit è SET lo RESET e VICEVERSA
					if (device.Value.ToString() == "1") { ipcValue = 0; }
					else { ipcValue = 1; }
				}
				else
				{
					// Nel caso di più bit
					if ((int)device.Value > stForzaturaTmp.nTreStati)
					{ ipcValue = 0; }

					for (int i = 0; i <= stForzaturaTmp.nTreStati; i++)
					{ if ((int)device.Value == i) { ipcValue = i + 1; break; } }
				}

				// After this send the handler returns. Any exception on the way, including one
				// from SendDeviceValue, only shows its message and leaves the value unsent.
				syn.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine, ipcValue);
				return;
			}

		}
		catch (System.Exception ex)
		{ MessageBox.Show(ex.Message); return; }
	}
	#endregion
}
}
