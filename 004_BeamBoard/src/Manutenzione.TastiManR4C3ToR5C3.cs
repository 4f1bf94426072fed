/*
 * Handles the clicks of the maintenance buttons R4C3 to R5C3, each with its own copy of the same
 * sequence. A click finds the record in BeamMainForm1.AG_aManutenzione whose sNomeTasto equals the
 * button's name. It then opens that record's PDF through the shell, or shows its bitmap in a
 * frmManutenBmp sized to the picture, and asks for a note in frmManutenReport. Only when that
 * dialog returns OK does it do four things: send 0 to the device on the first synoptic page whose
 * MatrixLine equals the record's sTag, append a dated line to CfgMac.Dll under the Bin directory,
 * store the time in the button's AG_dt field, and disable the button. Everything runs in that
 * order on the UI thread, and any exception stops the sequence where it is and is shown as a
 * message box.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RalneVo.ClassLibraries;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using RalneVo.DBConf.v2;
using System.Data.OleDb;

namespace BeamBoard
{
    public partial class Manutenzione : UserControl
    {
    //METODI POSIZIONATI IN ORDINE ALPHABETICO
    public void btnTastiManR4C3_Click(object sender, EventArgs e)
    {
        // Runs the whole maintenance sequence for btnTastiManR4C3 inside one try. A failure at any
        // point shows its message, but steps already done stay done, such as a counter already set
        // to 0. Later steps, like the log line and disabling the button, do not happen.
        try 
        {
            // carica la struttura per i messaggi di Manutenzione
            string sDirManuten = BeamMainForm1.AG_sDirManuten;
            // sDirManuten is the maintenance folder from BeamMainForm1.AG_sDirManuten, passed through
            // Funzioni.AggiungeSep; the record's sBmp is later appended to it to form the file
            // path.
            Funzioni.AggiungeSep(ref sDirManuten);
            // trovato records whether a record matched. objRec alone cannot tell, since after a
            // full loop with no match it still holds the last record checked.
            bool trovato = false;
            BeamMainForm.stManutenzione objRec = new BeamMainForm.stManutenzione();
            // Linear search in list order: the first record whose sNomeTasto equals the button
            // name exactly (case-sensitive string ==) wins, so later duplicates are never used.
            // With an empty list or no match, the method does nothing visible.
            for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
            {
                // Each item is cast to stManutenzione, so an item of another type raises
                // InvalidCastException and ends in the catch.
                objRec = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
                if (objRec.sNomeTasto == "btnTastiManR4C3")
                {
                    trovato = true;
                    break;
                }
            }

            if (trovato == true)
            {
                // The picture form is created on every match but shown only in the bitmap branch;
                // for a PDF or a missing file it is never displayed.
                frmManutenBmp frm1 = new frmManutenBmp();
                frm1.BeamMainForm1 = BeamMainForm1;
                // When the file named by sBmp is missing, both the picture and the PDF are skipped
                // silently and the flow goes straight to the report dialog.
                if (File.Exists(sDirManuten + objRec.sBmp))
                {
                    // The PDF test looks for ".PDF" anywhere in the upper-cased name. For example,
                    // "Filtro.pdf" becomes "FILTRO.PDF", IndexOf returns 6 and the PDF branch
                    // runs; any other name goes to the bitmap loader.
                    if (objRec.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                    {
                        // The path is started through the shell with the Open verb, so the program
                        // associated with PDF files opens it as a separate process that this code
                        // does not wait for.
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sDirManuten + objRec.sBmp);
                        psi.Verb = "Open";
                        psi.CreateNoWindow = true;
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        System.Diagnostics.Process.Start(psi);
                        // Blocks the UI thread for 250 ms after starting the viewer, before the
                        // report dialog opens.
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        // From here to ShowDialog, the picture box and the form are resized by the
                        // same difference, so the form keeps its margins around the image. For
                        // example, an 800x600 image with a 400x300 box and a 440x360 form gives
                        // differences of 400 and 300, so the box becomes 800x600 and the form
                        // 840x660. A smaller image gives negative differences and shrinks both.
                        Bitmap objImg = MainPreview.LoadBMP(sDirManuten + objRec.sBmp);
                        int differenzaX = objImg.Width - frm1.pbManuten.Width;
                        int differenzaY = objImg.Height - frm1.pbManuten.Height;

                        frm1.pbManuten.Width += differenzaX;
                        frm1.pbManuten.Height += differenzaY;
                        frm1.Width += differenzaX;
                        frm1.Height += differenzaY;

                        frm1.pbManuten.Image = objImg;
                        // Modal: the report dialog below opens only after the picture window is
                        // closed.
                        frm1.ShowDialog();
                        frm1.pbManuten.Image = null;
                        objImg.Dispose();
                    }
                }
                frm1.Dispose();

                // The report dialog decides everything that follows. Any result other than OK
                // leaves the counter, the log and the button untouched, so the operator can click
                // again.
                frmManutenReport frm = new frmManutenReport();
                frm.BeamMainForm1 = BeamMainForm1;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Only the first synoptic page is searched, and the cast throws if that entry
                    // is not a SynopticPage.
                    SynopticPage par = (SynopticPage) this.BeamMainForm1._devicesAndMsg.synoptics[0] ;
                    bool bResettato = false;
                    // Walks every device of that page. Only notifiable devices are considered, and
                    // each is checked against the user's password level before its MatrixLine is
                    // compared with the record.
                    foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDeviceStruct in par.digitalSynoptic1.synoptDevices)
                    {
                        // leggo il dispositivo
                        RalneVo.DBConf.v2.Device _dispositivo = synoptDeviceStruct.Device;

                        if (_dispositivo.Notificable)
                        {
                            // The warning in the else branch is shown inside the loop for a
                            // notifiable device linked to this record whose PassLevel exceeds the
                            // current PasswordLevel; the loop carries on afterwards.
                            if (par.synoptic.PasswordLevel >= _dispositivo.PassLevel)
                            {
                                // sTag is converted on each pass. A value that Convert.ToInt32
                                // cannot parse throws here, after the dialogs have been answered,
                                // and nothing is logged.
                                if (_dispositivo.MatrixLine ==  Convert.ToInt32(objRec.sTag))
                                {
                                    double p_nuovovalore = 0;
                                    // Sends 0 for the matched matrix line through the page's ipc,
                                    // then stops at the first match. If no device matches, no
                                    // value is sent, and nothing below is logged or disabled.
                                    par.mod.ipc.SendDeviceValue(_dispositivo.MatrixLine, p_nuovovalore);
                                    bResettato = true;
                                    break;
                                }
                            }
                            else if (_dispositivo.MatrixLine == Convert.ToInt32(objRec.sTag))
                            {
                                //messaggio utente senza autorizzazione
                                MessageBox.Show(this.ParentForm, par.synoptic.synLang.GetMessage(6003), par.synoptic.synLang.GetMessage(0).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                
                    if (bResettato)
                    {
                        // salvo il messaggio con data e ora in CfgMac.dll
                        string _path = TpaIni.GetDirBin();
                        // The log path is the directory from TpaIni.GetDirBin, then a Bin folder, then
                        // CfgMac.Dll, with Funzioni.AggiungeSep called before each part is appended.
                        Funzioni.AggiungeSep(ref _path);
                        _path += "Bin";
                        Funzioni.AggiungeSep(ref _path);
                        _path += "CfgMac.Dll";

                        // AppendText creates the file when it does not exist and otherwise writes at
                        // its end, so earlier entries are kept.
                        StreamWriter sw = File.AppendText(_path);
                        // Writes one line per confirmation: the local time in the current culture's
                        // default format, the record's sDescr and the note in frm.AG_sMsg, each
                        // followed by a semicolon. A semicolon inside the note or description is
                        // written as it is and splits that field.
                        sw.WriteLine(DateTime.Now.ToString() + ";" + objRec.sDescr + ";" + frm.AG_sMsg + ";");
                        sw.Close();
               
                        // The stored time comes from its own DateTime.Now call, so it can differ
                        // slightly from the time in the log line.
                        BeamMainForm1.AG_dtR4C3 = DateTime.Now;
                        this.btnTastiManR4C3.ForeColor = System.Drawing.SystemColors.ControlText;
                        // Because the button is disabled after a confirmed report, the same entry
                        // cannot be reset again from this button until other code enables it.
                        this.btnTastiManR4C3.Enabled = false;
                        this.btnTastiManR4C3.StopPulse();
                        this.Refresh();
                    }
                }
                frm.Dispose();
            }
        }
        catch (Exception v_errore)
        {
            // Shows the exception text with no owner window; nothing done before the failure is
            // undone.
            MessageBox.Show(v_errore.Message);
        }
    }

    public void btnTastiManR4C4_Click(object sender, EventArgs e)
    {
        // Same sequence as the R4C3 handler, keyed on "btnTastiManR4C4", with the time stored in
        // AG_dtR4C4 and btnTastiManR4C4 disabled.
        try 
        {
            // carica la struttura per i messaggi di Manutenzione
            string sDirManuten = BeamMainForm1.AG_sDirManuten;
            Funzioni.AggiungeSep(ref sDirManuten);
            bool trovato = false;
            BeamMainForm.stManutenzione objRec = new BeamMainForm.stManutenzione();
            // Every click rescans AG_aManutenzione from the start; the list is read but never
            // changed here.
            for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
            {
                objRec = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
                if (objRec.sNomeTasto == "btnTastiManR4C4")
                {
                    trovato = true;
                    break;
                }
            }

            if (trovato == true)
            {
                frmManutenBmp frm1 = new frmManutenBmp();
                frm1.BeamMainForm1 = BeamMainForm1;
                // sDirManuten already holds the result of AggiungeSep, so the file path is that
                // folder string followed directly by sBmp.
                if (File.Exists(sDirManuten + objRec.sBmp))
                {
                    if (objRec.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sDirManuten + objRec.sBmp);
                        psi.Verb = "Open";
                        psi.CreateNoWindow = true;
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        System.Diagnostics.Process.Start(psi);
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        // The Bitmap from MainPreview.LoadBMP is measured by its own Width and
                        // Height before it is assigned to the picture box.
                        Bitmap objImg = MainPreview.LoadBMP(sDirManuten + objRec.sBmp);
                        int differenzaX = objImg.Width - frm1.pbManuten.Width;
                        int differenzaY = objImg.Height - frm1.pbManuten.Height;

                        frm1.pbManuten.Width += differenzaX;
                        frm1.pbManuten.Height += differenzaY;
                        frm1.Width += differenzaX;
                        frm1.Height += differenzaY;

                        frm1.pbManuten.Image = objImg;
                        frm1.ShowDialog();
                        frm1.pbManuten.Image = null;
                        objImg.Dispose();
                    }
                }
                frm1.Dispose();

                frmManutenReport frm = new frmManutenReport();
                frm.BeamMainForm1 = BeamMainForm1;
                // ShowDialog blocks until the report form closes; its AG_sMsg is read only after
                // an OK result.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SynopticPage par = (SynopticPage) this.BeamMainForm1._devicesAndMsg.synoptics[0] ;
                    bool bResettato = false;
                    foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDeviceStruct in par.digitalSynoptic1.synoptDevices)
                    {
                        // leggo il dispositivo
                        RalneVo.DBConf.v2.Device _dispositivo = synoptDeviceStruct.Device;

                        if (_dispositivo.Notificable)
                        {
                            // A user level equal to the device's PassLevel is enough to pass; only
                            // a lower level leads to the warning.
                            if (par.synoptic.PasswordLevel >= _dispositivo.PassLevel)
                            {
                                if (_dispositivo.MatrixLine ==  Convert.ToInt32(objRec.sTag))
                                {
                                    double p_nuovovalore = 0;
                                    // p_nuovovalore is always 0 here, so confirming maintenance
                                    // writes zero to the linked device.
                                    par.mod.ipc.SendDeviceValue(_dispositivo.MatrixLine, p_nuovovalore);
                                    bResettato = true;
                                    break;
                                }
                            }
                            else if (_dispositivo.MatrixLine == Convert.ToInt32(objRec.sTag))
                            {
                                //messaggio utente senza autorizzazione
                                MessageBox.Show(this.ParentForm, par.synoptic.synLang.GetMessage(6003), par.synoptic.synLang.GetMessage(0).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                
                    if (bResettato)
                    {
                        // salvo il messaggio con data e ora in CfgMac.dll
                        string _path = TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref _path);
                        _path += "Bin";
                        Funzioni.AggiungeSep(ref _path);
                        _path += "CfgMac.Dll";

                        // The writer is closed right after its single line, before the button is
                        // updated.
                        StreamWriter sw = File.AppendText(_path);
                        sw.WriteLine(DateTime.Now.ToString() + ";" + objRec.sDescr + ";" + frm.AG_sMsg + ";");
                        sw.Close();
               
                        BeamMainForm1.AG_dtR4C4 = DateTime.Now;
                        // ForeColor goes back to the system control text colour, StopPulse ends the
                        // DotNetBar pulse effect, and Refresh repaints the control at once.
                        this.btnTastiManR4C4.ForeColor = System.Drawing.SystemColors.ControlText;
                        this.btnTastiManR4C4.Enabled = false;
                        this.btnTastiManR4C4.StopPulse();
                        this.Refresh();
                    }
                }
                frm.Dispose();
            }
        }
        catch (Exception v_errore)
        {
            MessageBox.Show(v_errore.Message);
        }
    }

    public void btnTastiManR4C5_Click(object sender, EventArgs e)
    {
        // Copy of the sequence for btnTastiManR4C5. A change to one handler must be repeated in
        // every other to keep the buttons consistent.
        try 
        {
            // carica la struttura per i messaggi di Manutenzione
            string sDirManuten = BeamMainForm1.AG_sDirManuten;
            Funzioni.AggiungeSep(ref sDirManuten);
            bool trovato = false;
            BeamMainForm.stManutenzione objRec = new BeamMainForm.stManutenzione();
            for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
            {
                objRec = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
                // The literal must match the sNomeTasto stored for this button's record. A record
                // with another spelling or case is never found, and the click does nothing.
                if (objRec.sNomeTasto == "btnTastiManR4C5")
                {
                    trovato = true;
                    break;
                }
            }

            if (trovato == true)
            {
                frmManutenBmp frm1 = new frmManutenBmp();
                frm1.BeamMainForm1 = BeamMainForm1;
                // File.Exists is checked before the extension, so a PDF name whose file is absent
                // neither starts a viewer nor shows an error.
                if (File.Exists(sDirManuten + objRec.sBmp))
                {
                    if (objRec.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sDirManuten + objRec.sBmp);
                        psi.Verb = "Open";
                        psi.CreateNoWindow = true;
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        System.Diagnostics.Process.Start(psi);
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        Bitmap objImg = MainPreview.LoadBMP(sDirManuten + objRec.sBmp);
                        // differenzaX and differenzaY are the image size minus the current box
                        // size. For example, a 300x200 image in a 400x300 box gives -100 for both,
                        // so the box and the form each shrink by 100 in both directions.
                        int differenzaX = objImg.Width - frm1.pbManuten.Width;
                        int differenzaY = objImg.Height - frm1.pbManuten.Height;

                        frm1.pbManuten.Width += differenzaX;
                        frm1.pbManuten.Height += differenzaY;
                        frm1.Width += differenzaX;
                        frm1.Height += differenzaY;

                        frm1.pbManuten.Image = objImg;
                        frm1.ShowDialog();
                        frm1.pbManuten.Image = null;
                        objImg.Dispose();
                    }
                }
                frm1.Dispose();

                frmManutenReport frm = new frmManutenReport();
                frm.BeamMainForm1 = BeamMainForm1;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SynopticPage par = (SynopticPage) this.BeamMainForm1._devicesAndMsg.synoptics[0] ;
                    bool bResettato = false;
                    foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDeviceStruct in par.digitalSynoptic1.synoptDevices)
                    {
                        // leggo il dispositivo
                        RalneVo.DBConf.v2.Device _dispositivo = synoptDeviceStruct.Device;

                        // Devices with Notificable false are skipped entirely, even if their
                        // MatrixLine equals sTag.
                        if (_dispositivo.Notificable)
                        {
                            if (par.synoptic.PasswordLevel >= _dispositivo.PassLevel)
                            {
                                if (_dispositivo.MatrixLine ==  Convert.ToInt32(objRec.sTag))
                                {
                                    double p_nuovovalore = 0;
                                    par.mod.ipc.SendDeviceValue(_dispositivo.MatrixLine, p_nuovovalore);
                                    bResettato = true;
                                    // break leaves only the foreach, not the method, so the log
                                    // write below still runs.
                                    break;
                                }
                            }
                            else if (_dispositivo.MatrixLine == Convert.ToInt32(objRec.sTag))
                            {
                                //messaggio utente senza autorizzazione
                                MessageBox.Show(this.ParentForm, par.synoptic.synLang.GetMessage(6003), par.synoptic.synLang.GetMessage(0).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                
                    if (bResettato)
                    {
                        // salvo il messaggio con data e ora in CfgMac.dll
                        string _path = TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref _path);
                        _path += "Bin";
                        Funzioni.AggiungeSep(ref _path);
                        _path += "CfgMac.Dll";

                        StreamWriter sw = File.AppendText(_path);
                        sw.WriteLine(DateTime.Now.ToString() + ";" + objRec.sDescr + ";" + frm.AG_sMsg + ";");
                        sw.Close();
               
                        // AG_dtR4C5 is written on BeamMainForm1, so the time is kept outside this
                        // control.
                        BeamMainForm1.AG_dtR4C5 = DateTime.Now;
                        this.btnTastiManR4C5.ForeColor = System.Drawing.SystemColors.ControlText;
                        this.btnTastiManR4C5.Enabled = false;
                        this.btnTastiManR4C5.StopPulse();
                        this.Refresh();
                    }
                }
                frm.Dispose();
            }
        }
        catch (Exception v_errore)
        {
            MessageBox.Show(v_errore.Message);
        }
    }

    public void btnTastiManR4C6_Click(object sender, EventArgs e)
    {
        // Handler for btnTastiManR4C6. It differs from the others only in the button name it looks
        // up, the AG_dtR4C6 field it sets and the button it disables.
        try 
        {
            // carica la struttura per i messaggi di Manutenzione
            string sDirManuten = BeamMainForm1.AG_sDirManuten;
            Funzioni.AggiungeSep(ref sDirManuten);
            bool trovato = false;
            BeamMainForm.stManutenzione objRec = new BeamMainForm.stManutenzione();
            for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
            {
                objRec = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
                if (objRec.sNomeTasto == "btnTastiManR4C6")
                {
                    trovato = true;
                    break;
                }
            }

            if (trovato == true)
            {
                frmManutenBmp frm1 = new frmManutenBmp();
                frm1.BeamMainForm1 = BeamMainForm1;
                // The file check and the display use the same concatenated path, so sBmp is taken
                // relative to AG_sDirManuten.
                if (File.Exists(sDirManuten + objRec.sBmp))
                {
                    if (objRec.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sDirManuten + objRec.sBmp);
                        psi.Verb = "Open";
                        psi.CreateNoWindow = true;
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        System.Diagnostics.Process.Start(psi);
                        // The sleep runs only on the PDF branch; in the bitmap branch, the modal
                        // picture form holds the flow instead.
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        Bitmap objImg = MainPreview.LoadBMP(sDirManuten + objRec.sBmp);
                        int differenzaX = objImg.Width - frm1.pbManuten.Width;
                        int differenzaY = objImg.Height - frm1.pbManuten.Height;

                        frm1.pbManuten.Width += differenzaX;
                        frm1.pbManuten.Height += differenzaY;
                        frm1.Width += differenzaX;
                        frm1.Height += differenzaY;

                        frm1.pbManuten.Image = objImg;
                        frm1.ShowDialog();
                        frm1.pbManuten.Image = null;
                        objImg.Dispose();
                    }
                }
                frm1.Dispose();

                frmManutenReport frm = new frmManutenReport();
                frm.BeamMainForm1 = BeamMainForm1;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // synoptics[0] is read on each confirmation. An empty synoptics collection
                    // throws here after the report was confirmed, and nothing is sent or logged.
                    SynopticPage par = (SynopticPage) this.BeamMainForm1._devicesAndMsg.synoptics[0] ;
                    bool bResettato = false;
                    foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDeviceStruct in par.digitalSynoptic1.synoptDevices)
                    {
                        // leggo il dispositivo
                        RalneVo.DBConf.v2.Device _dispositivo = synoptDeviceStruct.Device;

                        if (_dispositivo.Notificable)
                        {
                            if (par.synoptic.PasswordLevel >= _dispositivo.PassLevel)
                            {
                                if (_dispositivo.MatrixLine ==  Convert.ToInt32(objRec.sTag))
                                {
                                    double p_nuovovalore = 0;
                                    par.mod.ipc.SendDeviceValue(_dispositivo.MatrixLine, p_nuovovalore);
                                    bResettato = true;
                                    // Because of this break, at most one device is reset per
                                    // confirmation, even if several notifiable devices share the
                                    // same MatrixLine.
                                    break;
                                }
                            }
                            else if (_dispositivo.MatrixLine == Convert.ToInt32(objRec.sTag))
                            {
                                //messaggio utente senza autorizzazione
                                MessageBox.Show(this.ParentForm, par.synoptic.synLang.GetMessage(6003), par.synoptic.synLang.GetMessage(0).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                
                    if (bResettato)
                    {
                        // salvo il messaggio con data e ora in CfgMac.dll
                        string _path = TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref _path);
                        _path += "Bin";
                        Funzioni.AggiungeSep(ref _path);
                        _path += "CfgMac.Dll";

                        StreamWriter sw = File.AppendText(_path);
                        // frm.AG_sMsg is read after the report form has closed, through the same frm
                        // reference used to show it.
                        sw.WriteLine(DateTime.Now.ToString() + ";" + objRec.sDescr + ";" + frm.AG_sMsg + ";");
                        sw.Close();
               
                        BeamMainForm1.AG_dtR4C6 = DateTime.Now;
                        this.btnTastiManR4C6.ForeColor = System.Drawing.SystemColors.ControlText;
                        // Once the button is disabled, a second click cannot reach this handler, so a
                        // confirmed entry is logged once per enabling.
                        this.btnTastiManR4C6.Enabled = false;
                        this.btnTastiManR4C6.StopPulse();
                        this.Refresh();
                    }
                }
                frm.Dispose();
            }
        }
        catch (Exception v_errore)
        {
            MessageBox.Show(v_errore.Message);
        }
    }

    public void btnTastiManR4C7_Click(object sender, EventArgs e)
    {
        // Sequence for btnTastiManR4C7, writing its time to AG_dtR4C7.
        try 
        {
            // carica la struttura per i messaggi di Manutenzione
            string sDirManuten = BeamMainForm1.AG_sDirManuten;
            Funzioni.AggiungeSep(ref sDirManuten);
            bool trovato = false;
            BeamMainForm.stManutenzione objRec = new BeamMainForm.stManutenzione();
            for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
            {
                objRec = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
                // The compared name is a fixed literal, not taken from sender, so the record
                // lookup does not depend on which control raised the event.
                if (objRec.sNomeTasto == "btnTastiManR4C7")
                {
                    trovato = true;
                    break;
                }
            }

            if (trovato == true)
            {
                frmManutenBmp frm1 = new frmManutenBmp();
                frm1.BeamMainForm1 = BeamMainForm1;
                if (File.Exists(sDirManuten + objRec.sBmp))
                {
                    // ToUpperInvariant makes the test independent of culture, so "manual.Pdf" and
                    // "MANUAL.PDF" take the same branch.
                    if (objRec.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sDirManuten + objRec.sBmp);
                        psi.Verb = "Open";
                        psi.CreateNoWindow = true;
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        System.Diagnostics.Process.Start(psi);
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        Bitmap objImg = MainPreview.LoadBMP(sDirManuten + objRec.sBmp);
                        int differenzaX = objImg.Width - frm1.pbManuten.Width;
                        int differenzaY = objImg.Height - frm1.pbManuten.Height;

                        frm1.pbManuten.Width += differenzaX;
                        frm1.pbManuten.Height += differenzaY;
                        frm1.Width += differenzaX;
                        frm1.Height += differenzaY;

                        frm1.pbManuten.Image = objImg;
                        // The picture form's result is not checked; closing it in any way leads to
                        // the report dialog.
                        frm1.ShowDialog();
                        frm1.pbManuten.Image = null;
                        objImg.Dispose();
                    }
                }
                frm1.Dispose();

                frmManutenReport frm = new frmManutenReport();
                frm.BeamMainForm1 = BeamMainForm1;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SynopticPage par = (SynopticPage) this.BeamMainForm1._devicesAndMsg.synoptics[0] ;
                    bool bResettato = false;
                    foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDeviceStruct in par.digitalSynoptic1.synoptDevices)
                    {
                        // leggo il dispositivo
                        RalneVo.DBConf.v2.Device _dispositivo = synoptDeviceStruct.Device;

                        if (_dispositivo.Notificable)
                        {
                            // PasswordLevel is read from the first synoptic page for every device,
                            // so the same user level applies to the whole loop.
                            if (par.synoptic.PasswordLevel >= _dispositivo.PassLevel)
                            {
                                if (_dispositivo.MatrixLine ==  Convert.ToInt32(objRec.sTag))
                                {
                                    double p_nuovovalore = 0;
                                    // SendDeviceValue gets the device's own MatrixLine, which at
                                    // this point equals the converted sTag.
                                    par.mod.ipc.SendDeviceValue(_dispositivo.MatrixLine, p_nuovovalore);
                                    bResettato = true;
                                    break;
                                }
                            }
                            else if (_dispositivo.MatrixLine == Convert.ToInt32(objRec.sTag))
                            {
                                //messaggio utente senza autorizzazione
                                MessageBox.Show(this.ParentForm, par.synoptic.synLang.GetMessage(6003), par.synoptic.synLang.GetMessage(0).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                
                    if (bResettato)
                    {
                        // salvo il messaggio con data e ora in CfgMac.dll
                        string _path = TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref _path);
                        _path += "Bin";
                        Funzioni.AggiungeSep(ref _path);
                        // The file name ends in .Dll, but it receives plain text lines from
                        // StreamWriter.
                        _path += "CfgMac.Dll";

                        StreamWriter sw = File.AppendText(_path);
                        sw.WriteLine(DateTime.Now.ToString() + ";" + objRec.sDescr + ";" + frm.AG_sMsg + ";");
                        sw.Close();
               
                        BeamMainForm1.AG_dtR4C7 = DateTime.Now;
                        this.btnTastiManR4C7.ForeColor = System.Drawing.SystemColors.ControlText;
                        this.btnTastiManR4C7.Enabled = false;
                        this.btnTastiManR4C7.StopPulse();
                        this.Refresh();
                    }
                }
                frm.Dispose();
            }
        }
        catch (Exception v_errore)
        {
            // This message box has no parent form, unlike the authorisation warning, which uses
            // ParentForm.
            MessageBox.Show(v_errore.Message);
        }
    }

    public void btnTastiManR5C1_Click(object sender, EventArgs e)
    {
        // Same sequence for btnTastiManR5C1, with AG_dtR5C1 as its time field.
        try 
        {
            // carica la struttura per i messaggi di Manutenzione
            string sDirManuten = BeamMainForm1.AG_sDirManuten;
            Funzioni.AggiungeSep(ref sDirManuten);
            bool trovato = false;
            // objRec starts as a new record so it is assigned before the loop; its value is used
            // only when trovato becomes true.
            BeamMainForm.stManutenzione objRec = new BeamMainForm.stManutenzione();
            for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
            {
                objRec = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
                if (objRec.sNomeTasto == "btnTastiManR5C1")
                {
                    trovato = true;
                    break;
                }
            }

            if (trovato == true)
            {
                frmManutenBmp frm1 = new frmManutenBmp();
                frm1.BeamMainForm1 = BeamMainForm1;
                if (File.Exists(sDirManuten + objRec.sBmp))
                {
                    if (objRec.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sDirManuten + objRec.sBmp);
                        psi.Verb = "Open";
                        psi.CreateNoWindow = true;
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        System.Diagnostics.Process.Start(psi);
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        // LoadBMP is reached for any existing file whose name lacks ".PDF". A file
                        // it cannot load throws, which skips the report dialog.
                        Bitmap objImg = MainPreview.LoadBMP(sDirManuten + objRec.sBmp);
                        int differenzaX = objImg.Width - frm1.pbManuten.Width;
                        int differenzaY = objImg.Height - frm1.pbManuten.Height;

                        frm1.pbManuten.Width += differenzaX;
                        frm1.pbManuten.Height += differenzaY;
                        frm1.Width += differenzaX;
                        frm1.Height += differenzaY;

                        frm1.pbManuten.Image = objImg;
                        frm1.ShowDialog();
                        frm1.pbManuten.Image = null;
                        objImg.Dispose();
                    }
                }
                frm1.Dispose();

                frmManutenReport frm = new frmManutenReport();
                frm.BeamMainForm1 = BeamMainForm1;
                // A new report form is created on every click and is given BeamMainForm1 before it
                // is shown.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SynopticPage par = (SynopticPage) this.BeamMainForm1._devicesAndMsg.synoptics[0] ;
                    bool bResettato = false;
                    foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDeviceStruct in par.digitalSynoptic1.synoptDevices)
                    {
                        // leggo il dispositivo
                        RalneVo.DBConf.v2.Device _dispositivo = synoptDeviceStruct.Device;

                        if (_dispositivo.Notificable)
                        {
                            if (par.synoptic.PasswordLevel >= _dispositivo.PassLevel)
                            {
                                if (_dispositivo.MatrixLine ==  Convert.ToInt32(objRec.sTag))
                                {
                                    double p_nuovovalore = 0;
                                    par.mod.ipc.SendDeviceValue(_dispositivo.MatrixLine, p_nuovovalore);
                                    bResettato = true;
                                    // Reaching this break needs all three: a notifiable device, a
                                    // sufficient password level and an equal matrix line.
                                    break;
                                }
                            }
                            else if (_dispositivo.MatrixLine == Convert.ToInt32(objRec.sTag))
                            {
                                //messaggio utente senza autorizzazione
                                MessageBox.Show(this.ParentForm, par.synoptic.synLang.GetMessage(6003), par.synoptic.synLang.GetMessage(0).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                
                    if (bResettato)
                    {
                        // salvo il messaggio con data e ora in CfgMac.dll
                        string _path = TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref _path);
                        _path += "Bin";
                        Funzioni.AggiungeSep(ref _path);
                        _path += "CfgMac.Dll";

                        StreamWriter sw = File.AppendText(_path);
                        // DateTime.Now.ToString() uses the current culture, so the date layout in the
                        // log follows the machine's regional settings.
                        sw.WriteLine(DateTime.Now.ToString() + ";" + objRec.sDescr + ";" + frm.AG_sMsg + ";");
                        sw.Close();
               
                        BeamMainForm1.AG_dtR5C1 = DateTime.Now;
                        this.btnTastiManR5C1.ForeColor = System.Drawing.SystemColors.ControlText;
                        this.btnTastiManR5C1.Enabled = false;
                        // The order here is fixed: time stored, colour reset, button disabled, pulse
                        // stopped, then a single repaint.
                        this.btnTastiManR5C1.StopPulse();
                        this.Refresh();
                    }
                }
                frm.Dispose();
            }
        }
        catch (Exception v_errore)
        {
            MessageBox.Show(v_errore.Message);
        }
    }

    public void btnTastiManR5C2_Click(object sender, EventArgs e)
    {
        // Handler for btnTastiManR5C2, storing its time in AG_dtR5C2.
        try 
        {
            // carica la struttura per i messaggi di Manutenzione
            string sDirManuten = BeamMainForm1.AG_sDirManuten;
            Funzioni.AggiungeSep(ref sDirManuten);
            bool trovato = false;
            BeamMainForm.stManutenzione objRec = new BeamMainForm.stManutenzione();
            for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
            {
                objRec = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
                // If two records share this name, only the earlier one in AG_aManutenzione
                // supplies the picture, description and tag.
                if (objRec.sNomeTasto == "btnTastiManR5C2")
                {
                    trovato = true;
                    break;
                }
            }

            if (trovato == true)
            {
                frmManutenBmp frm1 = new frmManutenBmp();
                frm1.BeamMainForm1 = BeamMainForm1;
                if (File.Exists(sDirManuten + objRec.sBmp))
                {
                    if (objRec.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                    {
                        // Process.Start returns without waiting for the viewer to close, so the
                        // report dialog opens while the PDF window is still up.
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sDirManuten + objRec.sBmp);
                        psi.Verb = "Open";
                        psi.CreateNoWindow = true;
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        System.Diagnostics.Process.Start(psi);
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        Bitmap objImg = MainPreview.LoadBMP(sDirManuten + objRec.sBmp);
                        int differenzaX = objImg.Width - frm1.pbManuten.Width;
                        int differenzaY = objImg.Height - frm1.pbManuten.Height;

                        frm1.pbManuten.Width += differenzaX;
                        // The form grows by the same delta as the box rather than being set to a
                        // fixed size, so its borders and other controls keep their offsets.
                        frm1.pbManuten.Height += differenzaY;
                        frm1.Width += differenzaX;
                        frm1.Height += differenzaY;

                        frm1.pbManuten.Image = objImg;
                        frm1.ShowDialog();
                        frm1.pbManuten.Image = null;
                        objImg.Dispose();
                    }
                }
                frm1.Dispose();

                frmManutenReport frm = new frmManutenReport();
                frm.BeamMainForm1 = BeamMainForm1;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    SynopticPage par = (SynopticPage) this.BeamMainForm1._devicesAndMsg.synoptics[0] ;
                    bool bResettato = false;
                    foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDeviceStruct in par.digitalSynoptic1.synoptDevices)
                    {
                        // leggo il dispositivo
                        RalneVo.DBConf.v2.Device _dispositivo = synoptDeviceStruct.Device;

                        if (_dispositivo.Notificable)
                        {
                            if (par.synoptic.PasswordLevel >= _dispositivo.PassLevel)
                            {
                                // Only MatrixLine identifies the device; no other field of the
                                // device is compared with the record.
                                if (_dispositivo.MatrixLine ==  Convert.ToInt32(objRec.sTag))
                                {
                                    double p_nuovovalore = 0;
                                    par.mod.ipc.SendDeviceValue(_dispositivo.MatrixLine, p_nuovovalore);
                                    bResettato = true;
                                    break;
                                }
                            }
                            else if (_dispositivo.MatrixLine == Convert.ToInt32(objRec.sTag))
                            {
                                //messaggio utente senza autorizzazione
                                MessageBox.Show(this.ParentForm, par.synoptic.synLang.GetMessage(6003), par.synoptic.synLang.GetMessage(0).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                
                    if (bResettato)
                    {
                        // salvo il messaggio con data e ora in CfgMac.dll
                        string _path = TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref _path);
                        _path += "Bin";
                        Funzioni.AggiungeSep(ref _path);
                        _path += "CfgMac.Dll";

                        StreamWriter sw = File.AppendText(_path);
                        // The trailing semicolon after the note means each line ends with an empty
                        // field when split on semicolons.
                        sw.WriteLine(DateTime.Now.ToString() + ";" + objRec.sDescr + ";" + frm.AG_sMsg + ";");
                        sw.Close();
               
                        BeamMainForm1.AG_dtR5C2 = DateTime.Now;
                        this.btnTastiManR5C2.ForeColor = System.Drawing.SystemColors.ControlText;
                        this.btnTastiManR5C2.Enabled = false;
                        this.btnTastiManR5C2.StopPulse();
                        // Refresh repaints this control and its children at once instead of waiting
                        // for the next paint message.
                        this.Refresh();
                    }
                }
                frm.Dispose();
            }
        }
        catch (Exception v_errore)
        {
            MessageBox.Show(v_errore.Message);
        }
    }

    public void btnTastiManR5C3_Click(object sender, EventArgs e)
    {
        // Last of the handlers, for btnTastiManR5C3 and AG_dtR5C3; it follows the same steps as
        // the others.
        try 
        {
            // carica la struttura per i messaggi di Manutenzione
            string sDirManuten = BeamMainForm1.AG_sDirManuten;
            Funzioni.AggiungeSep(ref sDirManuten);
            bool trovato = false;
            BeamMainForm.stManutenzione objRec = new BeamMainForm.stManutenzione();
            for (int i = 0; i < BeamMainForm1.AG_aManutenzione.Count; i++)
            {
                objRec = (BeamMainForm.stManutenzione) BeamMainForm1.AG_aManutenzione[i];
                // Lookup is by exact string equality, so the record list must contain an entry
                // named "btnTastiManR5C3" for this button to do anything.
                if (objRec.sNomeTasto == "btnTastiManR5C3")
                {
                    trovato = true;
                    break;
                }
            }

            if (trovato == true)
            {
                frmManutenBmp frm1 = new frmManutenBmp();
                frm1.BeamMainForm1 = BeamMainForm1;
                if (File.Exists(sDirManuten + objRec.sBmp))
                {
                    if (objRec.sBmp.ToUpperInvariant().IndexOf(".PDF") >= 0)
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(sDirManuten + objRec.sBmp);
                        psi.Verb = "Open";
                        psi.CreateNoWindow = true;
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                        System.Diagnostics.Process.Start(psi);
                        // The 250 ms pause also delays any repaint of this panel, since it runs on
                        // the UI thread.
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        Bitmap objImg = MainPreview.LoadBMP(sDirManuten + objRec.sBmp);
                        int differenzaX = objImg.Width - frm1.pbManuten.Width;
                        int differenzaY = objImg.Height - frm1.pbManuten.Height;

                        frm1.pbManuten.Width += differenzaX;
                        frm1.pbManuten.Height += differenzaY;
                        frm1.Width += differenzaX;
                        frm1.Height += differenzaY;

                        frm1.pbManuten.Image = objImg;
                        // ShowDialog returns when the picture window is closed, and the report
                        // dialog follows.
                        frm1.ShowDialog();
                        frm1.pbManuten.Image = null;
                        objImg.Dispose();
                    }
                }
                frm1.Dispose();

                frmManutenReport frm = new frmManutenReport();
                frm.BeamMainForm1 = BeamMainForm1;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // This handler reaches the machine only through par.mod.ipc, and only after
                    // the report has been confirmed with OK.
                    SynopticPage par = (SynopticPage) this.BeamMainForm1._devicesAndMsg.synoptics[0] ;
                    bool bResettato = false;
                    foreach (RalneVo.DigitalSynoptic.v2.DeviceStruct synoptDeviceStruct in par.digitalSynoptic1.synoptDevices)
                    {
                        // leggo il dispositivo
                        RalneVo.DBConf.v2.Device _dispositivo = synoptDeviceStruct.Device;

                        if (_dispositivo.Notificable)
                        {
                            // A user below the device's level gets the warning, and then neither
                            // the log line nor the disabled button follows, since both wait for
                            // a reset sent by the loop.
                            if (par.synoptic.PasswordLevel >= _dispositivo.PassLevel)
                            {
                                if (_dispositivo.MatrixLine ==  Convert.ToInt32(objRec.sTag))
                                {
                                    double p_nuovovalore = 0;
                                    par.mod.ipc.SendDeviceValue(_dispositivo.MatrixLine, p_nuovovalore);
                                    bResettato = true;
                                    break;
                                }
                            }
                            else if (_dispositivo.MatrixLine == Convert.ToInt32(objRec.sTag))
                            {
                                //messaggio utente senza autorizzazione
                                MessageBox.Show(this.ParentForm, par.synoptic.synLang.GetMessage(6003), par.synoptic.synLang.GetMessage(0).ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                
                    if (bResettato)
                    {
                        // salvo il messaggio con data e ora in CfgMac.dll
                        string _path = TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref _path);
                        _path += "Bin";
                        Funzioni.AggiungeSep(ref _path);
                        _path += "CfgMac.Dll";

                        StreamWriter sw = File.AppendText(_path);
                        // The line is written only when a device matched the tag and was reset, so a
                        // log entry shows that a counter was reset.
                        sw.WriteLine(DateTime.Now.ToString() + ";" + objRec.sDescr + ";" + frm.AG_sMsg + ";");
                        sw.Close();

                        // From here on, the button stays disabled with its normal text colour until
                        // code elsewhere enables it again.
                        BeamMainForm1.AG_dtR5C3 = DateTime.Now;
                        this.btnTastiManR5C3.ForeColor = System.Drawing.SystemColors.ControlText;
                        this.btnTastiManR5C3.Enabled = false;
                        this.btnTastiManR5C3.StopPulse();
                        this.Refresh();
                    }
                }
                frm.Dispose();
            }
        }
        catch (Exception v_errore)
        {
            // Any exception from the lookup, the dialogs, the device loop or the file write ends
            // here with its message shown.
            MessageBox.Show(v_errore.Message);
        }
    }

    }
}
