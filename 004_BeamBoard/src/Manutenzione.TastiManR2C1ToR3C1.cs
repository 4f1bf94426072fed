/*
 * Guides one maintenance task per button click and records its completion. Each handler looks up
 * its own button name in BeamMainForm1.AG_aManutenzione, and does nothing if no entry matches. For
 * a match, it first shows the entry's instruction file from AG_sDirManuten: a PDF opens through
 * the shell, and any other file loads as a bitmap in a modal frmManutenBmp sized to the image. It
 * then asks for a report in frmManutenReport. Only if that dialog returns OK is the device on the
 * entry's sTag line sent 0 through the first synoptic page's ipc channel. After that send, a line
 * is appended to a log under the binary directory, the handler's timestamp on BeamMainForm1 is
 * set, and the button is disabled and stops pulsing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;
using DevComponents.DotNetBar;

namespace BeamBoard
{
	public partial class Manutenzione : System.Windows.Forms.UserControl
	{
		#region Pulsanti Sulla Pagina

		#region Riga Manutenzione Stato Macchina
		/// <summary>
		/// Handles btnTastiManR2C1 in the machine-state row. Its AG_aManutenzione entry supplies
		/// three things: the instruction file name (sBmp), the device line (sTag) and the log
		/// description (sDescr).
		/// </summary>
		public void btnTastiManR2C1_Click(object sender, System.EventArgs e)
		{
			try
			{
				String sDir = BeamMainForm1.AG_sDirManuten;
				// AggiungeSep modifies sDir in place before sDir becomes the prefix of the
				// instruction file path.
				Funzioni.AggiungeSep(ref sDir);

				bool bTrovato = false;
				// bTrovato, not s, tells whether a match was found. When the loop runs out, s
				// still holds the last entry examined.
				BeamMainForm.stManutenzione s = new BeamMainForm.stManutenzione();
				for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					s = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
					if (s.sNomeTasto == "btnTastiManR2C1")
					{
						bTrovato = true;
						break;
					}
				}

				if (bTrovato)
				{
					// The bitmap form is created even when no image will be shown. It is disposed
					// right after the file branch in every path that does not throw.
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1;
					// A missing instruction file is skipped without any message, and the report
					// dialog still follows.
					if (System.IO.File.Exists(sDir + s.sBmp))
					{
						// The test finds ".PDF" anywhere in the name, ignoring case. So both
						// "guide.pdf" and "GUIDE.PDF" open through the shell, while every other
						// extension goes to the bitmap loader.
						if (s.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.Process prc1 = new System.Diagnostics.Process();
							// Giving a file path with the Open verb lets the shell start whatever
							// program handles that file type. The started process is never waited
							// on or disposed here.
							prc1.StartInfo = new System.Diagnostics.ProcessStartInfo(sDir + s.sBmp);
							prc1.StartInfo.Verb = "Open";
							prc1.StartInfo.CreateNoWindow = true;
							prc1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							prc1.Start();
							// Blocks the UI thread for 250 ms before moving on to the report
							// dialog. The viewer keeps running on its own.
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDir + s.sBmp);
							// The picture box and the form change size by the same delta, so the
							// box matches the image exactly. For example, a 1024x768 bitmap in a
							// 640x480 box gives w = 384 and h = 288, and both controls grow by
							// that much. A smaller bitmap gives negative deltas and shrinks them.
							int w = bmp.Width - frmBmp.pbManuten.Width;
							int h = bmp.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += w;
							frmBmp.pbManuten.Height += h;
							frmBmp.Width += w;
							frmBmp.Height += h;
							frmBmp.pbManuten.Image = bmp;
							// Modal: execution waits here until the user closes the image window.
							frmBmp.ShowDialog();
							// The image is detached before the bitmap is disposed, so the picture
							// box never holds a disposed bitmap.
							frmBmp.pbManuten.Image = null;
							bmp.Dispose();
						}
					}
					frmBmp.Dispose();

					// The report dialog appears whatever happened with the instruction file. Its
					// AG_sMsg text is read for the log line below.
					frmManutenReport frmReport = new frmManutenReport();
					frmReport.BeamMainForm1 = BeamMainForm1;
					// Any result other than OK leaves the device, the log and the button
					// untouched.
					if (frmReport.ShowDialog() == DialogResult.OK)
					{
						SynopticPage sp = (SynopticPage) BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
						{
							Device d = ds.Device;
							if (d.Notificable)
							{
								if (sp.synoptic.PasswordLevel >= d.PassLevel)
								{
									// sTag is converted for each notifiable device. If it is
									// non-numeric, it throws at the first such device, so nothing
									// is sent or logged.
									if (d.MatrixLine == Convert.ToInt32(s.sTag))
									{
										double value = 0d;
										// Sending 0 is the reset. bResettato records that the send
										// was made, so the log and button changes below depend on
										// it.
										sp.mod.ipc.SendDeviceValue(d.MatrixLine, value);
										bResettato = true;
										break;
									}
								}
								else if (d.MatrixLine == Convert.ToInt32(s.sTag))
								{
									// A match whose PassLevel is too high shows a warning but does
									// not stop the scan. bResettato stays false unless a later
									// device on the same line is permitted.
									MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage(6003), sp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
						// If no notifiable device matched, or every match was above the level,
						// nothing is logged and the button stays enabled.
						if (bResettato)
						{
							// The log path is GetDirBin, a separator, "Bin", another separator,
							// then "CfgMac.Dll". AppendText creates the file if it does not exist.
							String sFile = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFile);
							sFile += @"Bin";
							Funzioni.AggiungeSep(ref sFile);
							sFile += "CfgMac.Dll";
							System.IO.StreamWriter sw = System.IO.File.AppendText(sFile);
							// Each record is one semicolon-separated line: the current time in the
							// culture's default format, then sDescr, then the report text, each
							// followed by ";". For example, description "Filtro" and report "ok"
							// end the line with ";Filtro;ok;".
							sw.WriteLine(DateTime.Now + ";" + s.sDescr + ";" + frmReport.AG_sMsg + ";");
							sw.Close();

							// The completion time is stored on the main form as AG_dtR2C1. The
							// button is then returned to normal colour, disabled and stopped from
							// pulsing.
							BeamMainForm1.AG_dtR2C1 = DateTime.Now;
							btnTastiManR2C1.ForeColor = SystemColors.ControlText;
							btnTastiManR2C1.Enabled = false;
							btnTastiManR2C1.StopPulse();
							this.Refresh();
						}
					}
					// The report form stays alive until after the log write, so AG_sMsg can be
					// read up to that point.
					frmReport.Dispose();
				}
			}
			catch (Exception ex)
			{
				// Only the message is shown. Steps already done, such as the device reset or the
				// log line, stay in effect.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same flow for btnTastiManR2C2. The lookup key is the string literal below, so if it and
		/// the AG_aManutenzione entry's sNomeTasto differ, the click does nothing at all.
		/// </summary>
		public void btnTastiManR2C2_Click(object sender, System.EventArgs e)
		{
			try
			{
				String sDir = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDir);

				bool bTrovato = false;
				BeamMainForm.stManutenzione s = new BeamMainForm.stManutenzione();
				for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					s = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
					if (s.sNomeTasto == "btnTastiManR2C2")
					{
						bTrovato = true;
						break;
					}
				}

				if (bTrovato)
				{
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1;
					// Without an existing instruction file, the handler goes straight to the
					// report dialog.
					if (System.IO.File.Exists(sDir + s.sBmp))
					{
						// A PDF is handed to the shell; any other file is expected to load as a
						// bitmap.
						if (s.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.Process prc1 = new System.Diagnostics.Process();
							prc1.StartInfo = new System.Diagnostics.ProcessStartInfo(sDir + s.sBmp);
							prc1.StartInfo.Verb = "Open";
							prc1.StartInfo.CreateNoWindow = true;
							prc1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							prc1.Start();
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							// Example of shrinking: a 500x400 bitmap in a 640x480 box gives w =
							// -140 and h = -80, so the box and the form both lose that much.
							Bitmap bmp = MainPreview.LoadBMP(sDir + s.sBmp);
							int w = bmp.Width - frmBmp.pbManuten.Width;
							int h = bmp.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += w;
							frmBmp.pbManuten.Height += h;
							frmBmp.Width += w;
							frmBmp.Height += h;
							frmBmp.pbManuten.Image = bmp;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bmp.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport frmReport = new frmManutenReport();
					frmReport.BeamMainForm1 = BeamMainForm1;
					// Only OK continues to the reset; any other result just disposes the form.
					if (frmReport.ShowDialog() == DialogResult.OK)
					{
						SynopticPage sp = (SynopticPage) BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
						{
							Device d = ds.Device;
							if (d.Notificable)
							{
								if (sp.synoptic.PasswordLevel >= d.PassLevel)
								{
									if (d.MatrixLine == Convert.ToInt32(s.sTag))
									{
										double value = 0d;
										sp.mod.ipc.SendDeviceValue(d.MatrixLine, value);
										// The flag is set only after a permitted device on sTag's
										// line was sent 0.
										bResettato = true;
										break;
									}
								}
								else if (d.MatrixLine == Convert.ToInt32(s.sTag))
								{
									MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage(6003), sp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
						if (bResettato)
						{
							String sFile = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFile);
							sFile += @"Bin";
							Funzioni.AggiungeSep(ref sFile);
							sFile += "CfgMac.Dll";
							System.IO.StreamWriter sw = System.IO.File.AppendText(sFile);
							sw.WriteLine(DateTime.Now + ";" + s.sDescr + ";" + frmReport.AG_sMsg + ";");
							sw.Close();

							// AG_dtR2C2 receives the completion time only after the device was
							// reset and the log line was written.
							BeamMainForm1.AG_dtR2C2 = DateTime.Now;
							btnTastiManR2C2.ForeColor = SystemColors.ControlText;
							btnTastiManR2C2.Enabled = false;
							btnTastiManR2C2.StopPulse();
							this.Refresh();
						}
					}
					frmReport.Dispose();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Maintenance handler for btnTastiManR2C3, identical in flow to R2C1 apart from its lookup
		/// literal, timestamp field and button.
		/// </summary>
		public void btnTastiManR2C3_Click(object sender, System.EventArgs e)
		{
			try
			{
				String sDir = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDir);

				bool bTrovato = false;
				BeamMainForm.stManutenzione s = new BeamMainForm.stManutenzione();
				for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					s = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
					if (s.sNomeTasto == "btnTastiManR2C3")
					{
						bTrovato = true;
						break;
					}
				}

				if (bTrovato)
				{
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1;
					// The instruction path is sDir followed by the entry's sBmp.
					if (System.IO.File.Exists(sDir + s.sBmp))
					{
						if (s.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.Process prc1 = new System.Diagnostics.Process();
							prc1.StartInfo = new System.Diagnostics.ProcessStartInfo(sDir + s.sBmp);
							prc1.StartInfo.Verb = "Open";
							prc1.StartInfo.CreateNoWindow = true;
							prc1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							prc1.Start();
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDir + s.sBmp);
							int w = bmp.Width - frmBmp.pbManuten.Width;
							int h = bmp.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += w;
							frmBmp.pbManuten.Height += h;
							frmBmp.Width += w;
							frmBmp.Height += h;
							frmBmp.pbManuten.Image = bmp;
							frmBmp.ShowDialog();
							// The image is cleared from the picture box before the bitmap is
							// disposed.
							frmBmp.pbManuten.Image = null;
							bmp.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport frmReport = new frmManutenReport();
					frmReport.BeamMainForm1 = BeamMainForm1;
					if (frmReport.ShowDialog() == DialogResult.OK)
					{
						SynopticPage sp = (SynopticPage) BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
						{
							Device d = ds.Device;
							if (d.Notificable)
							{
								if (sp.synoptic.PasswordLevel >= d.PassLevel)
								{
									// The device line comes from the list entry's sTag, not from
									// the button's own Tag.
									if (d.MatrixLine == Convert.ToInt32(s.sTag))
									{
										double value = 0d;
										sp.mod.ipc.SendDeviceValue(d.MatrixLine, value);
										bResettato = true;
										break;
									}
								}
								else if (d.MatrixLine == Convert.ToInt32(s.sTag))
								{
									MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage(6003), sp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
						// The log, the timestamp and the button change happen together, and only
						// after a successful send.
						if (bResettato)
						{
							String sFile = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFile);
							sFile += @"Bin";
							Funzioni.AggiungeSep(ref sFile);
							sFile += "CfgMac.Dll";
							System.IO.StreamWriter sw = System.IO.File.AppendText(sFile);
							sw.WriteLine(DateTime.Now + ";" + s.sDescr + ";" + frmReport.AG_sMsg + ";");
							sw.Close();

							// Stores the completion time in AG_dtR2C3 on the main form.
							BeamMainForm1.AG_dtR2C3 = DateTime.Now;
							btnTastiManR2C3.ForeColor = SystemColors.ControlText;
							btnTastiManR2C3.Enabled = false;
							btnTastiManR2C3.StopPulse();
							this.Refresh();
						}
					}
					frmReport.Dispose();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Maintenance handler for btnTastiManR2C4. It shows the instruction, takes the report,
		/// resets its device, logs the result and disables the button.
		/// </summary>
		public void btnTastiManR2C4_Click(object sender, System.EventArgs e)
		{
			try
			{
				String sDir = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDir);

				bool bTrovato = false;
				BeamMainForm.stManutenzione s = new BeamMainForm.stManutenzione();
				for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					s = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
					if (s.sNomeTasto == "btnTastiManR2C4")
					{
						bTrovato = true;
						break;
					}
				}

				if (bTrovato)
				{
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1;
					// A missing file skips the viewer but not the report.
					if (System.IO.File.Exists(sDir + s.sBmp))
					{
						if (s.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.Process prc1 = new System.Diagnostics.Process();
							prc1.StartInfo = new System.Diagnostics.ProcessStartInfo(sDir + s.sBmp);
							prc1.StartInfo.Verb = "Open";
							prc1.StartInfo.CreateNoWindow = true;
							prc1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							prc1.Start();
							// Pauses 250 ms after starting the PDF viewer, before the report
							// dialog opens.
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDir + s.sBmp);
							int w = bmp.Width - frmBmp.pbManuten.Width;
							int h = bmp.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += w;
							frmBmp.pbManuten.Height += h;
							frmBmp.Width += w;
							frmBmp.Height += h;
							frmBmp.pbManuten.Image = bmp;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bmp.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport frmReport = new frmManutenReport();
					frmReport.BeamMainForm1 = BeamMainForm1;
					if (frmReport.ShowDialog() == DialogResult.OK)
					{
						SynopticPage sp = (SynopticPage) BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
						{
							Device d = ds.Device;
							if (d.Notificable)
							{
								if (sp.synoptic.PasswordLevel >= d.PassLevel)
								{
									// The first permitted match is sent 0, and the scan ends
									// there.
									if (d.MatrixLine == Convert.ToInt32(s.sTag))
									{
										double value = 0d;
										sp.mod.ipc.SendDeviceValue(d.MatrixLine, value);
										bResettato = true;
										break;
									}
								}
								else if (d.MatrixLine == Convert.ToInt32(s.sTag))
								{
									MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage(6003), sp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
						if (bResettato)
						{
							String sFile = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFile);
							sFile += @"Bin";
							Funzioni.AggiungeSep(ref sFile);
							sFile += "CfgMac.Dll";
							System.IO.StreamWriter sw = System.IO.File.AppendText(sFile);
							// Appends the same three-field, semicolon-terminated record as the
							// other handlers.
							sw.WriteLine(DateTime.Now + ";" + s.sDescr + ";" + frmReport.AG_sMsg + ";");
							sw.Close();

							// The timestamp is set only when the reset actually went out.
							BeamMainForm1.AG_dtR2C4 = DateTime.Now;
							btnTastiManR2C4.ForeColor = SystemColors.ControlText;
							btnTastiManR2C4.Enabled = false;
							btnTastiManR2C4.StopPulse();
							this.Refresh();
						}
					}
					frmReport.Dispose();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Maintenance handler for btnTastiManR2C5, keyed as "btnTastiManR2C5" in AG_aManutenzione.
		/// </summary>
		public void btnTastiManR2C5_Click(object sender, System.EventArgs e)
		{
			try
			{
				String sDir = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDir);

				bool bTrovato = false;
				BeamMainForm.stManutenzione s = new BeamMainForm.stManutenzione();
				for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					s = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
					if (s.sNomeTasto == "btnTastiManR2C5")
					{
						bTrovato = true;
						break;
					}
				}

				if (bTrovato)
				{
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1;
					if (System.IO.File.Exists(sDir + s.sBmp))
					{
						// Files whose names contain ".PDF" in any case open through the shell.
						if (s.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.Process prc1 = new System.Diagnostics.Process();
							prc1.StartInfo = new System.Diagnostics.ProcessStartInfo(sDir + s.sBmp);
							prc1.StartInfo.Verb = "Open";
							prc1.StartInfo.CreateNoWindow = true;
							prc1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							prc1.Start();
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDir + s.sBmp);
							int w = bmp.Width - frmBmp.pbManuten.Width;
							int h = bmp.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += w;
							frmBmp.pbManuten.Height += h;
							frmBmp.Width += w;
							frmBmp.Height += h;
							frmBmp.pbManuten.Image = bmp;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bmp.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport frmReport = new frmManutenReport();
					frmReport.BeamMainForm1 = BeamMainForm1;
					// Cancelling the report leaves the device and the button as they were.
					if (frmReport.ShowDialog() == DialogResult.OK)
					{
						SynopticPage sp = (SynopticPage) BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
						{
							Device d = ds.Device;
							if (d.Notificable)
							{
								if (sp.synoptic.PasswordLevel >= d.PassLevel)
								{
									if (d.MatrixLine == Convert.ToInt32(s.sTag))
									{
										double value = 0d;
										sp.mod.ipc.SendDeviceValue(d.MatrixLine, value);
										bResettato = true;
										break;
									}
								}
								else if (d.MatrixLine == Convert.ToInt32(s.sTag))
								{
									// The warning repeats for each matching device above the
									// user's level.
									MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage(6003), sp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
						if (bResettato)
						{
							String sFile = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFile);
							sFile += @"Bin";
							Funzioni.AggiungeSep(ref sFile);
							sFile += "CfgMac.Dll";
							System.IO.StreamWriter sw = System.IO.File.AppendText(sFile);
							sw.WriteLine(DateTime.Now + ";" + s.sDescr + ";" + frmReport.AG_sMsg + ";");
							sw.Close();

							// Records the completion in AG_dtR2C5, then updates this button only.
							BeamMainForm1.AG_dtR2C5 = DateTime.Now;
							btnTastiManR2C5.ForeColor = SystemColors.ControlText;
							btnTastiManR2C5.Enabled = false;
							btnTastiManR2C5.StopPulse();
							this.Refresh();
						}
					}
					frmReport.Dispose();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Maintenance handler for btnTastiManR2C6. The function-key handler in the other file also
		/// reads this button's Tag to choose a device.
		/// </summary>
		public void btnTastiManR2C6_Click(object sender, System.EventArgs e)
		{
			try
			{
				String sDir = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDir);

				bool bTrovato = false;
				BeamMainForm.stManutenzione s = new BeamMainForm.stManutenzione();
				for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					s = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
					if (s.sNomeTasto == "btnTastiManR2C6")
					{
						bTrovato = true;
						break;
					}
				}

				if (bTrovato)
				{
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1;
					// The path is built from the directory with its separator and the entry's file
					// name.
					if (System.IO.File.Exists(sDir + s.sBmp))
					{
						if (s.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.Process prc1 = new System.Diagnostics.Process();
							prc1.StartInfo = new System.Diagnostics.ProcessStartInfo(sDir + s.sBmp);
							prc1.StartInfo.Verb = "Open";
							prc1.StartInfo.CreateNoWindow = true;
							prc1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							prc1.Start();
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDir + s.sBmp);
							int w = bmp.Width - frmBmp.pbManuten.Width;
							int h = bmp.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += w;
							frmBmp.pbManuten.Height += h;
							frmBmp.Width += w;
							frmBmp.Height += h;
							frmBmp.pbManuten.Image = bmp;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bmp.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport frmReport = new frmManutenReport();
					frmReport.BeamMainForm1 = BeamMainForm1;
					if (frmReport.ShowDialog() == DialogResult.OK)
					{
						SynopticPage sp = (SynopticPage) BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
						{
							Device d = ds.Device;
							if (d.Notificable)
							{
								if (sp.synoptic.PasswordLevel >= d.PassLevel)
								{
									// The reset target is the device on the entry's sTag line,
									// which can differ from btnTastiManR2C6.Tag.
									if (d.MatrixLine == Convert.ToInt32(s.sTag))
									{
										double value = 0d;
										sp.mod.ipc.SendDeviceValue(d.MatrixLine, value);
										bResettato = true;
										break;
									}
								}
								else if (d.MatrixLine == Convert.ToInt32(s.sTag))
								{
									MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage(6003), sp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
						if (bResettato)
						{
							String sFile = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFile);
							sFile += @"Bin";
							Funzioni.AggiungeSep(ref sFile);
							sFile += "CfgMac.Dll";
							System.IO.StreamWriter sw = System.IO.File.AppendText(sFile);
							// The log line combines sDescr with the text typed in the report
							// dialog.
							sw.WriteLine(DateTime.Now + ";" + s.sDescr + ";" + frmReport.AG_sMsg + ";");
							sw.Close();

							// Stores the completion time in AG_dtR2C6.
							BeamMainForm1.AG_dtR2C6 = DateTime.Now;
							btnTastiManR2C6.ForeColor = SystemColors.ControlText;
							btnTastiManR2C6.Enabled = false;
							btnTastiManR2C6.StopPulse();
							this.Refresh();
						}
					}
					frmReport.Dispose();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Maintenance handler for btnTastiManR2C7, the last one in the machine-state row.
		/// </summary>
		public void btnTastiManR2C7_Click(object sender, System.EventArgs e)
		{
			try
			{
				String sDir = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDir);

				bool bTrovato = false;
				BeamMainForm.stManutenzione s = new BeamMainForm.stManutenzione();
				for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					s = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
					if (s.sNomeTasto == "btnTastiManR2C7")
					{
						bTrovato = true;
						break;
					}
				}

				if (bTrovato)
				{
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1;
					if (System.IO.File.Exists(sDir + s.sBmp))
					{
						// The PDF test is a substring check, not an extension check.
						if (s.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.Process prc1 = new System.Diagnostics.Process();
							prc1.StartInfo = new System.Diagnostics.ProcessStartInfo(sDir + s.sBmp);
							prc1.StartInfo.Verb = "Open";
							prc1.StartInfo.CreateNoWindow = true;
							prc1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							prc1.Start();
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDir + s.sBmp);
							int w = bmp.Width - frmBmp.pbManuten.Width;
							int h = bmp.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += w;
							frmBmp.pbManuten.Height += h;
							frmBmp.Width += w;
							frmBmp.Height += h;
							frmBmp.pbManuten.Image = bmp;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bmp.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport frmReport = new frmManutenReport();
					frmReport.BeamMainForm1 = BeamMainForm1;
					if (frmReport.ShowDialog() == DialogResult.OK)
					{
						SynopticPage sp = (SynopticPage) BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
						{
							Device d = ds.Device;
							if (d.Notificable)
							{
								if (sp.synoptic.PasswordLevel >= d.PassLevel)
								{
									// Sends 0 to the first permitted match, then stops the scan.
									if (d.MatrixLine == Convert.ToInt32(s.sTag))
									{
										double value = 0d;
										sp.mod.ipc.SendDeviceValue(d.MatrixLine, value);
										bResettato = true;
										break;
									}
								}
								else if (d.MatrixLine == Convert.ToInt32(s.sTag))
								{
									MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage(6003), sp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
						if (bResettato)
						{
							String sFile = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFile);
							sFile += @"Bin";
							Funzioni.AggiungeSep(ref sFile);
							sFile += "CfgMac.Dll";
							System.IO.StreamWriter sw = System.IO.File.AppendText(sFile);
							sw.WriteLine(DateTime.Now + ";" + s.sDescr + ";" + frmReport.AG_sMsg + ";");
							sw.Close();

							// Sets AG_dtR2C7 and resets this button's colour, enabled state and
							// pulse.
							BeamMainForm1.AG_dtR2C7 = DateTime.Now;
							btnTastiManR2C7.ForeColor = SystemColors.ControlText;
							btnTastiManR2C7.Enabled = false;
							btnTastiManR2C7.StopPulse();
							this.Refresh();
						}
					}
					frmReport.Dispose();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region Riga Manutenzione Programmata
		/// <summary>
		/// Maintenance handler for btnTastiManR3C1, the first button of row 3. It follows the same
		/// sequence: instruction file, report, device reset, log, then the button update.
		/// </summary>
		public void btnTastiManR3C1_Click(object sender, System.EventArgs e)
		{
			try
			{
				String sDir = BeamMainForm1.AG_sDirManuten;
				Funzioni.AggiungeSep(ref sDir);

				bool bTrovato = false;
				BeamMainForm.stManutenzione s = new BeamMainForm.stManutenzione();
				for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
				{
					s = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
					if (s.sNomeTasto == "btnTastiManR3C1")
					{
						bTrovato = true;
						break;
					}
				}

				if (bTrovato)
				{
					frmManutenBmp frmBmp = new frmManutenBmp();
					frmBmp.BeamMainForm1 = BeamMainForm1;
					// The instruction path is checked on disk before any viewer is chosen.
					if (System.IO.File.Exists(sDir + s.sBmp))
					{
						if (s.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
						{
							System.Diagnostics.Process prc1 = new System.Diagnostics.Process();
							prc1.StartInfo = new System.Diagnostics.ProcessStartInfo(sDir + s.sBmp);
							prc1.StartInfo.Verb = "Open";
							prc1.StartInfo.CreateNoWindow = true;
							prc1.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
							prc1.Start();
							System.Threading.Thread.Sleep(250);
						}
						else
						{
							Bitmap bmp = MainPreview.LoadBMP(sDir + s.sBmp);
							int w = bmp.Width - frmBmp.pbManuten.Width;
							int h = bmp.Height - frmBmp.pbManuten.Height;
							frmBmp.pbManuten.Width += w;
							frmBmp.pbManuten.Height += h;
							frmBmp.Width += w;
							frmBmp.Height += h;
							frmBmp.pbManuten.Image = bmp;
							frmBmp.ShowDialog();
							frmBmp.pbManuten.Image = null;
							bmp.Dispose();
						}
					}
					frmBmp.Dispose();

					frmManutenReport frmReport = new frmManutenReport();
					frmReport.BeamMainForm1 = BeamMainForm1;
					if (frmReport.ShowDialog() == DialogResult.OK)
					{
						SynopticPage sp = (SynopticPage) BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato = false;
						foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
						{
							Device d = ds.Device;
							if (d.Notificable)
							{
								if (sp.synoptic.PasswordLevel >= d.PassLevel)
								{
									// A non-numeric sTag throws here and ends the click through
									// the catch block.
									if (d.MatrixLine == Convert.ToInt32(s.sTag))
									{
										double value = 0d;
										sp.mod.ipc.SendDeviceValue(d.MatrixLine, value);
										bResettato = true;
										break;
									}
								}
								else if (d.MatrixLine == Convert.ToInt32(s.sTag))
								{
									MessageBox.Show(this.ParentForm, sp.synoptic.synLang.GetMessage(6003), sp.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
						if (bResettato)
						{
							String sFile = RalneVo.ClassLibraries.TpaIni.GetDirBin();
							Funzioni.AggiungeSep(ref sFile);
							sFile += @"Bin";
							Funzioni.AggiungeSep(ref sFile);
							sFile += "CfgMac.Dll";
							System.IO.StreamWriter sw = System.IO.File.AppendText(sFile);
							// Appends one record per completed reset. Repeated completions add
							// repeated lines.
							sw.WriteLine(DateTime.Now + ";" + s.sDescr + ";" + frmReport.AG_sMsg + ";");
							sw.Close();

							// The completion time is stored in AG_dtR3C1 on the main form.
							BeamMainForm1.AG_dtR3C1 = DateTime.Now;
							btnTastiManR3C1.ForeColor = SystemColors.ControlText;
							btnTastiManR3C1.Enabled = false;
							btnTastiManR3C1.StopPulse();
							this.Refresh();
						}
					}
					frmReport.Dispose();
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#endregion

	}
}
