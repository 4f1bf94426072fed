/*
 * Implements a maintenance panel whose buttons are named by grid position; each shown click
 * handler runs the same workflow for one maintenance entry. A handler finds the entry in the main
 * form's AG_aManutenzione list whose sNomeTasto equals its own button name. It shows the entry's
 * document: a PDF through the shell, anything else as an image in a dialog sized to fit. It then
 * opens a report dialog, and on OK it scans the first synoptic page for a notifiable device on the
 * entry's sTag matrix line. If the password level allows, it sends 0 to that line, appends a line
 * to the report file, stores the reset time on the main form and disables the button.
 * BeamMainForm1 must be assigned before any click, because every handler reads its directory, list
 * and synoptic pages.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ComponentModel;
using DevComponents.DotNetBar;

namespace BeamBoard
{
	public partial class Manutenzione : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Helper created in the constructor. The handlers use only AggiungeSep, which takes a path
		/// by ref and is called each time before a folder or file name is concatenated onto it.
		/// </summary>
		public FunzioniGlobali	Funzioni;
        /// <summary>
        /// Buttons are named by row and column. Each shown handler finds its maintenance entry by
        /// comparing sNomeTasto with its own button name written as a literal string. Renaming a
        /// field therefore stops its handler from finding an entry unless the list data is renamed
        /// too.
        /// </summary>
        public DevComponents.DotNetBar.ButtonX btnTastiManR3C3;
        public DevComponents.DotNetBar.ButtonX btnTastiManR2C1;
        public DevComponents.DotNetBar.ButtonX btnTastiManR1C2;
        public DevComponents.DotNetBar.ButtonX btnTastiManR1C3;
        public DevComponents.DotNetBar.ButtonX btnTastiManR2C3;
        public DevComponents.DotNetBar.ButtonX btnTastiManR1C4;
        public DevComponents.DotNetBar.ButtonX btnTastiManR1C6;
        public DevComponents.DotNetBar.ButtonX btnTastiManR1C1;
        public DevComponents.DotNetBar.ButtonX btnTastiManR2C2;
        public DevComponents.DotNetBar.ButtonX btnTastiManR1C5;
        public DevComponents.DotNetBar.ButtonX btnTastiManR3C1;
        public DevComponents.DotNetBar.ButtonX btnTastiManR4C1;
        public DevComponents.DotNetBar.ButtonX btnTastiManR4C2;
        public DevComponents.DotNetBar.ButtonX btnTastiManR4C3;
        public DevComponents.DotNetBar.ButtonX btnTastiManR4C4;
        public DevComponents.DotNetBar.ButtonX btnTastiManR3C2;
        public DevComponents.DotNetBar.ButtonX btnTastiManR4C5;
        public DevComponents.DotNetBar.ButtonX btnTastiManR3C4;
        public DevComponents.DotNetBar.ButtonX btnTastiManR4C6;
        public DevComponents.DotNetBar.ButtonX btnTastiManR5C1;
        public DevComponents.DotNetBar.ButtonX btnTastiManR5C2;
        public DevComponents.DotNetBar.ButtonX btnTastiManR4C7;
        public DevComponents.DotNetBar.ButtonX btnTastiManR2C5;
        public DevComponents.DotNetBar.ButtonX btnTastiManR2C4;
        public DevComponents.DotNetBar.ButtonX btnTastiManR5C3;
        public DevComponents.DotNetBar.ButtonX btnTastiManR5C4;
        public DevComponents.DotNetBar.ButtonX btnTastiManR5C5;
        public DevComponents.DotNetBar.ButtonX btnTastiManR5C6;
        public DevComponents.DotNetBar.ButtonX btnTastiManR1C7;
        public DevComponents.DotNetBar.ButtonX btnTastiManR2C6;
        public DevComponents.DotNetBar.ButtonX btnTastiManR5C7;
        public DevComponents.DotNetBar.ButtonX btnTastiManR3C7;
        public DevComponents.DotNetBar.ButtonX btnTastiManR3C6;
        public DevComponents.DotNetBar.ButtonX btnTastiManR3C5;
        public DevComponents.DotNetBar.ButtonX btnTastiManR2C7;
        public DevComponents.DotNetBar.ButtonX btnTastiManR7C1;
        public DevComponents.DotNetBar.ButtonX btnTastiManR6C7;
        public DevComponents.DotNetBar.ButtonX btnTastiManR6C6;
        public DevComponents.DotNetBar.ButtonX btnTastiManR6C5;
        public DevComponents.DotNetBar.ButtonX btnTastiManR6C4;
        public DevComponents.DotNetBar.ButtonX btnTastiManR6C3;
        public DevComponents.DotNetBar.ButtonX btnTastiManR6C2;
        public DevComponents.DotNetBar.ButtonX btnTastiManR6C1;
        public DevComponents.DotNetBar.ButtonX btnTastiManR7C7;
        public DevComponents.DotNetBar.ButtonX btnTastiManR7C6;
        public DevComponents.DotNetBar.ButtonX btnTastiManR7C5;
        public DevComponents.DotNetBar.ButtonX btnTastiManR7C4;
        public DevComponents.DotNetBar.ButtonX btnTastiManR7C3;
        public DevComponents.DotNetBar.ButtonX btnTastiManR7C2;
        public System.Windows.Forms.Panel panel;

        /// <summary>
        /// Owner form that supplies AG_sDirManuten, AG_aManutenzione, _devicesAndMsg and the
        /// AG_dtR1Cx timestamps. Nothing here assigns it, so a click before it is set throws
        /// NullReferenceException, which the handler's catch reports in a message box.
        /// </summary>
        public BeamMainForm BeamMainForm1;
        public bool AG_bResize;
        public bool AG_bManutenzioneLoad;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the designer controls, then the helper instance that every click handler calls.
        /// </summary>
        public Manutenzione()
		{
			InitializeComponent();
			Funzioni = new FunzioniGlobali();
		}

		#region Unused event handlers

		private void btnTastiFunP1R1F3_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{

		}

		private void btnTastiFunP1R1F3_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{

		}

		private void btnTastiFunP1R1F3_DragLeave(object sender, System.EventArgs e)
		{
		}

		private void btnTastiFunP1R1F3_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{

		}

		#endregion

		#region Event handlers
		/// <summary>
		/// Full maintenance workflow for the row 1, column 1 button. It finds the entry, shows the
		/// document, shows the report dialog, resets the device on the entry's matrix line, logs
		/// the reset and disables the button. The six handlers that follow repeat this body and
		/// differ only in the button name and the AG_dtR1Cx field. Every failure inside the try
		/// ends in the single message box of the catch, and the forms created before the failure
		/// are not disposed there.
		/// </summary>
		public void btnTastiManR1C1_Click(object sender, System.EventArgs e)
		{
			try
			{
				string	sPathManutention;
				string	sFile;
				int		iIndex;
				bool	bManualPress;

				// Maintenance folder from the main form. The entry's sBmp file name is later
				// appended directly to it, so the path has to be passed through AggiungeSep first.
				sPathManutention = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sPathManutention);

				bManualPress = false;
				BeamMainForm.stManutenzione stManutenz = new BeamMainForm.stManutenzione();
				// Linear search in which the first match wins, so with duplicate entries for one
				// button only the earliest is used. When nothing matches, stManutenz still holds
				// the last entry read, so bManualPress alone decides whether anything happens. An
				// empty list leaves the flag false and the click does nothing.
				for (iIndex = 0; iIndex < BeamMainForm1.AG_aManutenzione.Count; iIndex++)
				{
					stManutenz = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[iIndex];
					if (stManutenz.sNomeTasto == "btnTastiManR1C1")
					{
						bManualPress = true;
						break;
					}
				}
				// No entry for this button means no document, no report dialog and no reset.
				if (bManualPress) //Se ho premuto e ho letto il tasto
				{    
					// Created even when the file is missing or is a PDF. It is disposed after the
					// document step in every case.
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1; 
					sFile = sPathManutention + stManutenz.sBmp;
					// If the file is missing, the document step is skipped silently, but the
					// report dialog below still opens.
					if (System.IO.File.Exists(sFile))
					{
						// Case-insensitive test anywhere in the name, not only at the end. For
						// example, "Filtro.pdf" and "FILTRO.PDF" both take the shell branch, while
						// "filtro.bmp" goes to the image branch.
						if (stManutenz.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							// Opens the file with the Open verb, so the program associated with
							// the file type runs as a separate process. Process.Start returns
							// without waiting for the viewer to close, so the report dialog can
							// appear while the PDF is still open.
							System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sPathManutention+stManutenz.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							System.Diagnostics.Process.Start(info);
							// Blocks the UI thread for 250 ms before the handler moves on to the
							// report dialog.
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							// Any file without ".PDF" in its name is loaded as an image. A load
							// failure ends the handler through the catch.
							Bitmap bm = MainPreview.LoadBMP(sPathManutention+stManutenz.sBmp);
							// The form is resized by the same amount as the picture box, so the
							// margins around it stay as designed. For example, an 800x600 image in
							// a 640x480 box gives differences of 160 and 120, and both box and
							// form grow by those amounts. A smaller image gives negative
							// differences and shrinks both.
							int BmpDiffWidth = bm.Width - frmBmp.pbManuten.Width;
							int BmpDiffHeight = bm.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += BmpDiffWidth;
							frmBmp.pbManuten.Height += BmpDiffHeight;
							frmBmp.Width += BmpDiffWidth;    
							frmBmp.Height += BmpDiffHeight;    
							frmBmp.pbManuten.Image = bm;
							// Modal, so the handler continues only after the user closes the image
							// dialog.
							frmBmp.ShowDialog();
							// Detaches the bitmap before disposing it, so the picture box never
							// holds a disposed image.
							frmBmp.pbManuten.Image = null;
							bm.Dispose();
						}
					}
					frmBmp.Dispose();

					// Shown whether or not a document was displayed. Only an OK result leads to
					// the device reset.
					frmManutenReport FrmManutenReport = new frmManutenReport();
					FrmManutenReport.BeamMainForm1 = BeamMainForm1;
					if (FrmManutenReport.ShowDialog() == DialogResult.OK)  
					{
						// Only the first synoptic page is searched. If that element is not a
						// SynopticPage, or the list is empty, the exception ends the handler
						// through the catch.
						SynopticPage page = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct iDevice in page.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device Device = iDevice.Device;
							// Devices that are not notifiable are skipped entirely, even when
							// their matrix line matches.
							if (Device.Notificable)
							{
								// The page's current password level must be at least the device's
								// level. If it is lower, the else branch below only warns when the
								// line matches.
								if (page.synoptic.PasswordLevel >= Device.PassLevel)
								{ 
									if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
									{
										// Writes 0 to the device's matrix line and stops the scan,
										// so only the first permitted matching device is reset.
										page.mod.ipc.SendDeviceValue(Device.MatrixLine, 0);
										bResettato = true;
										break;         
									}
								}
								else if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
								{ 
									// Warns without stopping the scan. Several matching devices
									// with too high a level each raise a warning, and a later
									// permitted match can still reset.
									MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
										page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),MessageBoxButtons.OK, MessageBoxIcon.Warning); 
								}
							}
						}
						// The log, the timestamp and the button state change only if a value was
						// actually sent.
						if (bResettato)
						{
							// The report path is the bin directory, then the "Bin" folder, then
							// the file name, with AggiungeSep applied before each name is
							// appended.
							string sFileReport = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "Bin";    
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "CfgMac.Dll";
							// AppendText creates the file if it does not exist and otherwise
							// writes at its end. Each reset adds one line of the form
							// "timestamp;description;report message;". The timestamp uses the
							// current culture's default DateTime format.
							System.IO.StreamWriter fileOut = System.IO.File.AppendText(sFileReport);
							fileOut.WriteLine(System.DateTime.Now.ToString()+";"+stManutenz.sDescr+";"+FrmManutenReport.AG_sMsg+";");
							fileOut.Close();
							// Stores the reset time for this button on the main form, where other
							// code can read it.
							BeamMainForm1.AG_dtR1C1 = DateTime.Now;
							// Restores the normal text color and disables the button, so the same
							// entry cannot be reset again from here until something re-enables it.
							btnTastiManR1C1.ForeColor = System.Drawing.SystemColors.ControlText;
							btnTastiManR1C1.Enabled =false;

							// Stops the button's pulse effect. Refresh repaints the control right
							// away instead of waiting for the next paint message.
							this.btnTastiManR1C1.StopPulse();
							this.Refresh();
						}
					}
					// Disposed whether or not the user confirmed. AG_sMsg has already been read
					// into the log line by this point.
					FrmManutenReport.Dispose();
				}  
			}
			catch(Exception ex)
			{
				// Reports any failure in the workflow, including parsing, file and cast errors, as
				// a bare message with no title.
				MessageBox.Show(ex.Message); 
			} 
		}

		/// <summary>
		/// Same workflow as btnTastiManR1C1_Click, keyed on "btnTastiManR1C2" and recording the
		/// reset in AG_dtR1C2. A change to the shared workflow must be repeated in each of these
		/// handlers.
		/// </summary>
		public void btnTastiManR1C2_Click(object sender, System.EventArgs e)
		{
			try
			{
				string	sPathManutention, sFile;
				int		iIndex;
				bool	bManualPress;

				sPathManutention = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sPathManutention);

				bManualPress = false;
				BeamMainForm.stManutenzione stManutenz = new BeamMainForm.stManutenzione();
				for (iIndex = 0; iIndex < BeamMainForm1.AG_aManutenzione.Count; iIndex++)
				{
					stManutenz = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[iIndex];
					// Must match the button name this handler belongs to. A copied handler that
					// keeps another button's name would act on that button's entry.
					if (stManutenz.sNomeTasto == "btnTastiManR1C2")
					{
						bManualPress = true;
						break;
					}
				}
				if (bManualPress) //Se ho premuto e ho letto il tasto
				{    
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1; 
					sFile = sPathManutention + stManutenz.sBmp;
					if (System.IO.File.Exists(sFile))
					{
						if (stManutenz.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sPathManutention + stManutenz.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							System.Diagnostics.Process.Start(info);
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bm = MainPreview.LoadBMP(sPathManutention + stManutenz.sBmp);
							int BmpDiffWidth = bm.Width - frmBmp.pbManuten.Width;
							int BmpDiffHeight = bm.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += BmpDiffWidth;
							frmBmp.pbManuten.Height += BmpDiffHeight;
							frmBmp.Width += BmpDiffWidth;
							frmBmp.Height += BmpDiffHeight;
							frmBmp.pbManuten.Image = bm;
							// Modal display of the scaled image dialog. The bitmap is released
							// only after the dialog closes.
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bm.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport FrmManutenReport = new frmManutenReport();
					FrmManutenReport.BeamMainForm1 = BeamMainForm1;
					if (FrmManutenReport.ShowDialog() == DialogResult.OK)  
					{
						SynopticPage page = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct iDevice in page.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device Device = iDevice.Device;
							if (Device.Notificable)
							{
								if (page.synoptic.PasswordLevel >= Device.PassLevel)
								{ 
									if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
									{
										// First permitted device on the tag's matrix line receives
										// 0, and the scan ends.
										page.mod.ipc.SendDeviceValue(Device.MatrixLine, 0);
										bResettato = true;
										break;         
									}
								}
								else if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
								{ 
									MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
										page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),MessageBoxButtons.OK, MessageBoxIcon.Warning); 
								}
							}
						}
						if (bResettato)
						{
							string sFileReport = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "Bin";    
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "CfgMac.Dll";
							System.IO.StreamWriter fileOut = System.IO.File.AppendText(sFileReport);
							fileOut.WriteLine(System.DateTime.Now.ToString()+";"+stManutenz.sDescr+";"+FrmManutenReport.AG_sMsg+";");
							fileOut.Close();
							// The button-specific timestamp field. Setting the wrong AG_dtR1Cx
							// field would credit the reset to another button.
							BeamMainForm1.AG_dtR1C2 = DateTime.Now;
							btnTastiManR1C2.ForeColor = System.Drawing.SystemColors.ControlText;
							btnTastiManR1C2.Enabled =false;
							this.btnTastiManR1C2.StopPulse();
							this.Refresh();
						}
					}
					FrmManutenReport.Dispose();
				}  
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message); 
			} 
		}

		/// <summary>
		/// Row 1, column 3 version of the shared workflow. It matches "btnTastiManR1C3" and stores
		/// its reset time in AG_dtR1C3.
		/// </summary>
		public void btnTastiManR1C3_Click(object sender, System.EventArgs e)
		{
			try
			{
				string	sPathManutention, sFile;
				int		iIndex;
				bool	bManualPress;

				sPathManutention = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sPathManutention);

				bManualPress = false;
				BeamMainForm.stManutenzione stManutenz = new BeamMainForm.stManutenzione();
				for (iIndex = 0; iIndex < BeamMainForm1.AG_aManutenzione.Count; iIndex++)
				{
					stManutenz = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[iIndex];
					if (stManutenz.sNomeTasto == "btnTastiManR1C3")
					{
						bManualPress = true;
						break;
					}
				}
				if (bManualPress) //Se ho premuto e ho letto il tasto
				{    
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1; 
					sFile = sPathManutention + stManutenz.sBmp;
					// Missing document file: nothing is shown, but the report dialog still
					// follows.
					if (System.IO.File.Exists(sFile))
					{
						if (stManutenz.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sPathManutention + stManutenz.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							System.Diagnostics.Process.Start(info);
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bm = MainPreview.LoadBMP(sPathManutention + stManutenz.sBmp);
							int BmpDiffWidth = bm.Width - frmBmp.pbManuten.Width;
							int BmpDiffHeight = bm.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += BmpDiffWidth;
							frmBmp.pbManuten.Height += BmpDiffHeight;
							frmBmp.Width += BmpDiffWidth;
							frmBmp.Height += BmpDiffHeight;
							frmBmp.pbManuten.Image = bm;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bm.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport FrmManutenReport = new frmManutenReport();
					FrmManutenReport.BeamMainForm1 = BeamMainForm1;
					if (FrmManutenReport.ShowDialog() == DialogResult.OK)  
					{
						SynopticPage page = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct iDevice in page.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device Device = iDevice.Device;
							if (Device.Notificable)
							{
								if (page.synoptic.PasswordLevel >= Device.PassLevel)
								{ 
									if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
									{
										// Resets the matched device's line to 0. A device with the
										// right tag but an insufficient level never reaches this
										// line.
										page.mod.ipc.SendDeviceValue(Device.MatrixLine, 0);
										bResettato = true;
										break;         
									}
								}
								else if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
								{ 
									MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
										page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),MessageBoxButtons.OK, MessageBoxIcon.Warning); 
								}
							}
						}
						if (bResettato)
						{
							string sFileReport = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "Bin";    
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "CfgMac.Dll";
							System.IO.StreamWriter fileOut = System.IO.File.AppendText(sFileReport);
							fileOut.WriteLine(System.DateTime.Now.ToString()+";"+stManutenz.sDescr+";"+FrmManutenReport.AG_sMsg+";");
							fileOut.Close();
							// Reset time for row 1, column 3, set only after the log line has been
							// written.
							BeamMainForm1.AG_dtR1C3 = DateTime.Now;
							btnTastiManR1C3.ForeColor = System.Drawing.SystemColors.ControlText;
							btnTastiManR1C3.Enabled =false;
							this.btnTastiManR1C3.StopPulse();
							this.Refresh();
						}
					}
					FrmManutenReport.Dispose();
				}  
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message); 
			} 
		}

		/// <summary>
		/// Row 1, column 4 version of the shared workflow. It matches "btnTastiManR1C4" and stores
		/// its reset time in AG_dtR1C4.
		/// </summary>
		public void btnTastiManR1C4_Click(object sender, System.EventArgs e)
		{
			try
			{
				string	sPathManutention, sFile;
				int		iIndex;
				bool	bManualPress;

				sPathManutention = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sPathManutention);

				bManualPress = false;
				BeamMainForm.stManutenzione stManutenz = new BeamMainForm.stManutenzione();
				for (iIndex = 0; iIndex < BeamMainForm1.AG_aManutenzione.Count; iIndex++)
				{
					stManutenz = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[iIndex];
					if (stManutenz.sNomeTasto == "btnTastiManR1C4")
					{
						bManualPress = true;
						break;
					}
				}
				if (bManualPress) //Se ho premuto e ho letto il tasto
				{    
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1; 
					sFile = sPathManutention + stManutenz.sBmp;
					if (System.IO.File.Exists(sFile))
					{
						// Same ".PDF" substring test as the other handlers, applied after
						// uppercasing the name.
						if (stManutenz.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sPathManutention + stManutenz.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							System.Diagnostics.Process.Start(info);
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bm = MainPreview.LoadBMP(sPathManutention + stManutenz.sBmp);
							int BmpDiffWidth = bm.Width - frmBmp.pbManuten.Width;
							int BmpDiffHeight = bm.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += BmpDiffWidth;
							frmBmp.pbManuten.Height += BmpDiffHeight;
							frmBmp.Width += BmpDiffWidth;
							frmBmp.Height += BmpDiffHeight;
							frmBmp.pbManuten.Image = bm;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bm.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport FrmManutenReport = new frmManutenReport();
					FrmManutenReport.BeamMainForm1 = BeamMainForm1;
					if (FrmManutenReport.ShowDialog() == DialogResult.OK)  
					{
						SynopticPage page = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct iDevice in page.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device Device = iDevice.Device;
							if (Device.Notificable)
							{
								if (page.synoptic.PasswordLevel >= Device.PassLevel)
								{ 
									if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
									{
										// Only the first permitted matching device on page 0 is
										// reset.
										page.mod.ipc.SendDeviceValue(Device.MatrixLine, 0);
										bResettato = true;
										break;         
									}
								}
								else if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
								{ 
									MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
										page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),MessageBoxButtons.OK, MessageBoxIcon.Warning); 
								}
							}
						}
						if (bResettato)
						{
							string sFileReport = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "Bin";    
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "CfgMac.Dll";
							System.IO.StreamWriter fileOut = System.IO.File.AppendText(sFileReport);
							fileOut.WriteLine(System.DateTime.Now.ToString()+";"+stManutenz.sDescr+";"+FrmManutenReport.AG_sMsg+";");
							fileOut.Close();
							// Reset time for row 1, column 4.
							BeamMainForm1.AG_dtR1C4 = DateTime.Now;
							btnTastiManR1C4.ForeColor = System.Drawing.SystemColors.ControlText;
							btnTastiManR1C4.Enabled =false;
							this.btnTastiManR1C4.StopPulse();
							this.Refresh();
						}
					}
					FrmManutenReport.Dispose();
				}  
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message); 
			} 
		}

		/// <summary>
		/// Row 1, column 5 version of the shared workflow. It matches "btnTastiManR1C5" and stores
		/// its reset time in AG_dtR1C5.
		/// </summary>
		public void btnTastiManR1C5_Click(object sender, System.EventArgs e)
		{
			try
			{
				string	sPathManutention, sFile;
				int		iIndex;
				bool	bManualPress;

				sPathManutention = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sPathManutention);

				bManualPress = false;
				BeamMainForm.stManutenzione stManutenz = new BeamMainForm.stManutenzione();
				for (iIndex = 0; iIndex < BeamMainForm1.AG_aManutenzione.Count; iIndex++)
				{
					stManutenz = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[iIndex];
					if (stManutenz.sNomeTasto == "btnTastiManR1C5")
					{
						bManualPress = true;
						break;
					}
				}
				if (bManualPress) //Se ho premuto e ho letto il tasto
				{    
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1; 
					sFile = sPathManutention + stManutenz.sBmp;
					if (System.IO.File.Exists(sFile))
					{
						if (stManutenz.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sPathManutention + stManutenz.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							System.Diagnostics.Process.Start(info);
							// Blocks the UI thread for 250 ms after starting the PDF viewer.
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bm = MainPreview.LoadBMP(sPathManutention + stManutenz.sBmp);
							int BmpDiffWidth = bm.Width - frmBmp.pbManuten.Width;
							int BmpDiffHeight = bm.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += BmpDiffWidth;
							frmBmp.pbManuten.Height += BmpDiffHeight;
							frmBmp.Width += BmpDiffWidth;
							frmBmp.Height += BmpDiffHeight;
							frmBmp.pbManuten.Image = bm;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bm.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport FrmManutenReport = new frmManutenReport();
					FrmManutenReport.BeamMainForm1 = BeamMainForm1;
					if (FrmManutenReport.ShowDialog() == DialogResult.OK)  
					{
						SynopticPage page = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct iDevice in page.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device Device = iDevice.Device;
							if (Device.Notificable)
							{
								if (page.synoptic.PasswordLevel >= Device.PassLevel)
								{ 
									if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
									{
										page.mod.ipc.SendDeviceValue(Device.MatrixLine, 0);
										bResettato = true;
										break;         
									}
								}
								else if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
								{ 
									MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
										page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),MessageBoxButtons.OK, MessageBoxIcon.Warning); 
								}
							}
						}
						if (bResettato)
						{
							string sFileReport = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "Bin";    
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "CfgMac.Dll";
							System.IO.StreamWriter fileOut = System.IO.File.AppendText(sFileReport);
							// Appends one semicolon-terminated record per confirmed reset.
							// Cancelling the report dialog writes nothing.
							fileOut.WriteLine(System.DateTime.Now.ToString()+";"+stManutenz.sDescr+";"+FrmManutenReport.AG_sMsg+";");
							fileOut.Close();
							// Reset time for row 1, column 5.
							BeamMainForm1.AG_dtR1C5 = DateTime.Now;
							btnTastiManR1C5.ForeColor = System.Drawing.SystemColors.ControlText;
							btnTastiManR1C5.Enabled =false;
							this.btnTastiManR1C5.StopPulse();
							this.Refresh();
						}
					}
					FrmManutenReport.Dispose();
				}  
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message); 
			} 
		}

		/// <summary>
		/// Row 1, column 6 version of the shared workflow. It matches "btnTastiManR1C6" and stores
		/// its reset time in AG_dtR1C6.
		/// </summary>
		public void btnTastiManR1C6_Click(object sender, System.EventArgs e)
		{
			try
			{
				string	sPathManutention, sFile;
				int		iIndex;
				bool	bManualPress;

				sPathManutention = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sPathManutention);

				bManualPress = false;
				BeamMainForm.stManutenzione stManutenz = new BeamMainForm.stManutenzione();
				for (iIndex = 0; iIndex < BeamMainForm1.AG_aManutenzione.Count; iIndex++)
				{
					stManutenz = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[iIndex];
					if (stManutenz.sNomeTasto == "btnTastiManR1C6")
					{
						bManualPress = true;
						break;
					}
				}
				if (bManualPress) //Se ho premuto e ho letto il tasto
				{    
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1; 
					sFile = sPathManutention + stManutenz.sBmp;
					if (System.IO.File.Exists(sFile))
					{
						if (stManutenz.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sPathManutention + stManutenz.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							System.Diagnostics.Process.Start(info);
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bm = MainPreview.LoadBMP(sPathManutention + stManutenz.sBmp);
							// Size difference between the image and the box. The same value is
							// applied to the box and to the form so the margins are kept.
							int BmpDiffWidth = bm.Width - frmBmp.pbManuten.Width;
							int BmpDiffHeight = bm.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += BmpDiffWidth;
							frmBmp.pbManuten.Height += BmpDiffHeight;
							frmBmp.Width += BmpDiffWidth;
							frmBmp.Height += BmpDiffHeight;
							frmBmp.pbManuten.Image = bm;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bm.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport FrmManutenReport = new frmManutenReport();
					FrmManutenReport.BeamMainForm1 = BeamMainForm1;
					if (FrmManutenReport.ShowDialog() == DialogResult.OK)  
					{
						SynopticPage page = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct iDevice in page.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device Device = iDevice.Device;
							if (Device.Notificable)
							{
								if (page.synoptic.PasswordLevel >= Device.PassLevel)
								{ 
									if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
									{
										page.mod.ipc.SendDeviceValue(Device.MatrixLine, 0);
										bResettato = true;
										break;         
									}
								}
								else if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
								{ 
									// Warning for a matching device whose level is above the
									// page's password level. The scan continues afterwards.
									MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
										page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),MessageBoxButtons.OK, MessageBoxIcon.Warning); 
								}
							}
						}
						if (bResettato)
						{
							string sFileReport = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "Bin";    
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "CfgMac.Dll";
							System.IO.StreamWriter fileOut = System.IO.File.AppendText(sFileReport);
							fileOut.WriteLine(System.DateTime.Now.ToString()+";"+stManutenz.sDescr+";"+FrmManutenReport.AG_sMsg+";");
							fileOut.Close();
							// Reset time for row 1, column 6.
							BeamMainForm1.AG_dtR1C6 = DateTime.Now;
							btnTastiManR1C6.ForeColor = System.Drawing.SystemColors.ControlText;
							btnTastiManR1C6.Enabled =false;
							this.btnTastiManR1C6.StopPulse();
							this.Refresh();
						}
					}
					FrmManutenReport.Dispose();
				}  
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message); 
			} 
		}

		/// <summary>
		/// Row 1, column 7 version of the shared workflow. It matches "btnTastiManR1C7" and stores
		/// its reset time in AG_dtR1C7.
		/// </summary>
		public void btnTastiManR1C7_Click(object sender, System.EventArgs e)
		{
			try
			{
				string	sPathManutention, sFile;
				int		iIndex;
				bool	bManualPress;

				sPathManutention = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sPathManutention);

				bManualPress = false;
				BeamMainForm.stManutenzione stManutenz = new BeamMainForm.stManutenzione();
				for (iIndex = 0; iIndex < BeamMainForm1.AG_aManutenzione.Count; iIndex++)
				{
					stManutenz = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[iIndex];
					// Literal button name used for the lookup. It must equal the sNomeTasto value
					// stored for this button.
					if (stManutenz.sNomeTasto == "btnTastiManR1C7")
					{
						bManualPress = true;
						break;
					}
				}
				if (bManualPress) //Se ho premuto e ho letto il tasto
				{    
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1; 
					sFile = sPathManutention + stManutenz.sBmp;
					if (System.IO.File.Exists(sFile))
					{
						if (stManutenz.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sPathManutention + stManutenz.sBmp);
							info.Verb = "Open";
							info.CreateNoWindow = true;
							info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							System.Diagnostics.Process.Start(info);
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bm = MainPreview.LoadBMP(sPathManutention + stManutenz.sBmp);
							int BmpDiffWidth = bm.Width - frmBmp.pbManuten.Width;
							int BmpDiffHeight = bm.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += BmpDiffWidth;
							frmBmp.pbManuten.Height += BmpDiffHeight;
							frmBmp.Width += BmpDiffWidth;
							frmBmp.Height += BmpDiffHeight;
							frmBmp.pbManuten.Image = bm;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bm.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport FrmManutenReport = new frmManutenReport();
					FrmManutenReport.BeamMainForm1 = BeamMainForm1;
					if (FrmManutenReport.ShowDialog() == DialogResult.OK)  
					{
						SynopticPage page = (SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct iDevice in page.digitalSynoptic1.synoptDevices)
						{
							RalneVo.DBConf.v2.Device Device = iDevice.Device;
							if (Device.Notificable)
							{
								if (page.synoptic.PasswordLevel >= Device.PassLevel)
								{ 
									if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
									{
										// Sends 0 to the device's matrix line and marks the reset
										// as done, which allows the log, the timestamp and the
										// button update below.
										page.mod.ipc.SendDeviceValue(Device.MatrixLine, 0);
										bResettato = true;
										break;         
									}
								}
								else if (Device.MatrixLine == Convert.ToInt32(stManutenz.sTag))
								{ 
									MessageBox.Show(this.ParentForm, page.synoptic.synLang.GetMessage((int)msg.Msg_PwdInsufficent),
										page.synoptic.synLang.GetMessage((int)msg.Msg_Alarm),MessageBoxButtons.OK, MessageBoxIcon.Warning); 
								}
							}
						}
						if (bResettato)
						{
							string sFileReport = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "Bin";    
							Funzioni.AggiungeSep(ref sFileReport);
							sFileReport += "CfgMac.Dll";
							System.IO.StreamWriter fileOut = System.IO.File.AppendText(sFileReport);
							fileOut.WriteLine(System.DateTime.Now.ToString()+";"+stManutenz.sDescr+";"+FrmManutenReport.AG_sMsg+";");
							fileOut.Close();
							// Reset time for row 1, column 7.
							BeamMainForm1.AG_dtR1C7 = DateTime.Now;
							btnTastiManR1C7.ForeColor = System.Drawing.SystemColors.ControlText;
							btnTastiManR1C7.Enabled =false;
							// Stops the pulse on this button only. The other buttons keep their
							// current state.
							this.btnTastiManR1C7.StopPulse();
							this.Refresh();
						}
					}
					FrmManutenReport.Dispose();
				}  
			}
			catch(Exception ex)
			{
				// Any failure in this handler ends here as a plain message box. The report dialog
				// is left undisposed if the failure happened after it was created.
				MessageBox.Show(ex.Message); 
			} 
		}
		#endregion
	}
}
