/*
 * Mirrors the state of forced machine signals onto the operator panel's forcing buttons. Seven
 * public handlers each cover one button name, and each one follows the same path. It asks
 * CercaForzatura whether the button must be handled, takes that button's entry from the shared
 * AG_aForzature list, checks the link with TestIpc, and then scans the notifiable devices of the
 * first synoptic page for the device whose MatrixLine equals the entry's numeric tag. The device
 * value becomes on or off according to the entry's two- or three-state flag, and that result sets
 * Checked on six page copies of the button or on the matching button of the diagnostics window
 * held in _Forzature. Any exception is logged through Funzioni and, when no other error is
 * showing, also raised as a system error.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using Tao.Platform.Windows;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using DevComponents.DotNetBar;
using Tao.OpenGl;
using RalneVo.SelveZo;
using RalneVo.DBConf.v2;
using RalneVo.ProgList.v2;
using RalneVo.CncInizialization.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.CadLibrary.v2;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        #region Membri della classe
        /// <summary>
        /// Diagnostics window whose forcing buttons are updated when an entry's nTipo is not zero;
        /// it starts as null and every handler tests it before use, so while it is null such
        /// entries change no button at all.
        /// </summary>
        public Forzature _Forzature = null; //gestione delle forzature
        /// <summary>
        /// Helper created together with the form; in these handlers it is used only in the catch
        /// blocks, to write the exception message and stack trace through ScriveDebug.
        /// </summary>
        public FunzioniGlobali Funzioni = new FunzioniGlobali();

        #endregion

        #region gestione delle forzature
        //**************************************************************************************
        // Tasto Clamp Forzato
        //**************************************************************************************
        public void btnTastiFunP1R1F3_Pagina_Click()
        {
            // Every step below, including the tag conversion, the collection casts and the page
            // lookups, runs inside this try, so a failure anywhere ends the handler in the catch
            // block instead of propagating to the caller.
            try
            {
                // CercaForzatura receives the button name, the value 1 and btnForcing by
                // reference, so it can replace btnForcing; when it returns false nothing else is
                // read or changed.
                if (!CercaForzatura("btnTastiFunP1R1F3", 1, ref btnForcing))
                    return;     //se non DEVO gestire questo tasto torna

                // Linear search of AG_aForzature for the entry whose sNomeTasto equals this button
                // name exactly; the first match wins, so a later entry with the same name is never
                // used.
                bool bTrovato = false;
                // The initial value is only a placeholder: after the loop stForz holds either the
                // matching entry or, when nothing matched, the last entry examined, which is why
                // bTrovato rather than stForz decides whether to go on.
                stForzatura stForz = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    // AG_aForzature is an untyped collection, so each element is cast; an element
                    // of another type throws InvalidCastException and ends in the catch block.
                    stForz = (stForzatura)AG_aForzature[i];
                    if (stForz.sNomeTasto == "btnTastiFunP1R1F3")
                    {
                        bTrovato = true;
                        break;
                    }
                }
                // Also covers an empty list, where the loop body never runs and bTrovato stays
                // false.
                if (!bTrovato)
                    return;

                // TestIpc runs only after the entry is found, and a false result stops the handler
                // before any synoptic page or device is read.
                if (!TestIpc()) return;
                // Only the first synoptic in _devicesAndMsg.synoptics is searched, so devices on
                // other synoptic pages are never matched here; the cast throws into the catch
                // block if that element is not a SynopticPage.
                SynopticPage oPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                // Walks the page's device list in order until a device on the entry's matrix line
                // passes the password check and is handled.
                foreach (DeviceStruct oDevStruct in oPage.digitalSynoptic1.synoptDevices)
                {
                    Device device = oDevStruct.Device;
                    // Devices that are not notifiable are skipped before the tag is compared, so a
                    // non-notifiable device on the same matrix line never affects the button.
                    if (!device.Notificable)
                        continue;
                    // The entry's sTag is parsed with Convert.ToInt32 for every notifiable device,
                    // and a tag that is not a whole number throws FormatException into the catch
                    // block. When the synoptic password level is below the device's PassLevel,
                    // message 6003 with caption 0 from the synoptic language table is shown
                    // instead of updating the buttons, and the scan then carries on with the
                    // following devices.
                    if (oPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        System.Windows.Forms.MessageBox.Show(this.ParentForm, oPage.synoptic.synLang.GetMessage(6003), oPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        //********************************
                        // e' il device che cercavamo
                        //********************************
                        double fTre; //variabile di appoggio

                        // nTreStati chooses how the raw value maps to on or off. Example: a value
                        // whose text is "2" gives off (0) when nTreStati is 0, because only "1"
                        // counts as on, and gives on (1) otherwise, because only "0" counts as
                        // off; "1" and "0" map the same way in both modes.
                        if (stForz.nTreStati == 0)
                        {   //gestisce 2 stati (on - off) 
                            // The comparison is on the ToString text, so a value that prints as
                            // "1.0" or " 1" does not count as on in the two-state mode.
                            if (oDevStruct.Value.ToString() == "1")
                                fTre = 1;
                            else
                                fTre = 0;
                        }
                        else
                        {   //gestisce 3 stati (on - acceso - spento - off) 
                            if (oDevStruct.Value.ToString() == "0")
                                fTre = 0;
                            else
                                fTre = 1;
                        }
                        //****************************************
                        if (fTre == 1)
                        {
                            // nTipo 0 means the button is repeated on all six page panels, so
                            // every copy is set to keep the pages in step; any other nTipo updates
                            // only the diagnostics-window button, and nothing when _Forzature is
                            // null.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R1F3_Pagina1.Checked = true;
                                this.btnTastiFunP1R1F3_Pagina2.Checked = true;
                                this.btnTastiFunP1R1F3_Pagina3.Checked = true;
                                this.btnTastiFunP1R1F3_Pagina4.Checked = true;
                                this.btnTastiFunP1R1F3_Pagina5.Checked = true;
                                this.btnTastiFunP1R1F3_Pagina6.Checked = true;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R1F3.Checked = true;
                        }
                        else if (fTre == 0)
                        {
                            // Same split as the on case: the six page copies are cleared together
                            // when nTipo is 0, otherwise only the diagnostics button, if that
                            // window exists.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R1F3_Pagina1.Checked = false;
                                this.btnTastiFunP1R1F3_Pagina2.Checked = false;
                                this.btnTastiFunP1R1F3_Pagina3.Checked = false;
                                this.btnTastiFunP1R1F3_Pagina4.Checked = false;
                                this.btnTastiFunP1R1F3_Pagina5.Checked = false;
                                this.btnTastiFunP1R1F3_Pagina6.Checked = false;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R1F3.Checked = false;
                        }
                        //**********************************************************
                        break;
                    }
                }
                //*********************
            }
            catch (Exception e)
            {
                // The system error is raised only when the status strip label is blank or
                // whitespace and the first module of the first page in synPageList has no entries
                // in its errorList, so an error already on display is not replaced; SettaErrSys
                // gets the message with a "BeamBoard: " prefix and the value 5.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + e.Message, 5);
                // Logging happens whatever the outcome of the check above, with the handler name,
                // the message followed by the stack trace, and the current language AG_sLingua.
                Funzioni.ScriveDebug("btnTastiFunP1R1F3_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false); //4operatore
            }

        }
        //**************************************************************************************
        // Modhash Discesa Calotte Forzato
        //**************************************************************************************
        public void btnTastiFunP1R2F8_Pagina_Click()
        {
            // Handles the button named btnTastiFunP1R2F8 with the same sequence as the clamp
            // handler above; only the lookup name and the set of buttons it updates differ.
            try
            {
                // A false result from CercaForzatura for btnTastiFunP1R2F8 ends the handler with
                // no IPC test, no device scan and no change to any button.
                if (!CercaForzatura("btnTastiFunP1R2F8", 1, ref btnForcing))
                    return;     //se non DEVO gestire questo tasto torna

                bool bTrovato = false;
                stForzatura stForz = new stForzatura();
                // Finds the first AG_aForzature entry named btnTastiFunP1R2F8; its sTag, nTreStati
                // and nTipo drive everything after this loop.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stForz = (stForzatura)AG_aForzature[i];
                    if (stForz.sNomeTasto == "btnTastiFunP1R2F8")
                    {
                        bTrovato = true;
                        break;
                    }
                }
                if (!bTrovato)
                    return;

                if (!TestIpc()) return;
                // The device scan again uses only synoptics[0], whatever synoptic page the
                // operator is viewing.
                SynopticPage oPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct oDevStruct in oPage.digitalSynoptic1.synoptDevices)
                {
                    Device device = oDevStruct.Device;
                    if (!device.Notificable)
                        continue;
                    // A device on the entry's matrix line whose PassLevel exceeds the current
                    // synoptic password level produces only the 6003 warning and leaves the R2F8
                    // buttons unchanged.
                    if (oPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        System.Windows.Forms.MessageBox.Show(this.ParentForm, oPage.synoptic.synLang.GetMessage(6003), oPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        //********************************
                        // e' il device che cercavamo
                        //********************************
                        double fTre; //variabile di appoggio

                        // Example: with nTreStati 0 a device value of "1" checks the buttons and
                        // "0" or any other text clears them; with any other nTreStati only "0"
                        // clears them.
                        if (stForz.nTreStati == 0)
                        {   //gestisce 2 stati (on - off) 
                            if (oDevStruct.Value.ToString() == "1")
                                fTre = 1;
                            else
                                fTre = 0;
                        }
                        else
                        {   //gestisce 3 stati (on - acceso - spento - off) 
                            if (oDevStruct.Value.ToString() == "0")
                                fTre = 0;
                            else
                                fTre = 1;
                        }
                        //****************************************
                        if (fTre == 1)
                        {
                            // nTipo 0 sets all six btnTastiFunP1R2F8_Pagina copies; otherwise only
                            // _Forzature.btnTastiFunP1R2F8 is set, when the diagnostics window is
                            // present.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R2F8_Pagina1.Checked = true;
                                this.btnTastiFunP1R2F8_Pagina2.Checked = true;
                                this.btnTastiFunP1R2F8_Pagina3.Checked = true;
                                this.btnTastiFunP1R2F8_Pagina4.Checked = true;
                                this.btnTastiFunP1R2F8_Pagina5.Checked = true;
                                this.btnTastiFunP1R2F8_Pagina6.Checked = true;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R2F8.Checked = true;
                        }
                        else if (fTre == 0)
                        {
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R2F8_Pagina1.Checked = false;
                                this.btnTastiFunP1R2F8_Pagina2.Checked = false;
                                this.btnTastiFunP1R2F8_Pagina3.Checked = false;
                                this.btnTastiFunP1R2F8_Pagina4.Checked = false;
                                this.btnTastiFunP1R2F8_Pagina5.Checked = false;
                                this.btnTastiFunP1R2F8_Pagina6.Checked = false;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R2F8.Checked = false;
                        }
                        //**********************************************************
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Same error reporting as the other handlers, logged under the name
                // btnTastiFunP1R2F8_Pagina_Click so the debug output tells which button failed.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + e.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R2F8_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false); //4operatore
            }

        }
        //**************************************************************************************
        // Modhash Discesa Pressori Forzato
        //**************************************************************************************
        public void btnTastiFunP1R2F9_Pagina_Click()
        {
            // Handles btnTastiFunP1R2F9 with the same lookup, link check, device scan and on/off
            // mapping as the handlers above.
            try
            {
                if (!CercaForzatura("btnTastiFunP1R2F9", 1, ref btnForcing))
                    return;     //se non DEVO gestire questo tasto torna

                bool bTrovato = false;
                stForzatura stForz = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stForz = (stForzatura)AG_aForzature[i];
                    // Matching is exact on sNomeTasto, so an entry spelled with different case or
                    // extra spaces is not found and the handler returns without any message.
                    if (stForz.sNomeTasto == "btnTastiFunP1R2F9")
                    {
                        bTrovato = true;
                        break;
                    }
                }
                if (!bTrovato)
                    return;

                if (!TestIpc()) return;
                SynopticPage oPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                // Device order on the page matters: the first notifiable device on the matrix line
                // that passes the password check is the one whose value is shown.
                foreach (DeviceStruct oDevStruct in oPage.digitalSynoptic1.synoptDevices)
                {
                    Device device = oDevStruct.Device;
                    if (!device.Notificable)
                        continue;
                    if (oPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        System.Windows.Forms.MessageBox.Show(this.ParentForm, oPage.synoptic.synLang.GetMessage(6003), oPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        //********************************
                        // e' il device che cercavamo
                        //********************************
                        double fTre; //variabile di appoggio

                        // fTre only ever receives 0 or 1 here, so exactly one of the two branches
                        // below runs for a matched device.
                        if (stForz.nTreStati == 0)
                        {   //gestisce 2 stati (on - off) 
                            if (oDevStruct.Value.ToString() == "1")
                                fTre = 1;
                            else
                                fTre = 0;
                        }
                        else
                        {   //gestisce 3 stati (on - acceso - spento - off) 
                            if (oDevStruct.Value.ToString() == "0")
                                fTre = 0;
                            else
                                fTre = 1;
                        }
                        //****************************************
                        if (fTre == 1)
                        {
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R2F9_Pagina1.Checked = true;
                                this.btnTastiFunP1R2F9_Pagina2.Checked = true;
                                this.btnTastiFunP1R2F9_Pagina3.Checked = true;
                                this.btnTastiFunP1R2F9_Pagina4.Checked = true;
                                this.btnTastiFunP1R2F9_Pagina5.Checked = true;
                                this.btnTastiFunP1R2F9_Pagina6.Checked = true;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R2F9.Checked = true;
                        }
                        else if (fTre == 0)
                        {
                            // Clearing mirrors setting: either the page copies or the diagnostics
                            // button for R2F9 are unchecked, never both in one call.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R2F9_Pagina1.Checked = false;
                                this.btnTastiFunP1R2F9_Pagina2.Checked = false;
                                this.btnTastiFunP1R2F9_Pagina3.Checked = false;
                                this.btnTastiFunP1R2F9_Pagina4.Checked = false;
                                this.btnTastiFunP1R2F9_Pagina5.Checked = false;
                                this.btnTastiFunP1R2F9_Pagina6.Checked = false;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R2F9.Checked = false;
                        }
                        //**********************************************************
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Logged as btnTastiFunP1R2F9_Pagina_Click; the status bar error is only raised
                // when no other error is already shown.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + e.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R2F9_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false); //4operatore
            }
        }
        //**************************************************************************************
        // Spingi Pezzo Sotto Forzato
        //**************************************************************************************
        public void btnTastiFunP1R3F2_Pagina_Click()
        {
            // Handles btnTastiFunP1R3F2; the flow is identical to the handlers above, so a change
            // to the shared logic has to be repeated in each handler.
            try
            {
                if (!CercaForzatura("btnTastiFunP1R3F2", 1, ref btnForcing))
                    return;     //se non DEVO gestire questo tasto torna

                bool bTrovato = false;
                stForzatura stForz = new stForzatura();
                // If AG_aForzature holds no entry for btnTastiFunP1R3F2 the handler ends after
                // this loop without testing the link.
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stForz = (stForzatura)AG_aForzature[i];
                    if (stForz.sNomeTasto == "btnTastiFunP1R3F2")
                    {
                        bTrovato = true;
                        break;
                    }
                }
                if (!bTrovato)
                    return;

                if (!TestIpc()) return;
                SynopticPage oPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct oDevStruct in oPage.digitalSynoptic1.synoptDevices)
                {
                    Device device = oDevStruct.Device;
                    if (!device.Notificable)
                        continue;
                    // The tag is converted inside the device loop, so a non-numeric sTag only
                    // throws when at least one notifiable device exists; with none, the handler
                    // ends with no change and no error.
                    if (oPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        System.Windows.Forms.MessageBox.Show(this.ParentForm, oPage.synoptic.synLang.GetMessage(6003), oPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        //********************************
                        // e' il device che cercavamo
                        //********************************
                        double fTre; //variabile di appoggio

                        // Example: a value of "-1" leaves the buttons unchecked in two-state mode,
                        // since it is not "1", but checks them in three-state mode, since it is
                        // not "0".
                        if (stForz.nTreStati == 0)
                        {   //gestisce 2 stati (on - off) 
                            if (oDevStruct.Value.ToString() == "1")
                                fTre = 1;
                            else
                                fTre = 0;
                        }
                        else
                        {   //gestisce 3 stati (on - acceso - spento - off) 
                            if (oDevStruct.Value.ToString() == "0")
                                fTre = 0;
                            else
                                fTre = 1;
                        }
                        //****************************************
                        if (fTre == 1)
                        {
                            // For nTipo 0 the six btnTastiFunP1R3F2_Pagina copies are checked;
                            // otherwise only the diagnostics window's btnTastiFunP1R3F2 is, if
                            // _Forzature is set.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R3F2_Pagina1.Checked = true;
                                this.btnTastiFunP1R3F2_Pagina2.Checked = true;
                                this.btnTastiFunP1R3F2_Pagina3.Checked = true;
                                this.btnTastiFunP1R3F2_Pagina4.Checked = true;
                                this.btnTastiFunP1R3F2_Pagina5.Checked = true;
                                this.btnTastiFunP1R3F2_Pagina6.Checked = true;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R3F2.Checked = true;
                        }
                        else if (fTre == 0)
                        {
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R3F2_Pagina1.Checked = false;
                                this.btnTastiFunP1R3F2_Pagina2.Checked = false;
                                this.btnTastiFunP1R3F2_Pagina3.Checked = false;
                                this.btnTastiFunP1R3F2_Pagina4.Checked = false;
                                this.btnTastiFunP1R3F2_Pagina5.Checked = false;
                                this.btnTastiFunP1R3F2_Pagina6.Checked = false;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R3F2.Checked = false;
                        }
                        //**********************************************************
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Error handling keyed to btnTastiFunP1R3F2_Pagina_Click, with the same guard on
                // the status label and the first module's error list.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + e.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R3F2_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false); //4operatore
            }
        }
        //**************************************************************************************
        // Spingi Pezzo Sopra Forzato
        //**************************************************************************************
        public void btnTastiFunP1R3F3_Pagina_Click()
        {
            // Handles btnTastiFunP1R3F3 in the same way as the handlers above.
            try
            {
                if (!CercaForzatura("btnTastiFunP1R3F3", 1, ref btnForcing))
                    return;     //se non DEVO gestire questo tasto torna

                bool bTrovato = false;
                stForzatura stForz = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stForz = (stForzatura)AG_aForzature[i];
                    if (stForz.sNomeTasto == "btnTastiFunP1R3F3")
                    {
                        bTrovato = true;
                        break;
                    }
                }
                if (!bTrovato)
                    return;

                if (!TestIpc()) return;
                // Again only the first synoptic page is consulted for the device that drives
                // btnTastiFunP1R3F3.
                SynopticPage oPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct oDevStruct in oPage.digitalSynoptic1.synoptDevices)
                {
                    Device device = oDevStruct.Device;
                    if (!device.Notificable)
                        continue;
                    if (oPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        // The warning is modal over ParentForm, so the scan waits until the
                        // operator closes it, and each further device on the same matrix line with
                        // too high a level shows it again.
                        System.Windows.Forms.MessageBox.Show(this.ParentForm, oPage.synoptic.synLang.GetMessage(6003), oPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        //********************************
                        // e' il device che cercavamo
                        //********************************
                        double fTre; //variabile di appoggio

                        if (stForz.nTreStati == 0)
                        {   //gestisce 2 stati (on - off) 
                            if (oDevStruct.Value.ToString() == "1")
                                fTre = 1;
                            else
                                fTre = 0;
                        }
                        else
                        {   //gestisce 3 stati (on - acceso - spento - off) 
                            if (oDevStruct.Value.ToString() == "0")
                                fTre = 0;
                            else
                                fTre = 1;
                        }
                        //****************************************
                        if (fTre == 1)
                        {
                            // nTipo 0 keeps all six page copies of btnTastiFunP1R3F3 checked
                            // together; any other value targets only the diagnostics window's
                            // copy.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R3F3_Pagina1.Checked = true;
                                this.btnTastiFunP1R3F3_Pagina2.Checked = true;
                                this.btnTastiFunP1R3F3_Pagina3.Checked = true;
                                this.btnTastiFunP1R3F3_Pagina4.Checked = true;
                                this.btnTastiFunP1R3F3_Pagina5.Checked = true;
                                this.btnTastiFunP1R3F3_Pagina6.Checked = true;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R3F3.Checked = true;
                        }
                        else if (fTre == 0)
                        {
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R3F3_Pagina1.Checked = false;
                                this.btnTastiFunP1R3F3_Pagina2.Checked = false;
                                this.btnTastiFunP1R3F3_Pagina3.Checked = false;
                                this.btnTastiFunP1R3F3_Pagina4.Checked = false;
                                this.btnTastiFunP1R3F3_Pagina5.Checked = false;
                                this.btnTastiFunP1R3F3_Pagina6.Checked = false;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R3F3.Checked = false;
                        }
                        //**********************************************************
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Logged as btnTastiFunP1R3F3_Pagina_Click together with the message and stack
                // trace.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + e.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R3F3_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false); //4operatore
            }
        }
        //**************************************************************************************
        // Stop Spintori Forzato
        //**************************************************************************************
        public void btnTastiFunP1R3F5_Pagina_Click()
        {
            // Handles btnTastiFunP1R3F5 with the same steps as the handlers above.
            try
            {
                // btnForcing is passed by reference here as in every handler, so whatever
                // CercaForzatura stores in it stays in place after this call.
                if (!CercaForzatura("btnTastiFunP1R3F5", 1, ref btnForcing))
                    return;     //se non DEVO gestire questo tasto torna

                bool bTrovato = false;
                stForzatura stForz = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stForz = (stForzatura)AG_aForzature[i];
                    if (stForz.sNomeTasto == "btnTastiFunP1R3F5")
                    {
                        bTrovato = true;
                        break;
                    }
                }
                if (!bTrovato)
                    return;

                if (!TestIpc()) return;
                SynopticPage oPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                // The loop stops at the first device that passes the password check on the matrix
                // line of the btnTastiFunP1R3F5 entry; if no device matches, the buttons keep
                // their current state.
                foreach (DeviceStruct oDevStruct in oPage.digitalSynoptic1.synoptDevices)
                {
                    Device device = oDevStruct.Device;
                    if (!device.Notificable)
                        continue;
                    if (oPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        System.Windows.Forms.MessageBox.Show(this.ParentForm, oPage.synoptic.synLang.GetMessage(6003), oPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        //********************************
                        // e' il device che cercavamo
                        //********************************
                        double fTre; //variabile di appoggio

                        if (stForz.nTreStati == 0)
                        {   //gestisce 2 stati (on - off) 
                            if (oDevStruct.Value.ToString() == "1")
                                fTre = 1;
                            else
                                fTre = 0;
                        }
                        else
                        {   //gestisce 3 stati (on - acceso - spento - off) 
                            // In three-state mode any text other than "0", including an empty
                            // string, counts as on.
                            if (oDevStruct.Value.ToString() == "0")
                                fTre = 0;
                            else
                                fTre = 1;
                        }
                        //****************************************
                        if (fTre == 1)
                        {
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R3F5_Pagina1.Checked = true;
                                this.btnTastiFunP1R3F5_Pagina2.Checked = true;
                                this.btnTastiFunP1R3F5_Pagina3.Checked = true;
                                this.btnTastiFunP1R3F5_Pagina4.Checked = true;
                                this.btnTastiFunP1R3F5_Pagina5.Checked = true;
                                this.btnTastiFunP1R3F5_Pagina6.Checked = true;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R3F5.Checked = true;
                        }
                        else if (fTre == 0)
                        {
                            // Clears the six page copies of btnTastiFunP1R3F5 for nTipo 0,
                            // otherwise only the diagnostics copy when that window exists.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R3F5_Pagina1.Checked = false;
                                this.btnTastiFunP1R3F5_Pagina2.Checked = false;
                                this.btnTastiFunP1R3F5_Pagina3.Checked = false;
                                this.btnTastiFunP1R3F5_Pagina4.Checked = false;
                                this.btnTastiFunP1R3F5_Pagina5.Checked = false;
                                this.btnTastiFunP1R3F5_Pagina6.Checked = false;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R3F5.Checked = false;
                        }
                        //**********************************************************
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Logged as btnTastiFunP1R3F5_Pagina_Click, with the same conditional system error
                // as the other handlers.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + e.Message, 5);
                Funzioni.ScriveDebug("btnTastiFunP1R3F5_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false); //4operatore
            }
        }
        //**************************************************************************************
        // Pressori Discesi Forzato
        //**************************************************************************************
        public void btnTastiFunP1R4F2_Pagina_Click()
        {
            // Handles btnTastiFunP1R4F2 with the same steps as the handlers above.
            try
            {
                if (!CercaForzatura("btnTastiFunP1R4F2", 1, ref btnForcing))
                    return;     //se non DEVO gestire questo tasto torna

                bool bTrovato = false;
                stForzatura stForz = new stForzatura();
                for (int i = 0; i < AG_aForzature.Count; i++)
                {
                    stForz = (stForzatura)AG_aForzature[i];
                    // Only the first entry named btnTastiFunP1R4F2 is used; its sTag selects the
                    // matrix line and its flags select the value mapping and the target buttons.
                    if (stForz.sNomeTasto == "btnTastiFunP1R4F2")
                    {
                        bTrovato = true;
                        break;
                    }
                }
                if (!bTrovato)
                    return;

                if (!TestIpc()) return;
                SynopticPage oPage = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct oDevStruct in oPage.digitalSynoptic1.synoptDevices)
                {
                    Device device = oDevStruct.Device;
                    if (!device.Notificable)
                        continue;
                    // The password check and the matrix-line check share the same tag conversion,
                    // so both are evaluated against the same parsed line number.
                    if (oPage.synoptic.PasswordLevel < device.PassLevel && device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        System.Windows.Forms.MessageBox.Show(this.ParentForm, oPage.synoptic.synLang.GetMessage(6003), oPage.synoptic.synLang.GetMessage(0), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (device.MatrixLine == Convert.ToInt32(stForz.sTag))
                    {
                        //********************************
                        // e' il device che cercavamo
                        //********************************
                        double fTre; //variabile di appoggio

                        // Two-state mode treats only "1" as on; three-state mode treats everything
                        // except "0" as on.
                        if (stForz.nTreStati == 0)
                        {   //gestisce 2 stati (on - off) 
                            if (oDevStruct.Value.ToString() == "1")
                                fTre = 1;
                            else
                                fTre = 0;
                        }
                        else
                        {   //gestisce 3 stati (on - acceso - spento - off) 
                            if (oDevStruct.Value.ToString() == "0")
                                fTre = 0;
                            else
                                fTre = 1;
                        }
                        //****************************************
                        if (fTre == 1)
                        {
                            // Sets Checked on all six btnTastiFunP1R4F2_Pagina copies for nTipo 0,
                            // or on _Forzature.btnTastiFunP1R4F2 otherwise when that window
                            // exists.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R4F2_Pagina1.Checked = true;
                                this.btnTastiFunP1R4F2_Pagina2.Checked = true;
                                this.btnTastiFunP1R4F2_Pagina3.Checked = true;
                                this.btnTastiFunP1R4F2_Pagina4.Checked = true;
                                this.btnTastiFunP1R4F2_Pagina5.Checked = true;
                                this.btnTastiFunP1R4F2_Pagina6.Checked = true;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R4F2.Checked = true;
                        }
                        else if (fTre == 0)
                        {
                            // Unchecks the same targets as the on case, chosen by nTipo in the
                            // same way.
                            if (stForz.nTipo == 0)
                            {   //in tutte le pagine
                                this.btnTastiFunP1R4F2_Pagina1.Checked = false;
                                this.btnTastiFunP1R4F2_Pagina2.Checked = false;
                                this.btnTastiFunP1R4F2_Pagina3.Checked = false;
                                this.btnTastiFunP1R4F2_Pagina4.Checked = false;
                                this.btnTastiFunP1R4F2_Pagina5.Checked = false;
                                this.btnTastiFunP1R4F2_Pagina6.Checked = false;
                            }
                            else if (_Forzature != null)
                                //nella finestra delle diagnostiche
                                this._Forzature.btnTastiFunP1R4F2.Checked = false;
                        }
                        //**********************************************************
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + e.Message, 5);
                // Logged as btnTastiFunP1R4F2_Pagina_Click with message, stack trace and
                // AG_sLingua, after the optional system error above.
                Funzioni.ScriveDebug("btnTastiFunP1R4F2_Pagina_Click", 1, 0, e.Message.ToString() + e.StackTrace.ToString(), "", "", 0, AG_sLingua, false); //4operatore
            }
        }
        #endregion
    }
}
