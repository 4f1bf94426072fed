/*
 * Seven parameterless handlers, one for each function key from P1R5F7 to P1R6F6, set each key's
 * checked state from the live value of the synoptic device it is bound to. Each handler finds the
 * key's forcing record in AG_aForzature by name. It then walks the devices of the first synoptic
 * page to the notifiable device whose MatrixLine equals the record's tag, reads that value as on
 * or off, and checks or unchecks either the six per-page copies of the key or its single copy on
 * the _Forzature form, as the record's nTipo selects. CercaForzatura and TestIpc must both return
 * true first. A user whose password level is below the device's gets a warning instead of an
 * update, and exceptions go to the debug log and sometimes to the system error display.
 */
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;


using RalneVo.CncInizialization.v2;

using DevComponents.DotNetBar;


namespace BeamBoard
{
	/// <summary>
	/// Description of BeamMainForm.
	/// </summary>
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		
		/// <summary>
		/// Applies the device state to the P1R5F7 key; the six handlers below repeat these exact
		/// steps with their own key name, so a change to the logic here has to be copied into each
		/// of them.
		/// </summary>
		public void btnTastiFunNewP1R5F7_Pagina_Click()
		{
			
			try {
				// CercaForzatura is given this key's name, 1 and the shared btnForcing by
				// reference; a false result ends the handler before any record search or device
				// access.
				if (!CercaForzatura("btnTastiFunNewP1R5F7",1,ref btnForcing)) return;
				bool Exists=false;
				stForzatura Forzatura = new stForzatura();
				int i;
				// Linear, case-sensitive search for the first record with this key name. Forzatura
				// is reassigned on every pass, so it holds the match only when Exists is set,
				// which is why the next step returns otherwise. With duplicate names the earliest
				// entry wins.
				for (i=0;i<AG_aForzature.Count;i++){
					Forzatura = (stForzatura)AG_aForzature[i];
					if (Forzatura.sNomeTasto=="btnTastiFunNewP1R5F7") {Exists=true;break;}
				}
				if (Exists==false) return;
				
				int j =0;
				
				// The connection test runs only after a record was found, so a key with no record
				// never calls TestIpc.
				if(!TestIpc()) return;
				// Only the first synoptic page is scanned for the bound device.
				SynopticPage synPage =(SynopticPage)_devicesAndMsg.synoptics[0];
				foreach ( DeviceStruct current in  synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = current.Device;
					// A device not marked Notificable is skipped outright, even when its
					// MatrixLine matches the tag, so it gives neither an update nor a warning.
					if (device.Notificable)
					{
						// The user's level must be at least the device's: level 2 against
						// PassLevel 3 takes the warning branch below, while 3 against 3 goes on.
						if (((SynopticPage)_devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
						{
							double Valore=0;

							// The tag is converted for each notifiable device rather than once; a
							// tag that is not an integer makes Convert.ToInt32 throw at the first
							// such device and the handler ends in the catch block.
							if (Convert.ToInt32(Forzatura.sTag)==device.MatrixLine){
								// Value is compared as text. With nTreStati 0 only "1" counts as
								// on; with any other nTreStati only "0" counts as off. A value of
								// "2" therefore gives 0 in the first mode and 1 in the second.
								if (Forzatura.nTreStati==0){
									if (current.Value.ToString()=="1")
										Valore=1;
									else
										Valore=0;
									
								}
								else{
									if (current.Value.ToString()=="0")	
										Valore=0;
									else
										Valore=1;
								}
								
								if (Valore==1)
								{
									// nTipo 0 targets all six per-page copies of the key; any
									// other nTipo targets only the copy on the _Forzature form.
									if (Forzatura.nTipo==0)
									{
										
										btnTastiFunNewP1R5F7_Pagina1.Checked=true;
										btnTastiFunNewP1R5F7_Pagina2.Checked=true;
										btnTastiFunNewP1R5F7_Pagina3.Checked=true;
										btnTastiFunNewP1R5F7_Pagina4.Checked=true;
										btnTastiFunNewP1R5F7_Pagina5.Checked=true;
										btnTastiFunNewP1R5F7_Pagina6.Checked=true;
										
										
									}
									else
									{
										// A null _Forzature leaves the foreach loop itself, so no
										// button changes and no later device is examined.
										if (_Forzature==null) break;
										_Forzature.btnTastiFunNewP1R5F7.Checked=true;
									}
									
									
									
								}
								else{
									// Valore can only be 0 or 1 here, so this is the off path,
									// mirroring the on path with Checked set to false.
									if (Valore==0)
									{
										
										if (Forzatura.nTipo==0)
										{
											
											btnTastiFunNewP1R5F7_Pagina1.Checked=false;
											btnTastiFunNewP1R5F7_Pagina2.Checked=false;
											btnTastiFunNewP1R5F7_Pagina3.Checked=false;
											btnTastiFunNewP1R5F7_Pagina4.Checked=false;
											btnTastiFunNewP1R5F7_Pagina5.Checked=false;
											btnTastiFunNewP1R5F7_Pagina6.Checked=false;
											
											
										}
										else
										{
											if (_Forzature==null) break;
											_Forzature.btnTastiFunNewP1R5F7.Checked=false;
										}
									}
								}
								// Only the first notifiable, permitted device with the matching
								// line is applied; the scan stops here.
								break;
							}
						}
						else{
							// Warning for a matching device the user lacks the level for: text
							// message 6003 with title message 0. There is no break, so the scan
							// goes on, each such device raises its own box, and a later permitted
							// device on the same line can still update the key.
							if (Convert.ToInt32(Forzatura.sTag)==device.MatrixLine)
								MessageBox.Show(base.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					j++;
					
				}
				
				
				
			}
			catch (Exception exc) {
				
				// The system error display is set only when the status label is blank and the
				// first page's module error list has no entries; otherwise only the debug log gets
				// the error. This page comes from synPageList, while the try block used synoptics.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys("BeamBoard: " + exc.Message, 5);
				}
				// The debug entry is always written, carrying the handler name plus the exception
				// message and stack trace.
				Funzioni.ScriveDebug("btnTastiFunNewP1R5F7_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
			
		}
		/// <summary>
		/// Same steps as the P1R5F7 handler, applied to key P1R6F1 and its buttons.
		/// </summary>
		public void btnTastiFunNewP1R6F1_Pagina_Click()
		{
			
			try {
				// A false result from CercaForzatura for this key ends the handler before anything
				// else runs.
				if (!CercaForzatura("btnTastiFunNewP1R6F1",1,ref btnForcing)) return;
				bool Exists=false;
				stForzatura Forzatura = new stForzatura();
				int i;
				// The record must carry exactly the name "btnTastiFunNewP1R6F1"; if none does, the
				// handler returns before testing the connection.
				for (i=0;i<AG_aForzature.Count;i++){
					Forzatura = (stForzatura)AG_aForzature[i];
					if (Forzatura.sNomeTasto=="btnTastiFunNewP1R6F1") {Exists=true;break;}
				}
				if (Exists==false) return;
				
				int j =0;
				
				if(!TestIpc()) return;
				SynopticPage synPage =(SynopticPage)_devicesAndMsg.synoptics[0];
				// Scans the first page's devices for the one bound to this key's tag.
				foreach ( DeviceStruct current in  synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = current.Device;
					if (device.Notificable)
					{
						if (((SynopticPage)_devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
						{
							double Valore=0;

							// Example: tag "14" binds to the notifiable device with MatrixLine 14;
							// with nTreStati 0 and value "1", Valore becomes 1 and the key is
							// checked.
							if (Convert.ToInt32(Forzatura.sTag)==device.MatrixLine){
								if (Forzatura.nTreStati==0){
									if (current.Value.ToString()=="1")
										Valore=1;
									else
										Valore=0;
									
								}
								else{
									if (current.Value.ToString()=="0")	
										Valore=0;
									else
										Valore=1;
								}
								
								if (Valore==1)
								{
									// nTipo 0 checks all six page copies of P1R6F1; otherwise only
									// the _Forzature copy is checked.
									if (Forzatura.nTipo==0)
									{
										
										btnTastiFunNewP1R6F1_Pagina1.Checked=true;
										btnTastiFunNewP1R6F1_Pagina2.Checked=true;
										btnTastiFunNewP1R6F1_Pagina3.Checked=true;
										btnTastiFunNewP1R6F1_Pagina4.Checked=true;
										btnTastiFunNewP1R6F1_Pagina5.Checked=true;
										btnTastiFunNewP1R6F1_Pagina6.Checked=true;
										
										
									}
									else
									{
										// With no _Forzature form the loop ends and nothing
										// changes.
										if (_Forzature==null) break;
										_Forzature.btnTastiFunNewP1R6F1.Checked=true;
									}
									
									
									
								}
								else{
									if (Valore==0)
									{
										
										if (Forzatura.nTipo==0)
										{
											
											btnTastiFunNewP1R6F1_Pagina1.Checked=false;
											btnTastiFunNewP1R6F1_Pagina2.Checked=false;
											btnTastiFunNewP1R6F1_Pagina3.Checked=false;
											btnTastiFunNewP1R6F1_Pagina4.Checked=false;
											btnTastiFunNewP1R6F1_Pagina5.Checked=false;
											btnTastiFunNewP1R6F1_Pagina6.Checked=false;
											
											
										}
										else
										{
											if (_Forzature==null) break;
											_Forzature.btnTastiFunNewP1R6F1.Checked=false;
										}
									}
								}
								// The first permitted matching device decides the state; later
								// devices are not read.
								break;
							}
						}
						else if (device.MatrixLine == Convert.ToInt32(Forzatura.sTag)){
							MessageBox.Show(base.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					j++;
					
				}
				
				
				
			}
			catch (Exception exc) {
				
				// Error handling matches the P1R5F7 handler: the status bar is set only when it is
				// blank and the error list is empty.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys("BeamBoard: " + exc.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiFunNewP1R6F1_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}

		}

		/// <summary>
		/// btnTastiFunNewP1R6F2_Pagina_Click
		/// </summary>
		public void btnTastiFunNewP1R6F2_Pagina_Click()
		{
			
			// Same steps as the P1R5F7 handler, applied to key P1R6F2 and its buttons.
			try {
				if (!CercaForzatura("btnTastiFunNewP1R6F2",1,ref btnForcing)) return;
				bool Exists=false;
				stForzatura Forzatura = new stForzatura();
				int i;
				for (i=0;i<AG_aForzature.Count;i++){
					Forzatura = (stForzatura)AG_aForzature[i];
					// The first record named "btnTastiFunNewP1R6F2" is used; a missing record
					// returns silently.
					if (Forzatura.sNomeTasto=="btnTastiFunNewP1R6F2") {Exists=true;break;}
				}
				if (Exists==false) return;
				
				int j =0;
				
				// TestIpc must pass before the device list is read.
				if(!TestIpc()) return;
				SynopticPage synPage =(SynopticPage)_devicesAndMsg.synoptics[0];
				foreach ( DeviceStruct current in  synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = current.Device;
					if (device.Notificable)
					{
						// Permission compares the first page's password level with this device's
						// PassLevel.
						if (((SynopticPage)_devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
						{
							double Valore=0;

							// Example: tag "7" with nTreStati 1 and a device value of "0" gives
							// Valore 0, so the key's buttons are unchecked.
							if (Convert.ToInt32(Forzatura.sTag)==device.MatrixLine){
								if (Forzatura.nTreStati==0){
									if (current.Value.ToString()=="1")
										Valore=1;
									else
										Valore=0;
									
								}
								else{
									if (current.Value.ToString()=="0")	
										Valore=0;
									else
										Valore=1;
								}
								
								if (Valore==1)
								{
									// nTipo 0 drives the six page copies of P1R6F2; any other
									// value drives the _Forzature copy.
									if (Forzatura.nTipo==0)
									{
										
										btnTastiFunNewP1R6F2_Pagina1.Checked=true;
										btnTastiFunNewP1R6F2_Pagina2.Checked=true;
										btnTastiFunNewP1R6F2_Pagina3.Checked=true;
										btnTastiFunNewP1R6F2_Pagina4.Checked=true;
										btnTastiFunNewP1R6F2_Pagina5.Checked=true;
										btnTastiFunNewP1R6F2_Pagina6.Checked=true;
										
										
									}
									else
									{
										// A null _Forzature ends the scan without updating
										// anything.
										if (_Forzature==null) break;
										_Forzature.btnTastiFunNewP1R6F2.Checked=true;
									}
									
									
									
								}
								else{
									if (Valore==0)
									{
										
										if (Forzatura.nTipo==0)
										{
											
											btnTastiFunNewP1R6F2_Pagina1.Checked=false;
											btnTastiFunNewP1R6F2_Pagina2.Checked=false;
											btnTastiFunNewP1R6F2_Pagina3.Checked=false;
											btnTastiFunNewP1R6F2_Pagina4.Checked=false;
											btnTastiFunNewP1R6F2_Pagina5.Checked=false;
											btnTastiFunNewP1R6F2_Pagina6.Checked=false;
											
											
										}
										else
										{
											if (_Forzature==null) break;
											_Forzature.btnTastiFunNewP1R6F2.Checked=false;
										}
									}
								}
								// The scan stops after the first permitted device on the tag's
								// line.
								break;
							}
						}
						else if (device.MatrixLine == Convert.ToInt32(Forzatura.sTag)){
							MessageBox.Show(base.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					j++;
					
				}
				
				
				
			}
			catch (Exception exc) {
				
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys("BeamBoard: " + exc.Message, 5);
				}
				// Logs the failure under this handler's name with message and stack trace.
				Funzioni.ScriveDebug("btnTastiFunNewP1R6F2_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}

		}

		/// <summary>
		/// btnTastiFunNewP1R6F3_Pagina_Click
		/// </summary>
		public void btnTastiFunNewP1R6F3_Pagina_Click()
		{
			
			// Same steps as the P1R5F7 handler, applied to key P1R6F3 and its buttons.
			try {
				if (!CercaForzatura("btnTastiFunNewP1R6F3",1,ref btnForcing)) return;
				bool Exists=false;
				stForzatura Forzatura = new stForzatura();
				int i;
				for (i=0;i<AG_aForzature.Count;i++){
					Forzatura = (stForzatura)AG_aForzature[i];
					// Exact-name lookup of the P1R6F3 record; without it the handler returns.
					if (Forzatura.sNomeTasto=="btnTastiFunNewP1R6F3") {Exists=true;break;}
				}
				if (Exists==false) return;
				
				int j =0;
				
				if(!TestIpc()) return;
				SynopticPage synPage =(SynopticPage)_devicesAndMsg.synoptics[0];
				foreach ( DeviceStruct current in  synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = current.Device;
					if (device.Notificable)
					{
						if (((SynopticPage)_devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
						{
							double Valore=0;

							// A non-integer tag throws here and is handled by the catch block.
							if (Convert.ToInt32(Forzatura.sTag)==device.MatrixLine){
								// Example: value "3" with nTreStati 0 is not "1", so it reads as
								// off and unchecks the key.
								if (Forzatura.nTreStati==0){
									if (current.Value.ToString()=="1")
										Valore=1;
									else
										Valore=0;
									
								}
								else{
									if (current.Value.ToString()=="0")	
										Valore=0;
									else
										Valore=1;
								}
								
								if (Valore==1)
								{
									// nTipo 0 sets all six page copies of P1R6F3; otherwise only
									// the _Forzature copy.
									if (Forzatura.nTipo==0)
									{
										
										btnTastiFunNewP1R6F3_Pagina1.Checked=true;
										btnTastiFunNewP1R6F3_Pagina2.Checked=true;
										btnTastiFunNewP1R6F3_Pagina3.Checked=true;
										btnTastiFunNewP1R6F3_Pagina4.Checked=true;
										btnTastiFunNewP1R6F3_Pagina5.Checked=true;
										btnTastiFunNewP1R6F3_Pagina6.Checked=true;
										
										
									}
									else
									{
										// Leaving the loop here means the key keeps its previous
										// state.
										if (_Forzature==null) break;
										_Forzature.btnTastiFunNewP1R6F3.Checked=true;
									}
									
									
									
								}
								else{
									if (Valore==0)
									{
										
										if (Forzatura.nTipo==0)
										{
											
											btnTastiFunNewP1R6F3_Pagina1.Checked=false;
											btnTastiFunNewP1R6F3_Pagina2.Checked=false;
											btnTastiFunNewP1R6F3_Pagina3.Checked=false;
											btnTastiFunNewP1R6F3_Pagina4.Checked=false;
											btnTastiFunNewP1R6F3_Pagina5.Checked=false;
											btnTastiFunNewP1R6F3_Pagina6.Checked=false;
											
											
										}
										else
										{
											if (_Forzature==null) break;
											_Forzature.btnTastiFunNewP1R6F3.Checked=false;
										}
									}
								}
								// Only one device is applied per call.
								break;
							}
						}
						else if (device.MatrixLine == Convert.ToInt32(Forzatura.sTag)){
							MessageBox.Show(base.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					j++;
					
				}
				
				
				
			}
			catch (Exception exc) {
				
				// The status bar is set only when it is blank and the first page's error list is
				// empty.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys("BeamBoard: " + exc.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiFunNewP1R6F3_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}

		}

		/// <summary>
		/// btnTastiFunNewP1R6F4_Pagina_Click
		/// </summary>
		public void btnTastiFunNewP1R6F4_Pagina_Click()
		{
			
			// Same steps as the P1R5F7 handler, applied to key P1R6F4 and its buttons.
			try {
				if (!CercaForzatura("btnTastiFunNewP1R6F4",1,ref btnForcing)) return;
				bool Exists=false;
				stForzatura Forzatura = new stForzatura();
				int i;
				for (i=0;i<AG_aForzature.Count;i++){
					Forzatura = (stForzatura)AG_aForzature[i];
					// The first record named "btnTastiFunNewP1R6F4" supplies tag, nTreStati and
					// nTipo.
					if (Forzatura.sNomeTasto=="btnTastiFunNewP1R6F4") {Exists=true;break;}
				}
				if (Exists==false) return;
				
				int j =0;
				
				if(!TestIpc()) return;
				SynopticPage synPage =(SynopticPage)_devicesAndMsg.synoptics[0];
				foreach ( DeviceStruct current in  synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = current.Device;
					if (device.Notificable)
					{
						// Below the device's level the user gets the warning instead of a state
						// change.
						if (((SynopticPage)_devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
						{
							double Valore=0;

							// Example: tag "21" against MatrixLine 20 does not match, so that
							// device is passed over and the scan goes on.
							if (Convert.ToInt32(Forzatura.sTag)==device.MatrixLine){
								if (Forzatura.nTreStati==0){
									if (current.Value.ToString()=="1")
										Valore=1;
									else
										Valore=0;
									
								}
								else{
									// nTreStati not 0: any value other than "0", such as "5",
									// reads as on.
									if (current.Value.ToString()=="0")	
										Valore=0;
									else
										Valore=1;
								}
								
								if (Valore==1)
								{
									if (Forzatura.nTipo==0)
									{
										
										btnTastiFunNewP1R6F4_Pagina1.Checked=true;
										btnTastiFunNewP1R6F4_Pagina2.Checked=true;
										btnTastiFunNewP1R6F4_Pagina3.Checked=true;
										btnTastiFunNewP1R6F4_Pagina4.Checked=true;
										btnTastiFunNewP1R6F4_Pagina5.Checked=true;
										btnTastiFunNewP1R6F4_Pagina6.Checked=true;
										
										
									}
									else
									{
										// No _Forzature form: the foreach loop is left and nothing
										// is updated.
										if (_Forzature==null) break;
										_Forzature.btnTastiFunNewP1R6F4.Checked=true;
									}
									
									
									
								}
								else{
									if (Valore==0)
									{
										
										if (Forzatura.nTipo==0)
										{
											
											btnTastiFunNewP1R6F4_Pagina1.Checked=false;
											btnTastiFunNewP1R6F4_Pagina2.Checked=false;
											btnTastiFunNewP1R6F4_Pagina3.Checked=false;
											btnTastiFunNewP1R6F4_Pagina4.Checked=false;
											btnTastiFunNewP1R6F4_Pagina5.Checked=false;
											btnTastiFunNewP1R6F4_Pagina6.Checked=false;
											
											
										}
										else
										{
											if (_Forzature==null) break;
											_Forzature.btnTastiFunNewP1R6F4.Checked=false;
										}
									}
								}
								// The scan ends after the first permitted matching device.
								break;
							}
						}
						else if (device.MatrixLine == Convert.ToInt32(Forzatura.sTag)){
							MessageBox.Show(base.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					j++;
					
				}
				
				
				
			}
			catch (Exception exc) {
				
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys("BeamBoard: " + exc.Message, 5);
				}
				// Debug entry for this handler, whether or not the status bar was set.
				Funzioni.ScriveDebug("btnTastiFunNewP1R6F4_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}

		}

		/// <summary>
		/// btnTastiFunNewP1R6F5_Pagina_Click
		/// </summary>
		public void btnTastiFunNewP1R6F5_Pagina_Click()
		{
			
			// Same steps as the P1R5F7 handler, applied to key P1R6F5 and its buttons.
			try {
				if (!CercaForzatura("btnTastiFunNewP1R6F5",1,ref btnForcing)) return;
				bool Exists=false;
				stForzatura Forzatura = new stForzatura();
				int i;
				for (i=0;i<AG_aForzature.Count;i++){
					Forzatura = (stForzatura)AG_aForzature[i];
					// Exact-name lookup of the P1R6F5 record; the earliest of several equal names
					// is used.
					if (Forzatura.sNomeTasto=="btnTastiFunNewP1R6F5") {Exists=true;break;}
				}
				if (Exists==false) return;
				
				int j =0;
				
				// The device list is read only after TestIpc returns true.
				if(!TestIpc()) return;
				SynopticPage synPage =(SynopticPage)_devicesAndMsg.synoptics[0];
				foreach ( DeviceStruct current in  synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = current.Device;
					if (device.Notificable)
					{
						if (((SynopticPage)_devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
						{
							double Valore=0;

							// The bound device is the notifiable one whose MatrixLine equals the
							// integer tag.
							if (Convert.ToInt32(Forzatura.sTag)==device.MatrixLine){
								if (Forzatura.nTreStati==0){
									if (current.Value.ToString()=="1")
										Valore=1;
									else
										Valore=0;
									
								}
								else{
									if (current.Value.ToString()=="0")	
										Valore=0;
									else
										Valore=1;
								}
								
								if (Valore==1)
								{
									// nTipo 0 checks all six page copies of P1R6F5; otherwise only
									// the _Forzature copy.
									if (Forzatura.nTipo==0)
									{
										
										btnTastiFunNewP1R6F5_Pagina1.Checked=true;
										btnTastiFunNewP1R6F5_Pagina2.Checked=true;
										btnTastiFunNewP1R6F5_Pagina3.Checked=true;
										btnTastiFunNewP1R6F5_Pagina4.Checked=true;
										btnTastiFunNewP1R6F5_Pagina5.Checked=true;
										btnTastiFunNewP1R6F5_Pagina6.Checked=true;
										
										
									}
									else
									{
										// A null _Forzature leaves the loop before any button is
										// set.
										if (_Forzature==null) break;
										_Forzature.btnTastiFunNewP1R6F5.Checked=true;
									}
									
									
									
								}
								else{
									if (Valore==0)
									{
										
										if (Forzatura.nTipo==0)
										{
											
											btnTastiFunNewP1R6F5_Pagina1.Checked=false;
											btnTastiFunNewP1R6F5_Pagina2.Checked=false;
											btnTastiFunNewP1R6F5_Pagina3.Checked=false;
											btnTastiFunNewP1R6F5_Pagina4.Checked=false;
											btnTastiFunNewP1R6F5_Pagina5.Checked=false;
											btnTastiFunNewP1R6F5_Pagina6.Checked=false;
											
											
										}
										else
										{
											if (_Forzature==null) break;
											_Forzature.btnTastiFunNewP1R6F5.Checked=false;
										}
									}
								}
								break;
							}
						}
						else if (device.MatrixLine == Convert.ToInt32(Forzatura.sTag)){
							MessageBox.Show(base.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					j++;
					
				}
				
				
				
			}
			catch (Exception exc) {
				
				// The status bar is set only when it is blank and the first page's error list is
				// empty.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys("BeamBoard: " + exc.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiFunNewP1R6F5_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}

		}

		/// <summary>
		/// btnTastiFunNewP1R6F6_Pagina_Click
		/// </summary>
		public void btnTastiFunNewP1R6F6_Pagina_Click()
		{
			
			// Same steps as the P1R5F7 handler, applied to key P1R6F6 and its buttons.
			try {
				if (!CercaForzatura("btnTastiFunNewP1R6F6",1,ref btnForcing)) return;
				bool Exists=false;
				stForzatura Forzatura = new stForzatura();
				int i;
				for (i=0;i<AG_aForzature.Count;i++){
					Forzatura = (stForzatura)AG_aForzature[i];
					// The first record named "btnTastiFunNewP1R6F6" is used; without one the
					// handler does nothing.
					if (Forzatura.sNomeTasto=="btnTastiFunNewP1R6F6") {Exists=true;break;}
				}
				if (Exists==false) return;
				
				int j =0;
				
				if(!TestIpc()) return;
				SynopticPage synPage =(SynopticPage)_devicesAndMsg.synoptics[0];
				foreach ( DeviceStruct current in  synPage.digitalSynoptic1.synoptDevices)
				{
					Device device = current.Device;
					if (device.Notificable)
					{
						if (((SynopticPage)_devicesAndMsg.synoptics[0]).synoptic.PasswordLevel >= device.PassLevel)
						{
							double Valore=0;

							if (Convert.ToInt32(Forzatura.sTag)==device.MatrixLine){
								if (Forzatura.nTreStati==0){
									if (current.Value.ToString()=="1")
										Valore=1;
									else
										Valore=0;
									
								}
								else{
									if (current.Value.ToString()=="0")	
										Valore=0;
									else
										Valore=1;
								}
								
								if (Valore==1)
								{
									// nTipo 0 sets all six page copies of P1R6F6; otherwise only
									// the _Forzature copy.
									if (Forzatura.nTipo==0)
									{
										
										btnTastiFunNewP1R6F6_Pagina1.Checked=true;
										btnTastiFunNewP1R6F6_Pagina2.Checked=true;
										btnTastiFunNewP1R6F6_Pagina3.Checked=true;
										btnTastiFunNewP1R6F6_Pagina4.Checked=true;
										btnTastiFunNewP1R6F6_Pagina5.Checked=true;
										btnTastiFunNewP1R6F6_Pagina6.Checked=true;
										
										
									}
									else
									{
										if (_Forzature==null) break;
										_Forzature.btnTastiFunNewP1R6F6.Checked=true;
									}
									
									
									
								}
								else{
									if (Valore==0)
									{
										
										// Off path: the same targets as above, unchecked.
										if (Forzatura.nTipo==0)
										{
											
											btnTastiFunNewP1R6F6_Pagina1.Checked=false;
											btnTastiFunNewP1R6F6_Pagina2.Checked=false;
											btnTastiFunNewP1R6F6_Pagina3.Checked=false;
											btnTastiFunNewP1R6F6_Pagina4.Checked=false;
											btnTastiFunNewP1R6F6_Pagina5.Checked=false;
											btnTastiFunNewP1R6F6_Pagina6.Checked=false;
											
											
										}
										else
										{
											if (_Forzature==null) break;
											_Forzature.btnTastiFunNewP1R6F6.Checked=false;
										}
									}
								}
								// Only the first permitted device on the tag's line is applied.
								break;
							}
						}
						else if (device.MatrixLine == Convert.ToInt32(Forzatura.sTag)){
							MessageBox.Show(base.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					j++;
					
				}
				
				
				
			}
			catch (Exception exc) {
				
				// The status bar is set only when it is blank and the error list is empty; the
				// debug log below is always written.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys("BeamBoard: " + exc.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiFunNewP1R6F6_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}

		}
	}
}
