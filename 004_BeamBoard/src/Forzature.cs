/*
 * Provides a panel of function buttons, and the handlers here each force the value of one device
 * shown on the first synoptic page. Every click handler follows the same path. It stops when the
 * password manager reports level 0. It then finds its own entry in BeamMainForm1.AG_aForzature by
 * button name and scans the Notificable devices of synoptics[0] for the one whose MatrixLine
 * equals the button's Tag. The entry's nTreStati picks the next value, either an on/off toggle or
 * a stepped cycle, which goes out through the page's ipc object. The handlers read all shared
 * state from BeamMainForm1 and keep none of their own.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
//---------------
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;

namespace BeamBoard
{
	/// <summary>
	/// Questa classe gestisce le forzature.
	/// </summary>
	public partial class Forzature : System.Windows.Forms.UserControl
	{
        public System.Windows.Forms.Panel panel;
		/// <summary>
		/// The click handlers below read the Tag of their own button as the matrix line of the
		/// device to force, so each handled button needs a Tag that converts to an int.
		/// </summary>
		public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R1F7;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R1F3;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R1F5;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R1F6;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R1F7;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R1F8;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R1F9;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R2F2;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R2F3;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R2F4;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R2F5;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R2F6;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R2F6;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R2F8;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R2F9;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R5F7;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R3F2;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R3F3;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R3F7;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R3F6;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R3F5;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R3F4;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R3F5;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R3F4;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R4F2;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R4F3;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R4F4;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R4F5;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R4F6;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP1R4F7;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP2R1F2;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP2R1F3;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP2R1F4;
        public DevComponents.DotNetBar.ButtonX btnTastiFunP2R1F5;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R2F7;
        /// <summary>
        /// Supplies everything the handlers read: the password manager, the AG_aForzature table of
        /// per-button forcing entries and the synoptic pages with their devices and ipc link.
        /// </summary>
        public BeamMainForm BeamMainForm1;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R7F1;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R6F7;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R6F6;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R6F5;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R6F4;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R6F3;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R6F2;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R6F1;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R7F7;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R7F6;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R7F5;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R7F4;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R7F3;
        public DevComponents.DotNetBar.ButtonX btnTastiFunNewP1R7F2;

        #region AG_Variables

        // Booleana per attivare o disattivare il resize della finestra
        private bool		AG_bResize;

        private bool		AG_bForzatureLoad;

        #endregion
        
        private System.ComponentModel.IContainer components = null;

        #region Construction and Destruction

        /// <summary>
        /// Metodo costruttore
        /// </summary>
        public Forzature()
        {
            this.InitializeComponent();
        }

        private void btnTastiFunP1R1F3_DragDrop(object sender, DragEventArgs e)
        {            
            
        }

        private void btnTastiFunP1R1F3_DragEnter(object sender, DragEventArgs e)
        {
            
        }

        private void btnTastiFunP1R1F3_DragLeave(object sender, EventArgs e)
        {
            
        }

        private void btnTastiFunP1R1F3_DragOver(object sender, DragEventArgs e)
        {
            
        }

        #endregion . Construction and Destruction .

		#region Button

		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R1F6_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R1F6_Click(object sender, System.EventArgs e)
		{
			// Any exception from the lookups, casts, Tag conversion or the send is caught at the
			// end of the method, and its message is shown in a plain message box instead of
			// reaching the form.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// A current password level of 0 blocks the whole click before any device is
					// touched. The warning text and caption come from the language table of the
					// first synoptic page. When BeamMainForm1 is null this check is skipped.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				// Starts as a new instance so the variable is assigned even when AG_aForzature has
				// no entries and the loop below never runs.
				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					// A linear scan by button name. If no entry matches, the loop ends with
					// stTempFrz holding the last entry read, which is why the name is tested again
					// after the loop.
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R1F6")
						break;
				}
				// Replaces a non-matching leftover with a fresh instance, so a button missing from
				// AG_aForzature never borrows the mode of whichever entry happened to be last.
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R1F6") stTempFrz = new BeamMainForm.stForzatura();

				// Only the first synoptic page is searched; its device list alone decides which
				// device this button can force.
				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					Device dev=dvS.Device;
					// Devices that are not Notificable are skipped entirely, even when their
					// MatrixLine equals the button's Tag.
					if ( dev.Notificable )
					{
						// The per-device check compares the synoptic's PasswordLevel with the
						// device's PassLevel. A matching device that needs a higher level falls to
						// the else branch, which warns instead of forcing.
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R1F6.Tag))
								continue;

							// Stays 0 unless a branch assigns it. With nTreStati 0 the button is
							// an on/off switch: a current value whose text is exactly "1" sends 0,
							// and any other value, such as 0 or 2, sends 1.
							double dValueToSend=0;
							
							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									// Walks 0..nTreStati looking for the current value and sends
									// the next step. For example, with nTreStati = 2, current 0
									// sends 1, 1 sends 2, 2 sends 3, and 3 is above 2 so the
									// branch above sends 0, giving the cycle 0,1,2,3,0.
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											// A negative current value never equals any j, so
											// nothing is assigned here and the value sent stays 0.
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// Leaves the device loop after the first forced device, so a click
							// makes at most one SendDeviceValue call even if several devices share
							// the matrix line.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R1F6.Tag))
						{
							// The warning does not end the loop. Each matching device with too
							// high a PassLevel adds its own warning, and a later matching device
							// with a low enough PassLevel is still forced.
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}

					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}


		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R1F7_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R1F7_Click(object sender, System.EventArgs e)
		{
			// Same steps as btnTastiFunP1R1F6_Click, but the forcing entry and the matrix line
			// come from the name btnTastiFunP1R1F7 and that button's Tag.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// Level 0 means no forcing at all from this button; the method returns right
					// after the warning, so no entry lookup or device scan happens.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					// Compares by exact, case-sensitive string equality, so the name stored in
					// AG_aForzature must match the button name character for character.
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R1F7")
						break;
				}
				// The name tested here must equal the one in the loop above. If the two differ,
				// every click falls back to a fresh entry.
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R1F7") stTempFrz = new BeamMainForm.stForzatura();

				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				// The scan visits devices in synoptDevices order, and that order decides which
				// device is forced when more than one Notificable device maps to the same line.
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					Device dev=dvS.Device;
					if ( dev.Notificable )
					{
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R1F7.Tag))
								continue;

							double dValueToSend=0;
							
							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									// With nTreStati = 1 the cycle is 0 sends 1, 1 sends 2, and 2
									// is above 1 so 0 is sent next time.
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// Ends the scan once the value has been sent, so devices later in the
							// list are not inspected for this click.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R1F7.Tag))
						{
							// Convert.ToInt32 on the Tag is evaluated again for each device
							// reaching this test. A null Tag converts to 0, and a non-numeric
							// string Tag throws, which ends in the catch block's message box.
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}
					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}

	
		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R1F9_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R1F9_Click(object sender, System.EventArgs e)
		{
			// Forces the device whose MatrixLine matches btnTastiFunP1R1F9.Tag, using the
			// AG_aForzature entry named btnTastiFunP1R1F9.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// Two password checks apply to a click. This one uses the password manager for
					// the whole click; the one further down compares sp1.synoptic.PasswordLevel
					// with each device's PassLevel.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					// Each element of AG_aForzature is cast to BeamMainForm.stForzatura; an
					// element of another type throws here and is reported by the catch block.
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R1F9")
						break;
				}
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R1F9") stTempFrz = new BeamMainForm.stForzatura();

				// The same first page is read again as sp1; the earlier sp exists only inside the
				// level-0 warning branch.
				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					Device dev=dvS.Device;
					if ( dev.Notificable )
					{
						// Passing this test on a device whose line does not match still reaches
						// the continue below, so only the matching device is ever sent a value.
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R1F9.Tag))
								continue;
							
							double dValueToSend=0;

							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									// A current value above nTreStati never reaches this loop. For
									// example, with nTreStati = 3 and current value 5, the branch
									// above sends 0.
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// When no Notificable device matches the Tag, the loop simply runs to
							// its end and the click sends nothing and shows nothing.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R1F9.Tag))
						{
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}
					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}

	
		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R2F5_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R2F5_Click(object sender, System.EventArgs e)
		{
			// Handler for btnTastiFunP1R2F5, with identical steps keyed by that button name and
			// its Tag.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// Checked before the forcing table is touched, so a user at level 0 gets only
					// the warning, even for a button with no entry in AG_aForzature.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R2F5")
						break;
				}
				// After this line stTempFrz is either the entry for btnTastiFunP1R2F5 or a fresh
				// instance, never an entry belonging to another button.
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R2F5") stTempFrz = new BeamMainForm.stForzatura();

				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					Device dev=dvS.Device;
					if ( dev.Notificable )
					{
						// A user above level 0 can still be refused here for a single device whose
						// PassLevel is higher than the synoptic's level.
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R2F5.Tag))
								continue;
							
							double dValueToSend=0;

							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									// The loop stops at the first j equal to the current value.
									// For example, with nTreStati = 4 and current value 4, the
									// last step sends 5, and the next click then sends 0.
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// One device forced per click; the break also skips any password
							// warnings later devices on the same line would have raised.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R2F5.Tag))
						{
							// Uses the page's synLang messages for text and caption, so the
							// wording follows the language loaded for the first synoptic.
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}
					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}


		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R2F2_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R2F2_Click(object sender, System.EventArgs e)
		{
			// Forcing handler bound to btnTastiFunP1R2F2; its entry name and Tag are the only
			// differences from the other handlers here.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// This gate depends on BeamMainForm1 being non-null; when it is null the
					// method goes straight on to the forcing table lookup.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					// The name literal here and on the fallback line below tie this handler to the
					// AG_aForzature entry named btnTastiFunP1R2F2.
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R2F2")
						break;
				}
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R2F2") stTempFrz = new BeamMainForm.stForzatura();

				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					// Each DeviceStruct pairs a Device with its current Value; the Device gives
					// the filter fields, and the Value gives the state to step from.
					Device dev=dvS.Device;
					if ( dev.Notificable )
					{
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R2F2.Tag))
								continue;
							
							// The new value is a double because SendDeviceValue takes a double;
							// the toggle and cycle only produce whole numbers.
							double dValueToSend=0;

							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											// j+1 is computed from the int loop counter and
											// widened to double. For example, current 0 gives 1.0.
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// Leaves the foreach immediately after the send, so later devices in
							// synoptDevices are not checked for this click.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R2F2.Tag))
						{
							// Repeated once per matching device that fails the level test, so the
							// same warning can appear more than once for a single click.
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}
					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}


		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R2F3_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R2F3_Click(object sender, System.EventArgs e)
		{
			// Forcing handler for btnTastiFunP1R2F3, following the same password, lookup, device
			// scan and send sequence.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// Any nonzero level passes this first gate, and the finer check happens per
					// device below.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					// A button with no entry named btnTastiFunP1R2F3 ends up with a fresh entry
					// after the fallback test below.
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R2F3")
						break;
				}
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R2F3") stTempFrz = new BeamMainForm.stForzatura();

				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					Device dev=dvS.Device;
					if ( dev.Notificable )
					{
						// The level compared is the synoptic's PasswordLevel, not the password
						// manager's CurrentPasswordLevel checked at the top.
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R2F3.Tag))
								continue;
							
							double dValueToSend=0;

							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									// Example with nTreStati = 2 and current value 1: j = 0 does
									// not match, j = 1 matches, so 2 is sent.
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// At most one device is forced; the value sent depends only on that
							// device's current Value and this button's nTreStati.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R2F3.Tag))
						{
							// Shown only for a device on this button's line. Devices on other
							// lines that fail the level test are passed over silently.
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}
					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}


		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R1F5_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R1F5_Click(object sender, System.EventArgs e)
		{
			// Forcing handler for btnTastiFunP1R1F5, keyed by that name in AG_aForzature and by
			// that button's Tag.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// Returning here skips the try body's remaining work. The catch block still
					// covers exceptions raised while building the warning message.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					// Only the sNomeTasto field identifies the entry; nTreStati is the only other
					// field the handler reads from it.
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R1F5")
						break;
				}
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R1F5") stTempFrz = new BeamMainForm.stForzatura();

				// The devices and the ipc link used for sending both come from this first synoptic
				// page.
				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					Device dev=dvS.Device;
					if ( dev.Notificable )
					{
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R1F5.Tag))
								continue;
							
							// Declared inside the loop and reset to 0 for each matching device
							// before the mode branch sets it.
							double dValueToSend=0;

							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											// Once the current value equals nTreStati, the value
											// sent is nTreStati+1. That value is above nTreStati,
											// so the following click wraps back to 0.
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// Ends the scan once the matching device has been forced.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R1F5.Tag))
						{
							// The else-if condition repeats the Tag match, so only a device on
							// this button's line that fails the level test raises this warning.
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}
					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}


		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R2F4_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R2F4_Click(object sender, System.EventArgs e)
		{
			// Forcing handler for btnTastiFunP1R2F4, identical in flow to the other click handlers
			// in this region.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// The first gate uses the password manager's current level; 0 stops the click
					// with a warning.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R2F4")
						break;
				}
				// Discards a leftover entry from the scan when no name matched, so the mode used
				// here always belongs to btnTastiFunP1R2F4 or is a fresh default.
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R2F4") stTempFrz = new BeamMainForm.stForzatura();

				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					Device dev=dvS.Device;
					if ( dev.Notificable )
					{
						// A matching device passes only when the synoptic's PasswordLevel is at
						// least the device's PassLevel.
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R2F4.Tag))
								continue;
							
							// The value to send starts at 0 for each matching device.
							double dValueToSend=0;

							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											// Example with nTreStati = 3: current values 0, 1, 2
											// and 3 send 1, 2, 3 and 4, and a current value of 4
											// sends 0 on the next click.
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// Stops after forcing one device; the warning branch below never runs
							// for that device.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R2F4.Tag))
						{
							// The warning is raised per failing device on this line, and scanning
							// continues afterwards.
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}
					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}


		//------------------------------------------------------
		//
		// SubRoutine				: btnTastiFunP1R1F8_Click
		//
		// Tipo						: Entry Point
		//
		// Descrizione				:  Gestisce la Forzatura dello
		//							Stato di un DBM
		//
		//------------------------------------------------------
		public void btnTastiFunP1R1F8_Click(object sender, System.EventArgs e)
		{
			// Forcing handler for btnTastiFunP1R1F8, the last in this region, with the same steps
			// keyed by its name and Tag.
			try
			{
				//--------------
				// Password livello 0
				//--------------
				if ( this.BeamMainForm1 != null )
				{
					// A level-0 user is refused before the forcing table or the device list is
					// read.
					if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
					{
						SynopticPage sp = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						MessageBox.Show (
							this.ParentForm, 
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_PwdInsufficent),
							sp.synoptic.synLang.GetMessage ((int)msg.Msg_Alarm), 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Warning
							);
						return;
					}//if ( BeamMainForm1._pswManager.CurrentPasswordLevel == 0 )
				}//if ( this.BeamMainForm1 != null )


				BeamMainForm.stForzatura stTempFrz=new BeamMainForm.stForzatura();

				// mi ricavo la struttura di forzatura del tasto corrente
				for(int i=0; i < this.BeamMainForm1.AG_aForzature.Count; i++)
				{
					stTempFrz=(BeamMainForm.stForzatura)this.BeamMainForm1.AG_aForzature[i];
					// Finds the AG_aForzature entry named btnTastiFunP1R1F8; when none matches,
					// the fallback line below replaces the leftover.
					if(stTempFrz.sNomeTasto=="btnTastiFunP1R1F8")
						break;
				}
				if (stTempFrz.sNomeTasto != "btnTastiFunP1R1F8") stTempFrz = new BeamMainForm.stForzatura();

				SynopticPage sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(DeviceStruct dvS in sp1.digitalSynoptic1.synoptDevices)
				{
					Device dev=dvS.Device;
					// Only Notificable devices are candidates for forcing or for the password
					// warning.
					if ( dev.Notificable )
					{
						if ( sp1.synoptic.PasswordLevel >= dev.PassLevel )
						{
							// controllo l'avvenuieta inserzione
							if(dev.MatrixLine != Convert.ToInt32(btnTastiFunP1R1F8.Tag))
								continue;							
							// Starts at 0 and keeps that value when the multi-state loop finds no
							// match, for example for a negative current value.
							double dValueToSend=0;

							// modalità
							if(stTempFrz.nTreStati==0)
							{
								// toggle
								if(dvS.Value.ToString()=="1")
									dValueToSend=0.0;
								else
									dValueToSend=1.0;
							}
							else
							{
								// lampeggio
								if((int)dvS.Value > stTempFrz.nTreStati)
									dValueToSend=0.0;
								else
								{
									for(int j=0; j <= stTempFrz.nTreStati; j++)
									{
										if((int)dvS.Value == j)
										{
											// Sends the step after the current value; with
											// nTreStati = 1 and current 0, this sends 1.
											dValueToSend=j+1;
											break;
										}
									}
								}
							}

							// forzatura
							sp1.mod.ipc.SendDeviceValue(dev.MatrixLine, dValueToSend);
							// Only the first device that matches the Tag and passes the level test
							// is forced.
							break;
						}
						else if (dev.MatrixLine == Convert.ToInt32(btnTastiFunP1R1F8.Tag))
						{
							// Warns about a device on this button's line whose PassLevel exceeds
							// the synoptic's PasswordLevel, then lets the scan continue.
							MessageBox.Show (
								this.ParentForm, 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), 
								sp1.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning
								);
						}
					}
				}
			}
			catch(Exception exc) { MessageBox.Show(exc.Message); }
		}
        
		#endregion

    }
}
