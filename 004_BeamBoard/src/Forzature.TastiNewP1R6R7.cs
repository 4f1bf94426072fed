/*
 * Ten click handlers run one shared procedure that forces a new value onto the device wired to the
 * clicked button's matrix line. Each handler refuses to act when the global password level is 0.
 * It then finds its forcing settings in BeamMainForm1.AG_aForzature by matching its own button
 * name against sNomeTasto, and falls back to a new default entry when there is no match. It scans
 * the devices of the first synoptic page, takes the first notifiable device whose MatrixLine
 * equals the button's Tag, derives the next value from that device's current Value and nTreStati,
 * and sends it through synPage.mod.ipc.SendDeviceValue. The handlers differ only in the button
 * name and the Tag they read, so a change to the logic has to be repeated in every one.
 */
namespace BeamBoard
{
    using System;
    using System.Windows.Forms;
    using RalneVo.CadLibrary.v2;
    using RalneVo.ProgList.v2;
	using System.Security.Cryptography;
	
	using RalneVo.DigitalSynoptic.v2;
	using DevComponents.DotNetBar;


	/// <summary>
	/// Descrizione di riepilogo per Forzature.
	/// </summary>
	public partial class Forzature : System.Windows.Forms.UserControl
	{


		/// <summary>
		/// Toggles or steps the forced value of the device bound to btnTastiFunNewP1R6F5's Tag. The
		/// steps run in a fixed order: password gate, settings lookup, device scan, value
		/// calculation, then a single send. Any exception along the way ends the handler and is
		/// reported in a message box, so nothing propagates to the WinForms event loop.
		/// </summary>
		public void btnTastiFunNewP1R6F5_Click(object sender, EventArgs e) 
		{
			try {
				// A global password level of 0 blocks every forcing. The warning uses message 6003
				// as text and message 0 as caption, both from the first synoptic's language table,
				// and the handler returns before anything is sent.
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					// Each pass overwrites stForz, so when no entry matches, the loop ends with
					// stForz holding the last list element rather than this button's settings.
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R6F5") )
						break;
				}
				// This check discards that leftover last element (or keeps the empty new entry
				// when the list is empty), so an unconfigured button uses a new default entry and
				// its nTreStati decides the branch below.
				if (stForz.sNomeTasto != "btnTastiFunNewP1R6F5") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				// Only the first page in synoptics is searched, and it is cast to SynopticPage, so
				// a different object at index 0 throws InvalidCastException and ends up in the
				// catch.
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					// A notifiable device on this button's line that needs a higher level than the
					// synoptic's PasswordLevel gets a warning and is skipped without a send. The
					// scan continues, so a later eligible device on the same line can still be
					// forced, and each restricted one shows its own dialog.
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R6F5.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					// Devices that are not notifiable fall through to the final counter increment
					// and are never sent a value.
					if( device.Notificable )
					{
						// Notifiable devices on other matrix lines are skipped; only a line equal
						// to the button's Tag reaches the value calculation.
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R6F5.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						// With nTreStati 0 the value toggles: a current value whose text is "1"
						// sends 0, and any other text (for example "0" or "2") sends 1.
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							// In three-state mode the value cycles through 0..nTreStati+1. With
							// nTreStati = 2: 0 sends 1, 1 sends 2, 2 sends 3, and 3 (now above 2)
							// sends 0, which closes the cycle.
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								// Finds k equal to the current value and sends k+1. A negative
								// current value matches no k, so dAnswerBits keeps its initial 0.
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        // The value goes out on the device's own MatrixLine, which equals the
                        // button's Tag at this point.
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						// Ends the scan after the first send, so at most one device per click
						// receives a value even if several share the line.
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				// Shows only the exception text, with no owner window and none of the localized
				// caption used by the password warnings.
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Same procedure as the previous handler, applied to btnTastiFunNewP1R6F6: its settings
		/// are looked up under that name and its Tag selects the matrix line.
		/// </summary>
		public void btnTastiFunNewP1R6F6_Click(object sender, EventArgs e) 
		{
			try {
				// The guard only runs when BeamMainForm1 is set, and level 0 stops the click here
				// before any lookup.
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					// String == is an ordinal, case-sensitive comparison, so sNomeTasto must match
					// the button name exactly for its settings to apply.
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R6F6") )
						break;
				}
				// Without a match, the settings fall back to a new entry rather than whichever
				// entry the loop visited last.
				if (stForz.sNomeTasto != "btnTastiFunNewP1R6F6") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R6F6.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R6F6.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							// The test compares the text of Value, so only a value that prints
							// exactly as "1" counts as on; everything else is treated as off and
							// forced to 1.
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							// The (int) cast on Value must succeed for the three-state branch. A
							// failing cast throws, is caught below, and nothing is sent.
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        // Called at most once per click because of the break that follows.
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Forcing handler for btnTastiFunNewP1R6F7. It uses the same gate, lookup, scan, value
		/// step and single send as the handlers above.
		/// </summary>
		public void btnTastiFunNewP1R6F7_Click(object sender, EventArgs e) 
		{
			try {
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					// The name literal here has to stay equal to the one in the fallback check
					// below, or a found entry would be thrown away.
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R6F7") )
						break;
				}
				if (stForz.sNomeTasto != "btnTastiFunNewP1R6F7") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					// Two separate password checks apply: the global level checked at the top, and
					// this per-device comparison of the synoptic's PasswordLevel against the
					// device's PassLevel.
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R6F7.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R6F7.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						// Two-state mode applies both when the matched entry has nTreStati 0 and
						// when no entry matched at all.
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										// Example with nTreStati = 1: current 0 sends 1, current 1
										// sends 2, and current 2 exceeds the limit and sends 0.
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Forcing handler for btnTastiFunNewP1R7F1. It reads its own settings entry and Tag;
		/// everything else is shared with the other handlers.
		/// </summary>
		public void btnTastiFunNewP1R7F1_Click(object sender, EventArgs e) 
		{
			try {
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R7F1") )
						break;
				}
				// Restores a new entry when the search found nothing, so stale settings from
				// another button are never used.
				if (stForz.sNomeTasto != "btnTastiFunNewP1R7F1") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					// Tag is converted on every device in the scan; the result is the same on each
					// pass, since the button does not change during the loop.
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R7F1.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R7F1.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							// Current values above nTreStati wrap to 0 instead of being clamped.
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        // Sends to the IPC link of the first synoptic page, the same page whose
                        // device list is being scanned.
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Forcing handler for btnTastiFunNewP1R7F2, identical in flow to the others apart from its
		/// name and Tag.
		/// </summary>
		public void btnTastiFunNewP1R7F2_Click(object sender, EventArgs e) 
		{
			try {
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					// Matching entries are unboxed or cast from AG_aForzature, so an element of
					// another type there throws and is reported by the catch.
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R7F2") )
						break;
				}
				if (stForz.sNomeTasto != "btnTastiFunNewP1R7F2") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R7F2.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						// A notifiable device passes the password check above only when its level
						// is sufficient or its line differs, so this test filters the remaining
						// lines.
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R7F2.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										// Sending k+1 advances the device one step from its
										// current value k.
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Forcing handler for btnTastiFunNewP1R7F3. It looks up its settings under that button
		/// name and acts on the line given by its Tag.
		/// </summary>
		public void btnTastiFunNewP1R7F3_Click(object sender, EventArgs e) 
		{
			try {
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R7F3") )
						break;
				}
				if (stForz.sNomeTasto != "btnTastiFunNewP1R7F3") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					// A blocked device does not stop the scan, so one click may show several
					// warnings before or without any send.
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R7F3.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R7F3.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							// Example: current value 1 sends 0 and current value 0 sends 1, so
							// repeated clicks alternate the forcing.
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        // Nothing is sent if no notifiable device on this line passes the checks;
                        // the handler then returns silently.
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Forcing handler for btnTastiFunNewP1R7F4, following the same gate, lookup, scan and send
		/// sequence.
		/// </summary>
		public void btnTastiFunNewP1R7F4_Click(object sender, EventArgs e) 
		{
			try {
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R7F4") )
						break;
				}
				// An empty AG_aForzature leaves the initial new entry in place, and this check
				// keeps it.
				if (stForz.sNomeTasto != "btnTastiFunNewP1R7F4") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R7F4.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R7F4.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							// For nTreStati = 3 the sent values run 1, 2, 3, 4 for current values
							// 0 to 3, and 0 once the current value is 4.
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        // The value is sent as a double, even though every value computed above is
                        // a whole number.
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Forcing handler for btnTastiFunNewP1R7F5. Only the name literals and the button whose
		/// Tag is read differ from the other handlers.
		/// </summary>
		public void btnTastiFunNewP1R7F5_Click(object sender, EventArgs e) 
		{
			try {
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R7F5") )
						break;
				}
				if (stForz.sNomeTasto != "btnTastiFunNewP1R7F5") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					// Devices on this line that the synoptic's password level does not reach are
					// warned about and skipped, never forced.
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R7F5.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R7F5.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							// ToString on Value throws if Value is null; the catch then shows that
							// exception instead of forcing.
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						// Stops after the first forced device, so the order of synoptDevices
						// decides which device gets the value when several qualify.
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Forcing handler for btnTastiFunNewP1R7F6. It works like the others: the two-state toggle
		/// or the three-state cycle, followed by one send.
		/// </summary>
		public void btnTastiFunNewP1R7F6_Click(object sender, EventArgs e) 
		{
			try {
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					// The settings lookup runs on every click, so changes to AG_aForzature take
					// effect on the next press.
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R7F6") )
						break;
				}
				if (stForz.sNomeTasto != "btnTastiFunNewP1R7F6") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R7F6.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R7F6.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							// Any current value larger than nTreStati restarts the cycle at 0.
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									if( (int)deviceStruct.Value == k )
									{
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				// An error from the IPC send also lands here and is shown as a plain message box.
				MessageBox.Show(ec.Message);
			}
		}

		/// <summary>
		/// Forcing handler for btnTastiFunNewP1R7F7. It selects its settings by that name and its
		/// device line by the button's Tag.
		/// </summary>
		public void btnTastiFunNewP1R7F7_Click(object sender, EventArgs e) 
		{
			try {
				// The global password level is checked before the synoptic page is fetched, so a
				// blocked user never reaches the device scan.
				if( BeamMainForm1!=null && BeamMainForm1._pswManager.CurrentPasswordLevel==0 )
				{
					SynopticPage sp1;
					sp1=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					MessageBox.Show( this.ParentForm, sp1.synoptic.synLang.GetMessage(6003), sp1.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// cerco solo tra i pulsanti pagina 0, quindi "R.." (le pagine con F1, F2 sono quelle utilizzabili manualmente dall'utente)
				BeamMainForm.stForzatura stForz = new BeamMainForm.stForzatura();
				int i;
				for( i=0; i<BeamMainForm1.AG_aForzature.Count; i++ )
				{
					stForz = (BeamMainForm.stForzatura )(BeamMainForm1.AG_aForzature[i]);
					if( stForz.sNomeTasto == ("btnTastiFunNewP1R7F7") )
						break;
				}
				if (stForz.sNomeTasto != "btnTastiFunNewP1R7F7") stForz = new BeamMainForm.stForzatura();

				int j = 0;
				SynopticPage synPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach (DeviceStruct deviceStruct in synPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device device = deviceStruct.Device;
					// The per-device check uses the synoptic's own PasswordLevel rather than the
					// password manager's current level read at the top.
					if( device.Notificable && synPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(btnTastiFunNewP1R7F7.Tag) )
					{
						MessageBox.Show( this.ParentForm, synPage.synoptic.synLang.GetMessage(6003), synPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
						j++;
						continue;
					}

					if( device.Notificable )
					{
						if( device.MatrixLine!=Convert.ToInt32(btnTastiFunNewP1R7F7.Tag) )
						{
							j++;
							continue;
						}

						double dAnswerBits=0;
						if( stForz.nTreStati==0 ) // forzatura a due stati (on/off)
						{
							// Two-state result: "1" becomes 0 and anything else becomes 1.
							if(deviceStruct.Value.ToString()=="1")
								dAnswerBits=0;
							else
								dAnswerBits=1;
						}
						else // forzatura a tre stati (on/press/off)
						{
							if( (int)deviceStruct.Value > stForz.nTreStati )
							{
								dAnswerBits = 0;
							}
							else
							{
								for( int k=0; k <= stForz.nTreStati; k++ )
								{
									// Because k runs up to nTreStati inclusive, a current value
									// equal to nTreStati sends nTreStati+1, one step past the
									// configured count.
									if( (int)deviceStruct.Value == k )
									{
										dAnswerBits=k+1;
										break;
									}
								}
							}
						}
                        // The single output of the click: the computed value is written to the
                        // button's matrix line.
                        synPage.mod.ipc.SendDeviceValue(device.MatrixLine, dAnswerBits);
						break;
					}
					j++;
				} 
				
			}
			catch(Exception ec )
			{
				MessageBox.Show(ec.Message);
			}
		}

	}
}
