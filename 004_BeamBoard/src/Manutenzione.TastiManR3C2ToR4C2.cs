/*
 * Handles eight maintenance buttons on the Manutenzione control, one handler per button, and every
 * handler runs the same sequence. It finds the entry in the main form's maintenance list whose
 * button name matches its own button. It then opens that task's guide: a PDF goes through the
 * shell, and any other file appears as an image in a dialog sized to fit it. Next it shows the
 * report dialog, and only an OK result makes it write 0 to the controller line given by the
 * entry's tag, append a timestamped line to the log file, record the completion time on the main
 * form and disable the button. All shared state comes through BeamMainForm1: the guide directory,
 * the maintenance list, the first synoptic page and one time field per button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using RalneVo.ClassLibraries;
using System.Security.Principal;

namespace BeamBoard
{
	public partial class Manutenzione : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Runs the maintenance sequence for the entry whose sNomeTasto is "btnTastiManR3C2". Every
        /// step runs on the UI thread. Any exception ends the handler with a message box, and steps
        /// already done, such as a value already sent to the controller, stay done.
        /// </summary>
        public void btnTastiManR3C2_Click(object sender, System.EventArgs e)
        {
            try
            {
                // AggiungeSep takes this local by ref, so whatever it changes stays in the local
                // and the main form's AG_sDirManuten is untouched. The result is later joined
                // directly to sBmp, which adds no separator of its own.
                string sDirManuten = BeamMainForm1.AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                // bTrovato records whether a matching entry was found. Without it, manutenzione would
                // still hold the last list entry after the loop, and that unrelated entry would be
                // used.
                Boolean bTrovato = (false); ;
                BeamMainForm.stManutenzione manutenzione = new BeamMainForm.stManutenzione();
                // Linear scan that stops at the first entry whose button name matches. With
                // duplicate names only the first entry counts. With an empty list or no match, the
                // handler does nothing more.
                for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
                {
                    // Each list item is cast to stManutenzione, and an item of any other type
                    // throws InvalidCastException, which the outer catch reports.
                    manutenzione = ((BeamMainForm.stManutenzione)(BeamMainForm1.AG_aManutenzione[i]));
                    if (manutenzione.sNomeTasto == "btnTastiManR3C2") { bTrovato = (true); break; }
                }

                if (bTrovato)
                {
                    // The picture form is created whatever the file type, but it is shown only in
                    // the non-PDF branch.
                    frmManutenBmp frmManutenBmp1 = new frmManutenBmp();
                    frmManutenBmp1.BeamMainForm1 = BeamMainForm1;
                    // If the guide file is missing, no guide is shown but the report dialog still
                    // follows, so a task can be confirmed without its guide.
                    if (File.Exists(sDirManuten + manutenzione.sBmp))
                    {
                        // ToUpperInvariant makes the test case-insensitive, and IndexOf finds
                        // ".PDF" anywhere in the name, not only at the end. Both "Pump.pdf" and
                        // "pump.PDF.txt" take this branch.
                        if (manutenzione.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                        {
                            // The file itself is the target, so with the .NET Framework default of
                            // shell execution Windows opens it in the program registered for its
                            // type. The hidden-window settings apply to the started process, and
                            // the handler does not wait for the viewer to close.
                            ProcessStartInfo startInfo = new ProcessStartInfo(sDirManuten + manutenzione.sBmp);
                            startInfo.Verb = "Open";
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(startInfo);
                            // Blocks the UI thread for 250 ms before the report dialog is built.
                            Thread.Sleep(250);
                        }
                        else
                        {
                            // The full path goes to LoadBMP, and any exception it throws is
                            // reported by the outer catch before the report dialog is ever shown.
                            Bitmap img = MainPreview.LoadBMP(sDirManuten + manutenzione.sBmp);
                            // Both the picture box and the form change by the same deltas, so the
                            // box matches the image exactly and the form keeps its border around
                            // it. Example: a 400x300 box and a 640x480 image give dWidth 240 and
                            // dHeigth 180, so the box becomes 640x480 and the form grows by
                            // 240x180. A smaller image gives negative deltas and shrinks both.
                            int dWidth = img.Width - frmManutenBmp1.pbManuten.Width;
                            int dHeigth = img.Height - frmManutenBmp1.pbManuten.Height;
                            frmManutenBmp1.pbManuten.Width += dWidth;
                            frmManutenBmp1.pbManuten.Height += dHeigth;
                            frmManutenBmp1.Width += dWidth;
                            frmManutenBmp1.Height += dHeigth;
                            frmManutenBmp1.pbManuten.Image = img;
                            // Modal: execution waits here until the picture form closes. Its
                            // result is ignored, so however it is closed, the report dialog comes
                            // next.
                            frmManutenBmp1.ShowDialog();
                            frmManutenBmp1.pbManuten.Image = null;
                            img.Dispose();
                        }
                    }
                    frmManutenBmp1.Dispose();


                    // The report dialog is the confirmation gate. Any result other than OK ends
                    // the handler with nothing sent, logged or disabled.
                    frmManutenReport frmManutenReport1 = new frmManutenReport();
                    frmManutenReport1.BeamMainForm1 = BeamMainForm1;
                    if (frmManutenReport1.ShowDialog() == DialogResult.OK)
                    {
                        // Only the first synoptic page is used. An empty synoptics list throws
                        // here, and the catch shows the message before anything is sent or logged.
                        SynopticPage synoptPage = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                        bool bResettato = false;
                        // Searches the page's devices for the one to reset, checking only devices
                        // marked Notificable.
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in synoptPage.digitalSynoptic1.synoptDevices)
                        {
                            RalneVo.DBConf.v2.Device tmpDev = s.Device;
                            if (tmpDev.Notificable)
                            {
                                // The access check also matches the tag. So a notificable device on
                                // this record's MatrixLine whose PassLevel is above the current
                                // PasswordLevel raises message 6003, and the loop then moves on to
                                // the next device.
                                if (synoptPage.synoptic.PasswordLevel < tmpDev.PassLevel && tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                {
                                    // Message 6003 is the body and message 0 the caption, both
                                    // taken from the synoptic's language table and shown modal
                                    // over the parent form.
                                    MessageBox.Show(this.ParentForm, synoptPage.synoptic.synLang.GetMessage(6003), synoptPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    if (tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                    {
                                        // Resetta il tasto
                                        double value = 0;
                                        // Writing 0 to the device's matrix line clears the task's
                                        // signal on the controller. The break means at most one
                                        // device is reset. If no device matches, nothing is sent,
                                        // and nothing below is logged or changed.
                                        synoptPage.mod.ipc.SendDeviceValue(tmpDev.MatrixLine, value);
                                        bResettato = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (bResettato)
                        {
                            // The log path is the binary directory plus "Bin" plus the file name, with
                            // AggiungeSep applied to the path before each part is added.
                            string sDirBin = PrinefenIni.GetDirBin();
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"Bin";
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"CfgMac.Dll";
                            // AppendText creates the file when it does not exist and adds to its end
                            // otherwise. The writer is closed right after its single line, which
                            // flushes that line to disk.
                            StreamWriter sw = File.AppendText(sDirBin);
                            // One record per confirmation: the current time in the current culture's
                            // default format, the entry description and the report text, each followed
                            // by a semicolon, for example "time;Grease bearings;Done;". A semicolon or
                            // line break inside the report text shifts the fields or starts a new
                            // line.
                            sw.WriteLine(DateTime.Now.ToString() + ";" + manutenzione.sDescr + ";" + frmManutenReport1.AG_sMsg + ";");
                            sw.Close();

                            // The completion time is stored only after the log line is written, so a
                            // failed write leaves this field and the button unchanged.
                            BeamMainForm1.AG_dtR3C2 = DateTime.Now;
                            // Resets the text colour, disables the button so the task cannot be
                            // confirmed again from it, and stops its DotNetBar pulse effect. Refresh
                            // then repaints the control at once.
                            this.btnTastiManR3C2.ForeColor = SystemColors.ControlText;
                            this.btnTastiManR3C2.Enabled = false;
                            this.btnTastiManR3C2.StopPulse();
                            this.Refresh();
                        }
                    }
                    frmManutenReport1.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Every failure in the handler ends here, showing only the exception text with no
                // caption or icon.
                MessageBox.Show(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Same sequence as btnTastiManR3C2_Click, but for the entry named "btnTastiManR3C3", with
        /// the completion time stored in AG_dtR3C3.
        /// </summary>
        public void btnTastiManR3C3_Click(object sender, System.EventArgs e)
        {
            try
            {
                string sDirManuten = BeamMainForm1.AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                Boolean bTrovato = (false); ;
                BeamMainForm.stManutenzione manutenzione = new BeamMainForm.stManutenzione();
                for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
                {
                    manutenzione = ((BeamMainForm.stManutenzione)(BeamMainForm1.AG_aManutenzione[i]));
                    // The literal must equal the entry's sNomeTasto exactly, including case, since
                    // == compares strings ordinally. If no entry carries this name, the click does
                    // nothing visible.
                    if (manutenzione.sNomeTasto == "btnTastiManR3C3") { bTrovato = (true); break; }
                }

                if (bTrovato)
                {
                    frmManutenBmp frmManutenBmp1 = new frmManutenBmp();
                    frmManutenBmp1.BeamMainForm1 = BeamMainForm1;
                    if (File.Exists(sDirManuten + manutenzione.sBmp))
                    {
                        if (manutenzione.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(sDirManuten + manutenzione.sBmp);
                            startInfo.Verb = "Open";
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(startInfo);
                            Thread.Sleep(250);
                        }
                        else
                        {
                            Bitmap img = MainPreview.LoadBMP(sDirManuten + manutenzione.sBmp);
                            int dWidth = img.Width - frmManutenBmp1.pbManuten.Width;
                            int dHeigth = img.Height - frmManutenBmp1.pbManuten.Height;
                            frmManutenBmp1.pbManuten.Width += dWidth;
                            frmManutenBmp1.pbManuten.Height += dHeigth;
                            frmManutenBmp1.Width += dWidth;
                            frmManutenBmp1.Height += dHeigth;
                            frmManutenBmp1.pbManuten.Image = img;
                            frmManutenBmp1.ShowDialog();
                            frmManutenBmp1.pbManuten.Image = null;
                            img.Dispose();
                        }
                    }
                    frmManutenBmp1.Dispose();

                    frmManutenReport frmManutenReport1 = new frmManutenReport();
                    frmManutenReport1.BeamMainForm1 = BeamMainForm1;
                    // Cancelling or closing the report form returns a result other than OK, which
                    // leaves the controller signal, the log and the button as they were, so the
                    // task can be started again.
                    if (frmManutenReport1.ShowDialog() == DialogResult.OK)
                    {
                        SynopticPage synoptPage = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in synoptPage.digitalSynoptic1.synoptDevices)
                        {
                            RalneVo.DBConf.v2.Device tmpDev = s.Device;
                            if (tmpDev.Notificable)
                            {
                                if (synoptPage.synoptic.PasswordLevel < tmpDev.PassLevel && tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                {
                                    MessageBox.Show(this.ParentForm, synoptPage.synoptic.synLang.GetMessage(6003), synoptPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    // The comparison is an int equality between MatrixLine and the
                                    // converted tag, and only the first device that matches and
                                    // passes the level check gets the 0 below.
                                    if (tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                    {
                                        // Resetta il tasto
                                        double value = 0;
                                        synoptPage.mod.ipc.SendDeviceValue(tmpDev.MatrixLine, value);
                                        bResettato = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (bResettato)
                        {
                            string sDirBin = PrinefenIni.GetDirBin();
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"Bin";
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"CfgMac.Dll";
                            StreamWriter sw = File.AppendText(sDirBin);
                            sw.WriteLine(DateTime.Now.ToString() + ";" + manutenzione.sDescr + ";" + frmManutenReport1.AG_sMsg + ";");
                            sw.Close();

                            // AG_dtR3C3 is written on the shared main form, so this time is visible to
                            // other code holding BeamMainForm1.
                            BeamMainForm1.AG_dtR3C3 = DateTime.Now;
                            this.btnTastiManR3C3.ForeColor = SystemColors.ControlText;
                            this.btnTastiManR3C3.Enabled = false;
                            this.btnTastiManR3C3.StopPulse();
                            this.Refresh();
                        }
                    }
                    frmManutenReport1.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        
        }
		/// <summary>
		/// Same sequence as btnTastiManR3C2_Click, but for the entry named "btnTastiManR3C4", with
		/// the completion time stored in AG_dtR3C4.
		/// </summary>
		public void btnTastiManR3C4_Click(object sender, System.EventArgs e)
		{
            try
            {
                string sDirManuten = BeamMainForm1.AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                Boolean bTrovato = (false); ;
                BeamMainForm.stManutenzione manutenzione = new BeamMainForm.stManutenzione();
                for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
                {
                    manutenzione = ((BeamMainForm.stManutenzione)(BeamMainForm1.AG_aManutenzione[i]));
                    // The search uses the button name rather than the sender, so the entry depends
                    // only on this literal, whichever control raised the event.
                    if (manutenzione.sNomeTasto == "btnTastiManR3C4") { bTrovato = (true); break; }
                }

                if (bTrovato)
                {
                    frmManutenBmp frmManutenBmp1 = new frmManutenBmp();
                    frmManutenBmp1.BeamMainForm1 = BeamMainForm1;
                    // The path is the directory plus sBmp as stored in the entry. For example,
                    // "Manuten\" plus "R3C4.bmp" gives "Manuten\R3C4.bmp". If sBmp is empty, the
                    // path names the directory itself, so File.Exists is false and the guide is
                    // skipped.
                    if (File.Exists(sDirManuten + manutenzione.sBmp))
                    {
                        if (manutenzione.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(sDirManuten + manutenzione.sBmp);
                            startInfo.Verb = "Open";
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(startInfo);
                            Thread.Sleep(250);
                        }
                        else
                        {
                            Bitmap img = MainPreview.LoadBMP(sDirManuten + manutenzione.sBmp);
                            int dWidth = img.Width - frmManutenBmp1.pbManuten.Width;
                            int dHeigth = img.Height - frmManutenBmp1.pbManuten.Height;
                            frmManutenBmp1.pbManuten.Width += dWidth;
                            frmManutenBmp1.pbManuten.Height += dHeigth;
                            frmManutenBmp1.Width += dWidth;
                            frmManutenBmp1.Height += dHeigth;
                            frmManutenBmp1.pbManuten.Image = img;
                            frmManutenBmp1.ShowDialog();
                            frmManutenBmp1.pbManuten.Image = null;
                            img.Dispose();
                        }
                    }
                    frmManutenBmp1.Dispose();

                    frmManutenReport frmManutenReport1 = new frmManutenReport();
                    frmManutenReport1.BeamMainForm1 = BeamMainForm1;
                    // Only after OK does the handler touch the controller, write the log line and
                    // disable the button, in that order.
                    if (frmManutenReport1.ShowDialog() == DialogResult.OK)
                    {
                        SynopticPage synoptPage = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in synoptPage.digitalSynoptic1.synoptDevices)
                        {
                            RalneVo.DBConf.v2.Device tmpDev = s.Device;
                            if (tmpDev.Notificable)
                            {
                                if (synoptPage.synoptic.PasswordLevel < tmpDev.PassLevel && tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                {
                                    MessageBox.Show(this.ParentForm, synoptPage.synoptic.synLang.GetMessage(6003), synoptPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    if (tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                    {
                                        // Resetta il tasto
                                        double value = 0;
                                        synoptPage.mod.ipc.SendDeviceValue(tmpDev.MatrixLine, value);
                                        bResettato = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (bResettato)
                        {
                            string sDirBin = PrinefenIni.GetDirBin();
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"Bin";
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"CfgMac.Dll";
                            StreamWriter sw = File.AppendText(sDirBin);
                            sw.WriteLine(DateTime.Now.ToString() + ";" + manutenzione.sDescr + ";" + frmManutenReport1.AG_sMsg + ";");
                            sw.Close();

                            // The time comes from a second call to DateTime.Now, so it can differ
                            // slightly from the time written in the log line.
                            BeamMainForm1.AG_dtR3C4 = DateTime.Now;
                            this.btnTastiManR3C4.ForeColor = SystemColors.ControlText;
                            this.btnTastiManR3C4.Enabled = false;
                            this.btnTastiManR3C4.StopPulse();
                            this.Refresh();
                        }
                    }
                    frmManutenReport1.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        
        }
		/// <summary>
		/// Same sequence as btnTastiManR3C2_Click, but for the entry named "btnTastiManR3C5", with
		/// the completion time stored in AG_dtR3C5.
		/// </summary>
		public void btnTastiManR3C5_Click(object sender, System.EventArgs e)
		{
            try
            {
                string sDirManuten = BeamMainForm1.AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                Boolean bTrovato = (false); ;
                BeamMainForm.stManutenzione manutenzione = new BeamMainForm.stManutenzione();
                for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
                {
                    manutenzione = ((BeamMainForm.stManutenzione)(BeamMainForm1.AG_aManutenzione[i]));
                    // On a match the loop stops, so manutenzione keeps this entry for the rest of
                    // the handler.
                    if (manutenzione.sNomeTasto == "btnTastiManR3C5") { bTrovato = (true); break; }
                }

                if (bTrovato)
                {
                    frmManutenBmp frmManutenBmp1 = new frmManutenBmp();
                    frmManutenBmp1.BeamMainForm1 = BeamMainForm1;
                    if (File.Exists(sDirManuten + manutenzione.sBmp))
                    {
                        if (manutenzione.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(sDirManuten + manutenzione.sBmp);
                            startInfo.Verb = "Open";
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(startInfo);
                            Thread.Sleep(250);
                        }
                        else
                        {

                            // The image is loaded and the form resized before ShowDialog, so the
                            // dialog opens already at the image's size.
                            Bitmap img = MainPreview.LoadBMP(sDirManuten + manutenzione.sBmp);
                            int dWidth = img.Width - frmManutenBmp1.pbManuten.Width;
                            int dHeigth = img.Height - frmManutenBmp1.pbManuten.Height;
                            frmManutenBmp1.pbManuten.Width += dWidth;
                            frmManutenBmp1.pbManuten.Height += dHeigth;
                            frmManutenBmp1.Width += dWidth;
                            frmManutenBmp1.Height += dHeigth;
                            frmManutenBmp1.pbManuten.Image = img;
                            frmManutenBmp1.ShowDialog();
                            frmManutenBmp1.pbManuten.Image = null;
                            img.Dispose();
                        }
                    }
                    frmManutenBmp1.Dispose();

                    frmManutenReport frmManutenReport1 = new frmManutenReport();
                    frmManutenReport1.BeamMainForm1 = BeamMainForm1;
                    // The report text used for the log is read from AG_sMsg after the dialog
                    // returns OK.
                    if (frmManutenReport1.ShowDialog() == DialogResult.OK)
                    {
                        SynopticPage synoptPage = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in synoptPage.digitalSynoptic1.synoptDevices)
                        {
                            RalneVo.DBConf.v2.Device tmpDev = s.Device;
                            if (tmpDev.Notificable)
                            {
                                if (synoptPage.synoptic.PasswordLevel < tmpDev.PassLevel && tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                {
                                    MessageBox.Show(this.ParentForm, synoptPage.synoptic.synLang.GetMessage(6003), synoptPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    // If the converted tag matches no notificable device the user
                                    // may reset, the loop ends without sending anything and
                                    // nothing is logged.
                                    if (tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                    {
                                        // Resetta il tasto
                                        double value = 0;
                                        synoptPage.mod.ipc.SendDeviceValue(tmpDev.MatrixLine, value);
                                        bResettato = true;
                                        break;
                                    }
                                }
                            }
                        }


                        if (bResettato)
                        {
                            string sDirBin = PrinefenIni.GetDirBin();
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"Bin";
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"CfgMac.Dll";
                            StreamWriter sw = File.AppendText(sDirBin);
                            sw.WriteLine(DateTime.Now.ToString() + ";" + manutenzione.sDescr + ";" + frmManutenReport1.AG_sMsg + ";");
                            sw.Close();

                            // Disabling the button here is the only change to its state, so it stays
                            // disabled until other code enables it again.
                            BeamMainForm1.AG_dtR3C5 = DateTime.Now;
                            this.btnTastiManR3C5.ForeColor = SystemColors.ControlText;
                            this.btnTastiManR3C5.Enabled = false;
                            this.btnTastiManR3C5.StopPulse();
                            this.Refresh();
                        }
                    }
                    frmManutenReport1.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }
		/// <summary>
		/// Same sequence as btnTastiManR3C2_Click, but for the entry named "btnTastiManR3C6", with
		/// the completion time stored in AG_dtR3C6.
		/// </summary>
		public void btnTastiManR3C6_Click(object sender, System.EventArgs e)
		{
            try
            {
                string sDirManuten = BeamMainForm1.AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                Boolean bTrovato = (false); ;
                BeamMainForm.stManutenzione manutenzione = new BeamMainForm.stManutenzione();
                for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
                {
                    manutenzione = ((BeamMainForm.stManutenzione)(BeamMainForm1.AG_aManutenzione[i]));
                    // If two entries share this name, the one earlier in AG_aManutenzione wins and
                    // the later one is never used by this button.
                    if (manutenzione.sNomeTasto == "btnTastiManR3C6") { bTrovato = (true); break; }
                }

                if (bTrovato)
                {
                    frmManutenBmp frmManutenBmp1 = new frmManutenBmp();
                    frmManutenBmp1.BeamMainForm1 = BeamMainForm1;
                    if (File.Exists(sDirManuten + manutenzione.sBmp))
                    {
                        // A PDF guide skips the picture dialog entirely; only the 250 ms pause
                        // separates it from the report dialog.
                        if (manutenzione.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(sDirManuten + manutenzione.sBmp);
                            startInfo.Verb = "Open";
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(startInfo);
                            Thread.Sleep(250);
                        }
                        else
                        {
                            Bitmap img = MainPreview.LoadBMP(sDirManuten + manutenzione.sBmp);
                            int dWidth = img.Width - frmManutenBmp1.pbManuten.Width;
                            int dHeigth = img.Height - frmManutenBmp1.pbManuten.Height;
                            frmManutenBmp1.pbManuten.Width += dWidth;
                            frmManutenBmp1.pbManuten.Height += dHeigth;
                            frmManutenBmp1.Width += dWidth;
                            frmManutenBmp1.Height += dHeigth;
                            frmManutenBmp1.pbManuten.Image = img;
                            frmManutenBmp1.ShowDialog();
                            frmManutenBmp1.pbManuten.Image = null;
                            img.Dispose();
                        }
                    }
                    frmManutenBmp1.Dispose();


                    frmManutenReport frmManutenReport1 = new frmManutenReport();
                    frmManutenReport1.BeamMainForm1 = BeamMainForm1;
                    // Any exception raised while the report dialog is open or after it closes ends
                    // in the catch below, with no further steps run.
                    if (frmManutenReport1.ShowDialog() == DialogResult.OK)
                    {
                        SynopticPage synoptPage = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in synoptPage.digitalSynoptic1.synoptDevices)
                        {
                            RalneVo.DBConf.v2.Device tmpDev = s.Device;
                            if (tmpDev.Notificable)
                            {
                                if (synoptPage.synoptic.PasswordLevel < tmpDev.PassLevel && tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                {
                                    MessageBox.Show(this.ParentForm, synoptPage.synoptic.synLang.GetMessage(6003), synoptPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    if (tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                    {
                                        // Resetta il tasto
                                        double value = 0;
                                        // The value sent is always 0. Whatever the controller does
                                        // with it is outside this handler.
                                        synoptPage.mod.ipc.SendDeviceValue(tmpDev.MatrixLine, value);
                                        bResettato = true;
                                        break;
                                    }
                                }
                            }
                        }


                        if (bResettato)
                        {
                            string sDirBin = PrinefenIni.GetDirBin();
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"Bin";
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"CfgMac.Dll";
                            StreamWriter sw = File.AppendText(sDirBin);
                            sw.WriteLine(DateTime.Now.ToString() + ";" + manutenzione.sDescr + ";" + frmManutenReport1.AG_sMsg + ";");
                            sw.Close();

                            // The time field, colour, enabled state and pulse are set together, after
                            // a successful log write.
                            BeamMainForm1.AG_dtR3C6 = DateTime.Now;
                            this.btnTastiManR3C6.ForeColor = SystemColors.ControlText;
                            this.btnTastiManR3C6.Enabled = false;
                            this.btnTastiManR3C6.StopPulse();
                            this.Refresh();
                        }
                    }
                    frmManutenReport1.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }
		/// <summary>
		/// Same sequence as btnTastiManR3C2_Click, but for the entry named "btnTastiManR3C7", with
		/// the completion time stored in AG_dtR3C7.
		/// </summary>
		public void btnTastiManR3C7_Click(object sender, System.EventArgs e)
		{
            try
            {
                string sDirManuten = BeamMainForm1.AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                Boolean bTrovato = (false); ;
                BeamMainForm.stManutenzione manutenzione = new BeamMainForm.stManutenzione();
                for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
                {
                    manutenzione = ((BeamMainForm.stManutenzione)(BeamMainForm1.AG_aManutenzione[i]));
                    // A missing or misspelt entry name leaves bTrovato false, and the handler returns
                    // without showing any dialog or message.
                    if (manutenzione.sNomeTasto == "btnTastiManR3C7") { bTrovato = (true); break; }
                }

                if (bTrovato)
                {
                    frmManutenBmp frmManutenBmp1 = new frmManutenBmp();
                    frmManutenBmp1.BeamMainForm1 = BeamMainForm1;
                    if (File.Exists(sDirManuten + manutenzione.sBmp))
                    {
                        if (manutenzione.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(sDirManuten + manutenzione.sBmp);
                            startInfo.Verb = "Open";
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(startInfo);
                            Thread.Sleep(250);
                        }
                        else
                        {
                            Bitmap img = MainPreview.LoadBMP(sDirManuten + manutenzione.sBmp);
                            int dWidth = img.Width - frmManutenBmp1.pbManuten.Width;
                            int dHeigth = img.Height - frmManutenBmp1.pbManuten.Height;
                            frmManutenBmp1.pbManuten.Width += dWidth;
                            frmManutenBmp1.pbManuten.Height += dHeigth;
                            frmManutenBmp1.Width += dWidth;
                            frmManutenBmp1.Height += dHeigth;
                            frmManutenBmp1.pbManuten.Image = img;
                            frmManutenBmp1.ShowDialog();
                            frmManutenBmp1.pbManuten.Image = null;
                            img.Dispose();
                        }
                    }
                    frmManutenBmp1.Dispose();

                    frmManutenReport frmManutenReport1 = new frmManutenReport();
                    frmManutenReport1.BeamMainForm1 = BeamMainForm1;
                    if (frmManutenReport1.ShowDialog() == DialogResult.OK)
                    {
                        SynopticPage synoptPage = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                        bool bResettato = false;
                        // The device list is read fresh on every click, so changes to
                        // synoptDevices between clicks are picked up.
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in synoptPage.digitalSynoptic1.synoptDevices)
                        {
                            RalneVo.DBConf.v2.Device tmpDev = s.Device;
                            if (tmpDev.Notificable)
                            {
                                if (synoptPage.synoptic.PasswordLevel < tmpDev.PassLevel && tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                {
                                    MessageBox.Show(this.ParentForm, synoptPage.synoptic.synLang.GetMessage(6003), synoptPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    if (tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                    {
                                        // Resetta il tasto
                                        double value = 0;
                                        // Sending happens before the log write, so a log failure
                                        // after this point leaves the signal cleared with no
                                        // record and the button still enabled.
                                        synoptPage.mod.ipc.SendDeviceValue(tmpDev.MatrixLine, value);
                                        bResettato = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (bResettato)
                        {
                            string sDirBin = PrinefenIni.GetDirBin();
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"Bin";
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"CfgMac.Dll";
                            StreamWriter sw = File.AppendText(sDirBin);
                            sw.WriteLine(DateTime.Now.ToString() + ";" + manutenzione.sDescr + ";" + frmManutenReport1.AG_sMsg + ";");
                            sw.Close();

                            // Setting Enabled to false stops further clicks, while StopPulse ends the
                            // animation that is separate from the enabled state.
                            BeamMainForm1.AG_dtR3C7 = DateTime.Now;
                            this.btnTastiManR3C7.ForeColor = SystemColors.ControlText;
                            this.btnTastiManR3C7.Enabled = false;
                            this.btnTastiManR3C7.StopPulse();
                            this.Refresh();
                        }
                    }
                    frmManutenReport1.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }
		/// <summary>
		/// Same sequence as btnTastiManR3C2_Click, but for the entry named "btnTastiManR4C1", with
		/// the completion time stored in AG_dtR4C1.
		/// </summary>
		public void btnTastiManR4C1_Click(object sender, System.EventArgs e)
		{
            try
            {
                string sDirManuten = BeamMainForm1.AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                Boolean bTrovato = (false); ;
                BeamMainForm.stManutenzione manutenzione = new BeamMainForm.stManutenzione();
                for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
                {
                    manutenzione = ((BeamMainForm.stManutenzione)(BeamMainForm1.AG_aManutenzione[i]));
                    // Each handler searches the whole list for its own literal, so the order of
                    // entries matters only when names repeat.
                    if (manutenzione.sNomeTasto == "btnTastiManR4C1") { bTrovato = (true); break; }
                }

                if (bTrovato)
                {

                    frmManutenBmp frmManutenBmp1 = new frmManutenBmp();
                    frmManutenBmp1.BeamMainForm1 = BeamMainForm1;
                    // When the guide is missing, the report dialog still opens, so confirmation
                    // does not depend on the guide being present.
                    if (File.Exists(sDirManuten + manutenzione.sBmp))
                    {
                        if (manutenzione.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(sDirManuten + manutenzione.sBmp);
                            startInfo.Verb = "Open";
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(startInfo);
                            Thread.Sleep(250);
                        }
                        else
                        {
                            Bitmap img = MainPreview.LoadBMP(sDirManuten + manutenzione.sBmp);
                            int dWidth = img.Width - frmManutenBmp1.pbManuten.Width;
                            int dHeigth = img.Height - frmManutenBmp1.pbManuten.Height;
                            frmManutenBmp1.pbManuten.Width += dWidth;
                            frmManutenBmp1.pbManuten.Height += dHeigth;
                            frmManutenBmp1.Width += dWidth;
                            frmManutenBmp1.Height += dHeigth;
                            frmManutenBmp1.pbManuten.Image = img;
                            frmManutenBmp1.ShowDialog();
                            frmManutenBmp1.pbManuten.Image = null;
                            img.Dispose();
                        }
                    }
                    frmManutenBmp1.Dispose();


                    frmManutenReport frmManutenReport1 = new frmManutenReport();
                    frmManutenReport1.BeamMainForm1 = BeamMainForm1;
                    // The report dialog is created new on each click, so nothing typed in an
                    // earlier report carries over.
                    if (frmManutenReport1.ShowDialog() == DialogResult.OK)
                    {
                        SynopticPage synoptPage = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in synoptPage.digitalSynoptic1.synoptDevices)
                        {
                            RalneVo.DBConf.v2.Device tmpDev = s.Device;
                            if (tmpDev.Notificable)
                            {
                                if (synoptPage.synoptic.PasswordLevel < tmpDev.PassLevel && tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                {
                                    MessageBox.Show(this.ParentForm, synoptPage.synoptic.synLang.GetMessage(6003), synoptPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    if (tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                    {
                                        // Resetta il tasto
                                        double value = 0;
                                        synoptPage.mod.ipc.SendDeviceValue(tmpDev.MatrixLine, value);
                                        bResettato = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (bResettato)
                        {
                            string sDirBin = PrinefenIni.GetDirBin();
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"Bin";
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"CfgMac.Dll";
                            StreamWriter sw = File.AppendText(sDirBin);
                            sw.WriteLine(DateTime.Now.ToString() + ";" + manutenzione.sDescr + ";" + frmManutenReport1.AG_sMsg + ";");
                            sw.Close();

                            // AG_dtR4C1 is updated only on OK followed by a successful log write.
                            BeamMainForm1.AG_dtR4C1 = DateTime.Now;
                            this.btnTastiManR4C1.ForeColor = SystemColors.ControlText;
                            this.btnTastiManR4C1.Enabled = false;
                            this.btnTastiManR4C1.StopPulse();
                            this.Refresh();
                        }
                    }
                    frmManutenReport1.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }
		/// <summary>
		/// Same sequence as btnTastiManR3C2_Click, but for the entry named "btnTastiManR4C2", with
		/// the completion time stored in AG_dtR4C2.
		/// </summary>
		public void btnTastiManR4C2_Click(object sender, System.EventArgs e)
		{
            try
            {
                string sDirManuten = BeamMainForm1.AG_sDirManuten;
                Funzioni.AggiungeSep(ref sDirManuten);

                Boolean bTrovato = (false); ;
                BeamMainForm.stManutenzione manutenzione = new BeamMainForm.stManutenzione();
                for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
                {
                    manutenzione = ((BeamMainForm.stManutenzione)(BeamMainForm1.AG_aManutenzione[i]));
                    // The cast and comparison run once per list item until the match, so an item
                    // of the wrong type placed before the match raises an exception even if the
                    // match exists later in the list.
                    if (manutenzione.sNomeTasto == "btnTastiManR4C2") { bTrovato = (true); break; }
                }

                if (bTrovato)
                {
                    frmManutenBmp frmManutenBmp1 = new frmManutenBmp();
                    frmManutenBmp1.BeamMainForm1 = BeamMainForm1;
                    if (File.Exists(sDirManuten + manutenzione.sBmp))
                    {
                        if (manutenzione.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo(sDirManuten + manutenzione.sBmp);
                            startInfo.Verb = "Open";
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            Process.Start(startInfo);
                            Thread.Sleep(250);
                        }
                        else
                        {
                            Bitmap img = MainPreview.LoadBMP(sDirManuten + manutenzione.sBmp);
                            int dWidth = img.Width - frmManutenBmp1.pbManuten.Width;
                            int dHeigth = img.Height - frmManutenBmp1.pbManuten.Height;
                            frmManutenBmp1.pbManuten.Width += dWidth;
                            frmManutenBmp1.pbManuten.Height += dHeigth;
                            frmManutenBmp1.Width += dWidth;
                            frmManutenBmp1.Height += dHeigth;
                            frmManutenBmp1.pbManuten.Image = img;
                            // The picture form blocks until closed, so the report dialog cannot
                            // appear while the image is still shown.
                            frmManutenBmp1.ShowDialog();
                            frmManutenBmp1.pbManuten.Image = null;
                            img.Dispose();
                        }
                    }
                    frmManutenBmp1.Dispose();

                    frmManutenReport frmManutenReport1 = new frmManutenReport();
                    frmManutenReport1.BeamMainForm1 = BeamMainForm1;
                    // The rest of the handler runs only when the report form closes with OK.
                    if (frmManutenReport1.ShowDialog() == DialogResult.OK)
                    {
                        SynopticPage synoptPage = ((SynopticPage)(BeamMainForm1._devicesAndMsg.synoptics[0]));
                        bool bResettato = false;
                        foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct s in synoptPage.digitalSynoptic1.synoptDevices)
                        {
                            RalneVo.DBConf.v2.Device tmpDev = s.Device;
                            if (tmpDev.Notificable)
                            {
                                if (synoptPage.synoptic.PasswordLevel < tmpDev.PassLevel && tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                {
                                    MessageBox.Show(this.ParentForm, synoptPage.synoptic.synLang.GetMessage(6003), synoptPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    if (tmpDev.MatrixLine == Convert.ToInt32(manutenzione.sTag))
                                    {
                                        // Resetta il tasto
                                        double value = 0;
                                        synoptPage.mod.ipc.SendDeviceValue(tmpDev.MatrixLine, value);
                                        bResettato = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (bResettato)
                        {
                            // The log file is the same for every button, so records from all tasks go
                            // into one file in the order they are confirmed.
                            string sDirBin = PrinefenIni.GetDirBin();
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"Bin";
                            Funzioni.AggiungeSep(ref sDirBin);
                            sDirBin += @"CfgMac.Dll";
                            StreamWriter sw = File.AppendText(sDirBin);
                            sw.WriteLine(DateTime.Now.ToString() + ";" + manutenzione.sDescr + ";" + frmManutenReport1.AG_sMsg + ";");
                            sw.Close();

                            // The time field and the button are set last, after the controller write
                            // and the log line have both succeeded.
                            BeamMainForm1.AG_dtR4C2 = DateTime.Now;
                            this.btnTastiManR4C2.ForeColor = SystemColors.ControlText;
                            this.btnTastiManR4C2.Enabled = false;
                            this.btnTastiManR4C2.StopPulse();
                            this.Refresh();
                        }
                    }
                    frmManutenReport1.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }
	}
}
