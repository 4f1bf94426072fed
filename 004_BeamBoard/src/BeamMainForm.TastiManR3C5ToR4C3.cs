/*
 * Six handlers, one for each maintenance-mask button from R3C5 to R4C3, turn the state of a
 * synoptic device into the look of that button and into a log line. Each handler finds its entry
 * in AG_aManutenzione by button name and stops unless TestIpc succeeds. It then scans the devices
 * of the first synoptic page for a notifiable device whose MatrixLine equals the entry's numeric
 * sTag. A value of "1" lights and pulses the button once AG_dRitardoManuten seconds have passed
 * since that button's own AG_dt timestamp, may append "time;description;" to CfgMac.Dll and sets
 * AG_bManutenzione. Any other value greys the button and stops its pulse. Exceptions are logged
 * with ScriveDebug and can also be passed to SettaErrSys.
 */
namespace BeamBoard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data.Odbc;
	using System.IO;
	using DevComponents.DotNetBar;
	using Microsoft.Win32;
	using System.Linq;
	using System.Security.Principal;


	/// <summary>Form di base dell'Applicazione</summary>
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		/// <summary>Gestione dei tasti della maschera di Manutenzione</summary>
		public void btnTastiManR3C5_Pagina_Click()
		{
			// Exceptions raised in the body, such as a non-numeric sTag in Convert.ToInt32 or a
			// failed file read or write, are handled by the catch below instead of reaching the
			// caller.
			try
			{
				bool bFind = false;
				// This is only a default. The loop overwrites it with each entry and breaks on a
				// match, so from then on stManut holds this button's entry.
				stManutenzione stManut = new stManutenzione();
				// Without a maintenance table there is no description or tag to work with, so
				// nothing is done.
				if (AG_aManutenzione == null) return;
				else
				{
					for (int i = 0; i < AG_aManutenzione.Count; i++)
					{
						stManut = (stManutenzione)AG_aManutenzione[i];
						// The name must match exactly. If the table holds duplicates, the first
						// matching entry is used.
						if (stManut.sNomeTasto == "btnTastiManR3C5")
						{
							bFind = true;
							break;
						}
					}
					// Without a match, stManut would hold the last entry scanned, which belongs to
					// another button, so the method stops here.
					if (!bFind) return;
				}
				// No device is read and no button is changed unless TestIpc reports success.
				if (!(TestIpc()))
				{
					return;
				}
				SynopticPage synPag;
				// Only the first synoptic page is scanned. If the list is empty, the index throws
				// and the catch handles it.
				synPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in synPag.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device stDevice = dev.Device;
					// Devices that are not notifiable are passed over with no effect and no
					// warning.
					if ((stDevice.Notificable))
					{
						// A device drives the button only when the current password level reaches
						// its PassLevel. A device on the same line with a higher PassLevel goes to
						// the warning branch instead.
						if ((synPag.synoptic.PasswordLevel >= stDevice.PassLevel))
						{
							if (stDevice.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
							Double valore;
							// Only the exact text "1" counts as active. "0", "1.0", "True" or any
							// other text is treated as 0.
							if (dev.Value.ToString() == "1") valore = 1;
							else valore = 0;
							if (valore == 1)
							{
								bool bExistCfgFile = false;
								//'Verifica l'esistenza del file di configurazione
								string sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
								// The CfgMac.Dll path is built from the GetDirBin folder and
								// "Bin", with AggiungeSep applied before each appended segment.
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "Bin";
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "CfgMac.Dll";
								if (File.Exists(sPathCfgMac))
								{
									bExistCfgFile = true;
								}
								// A non-empty description starts out as loggable. The file scan
								// below can overturn this.
								bool bExistInFile = stManut.sDescr != "";
								if (bExistCfgFile)
								{
									// se il file esiste verifica la presenza di questo stato
									string line = "";
									// The using block disposes the reader, which releases the file
									// before File.AppendText reopens it further down.
									using (StreamReader sr = new StreamReader(sPathCfgMac))
									{
										while ((line = sr.ReadLine()) != null)
										{
											// Blank lines are skipped before splitting. Lines with
											// fewer than three fields never change the flag.
											if (line.Trim() != "")
											{
												string[] sCampi = line.Split(';');
												if (sCampi.Length > 2)
												{
													// Every line whose second field equals the
													// description updates the flag, so the last such
													// line in the file decides.
													if (sCampi[1] == stManut.sDescr)
													{
														// A line this method writes, "time;descr;", splits
														// into three fields with the last one empty, so it
														// sets the flag to false (as long as the time text
														// holds no semicolon). After one append the same
														// description is not logged again until a line with
														// four or more fields for it follows.
														if (sCampi.Length > 3)
														{
															bExistInFile = true;
														}
														else
														{
															bExistInFile = false;
														}
													}
												}
											}
										}
									}
								}
								else
								{
									//se non esiste il file, verifica se la descrizione è vuota
									if (stManut.sDescr != "")
									{
										bExistInFile = true;
									}
								}

								// Elapsed time is measured from AG_dtR3C5, this button's own
								// timestamp. The same value decides both the button refresh and
								// the log entry below.
								DateTime _Adesso = DateTime.Now;
								TimeSpan difTime = _Adesso.Subtract(AG_dtR3C5);
								// The elapsed time must be strictly greater than the delay. For
								// example, with AG_dRitardoManuten at 5, 5.0 s leaves the button
								// untouched and 5.1 s lights it.
								if (difTime.TotalSeconds > AG_dRitardoManuten)
								{
									// If the maintenance form is not created or not yet loaded,
									// the button is left alone, but the log and AG_bManutenzione
									// are still updated.
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR3C5.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR3C5.Enabled = true;
											// The active look has three parts: black text, enabled
											// state and Pulse(1). The inactive branch below undoes
											// all three.
											_Manutenzione.btnTastiManR3C5.Pulse(1);
										}
									}
								}
								// A line is appended only when the description is loggable and the
								// delay has passed, so within the delay nothing is written even
								// when the flag is true.
								if (bExistInFile)
								{
									if (difTime.TotalSeconds > AG_dRitardoManuten)
									{
										// The path is rebuilt here in the same way as above.
										sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "Bin";
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "CfgMac.Dll";
										// File.AppendText creates the file if it is missing, so
										// the first logged active state creates CfgMac.Dll.
										StreamWriter wr = File.AppendText(sPathCfgMac);
										// The time is written in the current culture's default
										// format, followed by the description and a trailing
										// semicolon, which gives three fields when the line is
										// read back.
										wr.WriteLine("" + DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
										wr.Close();
										// The main form is repainted after a log line has been
										// written.
										this.Refresh();
									}
								}
								// This flag is set whenever an active matching device is found,
								// even if the delay stopped both the button update and the log
								// entry.
								AG_bManutenzione = true;
								// Only the first visible, notifiable device on the matching line
								// is handled. Both branches end the scan.
								break;
							}
							else
							{
								// valore is 0 here, because only 0 and 1 are ever assigned to it.
								if (valore == 0)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											// The inactive state is applied at once, with no delay
											// check, no log entry and no change to
											// AG_bManutenzione.
											_Manutenzione.btnTastiManR3C5.ForeColor = System.Drawing.SystemColors.ControlText;
											_Manutenzione.btnTastiManR3C5.Enabled = false;
											_Manutenzione.btnTastiManR3C5.StopPulse();
										}
									}
								}
								break;
							}
						}
						else if (stDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
						{
							// The warning appears for each notifiable device on this line that the
							// password level cannot reach. The scan continues, so several such
							// devices give several message boxes.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, synPag.synoptic.synLang.GetMessage(6003), synPag.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						}
					}

				}
			}
			catch (System.Exception e)
			{
				// SettaErrSys is called only when the status label is blank and the first module
				// of the first page in synPageList has no errors, so an existing message stays in
				// place.
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + e.Message, 5);
					}
				}
				// A debug record with the message and stack trace, under this method's name, is
				// written for every caught exception.
				Funzioni.ScriveDebug("btnTastiManR3C5_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>Gestione dei tasti della maschera di Manutenzione</summary>
		public void btnTastiManR3C6_Pagina_Click()
		{
			try
			{
				// The steps are the same as in the R3C5 handler, but keyed on "btnTastiManR3C6",
				// timed from AG_dtR3C6 and driving _Manutenzione.btnTastiManR3C6.
				bool bFind = false;
				stManutenzione stManut = new stManutenzione();
				if (AG_aManutenzione == null) return;
				else
				{
					for (int i = 0; i < AG_aManutenzione.Count; i++)
					{
						stManut = (stManutenzione)AG_aManutenzione[i];
						if (stManut.sNomeTasto == "btnTastiManR3C6")
						{
							bFind = true;
							break;
						}
					}
					// If no entry is named "btnTastiManR3C6", the handler returns before TestIpc
					// is called.
					if (!bFind) return;
				}
				if (!(TestIpc()))
				{
					return;
				}
				SynopticPage synPag;
				synPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in synPag.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device stDevice = dev.Device;
					if ((stDevice.Notificable))
					{
						if ((synPag.synoptic.PasswordLevel >= stDevice.PassLevel))
						{
							// Devices on other matrix lines are skipped. A device on this line
							// that the password level cannot reach gets the warning instead.
							if (stDevice.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
							Double valore;
							if (dev.Value.ToString() == "1") valore = 1;
							else valore = 0;
							if (valore == 1)
							{
								bool bExistCfgFile = false;
								//'Verifica l'esistenza del file di configurazione
								string sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "Bin";
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "CfgMac.Dll";
								if (File.Exists(sPathCfgMac))
								{
									bExistCfgFile = true;
								}

								// For example, a description "Oil" starts as true. A file line
								// "t;Oil;" turns it false, and a later line "t;Oil;a;b" turns it
								// back to true.
								bool bExistInFile = stManut.sDescr != "";
								if (bExistCfgFile)
								{
									// se il file esiste verifica la presenza di questo stato
									string line = "";
									using (StreamReader sr = new StreamReader(sPathCfgMac))
									{
										while ((line = sr.ReadLine()) != null)
										{
											if (line.Trim() != "")
											{
												string[] sCampi = line.Split(';');
												if (sCampi.Length > 2)
												{
													if (sCampi[1] == stManut.sDescr)
													{
														if (sCampi.Length > 3)
														{
															bExistInFile = true;
														}
														else
														{
															bExistInFile = false;
														}
													}
												}
											}
										}
									}
								}
								else
								{
									//se non esiste il file, verifica se la descrizione è vuota
									if (stManut.sDescr != "")
									{
										bExistInFile = true;
									}
								}
								DateTime _Adesso = DateTime.Now;
								// The result depends on when AG_dtR3C6 was last set. The method
								// reads it but does not assign it.
								TimeSpan difTime = _Adesso.Subtract(AG_dtR3C6);


								if (difTime.TotalSeconds > AG_dRitardoManuten)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR3C6.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR3C6.Enabled = true;
											_Manutenzione.btnTastiManR3C6.Pulse(1);
										}
									}
								}
								// Both the log entry and the pulse need the same elapsed delay,
								// but only the log entry also needs bExistInFile.
								if (bExistInFile)
								{
									if (difTime.TotalSeconds > AG_dRitardoManuten)
									{
										sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "Bin";
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "CfgMac.Dll";
										StreamWriter wr = File.AppendText(sPathCfgMac);
										// For a description "Oil", the appended line is the
										// timestamp followed by ";Oil;".
										wr.WriteLine("" + DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
										wr.Close();
										this.Refresh();
									}
								}
								AG_bManutenzione = true;
								break;
							}
							else
							{
								if (valore == 0)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR3C6.ForeColor = System.Drawing.SystemColors.ControlText;
											_Manutenzione.btnTastiManR3C6.Enabled = false;
											_Manutenzione.btnTastiManR3C6.StopPulse();
										}
									}
								}
								// After the first device on this line, the scan ends whether that
								// device was active or not.
								break;
							}
						}
						else if (stDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, synPag.synoptic.synLang.GetMessage(6003), synPag.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						}
					}

				}
			}
			catch (System.Exception e)
			{
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + e.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiManR3C6_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>Gestione dei tasti della maschera di Manutenzione</summary>
		public void btnTastiManR3C7_Pagina_Click()
		{
			try
			{
				// The steps are the same as in the R3C5 handler, for "btnTastiManR3C7", using
				// AG_dtR3C7 and the matching button on _Manutenzione.
				bool bFind = false;
				stManutenzione stManut = new stManutenzione();
				if (AG_aManutenzione == null) return;
				else
				{
					for (int i = 0; i < AG_aManutenzione.Count; i++)
					{
						stManut = (stManutenzione)AG_aManutenzione[i];
						if (stManut.sNomeTasto == "btnTastiManR3C7")
						{
							bFind = true;
							break;
						}
					}
					if (!bFind) return;
				}
				if (!(TestIpc()))
				{
					return;
				}
				SynopticPage synPag;
				synPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in synPag.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device stDevice = dev.Device;
					if ((stDevice.Notificable))
					{
						if ((synPag.synoptic.PasswordLevel >= stDevice.PassLevel))
						{
							// sTag is converted once per device that passes the first two checks,
							// so a bad tag throws on the first such device.
							if (stDevice.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
							Double valore;
							if (dev.Value.ToString() == "1") valore = 1;
							else valore = 0;
							if (valore == 1)
							{
								bool bExistCfgFile = false;
								//'Verifica l'esistenza del file di configurazione
								string sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "Bin";
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "CfgMac.Dll";
								if (File.Exists(sPathCfgMac))
								{
									bExistCfgFile = true;
								}

								// An empty sDescr starts false. It can turn true only if a file
								// line has an empty second field and at least four fields.
								bool bExistInFile = stManut.sDescr != "";
								if (bExistCfgFile)
								{
									// se il file esiste verifica la presenza di questo stato
									string line = "";
									using (StreamReader sr = new StreamReader(sPathCfgMac))
									{
										while ((line = sr.ReadLine()) != null)
										{

											if (line.Trim() != "")
											{
												string[] sCampi = line.Split(';');
												if (sCampi.Length > 2)
												{
													if (sCampi[1] == stManut.sDescr)
													{
														if (sCampi.Length > 3)
														{
															bExistInFile = true;
														}
														else
														{
															bExistInFile = false;
														}
													}
												}
											}
										}
									}
								}
								else
								{
									//se non esiste il file, verifica se la descrizione è vuota
									if (stManut.sDescr != "")
									{
										bExistInFile = true;
									}
								}
								DateTime _Adesso = DateTime.Now;
								// A negative difference, from a timestamp later than now, can
								// never exceed the delay, so it leaves both the button and the log
								// unchanged.
								TimeSpan difTime = _Adesso.Subtract(AG_dtR3C7);
								if (difTime.TotalSeconds > AG_dRitardoManuten)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR3C7.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR3C7.Enabled = true;
											_Manutenzione.btnTastiManR3C7.Pulse(1);
										}
									}
								}
								if (bExistInFile)
								{
									if (difTime.TotalSeconds > AG_dRitardoManuten)
									{
										sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "Bin";
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "CfgMac.Dll";
										StreamWriter wr = File.AppendText(sPathCfgMac);
										wr.WriteLine("" + DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
										wr.Close();
										this.Refresh();
									}
								}
								// The flag is set before break, so it is set even when neither the
								// button nor the file was touched.
								AG_bManutenzione = true;
								break;
							}
							else
							{
								if (valore == 0)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR3C7.ForeColor = System.Drawing.SystemColors.ControlText;
											_Manutenzione.btnTastiManR3C7.Enabled = false;
											_Manutenzione.btnTastiManR3C7.StopPulse();
										}
									}
								}
								break;
							}
						}
						else if (stDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
						{
							// The message text is GetMessage(6003) and the caption is
							// GetMessage(0), both from the page's language object.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, synPag.synoptic.synLang.GetMessage(6003), synPag.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + e.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiManR3C7_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>Gestione dei tasti della maschera di Manutenzione</summary>
		public void btnTastiManR4C1_Pagina_Click()
		{
			try
			{
				// The steps are the same as in the R3C5 handler, for "btnTastiManR4C1", timed from
				// AG_dtR4C1.
				bool bFind = false;
				stManutenzione stManut = new stManutenzione();
				if (AG_aManutenzione == null) return;
				else
				{
					for (int i = 0; i < AG_aManutenzione.Count; i++)
					{
						stManut = (stManutenzione)AG_aManutenzione[i];
						if (stManut.sNomeTasto == "btnTastiManR4C1")
						{
							bFind = true;
							break;
						}
					}
					if (!bFind) return;
				}
				if (!(TestIpc()))
				{
					return;
				}
				SynopticPage synPag;
				synPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in synPag.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device stDevice = dev.Device;
					if ((stDevice.Notificable))
					{
						if ((synPag.synoptic.PasswordLevel >= stDevice.PassLevel))
						{
							// Only devices whose MatrixLine equals this entry's parsed sTag go on
							// to the value test.
							if (stDevice.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
							Double valore;
							if (dev.Value.ToString() == "1") valore = 1;
							else valore = 0;
							if (valore == 1)
							{
								bool bExistCfgFile = false;
								//'Verifica l'esistenza del file di configurazione
								string sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "Bin";
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "CfgMac.Dll";
								if (File.Exists(sPathCfgMac))
								{
									bExistCfgFile = true;
								}

								bool bExistInFile = stManut.sDescr != "";
								if (bExistCfgFile)
								{
									// se il file esiste verifica la presenza di questo stato
									string line = "";
									using (StreamReader sr = new StreamReader(sPathCfgMac))
									{
										while ((line = sr.ReadLine()) != null)
										{
											if (line.Trim() != "")
											{
												string[] sCampi = line.Split(';');
												if (sCampi.Length > 2)
												{
													// sDescr is compared case-sensitively and without
													// trimming, so " Oil" and "oil" do not match "Oil".
													if (sCampi[1] == stManut.sDescr)
													{
														if (sCampi.Length > 3)
														{
															bExistInFile = true;
														}
														else
														{
															bExistInFile = false;
														}
													}
												}
											}
										}
									}
								}
								else
								{
									//se non esiste il file, verifica se la descrizione è vuota
									if (stManut.sDescr != "")
									{
										bExistInFile = true;
									}
								}

								DateTime _Adesso = DateTime.Now;
								// The delay is measured from AG_dtR4C1, which is separate from the
								// other buttons' timestamps.
								TimeSpan difTime = _Adesso.Subtract(AG_dtR4C1);
								if (difTime.TotalSeconds > AG_dRitardoManuten)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C1.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR4C1.Enabled = true;
											_Manutenzione.btnTastiManR4C1.Pulse(1);
										}
									}
								}
								if (bExistInFile)
								{
									if (difTime.TotalSeconds > AG_dRitardoManuten)
									{
										sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "Bin";
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "CfgMac.Dll";
										// The description is written unchanged, so a semicolon
										// inside it would add fields to the line and change how
										// later scans read it.
										StreamWriter wr = File.AppendText(sPathCfgMac);
										wr.WriteLine("" + DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
										wr.Close();
										this.Refresh();
									}
								}
								
								AG_bManutenzione = true;
								break;
							}
							else
							{
								if (valore == 0)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C1.ForeColor = System.Drawing.SystemColors.ControlText;
											_Manutenzione.btnTastiManR4C1.Enabled = false;
											_Manutenzione.btnTastiManR4C1.StopPulse();
										}
									}
								}
								// An inactive device resets _Manutenzione.btnTastiManR4C1 only
								// when the maintenance form is loaded, and the scan then ends.
								break;
							}
						}
						else if (stDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, synPag.synoptic.synLang.GetMessage(6003), synPag.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						}
					}

				}
			}
			catch (System.Exception e)
			{
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + e.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiManR4C1_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>Gestione dei tasti della maschera di Manutenzione</summary>
		public void btnTastiManR4C2_Pagina_Click()
		{
			try
			{
				// The steps are the same as in the R3C5 handler, for "btnTastiManR4C2", timed from
				// AG_dtR4C2.
				bool bFind = false;
				stManutenzione stManut = new stManutenzione();
				if (AG_aManutenzione == null) return;
				else
				{
					for (int i = 0; i < AG_aManutenzione.Count; i++)
					{
						stManut = (stManutenzione)AG_aManutenzione[i];
						if (stManut.sNomeTasto == "btnTastiManR4C2")
						{
							bFind = true;
							break;
						}
					}
					if (!bFind) return;
				}
				if (!(TestIpc()))
				{
					return;
				}
				SynopticPage synPag;
				synPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in synPag.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device stDevice = dev.Device;
					if ((stDevice.Notificable))
					{
						if ((synPag.synoptic.PasswordLevel >= stDevice.PassLevel))
						{
							if (stDevice.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
							Double valore;
							if (dev.Value.ToString() == "1") valore = 1;
							else valore = 0;
							if (valore == 1)
							{
								bool bExistCfgFile = false;
								//'Verifica l'esistenza del file di configurazione
								string sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "Bin";
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "CfgMac.Dll";
								if (File.Exists(sPathCfgMac))
								{
									bExistCfgFile = true;
								}

								// The file scan only overrides this flag when a line's second
								// field matches the description. Otherwise this starting value
								// stands.
								bool bExistInFile = stManut.sDescr != "";
								if (bExistCfgFile)
								{
									// se il file esiste verifica la presenza di questo stato
									string line = "";
									using (StreamReader sr = new StreamReader(sPathCfgMac))
									{
										while ((line = sr.ReadLine()) != null)
										{
											if (line.Trim() != "")
											{
												string[] sCampi = line.Split(';');
												if (sCampi.Length > 2)
												{
													if (sCampi[1] == stManut.sDescr)
													{
														if (sCampi.Length > 3)
														{
															bExistInFile = true;
														}
														else
														{
															bExistInFile = false;
														}
													}
												}
											}
										}
									}
								}
								else
								{
									//se non esiste il file, verifica se la descrizione è vuota
									if (stManut.sDescr != "")
									{
										bExistInFile = true;
									}
								}
								DateTime _Adesso = DateTime.Now;
								// AG_dtR4C2 is the reference point for the elapsed time that both
								// delay checks below use.
								TimeSpan difTime = _Adesso.Subtract(AG_dtR4C2);
								if (difTime.TotalSeconds > AG_dRitardoManuten)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C2.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR4C2.Enabled = true;
											_Manutenzione.btnTastiManR4C2.Pulse(1);
										}
									}
								}
								if (bExistInFile)
								{
									
									// The delay is checked again here, so a loggable state is
									// written only after more than AG_dRitardoManuten seconds.
									if (difTime.TotalSeconds > AG_dRitardoManuten)
									{
										sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "Bin";
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "CfgMac.Dll";
										StreamWriter wr = File.AppendText(sPathCfgMac);
										wr.WriteLine("" + DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
										wr.Close();
										this.Refresh();
									}
								}
								
								AG_bManutenzione = true;
								break;
							}
							else
							{
								if (valore == 0)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C2.ForeColor = System.Drawing.SystemColors.ControlText;
											_Manutenzione.btnTastiManR4C2.Enabled = false;
											// The pulse on _Manutenzione.btnTastiManR4C2 is
											// stopped, and the button is disabled with ControlText
											// colour.
											_Manutenzione.btnTastiManR4C2.StopPulse();
										}
									}
								}
								break;
							}
						}
						else if (stDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
						{
							System.Windows.Forms.MessageBox.Show(this.ParentForm, synPag.synoptic.synLang.GetMessage(6003), synPag.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + e.Message, 5);
					}
				}
				Funzioni.ScriveDebug("btnTastiManR4C2_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>Gestione dei tasti della maschera di Manutenzione</summary>
		public void btnTastiManR4C3_Pagina_Click()
		{
			try
			{
				// The steps are the same as in the R3C5 handler, for "btnTastiManR4C3", timed from
				// AG_dtR4C3.
				bool bFind = false;
				stManutenzione stManut = new stManutenzione();
				if (AG_aManutenzione == null) return;
				else
				{
					for (int i = 0; i < AG_aManutenzione.Count; i++)
					{
						stManut = (stManutenzione)AG_aManutenzione[i];
						if (stManut.sNomeTasto == "btnTastiManR4C3")
						{
							bFind = true;
							break;
						}
					}
					if (!bFind) return;
				}
				if (!(TestIpc()))
				{
					return;
				}
				SynopticPage synPag;
				synPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct dev in synPag.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device stDevice = dev.Device;
					if ((stDevice.Notificable))
					{
						if ((synPag.synoptic.PasswordLevel >= stDevice.PassLevel))
						{
							if (stDevice.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
							Double valore;
							if (dev.Value.ToString() == "1") valore = 1;
							else valore = 0;
							if (valore == 1)
							{
								bool bExistCfgFile = false;
								//'Verifica l'esistenza del file di configurazione
								string sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "Bin";
								Funzioni.AggiungeSep(ref sPathCfgMac);
								sPathCfgMac += "CfgMac.Dll";
								if (File.Exists(sPathCfgMac))
								{
									bExistCfgFile = true;
								}

								// This flag is recomputed on every call from the description and
								// the current contents of CfgMac.Dll.
								bool bExistInFile = stManut.sDescr != "";
								if (bExistCfgFile)
								{
									// se il file esiste verifica la presenza di questo stato
									string line = "";
									using (StreamReader sr = new StreamReader(sPathCfgMac))
									{
										while ((line = sr.ReadLine()) != null)
										{
											if (line.Trim() != "")
											{
												string[] sCampi = line.Split(';');
												if (sCampi.Length > 2)
												{
													if (sCampi[1] == stManut.sDescr)
													{
														if (sCampi.Length > 3)
														{
															bExistInFile = true;
														}
														else
														{
															bExistInFile = false;
														}
													}
												}
											}
										}
									}
								}
								else
								{
									//se non esiste il file, verifica se la descrizione è vuota
									if (stManut.sDescr != "")
									{
										bExistInFile = true;
									}
								}


								DateTime _Adesso = DateTime.Now;
								// Elapsed time runs from AG_dtR4C3 to now, in seconds, for both
								// checks below.
								TimeSpan difTime = _Adesso.Subtract(AG_dtR4C3);
								if (difTime.TotalSeconds > AG_dRitardoManuten)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C3.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR4C3.Enabled = true;
											_Manutenzione.btnTastiManR4C3.Pulse(1);
										}
									}
								}
								if (bExistInFile)
								{
									if (difTime.TotalSeconds > AG_dRitardoManuten)
									{
										sPathCfgMac = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "Bin";
										Funzioni.AggiungeSep(ref sPathCfgMac);
										sPathCfgMac += "CfgMac.Dll";
										StreamWriter wr = File.AppendText(sPathCfgMac);
										wr.WriteLine("" + DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
										wr.Close();
										// The form is repainted only after a line has been
										// appended, not after the button update alone.
										this.Refresh();
									}
								}
								
								AG_bManutenzione = true;
								break;
							}
							else
							{
								if (valore == 0)
								{
									if (_Manutenzione != null)
									{
										if (_Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR4C3.ForeColor = System.Drawing.SystemColors.ControlText;
											_Manutenzione.btnTastiManR4C3.Enabled = false;
											_Manutenzione.btnTastiManR4C3.StopPulse();
										}
									}
								}
								break;
							}
						}
						else if (stDevice.MatrixLine == Convert.ToInt32(stManut.sTag))
						{
							// The password level blocks this device, so only the warning appears
							// and the button keeps its current look.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, synPag.synoptic.synLang.GetMessage(6003), synPag.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				if (toolStripStatusLabel1.Text.Trim() == "")
				{
					if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
					{
						SettaErrSys("BeamBoard: " + e.Message, 5);
					}
				}
				// The record is written under "btnTastiManR4C3_Pagina_Click" with the language in
				// AG_sLingua.
				Funzioni.ScriveDebug("btnTastiManR4C3_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}
	}
}
