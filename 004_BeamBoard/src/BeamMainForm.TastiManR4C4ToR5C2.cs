/*
 * Handles six maintenance keys, each in its own method: R4C4, R4C5, R4C6, R4C7, R5C1 and R5C2.
 * Each method finds its key's entry in AG_aManutenzione by button name and returns early unless
 * TestIpc passes. It then walks the devices of the first synoptic page and finds the first
 * notificable device whose MatrixLine equals the entry's sTag. An active device lights that key's
 * button on the _Manutenzione form once the key's delay has run. It may also append the entry's
 * sDescr to the CfgMac.Dll file. An inactive device resets the button. All six methods share
 * AG_aManutenzione, AG_dRitardoManuten, AG_bManutenzione and the file, and differ only in the
 * button and AG_dt field they use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
// Tpa_ComLib Import

namespace BeamBoard
{	
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		#region Metodi Pubblici

		/// <summary>
		/// The button is lit only when a device is active and the delay since AG_dtR4C4 has passed.
		/// The file is appended only when, in addition, the scan of CfgMac.Dll allows a write. An
		/// inactive device always resets the button. All exceptions end in the catch block, so no
		/// error reaches the caller.
		/// </summary>
		public void btnTastiManR4C4_Pagina_Click()
		{
			try
			{
				bool bTrovato = false;
				// With no maintenance list loaded there is nothing to match, so the method leaves
				// without touching any button or file.
				if (AG_aManutenzione == null)
					return;
				BeamMainForm.stManutenzione stElem = new BeamMainForm.stManutenzione();
				// This is a linear search, and the first entry named btnTastiManR4C4 wins. After
				// the loop stElem holds that entry, and its sTag and sDescr drive every later
				// step. When nothing matches, stElem holds the last entry examined, which is why
				// bTrovato is checked before stElem is used.
				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stElem = (BeamMainForm.stManutenzione) AG_aManutenzione[i];
					if (stElem.sNomeTasto == "btnTastiManR4C4")
					{
						bTrovato = true;
						break;
					}
				}
				if (!bTrovato)
					return;

				int index = 0;
				// When TestIpc fails, the method returns before it reads any synoptic page or
				// device.
				if (!TestIpc())
					return;				
				// Only the first synoptic page is consulted, both for its device list and for the
				// current PasswordLevel.
				SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct di in sPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = di.Device;
					// A device that is not notificable is skipped entirely, even when its
					// MatrixLine matches this key.
					if (d.Notificable)
					{
						// The password level must be at least the device's PassLevel to act on it.
						// Otherwise the else-branch below only warns.
						if (sPage.synoptic.PasswordLevel >= d.PassLevel)
						{
							// sTag is converted again for every notificable device. A non-numeric
							// tag throws FormatException, which ends in the catch block. For
							// example, sTag "12" selects the device with MatrixLine 12.
							if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
							{
								System.Double val = 0;
								// Only the exact text "1" counts as active. Any other text, such
								// as "True" or "1,0", is treated as 0 and resets the button.
								if (di.Value.ToString() == "1")
									val = 1.0;
								else
									val = 0;

								if (val == 1)
								{
									bool existsFile = false;
									// apertura fil di configurazione macchina
									string strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "Bin";
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "CfgMac.Dll";
									if (File.Exists(strAppBinPathName))
									{
										existsFile = true;
									}
									// This is the default when no line in the file names this
									// entry: write only if the entry has a description.
									bool scriviSuFile = stElem.sDescr != "";
									if (existsFile)
									{
										string sRiga = "";
										using(StreamReader sr = new StreamReader(strAppBinPathName))
										{
											// The whole file is read, and every matching line
											// overrides the previous decision, so the last
											// matching line wins.
											while((sRiga = sr.ReadLine()) != null)
											{
												if (sRiga.Trim() != "")
												{
													string[] vsDati = sRiga.Split(';');
													// Lines with fewer than three fields cannot carry a
													// description in field 1 and are ignored.
													if (vsDati.Length > 2)
													{
														// The comparison with sDescr is exact and
														// case-sensitive, with no trimming.
														if (vsDati[1] == stElem.sDescr)
														{
															// A line this code appends, timestamp;descr;, splits
															// into three fields with the last one empty, so it
															// sets false. A line with one more field,
															// timestamp;descr;x;, splits into four and sets true
															// again.
															if (vsDati.Length > 3)
															{	// sono in attesa di conferma
																scriviSuFile = true;
															}
															else
															{	// l'ho notificato, non devo piu scrivere
																scriviSuFile = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										// Without the file, the decision reduces to whether sDescr
										// is non-empty. This matches the default set above.
										if(stElem.sDescr != "")
											scriviSuFile = true;
									}
									// modifica per tenere in conto il tempo di ritardo delle manutenzioni
									DateTime dtCorrRitardo = DateTime.Now;
									// calcolo il delta di secondi e confronto con il timeout
									TimeSpan tsRit = dtCorrRitardo.Subtract(AG_dtR4C4);
									// The test is strictly greater than. With AG_dRitardoManuten =
									// 60, a value of AG_dtR4C4 90 seconds ago gives 90 > 60, so
									// the button is lit. A value 30 seconds ago leaves both the
									// button and the file untouched.
									if (tsRit.TotalSeconds > AG_dRitardoManuten)
									{
										// The maintenance form may not exist or may not be loaded
										// yet. In that case only the file logic below runs.
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C4.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR4C4.Enabled = true;
											_Manutenzione.btnTastiManR4C4.Pulse(1);	// carico il pulsante							
										}
									}
									// Both conditions are needed: the scan must allow a write and
									// the delay must have passed. Within the delay nothing is
									// appended, even for a new description.
									if (scriviSuFile)
									{
										if (tsRit.TotalSeconds > AG_dRitardoManuten)
										{
											// apertura file di configurazione macchina
											strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "Bin";
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "CfgMac.Dll";
											// File.AppendText creates the file when it is missing,
											// so the first write also creates CfgMac.Dll.
											StreamWriter sw = File.AppendText(strAppBinPathName);
											// The line has the form timestamp;sDescr; with a
											// trailing separator, giving three fields. A later
											// scan then finds this line and stops further writes
											// for the same description. The timestamp follows the
											// current culture's format.
											sw.WriteLine(DateTime.Now.ToString() + ";" + stElem.sDescr + ";");  
											sw.Close();
											this.Refresh();
										}
									}  
									// fine modifica manutenzioni
									AG_bManutenzione = true;
									// AG_bManutenzione is set whenever an active device matched,
									// even when the delay had not passed. The break stops the
									// device scan, so only the first matching device is handled.
									break;
								}
								else
								{
									// val can only be 0 here. The button goes back to the system
									// text colour, is disabled and stops pulsing, but only when
									// the maintenance form is loaded.
									if (val == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR4C4.ForeColor = System.Drawing.SystemColors.ControlText;
										_Manutenzione.btnTastiManR4C4.Enabled = false;
										_Manutenzione.btnTastiManR4C4.StopPulse();
									}
									// This break also ends the scan at the first matching device
									// with enough password level, even though that device is
									// inactive.
									break;
								}
							}
						}
						else if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
						{
							// The level is too low for a matching device. The warning text and
							// title come from the synoptic language table, and the loop goes on,
							// so each such device shows its own box.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(6003), ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					index += 1;
				}
			}
			catch (Exception ex)
			{
				//Guarda se ci sono errori nel programma e se ci sono..
				//copia la stringa di errore in un messaggio :)
				//E mette un bel BeamBoard davanti :))))
				if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					// The error is shown in the status bar only when the status label is empty and
					// the first module of the first page has no errors. This keeps an existing
					// message from being overwritten.
					this.SettaErrSys("BeamBoard: " + ex.Message, 5);
				}

				// The exception is always logged with its message and stack trace, whatever
				// happened to the status bar.
				this.Funzioni.ScriveDebug("btnTastiManR4C4_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "",0, this.AG_sLingua, false);
			}
		}

		/// <summary>
		/// Same flow as the R4C4 handler, but keyed on btnTastiManR4C5. It times the delay from
		/// AG_dtR4C5 and drives _Manutenzione.btnTastiManR4C5.
		/// </summary>
		public void btnTastiManR4C5_Pagina_Click()
		{
			try
			{				
				bool bTrovato = false;
				if (AG_aManutenzione == null)
					return;
				BeamMainForm.stManutenzione stElem = new BeamMainForm.stManutenzione();
				for(int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stElem = (BeamMainForm.stManutenzione) AG_aManutenzione[i];
					// The entry is matched by the exact button name, so a misspelled sNomeTasto in
					// the list makes this key silently do nothing.
					if (stElem.sNomeTasto == "btnTastiManR4C5")
					{
						bTrovato = true;
						break;
					}
				}
				if (!bTrovato)
					return;

				int index2 = 0;
				if (!TestIpc())
					return;
				SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct di in sPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = di.Device;
					if (d.Notificable)
					{
						if (sPage.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
							{
								System.Double val = 0;
								if (di.Value.ToString() == "1")
									val = 1.0;
								else
									val = 0;

								if (val == 1)
								{
									bool existsFile = false;
									// apertura fil di configurazione macchina
									string strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "Bin";
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "CfgMac.Dll";
									if (File.Exists(strAppBinPathName))
									{
										existsFile = true;
									}
									// The file decision starts from whether this entry has a
									// description. The scan below may then turn it on or off,
									// following the last line whose field 1 equals sDescr.
									bool scriviSuFile = stElem.sDescr != "";
									if (existsFile)
									{
										string sRiga = "";
										using(StreamReader sr = new StreamReader(strAppBinPathName))
										{
											while((sRiga = sr.ReadLine()) != null)
											{
												if (sRiga.Trim() != "")
												{
													string[] vsDati = sRiga.Split(';');
													if (vsDati.Length > 2)
													{
														if (vsDati[1] == stElem.sDescr)
														{
															if (vsDati.Length > 3)
															{	// sono in attesa di conferma
																scriviSuFile = true;
															}
															else
															{	// l'ho notificato, non devo piu scrivere
																scriviSuFile = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if(stElem.sDescr != "")
											scriviSuFile = true;
									}
									// modifica per tenere in conto il tempo di ritardo delle manutenzioni
									DateTime dtCorrRitardo = DateTime.Now;
									// calcolo il delta di secondi e confronto con il timeout
									TimeSpan tsRit = dtCorrRitardo.Subtract(AG_dtR4C5);
									// The delay counts from AG_dtR4C5, not from the other keys'
									// fields, so each key keeps its own timer against the shared
									// AG_dRitardoManuten.
									if (tsRit.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C5.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR4C5.Enabled = true;							
											_Manutenzione.btnTastiManR4C5.Pulse(1);	// carico il pulsante
										}
									}
									if (scriviSuFile)
									{
										// The append needs the same elapsed delay as the button.
										// For example, with a delay of 120 and 100 seconds
										// elapsed, neither happens.
										if (tsRit.TotalSeconds > AG_dRitardoManuten)
										{
											// apertura file di configurazione macchina
											strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "Bin";
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "CfgMac.Dll";
											StreamWriter sw = File.AppendText(strAppBinPathName);
											sw.WriteLine(DateTime.Now.ToString() + ";" + stElem.sDescr + ";");  
											sw.Close();
											this.Refresh();
										}
									}  
									// fine modifica manutenzioni									

									AG_bManutenzione = true;
									// The flag is set and the scan ends at the first active
									// matching device. Later devices on the same matrix line are
									// not examined.
									break;
								}
								else
								{
									if (val == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{									
										_Manutenzione.btnTastiManR4C5.ForeColor = System.Drawing.SystemColors.ControlText;
										_Manutenzione.btnTastiManR4C5.Enabled = false;
										_Manutenzione.btnTastiManR4C5.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
						{
							// The warning does not stop the loop, so a later device with enough
							// level on the same line can still act.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(6003), ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					index2 += 1;
				}
			}
			catch (Exception ex)
			{
				//Guarda se ci sono errori nel programma e se ci sono..
				//copia la stringa di errore in un messaggio :)
				//E mette un bel BeamBoard davanti :))))
				if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + ex.Message, 5);
				}

				// The log entry carries this method's name, which identifies which key failed.
				this.Funzioni.ScriveDebug("btnTastiManR4C5_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
			}
		}

		/// <summary>
		/// Same flow as the R4C4 handler, but keyed on btnTastiManR4C6. It times the delay from
		/// AG_dtR4C6 and drives _Manutenzione.btnTastiManR4C6.
		/// </summary>
		public void btnTastiManR4C6_Pagina_Click()
		{
			try
			{
				bool bTrovato = false;
				if (AG_aManutenzione == null)
					return;
				BeamMainForm.stManutenzione stElem = new BeamMainForm.stManutenzione();
				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stElem = (BeamMainForm.stManutenzione) AG_aManutenzione[i];
					// Entries are searched in list order, and only the first one named
					// btnTastiManR4C6 is used.
					if (stElem.sNomeTasto == "btnTastiManR4C6")
					{
						bTrovato = true;
						break;
					}
				}
				if (!bTrovato)
					return;

				int index = 0;
				if (!TestIpc())
					return;				
				SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct di in sPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = di.Device;
					if (d.Notificable)
					{
						if (sPage.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
							{
								System.Double val = 0;
								if (di.Value.ToString() == "1")
									val = 1.0;
								else
									val = 0;

								if (val == 1)
								{
									bool existsFile = false;
									// apertura fil di configurazione macchina
									string strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "Bin";
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "CfgMac.Dll";
									if (File.Exists(strAppBinPathName))
									{
										existsFile = true;
									}
									// With an empty sDescr and no matching line, nothing is
									// written, although the button can still light.
									bool scriviSuFile = stElem.sDescr != "";
									if (existsFile)
									{
										string sRiga = "";
										using(StreamReader sr = new StreamReader(strAppBinPathName))
										{
											while((sRiga = sr.ReadLine()) != null)
											{
												if (sRiga.Trim() != "")
												{
													string[] vsDati = sRiga.Split(';');
													if (vsDati.Length > 2)
													{
														if (vsDati[1] == stElem.sDescr)
														{
															if (vsDati.Length > 3)
															{	// sono in attesa di conferma
																scriviSuFile = true;
															}
															else
															{	// l'ho notificato, non devo piu scrivere
																scriviSuFile = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if(stElem.sDescr != "")
											scriviSuFile = true;
									}
									// modifica per tenere in conto il tempo di ritardo delle manutenzioni
									DateTime dtCorrRitardo = DateTime.Now;
									// calcolo il delta di secondi e confronto con il timeout
									TimeSpan tsRit = dtCorrRitardo.Subtract(AG_dtR4C6);
									// Elapsed seconds since AG_dtR4C6 must exceed
									// AG_dRitardoManuten. An elapsed time exactly equal to the
									// delay does not count.
									if (tsRit.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C6.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR4C6.Enabled = true;
											_Manutenzione.btnTastiManR4C6.Pulse(1);	// carico il pulsante							
										}
									}
									if (scriviSuFile)
									{
										if (tsRit.TotalSeconds > AG_dRitardoManuten)
										{
											// apertura file di configurazione macchina
											strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "Bin";
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "CfgMac.Dll";
											StreamWriter sw = File.AppendText(strAppBinPathName);
											sw.WriteLine(DateTime.Now.ToString() + ";" + stElem.sDescr + ";");  
											sw.Close();
											this.Refresh();
										}
									}  
									// fine modifica manutenzioni
									AG_bManutenzione = true;
									// The flag is set whether or not a line was appended. It
									// records only that an active device was found.
									break;
								}
								else
								{
									if (val == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR4C6.ForeColor = System.Drawing.SystemColors.ControlText;
										_Manutenzione.btnTastiManR4C6.Enabled = false;
										_Manutenzione.btnTastiManR4C6.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
						{
							// The warning repeats on every call while the level stays too low,
							// because nothing here remembers that it was shown.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(6003), ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					index += 1;
				}
			}
			catch (Exception ex)
			{
				//Guarda se ci sono errori nel programma e se ci sono..
				//copia la stringa di errore in un messaggio :)
				//E mette un bel BeamBoard davanti :))))
				if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + ex.Message, 5);
				}

				this.Funzioni.ScriveDebug("btnTastiManR4C6_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
			}
		}

		/// <summary>
		/// Same flow as the R4C4 handler, but keyed on btnTastiManR4C7. It times the delay from
		/// AG_dtR4C7 and drives _Manutenzione.btnTastiManR4C7.
		/// </summary>
		public void btnTastiManR4C7_Pagina_Click()
		{
			try
			{
				bool bTrovato = false;
				if (AG_aManutenzione == null)
					return;
				BeamMainForm.stManutenzione stElem = new BeamMainForm.stManutenzione();
				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stElem = (BeamMainForm.stManutenzione) AG_aManutenzione[i];
					// Only sNomeTasto is compared here. sTag and sDescr of the matched entry are
					// read later.
					if (stElem.sNomeTasto == "btnTastiManR4C7")
					{
						bTrovato = true;
						break;
					}
				}
				if (!bTrovato)
					return;

				int index = 0;
				if (!TestIpc())
					return;				
				SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct di in sPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = di.Device;
					if (d.Notificable)
					{
						if (sPage.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
							{
								System.Double val = 0;
								if (di.Value.ToString() == "1")
									val = 1.0;
								else
									val = 0;

								if (val == 1)
								{
									bool existsFile = false;
									// apertura fil di configurazione macchina
									string strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "Bin";
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "CfgMac.Dll";
									if (File.Exists(strAppBinPathName))
									{
										existsFile = true;
									}
									bool scriviSuFile = stElem.sDescr != "";
									if (existsFile)
									{
										string sRiga = "";
										using(StreamReader sr = new StreamReader(strAppBinPathName))
										{
											while((sRiga = sr.ReadLine()) != null)
											{
												if (sRiga.Trim() != "")
												{
													string[] vsDati = sRiga.Split(';');
													if (vsDati.Length > 2)
													{
														// A line counts only if its second field equals this
														// entry's sDescr. Lines for other descriptions do
														// not affect the decision.
														if (vsDati[1] == stElem.sDescr)
														{
															if (vsDati.Length > 3)
															{	// sono in attesa di conferma
																scriviSuFile = true;
															}
															else
															{	// l'ho notificato, non devo piu scrivere
																scriviSuFile = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if(stElem.sDescr != "")
											scriviSuFile = true;
									}
									// modifica per tenere in conto il tempo di ritardo delle manutenzioni
									DateTime dtCorrRitardo = DateTime.Now;
									// calcolo il delta di secondi e confronto con il timeout
									TimeSpan tsRit = dtCorrRitardo.Subtract(AG_dtR4C7);
									// The button is lit only after AG_dtR4C7 is older than
									// AG_dRitardoManuten seconds. Before that the button keeps its
									// previous state.
									if (tsRit.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C7.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR4C7.Enabled = true;
											_Manutenzione.btnTastiManR4C7.Pulse(1);	// carico il pulsante							
										}
									}
									if (scriviSuFile)
									{
										if (tsRit.TotalSeconds > AG_dRitardoManuten)
										{
											// apertura file di configurazione macchina
											strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "Bin";
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "CfgMac.Dll";
											// The writer is closed right after the single line,
											// which releases the file before the next handler
											// reads it.
											StreamWriter sw = File.AppendText(strAppBinPathName);
											sw.WriteLine(DateTime.Now.ToString() + ";" + stElem.sDescr + ";");  
											sw.Close();
											this.Refresh();
										}
									}  
									// fine modifica manutenzioni
									AG_bManutenzione = true;
									break;
								}
								else
								{
									if (val == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR4C7.ForeColor = System.Drawing.SystemColors.ControlText;
										_Manutenzione.btnTastiManR4C7.Enabled = false;
										_Manutenzione.btnTastiManR4C7.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
						{
							// The title and text of the warning come from the localized message
							// table of the first synoptic page.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(6003), ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					index += 1;
				}
			}
			catch (Exception ex)
			{
				//Guarda se ci sono errori nel programma e se ci sono..
				//copia la stringa di errore in un messaggio :)
				//E mette un bel BeamBoard davanti :))))
				if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + ex.Message, 5);
				}

				// The log is written even when the status bar was left unchanged.
				this.Funzioni.ScriveDebug("btnTastiManR4C7_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
			}
		}

		/// <summary>
		/// Same flow as the R4C4 handler, but keyed on btnTastiManR5C1. It times the delay from
		/// AG_dtR5C1 and drives _Manutenzione.btnTastiManR5C1.
		/// </summary>
		public void btnTastiManR5C1_Pagina_Click()
		{
			try
			{
				bool bTrovato = false;
				if (AG_aManutenzione == null)
					return;
				BeamMainForm.stManutenzione stElem = new BeamMainForm.stManutenzione();
				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stElem = (BeamMainForm.stManutenzione) AG_aManutenzione[i];
					// When the name is absent from the list, the method returns before TestIpc is
					// called.
					if (stElem.sNomeTasto == "btnTastiManR5C1")
					{
						bTrovato = true;
						break;
					}
				}
				if (!bTrovato)
					return;

				int index = 0;
				if (!TestIpc())
					return;				
				SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct di in sPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = di.Device;
					if (d.Notificable)
					{
						if (sPage.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
							{
								System.Double val = 0;
								if (di.Value.ToString() == "1")
									val = 1.0;
								else
									val = 0;

								if (val == 1)
								{
									bool existsFile = false;
									// apertura fil di configurazione macchina
									string strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "Bin";
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "CfgMac.Dll";
									if (File.Exists(strAppBinPathName))
									{
										existsFile = true;
									}
									bool scriviSuFile = stElem.sDescr != "";
									if (existsFile)
									{
										string sRiga = "";
										using(StreamReader sr = new StreamReader(strAppBinPathName))
										{
											while((sRiga = sr.ReadLine()) != null)
											{
												if (sRiga.Trim() != "")
												{
													string[] vsDati = sRiga.Split(';');
													if (vsDati.Length > 2)
													{
														if (vsDati[1] == stElem.sDescr)
														{
															// Four or more fields on the matching line mean the
															// write is allowed again. Exactly three fields, the
															// shape this code writes, block it.
															if (vsDati.Length > 3)
															{	// sono in attesa di conferma
																scriviSuFile = true;
															}
															else
															{	// l'ho notificato, non devo piu scrivere
																scriviSuFile = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if(stElem.sDescr != "")
											scriviSuFile = true;
									}
									// modifica per tenere in conto il tempo di ritardo delle manutenzioni
									DateTime dtCorrRitardo = DateTime.Now;
									// calcolo il delta di secondi e confronto con il timeout
									TimeSpan tsRit = dtCorrRitardo.Subtract(AG_dtR5C1);
									// The delay is measured from AG_dtR5C1. For example, with
									// AG_dRitardoManuten = 10 and 11 seconds elapsed, the button
									// lights and the append is allowed.
									if (tsRit.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR5C1.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR5C1.Enabled = true;
											_Manutenzione.btnTastiManR5C1.Pulse(1);	// carico il pulsante
										}
									}
									if (scriviSuFile)
									{
										if (tsRit.TotalSeconds > AG_dRitardoManuten)
										{
											// apertura file di configurazione macchina
											strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "Bin";
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "CfgMac.Dll";
											StreamWriter sw = File.AppendText(strAppBinPathName);
											sw.WriteLine(DateTime.Now.ToString() + ";" + stElem.sDescr + ";");  
											sw.Close();
											this.Refresh();
										}
									}  
									// fine modifica manutenzioni
									AG_bManutenzione = true;
									break;
								}
								else
								{
									// An inactive device resets the button only when the
									// maintenance form is loaded. The file is never touched in
									// this branch.
									if (val == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR5C1.ForeColor = System.Drawing.SystemColors.ControlText;
										_Manutenzione.btnTastiManR5C1.Enabled = false;
										_Manutenzione.btnTastiManR5C1.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
						{
							// The device check runs before this level check fails, so
							// non-notificable devices never show the warning.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(6003), ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					index += 1;
				}
			}
			catch (Exception ex)
			{
				//Guarda se ci sono errori nel programma e se ci sono..
				//copia la stringa di errore in un messaggio :)
				//E mette un bel BeamBoard davanti :))))
				if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + ex.Message, 5);
				}

				// The message text and stack trace are concatenated without a separator into one
				// debug text.
				this.Funzioni.ScriveDebug("btnTastiManR5C1_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
			}
		}

		/// <summary>
		/// Same flow as the R4C4 handler, but keyed on btnTastiManR5C2. It times the delay from
		/// AG_dtR5C2 and drives _Manutenzione.btnTastiManR5C2.
		/// </summary>
		public void btnTastiManR5C2_Pagina_Click()
		{
			try
			{
				bool bTrovato = false;
				if (AG_aManutenzione == null)
					return;
				BeamMainForm.stManutenzione stElem = new BeamMainForm.stManutenzione();
				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stElem = (BeamMainForm.stManutenzione) AG_aManutenzione[i];
					// The matched entry's sTag must parse as an integer for the device match below
					// to work.
					if (stElem.sNomeTasto == "btnTastiManR5C2")
					{
						bTrovato = true;
						break;
					}
				}
				if (!bTrovato)
					return;

				int index = 0;
				if (!TestIpc())
					return;				
				SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct di in sPage.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device d = di.Device;
					if (d.Notificable)
					{
						if (sPage.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
							{
								System.Double val = 0;
								if (di.Value.ToString() == "1")
									val = 1.0;
								else
									val = 0;

								if (val == 1)
								{
									bool existsFile = false;
									// apertura fil di configurazione macchina
									string strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "Bin";
									Funzioni.AggiungeSep(ref strAppBinPathName);
									strAppBinPathName += "CfgMac.Dll";
									if (File.Exists(strAppBinPathName))
									{
										existsFile = true;
									}
									// The scan of CfgMac.Dll decides the write. No matching line
									// keeps this default, and the last matching line overrides it.
									bool scriviSuFile = stElem.sDescr != "";
									if (existsFile)
									{
										string sRiga = "";
										using(StreamReader sr = new StreamReader(strAppBinPathName))
										{
											while((sRiga = sr.ReadLine()) != null)
											{
												if (sRiga.Trim() != "")
												{
													string[] vsDati = sRiga.Split(';');
													if (vsDati.Length > 2)
													{
														if (vsDati[1] == stElem.sDescr)
														{
															if (vsDati.Length > 3)
															{	// sono in attesa di conferma
																scriviSuFile = true;
															}
															else
															{	// l'ho notificato, non devo piu scrivere
																scriviSuFile = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if(stElem.sDescr != "")
											scriviSuFile = true;
									}
									// modifica per tenere in conto il tempo di ritardo delle manutenzioni
									DateTime dtCorrRitardo = DateTime.Now;
									// calcolo il delta di secondi e confronto con il timeout
									TimeSpan tsRit = dtCorrRitardo.Subtract(AG_dtR5C2);
									// The lighting of the button and the write both depend on this
									// same elapsed time since AG_dtR5C2.
									if (tsRit.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR5C2.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR5C2.Enabled = true;
											_Manutenzione.btnTastiManR5C2.Pulse(1);	// carico il pulsante							
										}
									}
									if (scriviSuFile)
									{
										if (tsRit.TotalSeconds > AG_dRitardoManuten)
										{
											// apertura file di configurazione macchina
											strAppBinPathName = RalneVo.ClassLibraries.TpaIni.GetDirBin();
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "Bin";
											Funzioni.AggiungeSep(ref strAppBinPathName);
											strAppBinPathName += "CfgMac.Dll";
											StreamWriter sw = File.AppendText(strAppBinPathName);
											// The written line has three fields, so the next scan
											// for this sDescr returns false and stops a second
											// append.
											sw.WriteLine(DateTime.Now.ToString() + ";" + stElem.sDescr + ";");  
											sw.Close();
											this.Refresh();
										}
									}  
									// fine modifica manutenzioni
									AG_bManutenzione = true;
									break;
								}
								else
								{
									if (val == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR5C2.ForeColor = System.Drawing.SystemColors.ControlText;
										_Manutenzione.btnTastiManR5C2.Enabled = false;
										_Manutenzione.btnTastiManR5C2.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == Convert.ToInt32(stElem.sTag))
						{
							// This is the same warning as in the other keys, shown once for each
							// low-level matching device on each call.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(6003), ((SynopticPage) _devicesAndMsg.synoptics[0]).synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					index += 1;
				}
			}
			catch (Exception ex)
			{
				//Guarda se ci sono errori nel programma e se ci sono..
				//copia la stringa di errore in un messaggio :)
				//E mette un bel BeamBoard davanti :))))
				if (this.toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)this._devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + ex.Message, 5);
				}

				// The log entry uses this method's name. All six handlers pass the same level,
				// flags and AG_sLingua.
				this.Funzioni.ScriveDebug("btnTastiManR5C2_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, this.AG_sLingua, false);
			}
		}

		#endregion
	}
}
