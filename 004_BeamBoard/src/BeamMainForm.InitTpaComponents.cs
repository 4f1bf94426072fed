/*
 * Builds the main form's runtime parts at startup and wires its toolbar commands.
 * InitializeTpaComponents loads the line, sets up IPC, passwords and language files, then creates
 * the synoptic, forcing, diagnostic, editor, optimizer, maintenance, simulator and list panels,
 * updating the splash screen and the debug trace as it goes. The order matters: the main synoptic
 * must exist before the manual-cut synoptic borrows its first page, and the list page reuses parts
 * of the editor created earlier. Most Init methods catch and log their own exceptions, so one
 * failing panel does not stop the later ones. NewExeList opens a new list after an optional save
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;

using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;

using RalneVo.Password.v2;
using RalneVo.ClassLibraries;
using RalneVo.ProgList.v2;
using RalneVo.SplashAbout.v2;

namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm
    {
        /// <summary>
        /// Only forwards to the base implementation, so subscribers to the Load event still run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Splits a message code into a text part and a number. A string such as "ABC:12" gives
        /// tCode "ABC" and nCode 12. A string without a colon gives the whole string and 0. Any
        /// other value must be a boxed int, because it is unboxed directly.
        /// </summary>
        private void GetMessage(object code, out int nCode, out string tCode)
        {
            // tCode is preset so every path leaves it assigned, including the non-string branch.
            tCode = string.Empty;
            if (code.GetType().ToString() == "System.String")
            {
                if (code.ToString().Contains(":"))
                {
                    // Only the first two colon-separated segments are read. For "A:B:3", tCode is
                    // "A" and the number comes from "B".
                    tCode = code.ToString().Split(':')[0];
                    // If the segment is not numeric, TryParse leaves nCode at 0, so "A:B:3" gives
                    // nCode 0. The Parse call that follows runs only on text that already parsed
                    // successfully.
                    if (int.TryParse(code.ToString().Split(':')[1], out nCode))
                        nCode = int.Parse(code.ToString().Split(':')[1]);
                }
                else
                {
                    tCode = code.ToString();
                    nCode = 0;
                    return;
                }
            }
            else
                nCode = (int)code;
        }

        /// <summary>
        /// Subscribes each command's Executed handler and then assigns the command to its ribbon
        /// buttons. Buttons that share one command object all call the same handler.
        /// </summary>
        void InitToolbarCommands()
        {
            // A fresh command set is created here, so the handlers below attach to new command
            // instances.
            _cmdList = new CommandsList(); //Crea struttura comandi page

            //Pagina Operazioni
            _cmdList.cmdNewList.Executed += new EventHandler(cmdNewList_Executed);
            btnNewList.Command = _cmdList.cmdNewList;

            _cmdList.cmdSaveList.Executed += new EventHandler(cmdSaveList_Executed);
            btnSaveList.Command = _cmdList.cmdSaveList;

            _cmdList.cmdSaveAsList.Executed += new EventHandler(cmdSaveAsList_Executed);
            btnSaveListAs.Command = _cmdList.cmdSaveAsList;

            _cmdList.cmdOpenList.Executed += new EventHandler(cmdOpenList_Executed);
            btnOpenList.Command = _cmdList.cmdOpenList;

            _cmdList.cmdCloseList.Executed += new EventHandler(cmdCloseList_Executed);
            btnCloseList.Command = _cmdList.cmdCloseList;

            _cmdList.cmdCutLines.Executed += new EventHandler(cmdCutLines_Executed);
            btnCutLines.Command = _cmdList.cmdCutLines;

            _cmdList.cmdCopyLines.Executed += new EventHandler(cmdCopyLines_Executed);
            btnCopyLines.Command = _cmdList.cmdCopyLines;

            _cmdList.cmdPasteLines.Executed += new EventHandler(cmdPasteLines_Executed);
            btnPasteLines.Command = _cmdList.cmdPasteLines;

            _cmdList.cmdAddLineBefore.Executed += new EventHandler(cmdAddLineBefore_Executed);
            btnAddLineBefore.Command = _cmdList.cmdAddLineBefore;

            _cmdList.cmdAddLineAfter.Executed += new EventHandler(cmdAddLineAfter_Executed);
            btnAddLineAfter.Command = _cmdList.cmdAddLineAfter;            

            _cmdList.cmdMelvara.Executed += new EventHandler(cmdMelvara_Executed);
            btnMelvara.Command = _cmdList.cmdMelvara;
            
            //Pagina Automatico
            _cmdList.cmdStart.Executed += new EventHandler(cmdStart_Executed);
            // The start command is shared by btnStart and btnStart5. btnSimul5 is bound to it only
            // when AG_sTagliRipetuti is "2", and otherwise keeps whatever command it already had.
            btnStart.Command = _cmdList.cmdStart;
            btnStart5.Command = _cmdList.cmdStart;
            if (AG_sTagliRipetuti == "2")
                btnSimul5.Command = _cmdList.cmdStart;

            _cmdList.cmdHold.Executed += new EventHandler(cmdHold_Executed);
            btnHold.Command = _cmdList.cmdHold;
            btnHold5.Command = _cmdList.cmdHold;
            if (AG_sTagliRipetuti == "2")
                btnSimul5Pause.Command = _cmdList.cmdHold;

            // End is bound to three buttons, plus btnSimul5Stop under the same AG_sTagliRipetuti
            // "2" condition used for start and hold.
            _cmdList.cmdEnd.Executed += new EventHandler(cmdEnd_Executed);
            btnEnd.Command = _cmdList.cmdEnd;
            btnEnd5.Command = _cmdList.cmdEnd;
            btnEnd10.Command = _cmdList.cmdEnd;
            if (AG_sTagliRipetuti == "2")
                btnSimul5Stop.Command = _cmdList.cmdEnd;

            _cmdList.cmdSetPoint.Executed += new EventHandler(cmdSetPoint_Executed);
            btnSetPoint.Command = _cmdList.cmdSetPoint;

            _cmdList.cmdLaser.Executed += new EventHandler(cmdLaser_Executed);
            btnLaser.Command = _cmdList.cmdLaser;
        }

        /// <summary>
        /// Runs the whole startup sequence in a fixed order. Each stage updates the splash text
        /// and, when AG_bDebug is set, writes a numbered trace step from 1 to 13, so a log shows
        /// the last stage reached. An exception thrown directly here skips all the remaining stages
        /// and is only logged.
        /// </summary>
        private void InitializeTpaComponents()
        {
            try
            {
                // The line is loaded first because both synoptics receive it in their Init calls.
                line.Load();

                SplashScreen.Status = "Initialize IPC Modules ...";
                SplashScreen.Progress = 30;
                
                Debug = AG_bDebug;
                if (AG_bIpc)
                    _moduleIpcComm = new IpcComm(this, 0, this);

                // Reads OffLine from the TPA section with a default of "0". Any other text, such
                // as "1" or "yes", turns offline mode on.
                _offLine = (RalneVo.ClassLibraries.TpaIni.GetIniStringInSection("TPA", "OffLine", "0") != "0");

                // The tick handler is always attached, but the 5-second timer starts only when
                // _albatrosConnection is true.
                tmrNotifyStart.Interval = 5000;
                tmrNotifyStart.Tick += new EventHandler(tmrNotifyStart_Tick);
                if(_albatrosConnection)
                    tmrNotifyStart.Enabled = true;

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                SplashScreen.Status = "Initialize Password Management ...";
                SplashScreen.Progress = 40;
                _pswManager.SendPassword += new TpaPassword.SendPasswordEventHandler(_pswManager_SendPassword);
                // Called once directly with the current level so the initial password level is
                // applied without waiting for the first event.
                _pswManager_SendPassword(_pswManager.CurrentPasswordLevel);

                SplashScreen.Status = "Initialize Languages Management ...";
                SplashScreen.Progress = 50;
                // Language files are loaded before InitWscSynoptic because _langDevices and
                // _langLine are passed to the synoptic Init calls.
                InitLangFiles(_langManager, System.IO.Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirLanguage(), "CncBoard.xmlng")); 
                InitLangFiles(_langLine, System.IO.Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirWsc(), "linemsg.xmlng"));
                InitLangFiles(_langDevices, System.IO.Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirWsc(), "dbconf.xmlng"));
                InitLangFiles(_langList, System.IO.Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirWsc(), "deflist.xmlng"));
                
                SplashScreen.Status = "Initialize Diagnostic and Synoptic ...";
                SplashScreen.Progress = 60;
                // Blocks the UI thread for AG_nRitardoIpc milliseconds before the synoptic is
                // initialised.
                System.Threading.Thread.Sleep(AG_nRitardoIpc);
                InitWscSynoptic();

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 2, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                string testo = "";
                Funzioni.RisorsaStringa(101, AG_sLingua, out testo);
                // Progress stays at 60 for all the panel stages. Only the status text changes,
                // adding a localized label taken from the resource number.
                SplashScreen.Status = "Initialize Diagnostic and Synoptic" + " (" + testo + ") ...";
                SplashScreen.Progress = 60;
                InitForcing();
                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 3, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                testo = "";
                Funzioni.RisorsaStringa(100, AG_sLingua, out testo);
                SplashScreen.Status = "Initialize Diagnostic and Synoptic" + " (" + testo + ") ...";
                SplashScreen.Progress = 60;
                // Any exception from this stage is discarded without a trace entry, unlike the
                // other stages.
                InitMelvaraDiagnostic();
                
                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 4, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                testo = "";
                Funzioni.RisorsaStringa(99, AG_sLingua, out testo);
                SplashScreen.Status = "Initialize Diagnostic and Synoptic" + " (" + testo + ") ...";
                SplashScreen.Progress = 60;
                // Must run after InitWscSynoptic, because it reads the first page of
                // _devicesAndMsg.synPageList.
                InitMelvaraSynoptic();

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 5, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                //Pagina Taglio Manuale
                if (!AG_bPreviewPrima)
                {
                    testo = "";
                    Funzioni.RisorsaStringa(98, AG_sLingua, out testo);
                    SplashScreen.Status = "Initialize Diagnostic and Synoptic" + " (" + testo + ") ...";
                    SplashScreen.Progress = 60;
                    // The editor is created and then added to mainPanel in two steps. InitList
                    // later moves the editor's preview into the list page, so it depends on _edt
                    // existing.
                    InitBeamEditor();
                    InitBeamEditor5();
                }

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 6, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                //Pagina ottimizzatore
                testo = "";
                Funzioni.RisorsaStringa(103, AG_sLingua, out testo);
                SplashScreen.Status = "Initialize Diagnostic and Synoptic" + " (" + testo + ") ...";
                SplashScreen.Progress = 60;
                InitOptimize();

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 7, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                //Pagina Diagnostica tabManutenzione
                if (AG_sManutenAbil == "1")
                {
                    testo = "";
                    Funzioni.RisorsaStringa(281, AG_sLingua, out testo);
                    SplashScreen.Status = "Initialize Diagnostic and Synoptic" + " (" + testo + ") ...";
                    SplashScreen.Progress = 60;
                    InitManutenzione();
                }
                else
                    tabManutenzione.Visible = false;

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 8, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);
                
                // Machine parameters are loaded after the panels are created and before the
                // simulator and list pages are built.
                CaricaParametriMacchina();

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 9, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                //Pagina simulazione digitale 3d
                if (AG_bSimulatore && Program.AG_bChiave3D)
                {
                    testo = "";
                    Funzioni.RisorsaStringa(102, AG_sLingua, out testo);
                    SplashScreen.Status = "Initialize Diagnostic and Synoptic" + " (" + testo + ") ...";
                    SplashScreen.Progress = 60;
                    InitBeamSimul();
                }
                else
                {
                    // Removes the 3D simulation page by position: ribbon item 5 and sub-item 4.
                    // Reordering items in the designer would make these calls remove a different
                    // entry.
                    ribbonControl1.Items.RemoveAt(5);
                    itemContainer1.SubItems.RemoveAt(4);
                }


                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 10, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);

                //Pagina liste
                testo = "";
                Funzioni.RisorsaStringa(97, AG_sLingua, out testo);
                SplashScreen.Status = "Initialize Diagnostic and Synoptic" + " (" + testo + ") ...";
                SplashScreen.Progress = 60;
                InitList();

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 11, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);
                // The main timer starts only after every panel exists and after an extra
                // AG_nRitardoMain wait, so its ticks never see half-built pages.
                Thread.Sleep(AG_nRitardoMain);
                timerMain.Interval = AG_nTimerMain;
                timerMain.Tick += new EventHandler(timerMain_Tick);
                timerMain.Enabled = true;

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 12, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);
                
                this.Text = "BeamBoard";
                if (Program.AG_bBeamBoardStandUp)
                    this.Text = "BeamBoardV";

                // Because this is an else-if, a zero in either key selects the first branch even
                // when AG_nChiave is 2. Key values other than 0 and 2 leave the designer's enabled
                // states unchanged.
                if (Program.AG_nChiave == 0 || Program.AG_nChiaveStandUp == 0)
                {
                    // The optimizer is enabled, but saving an optimization stays off unless
                    // AG_bChiaveOptim is set.
                    this.tabOptim.Enabled = true;
                    this.btnOptim.Enabled = true;
                    if (!Program.AG_bChiaveOptim)
                        this.btnSalvaOttim.Enabled = false;                        
                }
                else if (Program.AG_nChiave == 2)
                {
                    testo = "";
                    Funzioni.RisorsaStringa(285, AG_sLingua, out testo);

                    // With key 2, the title gets the localized suffix from resource 285, and
                    // opening and saving lists are disabled.
                    this.Text = "BeamBoard" + " (" + testo + ")";

                    if (Program.AG_bBeamBoardStandUp)
                        this.Text = "BeamBoardV" + " (" + testo + ")" ;

                    this.btnOpenList.Enabled = false;
                    this.btnSaveList.Enabled = false;
                    this.btnSaveListAs.Enabled = false;
                }


                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 13, 0, "InitializeTpaComponents", "", "", 1, AG_sLingua, false);
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace with level 0 and does not rethrow, so startup
                // continues with whatever was built before the failure.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitializeTpaComponents-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,  AG_sLingua, false);
            }
        }

        /// <summary>
        /// Hosts the 3D simulator in the left panel of splitSimulator. Both start hidden and are
        /// shown later by other code.
        /// </summary>
        private void InitBeamSimul()
        {
            _simul = new SimulatorCtrl();
            _simul.BeamMainForm1 = this;
            // The settings are passed by ref, so _simulSett receives whatever LoadSimulSettings
            // writes into it.
            _simul.LoadSimulSettings(ref _simulSett);            
            _simul.Dock = DockStyle.Fill;
            _simul.Visible = false;
            splitSimulator.Panel1.Controls.Add(_simul);

            splitSimulator.Visible = false;
            // The splitter position comes from AG_nSplitterSimul3D rather than from a proportion
            // of the form.
            splitSimulator.SplitterDistance = AG_nSplitterSimul3D;
            mainPanel.Controls.Add(splitSimulator);
        }

        /// <summary>
        /// Creates the editor hidden and docked but does not parent it. InitBeamEditor5 adds it to
        /// mainPanel.
        /// </summary>
        private void InitBeamEditor()
        {
            try
            {
                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitBeamEditor", "", "", 1, AG_sLingua, false);

                _edt = new Editor(this);                 

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 2, 0, "InitBeamEditor", "", "", 1, AG_sLingua, false);
                _edt.Dock = DockStyle.Fill;
                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 3, 0, "InitBeamEditor", "", "", 1, AG_sLingua, false);
                _edt.Visible = false;

                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 4, 0, "InitBeamEditor", "", "", 1, AG_sLingua, false);
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitBeamEditor-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,  AG_sLingua, false);
            }
        }

        /// <summary>
        /// Only parents _edt in mainPanel, so it must run after InitBeamEditor.
        /// </summary>
        private void InitBeamEditor5()
        {
            try
            {
                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitBeamEditor5", "", "", 1, AG_sLingua, false);
                
                mainPanel.Controls.Add(_edt);
                
                if (AG_bDebug)
                    Funzioni.ScriveDebug("BeamMainForm", 2, 0, "InitBeamEditor5", "", "", 1, AG_sLingua, false);
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitBeamEditor5-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0,  AG_sLingua, false);
            }
        }

        /// <summary>
        /// Creates the optimizer hidden, gives it a back-reference to this form and parents it in
        /// mainPanel.
        /// </summary>
        private void InitOptimize()
        {
            try
            {
                _optimize = new Optimize();
                _optimize.Dock = DockStyle.Fill;
                _optimize.Visible = false;
                _optimize.BeamMainForm1 = this;
                mainPanel.Controls.Add(_optimize);
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitOptimize-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Creates the forcing panel hidden. Only the direct children of its inner panel get the
        /// bold message-bar font, and nested controls keep their own font.
        /// </summary>
        private void InitForcing()
        {
            try
            {
                _Forzature = new Forzature();
                for (int i = 0; i < _Forzature.panel.Controls.Count; i++)
                    _Forzature.panel.Controls[i].Font = AG_fontBarraMessaggiBold;

                _Forzature.Dock = DockStyle.Fill;
                _Forzature.Visible = false;
                _Forzature.BeamMainForm1 = this;
                mainPanel.Controls.Add(_Forzature);
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitForcing-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Follows the same pattern as InitForcing: bold font on direct children, hidden,
        /// back-reference, then parented in mainPanel.
        /// </summary>
        private void InitManutenzione()
        {
            try
            {
                _Manutenzione = new Manutenzione();
                for (int i = 0; i < _Manutenzione.panel.Controls.Count; i++)
                    _Manutenzione.panel.Controls[i].Font = AG_fontBarraMessaggiBold;

                _Manutenzione.Dock = DockStyle.Fill;
                _Manutenzione.Visible = false;
                _Manutenzione.BeamMainForm1 = this;
                mainPanel.Controls.Add(_Manutenzione);
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitManutenzione-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Sets up the main device and message synoptic only when Program.AG_bInitCnc is set.
        /// Otherwise the synoptic is left unconfigured.
        /// </summary>
        private void InitWscSynoptic()
        {
            try
            {
                if (Program.AG_bInitCnc)
                {
                    Font f = new Font("Microsoft Sans Serif", 20f);

                    // Routes system-error text to SettaErrSys, which updates the status strip
                    // added to the same container below.
                    SetSystemErrorTextDelegate = new SetSystemErrorTextDel(SettaErrSys);

                    _devicesAndMsg.Dock = DockStyle.Fill;
                    _devicesAndMsg.debug = false;
                    _devicesAndMsg.AxisFont = f;
                    _devicesAndMsg.DigitalAxisFont = true;
                    _devicesAndMsg.AssiInManuale = false;

                   // A null panel is passed by ref for the main synoptic. The manual-cut synoptic
                   // instead receives a page panel taken from this one.
                   Panel p = null;
                                        
                   if (AG_bDebug)
                       Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitWscSynoptic", "", "", 1, AG_sLingua, false);

                   _devicesAndMsg.Init(line, _langDevices, _langLine, _pswManager.CurrentPasswordLevel, ref p, this);

                   if (AG_bDebug)
                       Funzioni.ScriveDebug("BeamMainForm", 2, 0, "InitWscSynoptic", "", "", 1, AG_sLingua, false);

                    _devicesAndMsg.SaveDevicesInList = false;                    

                    // The handlers are attached after Init, so they receive only events raised
                    // after initialization.
                    _devicesAndMsg.updateErrorsNo += new updateErrorsNo_eventHandler(synoptic_updateErrorsNo);
                    _devicesAndMsg.EventClearAllMessage += new ClearAllMessage_eventHandler(synoptic_EventClearAllMessage);
                    _devicesAndMsg.EventClearAllErrCycle += new ClearAllErrCycle_eventHandler(synoptic_EventClearAllErrCycle);
                    _devicesAndMsg.EventClearAllError += new ClearAllError_eventHandler(synoptic_EventClearAllError);

                    panelDockContainer1.Controls.Add(_devicesAndMsg);
                    // The status strip is added after the synoptic into the same dock container.
                    panelDockContainer1.Controls.Add(statusStrip1);                    
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitWscSynoptic-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// A nonzero errNum shows the text on a red background. Zero clears the label and restores
        /// the normal color, ignoring the text, so ("x", 0) leaves the label empty.
        /// </summary>
        private void SettaErrSys(string text, int errNum)
        {
            if (errNum != 0)
            {
                toolStripStatusLabel1.Text = text;
                toolStripStatusLabel1.BackColor = ColorTranslator.FromHtml("#FF6767");
            }
            else
            {
                toolStripStatusLabel1.Text = string.Empty;
                toolStripStatusLabel1.BackColor = SystemColors.ControlLight;
            }
        }

        /// <summary>
        /// Builds a second synoptic for manual cutting that is tied to the main one through
        /// SynopticOriginale. It differs from the main one by setting AssiInManuale to true.
        /// </summary>
        private void InitMelvaraSynoptic()
        {
            try
            {
                if (Program.AG_bInitCnc)
                {
                    _devicesAndMsgTaglioManuale = new Synoptic5();
                    Font f = new Font("Microsoft Sans Serif", 20f);

                    // Needs InitWscSynoptic to have filled synPageList. If the list is empty, the
                    // exception is logged and this panel is never added.
                    SynopticPage sp = (SynopticPage)_devicesAndMsg.synPageList[0];
                    _devicesAndMsgTaglioManuale.SynopticOriginale = _devicesAndMsg;

                    _devicesAndMsgTaglioManuale.Visible = false;

                    _devicesAndMsgTaglioManuale.Dock = DockStyle.Fill;
                    _devicesAndMsgTaglioManuale.debug = false;
                    _devicesAndMsgTaglioManuale.AxisFont = f;
                    _devicesAndMsgTaglioManuale.DigitalAxisFont = true;
                    _devicesAndMsgTaglioManuale.AssiInManuale = true;

                    if (AG_bDebug)
                        Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitMelvaraSynoptic", "", "", 1, AG_sLingua, false);

                    // The first page's panel is passed by ref, so this synoptic works on the same
                    // panel object as the main synoptic's first page.
                    _devicesAndMsgTaglioManuale.Init(line, _langDevices, _langLine, _pswManager.CurrentPasswordLevel, ref sp.panel, this);

                    if (AG_bDebug)
                        Funzioni.ScriveDebug("BeamMainForm", 2, 0, "InitMelvaraSynoptic", "", "", 1, AG_sLingua, false);

                    _devicesAndMsgTaglioManuale.SaveDevicesInList = false;

                    mainPanel.Controls.Add(_devicesAndMsgTaglioManuale);
                }
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitMelvaraSynoptic-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Creates the diagnostic panel hidden in mainPanel. Any failure is swallowed with no trace
        /// entry.
        /// </summary>
        private void InitMelvaraDiagnostic()
        {
            try
            {
                _melvaraDiagn = new MelvaraDiagnostic();
                _melvaraDiagn.Dock = DockStyle.Fill;
                _melvaraDiagn.Visible = false;
                mainPanel.Controls.Add(_melvaraDiagn);
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Builds the list page. The list manager goes on the left of splitListe, and the editor's
        /// preview and simulation label are moved to the right so the selected list can be
        /// previewed.
        /// </summary>
        private void InitList()
        {
            try
            {
                // The list language is assigned to both language properties and to ColumnData
                // before any list control is created.
                ProgList.ListLanguage = _langList;
                ProgList.CncBoardLanguage = _langList;
                ColumnData.ListLanguage = _langList;

                EnableEditButtons(false);
                
                // A separate try lets a bad column configuration show a message box while the rest
                // of the list page is still built.
                try
                {
                    RalneVo.ProgList.v2.ColumnData.LoadXmlConfigurationFile(System.IO.Path.Combine(RalneVo.ClassLibraries.TpaIni.GetDirWsc(), "deflist.xml"));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                _listsManager = new ListsManager();
                _listsManager.Dock = DockStyle.Fill;
                _listsManager.Visible = false;

                // Integer division is applied before doubling, so a form 1000 pixels wide gives
                // 333 * 2 = 666.
                splitListe.SplitterDistance = (this.Width/3)*2;
                splitListe.Panel1.Controls.Add(_listsManager);

                // Each control is removed from the editor before being added to Panel2, moving it
                // from one parent to the other.
                _edt.Controls.Remove(_edt.lblSimulazione);
                _edt.Controls.Remove(_edt.prev);
                splitListe.Panel2.Controls.Add(_edt.prev);
                splitListe.Panel2.Controls.Add(_edt.lblSimulazione);
                _edt.lblSimulazione.Visible = false;
                _edt.lblSimulOper.Visible = false;
                _edt.lblSimulPezzo.Visible = false;
                _edt.lblSimulPannelli.Visible = false;
                _edt.lblSimulDim.Visible = false;
                _edt.lblSimulazione.Left = 0;
                _edt.prev._Simulazione = false;
                _edt.prev.Top = 0;
                _edt.prev.Left = 0;
                // The preview is sized to Panel2's size at this moment only.
                _edt.prev.Width = splitListe.Panel2.Width;
                _edt.prev.Height = splitListe.Panel2.Height;
                _edt.AG_bPaginaListe = true;
                _edt.prev._edt = _edt;
                double w, h, e;
                // TryParse leaves 0 for unparseable text, so the frame dimensions are set only
                // when width and length are both positive.
                double.TryParse(AG_sLarghezzaPannello, out w);
                double.TryParse(AG_sLunghezzaPannello, out h);
                double.TryParse(AG_sSpessorePannello, out e);
                if (w > 0 && h > 0)
                {
                    bool bPrimoTaglioFestoMax = false;
                    if (w < Convert.ToDouble(AG_sDistanzaMinimaPinze))
                        bPrimoTaglioFestoMax = true;                                       

                    bool bTaglioDoppio = false;
                    // A double cut is used when AG_sTagliRipetuti is "1" or when the panel is
                    // narrower than the minimum clamp distance.
                    if ((AG_sTagliRipetuti == "1") | bPrimoTaglioFestoMax)
                        bTaglioDoppio = true;                  


                    _edt.prev.SetRifiliLama(AG_sRifiloPretaglio, AG_sRifiloLongitudinale, AG_sRifiloTrasversale, AG_sRifiloZeta, AG_sSpessoreLama, 
                        AG_sSolcoLarghezza, AG_sSolcoProf, AG_sSolcoCorrez,AG_sFinestraCorrez);
                    _edt.prev.SetFrameDimensions(w, h, e, bTaglioDoppio, pinze);
                }
                // Starts the editor with an empty list of MxRecord entries.
                _edt.mx = new List<MxRecord>();
                
                mainPanel.Controls.Add(splitListe);

                // The open dialog shows only .xmlst files from the configured list directory.
                openList.Filter = "List file (*.xmlst)|*.xmlst";
                openList.InitialDirectory = RalneVo.ClassLibraries.TpaIni.GetDirList();
            }
            catch (Exception ex)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "InitList-" + ex.Message.ToString() + ex.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Applies a fixed color scheme for the normal, level 2, execution, selection and list-row
        /// states, then repaints.
        /// </summary>
        private void LoadColorsAndFont(ListUserCtrl lf)
        {
            lf.programList.BkColor = Color.White;
            lf.programList.BkColorExecution = Color.Red;
            lf.programList.BkColorLevel2 = Color.LightBlue;
            lf.programList.BkColorSelection = Color.Blue;
            lf.programList.BkColorListRow = Color.Gray;
            lf.programList.TextColor = Color.Black;
            lf.programList.TextColorLevel2 = Color.Black;
            lf.programList.TextColorExecution = Color.White;
            lf.programList.TextColorSelection = Color.White;
            lf.programList.TextColorListRow = Color.Yellow;

            
            lf.Refresh();
        }

        /// <summary>
        /// Creates a new unsaved list. It refuses while the first list is executing, offers to save
        /// a modified active list, and allows only one new list at a time by closing the previous
        /// new one.
        /// </summary>
        private void NewExeList()
        {
            DialogResult res;
            string sTesto, sCaption;

            bool bListaInEsecuzione = false;
            // Only the list at index 0 is checked for ListInStart. A running list blocks creation
            // silently, with no message.
            if (_listsManager != null && _listsManager.GetListByIndex(0) != null && _listsManager.GetListByIndex(0).programList != null && _listsManager.GetListByIndex(0).programList.ListInStart)
                bListaInEsecuzione = true;

            if (bListaInEsecuzione)
                return;



            ListUserCtrl actualListUser = _listsManager.GetActiveList();

            if (actualListUser != null && actualListUser.programList != null && actualListUser.AG_bModificaLister)
            {
                //Richiesta di salvataggio lista corrente finale
                Funzioni.RisorsaStringa(341, AG_sLingua, out sTesto);
                string sListName = actualListUser.FileName;
                // An unnamed list gets a name derived from the window title. For "BeamBoard:
                // PANEL.xml_3", the text after ": " is "PANEL.xml_3", the part before "_" is
                // "PANEL.xml", ".XML" is removed case-insensitively, and the result is
                // "PANEL.Xmlst".
                if(sListName == "")
                {
                    string sNome = this.Text;

                    int posizione = sNome.ToUpperInvariant().IndexOf(": ");
                    if (posizione >= 0)
                    {
                        if (sNome.Length > posizione + 2)
                            sNome = sNome.Substring(posizione + 2);
                    }

                    // If the title has no "_", sListName stays empty and that empty name is passed
                    // to SaveListAs5.
                    posizione = sNome.ToUpperInvariant().IndexOf("_");
                    if (posizione >= 0)
                    {
                        sNome = sNome.Substring(0, posizione);

                        posizione = sNome.ToUpperInvariant().IndexOf(".XML");
                        if (posizione >= 0)
                            sNome = sNome.Substring(0, posizione);

                        sNome = sNome + ".Xmlst";

                        sListName = sNome;
                    }                    
                }
                
                // The default button is No, so pressing Enter skips saving.
                res = MessageBox.Show(this, sTesto, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.Yes)
                {
                    // If saving fails, the new list is not created and the modified list stays
                    // open.
                    if (!actualListUser.SaveListAs5(sListName))
                        return;
                }
            }

            // More than one outstanding new list is refused with a stop message.
            if (_newDocuments > 1)
            {
                Funzioni.RisorsaStringa(244, AG_sLingua, out sCaption);
                MessageBox.Show(sCaption, "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }


            // With exactly one new list, the active list is closed without a prompt and the
            // counter drops, so the new list replaces it.
            if (_newDocuments == 1)
            {
                if (actualListUser != null)
                    _listsManager.CloseList(actualListUser, true);

                if (_newDocuments > 0) 
                    _newDocuments--;
            }            

            // List buttons are re-enabled when no list is open, for example after the close above.
            if (OpenedLists == 0)
                enableListButtons(true);
            
            ListUserCtrl listUser = new ListUserCtrl(_moduleIpcComm,
                                                     _langManager, this, 0, this);
            //Mostra Titolo
            listUser.Text = "New List " + _newDocuments.ToString();
            _listsManager.BeamMainForm1 = this;
            listUser.BeamMainForm1 = this;
            LoadColorsAndFont(listUser);
            _newDocuments++;

            _listsManager.AddList(listUser);

            listUser.ResizeList();

            // Manual-cut state, the execution row and the editor panels are reset, so nothing from
            // the previous list carries over. AG_nRigaPannelloTagliMan is zeroed before
            // RigaMatriceEsecuzione runs.
            ResetCutsMan();
            AG_nRigaPannelloTagliMan = 0;
            RigaMatriceEsecuzione();
            _edt.ResetPannelloTagli();
            _edt.ResetPannello();
        }
    }
}
