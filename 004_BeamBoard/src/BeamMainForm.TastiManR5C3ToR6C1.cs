/*
 * Six maintenance-button handlers on the main form share one body. They differ only in the key
 * they look up, the timestamp field they compare against and the _Manutenzione button they drive.
 * Each handler finds its entry in AG_aManutenzione by button name, checks TestIpc, then scans the
 * devices of the first synoptic page for one whose MatrixLine equals the entry's numeric sTag. A
 * device value of "1" arms the button once AG_dRitardoManuten seconds have passed and may append a
 * "time;description;" line to the CfgMac.Dll file under Bin; any other value disarms it. Every
 * exception is logged through Funzioni.ScriveDebug, and shown through SettaErrSys only when no
 * other error is displayed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RalneVo.DBConf.v2;
using System.Diagnostics;
using Tao.OpenGl;
using Tao.Platform.Windows;
using System.IO;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		/// <summary>
		/// Updates the R5C3 maintenance button from the live value of its device and may record the
		/// event in CfgMac.Dll. It returns with no effect when AG_aManutenzione is null, has no
		/// entry whose sNomeTasto is "btnTastiManR5C3", or TestIpc returns false.
		/// </summary>
		public void btnTastiManR5C3_Pagina_Click()
		{
			int i;
			int dIndex;
			bool bTrovato = false;
			stManutenzione stManuten;
			string sDirTemp;
			StreamReader srLeggo;
			string sAppoggio;

			try
			{
				// With no list there is nothing to match, so the handler exits before touching the
				// synoptic, the button or the file.
				if (AG_aManutenzione == null)
				{
					return;
				}	
				// This assignment only gives stManuten a value; the loop overwrites it and breaks
				// on the first entry whose sNomeTasto equals the key. Without a match bTrovato
				// stays false and the handler returns below.
				stManuten = new stManutenzione();
				for (i = 0; i < AG_aManutenzione.Count; i++)
				{
					stManuten = (stManutenzione)AG_aManutenzione[i];
					if (stManuten.sNomeTasto == "btnTastiManR5C3")
					{
						bTrovato = true;
						break;
					}
				}
				if (!bTrovato)
				{
					return;
				}
				
				dIndex = 0;

				// A false TestIpc ends the handler with no button change and no file write.
				if(!TestIpc()) return;

				// Only the first element of synoptics is scanned. If that element is not a
				// SynopticPage, the cast throws and the catch below logs it.
				SynopticPage syPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in syPag.digitalSynoptic1.synoptDevices)
				{
					Device d = s.Device;
					// Devices that are not Notificable are skipped entirely, even when their
					// MatrixLine matches.
					if (d.Notificable)
					{
						// The matrix-line test sits inside the password test, so an operator below
						// the device's PassLevel never reaches the button update and gets the
						// warning branch instead.
						if (syPag.synoptic.PasswordLevel >= d.PassLevel)
						{
							// sTag is parsed once per notifiable device. A non-numeric tag throws
							// FormatException and ends the handler in the catch.
							if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
							{
								double dValore;
								// The value is compared as text, so only the exact string "1"
								// counts as active; every other value maps to 0.
								if (s.Value.ToString() == "1")
									dValore = 1;
								else
									dValore = 0;
								if (dValore == 1)
								{
									// The file path is built from GetDirBin, with "Bin" and then
									// "CfgMac.Dll" appended, each after a Funzioni.AggiungeSep
									// call on the running string.
									bool bFileExist = false;
									sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "Bin";
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "CfgMac.Dll";
									if (System.IO.File.Exists(sDirTemp))
									{
										bFileExist = true;
									}
									// bScrivi starts true whenever there is a description. If the
									// file exists, each nonblank line with more than two
									// ';'-separated fields whose second field equals sDescr
									// overrides it, and the last such line wins. Example:
									// "t;Filter;" splits into three fields and sets it false;
									// "t;Filter;x;" splits into four and sets it true.
									bool bScrivi = stManuten.sDescr != "";
									if (bFileExist)
									{
										sAppoggio = "";
										// The using block disposes the reader before AppendText
										// reopens the same file further down.
										using(srLeggo = new StreamReader(sDirTemp))
										{
											while ((sAppoggio = srLeggo.ReadLine()) != null)
											{
												if (sAppoggio.Trim() != "")
												{
													String[] sCampi = sAppoggio.Split(';');
													if (sCampi.Length > 2)
													{
														if (sCampi[1] == stManuten.sDescr)
														{
															if (sCampi.Length > 3)
															{
																bScrivi = true;
															}
															else
															{
																bScrivi = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										// When the file is missing, the non-empty description
										// alone decides; File.AppendText below creates the file.
										if (stManuten.sDescr != "")
										{
											bScrivi = true;
										}
									}
									// Elapsed time is measured from AG_dtR5C3, which this handler
									// reads but never updates. Example: with AG_dRitardoManuten at
									// 30 and AG_dtR5C3 ten seconds ago, 10 > 30 is false, so
									// nothing is armed or written, yet AG_bManutenzione is still
									// set. At 45 seconds both steps run.
									DateTime dtNow = DateTime.Now;
									TimeSpan tsTrascorso = dtNow.Subtract(AG_dtR5C3);
									if (tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										// The button is touched only while the maintenance form
										// exists and reports itself loaded; the write and the flag
										// below do not depend on it.
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR5C3.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR5C3.Enabled = true;
											_Manutenzione.btnTastiManR5C3.Pulse(1);
										}
									}
									// Both the delay and bScrivi must hold. The appended line is
									// the current time, ';', the description and a trailing ';'.
									// Read back, it gives exactly three fields, which blocks the
									// next write for the same description. Refresh then redraws
									// the form.
									if (bScrivi && tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "Bin";
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "CfgMac.Dll";
										StreamWriter swTemp = System.IO.File.AppendText(sDirTemp);
										swTemp.WriteLine(DateTime.Now.ToString() + ";" + stManuten.sDescr + ";");
										swTemp.Close();
										Refresh();
									}
									// Setting the flag and breaking means the first matching
									// device decides; later devices on the same matrix line are
									// not examined.
									AG_bManutenzione = true;
									break;
								}
								else if (dValore == 0)
								{
									// A value other than "1" resets the button's text colour,
									// disables it and stops its pulse. This happens with no delay
									// check and no file access.
									if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR5C3.ForeColor = SystemColors.ControlText;
										_Manutenzione.btnTastiManR5C3.Enabled = false;
										_Manutenzione.btnTastiManR5C3.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
						{
							MessageBox.Show(ParentForm, syPag.synoptic.synLang.GetMessage(6003),
								syPag.synoptic.synLang.GetMessage(0), 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					dIndex++;
				}
			}
			catch (Exception ex)
			{
				// The exception reaches the status bar only when the label is empty and modHash[0]
				// of the first page in synPageList has no errors, so an existing message is not
				// overwritten. ScriveDebug records it in every case, with message and stack trace.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys(("BeamBoard: " + ex.Message), 5);
				}
				Funzioni.ScriveDebug("btnTastiManR5C3_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(),
					"", "", 0, AG_sLingua, false);
			}
		}

		/// <summary>
		/// Same flow as the R5C3 handler, keyed on "btnTastiManR5C4", timed against AG_dtR5C4 and
		/// driving _Manutenzione.btnTastiManR5C4. The six handlers only stay consistent if an edit
		/// is copied to all of them.
		/// </summary>
		public void btnTastiManR5C4_Pagina_Click()
		{
			int i;
			int dIndex;
			bool bTrovato = false;
			stManutenzione stManuten;
			string sDirTemp;
			StreamReader srLeggo;
			string sAppoggio;

			try
			{
				if (AG_aManutenzione == null)
				{
					return;
				}	
				stManuten = new stManutenzione();
				for (i = 0; i < AG_aManutenzione.Count; i++)
				{
					stManuten = (stManutenzione)AG_aManutenzione[i];
					if (stManuten.sNomeTasto == "btnTastiManR5C4")
					{
						bTrovato = true;
						break;
					}
				}
				
				// An entry list that lacks "btnTastiManR5C4" makes this button inert without any
				// message.
				if (!bTrovato)
				{
					return;
				}
				
				dIndex = 0;

				if(!TestIpc()) return;

				SynopticPage syPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in syPag.digitalSynoptic1.synoptDevices)
				{
					Device d = s.Device;
					if (d.Notificable)
					{
						if (syPag.synoptic.PasswordLevel >= d.PassLevel)
						{
							// If the entry's sTag is "12", only devices with MatrixLine 12 are
							// handled. " 12" still parses, because Convert.ToInt32 allows
							// surrounding white space, but "R12" throws.
							if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
							{
								double dValore;
								if (s.Value.ToString() == "1")
									dValore = 1;
								else
									dValore = 0;
								if (dValore == 1)
								{
									bool bFileExist = false;
									sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "Bin";
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "CfgMac.Dll";
									if (System.IO.File.Exists(sDirTemp))
									{
										bFileExist = true;
									}
									// Example: with lines "t1;Pump;" then "t2;Pump;note;", the
									// later four-field line leaves bScrivi true and another entry
									// is appended. In the reverse order, the final three-field
									// line makes it false.
									bool bScrivi = stManuten.sDescr != "";
									if (bFileExist)
									{
										sAppoggio = "";
										using(srLeggo = new StreamReader(sDirTemp))
										{
											// ReadLine returns null at end of file, ending the
											// loop. Whitespace-only lines are skipped before
											// splitting, so they never affect bScrivi.
											while ((sAppoggio = srLeggo.ReadLine()) != null)
											{
												if (sAppoggio.Trim() != "")
												{
													String[] sCampi = sAppoggio.Split(';');
													if (sCampi.Length > 2)
													{
														if (sCampi[1] == stManuten.sDescr)
														{
															if (sCampi.Length > 3)
															{
																bScrivi = true;
															}
															else
															{
																bScrivi = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if (stManuten.sDescr != "")
										{
											bScrivi = true;
										}
									}
									DateTime dtNow = DateTime.Now;
									TimeSpan tsTrascorso = dtNow.Subtract(AG_dtR5C4);
									if (tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR5C4.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR5C4.Enabled = true;
											_Manutenzione.btnTastiManR5C4.Pulse(1);
										}
									}
									// With an empty description, bScrivi starts false and stays
									// false unless a line with an empty second field and four or
									// more fields exists. The button can still be armed without
									// any write.
									if (bScrivi && tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "Bin";
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "CfgMac.Dll";
										StreamWriter swTemp = System.IO.File.AppendText(sDirTemp);
										swTemp.WriteLine(DateTime.Now.ToString() + ";" + stManuten.sDescr + ";");
										swTemp.Close();
										Refresh();
									}
									AG_bManutenzione = true;
									break;
								}
								else if (dValore == 0)
								{
									if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR5C4.ForeColor = SystemColors.ControlText;
										_Manutenzione.btnTastiManR5C4.Enabled = false;
										_Manutenzione.btnTastiManR5C4.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
						{
							// Warning path for an insufficient password level on this button's
							// matrix line; the scan continues afterwards.
							MessageBox.Show(ParentForm, syPag.synoptic.synLang.GetMessage(6003),
								syPag.synoptic.synLang.GetMessage(0), 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					dIndex++;
				}
			}
			catch (Exception ex)
			{
				// Error display rule as in the R5C3 handler; the method name passed to ScriveDebug
				// identifies this button in the log.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys(("BeamBoard: " + ex.Message), 5);
				}
				Funzioni.ScriveDebug("btnTastiManR5C4_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(),
					"", "", 0, AG_sLingua, false);
			}
		}
		/// <summary>
		/// Same flow for "btnTastiManR5C5", using AG_dtR5C5 as the reference time and
		/// _Manutenzione.btnTastiManR5C5 as the driven button.
		/// </summary>
		public void btnTastiManR5C5_Pagina_Click()
		{
			int i;
			int dIndex;
			bool bTrovato = false;
			stManutenzione stManuten;
			string sDirTemp;
			StreamReader srLeggo;
			string sAppoggio;

			try
			{
				if (AG_aManutenzione == null)
				{
					return;
				}	
				stManuten = new stManutenzione();
				for (i = 0; i < AG_aManutenzione.Count; i++)
				{
					stManuten = (stManutenzione)AG_aManutenzione[i];
					if (stManuten.sNomeTasto == "btnTastiManR5C5")
					{
						bTrovato = true;
						break;
					}
				}
				
				if (!bTrovato)
				{
					return;
				}
				
				dIndex = 0;

				if(!TestIpc()) return;

				SynopticPage syPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in syPag.digitalSynoptic1.synoptDevices)
				{
					Device d = s.Device;
					if (d.Notificable)
					{
						if (syPag.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
							{
								double dValore;
								// Value is converted with ToString, so an integer 1 or a double
								// 1.0 both give "1" and count as active. 1.5 or a boolean true
								// give other text and are treated as 0.
								if (s.Value.ToString() == "1")
									dValore = 1;
								else
									dValore = 0;
								if (dValore == 1)
								{
									bool bFileExist = false;
									sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "Bin";
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "CfgMac.Dll";
									if (System.IO.File.Exists(sDirTemp))
									{
										bFileExist = true;
									}
									bool bScrivi = stManuten.sDescr != "";
									// The file is read in full on every activation, so its size
									// directly affects how long this handler takes.
									if (bFileExist)
									{
										sAppoggio = "";
										using(srLeggo = new StreamReader(sDirTemp))
										{
											while ((sAppoggio = srLeggo.ReadLine()) != null)
											{
												if (sAppoggio.Trim() != "")
												{
													String[] sCampi = sAppoggio.Split(';');
													if (sCampi.Length > 2)
													{
														if (sCampi[1] == stManuten.sDescr)
														{
															if (sCampi.Length > 3)
															{
																bScrivi = true;
															}
															else
															{
																bScrivi = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if (stManuten.sDescr != "")
										{
											bScrivi = true;
										}
									}
									DateTime dtNow = DateTime.Now;
									// If AG_dtR5C5 lies in the future, TotalSeconds is negative,
									// so the button stays untouched and nothing is written.
									TimeSpan tsTrascorso = dtNow.Subtract(AG_dtR5C5);
									if (tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR5C5.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR5C5.Enabled = true;
											_Manutenzione.btnTastiManR5C5.Pulse(1);
										}
									}
									if (bScrivi && tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "Bin";
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "CfgMac.Dll";
										StreamWriter swTemp = System.IO.File.AppendText(sDirTemp);
										swTemp.WriteLine(DateTime.Now.ToString() + ";" + stManuten.sDescr + ";");
										swTemp.Close();
										Refresh();
									}
									// AG_bManutenzione is set even when the delay has not passed;
									// only the arming and the write depend on the delay.
									AG_bManutenzione = true;
									break;
								}
								else if (dValore == 0)
								{
									// Disarming needs no elapsed-time check, so a device returning
									// to 0 greys the button at once.
									if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR5C5.ForeColor = SystemColors.ControlText;
										_Manutenzione.btnTastiManR5C5.Enabled = false;
										_Manutenzione.btnTastiManR5C5.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
						{
							MessageBox.Show(ParentForm, syPag.synoptic.synLang.GetMessage(6003),
								syPag.synoptic.synLang.GetMessage(0), 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					dIndex++;
				}
			}
			catch (Exception ex)
			{
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys(("BeamBoard: " + ex.Message), 5);
				}
				Funzioni.ScriveDebug("btnTastiManR5C5_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(),
					"", "", 0, AG_sLingua, false);
			}
		}
		/// <summary>
		/// Same flow for "btnTastiManR5C6", timed against AG_dtR5C6 and driving
		/// _Manutenzione.btnTastiManR5C6.
		/// </summary>
		public void btnTastiManR5C6_Pagina_Click()
		{
			int i;
			int dIndex;
			bool bTrovato = false;
			stManutenzione stManuten;
			string sDirTemp;
			StreamReader srLeggo;
			string sAppoggio;

			try
			{
				if (AG_aManutenzione == null)
				{
					return;
				}	
				stManuten = new stManutenzione();
				for (i = 0; i < AG_aManutenzione.Count; i++)
				{
					stManuten = (stManutenzione)AG_aManutenzione[i];
					if (stManuten.sNomeTasto == "btnTastiManR5C6")
					{
						bTrovato = true;
						break;
					}
				}
				
				if (!bTrovato)
				{
					return;
				}
				
				dIndex = 0;

				if(!TestIpc()) return;

				SynopticPage syPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in syPag.digitalSynoptic1.synoptDevices)
				{
					Device d = s.Device;
					if (d.Notificable)
					{
						if (syPag.synoptic.PasswordLevel >= d.PassLevel)
						{
							// Only the matrix line taken from this entry's sTag matters; two
							// entries with the same tag would react to the same device.
							if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
							{
								double dValore;
								if (s.Value.ToString() == "1")
									dValore = 1;
								else
									dValore = 0;
								if (dValore == 1)
								{
									bool bFileExist = false;
									sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "Bin";
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "CfgMac.Dll";
									if (System.IO.File.Exists(sDirTemp))
									{
										bFileExist = true;
									}
									// The file check gives a write decision per description, not
									// per button, so another handler writing the same description
									// also affects this one.
									bool bScrivi = stManuten.sDescr != "";
									if (bFileExist)
									{
										sAppoggio = "";
										using(srLeggo = new StreamReader(sDirTemp))
										{
											while ((sAppoggio = srLeggo.ReadLine()) != null)
											{
												if (sAppoggio.Trim() != "")
												{
													String[] sCampi = sAppoggio.Split(';');
													if (sCampi.Length > 2)
													{
														if (sCampi[1] == stManuten.sDescr)
														{
															if (sCampi.Length > 3)
															{
																bScrivi = true;
															}
															else
															{
																bScrivi = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if (stManuten.sDescr != "")
										{
											bScrivi = true;
										}
									}
									DateTime dtNow = DateTime.Now;
									TimeSpan tsTrascorso = dtNow.Subtract(AG_dtR5C6);
									// The comparison is strictly greater, so at exactly
									// AG_dRitardoManuten seconds nothing is armed.
									if (tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR5C6.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR5C6.Enabled = true;
											_Manutenzione.btnTastiManR5C6.Pulse(1);
										}
									}
									if (bScrivi && tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "Bin";
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "CfgMac.Dll";
										// Close flushes the appended line and releases the file,
										// so the next call can open it for reading.
										StreamWriter swTemp = System.IO.File.AppendText(sDirTemp);
										swTemp.WriteLine(DateTime.Now.ToString() + ";" + stManuten.sDescr + ";");
										swTemp.Close();
										Refresh();
									}
									AG_bManutenzione = true;
									break;
								}
								else if (dValore == 0)
								{
									if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR5C6.ForeColor = SystemColors.ControlText;
										_Manutenzione.btnTastiManR5C6.Enabled = false;
										_Manutenzione.btnTastiManR5C6.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
						{
							// The warning branch repeats for each such device during one scan.
							MessageBox.Show(ParentForm, syPag.synoptic.synLang.GetMessage(6003),
								syPag.synoptic.synLang.GetMessage(0), 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					dIndex++;
				}
			}
			catch (Exception ex)
			{
				// The status-bar condition reads synPageList while the body uses synoptics; the
				// two lists are indexed separately.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys(("BeamBoard: " + ex.Message), 5);
				}
				Funzioni.ScriveDebug("btnTastiManR5C6_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(),
					"", "", 0, AG_sLingua, false);
			}
		}
		/// <summary>
		/// Same flow for "btnTastiManR5C7", timed against AG_dtR5C7 and driving
		/// _Manutenzione.btnTastiManR5C7.
		/// </summary>
		public void btnTastiManR5C7_Pagina_Click()
		{
			int i;
			int dIndex;
			bool bTrovato = false;
			stManutenzione stManuten;
			string sDirTemp;
			StreamReader srLeggo;
			string sAppoggio;

			try
			{
				if (AG_aManutenzione == null)
				{
					return;
				}	
				stManuten = new stManutenzione();
				for (i = 0; i < AG_aManutenzione.Count; i++)
				{
					stManuten = (stManutenzione)AG_aManutenzione[i];
					if (stManuten.sNomeTasto == "btnTastiManR5C7")
					{
						bTrovato = true;
						break;
					}
				}
				
				if (!bTrovato)
				{
					return;
				}
				
				dIndex = 0;

				if(!TestIpc()) return;

				SynopticPage syPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in syPag.digitalSynoptic1.synoptDevices)
				{
					Device d = s.Device;
					if (d.Notificable)
					{
						if (syPag.synoptic.PasswordLevel >= d.PassLevel)
						{
							// Devices on other matrix lines fall through to the next iteration
							// without any effect.
							if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
							{
								double dValore;
								if (s.Value.ToString() == "1")
									dValore = 1;
								else
									dValore = 0;
								if (dValore == 1)
								{
									bool bFileExist = false;
									sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "Bin";
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "CfgMac.Dll";
									if (System.IO.File.Exists(sDirTemp))
									{
										bFileExist = true;
									}
									bool bScrivi = stManuten.sDescr != "";
									if (bFileExist)
									{
										sAppoggio = "";
										using(srLeggo = new StreamReader(sDirTemp))
										{
											while ((sAppoggio = srLeggo.ReadLine()) != null)
											{
												if (sAppoggio.Trim() != "")
												{
													String[] sCampi = sAppoggio.Split(';');
													if (sCampi.Length > 2)
													{
														if (sCampi[1] == stManuten.sDescr)
														{
															if (sCampi.Length > 3)
															{
																bScrivi = true;
															}
															else
															{
																bScrivi = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if (stManuten.sDescr != "")
										{
											bScrivi = true;
										}
									}
									DateTime dtNow = DateTime.Now;
									TimeSpan tsTrascorso = dtNow.Subtract(AG_dtR5C7);
									// The arming step and the write step test the same elapsed
									// value, so they agree within one call.
									if (tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR5C7.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR5C7.Enabled = true;
											_Manutenzione.btnTastiManR5C7.Pulse(1);
										}
									}
									if (bScrivi && tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "Bin";
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "CfgMac.Dll";
										// The written timestamp uses DateTime.Now.ToString with
										// the current culture, so its text format follows the
										// machine settings.
										StreamWriter swTemp = System.IO.File.AppendText(sDirTemp);
										swTemp.WriteLine(DateTime.Now.ToString() + ";" + stManuten.sDescr + ";");
										swTemp.Close();
										Refresh();
									}
									AG_bManutenzione = true;
									break;
								}
								else if (dValore == 0)
								{
									if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR5C7.ForeColor = SystemColors.ControlText;
										_Manutenzione.btnTastiManR5C7.Enabled = false;
										_Manutenzione.btnTastiManR5C7.StopPulse();
									}
									// Breaking after disarming means later devices on the same
									// matrix line are ignored, just as in the active case.
									break;
								}
							}
						}
						else if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
						{
							MessageBox.Show(ParentForm, syPag.synoptic.synLang.GetMessage(6003),
								syPag.synoptic.synLang.GetMessage(0), 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					dIndex++;
				}
			}
			catch (Exception ex)
			{
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys(("BeamBoard: " + ex.Message), 5);
				}
				Funzioni.ScriveDebug("btnTastiManR5C7_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(),
					"", "", 0, AG_sLingua, false);
			}
		}
		/// <summary>
		/// Same flow for "btnTastiManR6C1", the only handler here in row 6. It is timed against
		/// AG_dtR6C1 and drives _Manutenzione.btnTastiManR6C1.
		/// </summary>
		public void btnTastiManR6C1_Pagina_Click()
		{
			int i;
			int dIndex;
			bool bTrovato = false;
			stManutenzione stManuten;
			string sDirTemp;
			StreamReader srLeggo;
			string sAppoggio;

			try
			{
				if (AG_aManutenzione == null)
				{
					return;
				}	
				stManuten = new stManutenzione();
				for (i = 0; i < AG_aManutenzione.Count; i++)
				{
					stManuten = (stManutenzione)AG_aManutenzione[i];
					if (stManuten.sNomeTasto == "btnTastiManR6C1")
					{
						bTrovato = true;
						break;
					}
				}
				
				if (!bTrovato)
				{
					return;
				}
				
				dIndex = 0;

				// The entry lookup runs before TestIpc, so a missing entry returns even when
				// TestIpc would also fail.
				if(!TestIpc()) return;

				SynopticPage syPag = (SynopticPage)_devicesAndMsg.synoptics[0];
				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in syPag.digitalSynoptic1.synoptDevices)
				{
					Device d = s.Device;
					if (d.Notificable)
					{
						if (syPag.synoptic.PasswordLevel >= d.PassLevel)
						{
							if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
							{
								double dValore;
								if (s.Value.ToString() == "1")
									dValore = 1;
								else
									dValore = 0;
								if (dValore == 1)
								{
									bool bFileExist = false;
									sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "Bin";
									Funzioni.AggiungeSep(ref sDirTemp);
									sDirTemp = sDirTemp + "CfgMac.Dll";
									if (System.IO.File.Exists(sDirTemp))
									{
										bFileExist = true;
									}
									// Starts from the description test; file lines matching sDescr
									// in the second field can reverse it either way.
									bool bScrivi = stManuten.sDescr != "";
									if (bFileExist)
									{
										sAppoggio = "";
										using(srLeggo = new StreamReader(sDirTemp))
										{
											while ((sAppoggio = srLeggo.ReadLine()) != null)
											{
												if (sAppoggio.Trim() != "")
												{
													String[] sCampi = sAppoggio.Split(';');
													if (sCampi.Length > 2)
													{
														if (sCampi[1] == stManuten.sDescr)
														{
															if (sCampi.Length > 3)
															{
																bScrivi = true;
															}
															else
															{
																bScrivi = false;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if (stManuten.sDescr != "")
										{
											bScrivi = true;
										}
									}
									DateTime dtNow = DateTime.Now;
									// AG_dtR6C1 is read here only; whatever sets it determines
									// when this button can next be armed.
									TimeSpan tsTrascorso = dtNow.Subtract(AG_dtR6C1);
									if (tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
										{
											_Manutenzione.btnTastiManR6C1.ForeColor = Color.Black;
											_Manutenzione.btnTastiManR6C1.Enabled = true;
											_Manutenzione.btnTastiManR6C1.Pulse(1);
										}
									}
									if (bScrivi && tsTrascorso.TotalSeconds > AG_dRitardoManuten)
									{
										sDirTemp = RalneVo.ClassLibraries.TpaIni.GetDirBin();
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "Bin";
										Funzioni.AggiungeSep(ref sDirTemp);
										sDirTemp = sDirTemp + "CfgMac.Dll";
										StreamWriter swTemp = System.IO.File.AppendText(sDirTemp);
										swTemp.WriteLine(DateTime.Now.ToString() + ";" + stManuten.sDescr + ";");
										swTemp.Close();
										Refresh();
									}
									AG_bManutenzione = true;
									break;
								}
								else if (dValore == 0)
								{
									// The reset uses SystemColors.ControlText rather than the
									// Color.Black used when arming.
									if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
									{
										_Manutenzione.btnTastiManR6C1.ForeColor = SystemColors.ControlText;
										_Manutenzione.btnTastiManR6C1.Enabled = false;
										_Manutenzione.btnTastiManR6C1.StopPulse();
									}
									break;
								}
							}
						}
						else if (d.MatrixLine == System.Convert.ToInt32(stManuten.sTag))
						{
							MessageBox.Show(ParentForm, syPag.synoptic.synLang.GetMessage(6003),
								syPag.synoptic.synLang.GetMessage(0), 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					dIndex++;
				}
			}
			catch (Exception ex)
			{
				// An exception thrown while evaluating this condition is not caught here and
				// leaves the handler.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
				{
					SettaErrSys(("BeamBoard: " + ex.Message), 5);
				}
				Funzioni.ScriveDebug("btnTastiManR6C1_Pagina_Click", 1, 0, ex.Message.ToString() + ex.StackTrace.ToString(),
					"", "", 0, AG_sLingua, false);
			}
		}
	}
}
