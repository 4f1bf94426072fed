/*
 * Handles clicks on eight maintenance buttons of the Manutenzione control, from R5C4 through R6C4,
 * and all eight run the same sequence. Each looks up its entry in BeamMainForm1.AG_aManutenzione
 * by button name and shows the entry's document: PDFs go to the shell, anything else is loaded
 * into frmManutenBmp sized to the picture. Only after that viewer closes does it open
 * frmManutenReport. On OK, it zeroes the device whose matrix line equals the entry's sTag through
 * the first synoptic page, if the page's password level allows. After a reset it appends a record
 * to a file, stores the time in the button's own AG_dt field on BeamMainForm1, and retires the
 * button.
 */
#region Using directives

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using DevComponents.DotNetBar;

#endregion

namespace BeamBoard
{
	/// <summary>
	/// Summary description for Manutenzione.
	/// </summary>
	public partial class Manutenzione : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Opens the document tied to btnTastiManR5C4, asks for a report and, on confirmation,
		/// resets the matching device and retires the button. Every exception, such as a missing
		/// synoptic page or a non-numeric tag, ends in the catch below.
		/// </summary>
		public void btnTastiManR5C4_Click(object sender, System.EventArgs e)
		{
			try
			{					
				// AG_sDirManuten is the folder holding the documents; AggiungeSep is applied to it
				// before the entry's sBmp file name is appended.
				string sDirRisorse = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirRisorse);
				bool bTrovato = false;
				BeamMainForm.stManutenzione stDati = new BeamMainForm.stManutenzione();
				// Linear search by button name. The first entry whose sNomeTasto matches wins, so
				// later duplicates are ignored. The cast throws if an element is not a
				// stManutenzione. On an empty list or no match, bTrovato stays false and the click
				// does nothing at all.
				for(int i=0;i<BeamMainForm1.AG_aManutenzione.Count;i++)
				{
					stDati = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];
					if(stDati.sNomeTasto == "btnTastiManR5C4")
					{
						bTrovato = true;
						break;
					}
				}

				if(bTrovato)
				{
					// The viewer form is created even when the file is missing or is a PDF, and is
					// disposed right after the display branch in every case.
					frmManutenBmp frmMan = new frmManutenBmp();
					frmMan.BeamMainForm1 = BeamMainForm1;
					// A missing file skips only the display; the report dialog below still opens.
					if(File.Exists(sDirRisorse + stDati.sBmp)==true)
					{
						
						// Looks for ".PDF" anywhere in the upper-cased name, so "Pompa.pdf" and
						// "POMPA.Pdf" both go to the shell, while every other name is loaded as an
						// image.
						if(stDati.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0)
						{
							ProcessStartInfo pStart = new ProcessStartInfo(sDirRisorse + stDati.sBmp);
							pStart.Verb = "Open";
							pStart.CreateNoWindow = true; 
							pStart.WindowStyle = ProcessWindowStyle.Hidden;

							// Process.Start returns without waiting for the launched viewer to
							// exit, so the report dialog can open while the document is still on
							// screen.
							Process.Start(pStart);
							// Blocks the UI thread for 250 ms after the launch, before the report
							// dialog is created.
							Thread.Sleep(250);
						}
						else
						{
							// Worked example: a 1024x700 image in a 640x480 picture box gives
							// DiffLarghezza 384 and DiffAltezza 220. Box and form both grow by
							// those amounts, so the margins around the box stay the same. A
							// smaller image gives negative differences and shrinks both.
							Bitmap bmp = MainPreview.LoadBMP(sDirRisorse + stDati.sBmp);				
							int DiffLarghezza = (bmp.Width - frmMan.pbManuten.Width);
							int DiffAltezza   = (bmp.Height - frmMan.pbManuten.Height);							
							frmMan.pbManuten.Width += DiffLarghezza;
							frmMan.pbManuten.Height += DiffAltezza;
							frmMan.Width += DiffLarghezza;
							frmMan.Height += DiffAltezza;			
							frmMan.pbManuten.Image = bmp;
							// Blocks until the operator closes the viewer. The image is detached
							// from the picture box before the bitmap is disposed, so the control
							// never keeps a disposed image.
							frmMan.ShowDialog();
							frmMan.pbManuten.Image = null;
							bmp.Dispose();
						}
					}										
					// Forms shown with ShowDialog are not disposed when closed, hence the explicit
					// Dispose of both dialogs.
					frmMan.Dispose();
					frmManutenReport frmSalvaAssistenza = new frmManutenReport();
					frmSalvaAssistenza.BeamMainForm1 = BeamMainForm1;
					// Any result other than OK, such as Cancel or closing the window, leaves the
					// device, the file and the button untouched.
					if(frmSalvaAssistenza.ShowDialog() == DialogResult.OK)
					{
						// Only the first entry of synoptics is used, and it must be a
						// SynopticPage; an empty collection or another type throws into the catch.
						SynopticPage SynPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						// Only notificable devices are considered. A device on matrix line sTag
						// (e.g. "37" gives 37) is reset to 0 through ipc when the page's
						// PasswordLevel is at least its PassLevel. The loop stops at that first
						// reset.
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDevice in SynPage.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device tmpDevice = synoptDevice.Device;
							if(tmpDevice.Notificable)
							{
								// When the level is too low, a matching device shows warning text
								// 6003 under title 0 instead, and the loop continues. Several
								// matching devices can each warn, and a later one with a lower
								// PassLevel can still be reset.
								if(SynPage.synoptic.PasswordLevel >= tmpDevice.PassLevel)
								{
									// sTag is converted again for each device compared. A tag
									// Convert.ToInt32 cannot parse throws FormatException into the
									// catch at the first notificable device reached.
									if(tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									{
										double  val = 0d;
										SynPage.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine,val);
										bResettato = true;										
										break;
									}
								}
								else if (tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									MessageBox.Show(this.ParentForm, SynPage.synoptic.synLang.GetMessage(6003), SynPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						// Nothing is written or changed when no device was reset, whether none
						// matched or the level was too low.
						if (bResettato)
						{
							// The path is GetDirBin's folder, then "Bin", then "CfgMac.Dll", with
							// AggiungeSep applied before each segment.
							string sFileDir = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"Bin";
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"CfgMac.Dll";

							// File.AppendText creates the file if absent and writes at its end.
							// Each reset adds one line "timestamp;description;report text;", with
							// the timestamp in the current culture's format and the text from the
							// dialog's AG_sMsg.
							StreamWriter sw = File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + stDati.sDescr + ";" + frmSalvaAssistenza.AG_sMsg + ";");
							sw.Close();

							// The reset time goes into this button's own field on the main form;
							// each handler writes a different AG_dt field.
							BeamMainForm1.AG_dtR5C4 = DateTime.Now;
							// Returns the text to the normal colour, stops the pulse and disables
							// the button; nothing in these handlers enables it again.
							this.btnTastiManR5C4.ForeColor = SystemColors.ControlText;
							this.btnTastiManR5C4.Enabled = false;
							this.btnTastiManR5C4.StopPulse();
							this.Refresh();
						}
					}
					frmSalvaAssistenza.Dispose();
				}
			}
			catch(Exception ex)
			{
				// Shows only the exception text in a message box with no owner, then the handler
				// returns.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same flow as the R5C4 handler, keyed on "btnTastiManR5C5" and stamping AG_dtR5C5. A
		/// change to the flow has to be repeated in all eight handlers.
		/// </summary>
		public void btnTastiManR5C5_Click(object sender, System.EventArgs e)
		{
			try
			{					
				string sDirRisorse = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirRisorse);
				bool bTrovato = false;
				BeamMainForm.stManutenzione stDati = new BeamMainForm.stManutenzione();
				for(int i=0;i<BeamMainForm1.AG_aManutenzione.Count;i++)
				{
					stDati = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];
					// The == comparison is exact and case-sensitive, so an entry named
					// "btntastimanr5c5" would not be found.
					if(stDati.sNomeTasto == "btnTastiManR5C5")
					{
						bTrovato = true;
						break;
					}
				}

				if(bTrovato)
				{
					frmManutenBmp frmMan = new frmManutenBmp();
					frmMan.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirRisorse + stDati.sBmp)==true)
					{
						
						if(stDati.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0)
						{
							ProcessStartInfo pStart = new ProcessStartInfo(sDirRisorse + stDati.sBmp);
							pStart.Verb = "Open";
							pStart.CreateNoWindow = true; 
							pStart.WindowStyle = ProcessWindowStyle.Hidden;

							Process.Start(pStart);
							Thread.Sleep(250);
						}
						else
						{
							// The bitmap is held in memory only while the viewer is open and is
							// disposed as soon as ShowDialog returns.
							Bitmap bmp = MainPreview.LoadBMP(sDirRisorse + stDati.sBmp);				
							int DiffLarghezza = (bmp.Width - frmMan.pbManuten.Width);
							int DiffAltezza   = (bmp.Height - frmMan.pbManuten.Height);							
							frmMan.pbManuten.Width += DiffLarghezza;
							frmMan.pbManuten.Height += DiffAltezza;
							frmMan.Width += DiffLarghezza;
							frmMan.Height += DiffAltezza;			
							frmMan.pbManuten.Image = bmp;
							frmMan.ShowDialog();
							frmMan.pbManuten.Image = null;
							bmp.Dispose();
						}
					}										
					frmMan.Dispose();
					frmManutenReport frmSalvaAssistenza = new frmManutenReport();
					frmSalvaAssistenza.BeamMainForm1 = BeamMainForm1;
					// The report dialog opens whether or not a document was shown, as long as an
					// entry was found.
					if(frmSalvaAssistenza.ShowDialog() == DialogResult.OK)
					{
						SynopticPage SynPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDevice in SynPage.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device tmpDevice = synoptDevice.Device;
							if(tmpDevice.Notificable)
							{
								if(SynPage.synoptic.PasswordLevel >= tmpDevice.PassLevel)
								{
									if(tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									{
										double  val = 0d;
										SynPage.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine,val);
										bResettato = true;										
										break;
									}
								}
								else if (tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									MessageBox.Show(this.ParentForm, SynPage.synoptic.synLang.GetMessage(6003), SynPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						if (bResettato)
						{
							string sFileDir = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"Bin";
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"CfgMac.Dll";

							StreamWriter sw = File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + stDati.sDescr + ";" + frmSalvaAssistenza.AG_sMsg + ";");
							sw.Close();
							// Written only after the file line is closed, so a failure while
							// appending leaves the button enabled and the time unchanged.
							BeamMainForm1.AG_dtR5C5 = DateTime.Now;
							this.btnTastiManR5C5.ForeColor = SystemColors.ControlText;
							this.btnTastiManR5C5.Enabled = false;
							this.btnTastiManR5C5.StopPulse();
							this.Refresh();
						}
					}
					frmSalvaAssistenza.Dispose();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handler for btnTastiManR5C6; its timestamp goes to AG_dtR5C6.
		/// </summary>
		public void btnTastiManR5C6_Click(object sender, System.EventArgs e)
		{
			try
			{					
				string sDirRisorse = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirRisorse);
				bool bTrovato = false;
				BeamMainForm.stManutenzione stDati = new BeamMainForm.stManutenzione();
				for(int i=0;i<BeamMainForm1.AG_aManutenzione.Count;i++)
				{
					stDati = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];
					if(stDati.sNomeTasto == "btnTastiManR5C6")
					{
						bTrovato = true;
						break;
					}
				}

				if(bTrovato)
				{
					frmManutenBmp frmMan = new frmManutenBmp();
					frmMan.BeamMainForm1 = BeamMainForm1;
					// The full path is the folder plus sBmp as stored, e.g. folder "C:\Man\" and
					// "Filtro.bmp" give "C:\Man\Filtro.bmp".
					if(File.Exists(sDirRisorse + stDati.sBmp)==true)
					{
						
						if(stDati.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0)
						{
							ProcessStartInfo pStart = new ProcessStartInfo(sDirRisorse + stDati.sBmp);
							pStart.Verb = "Open";
							pStart.CreateNoWindow = true; 
							pStart.WindowStyle = ProcessWindowStyle.Hidden;

							Process.Start(pStart);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDirRisorse + stDati.sBmp);				
							int DiffLarghezza = (bmp.Width - frmMan.pbManuten.Width);
							int DiffAltezza   = (bmp.Height - frmMan.pbManuten.Height);							
							frmMan.pbManuten.Width += DiffLarghezza;
							frmMan.pbManuten.Height += DiffAltezza;
							frmMan.Width += DiffLarghezza;
							frmMan.Height += DiffAltezza;			
							frmMan.pbManuten.Image = bmp;
							// The form was already resized to fit the image, so the picture box
							// shows it at its own size.
							frmMan.ShowDialog();
							frmMan.pbManuten.Image = null;
							bmp.Dispose();
						}
					}										
					frmMan.Dispose();
					frmManutenReport frmSalvaAssistenza = new frmManutenReport();
					frmSalvaAssistenza.BeamMainForm1 = BeamMainForm1;
					if(frmSalvaAssistenza.ShowDialog() == DialogResult.OK)
					{
						SynopticPage SynPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDevice in SynPage.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device tmpDevice = synoptDevice.Device;
							if(tmpDevice.Notificable)
							{
								if(SynPage.synoptic.PasswordLevel >= tmpDevice.PassLevel)
								{
									if(tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									{
										double  val = 0d;
										// The value sent is always 0; the matrix line comes from
										// the device itself, which equals the converted tag.
										SynPage.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine,val);
										bResettato = true;										
										break;
									}
								}
								else if (tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									MessageBox.Show(this.ParentForm, SynPage.synoptic.synLang.GetMessage(6003), SynPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						if (bResettato)
						{
							string sFileDir = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"Bin";
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"CfgMac.Dll";

							StreamWriter sw = File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + stDati.sDescr + ";" + frmSalvaAssistenza.AG_sMsg + ";");
							sw.Close();
							// If SendDeviceValue throws, bResettato is never set and this block is
							// skipped.
							BeamMainForm1.AG_dtR5C6 = DateTime.Now;
							this.btnTastiManR5C6.ForeColor = SystemColors.ControlText;
							this.btnTastiManR5C6.Enabled = false;
							this.btnTastiManR5C6.StopPulse();
							this.Refresh();
						}
					}
					frmSalvaAssistenza.Dispose();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handler for btnTastiManR5C7; its timestamp goes to AG_dtR5C7.
		/// </summary>
		public void btnTastiManR5C7_Click(object sender, System.EventArgs e)
		{
			try
			{					
				string sDirRisorse = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirRisorse);
				bool bTrovato = false;
				BeamMainForm.stManutenzione stDati = new BeamMainForm.stManutenzione();
				for(int i=0;i<BeamMainForm1.AG_aManutenzione.Count;i++)
				{
					stDati = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];
					if(stDati.sNomeTasto == "btnTastiManR5C7")
					{
						bTrovato = true;
						break;
					}
				}

				if(bTrovato)
				{
					frmManutenBmp frmMan = new frmManutenBmp();
					frmMan.BeamMainForm1 = BeamMainForm1;
					// A path built from an empty or absent sBmp names no file, so File.Exists is
					// false and only the report dialog follows.
					if(File.Exists(sDirRisorse + stDati.sBmp)==true)
					{
						
						if(stDati.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0)
						{
							ProcessStartInfo pStart = new ProcessStartInfo(sDirRisorse + stDati.sBmp);
							pStart.Verb = "Open";
							pStart.CreateNoWindow = true; 
							pStart.WindowStyle = ProcessWindowStyle.Hidden;

							Process.Start(pStart);
							Thread.Sleep(250);
						}
						else
						{
							// LoadBMP's result is used directly; an exception from loading goes to
							// the catch before any dialog is shown.
							Bitmap bmp = MainPreview.LoadBMP(sDirRisorse + stDati.sBmp);				
							int DiffLarghezza = (bmp.Width - frmMan.pbManuten.Width);
							int DiffAltezza   = (bmp.Height - frmMan.pbManuten.Height);							
							frmMan.pbManuten.Width += DiffLarghezza;
							frmMan.pbManuten.Height += DiffAltezza;
							frmMan.Width += DiffLarghezza;
							frmMan.Height += DiffAltezza;			
							frmMan.pbManuten.Image = bmp;
							frmMan.ShowDialog();
							frmMan.pbManuten.Image = null;
							bmp.Dispose();
						}
					}										
					frmMan.Dispose();
					frmManutenReport frmSalvaAssistenza = new frmManutenReport();
					frmSalvaAssistenza.BeamMainForm1 = BeamMainForm1;
					if(frmSalvaAssistenza.ShowDialog() == DialogResult.OK)
					{
						// Each confirmation scans the page's synoptDevices afresh, so the result
						// follows the current PasswordLevel.
						SynopticPage SynPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDevice in SynPage.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device tmpDevice = synoptDevice.Device;
							if(tmpDevice.Notificable)
							{
								if(SynPage.synoptic.PasswordLevel >= tmpDevice.PassLevel)
								{
									if(tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									{
										double  val = 0d;
										SynPage.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine,val);
										bResettato = true;										
										break;
									}
								}
								else if (tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									MessageBox.Show(this.ParentForm, SynPage.synoptic.synLang.GetMessage(6003), SynPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						if (bResettato)
						{
							string sFileDir = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"Bin";
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"CfgMac.Dll";

							StreamWriter sw = File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + stDati.sDescr + ";" + frmSalvaAssistenza.AG_sMsg + ";");
							sw.Close();
							// AG_dtR5C7 keeps only the latest reset time; earlier resets remain
							// only as lines in the file.
							BeamMainForm1.AG_dtR5C7 = DateTime.Now;
							this.btnTastiManR5C7.ForeColor = SystemColors.ControlText;
							this.btnTastiManR5C7.Enabled = false;
							this.btnTastiManR5C7.StopPulse();
							this.Refresh();
						}
					}
					frmSalvaAssistenza.Dispose();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handler for btnTastiManR6C1; its timestamp goes to AG_dtR6C1.
		/// </summary>
		public void btnTastiManR6C1_Click(object sender, System.EventArgs e)
		{
			try
			{					
				string sDirRisorse = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirRisorse);
				bool bTrovato = false;
				BeamMainForm.stManutenzione stDati = new BeamMainForm.stManutenzione();
				for(int i=0;i<BeamMainForm1.AG_aManutenzione.Count;i++)
				{
					stDati = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];
					// stDati keeps the last element examined; it is used below only when bTrovato
					// is true, that is, when it holds the matching entry.
					if(stDati.sNomeTasto == "btnTastiManR6C1")
					{
						bTrovato = true;
						break;
					}
				}

				if(bTrovato)
				{
					frmManutenBmp frmMan = new frmManutenBmp();
					frmMan.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirRisorse + stDati.sBmp)==true)
					{
						
						if(stDati.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0)
						{
							ProcessStartInfo pStart = new ProcessStartInfo(sDirRisorse + stDati.sBmp);
							pStart.Verb = "Open";
							pStart.CreateNoWindow = true; 
							pStart.WindowStyle = ProcessWindowStyle.Hidden;

							Process.Start(pStart);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDirRisorse + stDati.sBmp);				
							// Example: a 500x300 image in a 640x480 box gives -140 and -180, so
							// the form shrinks by the same amounts.
							int DiffLarghezza = (bmp.Width - frmMan.pbManuten.Width);
							int DiffAltezza   = (bmp.Height - frmMan.pbManuten.Height);							
							frmMan.pbManuten.Width += DiffLarghezza;
							frmMan.pbManuten.Height += DiffAltezza;
							frmMan.Width += DiffLarghezza;
							frmMan.Height += DiffAltezza;			
							frmMan.pbManuten.Image = bmp;
							frmMan.ShowDialog();
							frmMan.pbManuten.Image = null;
							bmp.Dispose();
						}
					}										
					frmMan.Dispose();
					frmManutenReport frmSalvaAssistenza = new frmManutenReport();
					frmSalvaAssistenza.BeamMainForm1 = BeamMainForm1;
					if(frmSalvaAssistenza.ShowDialog() == DialogResult.OK)
					{
						SynopticPage SynPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDevice in SynPage.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device tmpDevice = synoptDevice.Device;
							if(tmpDevice.Notificable)
							{
								if(SynPage.synoptic.PasswordLevel >= tmpDevice.PassLevel)
								{
									if(tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									{
										double  val = 0d;
										// break leaves the foreach after the first device reset;
										// other devices on the same line are not sent anything.
										SynPage.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine,val);
										bResettato = true;										
										break;
									}
								}
								else if (tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									MessageBox.Show(this.ParentForm, SynPage.synoptic.synLang.GetMessage(6003), SynPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						if (bResettato)
						{
							string sFileDir = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"Bin";
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"CfgMac.Dll";

							StreamWriter sw = File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + stDati.sDescr + ";" + frmSalvaAssistenza.AG_sMsg + ";");
							sw.Close();
							// Only a successful reset stamps AG_dtR6C1; a cancelled report or a
							// denied level leaves it as it was.
							BeamMainForm1.AG_dtR6C1 = DateTime.Now;
							this.btnTastiManR6C1.ForeColor = SystemColors.ControlText;
							this.btnTastiManR6C1.Enabled = false;
							this.btnTastiManR6C1.StopPulse();
							this.Refresh();
						}
					}
					frmSalvaAssistenza.Dispose();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handler for btnTastiManR6C2; its timestamp goes to AG_dtR6C2.
		/// </summary>
		public void btnTastiManR6C2_Click(object sender, System.EventArgs e)
		{
			try
			{					
				string sDirRisorse = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirRisorse);
				bool bTrovato = false;
				BeamMainForm.stManutenzione stDati = new BeamMainForm.stManutenzione();
				for(int i=0;i<BeamMainForm1.AG_aManutenzione.Count;i++)
				{
					stDati = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];
					if(stDati.sNomeTasto == "btnTastiManR6C2")
					{
						bTrovato = true;
						break;
					}
				}

				if(bTrovato)
				{
					frmManutenBmp frmMan = new frmManutenBmp();
					frmMan.BeamMainForm1 = BeamMainForm1;
					// Upper-casing with the invariant culture keeps the ".PDF" test independent of
					// the machine's language.
					if(File.Exists(sDirRisorse + stDati.sBmp)==true)
					{
						
						if(stDati.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0)
						{
							ProcessStartInfo pStart = new ProcessStartInfo(sDirRisorse + stDati.sBmp);
							pStart.Verb = "Open";
							pStart.CreateNoWindow = true; 
							pStart.WindowStyle = ProcessWindowStyle.Hidden;

							Process.Start(pStart);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDirRisorse + stDati.sBmp);				
							int DiffLarghezza = (bmp.Width - frmMan.pbManuten.Width);
							int DiffAltezza   = (bmp.Height - frmMan.pbManuten.Height);							
							frmMan.pbManuten.Width += DiffLarghezza;
							frmMan.pbManuten.Height += DiffAltezza;
							frmMan.Width += DiffLarghezza;
							frmMan.Height += DiffAltezza;			
							frmMan.pbManuten.Image = bmp;
							frmMan.ShowDialog();
							frmMan.pbManuten.Image = null;
							bmp.Dispose();
						}
					}										
					// The viewer is disposed before the report form is constructed, so at most one
					// of the two is open at a time.
					frmMan.Dispose();
					frmManutenReport frmSalvaAssistenza = new frmManutenReport();
					frmSalvaAssistenza.BeamMainForm1 = BeamMainForm1;
					if(frmSalvaAssistenza.ShowDialog() == DialogResult.OK)
					{
						SynopticPage SynPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDevice in SynPage.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device tmpDevice = synoptDevice.Device;
							if(tmpDevice.Notificable)
							{
								if(SynPage.synoptic.PasswordLevel >= tmpDevice.PassLevel)
								{
									if(tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									{
										double  val = 0d;
										// The reset is sent through the first synoptic page's ipc
										// object, whatever page the device belongs to.
										SynPage.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine,val);
										bResettato = true;										
										break;
									}
								}
								else if (tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									MessageBox.Show(this.ParentForm, SynPage.synoptic.synLang.GetMessage(6003), SynPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						if (bResettato)
						{
							string sFileDir = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"Bin";
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"CfgMac.Dll";

							StreamWriter sw = File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + stDati.sDescr + ";" + frmSalvaAssistenza.AG_sMsg + ";");
							sw.Close();
							// Same file and line format as every other handler, so lines from all
							// eight buttons are interleaved in time order.
							BeamMainForm1.AG_dtR6C2 = DateTime.Now;
							this.btnTastiManR6C2.ForeColor = SystemColors.ControlText;
							this.btnTastiManR6C2.Enabled = false;
							this.btnTastiManR6C2.StopPulse();
							this.Refresh();
						}
					}
					frmSalvaAssistenza.Dispose();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handler for btnTastiManR6C3; its timestamp goes to AG_dtR6C3.
		/// </summary>
		public void btnTastiManR6C3_Click(object sender, System.EventArgs e)
		{
			try
			{					
				string sDirRisorse = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirRisorse);
				bool bTrovato = false;
				BeamMainForm.stManutenzione stDati = new BeamMainForm.stManutenzione();
				for(int i=0;i<BeamMainForm1.AG_aManutenzione.Count;i++)
				{
					stDati = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];
					if(stDati.sNomeTasto == "btnTastiManR6C3")
					{
						bTrovato = true;
						break;
					}
				}

				if(bTrovato)
				{
					frmManutenBmp frmMan = new frmManutenBmp();
					frmMan.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirRisorse + stDati.sBmp)==true)
					{
						
						// The PDF branch never touches frmMan; that form is only created and
						// disposed.
						if(stDati.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0)
						{
							ProcessStartInfo pStart = new ProcessStartInfo(sDirRisorse + stDati.sBmp);
							pStart.Verb = "Open";
							pStart.CreateNoWindow = true; 
							pStart.WindowStyle = ProcessWindowStyle.Hidden;

							Process.Start(pStart);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDirRisorse + stDati.sBmp);				
							int DiffLarghezza = (bmp.Width - frmMan.pbManuten.Width);
							int DiffAltezza   = (bmp.Height - frmMan.pbManuten.Height);							
							frmMan.pbManuten.Width += DiffLarghezza;
							frmMan.pbManuten.Height += DiffAltezza;
							frmMan.Width += DiffLarghezza;
							frmMan.Height += DiffAltezza;			
							frmMan.pbManuten.Image = bmp;
							frmMan.ShowDialog();
							frmMan.pbManuten.Image = null;
							bmp.Dispose();
						}
					}										
					frmMan.Dispose();
					frmManutenReport frmSalvaAssistenza = new frmManutenReport();
					frmSalvaAssistenza.BeamMainForm1 = BeamMainForm1;
					if(frmSalvaAssistenza.ShowDialog() == DialogResult.OK)
					{
						SynopticPage SynPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						// Reset flag for this click; it stays false unless a matching device
						// passes the level check.
						bool bResettato = false;
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDevice in SynPage.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device tmpDevice = synoptDevice.Device;
							if(tmpDevice.Notificable)
							{
								if(SynPage.synoptic.PasswordLevel >= tmpDevice.PassLevel)
								{
									if(tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									{
										double  val = 0d;
										SynPage.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine,val);
										bResettato = true;										
										break;
									}
								}
								else if (tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									MessageBox.Show(this.ParentForm, SynPage.synoptic.synLang.GetMessage(6003), SynPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						if (bResettato)
						{
							string sFileDir = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"Bin";
							Funzioni.AggiungeSep(ref sFileDir);
							// The file name is fixed; all buttons append to the same "CfgMac.Dll"
							// under the Bin subfolder.
							sFileDir += @"CfgMac.Dll";

							StreamWriter sw = File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + stDati.sDescr + ";" + frmSalvaAssistenza.AG_sMsg + ";");
							sw.Close();
							// Refresh repaints the control at once so the disabled, non-pulsing
							// button shows before the handler returns.
							BeamMainForm1.AG_dtR6C3 = DateTime.Now;
							this.btnTastiManR6C3.ForeColor = SystemColors.ControlText;
							this.btnTastiManR6C3.Enabled = false;
							this.btnTastiManR6C3.StopPulse();
							this.Refresh();
						}
					}
					frmSalvaAssistenza.Dispose();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Handler for btnTastiManR6C4; its timestamp goes to AG_dtR6C4.
		/// </summary>
		public void btnTastiManR6C4_Click(object sender, System.EventArgs e)
		{
			try
			{					
				string sDirRisorse = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDirRisorse);
				bool bTrovato = false;
				BeamMainForm.stManutenzione stDati = new BeamMainForm.stManutenzione();
				for(int i=0;i<BeamMainForm1.AG_aManutenzione.Count;i++)
				{
					stDati = (BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[i];
					if(stDati.sNomeTasto == "btnTastiManR6C4")
					{
						bTrovato = true;
						break;
					}
				}

				if(bTrovato)
				{
					frmManutenBmp frmMan = new frmManutenBmp();
					frmMan.BeamMainForm1 = BeamMainForm1;
					if(File.Exists(sDirRisorse + stDati.sBmp)==true)
					{
						
						// An ".PDF" inside a folder name does not count; only sBmp, the stored
						// file name, is tested.
						if(stDati.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0)
						{
							ProcessStartInfo pStart = new ProcessStartInfo(sDirRisorse + stDati.sBmp);
							pStart.Verb = "Open";
							pStart.CreateNoWindow = true; 
							pStart.WindowStyle = ProcessWindowStyle.Hidden;

							Process.Start(pStart);
							Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDirRisorse + stDati.sBmp);				
							int DiffLarghezza = (bmp.Width - frmMan.pbManuten.Width);
							int DiffAltezza   = (bmp.Height - frmMan.pbManuten.Height);							
							frmMan.pbManuten.Width += DiffLarghezza;
							frmMan.pbManuten.Height += DiffAltezza;
							frmMan.Width += DiffLarghezza;
							frmMan.Height += DiffAltezza;			
							frmMan.pbManuten.Image = bmp;
							frmMan.ShowDialog();
							frmMan.pbManuten.Image = null;
							bmp.Dispose();
						}
					}										
					frmMan.Dispose();
					// AG_sMsg is read only after OK, when the operator's report text is written to
					// the file.
					frmManutenReport frmSalvaAssistenza = new frmManutenReport();
					frmSalvaAssistenza.BeamMainForm1 = BeamMainForm1;
					if(frmSalvaAssistenza.ShowDialog() == DialogResult.OK)
					{
						SynopticPage SynPage = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDevice in SynPage.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device tmpDevice = synoptDevice.Device;
							if(tmpDevice.Notificable)
							{
								if(SynPage.synoptic.PasswordLevel >= tmpDevice.PassLevel)
								{
									if(tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									{
										// A device whose Notificable is false is skipped even if
										// it sits on the tagged line, and raises no warning.
										double  val = 0d;
										SynPage.mod.ipc.SendDeviceValue(tmpDevice.MatrixLine,val);
										bResettato = true;										
										break;
									}
								}
								else if (tmpDevice.MatrixLine == Convert.ToInt32(stDati.sTag))
									MessageBox.Show(this.ParentForm, SynPage.synoptic.synLang.GetMessage(6003), SynPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

						if (bResettato)
						{
							string sFileDir = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"Bin";
							Funzioni.AggiungeSep(ref sFileDir);
							sFileDir += @"CfgMac.Dll";

							StreamWriter sw = File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + stDati.sDescr + ";" + frmSalvaAssistenza.AG_sMsg + ";");
							sw.Close();
							// This is the last of the eight handlers; its field is AG_dtR6C4 and
							// its button btnTastiManR6C4.
							BeamMainForm1.AG_dtR6C4 = DateTime.Now;
							this.btnTastiManR6C4.ForeColor = SystemColors.ControlText;
							this.btnTastiManR6C4.Enabled = false;
							this.btnTastiManR6C4.StopPulse();
							this.Refresh();
						}
					}
					frmSalvaAssistenza.Dispose();
				}
			}
			catch(Exception ex)
			{
				// Any exception from lookup, display, reset or file writing ends the click here
				// without further steps.
				MessageBox.Show(ex.Message);
			}
		}
	}
}
