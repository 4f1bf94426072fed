/*
 * Handles clicks on the maintenance buttons R6C5, R6C6, R6C7 and R7C1 through R7C5, and every
 * handler runs the same sequence of steps. A handler finds the entry in the main form's
 * maintenance list whose button name matches its own. It shows that entry's document: a PDF goes
 * to an external program, and anything else opens in a picture dialog sized to the image. It then
 * opens a report dialog. On OK it sends 0 to the matching notifiable device on the first synoptic
 * page when the password level allows it, and only after that reset does it append a log line,
 * store the reset time in the main form and disable the button. Any exception along the way ends
 * the handler in a message box.
 */
#region the Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;
#endregion Using directives

namespace BeamBoard
{
	public partial class Manutenzione : UserControl
	{
	/// <summary>
	/// Starts the maintenance flow for button R6C5. The entry is looked up by the literal name, so
	/// the list must hold an entry whose sNomeTasto is exactly this string, or the click does
	/// nothing.
	/// </summary>
	public void btnTastiManR6C5_Click(object sender, EventArgs e)
		{
			
			//Tasto Manutenzione

			try
			{
				// This is a local copy of the maintenance directory. Only this local string is
				// passed by ref below, so the main form's value stays unchanged.
				string sDirManuten = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirManuten);
				bool trovato = false;
				// Starts as a default entry. After the loop it holds the matching entry when
				// trovato is true, otherwise the last entry read, which the trovato check keeps
				// from being used.
				BeamMainForm.stManutenzione mansel = new BeamMainForm.stManutenzione();

				// Linear search in list order. With duplicate sNomeTasto values the first match
				// wins. An empty list leaves trovato false, so the handler ends without showing
				// anything.
				for(int i =0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					// Each element is cast to stManutenzione. An element of another type throws,
					// and the catch at the end reports it.
					mansel = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];

					if(mansel.sNomeTasto == "btnTastiManR6C5")
					{
						trovato = true;
						break;
							
					}
				}
					
				if(trovato)
				{
					// The picture form is created before the file type is known, so it is also
					// built when the document is a PDF or missing, and it is disposed right after
					// this block.
					frmManutenBmp FrmVisBmp = new frmManutenBmp();
					FrmVisBmp.BeamMainForm1 = BeamMainForm1;
					// A missing document is skipped silently, and the report dialog below still
					// opens.
					if(File.Exists(sDirManuten + mansel.sBmp))
					{
						// This is a case-insensitive substring test. "Manual.pdf" and
						// "manual.PDF.bak" both contain ".PDF" after upper-casing and take the
						// external route, while "pump.bmp" goes to the picture dialog.
						if(mansel.sBmp.ToUpperInvariant().IndexOf(".PDF") >=0)
						{ 
							// The full path is started with the Open verb and a hidden window
							// style, so the program associated with the file shows it. This code
							// does not wait for that program to close.
							ProcessStartInfo info = new ProcessStartInfo(sDirManuten + mansel.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = ProcessWindowStyle.Hidden;
							Process.Start(info);
							// Pauses the UI thread for 250 ms before moving on to the report
							// dialog.
							Thread.Sleep(250);
						}
						else
						{
							// Loads the picture from the same combined path; this handler disposes
							// the bitmap once the dialog has closed.
							Bitmap DrwImg = MainPreview.LoadBMP(sDirManuten + mansel.sBmp);
							// Size differences between image and picture box. For an 800x600 image
							// in a 640x480 box, Wdiff is 160 and Hdiff is 120. A smaller image
							// gives negative values that shrink both box and form.
							int Wdiff = DrwImg.Width - FrmVisBmp.pbManuten.Width;
							int Hdiff = DrwImg.Height - FrmVisBmp.pbManuten.Height;
							FrmVisBmp.pbManuten.Width += Wdiff;
							FrmVisBmp.pbManuten.Height += Hdiff;
							// The form grows by the same amounts as the box, so the space around
							// the box stays as designed. With Wdiff 160, a 700-wide form becomes
							// 860.
							FrmVisBmp.Width += Wdiff;
							FrmVisBmp.Height += Hdiff;
							FrmVisBmp.pbManuten.Image = (Image)DrwImg;
							// Modal: execution waits here until the user closes the picture.
							FrmVisBmp.ShowDialog();
							// The box drops its reference before the bitmap is disposed, so the
							// form never holds a disposed image.
							FrmVisBmp.pbManuten.Image = null;
							DrwImg.Dispose();
						}
					}
					FrmVisBmp.Dispose();

					// The report dialog is shown whether or not a document was displayed. Any
					// result other than OK ends the handler with no reset, no log entry and no
					// button change.
					frmManutenReport frmManRep = new frmManutenReport();
					frmManRep.BeamMainForm1 = BeamMainForm1;
					if (frmManRep.ShowDialog() == DialogResult.OK)
					{
						//CancellaAlarmSynoptic
                        SynopticPage tmpsynpge = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        // Only the first synoptic page is searched, cast to SynopticPage.
                        // bResettato records whether a device was actually sent 0, and that flag
                        // alone drives the logging and the button update.
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDef in tmpsynpge.digitalSynoptic1.synoptDevices)
						{
							// Devices that are not notifiable are skipped without sTag being
							// converted.
							if(synoptDef.Device.Notificable)
							{
                                // The current password level must be at least the device's
                                // PassLevel. For example, level 3 against PassLevel 2 allows the
                                // reset, while level 1 does not.
                                if (tmpsynpge.synoptic.PasswordLevel >= synoptDef.Device.PassLevel)
								{
                                    // sTag is converted for each notifiable device inspected. A
                                    // null sTag converts to 0, and a non-numeric one throws
                                    // FormatException, which ends the handler in the catch with
                                    // nothing reset.
                                    if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
									{
										double dVal = 0;
                                        // Sends 0 for the device's matrix line; the break then
                                        // stops the loop at the first device that was reset.
                                        tmpsynpge.mod.ipc.SendDeviceValue(synoptDef.Device.MatrixLine, dVal);
                                        bResettato = true;
										break;
									}
								}
								else if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
								{
									// Shows localized messages 6003 (text) and 0 (caption) when
									// the matching device needs a higher level. The loop
									// continues, so bResettato stays false unless a later device
									// on the same line passes the check.
									MessageBox.Show(this.ParentForm, tmpsynpge.synoptic.synLang.GetMessage(6003), tmpsynpge.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
									
							}
						}

						if (bResettato)
						{
							string tmpPath;
							// The log path is built in three steps: the bin directory, then a Bin
							// subfolder, then CfgMac.Dll, with AggiungeSep applied to the path
							// before each of the last two parts.
							tmpPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="Bin";
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="CfgMac.Dll";
							// AppendText creates the file if it does not exist and otherwise
							// writes at its end.
							StreamWriter sw = File.AppendText(tmpPath);
							// Writes one record per reset: the local time in the current culture's
							// default format, the entry's sDescr, then the report dialog's
							// AG_sMsg, each followed by a semicolon, as in time;Filter;replaced;
							sw.WriteLine(DateTime.Now.ToString() + ";" + mansel.sDescr  + ";" + frmManRep.AG_sMsg + ";");
							sw.Close();

						
							// The reset time for R6C5 goes into the main form field that belongs
							// to this button.
							BeamMainForm1.AG_dtR6C5 = DateTime.Now;
							btnTastiManR6C5.ForeColor = SystemColors.ControlText;
							// Colour, enabled state and pulsing are all reset, so the button no
							// longer stands out and cannot raise this handler while it stays
							// disabled.
							btnTastiManR6C5.Enabled = false;
							btnTastiManR6C5.StopPulse();
							// Repaints the control at once, so the button change shows before the
							// handler returns.
							this.Refresh();
						}
					}
					// The report form is disposed only after its AG_sMsg has been written to the
					// log.
					frmManRep.Dispose();

				}
			}
			catch(Exception eccez)
			{
				// Shows only the exception text, with no owner window and no caption.
				MessageBox.Show(eccez.Message);
			}		
			
		}//end btnTastiManR6C5_Click
	
	
		/// <summary>
		/// Runs the same sequence as the R6C5 handler, keyed by "btnTastiManR6C6", and stores its
		/// time in AG_dtR6C6. The eight handlers stay consistent only if a change to one is made in
		/// all of them.
		/// </summary>
		public void btnTastiManR6C6_Click(object sender, EventArgs e)
		{
			
			//Tasto Manutenzione

			try
			{
				string sDirManuten = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirManuten);
				bool trovato = false;
				BeamMainForm.stManutenzione mansel = new BeamMainForm.stManutenzione();

				for(int i =0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					mansel = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];

					// The comparison is exact and case-sensitive: an entry named "btntastimanr6c6"
					// would not match.
					if(mansel.sNomeTasto == "btnTastiManR6C6")
					{
						trovato = true;
						break;
							
					}
				}
					
				if(trovato)
				{
					frmManutenBmp FrmVisBmp = new frmManutenBmp();
					FrmVisBmp.BeamMainForm1 = BeamMainForm1;
					// The path is the directory plus sBmp exactly as written, so sBmp is read as a
					// name relative to the maintenance directory.
					if(File.Exists(sDirManuten + mansel.sBmp))
					{
						if(mansel.sBmp.ToUpperInvariant().IndexOf(".PDF") >=0)
						{ 
							ProcessStartInfo info = new ProcessStartInfo(sDirManuten + mansel.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = ProcessWindowStyle.Hidden;
							Process.Start(info);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap DrwImg = MainPreview.LoadBMP(sDirManuten + mansel.sBmp);
							int Wdiff = DrwImg.Width - FrmVisBmp.pbManuten.Width;
							int Hdiff = DrwImg.Height - FrmVisBmp.pbManuten.Height;
							FrmVisBmp.pbManuten.Width += Wdiff;
							FrmVisBmp.pbManuten.Height += Hdiff;
							FrmVisBmp.Width += Wdiff;
							FrmVisBmp.Height += Hdiff;
							FrmVisBmp.pbManuten.Image = (Image)DrwImg;
							FrmVisBmp.ShowDialog();
							FrmVisBmp.pbManuten.Image = null;
							DrwImg.Dispose();
						}
					}
					FrmVisBmp.Dispose();

					frmManutenReport frmManRep = new frmManutenReport();
					frmManRep.BeamMainForm1 = BeamMainForm1;
					// Only OK continues. Closing the dialog any other way skips the synoptic reset
					// entirely.
					if (frmManRep.ShowDialog() == DialogResult.OK)
					{

						//CancellaAlarmSynoptic
                        SynopticPage tmpsynpge = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDef in tmpsynpge.digitalSynoptic1.synoptDevices)
						{
							if(synoptDef.Device.Notificable)
							{
                                if (tmpsynpge.synoptic.PasswordLevel >= synoptDef.Device.PassLevel)
								{
                                    if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
									{
										double dVal = 0;
                                        // The reset goes out as the double value 0 for this matrix
                                        // line, through the page's ipc object.
                                        tmpsynpge.mod.ipc.SendDeviceValue(synoptDef.Device.MatrixLine, dVal);
                                        bResettato = true;
										break;
									}
								}
								else if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
								{
									MessageBox.Show(this.ParentForm, tmpsynpge.synoptic.synLang.GetMessage(6003), tmpsynpge.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
									
							}
						}

						if (bResettato)
						{
							string tmpPath;
							tmpPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="Bin";
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="CfgMac.Dll";
							StreamWriter sw = File.AppendText(tmpPath);
							sw.WriteLine(DateTime.Now.ToString() + ";" + mansel.sDescr  + ";" + frmManRep.AG_sMsg + ";");
							sw.Close();

							// AG_dtR6C6 gets a fresh DateTime.Now, read a moment after the one
							// written in the log line, so the two times can differ slightly.
							BeamMainForm1.AG_dtR6C6 = DateTime.Now;
							btnTastiManR6C6.ForeColor = SystemColors.ControlText;
							btnTastiManR6C6.Enabled = false;
							btnTastiManR6C6.StopPulse();
							this.Refresh();
						}
					}
					frmManRep.Dispose();

				}

			}
			catch(Exception eccez)
			{
				// Covers every step above, including file loading, tag conversion and log writing.
				MessageBox.Show(eccez.Message);
			}		
			
		}//end btnTastiManR6C6_Click
		
		
		/// <summary>
		/// Handler for R6C7. The flow is the same; its entry is found by "btnTastiManR6C7" and its
		/// reset time is kept in AG_dtR6C7.
		/// </summary>
		public void btnTastiManR6C7_Click(object sender, EventArgs e)
		{
			
			//Tasto Manutenzione

			try
			{
				string sDirManuten = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirManuten);
				bool trovato = false;
				BeamMainForm.stManutenzione mansel = new BeamMainForm.stManutenzione();

				for(int i =0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					mansel = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];

					// The break leaves mansel on the matching entry, which the later steps read
					// for sBmp, sTag and sDescr.
					if(mansel.sNomeTasto == "btnTastiManR6C7")
					{
						trovato = true;
						break;
							
					}
				}
					
				if(trovato)
				{
					frmManutenBmp FrmVisBmp = new frmManutenBmp();
					FrmVisBmp.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirManuten + mansel.sBmp))
					{
						if(mansel.sBmp.ToUpperInvariant().IndexOf(".PDF") >=0)
						{ 
							ProcessStartInfo info = new ProcessStartInfo(sDirManuten + mansel.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = ProcessWindowStyle.Hidden;
							// The return value of Process.Start is not kept, so no handle to the
							// started program remains here.
							Process.Start(info);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap DrwImg = MainPreview.LoadBMP(sDirManuten + mansel.sBmp);
							int Wdiff = DrwImg.Width - FrmVisBmp.pbManuten.Width;
							int Hdiff = DrwImg.Height - FrmVisBmp.pbManuten.Height;
							FrmVisBmp.pbManuten.Width += Wdiff;
							FrmVisBmp.pbManuten.Height += Hdiff;
							FrmVisBmp.Width += Wdiff;
							FrmVisBmp.Height += Hdiff;
							// The box has already been resized to the bitmap's exact dimensions
							// when the image is assigned.
							FrmVisBmp.pbManuten.Image = (Image)DrwImg;
							FrmVisBmp.ShowDialog();
							FrmVisBmp.pbManuten.Image = null;
							DrwImg.Dispose();
						}
					}
					FrmVisBmp.Dispose();

					frmManutenReport frmManRep = new frmManutenReport();
					frmManRep.BeamMainForm1 = BeamMainForm1;
					if (frmManRep.ShowDialog() == DialogResult.OK)
					{
						//CancellaAlarmSynoptic
                        SynopticPage tmpsynpge = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDef in tmpsynpge.digitalSynoptic1.synoptDevices)
						{
							if(synoptDef.Device.Notificable)
							{
                                // A user whose level is too low for this device falls through to
                                // the warning branch instead of resetting it.
                                if (tmpsynpge.synoptic.PasswordLevel >= synoptDef.Device.PassLevel)
								{
                                    if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
									{
										double dVal = 0;
                                        tmpsynpge.mod.ipc.SendDeviceValue(synoptDef.Device.MatrixLine, dVal);
                                        bResettato = true;
										break;
									}
								}
								else if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
								{
									MessageBox.Show(this.ParentForm, tmpsynpge.synoptic.synLang.GetMessage(6003), tmpsynpge.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
									
							}
						}

						if (bResettato)
						{
							string tmpPath;
							tmpPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="Bin";
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="CfgMac.Dll";
							StreamWriter sw = File.AppendText(tmpPath);
							// The description logged is the one from the maintenance entry, not
							// from the synoptic device.
							sw.WriteLine(DateTime.Now.ToString() + ";" + mansel.sDescr  + ";" + frmManRep.AG_sMsg + ";");
							sw.Close();

							BeamMainForm1.AG_dtR6C7 = DateTime.Now;
							btnTastiManR6C7.ForeColor = SystemColors.ControlText;
							btnTastiManR6C7.Enabled = false;
							btnTastiManR6C7.StopPulse();
							this.Refresh();
						}
					}
					frmManRep.Dispose();

				}

			}
			catch(Exception eccez)
			{
				MessageBox.Show(eccez.Message);
			}		

		
		}//end btnTastiManR6C7_Click
		

		/// <summary>
		/// Handler for R7C1. It matches "btnTastiManR7C1" and records its reset in AG_dtR7C1.
		/// </summary>
		public void btnTastiManR7C1_Click(object sender, EventArgs e)
		{
			
			//Tasto Manutenzione

			try
			{
				string sDirManuten = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirManuten);
				bool trovato = false;
				BeamMainForm.stManutenzione mansel = new BeamMainForm.stManutenzione();

				for(int i =0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					mansel = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];

					// The search name must match the name this handler disables at the end, or the
					// log and the button would refer to different keys.
					if(mansel.sNomeTasto == "btnTastiManR7C1")
					{
						trovato = true;
						break;
							
					}
				}
					
				// Nothing below runs without a match, so a button with no entry neither shows a
				// document nor asks for a report.
				if(trovato)
				{
					frmManutenBmp FrmVisBmp = new frmManutenBmp();
					FrmVisBmp.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirManuten + mansel.sBmp))
					{
						if(mansel.sBmp.ToUpperInvariant().IndexOf(".PDF") >=0)
						{ 
							ProcessStartInfo info = new ProcessStartInfo(sDirManuten + mansel.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = ProcessWindowStyle.Hidden;
							Process.Start(info);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap DrwImg = MainPreview.LoadBMP(sDirManuten + mansel.sBmp);
							// Example with a larger box: a 400x300 image in a 640x480 box gives
							// Wdiff -240 and Hdiff -180, so both box and form shrink by those
							// amounts.
							int Wdiff = DrwImg.Width - FrmVisBmp.pbManuten.Width;
							int Hdiff = DrwImg.Height - FrmVisBmp.pbManuten.Height;
							FrmVisBmp.pbManuten.Width += Wdiff;
							FrmVisBmp.pbManuten.Height += Hdiff;
							FrmVisBmp.Width += Wdiff;
							FrmVisBmp.Height += Hdiff;
							FrmVisBmp.pbManuten.Image = (Image)DrwImg;
							FrmVisBmp.ShowDialog();
							FrmVisBmp.pbManuten.Image = null;
							DrwImg.Dispose();
						}
					}
					FrmVisBmp.Dispose();

					frmManutenReport frmManRep = new frmManutenReport();
					frmManRep.BeamMainForm1 = BeamMainForm1;
					if (frmManRep.ShowDialog() == DialogResult.OK)
					{
						//CancellaAlarmSynoptic
                        SynopticPage tmpsynpge = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDef in tmpsynpge.digitalSynoptic1.synoptDevices)
						{
							if(synoptDef.Device.Notificable)
							{
                                if (tmpsynpge.synoptic.PasswordLevel >= synoptDef.Device.PassLevel)
								{
                                    // The matrix line compared is the one the device defines; sTag
                                    // must hold that same number for the reset to happen.
                                    if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
									{
										double dVal = 0;
                                        tmpsynpge.mod.ipc.SendDeviceValue(synoptDef.Device.MatrixLine, dVal);
                                        bResettato = true;
										break;
									}
								}
								else if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
								{
									MessageBox.Show(this.ParentForm, tmpsynpge.synoptic.synLang.GetMessage(6003), tmpsynpge.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
									
							}
						}

						// No log entry is written and the button stays enabled when no device
						// matched, or when every match lacked the password level.
						if (bResettato)
						{
							string tmpPath;
							tmpPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="Bin";
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="CfgMac.Dll";
							StreamWriter sw = File.AppendText(tmpPath);
							sw.WriteLine(DateTime.Now.ToString() + ";" + mansel.sDescr  + ";" + frmManRep.AG_sMsg + ";");
							sw.Close();

							// Stores the reset moment for R7C1 in the main form, which keeps one
							// such field per button.
							BeamMainForm1.AG_dtR7C1 = DateTime.Now;
							btnTastiManR7C1.ForeColor = SystemColors.ControlText;
							btnTastiManR7C1.Enabled = false;
							btnTastiManR7C1.StopPulse();
							this.Refresh();
						}
					}
					frmManRep.Dispose();

				}
			}
			catch(Exception eccez)
			{
				MessageBox.Show(eccez.Message);
			}		
			
		}//end btnTastiManR7C1_Click
		
		
		/// <summary>
		/// Handler for R7C2, using "btnTastiManR7C2" as its key and AG_dtR7C2 for its reset time.
		/// </summary>
		public void btnTastiManR7C2_Click(object sender, EventArgs e)
		{
			
			//Tasto Manutenzione

			try
			{
				string sDirManuten = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirManuten);
				bool trovato = false;
				BeamMainForm.stManutenzione mansel = new BeamMainForm.stManutenzione();

				for(int i =0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					mansel = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];

					// When several list entries share this name, only the first is used, and the
					// later ones are never shown or logged.
					if(mansel.sNomeTasto == "btnTastiManR7C2")
					{
						trovato = true;
						break;
							
					}
				}
					
				if(trovato)
				{
					frmManutenBmp FrmVisBmp = new frmManutenBmp();
					FrmVisBmp.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirManuten + mansel.sBmp))
					{
						// The ".PDF" check runs only after File.Exists has confirmed the file, so
						// the external opener is never given a missing path.
						if(mansel.sBmp.ToUpperInvariant().IndexOf(".PDF") >=0)
						{ 
							ProcessStartInfo info = new ProcessStartInfo(sDirManuten + mansel.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = ProcessWindowStyle.Hidden;
							Process.Start(info);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap DrwImg = MainPreview.LoadBMP(sDirManuten + mansel.sBmp);
							int Wdiff = DrwImg.Width - FrmVisBmp.pbManuten.Width;
							int Hdiff = DrwImg.Height - FrmVisBmp.pbManuten.Height;
							FrmVisBmp.pbManuten.Width += Wdiff;
							FrmVisBmp.pbManuten.Height += Hdiff;
							FrmVisBmp.Width += Wdiff;
							FrmVisBmp.Height += Hdiff;
							FrmVisBmp.pbManuten.Image = (Image)DrwImg;
							FrmVisBmp.ShowDialog();
							FrmVisBmp.pbManuten.Image = null;
							DrwImg.Dispose();
						}
					}
					FrmVisBmp.Dispose();

					frmManutenReport frmManRep = new frmManutenReport();
					frmManRep.BeamMainForm1 = BeamMainForm1;
					// The report text typed in this dialog is read later from AG_sMsg, and only if
					// a device was reset.
					if (frmManRep.ShowDialog() == DialogResult.OK)
					{
						//CancellaAlarmSynoptic
                        SynopticPage tmpsynpge = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDef in tmpsynpge.digitalSynoptic1.synoptDevices)
						{
							if(synoptDef.Device.Notificable)
							{
                                if (tmpsynpge.synoptic.PasswordLevel >= synoptDef.Device.PassLevel)
								{
                                    if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
									{
										double dVal = 0;
                                        tmpsynpge.mod.ipc.SendDeviceValue(synoptDef.Device.MatrixLine, dVal);
                                        bResettato = true;
										break;
									}
								}
								else if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
								{
									// This warning can appear once for each matching device the
									// user may not reset, since the loop is not stopped here.
									MessageBox.Show(this.ParentForm, tmpsynpge.synoptic.synLang.GetMessage(6003), tmpsynpge.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
									
							}
						}

						if (bResettato)
						{
							string tmpPath;
							tmpPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="Bin";
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="CfgMac.Dll";
							StreamWriter sw = File.AppendText(tmpPath);
							// A semicolon inside sDescr or AG_sMsg is written as is, which shifts
							// the fields of that record for anything reading it by separator.
							sw.WriteLine(DateTime.Now.ToString() + ";" + mansel.sDescr  + ";" + frmManRep.AG_sMsg + ";");
							sw.Close();

							BeamMainForm1.AG_dtR7C2 = DateTime.Now;
							btnTastiManR7C2.ForeColor = SystemColors.ControlText;
							btnTastiManR7C2.Enabled = false;
							// StopPulse ends the button's pulsing after it has been disabled and
							// recoloured.
							btnTastiManR7C2.StopPulse();
							this.Refresh();
						}
					}
					frmManRep.Dispose();

				}
			}
			catch(Exception eccez)
			{
				MessageBox.Show(eccez.Message);
			}		
			
		}//end btnTastiManR7C2_Click
		
		
		
		/// <summary>
		/// Handler for R7C3, keyed by "btnTastiManR7C3", with its reset time kept in AG_dtR7C3.
		/// </summary>
		public void btnTastiManR7C3_Click(object sender, EventArgs e)
		{
			
			//Tasto Manutenzione

			try
			{
				
				string sDirManuten = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirManuten);
				bool trovato = false;
				BeamMainForm.stManutenzione mansel = new BeamMainForm.stManutenzione();

				for(int i =0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					mansel = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];

					// The name is a string literal, so a renamed button control still needs this
					// literal and the list entry updated to match.
					if(mansel.sNomeTasto == "btnTastiManR7C3")
					{
						trovato = true;
						break;
							
					}
				}
					
				if(trovato)
				{
					frmManutenBmp FrmVisBmp = new frmManutenBmp();
					FrmVisBmp.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirManuten + mansel.sBmp))
					{
						if(mansel.sBmp.ToUpperInvariant().IndexOf(".PDF") >=0)
						{ 
							ProcessStartInfo info = new ProcessStartInfo(sDirManuten + mansel.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = ProcessWindowStyle.Hidden;
							Process.Start(info);
							// The 250 ms pause applies only on the PDF route; the picture route
							// blocks in ShowDialog instead.
							Thread.Sleep(250);
						}
						else
						{
							Bitmap DrwImg = MainPreview.LoadBMP(sDirManuten + mansel.sBmp);
							int Wdiff = DrwImg.Width - FrmVisBmp.pbManuten.Width;
							int Hdiff = DrwImg.Height - FrmVisBmp.pbManuten.Height;
							FrmVisBmp.pbManuten.Width += Wdiff;
							FrmVisBmp.pbManuten.Height += Hdiff;
							FrmVisBmp.Width += Wdiff;
							FrmVisBmp.Height += Hdiff;
							FrmVisBmp.pbManuten.Image = (Image)DrwImg;
							// ShowDialog blocks until closed, so the bitmap stays alive for as
							// long as the picture is on screen.
							FrmVisBmp.ShowDialog();
							FrmVisBmp.pbManuten.Image = null;
							DrwImg.Dispose();
						}
					}
					FrmVisBmp.Dispose();

					frmManutenReport frmManRep = new frmManutenReport();
					frmManRep.BeamMainForm1 = BeamMainForm1;
					if (frmManRep.ShowDialog() == DialogResult.OK)
					{
						//CancellaAlarmSynoptic
                        SynopticPage tmpsynpge = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDef in tmpsynpge.digitalSynoptic1.synoptDevices)
						{
							if(synoptDef.Device.Notificable)
							{
                                // The level is read from the synoptic page on each pass, against
                                // each device's own PassLevel.
                                if (tmpsynpge.synoptic.PasswordLevel >= synoptDef.Device.PassLevel)
								{
                                    if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
									{
										double dVal = 0;
                                        tmpsynpge.mod.ipc.SendDeviceValue(synoptDef.Device.MatrixLine, dVal);
                                        bResettato = true;
										break;
									}
								}
								else if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
								{
									MessageBox.Show(this.ParentForm, tmpsynpge.synoptic.synLang.GetMessage(6003), tmpsynpge.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
									
							}
						}

						if (bResettato)
						{
							string tmpPath;
							tmpPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="Bin";
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="CfgMac.Dll";
							StreamWriter sw = File.AppendText(tmpPath);
							sw.WriteLine(DateTime.Now.ToString() + ";" + mansel.sDescr  + ";" + frmManRep.AG_sMsg + ";");
							sw.Close();

							// Written only after a successful reset and log write, so AG_dtR7C3
							// never changes for a cancelled report.
							BeamMainForm1.AG_dtR7C3 = DateTime.Now;
							btnTastiManR7C3.ForeColor = SystemColors.ControlText;
							btnTastiManR7C3.Enabled = false;
							btnTastiManR7C3.StopPulse();
							this.Refresh();
						}
					}
					frmManRep.Dispose();

				}

			}
			catch(Exception eccez)
			{
				MessageBox.Show(eccez.Message);
			}		

		}//end btnTastiManR7C3_Click
		
		
		

		/// <summary>
		/// Handler for R7C4. Its entry is matched on "btnTastiManR7C4", and a successful reset
		/// updates AG_dtR7C4.
		/// </summary>
		public void btnTastiManR7C4_Click(object sender, EventArgs e)
		{
			
			//Tasto Manutenzione

			try
			{
				string sDirManuten = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirManuten);
				bool trovato = false;
				BeamMainForm.stManutenzione mansel = new BeamMainForm.stManutenzione();

				for(int i =0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					mansel = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];

					// The list is searched from scratch on every click, so entries changed at run
					// time are picked up next time.
					if(mansel.sNomeTasto == "btnTastiManR7C4")
					{
						trovato = true;
						break;
							
					}
				}
					
				if(trovato)
				{
					frmManutenBmp FrmVisBmp = new frmManutenBmp();
					FrmVisBmp.BeamMainForm1 = BeamMainForm1;
					// An sBmp that is empty turns the path into the directory itself, which
					// File.Exists reports as not a file, so no document is shown.
					if(File.Exists(sDirManuten + mansel.sBmp))
					{
						if(mansel.sBmp.ToUpperInvariant().IndexOf(".PDF") >=0)
						{ 
							ProcessStartInfo info = new ProcessStartInfo(sDirManuten + mansel.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = ProcessWindowStyle.Hidden;
							Process.Start(info);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap DrwImg = MainPreview.LoadBMP(sDirManuten + mansel.sBmp);
							int Wdiff = DrwImg.Width - FrmVisBmp.pbManuten.Width;
							int Hdiff = DrwImg.Height - FrmVisBmp.pbManuten.Height;
							FrmVisBmp.pbManuten.Width += Wdiff;
							FrmVisBmp.pbManuten.Height += Hdiff;
							FrmVisBmp.Width += Wdiff;
							FrmVisBmp.Height += Hdiff;
							FrmVisBmp.pbManuten.Image = (Image)DrwImg;
							FrmVisBmp.ShowDialog();
							FrmVisBmp.pbManuten.Image = null;
							DrwImg.Dispose();
						}
					}
					FrmVisBmp.Dispose();

					frmManutenReport frmManRep = new frmManutenReport();
					frmManRep.BeamMainForm1 = BeamMainForm1;
					// Dialog results such as Cancel leave the device, the log and the button
					// untouched for this click.
					if (frmManRep.ShowDialog() == DialogResult.OK)
					{
						//CancellaAlarmSynoptic
                        SynopticPage tmpsynpge = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDef in tmpsynpge.digitalSynoptic1.synoptDevices)
						{
							if(synoptDef.Device.Notificable)
							{
                                if (tmpsynpge.synoptic.PasswordLevel >= synoptDef.Device.PassLevel)
								{
                                    if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
									{
										double dVal = 0;
                                        tmpsynpge.mod.ipc.SendDeviceValue(synoptDef.Device.MatrixLine, dVal);
                                        bResettato = true;
										break;
									}
								}
								else if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
								{
									// Messages come from the synoptic page's language object, so
									// they follow its current language.
									MessageBox.Show(this.ParentForm, tmpsynpge.synoptic.synLang.GetMessage(6003), tmpsynpge.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
									
							}
						}

						if (bResettato)
						{
							string tmpPath;
							tmpPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="Bin";
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="CfgMac.Dll";
							StreamWriter sw = File.AppendText(tmpPath);
							sw.WriteLine(DateTime.Now.ToString() + ";" + mansel.sDescr  + ";" + frmManRep.AG_sMsg + ";");
							sw.Close();

							// Recorded with the local clock, the same kind of value as the
							// timestamp in the log line.
							BeamMainForm1.AG_dtR7C4 = DateTime.Now;
							btnTastiManR7C4.ForeColor = SystemColors.ControlText;
							btnTastiManR7C4.Enabled = false;
							btnTastiManR7C4.StopPulse();
							this.Refresh();
						}
					}
					frmManRep.Dispose();

				}
			}
			catch(Exception eccez)
			{
				MessageBox.Show(eccez.Message);
			}		

		
		}//end btnTastiManR7C4_Click
		

		/// <summary>
		/// Handler for R7C5. It follows the same steps with key "btnTastiManR7C5" and field
		/// AG_dtR7C5.
		/// </summary>
		public void btnTastiManR7C5_Click(object sender, EventArgs e)
		{
			
			//Tasto Manutenzione

			try
			{
				string sDirManuten = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirManuten);
				bool trovato = false;
				BeamMainForm.stManutenzione mansel = new BeamMainForm.stManutenzione();

				for(int i =0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					mansel = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];

					// The lookup needs this exact key; the rest of the handler depends on the
					// entry it finds.
					if(mansel.sNomeTasto == "btnTastiManR7C5")
					{
						trovato = true;
						break;
							
					}
				}
					
				if(trovato)
				{
					frmManutenBmp FrmVisBmp = new frmManutenBmp();
					FrmVisBmp.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirManuten + mansel.sBmp))
					{
						// Any file whose name lacks ".PDF" is loaded as a picture, so LoadBMP must
						// accept it or the catch reports the failure.
						if(mansel.sBmp.ToUpperInvariant().IndexOf(".PDF") >=0)
						{ 
							ProcessStartInfo info = new ProcessStartInfo(sDirManuten + mansel.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = ProcessWindowStyle.Hidden;
							Process.Start(info);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap DrwImg = MainPreview.LoadBMP(sDirManuten + mansel.sBmp);
							int Wdiff = DrwImg.Width - FrmVisBmp.pbManuten.Width;
							int Hdiff = DrwImg.Height - FrmVisBmp.pbManuten.Height;
							FrmVisBmp.pbManuten.Width += Wdiff;
							FrmVisBmp.pbManuten.Height += Hdiff;
							FrmVisBmp.Width += Wdiff;
							FrmVisBmp.Height += Hdiff;
							FrmVisBmp.pbManuten.Image = (Image)DrwImg;
							FrmVisBmp.ShowDialog();
							FrmVisBmp.pbManuten.Image = null;
							DrwImg.Dispose();
						}
					}
					FrmVisBmp.Dispose();

					frmManutenReport frmManRep = new frmManutenReport();
					frmManRep.BeamMainForm1 = BeamMainForm1;
					if (frmManRep.ShowDialog() == DialogResult.OK)
					{
						//CancellaAlarmSynoptic
                        SynopticPage tmpsynpge = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDef in tmpsynpge.digitalSynoptic1.synoptDevices)
						{
							if(synoptDef.Device.Notificable)
							{
                                if (tmpsynpge.synoptic.PasswordLevel >= synoptDef.Device.PassLevel)
								{
                                    // Matching is by matrix line only; device names play no part
                                    // in choosing what to reset.
                                    if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
									{
										double dVal = 0;
                                        tmpsynpge.mod.ipc.SendDeviceValue(synoptDef.Device.MatrixLine, dVal);
                                        bResettato = true;
										break;
									}
								}
								else if (synoptDef.Device.MatrixLine == Convert.ToInt32(mansel.sTag))
								{
									MessageBox.Show(this.ParentForm, tmpsynpge.synoptic.synLang.GetMessage(6003), tmpsynpge.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
									
							}
						}

						if (bResettato)
						{
							string tmpPath;
							tmpPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="Bin";
							Funzioni.AggiungeSep(ref tmpPath);
							tmpPath +="CfgMac.Dll";
							StreamWriter sw = File.AppendText(tmpPath);
							sw.WriteLine(DateTime.Now.ToString() + ";" + mansel.sDescr  + ";" + frmManRep.AG_sMsg + ";");
							sw.Close();

							// The reset time, button colour, enabled state and pulse are updated
							// together, only on the reset path.
							BeamMainForm1.AG_dtR7C5 = DateTime.Now;
							btnTastiManR7C5.ForeColor = SystemColors.ControlText;
							btnTastiManR7C5.Enabled = false;
							btnTastiManR7C5.StopPulse();
							this.Refresh();
						}
					}
					frmManRep.Dispose();

				}
			}
			catch(Exception eccez)
			{
				// A failure at any step ends the click here, and the user sees only the exception
				// message.
				MessageBox.Show(eccez.Message);
			}		
			
		}//end btnTastiManR7C5_Click
		
		
	}//end end class
}//end namespace
