/*
 * Handles six maintenance buttons of the main form (R2C6, R2C7 and R3C1 to R3C4), with one method
 * per button doing the same work. Each method finds its button's record in AG_aManutenzione and
 * checks the IPC link with TestIpc. It then walks the digital devices of the first synoptic page,
 * looking for the notifiable device whose MatrixLine equals the record's numeric tag. When that
 * device's value is 1, the method reads the CfgMac.Dll text file to decide whether to append a
 * timestamped line for the record's description, lights the matching button on the _Manutenzione
 * form once AG_dRitardoManuten seconds have passed since that button's timestamp field, and sets
 * AG_bManutenzione; any other value resets the button. Exceptions are reported on the status bar
 * and in the debug log.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalneVo.ClassLibraries;
using RalneVo.CncInizialization.v2;

using System.Diagnostics;

using System.IO;




namespace BeamBoard
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	/// 
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{

		/// <summary>
		/// Syncs the R2C6 maintenance button and its log entry with the device whose matrix line
		/// matches the record named btnTastiManR2C6. It returns silently when the list is null, the
		/// record is not found or the IPC link is down.
		/// </summary>
		public void btnTastiManR2C6_Pagina_Click()
		{
			try
			{
				bool bFind = false;
				if (AG_aManutenzione == null) { return; }

				// The loop overwrites this placeholder. After the loop, stM holds the matching
				// record only when bFind is true, which is why the early return below is needed.
				stManutenzione stM = new stManutenzione();

				// Linear search: if two records share the button name, the first one wins.
				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stM = (stManutenzione)AG_aManutenzione[i];

					if (stM.sNomeTasto == "btnTastiManR2C6")
					{
						bFind = true;
						break;
					}
				}

				if (bFind == false) { return; }

				// Nothing in the synoptic is read unless TestIpc reports the link as usable.
				if (TestIpc() == false)
				{
					return;
				}

				// Only the first synoptic page is scanned. An empty synoptics list throws here and
				// ends in the catch block.
				SynopticPage _Syn = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct locDevice in _Syn.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = locDevice.Device;
					if (dev.Notificable == false) { continue; }
					// A user below the device's password level gets one warning box per matching
					// device, and that device is skipped, so a later device with the same matrix
					// line can still be handled. sTag must parse as an integer; otherwise
					// Convert.ToInt32 throws and the catch block reports the error.
					if (_Syn.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(stM.sTag))
					{
						MessageBox.Show(this.ParentForm, _Syn.synoptic.synLang.GetMessage(6003), _Syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if (dev.MatrixLine != Convert.ToInt32(stM.sTag)) { continue; }

					double dValore;

					// Only a value whose string form is exactly "1" counts as active. Anything
					// else, such as "0", "2" or "True", takes the reset branch.
					if (locDevice.Value.ToString() == "1")
					{ dValore = 1; }
					else { dValore = 0; }

					if (dValore == 1)
					{
						bool bFileEsiste = false;
                        // The log path is composed here and again before the append; both places
                        // must name the same file.
                        string path = TpaIni.GetDirBin();
						Funzioni.AggiungeSep(ref path);
						path += "Bin";
						Funzioni.AggiungeSep(ref path);
						path += "CfgMac.Dll";

						if (File.Exists(path) == true)
						{
							bFileEsiste = true;
						}

						// This is the default when no line in the file matches: write only if the
						// record has a description.
						bool bScrive = stM.sDescr != "";

						if (bFileEsiste == true)
						{
							String input;
							using (StreamReader readMan = new StreamReader(path))
							{
								// Every non-blank line is checked, and the last line whose second
								// field equals the description decides bScrive. A line appended by
								// this code, such as "<time>;Grease;", splits into three fields
								// (time, Grease, empty), so Length is 3 and bScrive becomes false.
								// A later matching line with four or more fields sets it back to
								// true.
								while ((input = readMan.ReadLine()) != null)
								{
									if (input.Trim() != "")
									{
										string[] sCampi = input.Split(new char[] { ';' });
										if (sCampi.Length > 2)
										{
											if (sCampi[1] == stM.sDescr)
											{
												if (sCampi.Length > 3)
												{
													bScrive = true;
												}
												else
												{
													bScrive = false;
												}
											}
										}
									}
								}
							}
						}
						else
						{
							// Without the file, this only repeats the default. File.AppendText
							// below creates the file on the first write.
							if (stM.sDescr != "")
							{
								bScrive = true;
							}
						}

						DateTime dtNow = DateTime.Now;

						// Elapsed seconds since this button's own timestamp field. Both the pulse
						// and the append need this to exceed AG_dRitardoManuten; for example, with
						// a delay of 5, an elapsed time of 3.2 s does neither.
						TimeSpan tsData = dtNow.Subtract(AG_dtR2C6);

						// The button is changed only when the maintenance form exists and reports
						// itself as loaded.
						if (tsData.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR2C6.ForeColor = Color.Black;
							_Manutenzione.btnTastiManR2C6.Enabled = true;
							_Manutenzione.btnTastiManR2C6.Pulse(1);
						}
						if (bScrive == true && tsData.TotalSeconds > AG_dRitardoManuten)
						{
							path = TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref path);
							path += "Bin";
							Funzioni.AggiungeSep(ref path);
							path += "CfgMac.Dll";

							// Appends local time, the description and a trailing separator. This
							// gives exactly the three-field form that the read loop treats as
							// already logged, so repeated presses for one description do not add
							// more lines.
							StreamWriter sw = File.AppendText(path);

							sw.WriteLine(DateTime.Now.ToString() + ";" + stM.sDescr + ";");
							
							sw.Close();
							this.Refresh();
						}


						// Marks a maintenance request as active and stops at this device, so
						// further devices on the same matrix line are not visited.
						AG_bManutenzione = true;
						break;
					}
					else
					{
						// dValore can only be 0 here, so the test reduces to the form being
						// loaded. The button gets its default text colour back, is disabled and
						// stops pulsing.
						if (dValore == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR2C6.ForeColor = System.Drawing.SystemColors.ControlText;
							_Manutenzione.btnTastiManR2C6.Enabled = false;
							_Manutenzione.btnTastiManR2C6.StopPulse();
						}
						// An inactive matching device also ends the scan, and AG_bManutenzione is
						// left as it was.
						break;
					}

				}
			}
			catch (Exception e)
			{
				// The message goes to the status bar only when the bar is empty and the first
				// module of the first page in synPageList has no errors, so an earlier message is
				// not overwritten. The debug log always receives the message and stack trace.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)(_devicesAndMsg.synPageList[0])).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + e.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiManR2C6_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}



		/// <summary>
		/// Same steps as the R2C6 handler, but keyed on the record named btnTastiManR2C7, timed
		/// against AG_dtR2C7 and driving _Manutenzione.btnTastiManR2C7.
		/// </summary>
		public void btnTastiManR2C7_Pagina_Click()
		{
			try
			{
				bool bFind = false;
				if (AG_aManutenzione == null) { return; }

				stManutenzione stM = new stManutenzione();

				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stM = (stManutenzione)AG_aManutenzione[i];

					if (stM.sNomeTasto == "btnTastiManR2C7")
					{
						bFind = true;
						break;
					}
				}

				if (bFind == false) { return; }

				// The record lookup runs before the IPC test, so a missing record returns without
				// touching the link.
				if (TestIpc() == false)
				{
					return;
				}

				SynopticPage _Syn = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct locDevice in _Syn.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = locDevice.Device;
					if (dev.Notificable == false) { continue; }
					if (_Syn.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(stM.sTag))
					{
						MessageBox.Show(this.ParentForm, _Syn.synoptic.synLang.GetMessage(6003), _Syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					// Devices on other matrix lines are passed over, so only devices tied to this
					// record's tag can change the button or the log.
					if (dev.MatrixLine != Convert.ToInt32(stM.sTag)) { continue; }

					double dValore;

					if (locDevice.Value.ToString() == "1")
					{ dValore = 1; }
					else { dValore = 0; }

					if (dValore == 1)
					{
						bool bFileEsiste = false;
                        string path = TpaIni.GetDirBin();
						Funzioni.AggiungeSep(ref path);
						path += "Bin";
						Funzioni.AggiungeSep(ref path);
						path += "CfgMac.Dll";

						if (File.Exists(path) == true)
						{
							bFileEsiste = true;
						}

						// An empty description gives false here. It stays false unless a file line
						// with an empty second field and four or more fields exists.
						bool bScrive = stM.sDescr != "";

						if (bFileEsiste == true)
						{
							String input;
							using (StreamReader readMan = new StreamReader(path))
							{
								while ((input = readMan.ReadLine()) != null)
								{
									if (input.Trim() != "")
									{
										string[] sCampi = input.Split(new char[] { ';' });
										if (sCampi.Length > 2)
										{
											if (sCampi[1] == stM.sDescr)
											{
												if (sCampi.Length > 3)
												{
													bScrive = true;
												}
												else
												{
													bScrive = false;
												}
											}
										}
									}
								}
							}
						}
						else
						{
							if (stM.sDescr != "")
							{
								bScrive = true;
							}
						}

						DateTime dtNow = DateTime.Now;

						// AG_dtR2C7 is read here but not written anywhere in this method.
						TimeSpan tsData = dtNow.Subtract(AG_dtR2C7);

						if (tsData.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR2C7.ForeColor = Color.Black;
							_Manutenzione.btnTastiManR2C7.Enabled = true;
							_Manutenzione.btnTastiManR2C7.Pulse(1);
						}
						// The pulse and the write share the time test but are independent: the
						// button can pulse while bScrive is false.
						if (bScrive == true && tsData.TotalSeconds > AG_dRitardoManuten)
						{
							path = TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref path);
							path += "Bin";
							Funzioni.AggiungeSep(ref path);
							path += "CfgMac.Dll";

							StreamWriter sw = File.AppendText(path);

							sw.WriteLine(DateTime.Now.ToString() + ";" + stM.sDescr + ";");
							
							sw.Close();
							this.Refresh();
						}

						// Set only on the active branch, so the inactive branch never clears a
						// flag set by another button.
						AG_bManutenzione = true;
						break;
					}
					else
					{
						if (dValore == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR2C7.ForeColor = System.Drawing.SystemColors.ControlText;
							_Manutenzione.btnTastiManR2C7.Enabled = false;
							_Manutenzione.btnTastiManR2C7.StopPulse();
						}
						break;
					}
				}
			}
			catch (Exception e)
			{
				// The error is also logged under this method's name in ScriveDebug, which keeps
				// each cell's failures apart.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)(_devicesAndMsg.synPageList[0])).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + e.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiManR2C7_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}



		/// <summary>
		/// Same steps as the R2C6 handler, for the record btnTastiManR3C1, the field AG_dtR3C1 and
		/// the button _Manutenzione.btnTastiManR3C1.
		/// </summary>
		public void btnTastiManR3C1_Pagina_Click()
		{
			try
			{
				bool bFind = false;
				if (AG_aManutenzione == null) { return; }

				stManutenzione stM = new stManutenzione();

				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stM = (stManutenzione)AG_aManutenzione[i];

					if (stM.sNomeTasto == "btnTastiManR3C1")
					{
						bFind = true;
						break;
					}
				}

				if (bFind == false) { return; }

				if (TestIpc() == false)
				{
					return;
				}

				SynopticPage _Syn = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct locDevice in _Syn.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = locDevice.Device;
					if (dev.Notificable == false) { continue; }
					// The password check comes before the general matrix-line filter, so only
					// devices on this tag can raise the warning.
					if (_Syn.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(stM.sTag))
					{
						MessageBox.Show(this.ParentForm, _Syn.synoptic.synLang.GetMessage(6003), _Syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if (dev.MatrixLine != Convert.ToInt32(stM.sTag)) { continue; }

					double dValore;

					if (locDevice.Value.ToString() == "1")
					{ dValore = 1; }
					else { dValore = 0; }

					if (dValore == 1)
					{
						bool bFileEsiste = false;
						string path = TpaIni.GetDirBin();
						Funzioni.AggiungeSep(ref path);
						path += "Bin";
						Funzioni.AggiungeSep(ref path);
						path += "CfgMac.Dll";

						if (File.Exists(path) == true)
						{
							bFileEsiste = true;
						}

						bool bScrive = stM.sDescr != "";

						if (bFileEsiste == true)
						{
							String input;
							// The reader is disposed before the append below opens the same file
							// for writing.
							using (StreamReader readMan = new StreamReader(path))
							{
								while ((input = readMan.ReadLine()) != null)
								{
									if (input.Trim() != "")
									{
										string[] sCampi = input.Split(new char[] { ';' });
										if (sCampi.Length > 2)
										{
											// The comparison is exact and case-sensitive: "Grease"
											// and "grease " do not match.
											if (sCampi[1] == stM.sDescr)
											{
												if (sCampi.Length > 3)
												{
													bScrive = true;
												}
												else
												{
													bScrive = false;
												}
											}
										}
									}
								}
							}
						}
						else
						{
							if (stM.sDescr != "")
							{
								bScrive = true;
							}
						}

						DateTime dtNow = DateTime.Now;

						// A negative span, when AG_dtR3C1 lies in the future, never exceeds the
						// delay, so nothing happens until that time has passed.
						TimeSpan tsData = dtNow.Subtract(AG_dtR3C1);

						if (tsData.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR3C1.ForeColor = Color.Black;
							_Manutenzione.btnTastiManR3C1.Enabled = true;
							_Manutenzione.btnTastiManR3C1.Pulse(1);
						}
						if (bScrive == true && tsData.TotalSeconds > AG_dRitardoManuten)
						{
							path = TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref path);
							path += "Bin";
							Funzioni.AggiungeSep(ref path);
							path += "CfgMac.Dll";

							StreamWriter sw = File.AppendText(path);

							sw.WriteLine(DateTime.Now.ToString() + ";" + stM.sDescr + ";");
							
							sw.Close();
							this.Refresh();
						}

						// Reached on every active device, whether or not a line was written.
						AG_bManutenzione = true;
						break;
					}
					else
					{
						if (dValore == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR3C1.ForeColor = System.Drawing.SystemColors.ControlText;
							_Manutenzione.btnTastiManR3C1.Enabled = false;
							_Manutenzione.btnTastiManR3C1.StopPulse();
						}
						break;
					}

				}
			}
			catch (Exception e)
			{
				// Status-bar text is set only for the first error while the bar is empty; later
				// errors reach only the debug log.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)(_devicesAndMsg.synPageList[0])).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + e.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiManR3C1_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}


		/// <summary>
		/// Same steps as the R2C6 handler, for the record btnTastiManR3C2, the field AG_dtR3C2 and
		/// the button _Manutenzione.btnTastiManR3C2.
		/// </summary>
		public void btnTastiManR3C2_Pagina_Click()
		{
			try
			{
				bool bFind = false;
				if (AG_aManutenzione == null) { return; }

				stManutenzione stM = new stManutenzione();

				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stM = (stManutenzione)AG_aManutenzione[i];

					if (stM.sNomeTasto == "btnTastiManR3C2")
					{
						bFind = true;
						break;
					}
				}

				if (bFind == false) { return; }

				if (TestIpc() == false)
				{
					return;
				}

				// The cast assumes the first entry in synoptics is a SynopticPage; otherwise an
				// InvalidCastException lands in the catch block.
				SynopticPage _Syn = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct locDevice in _Syn.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = locDevice.Device;
					if (dev.Notificable == false) { continue; }
					if (_Syn.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(stM.sTag))
					{
						MessageBox.Show(this.ParentForm, _Syn.synoptic.synLang.GetMessage(6003), _Syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if (dev.MatrixLine != Convert.ToInt32(stM.sTag)) { continue; }

					double dValore;

					if (locDevice.Value.ToString() == "1")
					{ dValore = 1; }
					else { dValore = 0; }

					if (dValore == 1)
					{
						bool bFileEsiste = false;
						string path = TpaIni.GetDirBin();
						Funzioni.AggiungeSep(ref path);
						path += "Bin";
						Funzioni.AggiungeSep(ref path);
						path += "CfgMac.Dll";

						if (File.Exists(path) == true)
						{
							bFileEsiste = true;
						}

						bool bScrive = stM.sDescr != "";

						if (bFileEsiste == true)
						{
							String input;
							using (StreamReader readMan = new StreamReader(path))
							{
								while ((input = readMan.ReadLine()) != null)
								{
									// Blank or whitespace-only lines are skipped; lines with fewer
									// than three fields never affect bScrive.
									if (input.Trim() != "")
									{
										string[] sCampi = input.Split(new char[] { ';' });
										if (sCampi.Length > 2)
										{
											if (sCampi[1] == stM.sDescr)
											{
												if (sCampi.Length > 3)
												{
													bScrive = true;
												}
												else
												{
													bScrive = false;
												}
											}
										}
									}
								}
							}
						}
						else
						{
							if (stM.sDescr != "")
							{
								bScrive = true;
							}
						}

						DateTime dtNow = DateTime.Now;

						// The elapsed time is taken once and reused by both tests below, so they
						// agree even if the clock moves between them.
						TimeSpan tsData = dtNow.Subtract(AG_dtR3C2);

						if (tsData.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR3C2.ForeColor = Color.Black;
							_Manutenzione.btnTastiManR3C2.Enabled = true;
							_Manutenzione.btnTastiManR3C2.Pulse(1);
						}
						if (bScrive == true && tsData.TotalSeconds > AG_dRitardoManuten)
						{
							path = TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref path);
							path += "Bin";
							Funzioni.AggiungeSep(ref path);
							path += "CfgMac.Dll";

							// The writer is closed right after one line, so the file is flushed
							// before the next button handler reads it.
							StreamWriter sw = File.AppendText(path);

							sw.WriteLine(DateTime.Now.ToString() + ";" + stM.sDescr + ";");
							
							sw.Close();
							this.Refresh();
						}

						AG_bManutenzione = true;
						break;
					}
					else
					{
						if (dValore == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR3C2.ForeColor = System.Drawing.SystemColors.ControlText;
							_Manutenzione.btnTastiManR3C2.Enabled = false;
							_Manutenzione.btnTastiManR3C2.StopPulse();
						}
						break;
					}
				}
			}
			catch (Exception e)
			{
				// Same reporting as the other handlers; the tag passed to ScriveDebug identifies
				// the R3C2 cell.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)(_devicesAndMsg.synPageList[0])).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + e.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiManR3C2_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}


		/// <summary>
		/// Same steps as the R2C6 handler, for the record btnTastiManR3C3, the field AG_dtR3C3 and
		/// the button _Manutenzione.btnTastiManR3C3.
		/// </summary>
		public void btnTastiManR3C3_Pagina_Click()
		{
			try
			{
				bool bFind = false;
				if (AG_aManutenzione == null) { return; }

				stManutenzione stM = new stManutenzione();

				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stM = (stManutenzione)AG_aManutenzione[i];

					if (stM.sNomeTasto == "btnTastiManR3C3")
					{
						bFind = true;
						break;
					}
				}

				if (bFind == false) { return; }

				if (TestIpc() == false)
				{
					return;
				}

				SynopticPage _Syn = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct locDevice in _Syn.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = locDevice.Device;
					if (dev.Notificable == false) { continue; }
					// For example, with PasswordLevel 1, a device at level 3 on this tag shows
					// message 6003 under title 0 and is skipped.
					if (_Syn.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(stM.sTag))
					{
						MessageBox.Show(this.ParentForm, _Syn.synoptic.synLang.GetMessage(6003), _Syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if (dev.MatrixLine != Convert.ToInt32(stM.sTag)) { continue; }

					double dValore;

					if (locDevice.Value.ToString() == "1")
					{ dValore = 1; }
					else { dValore = 0; }

					if (dValore == 1)
					{
						bool bFileEsiste = false;
						string path = TpaIni.GetDirBin();
						Funzioni.AggiungeSep(ref path);
						path += "Bin";
						Funzioni.AggiungeSep(ref path);
						path += "CfgMac.Dll";

						if (File.Exists(path) == true)
						{
							bFileEsiste = true;
						}

						// The file decision below can turn this default around in either
						// direction.
						bool bScrive = stM.sDescr != "";

						if (bFileEsiste == true)
						{
							String input;
							using (StreamReader readMan = new StreamReader(path))
							{
								while ((input = readMan.ReadLine()) != null)
								{
									if (input.Trim() != "")
									{
										string[] sCampi = input.Split(new char[] { ';' });
										if (sCampi.Length > 2)
										{
											if (sCampi[1] == stM.sDescr)
											{
												if (sCampi.Length > 3)
												{
													bScrive = true;
												}
												else
												{
													bScrive = false;
												}
											}
										}
									}
								}
							}
						}
						else
						{
							if (stM.sDescr != "")
							{
								bScrive = true;
							}
						}

						DateTime dtNow = DateTime.Now;

						// The threshold is AG_dRitardoManuten, shared by all six buttons, while
						// each button has its own start time.
						TimeSpan tsData = dtNow.Subtract(AG_dtR3C3);

						if (tsData.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR3C3.ForeColor = Color.Black;
							_Manutenzione.btnTastiManR3C3.Enabled = true;
							_Manutenzione.btnTastiManR3C3.Pulse(1);
						}
						if (bScrive == true && tsData.TotalSeconds > AG_dRitardoManuten)
						{
							path = TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref path);
							path += "Bin";
							Funzioni.AggiungeSep(ref path);
							path += "CfgMac.Dll";

							StreamWriter sw = File.AppendText(path);

							sw.WriteLine(DateTime.Now.ToString() + ";" + stM.sDescr + ";");
							
							sw.Close();
							this.Refresh();
						}

						AG_bManutenzione = true;
						break;
					}
					else
					{
						// A device value such as "0" lands here and greys out the R3C3 button if
						// the maintenance form is loaded.
						if (dValore == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR3C3.ForeColor = System.Drawing.SystemColors.ControlText;
							_Manutenzione.btnTastiManR3C3.Enabled = false;
							_Manutenzione.btnTastiManR3C3.StopPulse();
						}
						break;
					}

				}
			}
			catch (Exception e)
			{
				// Same reporting as the other handlers, under the R3C3 method name.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)(_devicesAndMsg.synPageList[0])).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + e.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiManR3C3_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}


		/// <summary>
		/// Same steps as the R2C6 handler, for the record btnTastiManR3C4, the field AG_dtR3C4 and
		/// the button _Manutenzione.btnTastiManR3C4.
		/// </summary>
		public void btnTastiManR3C4_Pagina_Click()
		{
			try
			{
				bool bFind = false;
				if (AG_aManutenzione == null) { return; }

				stManutenzione stM = new stManutenzione();

				for (int i = 0; i < AG_aManutenzione.Count; i++)
				{
					stM = (stManutenzione)AG_aManutenzione[i];

					if (stM.sNomeTasto == "btnTastiManR3C4")
					{
						bFind = true;
						break;
					}
				}

				if (bFind == false) { return; }

				if (TestIpc() == false)
				{
					return;
				}

				SynopticPage _Syn = (SynopticPage)_devicesAndMsg.synoptics[0];

				foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct locDevice in _Syn.digitalSynoptic1.synoptDevices)
				{
					RalneVo.DBConf.v2.Device dev = locDevice.Device;
					if (dev.Notificable == false) { continue; }
					// Both the password test and the tag filter parse sTag again for each device,
					// so an invalid tag fails on the first notifiable device.
					if (_Syn.synoptic.PasswordLevel < dev.PassLevel && dev.MatrixLine == Convert.ToInt32(stM.sTag))
					{
						MessageBox.Show(this.ParentForm, _Syn.synoptic.synLang.GetMessage(6003), _Syn.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}

					if (dev.MatrixLine != Convert.ToInt32(stM.sTag)) { continue; }

					double dValore;

					if (locDevice.Value.ToString() == "1")
					{ dValore = 1; }
					else { dValore = 0; }

					if (dValore == 1)
					{
						bool bFileEsiste = false;
						string path = TpaIni.GetDirBin();
						Funzioni.AggiungeSep(ref path);
						path += "Bin";
						Funzioni.AggiungeSep(ref path);
						path += "CfgMac.Dll";

						if (File.Exists(path) == true)
						{
							bFileEsiste = true;
						}

						bool bScrive = stM.sDescr != "";

						if (bFileEsiste == true)
						{
							String input;
							using (StreamReader readMan = new StreamReader(path))
							{
								while ((input = readMan.ReadLine()) != null)
								{
									if (input.Trim() != "")
									{
										// Fields are split on ';' only, so a description that
										// itself contains ';' shifts the fields and never equals
										// sCampi[1].
										string[] sCampi = input.Split(new char[] { ';' });
										if (sCampi.Length > 2)
										{
											if (sCampi[1] == stM.sDescr)
											{
												if (sCampi.Length > 3)
												{
													bScrive = true;
												}
												else
												{
													bScrive = false;
												}
											}
										}
									}
								}
							}
						}
						else
						{
							if (stM.sDescr != "")
							{
								bScrive = true;
							}
						}

						DateTime dtNow = DateTime.Now;

						// Seconds since AG_dtR3C4. Only strictly greater than the delay counts, so
						// an elapsed time equal to AG_dRitardoManuten does nothing.
						TimeSpan tsData = dtNow.Subtract(AG_dtR3C4);

						if (tsData.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR3C4.ForeColor = Color.Black;
							_Manutenzione.btnTastiManR3C4.Enabled = true;
							_Manutenzione.btnTastiManR3C4.Pulse(1);
						}
						if (bScrive == true && tsData.TotalSeconds > AG_dRitardoManuten)
						{
							path = TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref path);
							path += "Bin";
							Funzioni.AggiungeSep(ref path);
							path += "CfgMac.Dll";

							StreamWriter sw = File.AppendText(path);

							// DateTime.Now.ToString uses the current culture's format for the
							// first field; the read loop ignores that field.
							sw.WriteLine(DateTime.Now.ToString() + ";" + stM.sDescr + ";");
							
							sw.Close();
							this.Refresh();
						}

						AG_bManutenzione = true;
						break;
					}
					else
					{
						// Resets the R3C4 button only; the log file is not changed when the device
						// is inactive.
						if (dValore == 0 && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
						{
							_Manutenzione.btnTastiManR3C4.ForeColor = System.Drawing.SystemColors.ControlText;
							_Manutenzione.btnTastiManR3C4.Enabled = false;
							_Manutenzione.btnTastiManR3C4.StopPulse();
						}
						break;
					}
				}
			}
			catch (Exception e)
			{
				// Same reporting as the other handlers, under the R3C4 method name.
				if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)(_devicesAndMsg.synPageList[0])).synoptic.modHash[0].errorList.Count <= 0)
				{
					this.SettaErrSys("BeamBoard: " + e.Message, 5);
				}
				Funzioni.ScriveDebug("btnTastiManR3C4_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
			}
		}

	}


}
