/*
 * Six public methods, one for each maintenance button from R7C1 to R7C6, link an entry in
 * AG_aManutenzione to a device on the first synoptic page and react to that device's value. Each
 * method finds its entry by button name and checks TestIpc. It then takes the first notificable
 * device, within the page's password level, whose MatrixLine equals the entry's tag. A value of
 * "1" sets AG_bManutenzione. Once more than AG_dRitardoManuten seconds have passed since the
 * button's own AG_dtR7Cn time, a value of "1" also makes the button on the loaded _Manutenzione
 * form black, enabled and pulsing, and it may append a time-and-description line to the CfgMac.Dll
 * text file. Any other value resets that button. All six methods read and write the same form
 * fields and file, and each catches its own exceptions and reports them through SettaErrSys and
 * Funzioni.ScriveDebug.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using Tao.OpenGl;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using DevComponents.DotNetBar;

using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;


namespace BeamBoard
{
    public partial class  BeamMainForm : Office2007RibbonForm
    {
        /// <summary>
        /// Handler for the R7C1 maintenance button. It takes no arguments and returns nothing, so
        /// all its effects land on AG_bManutenzione, on _Manutenzione.btnTastiManR7C1 and on the
        /// CfgMac.Dll file. It does nothing unless an entry named btnTastiManR7C1 exists and
        /// TestIpc returns true.
        /// </summary>
        public void btnTastiManR7C1_Pagina_Click()
        {
            try
            {
                // Set only when the search finds the entry. Without this flag, a failed search
                // would leave stManut holding the last element of the list, and the method would
                // go on with the wrong entry.
                bool bTrovaToken = false;
                // A null list means there are no maintenance entries to match, so the method exits
                // before touching any device.
                if (AG_aManutenzione == null)
                    return;

                stManutenzione stManut = new stManutenzione();
                // Linear search that stops at the first entry whose sNomeTasto is btnTastiManR7C1.
                // A later entry with the same name is never reached.
                for (int i = 0; i < AG_aManutenzione.Count; i++)
                {
                    stManut = (stManutenzione)AG_aManutenzione[i];
                    if (stManut.sNomeTasto == "btnTastiManR7C1")
                    {
                        bTrovaToken = true;
                        break;
                    }
                }
                if (!bTrovaToken)
                    return;

                // Exits before any device is read when TestIpc returns false, so none of the
                // button or file updates below happen in that case.
                if (!TestIpc())
                    return;
                // Only the first entry of _devicesAndMsg.synoptics is scanned. A failing cast or
                // an empty list throws, and the catch block below handles it.
                SynopticPage sPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct device in sPage.digitalSynoptic1.synoptDevices)
                {
                    Device devicePar = device.Device;
                    // Devices that are not Notificable are skipped silently, even when they sit on
                    // the entry's matrix line.
                    if (devicePar.Notificable)
                    {
                        // The password check comes before the line check. A device on any line
                        // with a PassLevel above the page's PasswordLevel falls to the else-if
                        // below, which warns only if its line matches the entry's tag.
                        if (sPage.synoptic.PasswordLevel >= devicePar.PassLevel)
                        {
                            // The tag is converted on every pass. If the conversion throws, the
                            // scan stops in the catch block; devices on other lines are skipped
                            // here.
                            if (devicePar.MatrixLine != Convert.ToInt32(stManut.sTag))
                                continue;

                            double dValue = 0D;
                            // Only a value whose text is exactly "1" counts as active. Any other
                            // text, such as "01" or "True", is treated as 0.
                            if (device.Value.ToString() == "1")
                                dValue = 1D;
                            else
                                dValue = 0D;

                            if (dValue == 1)
                            {
                                bool bLocalizzatoFileCfg = false;
                                // The path is TpaIni.GetDirBin(), then a Bin folder, then the name
                                // CfgMac.Dll, with Funzioni.AggiungeSep called before each added
                                // part. The file is read and written as plain text lines.
                                string sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                                Funzioni.AggiungeSep(ref sPath);
                                sPath += "Bin";
                                Funzioni.AggiungeSep(ref sPath);
                                sPath += "CfgMac.Dll";

                                // A missing file is not an error here. It only selects the
                                // fallback branch below, which decides from the description alone.
                                if (File.Exists(sPath))
                                    bLocalizzatoFileCfg = true;


                                // Starts as true for a non-empty description and false for an
                                // empty one. When the file exists, matching lines in it overwrite
                                // this value.
                                bool bFileEffettivo = stManut.sDescr != "";
                                if (bLocalizzatoFileCfg)
                                {
                                    string sRiga = "";
                                    using (StreamReader sr = new StreamReader(sPath))
                                    {
                                        // Reads the whole file with no early exit. Every matching
                                        // line overwrites the flag, so the last line whose second
                                        // field equals sDescr decides the result.
                                        while ((sRiga = sr.ReadLine()) != null)
                                        {
                                            if (sRiga.Trim() != "")
                                            {
                                                // Example: "T;ABC;" splits into "T", "ABC" and "",
                                                // which is 3 fields, so it matches sDescr "ABC".
                                                // "T;ABC;x;" splits into 4 fields. Lines with fewer
                                                // than 3 fields, or blank lines, leave the flag
                                                // unchanged.
                                                string[] sPatametri = sRiga.Split(';');

                                                if (sPatametri.Length > 2)
                                                {
                                                    if (sPatametri[1] == stManut.sDescr)
                                                    {
                                                        // Four or more fields give true and exactly three
                                                        // give false. The line this method appends has three
                                                        // fields, so once that line is the last match for
                                                        // the description, later calls write nothing more
                                                        // for it.
                                                        if (sPatametri.Length > 3)
                                                            bFileEffettivo = true;
                                                        else
                                                            bFileEffettivo = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With no file, the result depends only on whether sDescr is
                                    // non-empty, which is the same as the starting value above.
                                    if (stManut.sDescr != "")
                                        bFileEffettivo = true;
                                }


                                DateTime dtValue = DateTime.Now;
                                // Time since AG_dtR7C1, which this method reads but never assigns.
                                // Example: with AG_dRitardoManuten at 5 and AG_dtR7C1 set 3
                                // seconds ago, 3 > 5 is false, so neither the button nor the file
                                // changes, although AG_bManutenzione is still set.
                                TimeSpan tsTime = dtValue.Subtract(AG_dtR7C1);

                                //****** aggiorna il lampeggio bottoni
                                if (tsTime.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                                {
                                    // Reached only after the delay has passed and while the
                                    // _Manutenzione form exists and reports AG_bManutenzioneLoad.
                                    // The button turns black, becomes enabled and gets Pulse(1).
                                    _Manutenzione.btnTastiManR7C1.ForeColor = Color.Black;
                                    _Manutenzione.btnTastiManR7C1.Enabled = true;
                                    _Manutenzione.btnTastiManR7C1.Pulse(1);
                                }

                                // The write needs the flag from the scan plus the same delay test,
                                // but not a loaded _Manutenzione form. The line can therefore be
                                // appended while that form is closed.
                                if (bFileEffettivo && tsTime.TotalSeconds > AG_dRitardoManuten)
                                {
                                    sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                                    Funzioni.AggiungeSep(ref sPath);
                                    sPath += "Bin";
                                    Funzioni.AggiungeSep(ref sPath);
                                    sPath += "CfgMac.Dll";
                                    // File.AppendText creates the file when it is missing. The
                                    // line written is the current local time in the culture's
                                    // default format, a separator, the description and a trailing
                                    // separator, which makes 3 fields when split.
                                    StreamWriter sw = File.AppendText(sPath);
                                    sw.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                                    sw.Close();
                                    // Repaints the main form right after the line is appended.
                                    this.Refresh();
                                }
                                // Set for every value of "1", whether or not the delay passed or a
                                // line was written.
                                AG_bManutenzione = true;
                                // Only the first device on the matching line is handled, because
                                // both this branch and the reset branch leave the loop.
                                break;
                            }
                            else
                            {
                                //****** aggiorna il lampeggio bottoni
                                if (dValue == 0)
                                {
                                    // dValue can only be 0 here. The button is reset to the system
                                    // text colour, disabled and StopPulse is called, but only
                                    // while the _Manutenzione form is loaded.
                                    if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                                    {
                                        _Manutenzione.btnTastiManR7C1.ForeColor = SystemColors.ControlText;
                                        _Manutenzione.btnTastiManR7C1.Enabled = false;
                                        _Manutenzione.btnTastiManR7C1.StopPulse();
                                    }
                                }
                                break;
                            }
                        }
                        else if (devicePar.MatrixLine == Convert.ToInt32(stManut.sTag))
                        {
                            // Shows message 6003, with message 0 from the page's synLang as title.
                            // This branch does not break, so each notificable device on this line
                            // with too high a PassLevel shows its own box.
                            MessageBox.Show(ParentForm, sPage.synoptic.synLang.GetMessage(6003), sPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // SettaErrSys is called only when the status label is blank and the first page's
                // first module has an empty error list. Otherwise the exception goes only to the
                // debug log.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + e.Message, 5);
                // Always runs, logging the method name and the exception message followed by its
                // stack trace.
                Funzioni.ScriveDebug("btnTastiManR7C1_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "",
                    0, AG_sLingua,
                    false);
            }

        }//fine btnTastiManR7C1_Pagina_Click
 

 /// <summary>
 /// Handler for the R7C2 button. It repeats the R7C1 steps but is keyed on the entry named
 /// btnTastiManR7C2, times against AG_dtR7C2 and drives _Manutenzione.btnTastiManR7C2. The rest of
 /// the state and the CfgMac.Dll file are shared with the other handlers.
 /// </summary>
 public void btnTastiManR7C2_Pagina_Click()
 {
  try
  {
   bool bTrovaToken = false;
   if (AG_aManutenzione == null) return;

   stManutenzione stManut = new stManutenzione();
   for (int i = 0; i < AG_aManutenzione.Count; i++)
    {
     stManut = (stManutenzione) AG_aManutenzione[i];
     // Stops at the first entry with this name, so stManut keeps that entry for the tag and
     // description reads that follow.
     if (stManut.sNomeTasto == "btnTastiManR7C2") {bTrovaToken = true; break;}
    }
   // No matching entry means no device is read and nothing is reset, even if the button on the
   // _Manutenzione form is pulsing.
   if (!bTrovaToken) return;

   if (!TestIpc()) return;
   SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
   
   foreach (DeviceStruct device in sPage.digitalSynoptic1.synoptDevices)
   {
    Device devicePar = device.Device;
    if (devicePar.Notificable)
    {
     if (sPage.synoptic.PasswordLevel >= devicePar.PassLevel)
     {
        // Example: a tag of "12" keeps only devices whose MatrixLine is 12; every other line is
        // skipped here.
        if (devicePar.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
        double dValue = 0D;
        // Only the exact text "1" starts the active branch; every other value takes the reset
        // branch.
        if (device.Value.ToString() == "1") dValue = 1D; else dValue = 0D;

       if (dValue == 1)
                {
                    bool bLocalizzatoFileCfg = false;
                    string sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "Bin";
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "CfgMac.Dll";

                    if (File.Exists(sPath))
                        bLocalizzatoFileCfg = true;


                    // True for a non-empty sDescr until the scan below finds a matching line in
                    // the file.
                    bool bFileEffettivo = stManut.sDescr != "";
                    if (bLocalizzatoFileCfg)
                    {
                        string sRiga = "";
                        using (StreamReader sr = new StreamReader(sPath))
                        {
                            while ((sRiga = sr.ReadLine()) != null)
                            {
                                if (sRiga.Trim() != "")
                                {
                                    string[] sPatametri = sRiga.Split(';');

                                    if (sPatametri.Length > 2)
                                    {
                                        // Comparison is exact and case-sensitive, with no trimming
                                        // of the field, so "ABC " does not match "ABC".
                                        if (sPatametri[1] == stManut.sDescr)
                                        {
                                            // A matching line with four or more fields sets the
                                            // flag true, and one with exactly three fields sets it
                                            // false. The last match wins.
                                            if (sPatametri.Length > 3)
                                                bFileEffettivo = true;
                                            else
                                                bFileEffettivo = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (stManut.sDescr != "")
                            bFileEffettivo = true;
                    }


                    DateTime dtValue = DateTime.Now;
                    // Time since AG_dtR7C2. The test below is strictly greater, so a span of
                    // exactly AG_dRitardoManuten seconds does not pass, while one a fraction of a
                    // second longer does.
                    TimeSpan tsTime = dtValue.Subtract(AG_dtR7C2);




                    //****** aggiorna il lampeggio bottoni
                    if (tsTime.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                    {
                        // Changes the R7C2 button only while the _Manutenzione form is loaded.
                        _Manutenzione.btnTastiManR7C2.ForeColor = Color.Black;
                        _Manutenzione.btnTastiManR7C2.Enabled = true;
                        _Manutenzione.btnTastiManR7C2.Pulse(1);
                    }

                    // Appends only when the scan allowed it and the delay has passed. For an empty
                    // sDescr with no matching four-field line, nothing is written.
                    if (bFileEffettivo && tsTime.TotalSeconds > AG_dRitardoManuten)
                    {
                        sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "Bin";
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "CfgMac.Dll";
                        // The writer is opened and closed on each append, so every call adds at
                        // most one line.
                        StreamWriter sw = File.AppendText(sPath);
                        sw.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                        sw.Close();
                        this.Refresh();
                    }

                    // Set on the active branch whether or not the delay test passed.
                    AG_bManutenzione = true;
                    break;
                }
                else
                {
                    //****** aggiorna il lampeggio bottoni
                    if (dValue == 0)
                    {
                        // Runs for any value other than "1" on the first device of this line, and
                        // only while the maintenance form is loaded.
                        if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                        {
                            _Manutenzione.btnTastiManR7C2.ForeColor = SystemColors.ControlText;
                            _Manutenzione.btnTastiManR7C2.Enabled = false;
                            _Manutenzione.btnTastiManR7C2.StopPulse();
                        }
                    }
                    break;
                }
      }
      else if (devicePar.MatrixLine == Convert.ToInt32(stManut.sTag))
       {
           // No break follows, so the scan goes on after the warning and may still reach a
           // permitted device on the same line.
           MessageBox.Show( ParentForm, sPage.synoptic.synLang.GetMessage(6003), sPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
        }
       }  
     }
   }
  catch(Exception e) 
   {
    // Reports to SettaErrSys only if no status text and no module error are already showing.
    if ( toolStripStatusLabel1.Text.Trim() == "" &&  ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
     SettaErrSys("BeamBoard: " + e.Message, 5);
    Funzioni.ScriveDebug("btnTastiManR7C2_Pagina_Click",1,0,e.Message.ToString() + e.StackTrace.ToString(),"","",
                                 0,AG_sLingua,
                                 false);
   }
 
 }//fine btnTastiManR7C2_Pagina_Click

 /// <summary>
 /// Handler for the R7C3 button. It follows the same steps with the entry named btnTastiManR7C3,
 /// the timestamp AG_dtR7C3 and the button _Manutenzione.btnTastiManR7C3.
 /// </summary>
 public void btnTastiManR7C3_Pagina_Click()
 {
  try
  {
   bool bTrovaToken = false;
   if (AG_aManutenzione == null) return;

   stManutenzione stManut = new stManutenzione();
   for (int i = 0; i < AG_aManutenzione.Count; i++)
    {
     stManut = (stManutenzione) AG_aManutenzione[i];
     // Matches the button name exactly, so the entry's sNomeTasto must be the full string
     // btnTastiManR7C3.
     if (stManut.sNomeTasto == "btnTastiManR7C3") {bTrovaToken = true; break;}
    }
   if (!bTrovaToken) return;

   if (!TestIpc()) return;
   SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
   
   foreach (DeviceStruct device in sPage.digitalSynoptic1.synoptDevices)
   {
    Device devicePar = device.Device;
    if (devicePar.Notificable)
    {
     if (sPage.synoptic.PasswordLevel >= devicePar.PassLevel)
     {
        // Devices on other matrix lines are skipped here, before any value is read.
        if (devicePar.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
        double dValue = 0D;
        if (device.Value.ToString() == "1") dValue = 1D; else dValue = 0D;

        if (dValue == 1)
                {
                    bool bLocalizzatoFileCfg = false;
                    string sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "Bin";
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "CfgMac.Dll";

                    if (File.Exists(sPath))
                        bLocalizzatoFileCfg = true;


                    // An empty description starts false and stays false unless a matching line in
                    // the file has four or more fields.
                    bool bFileEffettivo = stManut.sDescr != "";
                    if (bLocalizzatoFileCfg)
                    {
                        string sRiga = "";
                        using (StreamReader sr = new StreamReader(sPath))
                        {
                            while ((sRiga = sr.ReadLine()) != null)
                            {
                                if (sRiga.Trim() != "")
                                {
                                    // Splitting on ';' keeps empty fields, so a trailing separator
                                    // adds an empty third field; that field is what makes a line
                                    // written by this method count as three.
                                    string[] sPatametri = sRiga.Split(';');

                                    if (sPatametri.Length > 2)
                                    {
                                        if (sPatametri[1] == stManut.sDescr)
                                        {
                                            if (sPatametri.Length > 3)
                                                bFileEffettivo = true;
                                            else
                                                bFileEffettivo = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (stManut.sDescr != "")
                            bFileEffettivo = true;
                    }


                    DateTime dtValue = DateTime.Now;
                    // Compared with AG_dRitardoManuten in seconds, as a double including
                    // fractions.
                    TimeSpan tsTime = dtValue.Subtract(AG_dtR7C3);

                    //****** aggiorna il lampeggio bottoni
                    if (tsTime.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                    {
                        _Manutenzione.btnTastiManR7C3.ForeColor = Color.Black;
                        _Manutenzione.btnTastiManR7C3.Enabled = true;
                        _Manutenzione.btnTastiManR7C3.Pulse(1);
                    }
                    // The write uses the scan result and the delay only. The maintenance form
                    // check above does not apply to it.
                    if (bFileEffettivo && tsTime.TotalSeconds > AG_dRitardoManuten)
                    {
                        sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "Bin";
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "CfgMac.Dll";
                        StreamWriter sw = File.AppendText(sPath);
                        sw.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                        sw.Close();
                        this.Refresh();
                    }

                    // Set for the active value even when both the button update and the write were
                    // skipped.
                    AG_bManutenzione = true;
                    break;
                }
                else
                {
                    //****** aggiorna il lampeggio bottoni
                    if (dValue == 0)
                    {
                        // Resets the R7C3 button when its device value is not "1" and the
                        // maintenance form is loaded.
                        if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                        {
                            _Manutenzione.btnTastiManR7C3.ForeColor = SystemColors.ControlText;
                            _Manutenzione.btnTastiManR7C3.Enabled = false;
                            _Manutenzione.btnTastiManR7C3.StopPulse();
                        }
                    }
                    break;
                }
      }
      else if (devicePar.MatrixLine == Convert.ToInt32(stManut.sTag))
       {
           // Warns for a device on this line that the page's PasswordLevel cannot reach, then
           // keeps scanning.
           MessageBox.Show( ParentForm, sPage.synoptic.synLang.GetMessage(6003), sPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
        }
       }  
     }
   }
  catch(Exception e) 
   {
    // The status-label and error-list test decides only whether SettaErrSys is called; ScriveDebug
    // below always runs.
    if ( toolStripStatusLabel1.Text.Trim() == "" &&  ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
     SettaErrSys("BeamBoard: " + e.Message, 5);
    Funzioni.ScriveDebug("btnTastiManR7C3_Pagina_Click",1,0,e.Message.ToString() + e.StackTrace.ToString(),"","",
                                 0,AG_sLingua,
                                 false);
   }
 
 }//fine btnTastiManR7C3_Pagina_Click
 
 /// <summary>
 /// Handler for the R7C4 button. It uses the entry named btnTastiManR7C4, the timestamp AG_dtR7C4
 /// and the button _Manutenzione.btnTastiManR7C4.
 /// </summary>
 public void btnTastiManR7C4_Pagina_Click()
 {
  try
  {
   bool bTrovaToken = false;
   if (AG_aManutenzione == null) return;

   stManutenzione stManut = new stManutenzione();
   for (int i = 0; i < AG_aManutenzione.Count; i++)
    {
     stManut = (stManutenzione) AG_aManutenzione[i];
     // The first entry with this name wins, and any later duplicate is ignored.
     if (stManut.sNomeTasto == "btnTastiManR7C4") {bTrovaToken = true; break;}
    }
   if (!bTrovaToken) return;

   // A false result from TestIpc ends the method before the synoptic page is read.
   if (!TestIpc()) return;
   SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
   
   foreach (DeviceStruct device in sPage.digitalSynoptic1.synoptDevices)
   {
    Device devicePar = device.Device;
    if (devicePar.Notificable)
    {
     if (sPage.synoptic.PasswordLevel >= devicePar.PassLevel)
     {
        // A device passes this check only when it is notificable, within the password level and on
        // the entry's matrix line.
        if (devicePar.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
        double dValue = 0D;
        if (device.Value.ToString() == "1") dValue = 1D; else dValue = 0D;

      if (dValue == 1)
                {
                    bool bLocalizzatoFileCfg = false;
                    string sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "Bin";
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "CfgMac.Dll";

                    if (File.Exists(sPath))
                        bLocalizzatoFileCfg = true;


                    // The scan below refines this starting value only when the file was found.
                    bool bFileEffettivo = stManut.sDescr != "";
                    if (bLocalizzatoFileCfg)
                    {
                        string sRiga = "";
                        using (StreamReader sr = new StreamReader(sPath))
                        {
                            while ((sRiga = sr.ReadLine()) != null)
                            {
                                if (sRiga.Trim() != "")
                                {
                                    string[] sPatametri = sRiga.Split(';');

                                    // Lines with fewer than three fields have no usable second
                                    // field and are ignored.
                                    if (sPatametri.Length > 2)
                                    {
                                        if (sPatametri[1] == stManut.sDescr)
                                        {
                                            if (sPatametri.Length > 3)
                                                bFileEffettivo = true;
                                            else
                                                bFileEffettivo = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (stManut.sDescr != "")
                            bFileEffettivo = true;
                    }


                    DateTime dtValue = DateTime.Now;
                    // Time since AG_dtR7C4. This method never resets that field, so the same
                    // timestamp is used on every call.
                    TimeSpan tsTime = dtValue.Subtract(AG_dtR7C4);

                    //****** aggiorna il lampeggio bottoni
                    if (tsTime.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                    {
                        _Manutenzione.btnTastiManR7C4.ForeColor = Color.Black;
                        _Manutenzione.btnTastiManR7C4.Enabled = true;
                        _Manutenzione.btnTastiManR7C4.Pulse(1);
                    }
                    // Example: with a file whose last "ABC" line is "T;ABC;x;" and a delay already
                    // passed, a new "T;ABC;" line is appended. The next call finds that new line
                    // last and writes nothing.
                    if (bFileEffettivo && tsTime.TotalSeconds > AG_dRitardoManuten)
                    {
                        sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "Bin";
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "CfgMac.Dll";
                        StreamWriter sw = File.AppendText(sPath);
                        sw.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                        sw.Close();
                        this.Refresh();
                    }
                    // Set for the active value even when the file write and button update were
                    // both skipped.
                    AG_bManutenzione = true;
                    break;
                }
                else
                {
                    //****** aggiorna il lampeggio bottoni
                    if (dValue == 0)
                    {
                        // Resets the R7C4 button only while the maintenance form is loaded.
                        if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                        {
                            _Manutenzione.btnTastiManR7C4.ForeColor = SystemColors.ControlText;
                            _Manutenzione.btnTastiManR7C4.Enabled = false;
                            _Manutenzione.btnTastiManR7C4.StopPulse();
                        }
                    }
                    break;
                }
      }
      else if (devicePar.MatrixLine == Convert.ToInt32(stManut.sTag))
       {
           // Warns with message 6003, titled with message 0, for each device on this line above
           // the password level.
           MessageBox.Show( ParentForm, sPage.synoptic.synLang.GetMessage(6003), sPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
        }
       }  
     }
   }
  catch(Exception e) 
   {
    // SettaErrSys sees only the exception message, prefixed with BeamBoard.
    if ( toolStripStatusLabel1.Text.Trim() == "" &&  ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
     SettaErrSys("BeamBoard: " + e.Message, 5);
    Funzioni.ScriveDebug("btnTastiManR7C4_Pagina_Click",1,0,e.Message.ToString() + e.StackTrace.ToString(),"","",
                                 0,AG_sLingua,
                                 false);
   }
 
 }//fine btnTastiManR7C4_Pagina_Click
 
 /// <summary>
 /// Handler for the R7C5 button. It uses the entry named btnTastiManR7C5, the timestamp AG_dtR7C5
 /// and the button _Manutenzione.btnTastiManR7C5.
 /// </summary>
 public void btnTastiManR7C5_Pagina_Click()
 {
  try
  {
   bool bTrovaToken = false;
   if (AG_aManutenzione == null) return;

   stManutenzione stManut = new stManutenzione();
   for (int i = 0; i < AG_aManutenzione.Count; i++)
    {
     stManut = (stManutenzione) AG_aManutenzione[i];
     // Exact, case-sensitive name match; the loop breaks on the first hit.
     if (stManut.sNomeTasto == "btnTastiManR7C5") {bTrovaToken = true; break;}
    }
   if (!bTrovaToken) return;

   if (!TestIpc()) return;
   SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
   
   foreach (DeviceStruct device in sPage.digitalSynoptic1.synoptDevices)
   {
    Device devicePar = device.Device;
    if (devicePar.Notificable)
    {
     if (sPage.synoptic.PasswordLevel >= devicePar.PassLevel)
     {
        // The tag conversion repeats for each device that passes the password check.
        if (devicePar.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
        double dValue = 0D;
        if (device.Value.ToString() == "1") dValue = 1D; else dValue = 0D;

        if (dValue == 1)
                {
                    bool bLocalizzatoFileCfg = false;
                    string sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "Bin";
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "CfgMac.Dll";

                    if (File.Exists(sPath))
                        bLocalizzatoFileCfg = true;


                    // Starting value for the case where the file is missing or has no matching
                    // line.
                    bool bFileEffettivo = stManut.sDescr != "";
                    if (bLocalizzatoFileCfg)
                    {
                        string sRiga = "";
                        using (StreamReader sr = new StreamReader(sPath))
                        {
                            while ((sRiga = sr.ReadLine()) != null)
                            {
                                if (sRiga.Trim() != "")
                                {
                                    string[] sPatametri = sRiga.Split(';');

                                    if (sPatametri.Length > 2)
                                    {
                                        // Each matching line replaces the flag, so the order of
                                        // lines in the file matters: only the last match counts.
                                        if (sPatametri[1] == stManut.sDescr)
                                        {
                                            if (sPatametri.Length > 3)
                                                bFileEffettivo = true;
                                            else
                                                bFileEffettivo = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (stManut.sDescr != "")
                            bFileEffettivo = true;
                    }


                    DateTime dtValue = DateTime.Now;
                    // Time since AG_dtR7C5. The same result drives both the button update and the
                    // file write.
                    TimeSpan tsTime = dtValue.Subtract(AG_dtR7C5);

                    //****** aggiorna il lampeggio bottoni
                    if (tsTime.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                    {
                        _Manutenzione.btnTastiManR7C5.ForeColor = Color.Black;
                        _Manutenzione.btnTastiManR7C5.Enabled = true;
                        _Manutenzione.btnTastiManR7C5.Pulse(1);
                    }
                    // Even past the delay, nothing is written when the last matching line was a
                    // three-field one.
                    if (bFileEffettivo && tsTime.TotalSeconds > AG_dRitardoManuten)
                    {
                        sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "Bin";
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "CfgMac.Dll";
                        StreamWriter sw = File.AppendText(sPath);
                        sw.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                        sw.Close();
                        this.Refresh();
                    }

                    // Set for the active value on this line, whatever happened to the button and
                    // the file.
                    AG_bManutenzione = true;
                    break;
                }
                else
                {
                    //****** aggiorna il lampeggio bottoni
                    if (dValue == 0)
                    {
                        if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                        {
                            _Manutenzione.btnTastiManR7C5.ForeColor = SystemColors.ControlText;
                            _Manutenzione.btnTastiManR7C5.Enabled = false;
                            _Manutenzione.btnTastiManR7C5.StopPulse();
                        }
                    }
                    // Leaves the loop after resetting, so later devices on the line are not
                    // examined.
                    break;
                }
      }
      else if (devicePar.MatrixLine == Convert.ToInt32(stManut.sTag))
       {
           // Warning only, with no break, so later permitted devices on the line can still be
           // handled.
           MessageBox.Show( ParentForm, sPage.synoptic.synLang.GetMessage(6003), sPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
        }
       }  
     }
   }
  catch(Exception e) 
   {
    // The error list is read from synPageList, while the devices were read from synoptics.
    if ( toolStripStatusLabel1.Text.Trim() == "" &&  ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
     SettaErrSys("BeamBoard: " + e.Message, 5);
     Funzioni.ScriveDebug("btnTastiManR7C5_Pagina_Click",1,0,e.Message.ToString() + e.StackTrace.ToString(),"","",
                                 0,AG_sLingua,
                                 false);
   }
 
 }//fine btnTastiManR7C5_Pagina_Click
 
 /// <summary>
 /// Handler for the R7C6 button. It uses the entry named btnTastiManR7C6, the timestamp AG_dtR7C6
 /// and the button _Manutenzione.btnTastiManR7C6, with the same scan, delay and file rules as the
 /// other handlers.
 /// </summary>
 public void btnTastiManR7C6_Pagina_Click()
 {
  try
  {
   bool bTrovaToken = false;
   if (AG_aManutenzione == null) return;

   stManutenzione stManut = new stManutenzione();
   for (int i = 0; i < AG_aManutenzione.Count; i++)
    {
     stManut = (stManutenzione) AG_aManutenzione[i];
     // Finds the entry that supplies this button's tag and description.
     if (stManut.sNomeTasto == "btnTastiManR7C6") {bTrovaToken = true; break;}
    }
   if (!bTrovaToken) return;

   if (!TestIpc()) return;
   SynopticPage sPage = (SynopticPage) _devicesAndMsg.synoptics[0];
   
   foreach (DeviceStruct device in sPage.digitalSynoptic1.synoptDevices)
   {
    Device devicePar = device.Device;
    if (devicePar.Notificable)
    {
     if (sPage.synoptic.PasswordLevel >= devicePar.PassLevel)
     {
        // Only devices on the entry's matrix line go on to the value test.
        if (devicePar.MatrixLine != Convert.ToInt32(stManut.sTag)) continue;
        double dValue = 0D;
        if (device.Value.ToString() == "1") dValue = 1D; else dValue = 0D;

        if (dValue == 1)
                {
                    bool bLocalizzatoFileCfg = false;
                    string sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "Bin";
                    Funzioni.AggiungeSep(ref sPath);
                    sPath += "CfgMac.Dll";

                    if (File.Exists(sPath))
                        bLocalizzatoFileCfg = true;


                    // True for a non-empty sDescr unless the scan overrides it.
                    bool bFileEffettivo = stManut.sDescr != "";
                    if (bLocalizzatoFileCfg)
                    {
                        string sRiga = "";
                        using (StreamReader sr = new StreamReader(sPath))
                        {
                            while ((sRiga = sr.ReadLine()) != null)
                            {
                                if (sRiga.Trim() != "")
                                {
                                    string[] sPatametri = sRiga.Split(';');

                                    if (sPatametri.Length > 2)
                                    {
                                        if (sPatametri[1] == stManut.sDescr)
                                        {
                                            // The same last-match rule applies: four or more
                                            // fields give true, exactly three give false.
                                            if (sPatametri.Length > 3)
                                                bFileEffettivo = true;
                                            else
                                                bFileEffettivo = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (stManut.sDescr != "")
                            bFileEffettivo = true;
                    }


                    DateTime dtValue = DateTime.Now;
                    // Time since AG_dtR7C6, compared in seconds against the shared
                    // AG_dRitardoManuten.
                    TimeSpan tsTime = dtValue.Subtract(AG_dtR7C6);

                    //****** aggiorna il lampeggio bottoni
                    if (tsTime.TotalSeconds > AG_dRitardoManuten && _Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                    {
                        _Manutenzione.btnTastiManR7C6.ForeColor = Color.Black;
                        _Manutenzione.btnTastiManR7C6.Enabled = true;
                        _Manutenzione.btnTastiManR7C6.Pulse(1);
                    }
                    // The line is appended with the current time, so each write records when it
                    // happened.
                    if (bFileEffettivo && tsTime.TotalSeconds > AG_dRitardoManuten)
                    {
                        sPath = RalneVo.ClassLibraries.TpaIni.GetDirBin();
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "Bin";
                        Funzioni.AggiungeSep(ref sPath);
                        sPath += "CfgMac.Dll";
                        StreamWriter sw = File.AppendText(sPath);
                        sw.WriteLine(DateTime.Now.ToString() + ";" + stManut.sDescr + ";");
                        sw.Close();
                        this.Refresh();
                    }
                    // Set on the active branch before leaving the loop.
                    AG_bManutenzione = true;
                    break;
                }
                else
                {
                    //****** aggiorna il lampeggio bottoni
                    if (dValue == 0)
                    {
                        if (_Manutenzione != null && _Manutenzione.AG_bManutenzioneLoad)
                        {
                            // Resets the R7C6 button to the system text colour, disabled and not
                            // pulsing.
                            _Manutenzione.btnTastiManR7C6.ForeColor = SystemColors.ControlText;
                            _Manutenzione.btnTastiManR7C6.Enabled = false;
                            _Manutenzione.btnTastiManR7C6.StopPulse();
                        }
                    }
                    break;
                }
      }
      else if (devicePar.MatrixLine == Convert.ToInt32(stManut.sTag))
       {
           // Warns for each device on this line that the page's PasswordLevel cannot reach.
           MessageBox.Show( ParentForm, sPage.synoptic.synLang.GetMessage(6003), sPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning );
        }
       }  
     }
   }
  catch(Exception e) 
   {
    if ( toolStripStatusLabel1.Text.Trim() == "" &&  ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
     SettaErrSys("BeamBoard: " + e.Message, 5);
    // Logs under this method's name with the exception message and stack trace.
    Funzioni.ScriveDebug("btnTastiManR7C6_Pagina_Click",1,0,e.Message.ToString() + e.StackTrace.ToString(),"","",
                                 0,AG_sLingua,
                                 false);
   }
 
 }//fine btnTastiManR7C6_Pagina_Click
    }
}
