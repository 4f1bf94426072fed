/*
 * Mirrors a device state read from the first synoptic page onto function-key buttons, with one
 * handler per key and the same body repeated. Each handler runs four gates in order:
 * CercaForzatura for its key name, a lookup of that key's entry in AG_aForzature, TestIpc, and
 * then a scan of the synoptic devices. The scan looks for a notificable device whose MatrixLine
 * equals the entry's tag as an integer and whose PassLevel the synoptic's PasswordLevel reaches.
 * The device value is reduced to 0 or 1 and written as Checked, either to the key's six page
 * copies or to the matching button on the _Forzature window. Any exception is logged for
 * debugging, and it is raised as a system error only when no other error is already showing.
 */
using System;
using System.Windows.Forms;
using RalneVo.SelveZo;
using Tao.OpenGl;

using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;

using RalneVo.CadLibrary.v2;
using RalneVo.ProgList.v2;
using RalneVo.DBConf.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.CncInizialization.v2;



    

namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm
    {
        #region TAST. FUNZIONE 5 pagina 1
        /// <summary>
        /// Sets the Checked state of the P1R4F5 key from its device. It returns early, with no UI
        /// change, if any gate fails or if no device passes the match and password tests.
        /// </summary>
        public void btnTastiFunP1R4F5_Pagina_Click()
        {
            // Loop index for the lookup in AG_aForzature; after a match it points at the found
            // entry.
            int i;
            // Device state normalised to exactly 0 or 1, whatever raw text the device reports.
            double dValore;
            try
            {

                // First gate. The key name and the value 1 go to CercaForzatura together with
                // btnForcing by reference, and a false result stops the handler before anything
                // else is read.
                if (!CercaForzatura("btnTastiFunP1R4F5", 1, ref btnForcing)) return;
                // Set only by a name match. It keeps the entry variable from being used when the
                // search fails.
                bool bFlag = false;
                stForzatura stForzatura = new stForzatura();
                // Linear scan where the first entry with this key name wins, so any later
                // duplicates are ignored.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzatura = (stForzatura)AG_aForzature[i];
                    if (stForzatura.sNomeTasto == "btnTastiFunP1R4F5") { bFlag = true; break; }
                }
                // With no match, stForzatura still holds the last entry inspected, or the default
                // value for an empty list. Returning here keeps the device scan off a stale tag.
                if (!bFlag) return;
                // The IPC test comes after the entry lookup, so a key with no forcing entry never
                // reaches it.
                if (!TestIpc()) return;

                // Only synoptic 0 is searched. An empty collection or an object of another type
                // throws here, and the catch block handles it.
                SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];

                // Walks every device of the page until the first permitted match returns.
                foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
                {

                    Device dev = ds.Device;
                    // The tag is converted on every iteration. A tag that doesn't convert to an
                    // integer throws before any device matches. Devices that aren't notificable
                    // are skipped even when their line matches.
                    if (dev.Notificable == true && dev.MatrixLine == Convert.ToInt32(stForzatura.sTag))
                    {
                        // The operator level must be at least the device level. For example, level
                        // 3 against PassLevel 3 passes, and level 2 against 3 shows the warning
                        // below.
                        if (sp.synoptic.PasswordLevel >= dev.PassLevel)
                        {
                            if (dev.MatrixLine != Convert.ToInt32(stForzatura.sTag))
                                continue;

                            // nTreStati chooses which raw text decides the state. With 0, only "1"
                            // means on; otherwise only "0" means off. A raw "2" therefore gives 0
                            // in the first mode and 1 in the second.
                            if (stForzatura.nTreStati == 0)
                                if (ds.Value.ToString() == "1") dValore = 1; else dValore = 0;
                            else
                                if (ds.Value.ToString() == "0") dValore = 0; else dValore = 1;

                            // dValore is always 0 or 1 at this point, so exactly one of the two
                            // branches below runs.
                            if (dValore == 1)
                            {
                                // nTipo 0 drives the six page copies of the key so they all show
                                // the same state. Any other value targets only the forcing
                                // window's button, and only while that window exists.
                                if (stForzatura.nTipo == 0)
                                {
                                    btnTastiFunP1R4F5_Pagina1.Checked=true;
                                    btnTastiFunP1R4F5_Pagina2.Checked=true;
                                    btnTastiFunP1R4F5_Pagina3.Checked=true;
                                    btnTastiFunP1R4F5_Pagina4.Checked=true;
                                    btnTastiFunP1R4F5_Pagina5.Checked=true;
                                    btnTastiFunP1R4F5_Pagina6.Checked = true;
                                }
                                else
                                
                                    if (_Forzature != null)
                                        _Forzature.btnTastiFunP1R4F5.Checked = true;
                                
                                // Stops at the first permitted matching device, so later devices
                                // on the same matrix line are never read.
                                return;
                            }
                            else
                                if (dValore == 0)
                                {
                                    // Same nTipo split as the on branch, this time clearing the
                                    // state.
                                    if (stForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R4F5_Pagina1.Checked=false;
                                        btnTastiFunP1R4F5_Pagina2.Checked = false;
                                        btnTastiFunP1R4F5_Pagina3.Checked = false;
                                        btnTastiFunP1R4F5_Pagina4.Checked = false;
                                        btnTastiFunP1R4F5_Pagina5.Checked = false;
                                        btnTastiFunP1R4F5_Pagina6.Checked = false;
                                    }
                                    else
                                    
                                        if (_Forzature != null)
                                            _Forzature.btnTastiFunP1R4F5.Checked = false;
                                    
                                    // Same single-device exit as the on branch.
                                    return;
                                }
                        }
                        else
                        {
                            // Reached for each matching device the operator lacks the level for.
                            // The loop then moves on, so several matching devices can each raise a
                            // warning before a permitted one is found. Message texts come from the
                            // synoptic language table by code.
                            MessageBox.Show(this.ParentForm,sp.synoptic.synLang.GetMessage(6003),
                                                sp.synoptic.synLang.GetMessage(0),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // Sets a system error only when the status label is blank and the first module of
                // synPageList[0] has no errors. This keeps an error that is already showing from
                // being overwritten. Note that synPageList, not synoptics, is consulted here.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0 )
                    SettaErrSys("BeamBoard: " + Err.Message, 5);

                // Runs for every exception, whether or not a system error was set, and records the
                // handler name, message and stack trace.
                Funzioni.ScriveDebug("btnTastiFunP1R4F5_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        #endregion
        #region TAST. FUNZIONE 3 pagina 1
        /// <summary>
        /// Handler for key P1R4F3, built on the same gate, lookup and scan sequence. Only the key
        /// name in the lookup and the buttons it writes differ.
        /// </summary>
        public void btnTastiFunP1R4F3_Pagina_Click()
        {
            int i;
            double dValore;
            try
            {
                // Gate is keyed by "btnTastiFunP1R4F3". A false result leaves all P1R4F3 buttons
                // as they are.
                if (!CercaForzatura("btnTastiFunP1R4F3", 1, ref btnForcing)) return;
                bool bFlag = false;
                stForzatura stForzatura = new stForzatura();
                // Stops at the first entry named "btnTastiFunP1R4F3", so that entry's tag,
                // nTreStati and nTipo drive the rest.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzatura = (stForzatura)AG_aForzature[i];
                    if (stForzatura.sNomeTasto == "btnTastiFunP1R4F3") { bFlag = true; break; }
                }
                // Without a matching entry the handler ends before TestIpc is called.
                if (!bFlag) return;

                if (!TestIpc()) return;

                SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];

                // Device order in synoptDevices decides which device wins when more than one
                // shares the tag's line.
                foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
                {

                    Device dev = ds.Device;

                    if (dev.Notificable == true && dev.MatrixLine == Convert.ToInt32(stForzatura.sTag))
                    {
                        if (sp.synoptic.PasswordLevel >= dev.PassLevel)
                        {
                            if (dev.MatrixLine != Convert.ToInt32(stForzatura.sTag))
                                continue;

                            // For example, with nTreStati 1 and a raw value "5", the value is not
                            // "0", so dValore becomes 1 and the key is shown checked.
                            if (stForzatura.nTreStati == 0)
                                if (ds.Value.ToString() == "1") dValore = 1; else dValore = 0;
                            else
                                if (ds.Value.ToString() == "0") dValore = 0; else dValore = 1;

                            if (dValore == 1)
                            {
                                // With nTipo 0, the same state is copied to all six page instances
                                // of P1R4F3.
                                if (stForzatura.nTipo == 0)
                                {
                                    btnTastiFunP1R4F3_Pagina1.Checked=true;
                                    btnTastiFunP1R4F3_Pagina2.Checked = true;
                                    btnTastiFunP1R4F3_Pagina3.Checked = true;
                                    btnTastiFunP1R4F3_Pagina4.Checked = true;
                                    btnTastiFunP1R4F3_Pagina5.Checked = true;
                                    btnTastiFunP1R4F3_Pagina6.Checked = true;
                                }
                                else
                                
                                    if (_Forzature != null)
                                        _Forzature.btnTastiFunP1R4F3.Checked = true;


                                // A permitted match always ends the handler here or in the off
                                // branch below.
                                return;
                            }
                            else
                                if (dValore == 0)
                                {
                                    // nTipo other than 0 with a null _Forzature changes nothing,
                                    // yet the handler still returns.
                                    if (stForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R4F3_Pagina1.Checked=false;
                                        btnTastiFunP1R4F3_Pagina2.Checked = false;
                                        btnTastiFunP1R4F3_Pagina3.Checked = false;
                                        btnTastiFunP1R4F3_Pagina4.Checked = false;
                                        btnTastiFunP1R4F3_Pagina5.Checked = false;
                                        btnTastiFunP1R4F3_Pagina6.Checked = false;
                                    }
                                    else
                                    
                                        if (_Forzature != null)
                                            _Forzature.btnTastiFunP1R4F3.Checked = false; 

                                    return;
                                }
                        }
                        else
                        {
                            // The warning does not stop the scan, so a later matching device with
                            // a lower PassLevel can still set the key.
                            MessageBox.Show(this.ParentForm,sp.synoptic.synLang.GetMessage(6003),
                                                sp.synoptic.synLang.GetMessage(0),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // The error guard reads synPageList[0]. If that list is empty the guard itself
                // throws inside the catch block.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + Err.Message, 5);

                // The debug record is tagged with this handler's name so its entries can be told
                // apart from the other keys.
                Funzioni.ScriveDebug("btnTastiFunP1R4F3_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        #endregion
        #region TAST. FUNZIONE 4 pagina 1
        /// <summary>
        /// Handler for key P1R4F4. Its branches use braces, but its flow is the same as P1R4F3.
        /// </summary>
        public void btnTastiFunP1R4F4_Pagina_Click()
        {
            int i;
            double dValore;
            try
            {
                // CercaForzatura decides for "btnTastiFunP1R4F4" whether the handler goes any
                // further.
                if (!CercaForzatura("btnTastiFunP1R4F4", 1, ref btnForcing)) return;
                bool bFlag = false;
                stForzatura stForzatura = new stForzatura();
                // Entries are unboxed by cast, so an element of another type in AG_aForzature
                // throws and is caught below.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzatura = (stForzatura)AG_aForzature[i];
                    if (stForzatura.sNomeTasto == "btnTastiFunP1R4F4") { bFlag = true; break; }
                }
                if (!bFlag) return;

                // The IPC test is the last gate before device data is read.
                if (!TestIpc()) return;

                // Same first-synoptic lookup as the other keys, so every key reads devices from
                // one page.
                SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
                {

                    Device dev = ds.Device;

                    // Matching needs both the notificable flag and an equal matrix line. The
                    // password check comes only after that.
                    if (dev.Notificable == true && dev.MatrixLine == Convert.ToInt32(stForzatura.sTag))
                    {
                        if (sp.synoptic.PasswordLevel >= dev.PassLevel)
                        {
                            if (dev.MatrixLine != Convert.ToInt32(stForzatura.sTag))
                                continue;

                            // Example with nTreStati 0: a raw "1" gives 1, while "0", "2" or an
                            // empty text gives 0, so this mode treats anything other than "1" as
                            // off.
                            if (stForzatura.nTreStati == 0)
                                if (ds.Value.ToString() == "1") dValore = 1; else dValore = 0;
                            else
                                if (ds.Value.ToString() == "0") dValore = 0; else dValore = 1;

                            if (dValore == 1)
                            {
                                // With nTipo 0 the six P1R4F4 page buttons are updated; with any
                                // other value only the forcing window's P1R4F4 button is.
                                if (stForzatura.nTipo == 0)
                                {
                                    btnTastiFunP1R4F4_Pagina1.Checked=true;
                                    btnTastiFunP1R4F4_Pagina2.Checked = true;
                                    btnTastiFunP1R4F4_Pagina3.Checked = true;
                                    btnTastiFunP1R4F4_Pagina4.Checked = true;
                                    btnTastiFunP1R4F4_Pagina5.Checked = true;
                                    btnTastiFunP1R4F4_Pagina6.Checked = true;
                                }
                                else
                                {
                                    if (_Forzature != null)
                                        _Forzature.btnTastiFunP1R4F4.Checked = true;
                                }
                                // Leaves after the first permitted device, so its state alone
                                // decides the key.
                                return;
                            }
                            else
                                if (dValore == 0)
                                {
                                    // Off branch: clears the same set of buttons that the on
                                    // branch would check.
                                    if (stForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP1R4F4_Pagina1.Checked=false;
                                        btnTastiFunP1R4F4_Pagina2.Checked = false;
                                        btnTastiFunP1R4F4_Pagina3.Checked = false;
                                        btnTastiFunP1R4F4_Pagina4.Checked = false;
                                        btnTastiFunP1R4F4_Pagina5.Checked = false;
                                        btnTastiFunP1R4F4_Pagina6.Checked = false;
                                    }
                                    else
                                    {
                                        if (_Forzature != null)
                                            _Forzature.btnTastiFunP1R4F4.Checked = false;
                                    }
                                    return;
                                }
                        }
                        else
                        {
                            // The message box is owned by ParentForm, and the handler waits on it
                            // before it checks the next device.
                            MessageBox.Show(this.ParentForm,sp.synoptic.synLang.GetMessage(6003),
                                                sp.synoptic.synLang.GetMessage(0),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // The system error carries level 5 and a "BeamBoard: " prefix on the exception
                // text.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + Err.Message, 5);

                Funzioni.ScriveDebug("btnTastiFunP1R4F4_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        #endregion
        #region TAST. FUNZIONE 2 PAG.2
        /// <summary>
        /// Handler for key P2R1F2. Its forcing entry, device match and button writes follow the
        /// same sequence as the first-row keys.
        /// </summary>
        public void btnTastiFunP2R1F2_Pagina_Click()
        {
            int i;
            double dValore;
            try
            {
                // Gate for "btnTastiFunP2R1F2", run before the forcing list is read.
                if (!CercaForzatura("btnTastiFunP2R1F2", 1, ref btnForcing)) return;
                bool bFlag = false;
                stForzatura stForzatura = new stForzatura();
                // Only the sNomeTasto field is compared, with an exact, case-sensitive string
                // match.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzatura = (stForzatura)AG_aForzature[i];
                    if (stForzatura.sNomeTasto == "btnTastiFunP2R1F2") { bFlag = true; break; }
                }
                if (!bFlag) return;

                // Returns silently if the IPC check fails, leaving the buttons as they were.
                if (!TestIpc()) return;

                SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];

                // Each device wrapper gives both the Device metadata and its current Value.
                foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
                {

                    Device dev = ds.Device;

                    // If no device matches, the loop runs out and the handler ends with no change
                    // and no message.
                    if (dev.Notificable == true && dev.MatrixLine == Convert.ToInt32(stForzatura.sTag))
                    {
                        if (sp.synoptic.PasswordLevel >= dev.PassLevel)
                        {
                            if (dev.MatrixLine != Convert.ToInt32(stForzatura.sTag))
                                continue;

                            // Example with nTreStati 2: a raw "0" gives 0 and anything else gives
                            // 1, so only an explicit zero unchecks the key.
                            if (stForzatura.nTreStati == 0)
                                if (ds.Value.ToString() == "1") dValore = 1; else dValore = 0;
                            else
                                if (ds.Value.ToString() == "0") dValore = 0; else dValore = 1;

                            if (dValore == 1)
                            {
                                // nTipo 0 keeps the six P2R1F2 page copies in step.
                                if (stForzatura.nTipo == 0)
                                {
                                    btnTastiFunP2R1F2_Pagina1.Checked=true;
                                    btnTastiFunP2R1F2_Pagina2.Checked = true;
                                    btnTastiFunP2R1F2_Pagina3.Checked = true;
                                    btnTastiFunP2R1F2_Pagina4.Checked = true;
                                    btnTastiFunP2R1F2_Pagina5.Checked = true;
                                    btnTastiFunP2R1F2_Pagina6.Checked = true;
                                }
                                else
                                
                                    if (_Forzature != null)
                                        _Forzature.btnTastiFunP2R1F2.Checked = true;


                                // The first permitted match ends the handler.
                                return;
                            }
                            else
                                if (dValore == 0)
                                {
                                    // Clearing follows the same nTipo split as setting.
                                    if (stForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP2R1F2_Pagina1.Checked=false;
                                        btnTastiFunP2R1F2_Pagina2.Checked = false;
                                        btnTastiFunP2R1F2_Pagina3.Checked = false;
                                        btnTastiFunP2R1F2_Pagina4.Checked = false;
                                        btnTastiFunP2R1F2_Pagina5.Checked = false;
                                        btnTastiFunP2R1F2_Pagina6.Checked = false;
                                    }
                                    else
                                    
                                        if (_Forzature != null)
                                            _Forzature.btnTastiFunP2R1F2.Checked = false;

                                    return;
                                }
                        }
                        else
                        {
                            // Shown once per matching device the operator isn't allowed to read.
                            MessageBox.Show(this.ParentForm,sp.synoptic.synLang.GetMessage(6003),
                                                sp.synoptic.synLang.GetMessage(0),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // Suppressed when another error is already visible in the status label or in the
                // module error list.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + Err.Message, 5);

                Funzioni.ScriveDebug("btnTastiFunP2R1F2_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        #endregion
        #region TAST. FUNZIONE 3 PAG.2
        /// <summary>
        /// Handler for key P2R1F3, with the same gates and the same mapping of device value to
        /// Checked.
        /// </summary>
        public void btnTastiFunP2R1F3_Pagina_Click()
        {
            int i;
            double dValore;
            try
            {
                // A false result from CercaForzatura for "btnTastiFunP2R1F3" ends the handler at
                // once.
                if (!CercaForzatura("btnTastiFunP2R1F3", 1, ref btnForcing)) return;
                bool bFlag = false;
                stForzatura stForzatura = new stForzatura();
                // The scan stops at the first hit, so i and stForzatura refer to the same entry
                // afterwards.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzatura = (stForzatura)AG_aForzature[i];
                    if (stForzatura.sNomeTasto == "btnTastiFunP2R1F3") { bFlag = true; break; }
                }
                if (!bFlag) return;

                if (!TestIpc()) return;

                // Shares synoptic 0 with all the other keys.
                SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
                {

                    Device dev = ds.Device;

                    // The tag conversion here can throw for each key whose entry holds non-numeric
                    // text, and the catch block below handles it.
                    if (dev.Notificable == true && dev.MatrixLine == Convert.ToInt32(stForzatura.sTag))
                    {
                        if (sp.synoptic.PasswordLevel >= dev.PassLevel)
                        {
                            if (dev.MatrixLine != Convert.ToInt32(stForzatura.sTag))
                                continue;

                            // ds.Value is turned into text and compared as a string, so the value
                            // must read exactly "1" or "0" to select the stated branches.
                            if (stForzatura.nTreStati == 0)
                                if (ds.Value.ToString() == "1") dValore = 1; else dValore = 0;
                            else
                                if (ds.Value.ToString() == "0") dValore = 0; else dValore = 1;

                            if (dValore == 1)
                            {
                                // nTipo 0 writes the six P2R1F3 page buttons; otherwise only the
                                // forcing window's button is written, if that window exists.
                                if (stForzatura.nTipo == 0)
                                {
                                    btnTastiFunP2R1F3_Pagina1.Checked=true;
                                    btnTastiFunP2R1F3_Pagina2.Checked = true;
                                    btnTastiFunP2R1F3_Pagina3.Checked = true;
                                    btnTastiFunP2R1F3_Pagina4.Checked = true;
                                    btnTastiFunP2R1F3_Pagina5.Checked = true;
                                    btnTastiFunP2R1F3_Pagina6.Checked = true;
                                }
                                else
                                
                                    if (_Forzature != null)
                                        _Forzature.btnTastiFunP2R1F3.Checked = true;


                                // Returns after one device even when several share the line.
                                return;
                            }
                            else
                                if (dValore == 0)
                                {
                                    // Unchecks the P2R1F3 buttons on the same nTipo split.
                                    if (stForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP2R1F3_Pagina1.Checked=false;
                                        btnTastiFunP2R1F3_Pagina2.Checked = false;
                                        btnTastiFunP2R1F3_Pagina3.Checked = false;
                                        btnTastiFunP2R1F3_Pagina4.Checked = false;
                                        btnTastiFunP2R1F3_Pagina5.Checked = false;
                                        btnTastiFunP2R1F3_Pagina6.Checked = false;
                                    }
                                    else
                                    
                                        if (_Forzature != null)
                                            _Forzature.btnTastiFunP2R1F3.Checked = false;

                                    return;
                                }
                        }
                        else
                        {
                            // Warning uses message codes 6003 and 0 from the synoptic language
                            // table, the same codes as every other key.
                            MessageBox.Show(this.ParentForm,sp.synoptic.synLang.GetMessage(6003),
                                                sp.synoptic.synLang.GetMessage(0),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // Same guarded system-error path as the other handlers.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + Err.Message, 5);

                Funzioni.ScriveDebug("btnTastiFunP2R1F3_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        #endregion
        #region TAST. FUNZIONE 4 PAG.2
        /// <summary>
        /// Handler for key P2R1F4, following the same sequence as the other keys.
        /// </summary>
        public void btnTastiFunP2R1F4_Pagina_Click()
        {
            int i;
            double dValore;
            try
            {
                // Uses "btnTastiFunP2R1F4" both for this gate and for the list lookup below.
                if (!CercaForzatura("btnTastiFunP2R1F4", 1, ref btnForcing)) return;
                bool bFlag = false;
                stForzatura stForzatura = new stForzatura();
                // The list is re-scanned on each call, so entries changed between calls take
                // effect on the next call.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzatura = (stForzatura)AG_aForzature[i];
                    if (stForzatura.sNomeTasto == "btnTastiFunP2R1F4") { bFlag = true; break; }
                }
                if (!bFlag) return;

                // Guarded by TestIpc, so device values are only read while it reports true.
                if (!TestIpc()) return;

                SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
                {

                    Device dev = ds.Device;

                    if (dev.Notificable == true && dev.MatrixLine == Convert.ToInt32(stForzatura.sTag))
                    {
                        if (sp.synoptic.PasswordLevel >= dev.PassLevel)
                        {
                            if (dev.MatrixLine != Convert.ToInt32(stForzatura.sTag))
                                continue;

                            // Example with nTreStati 0 and raw "True": the text is not "1", so the
                            // key is shown unchecked.
                            if (stForzatura.nTreStati == 0)
                                if (ds.Value.ToString() == "1") dValore = 1; else dValore = 0;
                            else
                                if (ds.Value.ToString() == "0") dValore = 0; else dValore = 1;

                            if (dValore == 1)
                            {
                                // Page copies are updated with nTipo 0; otherwise the _Forzature
                                // button is updated.
                                if (stForzatura.nTipo == 0)
                                {
                                    btnTastiFunP2R1F4_Pagina1.Checked=true;
                                    btnTastiFunP2R1F4_Pagina2.Checked = true;
                                    btnTastiFunP2R1F4_Pagina3.Checked = true;
                                    btnTastiFunP2R1F4_Pagina4.Checked = true;
                                    btnTastiFunP2R1F4_Pagina5.Checked = true;
                                    btnTastiFunP2R1F4_Pagina6.Checked = true;
                                }
                                else
                                
                                    if (_Forzature != null)
                                        _Forzature.btnTastiFunP2R1F4.Checked = true;


                                // One permitted device decides the state, and the handler exits.
                                return;
                            }
                            else
                                if (dValore == 0)
                                {
                                    // Off branch for P2R1F4, mirroring the on branch.
                                    if (stForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP2R1F4_Pagina1.Checked=false;
                                        btnTastiFunP2R1F4_Pagina2.Checked = false;
                                        btnTastiFunP2R1F4_Pagina3.Checked = false;
                                        btnTastiFunP2R1F4_Pagina4.Checked = false;
                                        btnTastiFunP2R1F4_Pagina5.Checked = false;
                                        btnTastiFunP2R1F4_Pagina6.Checked = false;
                                    }
                                    else
                                    
                                        if (_Forzature != null)
                                            _Forzature.btnTastiFunP2R1F4.Checked = false;

                                    return;
                                }
                        }
                        else
                        {
                            // Per-device warning. The loop continues afterwards, so several
                            // warnings can follow.
                            MessageBox.Show(this.ParentForm,sp.synoptic.synLang.GetMessage(6003),
                                                sp.synoptic.synLang.GetMessage(0),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // The system error is raised only on a quiet status label.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + Err.Message, 5);

                Funzioni.ScriveDebug("btnTastiFunP2R1F4_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        #endregion
        #region TAST. FUNZIONE 5 PAG.2
        /// <summary>
        /// Handler for key P2R1F5, the last of the group, with unchanged flow.
        /// </summary>
        public void btnTastiFunP2R1F5_Pagina_Click()
        {
            int i;
            double dValore;
            try
            {
                // Gate for "btnTastiFunP2R1F5".
                if (!CercaForzatura("btnTastiFunP2R1F5", 1, ref btnForcing)) return;
                bool bFlag = false;
                stForzatura stForzatura = new stForzatura();
                // First entry with a matching name wins; when none is found, bFlag stays false.
                for (i = 0; i < AG_aForzature.Count; i++)
                {
                    stForzatura = (stForzatura)AG_aForzature[i];
                    if (stForzatura.sNomeTasto == "btnTastiFunP2R1F5") { bFlag = true; break; }
                }
                if (!bFlag) return;

                if (!TestIpc()) return;

                // Reads the device list of synoptic 0, as every other key does.
                SynopticPage sp = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct ds in sp.digitalSynoptic1.synoptDevices)
                {

                    Device dev = ds.Device;

                    // The match filter is the same for all keys; only the tag taken from this
                    // key's entry differs.
                    if (dev.Notificable == true && dev.MatrixLine == Convert.ToInt32(stForzatura.sTag))
                    {
                        if (sp.synoptic.PasswordLevel >= dev.PassLevel)
                        {
                            if (dev.MatrixLine != Convert.ToInt32(stForzatura.sTag))
                                continue;

                            // Example with nTreStati 1 and raw "0": the value is exactly "0", so
                            // dValore is 0 and the key is unchecked.
                            if (stForzatura.nTreStati == 0)
                                if (ds.Value.ToString() == "1") dValore = 1; else dValore = 0;
                            else
                                if (ds.Value.ToString() == "0") dValore = 0; else dValore = 1;

                            if (dValore == 1)
                            {
                                // nTipo 0 sets all six P2R1F5 page copies; any other value touches
                                // only the forcing window's button, and only if it is open.
                                if (stForzatura.nTipo == 0)
                                {
                                    btnTastiFunP2R1F5_Pagina1.Checked=true;
                                    btnTastiFunP2R1F5_Pagina2.Checked = true;
                                    btnTastiFunP2R1F5_Pagina3.Checked = true;
                                    btnTastiFunP2R1F5_Pagina4.Checked = true;
                                    btnTastiFunP2R1F5_Pagina5.Checked = true;
                                    btnTastiFunP2R1F5_Pagina6.Checked = true;
                                }
                                else
                                
                                    if (_Forzature != null)
                                        _Forzature.btnTastiFunP2R1F5.Checked = true;


                                // The first permitted device ends the call.
                                return;
                            }
                            else
                                if (dValore == 0)
                                {
                                    // Clears the P2R1F5 buttons on the same nTipo split.
                                    if (stForzatura.nTipo == 0)
                                    {
                                        btnTastiFunP2R1F5_Pagina1.Checked=false;
                                        btnTastiFunP2R1F5_Pagina2.Checked = false;
                                        btnTastiFunP2R1F5_Pagina3.Checked = false;
                                        btnTastiFunP2R1F5_Pagina4.Checked = false;
                                        btnTastiFunP2R1F5_Pagina5.Checked = false;
                                        btnTastiFunP2R1F5_Pagina6.Checked = false;
                                    }
                                    else
                                    
                                        if (_Forzature != null)
                                            _Forzature.btnTastiFunP2R1F5.Checked = false;

                                    return;
                                }
                        }
                        else
                        {
                            // Shown for each restricted matching device before the scan continues.
                            MessageBox.Show(this.ParentForm,sp.synoptic.synLang.GetMessage(6003),
                                                sp.synoptic.synLang.GetMessage(0),
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // Errors reach the system error display only if nothing else is already being
                // reported.
                if (toolStripStatusLabel1.Text.Trim() == "" && ((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    SettaErrSys("BeamBoard: " + Err.Message, 5);

                // The stack trace is appended to the message so the failing step inside the
                // handler can be traced.
                Funzioni.ScriveDebug("btnTastiFunP2R1F5_Pagina_Click", 1, 0, Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        #endregion
    }
}
