/*
 * Seven parameterless methods, identical except for the key name they handle
 * (btnTastiFunNewP1R6F7, then btnTastiFunNewP1R7F1 to btnTastiFunNewP1R7F6), copy a device's
 * current state onto that key's Checked state. Each method first asks CercaForzatura whether a
 * forcing exists for its key name, then finds the matching stForzatura in the shared AG_aForzature
 * list and checks the link with TestIpc. It then scans the devices of the first synoptic page for
 * a notificable, authorized device whose MatrixLine equals the entry's numeric sTag. The device
 * value becomes on or off according to nTreStati, and nTipo decides whether the six per-page
 * buttons or the single button on the _Forzature form receive it. Any exception is logged and may
 * also be shown as a system error.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;




namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
        #region Gestione Forzature
        /// <summary>
        /// Takes no arguments and returns nothing; it reads btnForcing, AG_aForzature,
        /// _devicesAndMsg and _Forzature from the form, and every early return leaves all buttons
        /// exactly as they were.
        /// </summary>
        public void btnTastiFunNewP1R6F7_Pagina_Click()
        {
            try
            {
                // CercaForzatura receives the key name and 1 and may update btnForcing by
                // reference; when it returns false nothing below runs, so no device is read and no
                // button changes.
                if (!CercaForzatura("btnTastiFunNewP1R6F7", 1, ref btnForcing))
                {
                    return; //Se non trova nulla vado avanti normalmente
                }

                bool bTrovato = false;
                stForzatura stForz = new stForzatura();

                // Linear scan in list order: the first entry whose sNomeTasto equals the key name
                // wins, so later duplicates are ignored. Each element is cast to stForzatura, so
                // an element of any other type throws InvalidCastException into the catch.
                for (int cicli = 0; cicli < AG_aForzature.Count; cicli++)
                { // prendiamo i dati del primo elemento
                    stForz = (stForzatura)AG_aForzature[cicli];
                    if (stForz.sNomeTasto == "btnTastiFunNewP1R6F7")
                    {
                        bTrovato = true;
                        break;
                    }
                }    

                // Without this check stForz would still hold the last list element, or the default
                // value if the list is empty, and its tag would drive the device match below.
                if (!bTrovato) return;
                //non è stato definito nessun pulsante per cominciare 
                int cont = 0;
                
                //controllo se il synApplicationE2 è stato istanziato
                if (!TestIpc()) return;

                // Only the first synoptic page is consulted; an empty collection or an element
                // that is not a SynopticPage throws and ends in the catch.
                SynopticPage p = (SynopticPage)_devicesAndMsg.synoptics[0];
                foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in p.digitalSynoptic1.synoptDevices)
                {
                    RalneVo.DBConf.v2.Device d = item.Device;
                    // Devices that are not notificable are skipped completely, even with a
                    // matching MatrixLine, so they neither update the buttons nor raise the
                    // password warning.
                    if (d.Notificable)
                    {
                        //se ho la password con il livello giusto
                        if (p.synoptic.PasswordLevel >= d.PassLevel)
                        {
                            // Reached only when PasswordLevel is at least the device's PassLevel.
                            // A matching device whose PassLevel is too high shows the localized
                            // warning box instead, and since that path has no break the scan goes
                            // on. sTag is converted on every pass; a non-integer value makes
                            // Convert.ToInt32 throw into the catch. Example: sTag "12" selects the
                            // device with MatrixLine 12.
                            if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
                            {
                                double Valore;
                                // nTreStati sets how the value's text maps to on or off. With
                                // nTreStati 0 only "1" is on, so "0", "2" or "" all give 0. With
                                // any other nTreStati only "0" is off, so "1" and "2" both give 1.
                                if (stForz.nTreStati == 0)
                                {
                                    if (item.Value.ToString() == "1")
                                        Valore = 1;
                                    else
                                        Valore = 0;
                                }
                                else
                                {
                                    if (item.Value.ToString() == "0")
                                        Valore = 0;
                                    else
                                        Valore = 1;
                                }
                                // Valore is always exactly 0 or 1 here, and only those literals
                                // are ever assigned, so the exact double comparison is reliable
                                // and one of the two branches always runs.
                                if (Valore == 1)
                                {
                                    // nTipo 0 drives the six page copies of the key on this form;
                                    // any other nTipo drives only the key of the same name on the
                                    // _Forzature form.
                                    if (stForz.nTipo == 0)
                                    {
                                        //abilito il pulsante
                                        btnTastiFunNewP1R6F7_Pagina1.Checked = true;
                                        btnTastiFunNewP1R6F7_Pagina2.Checked = true;
                                        btnTastiFunNewP1R6F7_Pagina3.Checked = true;
                                        btnTastiFunNewP1R6F7_Pagina4.Checked = true;
                                        btnTastiFunNewP1R6F7_Pagina5.Checked = true;
                                        btnTastiFunNewP1R6F7_Pagina6.Checked = true;
                                        // Leaving the foreach here means at most one device
                                        // updates the buttons per call, and later devices are
                                        // never examined.
                                        break;
                                    }
                                    else
                                    {
                                        // When the _Forzature form is absent the update is
                                        // silently dropped, but the scan still stops as if it had
                                        // been applied.
                                        if (_Forzature == null)
                                            break;
                                        _Forzature.btnTastiFunNewP1R6F7.Checked = true;
                                        break;
                                    }
                                }
                                else if (Valore == 0)
                                {
                                    // Mirror of the on branch: the same nTipo routing, clearing
                                    // Checked instead of setting it.
                                    if (stForz.nTipo == 0)
                                    {
                                        //disabilito il pulsante
                                        btnTastiFunNewP1R6F7_Pagina1.Checked = false;
                                        btnTastiFunNewP1R6F7_Pagina2.Checked = false;
                                        btnTastiFunNewP1R6F7_Pagina3.Checked = false;
                                        btnTastiFunNewP1R6F7_Pagina4.Checked = false;
                                        btnTastiFunNewP1R6F7_Pagina5.Checked = false;
                                        btnTastiFunNewP1R6F7_Pagina6.Checked = false;
                                        break;
                                    }
                                    else
                                    {
                                        if (_Forzature == null)
                                            break;
                                        _Forzature.btnTastiFunNewP1R6F7.Checked = false;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
                            //messaggio di eccezione passwordlevel
                            MessageBox.Show((IWin32Window)this.ParentForm, p.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), p.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    ++cont;
                }
            }
            catch (Exception exc)
            {
                // SettaErrSys is called only when the status label is blank and the first module
                // of the first synoptic page has no errors, so existing status text or module
                // errors take precedence over this message.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    this.SettaErrSys("BeamBoard: " + exc.Message, 5);
                }
                // Logging runs for every exception whatever the check above decided; the method
                // name is the log tag, and the stack trace is appended to the message.
                Funzioni.ScriveDebug("btnTastiFunNewP1R6F7_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(),"", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Same flow as the handler above, bound to btnTastiFunNewP1R7F1. The key name string
        /// appears in the CercaForzatura call, the list lookup and the log tag, so renaming the key
        /// means changing all three.
        /// </summary>
        public void btnTastiFunNewP1R7F1_Pagina_Click()
        {
			try 
			{
				if( !CercaForzatura( "btnTastiFunNewP1R7F1" , 1, ref btnForcing ) ) 
				{
					return;		//Se non trova nulla vado avanti normalmente
				}

				bool			bTrovato = false;
				stForzatura	stForz = new stForzatura();

				// Matching on sNomeTasto is an ordinal, case-sensitive string comparison, so an
				// entry saved with different casing is not found and the method returns at the
				// next check.
				for( int cicli = 0 ; cicli < AG_aForzature.Count ; cicli++ )
				{	// prendiamo i dati del primo elemento
					stForz = (stForzatura) AG_aForzature[ cicli ];
					if( stForz.sNomeTasto == "btnTastiFunNewP1R7F1" )
					{
						bTrovato = true;
						break;
					}
				}

				if( !bTrovato ) return;
				//non è stato definito nessun pulsante per cominciare 
				int cont = 0;

				//controllo se il synApplicationE2 è stato istanziato
			    if (!TestIpc()) return;		

				SynopticPage p = (SynopticPage)_devicesAndMsg.synoptics[0];
				// Each call rescans the devices of the first page from the start until it reaches
				// the first notificable, authorized device with the matching line.
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in p.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = item.Device;
					if (d.Notificable)
					{
						//se ho la password con il livello giusto
						if (p.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							{
								double Valore;

								// Example: a raw value of 2 leaves the buttons unchecked when
								// nTreStati is 0, but checks them when nTreStati is nonzero.
								if( stForz.nTreStati == 0 )
								{
									if (item.Value.ToString() == "1")
										Valore = 1;
									else
										Valore = 0;
								} else {
									if (item.Value.ToString() == "0")
										Valore = 0;
									else
										Valore = 1;
								}
                                
								if (Valore == 1)
								{
									if( stForz.nTipo == 0 ) 
									{
										//abilito il pulsante
										btnTastiFunNewP1R7F1_Pagina1.Checked = true;
										btnTastiFunNewP1R7F1_Pagina2.Checked = true;
										btnTastiFunNewP1R7F1_Pagina3.Checked = true;
										btnTastiFunNewP1R7F1_Pagina4.Checked = true;
										btnTastiFunNewP1R7F1_Pagina5.Checked = true;
										btnTastiFunNewP1R7F1_Pagina6.Checked = true;
										// Devices after this one are never examined, even if they
										// share the same MatrixLine.
										break;
									} 
									else
									{
										// With nTipo nonzero and no _Forzature form open, a value
										// of 1 changes nothing visible, yet the method ends
										// normally without logging.
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F1.Checked = true;
										break;
									}
								} 
								else if (Valore == 0)
								{
									if( stForz.nTipo == 0 ) 
									{
										//disabilito il pulsante
										btnTastiFunNewP1R7F1_Pagina1.Checked = false;
										btnTastiFunNewP1R7F1_Pagina2.Checked = false;
										btnTastiFunNewP1R7F1_Pagina3.Checked = false;
										btnTastiFunNewP1R7F1_Pagina4.Checked = false;
										btnTastiFunNewP1R7F1_Pagina5.Checked = false;
										btnTastiFunNewP1R7F1_Pagina6.Checked = false;
										break;
									} 
									else
									{
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F1.Checked = false;
										break;
									}
								}
							}
						} else if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							//messaggio di eccezione passwordlevel
							MessageBox.Show((IWin32Window)this.ParentForm, p.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), p.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					++cont;
				}
			}
            catch (Exception exc)
            {
                // The error is shown on screen only if nothing else already occupies the status
                // label or the first module's error list; the debug log below is written in either
                // case.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    this.SettaErrSys("BeamBoard: " + exc.Message, 5);
                }
                Funzioni.ScriveDebug("btnTastiFunNewP1R7F1_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
		}

		/// <summary>
		/// Handler for btnTastiFunNewP1R7F2. Apart from that name and its button fields the logic
		/// matches the handlers above, so a change to the decision rules must be repeated in every
		/// copy to keep the keys consistent.
		/// </summary>
		public void btnTastiFunNewP1R7F2_Pagina_Click() 
		{
			try 
			{
				if( !CercaForzatura( "btnTastiFunNewP1R7F2" , 1, ref btnForcing ) ) 
				{
					return;		//Se non trova nulla vado avanti normalmente
				}

				bool			bTrovato = false;
				stForzatura	stForz = new stForzatura();

				for( int cicli = 0 ; cicli < AG_aForzature.Count ; cicli++ )
				{	// prendiamo i dati del primo elemento
					stForz = (stForzatura) AG_aForzature[ cicli ];
					if( stForz.sNomeTasto == "btnTastiFunNewP1R7F2" )
					{
						bTrovato = true;
						break;
					}
				}

				// A forcing reported by CercaForzatura with no AG_aForzature entry of this name
				// returns silently, with no message and no log.
				if( !bTrovato ) return;
				//non è stato definito nessun pulsante per cominciare 
				int cont = 0;

				//controllo se il synApplicationE2 è stato istanziato
			    if (!TestIpc()) return;		

				SynopticPage p = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in p.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = item.Device;
					if (d.Notificable)
					{
						//se ho la password con il livello giusto
						if (p.synoptic.PasswordLevel >= d.PassLevel)
						{
							// Only notificable, authorized devices are compared with sTag; every
							// other device passes without effect.
							if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							{
								double Valore;

								if( stForz.nTreStati == 0 )
								{
									if (item.Value.ToString() == "1")
										Valore = 1;
									else
										Valore = 0;
								} else {
									if (item.Value.ToString() == "0")
										Valore = 0;
									else
										Valore = 1;
								}
                                
								if (Valore == 1)
								{
									// Example: value "1" with nTipo 0 checks all six page buttons
									// at once; with nTipo 1 it checks only the button on
									// _Forzature.
									if( stForz.nTipo == 0 ) 
									{
										//abilito il pulsante
										btnTastiFunNewP1R7F2_Pagina1.Checked = true;
										btnTastiFunNewP1R7F2_Pagina2.Checked = true;
										btnTastiFunNewP1R7F2_Pagina3.Checked = true;
										btnTastiFunNewP1R7F2_Pagina4.Checked = true;
										btnTastiFunNewP1R7F2_Pagina5.Checked = true;
										btnTastiFunNewP1R7F2_Pagina6.Checked = true;
										break;
									} 
									else
									{
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F2.Checked = true;
										break;
									}
								} 
								else if (Valore == 0)
								{
									if( stForz.nTipo == 0 ) 
									{
										//disabilito il pulsante
										btnTastiFunNewP1R7F2_Pagina1.Checked = false;
										btnTastiFunNewP1R7F2_Pagina2.Checked = false;
										btnTastiFunNewP1R7F2_Pagina3.Checked = false;
										btnTastiFunNewP1R7F2_Pagina4.Checked = false;
										btnTastiFunNewP1R7F2_Pagina5.Checked = false;
										btnTastiFunNewP1R7F2_Pagina6.Checked = false;
										break;
									} 
									else
									{
										// The off state is skipped the same way as the on state
										// when _Forzature is null, so that button keeps whatever
										// state it had.
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F2.Checked = false;
										break;
									}
								}
							}
						} else if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							//messaggio di eccezione passwordlevel
							MessageBox.Show((IWin32Window)this.ParentForm, p.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), p.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					++cont;
				}
			} 
			catch (Exception exc) 
			{
                // An exception thrown before any button is set leaves all buttons unchanged; one
                // thrown inside the loop cannot leave the six page buttons half set, because those
                // assignments come after every call that can throw.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    this.SettaErrSys("BeamBoard: " + exc.Message, 5);
                }
                Funzioni.ScriveDebug("btnTastiFunNewP1R7F2_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>
		/// Handler for btnTastiFunNewP1R7F3, with the same lookup, device scan and button routing
		/// as the handlers above.
		/// </summary>
		public void btnTastiFunNewP1R7F3_Pagina_Click() 
		{
			try 
			{
				if( !CercaForzatura( "btnTastiFunNewP1R7F3" , 1, ref btnForcing ) ) 
				{
					return;		//Se non trova nulla vado avanti normalmente
				}

				bool			bTrovato = false;
				stForzatura	stForz = new stForzatura();

				for( int cicli = 0 ; cicli < AG_aForzature.Count ; cicli++ )
				{	// prendiamo i dati del primo elemento
					stForz = (stForzatura) AG_aForzature[ cicli ];
					if( stForz.sNomeTasto == "btnTastiFunNewP1R7F3" )
					{
						bTrovato = true;
						break;
					}
				}

				if( !bTrovato ) return;
				//non è stato definito nessun pulsante per cominciare 
				int cont = 0;

				//controllo se il synApplicationE2 è stato istanziato
			    if (!TestIpc()) return;		

				// This index and cast run only after TestIpc has succeeded, so a failed link check
				// never reaches the device lookup.
				SynopticPage p = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in p.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = item.Device;
					if (d.Notificable)
					{
						//se ho la password con il livello giusto
						if (p.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							{
								double Valore;

								// The two modes differ only for values other than "0" and "1":
								// such values read as off when nTreStati is 0 and as on otherwise.
								if( stForz.nTreStati == 0 )
								{
									if (item.Value.ToString() == "1")
										Valore = 1;
									else
										Valore = 0;
								} else {
									if (item.Value.ToString() == "0")
										Valore = 0;
									else
										Valore = 1;
								}
                                
								if (Valore == 1)
								{
									// The six page buttons are set one after another with no check
									// that they exist, so all six fields must be created before
									// this method can run.
									if( stForz.nTipo == 0 ) 
									{
										//abilito il pulsante
										btnTastiFunNewP1R7F3_Pagina1.Checked = true;
										btnTastiFunNewP1R7F3_Pagina2.Checked = true;
										btnTastiFunNewP1R7F3_Pagina3.Checked = true;
										btnTastiFunNewP1R7F3_Pagina4.Checked = true;
										btnTastiFunNewP1R7F3_Pagina5.Checked = true;
										btnTastiFunNewP1R7F3_Pagina6.Checked = true;
										break;
									} 
									else
									{
										// The _Forzature button name must match the key name
										// exactly, because the field is addressed directly rather
										// than looked up by string.
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F3.Checked = true;
										break;
									}

								} 
								else if (Valore == 0)
								{
									if( stForz.nTipo == 0 ) 
									{
										//disabilito il pulsante
										btnTastiFunNewP1R7F3_Pagina1.Checked = false;
										btnTastiFunNewP1R7F3_Pagina2.Checked = false;
										btnTastiFunNewP1R7F3_Pagina3.Checked = false;
										btnTastiFunNewP1R7F3_Pagina4.Checked = false;
										btnTastiFunNewP1R7F3_Pagina5.Checked = false;
										btnTastiFunNewP1R7F3_Pagina6.Checked = false;
										break;
									} 
									else
									{
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F3.Checked = false;
										break;
									}
								}
							}
						} else if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							//messaggio di eccezione passwordlevel
							MessageBox.Show((IWin32Window)this.ParentForm, p.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), p.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					++cont;
				}
			} 
			catch (Exception exc) 
			{
                // Logging writes the exception message followed by the stack trace, using
                // AG_sLingua for the language argument.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    this.SettaErrSys("BeamBoard: " + exc.Message, 5);
                }
                Funzioni.ScriveDebug("btnTastiFunNewP1R7F3_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>
		/// Handler for btnTastiFunNewP1R7F4, following the same steps as the handlers above.
		/// </summary>
		public void btnTastiFunNewP1R7F4_Pagina_Click() 
		{
			try 
			{
				if( !CercaForzatura( "btnTastiFunNewP1R7F4" , 1, ref btnForcing ) ) 
				{
					return;		//Se non trova nulla vado avanti normalmente
				}

				bool			bTrovato = false;
				stForzatura	stForz = new stForzatura();

				for( int cicli = 0 ; cicli < AG_aForzature.Count ; cicli++ )
				{	// prendiamo i dati del primo elemento
					stForz = (stForzatura) AG_aForzature[ cicli ];
					if( stForz.sNomeTasto == "btnTastiFunNewP1R7F4" )
					{
						bTrovato = true;
						break;
					}
				}

				// Finding the entry is required before TestIpc, so a key with no forcing data
				// never touches the link or the synoptic pages.
				if( !bTrovato ) return;
				//non è stato definito nessun pulsante per cominciare 
				int cont = 0;

				//controllo se il synApplicationE2 è stato istanziato
			    if (!TestIpc()) return;		

				SynopticPage p = (SynopticPage)_devicesAndMsg.synoptics[0];
				// Device order in synoptDevices decides which device wins when several share the
				// key's MatrixLine, because the first authorized one ends the scan.
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in p.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = item.Device;
					if (d.Notificable)
					{
						//se ho la password con il livello giusto
						if (p.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							{
								double Valore;

								// Example with nTreStati 0: value "1" gives 1 and checks the
								// buttons, while value "0" gives 0 and clears them.
								if( stForz.nTreStati == 0 )
								{
									if (item.Value.ToString() == "1")
										Valore = 1;
									else
										Valore = 0;
								} else {
									if (item.Value.ToString() == "0")
										Valore = 0;
									else
										Valore = 1;
								}
                                
								if (Valore == 1)
								{
									// Setting Checked to a value it already has still performs the
									// assignment, so the method can safely be called repeatedly to
									// refresh the display.
									if( stForz.nTipo == 0 ) 
									{
										//abilito il pulsante
										btnTastiFunNewP1R7F4_Pagina1.Checked = true;
										btnTastiFunNewP1R7F4_Pagina2.Checked = true;
										btnTastiFunNewP1R7F4_Pagina3.Checked = true;
										btnTastiFunNewP1R7F4_Pagina4.Checked = true;
										btnTastiFunNewP1R7F4_Pagina5.Checked = true;
										btnTastiFunNewP1R7F4_Pagina6.Checked = true;
										break;
									} 
									else
									{
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F4.Checked = true;
										break;
									}

								} 
								else if (Valore == 0)
								{
									if( stForz.nTipo == 0 ) 
									{
										//disabilito il pulsante
										btnTastiFunNewP1R7F4_Pagina1.Checked = false;
										btnTastiFunNewP1R7F4_Pagina2.Checked = false;
										btnTastiFunNewP1R7F4_Pagina3.Checked = false;
										btnTastiFunNewP1R7F4_Pagina4.Checked = false;
										btnTastiFunNewP1R7F4_Pagina5.Checked = false;
										btnTastiFunNewP1R7F4_Pagina6.Checked = false;
										break;
									} 
									else
									{
										// When _Forzature is null the loop ends without clearing
										// anything.
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F4.Checked = false;
										break;
									}
								}
							}
						} else if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							//messaggio di eccezione passwordlevel
							MessageBox.Show((IWin32Window)this.ParentForm, p.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), p.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					++cont;
				}
			} 
			catch (Exception exc) 
			{
                // A system error appears only if the status label is empty and the first module
                // reports no errors; otherwise the failure reaches only the debug log.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    this.SettaErrSys("BeamBoard: " + exc.Message, 5);
                }
                Funzioni.ScriveDebug("btnTastiFunNewP1R7F4_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>
		/// Handler for btnTastiFunNewP1R7F5, identical in structure to the handlers above.
		/// </summary>
		public void btnTastiFunNewP1R7F5_Pagina_Click() 
		{
			try 
			{
				if( !CercaForzatura( "btnTastiFunNewP1R7F5" , 1, ref btnForcing ) ) 
				{
					return;		//Se non trova nulla vado avanti normalmente
				}

				bool			bTrovato = false;
				stForzatura	stForz = new stForzatura();

				for( int cicli = 0 ; cicli < AG_aForzature.Count ; cicli++ )
				{	// prendiamo i dati del primo elemento
					stForz = (stForzatura) AG_aForzature[ cicli ];
					if( stForz.sNomeTasto == "btnTastiFunNewP1R7F5" )
					{
						bTrovato = true;
						break;
					}
				}

				// Returns quietly when no entry named btnTastiFunNewP1R7F5 is in AG_aForzature,
				// even though CercaForzatura reported a forcing.
				if( !bTrovato ) return;
				//non è stato definito nessun pulsante per cominciare 
				int cont = 0;

				//controllo se il synApplicationE2 è stato istanziato
			    if (!TestIpc()) return;		

				SynopticPage p = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in p.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = item.Device;
					// Notificable devices with too low a password level but a matching line each
					// raise their own warning box, so several such devices mean several boxes in
					// one call.
					if (d.Notificable)
					{
						//se ho la password con il livello giusto
						if (p.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							{
								double Valore;

								if( stForz.nTreStati == 0 )
								{
									if (item.Value.ToString() == "1")
										Valore = 1;
									else
										Valore = 0;
								} else {
									if (item.Value.ToString() == "0")
										Valore = 0;
									else
										Valore = 1;
								}
                                
								// Valore reflects the device state at this moment only; nothing
								// here follows later changes, so the buttons stay current only if
								// the method is called again.
								if (Valore == 1)
								{
									if( stForz.nTipo == 0 ) 
									{
										//abilito il pulsante
										btnTastiFunNewP1R7F5_Pagina1.Checked = true;
										btnTastiFunNewP1R7F5_Pagina2.Checked = true;
										btnTastiFunNewP1R7F5_Pagina3.Checked = true;
										btnTastiFunNewP1R7F5_Pagina4.Checked = true;
										btnTastiFunNewP1R7F5_Pagina5.Checked = true;
										btnTastiFunNewP1R7F5_Pagina6.Checked = true;
										break;
									} 
									else
									{
										// Separate forcing window: its single button is updated
										// only while the _Forzature form exists.
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F5.Checked = true;
										break;
									}

								} 
								else if (Valore == 0)
								{
									if( stForz.nTipo == 0 ) 
									{
										//disabilito il pulsante
										btnTastiFunNewP1R7F5_Pagina1.Checked = false;
										btnTastiFunNewP1R7F5_Pagina2.Checked = false;
										btnTastiFunNewP1R7F5_Pagina3.Checked = false;
										btnTastiFunNewP1R7F5_Pagina4.Checked = false;
										btnTastiFunNewP1R7F5_Pagina5.Checked = false;
										btnTastiFunNewP1R7F5_Pagina6.Checked = false;
										break;
									} 
									else
									{
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F5.Checked = false;
										break;
									}
								}
							}
						} else if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							//messaggio di eccezione passwordlevel
							MessageBox.Show((IWin32Window)this.ParentForm, p.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), p.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					++cont;
				}
			} 
			catch (Exception exc) 
			{
                // Both branches of this handler depend on the first synoptic page's first module
                // for error display, as in the handlers above.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    this.SettaErrSys("BeamBoard: " + exc.Message, 5);
                }
                Funzioni.ScriveDebug("btnTastiFunNewP1R7F5_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>
		/// Handler for btnTastiFunNewP1R7F6, the last of the series, with the same flow as the
		/// handlers above.
		/// </summary>
		public void btnTastiFunNewP1R7F6_Pagina_Click() 
		{
			try 
			{
				if( !CercaForzatura( "btnTastiFunNewP1R7F6" , 1, ref btnForcing ) ) 
				{
					return;		//Se non trova nulla vado avanti normalmente
				}

				bool			bTrovato = false;
				stForzatura	stForz = new stForzatura();

				// Scan keeps the first entry named btnTastiFunNewP1R7F6; its sTag, nTreStati and
				// nTipo then steer the rest of the method.
				for( int cicli = 0 ; cicli < AG_aForzature.Count ; cicli++ )
				{	// prendiamo i dati del primo elemento
					stForz = (stForzatura) AG_aForzature[ cicli ];
					if( stForz.sNomeTasto == "btnTastiFunNewP1R7F6" )
					{
						bTrovato = true;
						break;
					}
				}

				if( !bTrovato ) return;
				//non è stato definito nessun pulsante per cominciare 
				int cont = 0;

				//controllo se il synApplicationE2 è stato istanziato
			    if (!TestIpc()) return;		

				SynopticPage p = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct item in p.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = item.Device;
					if (d.Notificable)
					{
						//se ho la password con il livello giusto
						if (p.synoptic.PasswordLevel >= d.PassLevel)
						{
							// Example: sTag "7" matches only the device whose MatrixLine is 7; a
							// tag such as "7a" throws in Convert.ToInt32 and the catch logs the
							// failure.
							if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							{
								double Valore;

								if( stForz.nTreStati == 0 )
								{
									if (item.Value.ToString() == "1")
										Valore = 1;
									else
										Valore = 0;
								} else {
									if (item.Value.ToString() == "0")
										Valore = 0;
									else
										Valore = 1;
								}

								// With nTreStati nonzero any value other than "0", such as "2",
								// arrives here as on.
								if (Valore == 1)
								{
									if( stForz.nTipo == 0 ) 
									{
										//abilito il pulsante
										btnTastiFunNewP1R7F6_Pagina1.Checked = true;
										btnTastiFunNewP1R7F6_Pagina2.Checked = true;
										btnTastiFunNewP1R7F6_Pagina3.Checked = true;
										btnTastiFunNewP1R7F6_Pagina4.Checked = true;
										btnTastiFunNewP1R7F6_Pagina5.Checked = true;
										btnTastiFunNewP1R7F6_Pagina6.Checked = true;
										break;
									} 
									else
									{
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F6.Checked = true;
										break;
									}
								} 
								else if (Valore == 0)
								{
									// Clearing uses the same routing as setting: nTipo 0 reaches
									// the six page buttons, any other nTipo reaches the _Forzature
									// button.
									if( stForz.nTipo == 0 ) 
									{
										//disabilito il pulsante
										btnTastiFunNewP1R7F6_Pagina1.Checked = false;
										btnTastiFunNewP1R7F6_Pagina2.Checked = false;
										btnTastiFunNewP1R7F6_Pagina3.Checked = false;
										btnTastiFunNewP1R7F6_Pagina4.Checked = false;
										btnTastiFunNewP1R7F6_Pagina5.Checked = false;
										btnTastiFunNewP1R7F6_Pagina6.Checked = false;
										break;
									} 
									else
									{
										// A null _Forzature form ends the scan with no change and
										// no message.
										if( _Forzature == null )
											break;
										_Forzature.btnTastiFunNewP1R7F6.Checked = false;
										break;
									}
								}
							}
						} else if (d.MatrixLine == Convert.ToInt32(stForz.sTag))
							//messaggio di eccezione passwordlevel
							MessageBox.Show((IWin32Window)this.ParentForm, p.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent), p.synoptic.synLang.GetMessage((int)msg.Msg_Alarm), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					++cont;
				}
			} 
			catch (Exception exc) 
			{
                // Status text and module errors take precedence; only when both are empty does
                // this failure appear as a system error.
                if ((toolStripStatusLabel1.Text.Trim() == "") && (((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0))
                {
                    this.SettaErrSys("BeamBoard: " + exc.Message, 5);
                }
                // The log tag is the method name, so each copy can be traced separately in the
                // debug output.
                Funzioni.ScriveDebug("btnTastiFunNewP1R7F6_Pagina_Click", 1, 0, exc.Message.ToString() + exc.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}
		#endregion

	}
}
