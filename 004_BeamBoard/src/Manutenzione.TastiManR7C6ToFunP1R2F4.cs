/*
 * Handles clicks on the maintenance and forcing buttons of the Manutenzione control, working
 * through state held on BeamMainForm1 and the device list of its first synoptic page. The two
 * maintenance handlers find their entry in AG_aManutenzione by button name, show the attached PDF
 * or bitmap, then open a report dialog; on OK they send 0 to the matching device, append a line to
 * a log file, record the reset time and disable the button. The forcing handlers refuse to act at
 * password level 0, look up an entry in AG_aForzature, and send the next value of a two- or
 * three-state cycle to the device whose MatrixLine equals a btnTastiMan button's Tag. Every
 * handler catches any exception and shows its message in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeamBoard {
	public partial class Manutenzione : System.Windows.Forms.UserControl {

		/// <summary>
		/// Maintenance reset for btnTastiManR7C6: the document is shown first, then the report
		/// dialog, then the device reset and bookkeeping. Nothing at all happens when
		/// AG_aManutenzione holds no entry named after this button.
		/// </summary>
		public void btnTastiManR7C6_Click(object sender, System.EventArgs e) {
			try {
				// Funzioni.AggiungeSep is applied to sDir so the file name in sManut.sBmp can be
				// appended to it directly.
				string sDir	=BeamMainForm1.AG_sDirManuten;Funzioni.AggiungeSep(ref sDir);

				// sManut starts as the default struct, and bManut records whether a real match was
				// found, because after a failed search sManut would hold the last list entry
				// rather than this button's.
				bool bManut	=false;BeamMainForm.stManutenzione sManut=default(BeamMainForm.stManutenzione);
				for(int ctr=0;ctr<BeamMainForm1.AG_aManutenzione.Count;ctr++) {
					sManut	=(BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[ctr];
					// The first entry with this name wins; later duplicates are never read.
					if(sManut.sNomeTasto=="btnTastiManR7C6") {bManut=true;break;}
				}
            
				if(bManut) {
					frmManutenBmp frmManut	=new frmManutenBmp();frmManut.BeamMainForm1=BeamMainForm1;
					// When the file is missing no document is shown, but the report dialog below
					// still opens.
					if(System.IO.File.Exists(sDir+sManut.sBmp)) {
						// The test ignores case and matches ".PDF" anywhere in the name, so both
						// "x.pdf" and "X.Pdf.bmp" take this branch.
						if(sManut.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0) {
							// A PDF is handed to the shell with the Open verb, so the program the
							// system associates with it shows the file outside this application;
							// frmManut is never shown in this branch.
							System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sDir+sManut.sBmp) { Verb="Open", CreateNoWindow=true, WindowStyle=System.Diagnostics.ProcessWindowStyle.Hidden });
							// Blocks the UI thread for 250 ms after the launch, before the report
							// dialog is created.
							System.Threading.Thread.Sleep(250);
						} else {
							// Any other file is loaded as a bitmap and shown in frmManut.
							Bitmap bmpManut	=MainPreview.LoadBMP(sDir + sManut.sBmp);
							// The differences between bitmap and picture box size may be negative,
							// which shrinks the box. Example: an 800x600 image in a 640x480 box
							// gives 160 and 120.
							int iResWdt		=bmpManut.Width - frmManut.pbManuten.Width;
							int iResHgt		=bmpManut.Height - frmManut.pbManuten.Height;
            
							frmManut.pbManuten.Width	+=iResWdt;
							frmManut.pbManuten.Height	+=iResHgt;
							// The form changes by the same amounts as the picture box, so the
							// space around the box is kept; with the example the box becomes
							// 800x600 and the form 160 wider and 120 taller.
							frmManut.Width				+=iResWdt;
							frmManut.Height				+=iResHgt;

							frmManut.pbManuten.Image	=bmpManut;
					
							// Modal: execution waits here until the user closes the image dialog.
							frmManut.ShowDialog();
							// The image is detached before the bitmap is disposed, so the picture
							// box never keeps a reference to a disposed image.
							frmManut.pbManuten.Image = null;
							bmpManut.Dispose();
						}
					}
					// frmManut is disposed on every path through this block, including the PDF and
					// missing-file cases where it was never shown.
					frmManut.Dispose();

					frmManutenReport frmManutRep	=new frmManutenReport();
					frmManutRep.BeamMainForm1	=BeamMainForm1;

					// Only an OK result leads to the reset; any other result skips straight to
					// disposing the dialog.
					if(frmManutRep.ShowDialog()==DialogResult.OK) {
						//Autorisation successful, do the reset
						SynopticPage syn							=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						// bResettato becomes true only after a value was actually sent, and it
						// alone gates the logging and button changes below.
						bool bResettato	=false;
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
							RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
							// Only notificable devices are considered; the others are skipped
							// without a message.
							if(deviceInfo.Notificable) {
								// The synoptic's password level must reach the device's PassLevel.
								// Example: synoptic level 2 against PassLevel 3 fails here and
								// leads to the warning below for the matching device.
								if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
									// sTag is converted on every iteration; a non-numeric tag
									// throws FormatException, caught by the outer handler, and
									// nothing is reset.
									if(deviceInfo.MatrixLine==System.Convert.ToInt32(sManut.sTag)) {
										double dVal	=0;
										// Writing 0 to the device's matrix line is the reset
										// itself.
										syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dVal);
										bResettato	=true;
										// Stops at the first device reset, so at most one value is
										// sent per click.
										break;
									}
								} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(sManut.sTag)) {
									// Shows message 6003 with message 0 as title, both from the
									// synoptic language table; the loop goes on, and bResettato
									// stays false unless another matching device passes the level
									// test.
									System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								}
							}
						}	//foreach(object dev in syn.digitalSynoptic1.synoptDevices)
						// Without a successful send, the log, the timestamp and the button state
						// remain unchanged.
						if(bResettato) {
							// The log path is TpaIni.GetDirBin(), then "Bin", then "CfgMac.Dll",
							// with Funzioni.AggiungeSep applied to the string before each appended
							// part.
							string sFileDir				=RalneVo.ClassLibraries.TpaIni.GetDirBin();Funzioni.AggiungeSep(ref sFileDir);sFileDir+="Bin";Funzioni.AggiungeSep(ref sFileDir);sFileDir+="CfgMac.Dll";
							// File.AppendText creates the file if it does not exist and otherwise
							// writes after its current end.
							System.IO.StreamWriter sw	=System.IO.File.AppendText(sFileDir);
							// Each reset adds one semicolon-separated line: the current time in
							// the current culture's format, the entry's sDescr, and the report
							// dialog's AG_sMsg, read here before that dialog is disposed.
							sw.WriteLine(DateTime.Now.ToString() + ";" + sManut.sDescr + ";" + frmManutRep.AG_sMsg + ";");
							sw.Close();
							// The reset time is stored on BeamMainForm1 in AG_dtR7C6, kept apart
							// from the other button's time.
							BeamMainForm1.AG_dtR7C6	=DateTime.Now;
							btnTastiManR7C6.ForeColor	=System.Drawing.SystemColors.ControlText;
							// After a reset the button is disabled and its pulsing stopped, so a
							// click cannot run this handler again while it stays disabled.
							btnTastiManR7C6.Enabled		=false;btnTastiManR7C6.StopPulse();
							// Refresh repaints the control at once, so the changed button state
							// shows before the handler returns.
							this.Refresh();
						}
					}
					frmManutRep.Dispose();
				}	//if(bManut)
			} catch(Exception ex) {
				// Any failure in the handler, from file access to the device send, ends here with
				// only its message shown; steps done before the failure are not undone.
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same flow as btnTastiManR7C6_Click, but for the AG_aManutenzione entry named
		/// btnTastiManR7C7 and storing the reset time in AG_dtR7C7.
		/// </summary>
		public void btnTastiManR7C7_Click(object sender, System.EventArgs e) {
			try {
				string sDir	=BeamMainForm1.AG_sDirManuten;Funzioni.AggiungeSep(ref sDir);

				bool bManut	=false;BeamMainForm.stManutenzione sManut=default(BeamMainForm.stManutenzione);
				for(int ctr=0;ctr<BeamMainForm1.AG_aManutenzione.Count;ctr++) {
					sManut	=(BeamMainForm.stManutenzione)BeamMainForm1.AG_aManutenzione[ctr];
					if(sManut.sNomeTasto=="btnTastiManR7C7") {bManut=true;break;}
				}
            
				if(bManut) {
					frmManutenBmp frmManut	=new frmManutenBmp();frmManut.BeamMainForm1=BeamMainForm1;
					if(System.IO.File.Exists(sDir+sManut.sBmp)) {
						if(sManut.sBmp.ToUpperInvariant().IndexOf(".PDF")>=0) {
							System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sDir+sManut.sBmp) { Verb="Open", CreateNoWindow=true, WindowStyle=System.Diagnostics.ProcessWindowStyle.Hidden });
							System.Threading.Thread.Sleep(250);
						} else {
							Bitmap bmpManut	=MainPreview.LoadBMP(sDir + sManut.sBmp);
							int iResWdt		=bmpManut.Width - frmManut.pbManuten.Width;
							int iResHgt		=bmpManut.Height - frmManut.pbManuten.Height;
            
							frmManut.pbManuten.Width	+=iResWdt;
							frmManut.pbManuten.Height	+=iResHgt;
							frmManut.Width				+=iResWdt;
							frmManut.Height				+=iResHgt;

							frmManut.pbManuten.Image	=bmpManut;
					
							frmManut.ShowDialog();
							frmManut.pbManuten.Image = null;
							bmpManut.Dispose();
						}
					}
					frmManut.Dispose();
				
					frmManutenReport frmManutRep	=new frmManutenReport();
					frmManutRep.BeamMainForm1	=BeamMainForm1;

					if(frmManutRep.ShowDialog()==DialogResult.OK) {
						//Autorisation successful, do the reset
						SynopticPage syn							=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
						bool bResettato	=false;
						// As in the R7C6 handler, the target device is the notificable one whose
						// MatrixLine equals this entry's sTag.
						foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
							RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
							if(deviceInfo.Notificable) {
								if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
									if(deviceInfo.MatrixLine==System.Convert.ToInt32(sManut.sTag)) {
										double dVal	=0;
										syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dVal);
										bResettato	=true;
										break;
									}
								} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(sManut.sTag)) {
									System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
								}
							}
						}	//foreach(object dev in syn.digitalSynoptic1.synoptDevices)
						if(bResettato) {
							string sFileDir				=RalneVo.ClassLibraries.TpaIni.GetDirBin();Funzioni.AggiungeSep(ref sFileDir);sFileDir+="Bin";Funzioni.AggiungeSep(ref sFileDir);sFileDir+="CfgMac.Dll";
							System.IO.StreamWriter sw	=System.IO.File.AppendText(sFileDir);
							sw.WriteLine(DateTime.Now.ToString() + ";" + sManut.sDescr + ";" + frmManutRep.AG_sMsg + ";");
							sw.Close();
							// Each maintenance button keeps its own reset time, so this one writes
							// AG_dtR7C7.
							BeamMainForm1.AG_dtR7C7	=DateTime.Now;
							btnTastiManR7C7.ForeColor	=System.Drawing.SystemColors.ControlText;
							btnTastiManR7C7.Enabled		=false;btnTastiManR7C7.StopPulse();
							this.Refresh();
						}
					}
					frmManutRep.Dispose();
				}	//if(bManut)
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Forces the device matched by btnTastiManR1C1's Tag to its next state, using the
		/// AG_aForzature entry named btnTastiFunP1R2F3 to choose between a two-state toggle and a
		/// three-state cycle.
		/// </summary>
		public void btnTastiFunP1R2F3_Click(object sender, System.EventArgs e) {
			try {
				//Level verification to foce output
				if((BeamMainForm1!=null)&&(BeamMainForm1._pswManager.CurrentPasswordLevel==0)) {
					SynopticPage synTmp	=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm, synTmp.synoptic.synLang.GetMessage(6003), synTmp.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				// sForz begins as the default struct, and ctr is declared outside the loop.
				BeamMainForm.stForzatura	sForz=default(BeamMainForm.stForzatura);	int ctr;
				for(ctr=0;ctr<BeamMainForm1.AG_aForzature.Count;ctr++) {
					sForz	=(BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[ctr];
					if(sForz.sNomeTasto=="btnTastiFunP1R2F3") break;
				}
				// If no entry matched, sForz still holds the last entry examined, or the default
				// when the list is empty, so it is replaced by a new struct whose nTreStati is 0,
				// which selects the two-state toggle.
				if (sForz.sNomeTasto != "btnTastiFunP1R2F3") sForz = new BeamMainForm.stForzatura();

				// Devices come from the first synoptic page, as in the maintenance handlers.
				SynopticPage syn=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
					RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
					if(deviceInfo.Notificable) {
						// Two checks gate forcing: the global level above, and here the synoptic's
						// PasswordLevel against the device's PassLevel.
						if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
							// The device is chosen by the Tag of btnTastiManR1C1, not by any field
							// of sForz; a non-numeric Tag throws FormatException and reaches the
							// outer catch.
							if(deviceInfo.MatrixLine==System.Convert.ToInt32(this.btnTastiManR1C1.Tag)) {
								double dForcedVal	=0.0;
								// nTreStati 0 toggles between 0 and 1: text "1" gives 0.0, and any
								// other text, such as "0" or "2", gives 1.0.
								if(sForz.nTreStati==0) {
									// The comparison is on the value's text, so only the exact
									// string "1" counts as on.
									if(dev.Value.ToString()=="1") {
										dForcedVal	=0.0;
									} else {
										dForcedVal	=1.0;
									}
								} else {
									// Any other nTreStati cycles 0 to 1 to 2 and back: "0" gives
									// 1.0, "1" gives 2.0, and "2" or any other text gives 0.0.
									if(dev.Value.ToString()=="0") {
										dForcedVal	=1.0;
									} else if(dev.Value.ToString()=="1") {
										dForcedVal	=2.0;
									} else {
										dForcedVal	=0.0;
									}
								}
								// The new value goes out through syn.mod.ipc to the device's
								// matrix line, and the loop ends after the first device forced.
								syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dForcedVal);
								break;
							}
						} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(this.btnTastiManR1C1.Tag)) {
							// The warning appears once for each notificable device on this matrix
							// line whose PassLevel exceeds the synoptic level; nothing is sent to
							// it.
							System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}	//public void btnTastiFunP1R2F3_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Same forcing flow as btnTastiFunP1R2F3_Click, using the AG_aForzature entry
		/// btnTastiFunP1R1F6 for the state mode and the Tag of btnTastiManR1C2 to pick the device.
		/// </summary>
		public void btnTastiFunP1R1F6_Click(object sender, System.EventArgs e) {
			try {
				//Level verification to foce output
				if((BeamMainForm1!=null)&&(BeamMainForm1._pswManager.CurrentPasswordLevel==0)) {
					SynopticPage synTmp	=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm, synTmp.synoptic.synLang.GetMessage(6003), synTmp.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				BeamMainForm.stForzatura	sForz=default(BeamMainForm.stForzatura);	int ctr;
				for(ctr=0;ctr<BeamMainForm1.AG_aForzature.Count;ctr++) {
					sForz	=(BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[ctr];
					if(sForz.sNomeTasto=="btnTastiFunP1R1F6") break;
				}
				// A missing entry makes this button fall back to the two-state toggle.
				if (sForz.sNomeTasto != "btnTastiFunP1R1F6") sForz = new BeamMainForm.stForzatura();

				SynopticPage syn=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
					RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
					if(deviceInfo.Notificable) {
						if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
							if(deviceInfo.MatrixLine==System.Convert.ToInt32(this.btnTastiManR1C2.Tag)) {
								double dForcedVal	=0.0;
								if(sForz.nTreStati==0) {
									if(dev.Value.ToString()=="1") {
										dForcedVal	=0.0;
									} else {
										dForcedVal	=1.0;
									}
								} else {
									if(dev.Value.ToString()=="0") {
										dForcedVal	=1.0;
									} else if(dev.Value.ToString()=="1") {
										dForcedVal	=2.0;
									} else {
										dForcedVal	=0.0;
									}
								}
								syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dForcedVal);
								break;
							}
						} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(this.btnTastiManR1C2.Tag)) {
							System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}	//public void btnTastiFunP1R1F6_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Same forcing flow, with the entry btnTastiFunP1R1F7 and the Tag of btnTastiManR1C3.
		/// </summary>
		public void btnTastiFunP1R1F7_Click(object sender, System.EventArgs e) {
			try {
				//Level verification to foce output
				if((BeamMainForm1!=null)&&(BeamMainForm1._pswManager.CurrentPasswordLevel==0)) {
					SynopticPage synTmp	=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm, synTmp.synoptic.synLang.GetMessage(6003), synTmp.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				BeamMainForm.stForzatura	sForz=default(BeamMainForm.stForzatura);	int ctr;
				for(ctr=0;ctr<BeamMainForm1.AG_aForzature.Count;ctr++) {
					sForz	=(BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[ctr];
					if(sForz.sNomeTasto=="btnTastiFunP1R1F7") break;
				}
				if (sForz.sNomeTasto != "btnTastiFunP1R1F7") sForz = new BeamMainForm.stForzatura();

				SynopticPage syn=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
					RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
					if(deviceInfo.Notificable) {
						if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
							if(deviceInfo.MatrixLine==System.Convert.ToInt32(this.btnTastiManR1C3.Tag)) {
								double dForcedVal	=0.0;
								if(sForz.nTreStati==0) {
									if(dev.Value.ToString()=="1") {
										dForcedVal	=0.0;
									} else {
										dForcedVal	=1.0;
									}
								} else {
									if(dev.Value.ToString()=="0") {
										dForcedVal	=1.0;
									} else if(dev.Value.ToString()=="1") {
										dForcedVal	=2.0;
									} else {
										dForcedVal	=0.0;
									}
								}
								syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dForcedVal);
								break;
							}
						} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(this.btnTastiManR1C3.Tag)) {
							System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}	//public void btnTastiFunP1R1F7_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Same forcing flow, with the entry btnTastiFunP1R1F9 and the Tag of btnTastiManR1C4.
		/// </summary>
		public void btnTastiFunP1R1F9_Click(object sender, System.EventArgs e) {
			try {
				//Level verification to foce output
				if((BeamMainForm1!=null)&&(BeamMainForm1._pswManager.CurrentPasswordLevel==0)) {
					SynopticPage synTmp	=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm, synTmp.synoptic.synLang.GetMessage(6003), synTmp.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				BeamMainForm.stForzatura	sForz=default(BeamMainForm.stForzatura);	int ctr;
				for(ctr=0;ctr<BeamMainForm1.AG_aForzature.Count;ctr++) {
					sForz	=(BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[ctr];
					if(sForz.sNomeTasto=="btnTastiFunP1R1F9") break;
				}
				if (sForz.sNomeTasto != "btnTastiFunP1R1F9") sForz = new BeamMainForm.stForzatura();

				SynopticPage syn=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
					RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
					if(deviceInfo.Notificable) {
						if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
							if(deviceInfo.MatrixLine==System.Convert.ToInt32(this.btnTastiManR1C4.Tag)) {
								double dForcedVal	=0.0;
								if(sForz.nTreStati==0) {
									if(dev.Value.ToString()=="1") {
										dForcedVal	=0.0;
									} else {
										dForcedVal	=1.0;
									}
								} else {
									// Example in three-state mode: a device reading 2 is sent 0.0;
									// if it then reads 0, the next click sends 1.0.
									if(dev.Value.ToString()=="0") {
										dForcedVal	=1.0;
									} else if(dev.Value.ToString()=="1") {
										dForcedVal	=2.0;
									} else {
										dForcedVal	=0.0;
									}
								}
								syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dForcedVal);
								break;
							}
						} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(this.btnTastiManR1C4.Tag)) {
							System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}	//public void btnTastiFunP1R1F9_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Same forcing flow, with the entry btnTastiFunP1R2F5 and the Tag of btnTastiManR1C5.
		/// </summary>
		public void btnTastiFunP1R2F5_Click(object sender, System.EventArgs e) {
			try {
				//Level verification to foce output
				if((BeamMainForm1!=null)&&(BeamMainForm1._pswManager.CurrentPasswordLevel==0)) {
					SynopticPage synTmp	=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm, synTmp.synoptic.synLang.GetMessage(6003), synTmp.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				BeamMainForm.stForzatura	sForz=default(BeamMainForm.stForzatura);	int ctr;
				for(ctr=0;ctr<BeamMainForm1.AG_aForzature.Count;ctr++) {
					sForz	=(BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[ctr];
					if(sForz.sNomeTasto=="btnTastiFunP1R2F5") break;
				}
				if (sForz.sNomeTasto != "btnTastiFunP1R2F5") sForz = new BeamMainForm.stForzatura();

				SynopticPage syn=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
					RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
					if(deviceInfo.Notificable) {
						if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
							if(deviceInfo.MatrixLine==System.Convert.ToInt32(this.btnTastiManR1C5.Tag)) {
								double dForcedVal	=0.0;
								// Example in two-state mode: a device reading 0 is sent 1.0; once
								// it reads 1, the next click sends 0.0.
								if(sForz.nTreStati==0) {
									if(dev.Value.ToString()=="1") {
										dForcedVal	=0.0;
									} else {
										dForcedVal	=1.0;
									}
								} else {
									if(dev.Value.ToString()=="0") {
										dForcedVal	=1.0;
									} else if(dev.Value.ToString()=="1") {
										dForcedVal	=2.0;
									} else {
										dForcedVal	=0.0;
									}
								}
								syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dForcedVal);
								break;
							}
						} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(this.btnTastiManR1C5.Tag)) {
							System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}	//public void btnTastiFunP1R2F5_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Same forcing flow, with the entry btnTastiFunP1R2F2 and the Tag of btnTastiManR1C6.
		/// </summary>
		public void btnTastiFunP1R2F2_Click(object sender, System.EventArgs e) {
			try {
				//Level verification to foce output
				if((BeamMainForm1!=null)&&(BeamMainForm1._pswManager.CurrentPasswordLevel==0)) {
					SynopticPage synTmp	=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm, synTmp.synoptic.synLang.GetMessage(6003), synTmp.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				BeamMainForm.stForzatura	sForz=default(BeamMainForm.stForzatura);	int ctr;
				for(ctr=0;ctr<BeamMainForm1.AG_aForzature.Count;ctr++) {
					sForz	=(BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[ctr];
					if(sForz.sNomeTasto=="btnTastiFunP1R2F2") break;
				}
				if (sForz.sNomeTasto != "btnTastiFunP1R2F2") sForz = new BeamMainForm.stForzatura();

				SynopticPage syn=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
					RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
					if(deviceInfo.Notificable) {
						if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
							if(deviceInfo.MatrixLine==System.Convert.ToInt32(this.btnTastiManR1C6.Tag)) {
								double dForcedVal	=0.0;
								if(sForz.nTreStati==0) {
									if(dev.Value.ToString()=="1") {
										dForcedVal	=0.0;
									} else {
										dForcedVal	=1.0;
									}
								} else {
									if(dev.Value.ToString()=="0") {
										dForcedVal	=1.0;
									} else if(dev.Value.ToString()=="1") {
										dForcedVal	=2.0;
									} else {
										dForcedVal	=0.0;
									}
								}
								syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dForcedVal);
								break;
							}
						} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(this.btnTastiManR1C6.Tag)) {
							System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}	//public void btnTastiFunP1R2F2_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Same forcing flow, with the entry btnTastiFunP1R1F5 and the Tag of btnTastiManR2C1, the
		/// first handler here to use a second-row button.
		/// </summary>
		public void btnTastiFunP1R1F5_Click(object sender, System.EventArgs e) {
			try {
				//Level verification to foce output
				if((BeamMainForm1!=null)&&(BeamMainForm1._pswManager.CurrentPasswordLevel==0)) {
					SynopticPage synTmp	=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm, synTmp.synoptic.synLang.GetMessage(6003), synTmp.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				BeamMainForm.stForzatura	sForz=default(BeamMainForm.stForzatura);	int ctr;
				for(ctr=0;ctr<BeamMainForm1.AG_aForzature.Count;ctr++) {
					sForz	=(BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[ctr];
					if(sForz.sNomeTasto=="btnTastiFunP1R1F5") break;
				}
				if (sForz.sNomeTasto != "btnTastiFunP1R1F5") sForz = new BeamMainForm.stForzatura();

				SynopticPage syn=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
					RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
					if(deviceInfo.Notificable) {
						if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
							if(deviceInfo.MatrixLine==System.Convert.ToInt32(this.btnTastiManR2C1.Tag)) {
								double dForcedVal	=0.0;
								if(sForz.nTreStati==0) {
									if(dev.Value.ToString()=="1") {
										dForcedVal	=0.0;
									} else {
										dForcedVal	=1.0;
									}
								} else {
									if(dev.Value.ToString()=="0") {
										dForcedVal	=1.0;
									} else if(dev.Value.ToString()=="1") {
										dForcedVal	=2.0;
									} else {
										dForcedVal	=0.0;
									}
								}
								syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dForcedVal);
								break;
							}
						} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(this.btnTastiManR2C1.Tag)) {
							System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}	//public void btnTastiFunP1R1F5_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Same forcing flow, with the entry btnTastiFunP1R2F4 and the Tag of btnTastiManR2C2.
		/// </summary>
		public void btnTastiFunP1R2F4_Click(object sender, System.EventArgs e) {
			try {
				//Level verification to foce output
				if((BeamMainForm1!=null)&&(BeamMainForm1._pswManager.CurrentPasswordLevel==0)) {
					SynopticPage synTmp	=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
					System.Windows.Forms.MessageBox.Show(this.ParentForm, synTmp.synoptic.synLang.GetMessage(6003), synTmp.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				BeamMainForm.stForzatura	sForz=default(BeamMainForm.stForzatura);	int ctr;
				for(ctr=0;ctr<BeamMainForm1.AG_aForzature.Count;ctr++) {
					sForz	=(BeamMainForm.stForzatura)BeamMainForm1.AG_aForzature[ctr];
					if(sForz.sNomeTasto=="btnTastiFunP1R2F4") break;
				}
				if (sForz.sNomeTasto != "btnTastiFunP1R2F4") sForz = new BeamMainForm.stForzatura();

				SynopticPage syn=(SynopticPage)BeamMainForm1._devicesAndMsg.synoptics[0];
				foreach(RalneVo.DigitalSynoptic.v2.DeviceStruct dev in syn.digitalSynoptic1.synoptDevices) {
					RalneVo.DBConf.v2.Device deviceInfo	=dev.Device;
					if(deviceInfo.Notificable) {
						if(syn.synoptic.PasswordLevel >= deviceInfo.PassLevel) {
							if(deviceInfo.MatrixLine==System.Convert.ToInt32(this.btnTastiManR2C2.Tag)) {
								double dForcedVal	=0.0;
								if(sForz.nTreStati==0) {
									if(dev.Value.ToString()=="1") {
										dForcedVal	=0.0;
									} else {
										dForcedVal	=1.0;
									}
								} else {
									if(dev.Value.ToString()=="0") {
										dForcedVal	=1.0;
									} else if(dev.Value.ToString()=="1") {
										dForcedVal	=2.0;
									} else {
										dForcedVal	=0.0;
									}
								}
								// As in the other forcing handlers, one value at most is sent per
								// click, and only when a device passed both level checks.
								syn.mod.ipc.SendDeviceValue(deviceInfo.MatrixLine, dForcedVal);
								break;
							}
						} else if (deviceInfo.MatrixLine == System.Convert.ToInt32(this.btnTastiManR2C2.Tag)) {
							System.Windows.Forms.MessageBox.Show(this.ParentForm, syn.synoptic.synLang.GetMessage(6003), syn.synoptic.synLang.GetMessage(0), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						}
					}
				}
			} catch(Exception ex) {
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}	//public void btnTastiFunP1R2F4_Click(object sender, System.EventArgs e)
	}	//public class Manutenzione : System.Windows.Forms.UserControl
}	//namespace BeamBoard
