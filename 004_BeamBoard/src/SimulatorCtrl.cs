/*
 * Wraps the Simulator component from RalneVo.SelveZo in a WinForms control and gives the rest of
 * the application a command surface for it. Most operations either call a Simulator method
 * directly or build a text command of fields separated by ';', '#' and ',' and send it through
 * CmdFromGpl to Simulator.CmdFromGPL. CmdUp and CmdFront switch the 3D view and then redraw every
 * stack entry whose AG_bPrelevato is false. They do this by removing and re-adding each piece.
 * Owners must set BeamMainForm1: several methods skip work when it is null, and LoadSimulSettings
 * copies the debug flag from it. Failure message boxes appear only while AG_bStampaDebug is true;
 * otherwise failures are silent.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using RalneVo.SelveZo;

namespace BeamBoard
{
    /// <summary>
    /// Control allowing 3D Simulator VC++ component to be managable from a .NET application
    /// </summary>
    public partial class SimulatorCtrl : Control
    {
        #region Members

        /// <summary>
        /// Simulator instance that every command in this control goes through; event handlers are
        /// attached to it in the constructor right after InitializeComponent.
        /// </summary>
        Simulator Simul3D;
        /// <summary>
        /// Snapshot of the simulator's settings taken at construction; it stays null if the
        /// component did not report LoadingState.Loaded.
        /// </summary>
        RalneVo.WSC.v2.Simul3D_Settings _settings;

        //riferimento alla Main Form
        public FunzioniGlobali		Funzioni;
        /// <summary>
        /// Main form reference set by the owner; CmdSetSpeed, CmdUp, CmdFront and LoadSimulSettings
        /// do nothing main-form related while it is null.
        /// </summary>
        public BeamMainForm			BeamMainForm1;
        public Int32                AG_nRigaSimulazione;
        public Int32                AG_nRigaSimulazionePrecedente;
        /// <summary>
        /// Stack entries cast to stCatastePos and redrawn by CmdUp and CmdFront; X is placed using
        /// AG_nCatasta, AG_nFile and AG_nFila.
        /// </summary>
        public ArrayList            AG_aCatastaStrisce;
        /// <summary>
        /// Second list of stCatastePos entries redrawn by CmdUp and CmdFront; X is placed using
        /// only AG_nFila.
        /// </summary>
        public ArrayList            AG_aCatastaElementi;
        public ArrayList            AG_aElementi;
        public ArrayList            AG_aElementiCarico;
        public ArrayList            aPezziPrelevati;
        public ArrayList            aPezziScaricati;
        public ArrayList            aPezziEliminati;
        public ArrayList            aPezziPrelevatiCutsMan;
        public ArrayList            aPezziScaricatiCutsMan;
        public ArrayList            aPezziEliminatiCutsMan;
        public ArrayList            aPezziScaricatiParzialiCutsMan;
        /// <summary>
        /// While true, CmdUp() and CmdFront() return at once; their catch blocks reset it to false.
        /// </summary>
        public Boolean              AG_bSimul3D;
        /// <summary>
        /// Gates every failure MessageBox in the Cmd methods; LoadSimulSettings overwrites it with
        /// the main form's AG_bDebug.
        /// </summary>
        public bool                 AG_bStampaDebug = false;
        
        /// <summary>
        /// Multiplied by AG_nRipetizioniPezzo to give the thickness field sent by CmdUp and
        /// CmdFront, e.g. 18.0 * 3 = 54.
        /// </summary>
        private Double              AG_dCaricoSpessore;
        private Int32               AG_nRipetizioniPezzo;
        private Boolean             AG_bPannelloEspulso;
    	#endregion Members
   
        /// <summary>
        /// This constructor must be declared for each of your classes inheriting from Control.
        /// It allows the form designer to use late bound loading in order to create instances of your class.
        /// </summary>
        public SimulatorCtrl()
        {
            // Create simulator control interface
            InitializeComponent();
            // Funzioni is created before the loading check, so it is non-null even when the
            // constructor returns early.
            Funzioni = new FunzioniGlobali();
            // Initialise event handlers
            Simul3D.onMachineStateChange += new Simulator.OnMachineStateChangeHandler(Simul3D_onMachineStateChange);
            // Handlers are subscribed before the loading check, so they stay attached even if
            // loading failed.
            Simul3D.VisibleChanged += new EventHandler(Simul3D_VisibleChanged);

            // Check loading status
            if (Simul3D.LoadingStatus != Simulator.LoadingState.Loaded)
            {
                // Software not properly loaded; abort
                DevComponents.DotNetBar.MessageBoxEx.Show("SelveZo component not loaded: " + Simul3D.LoadingStatus.ToString(),
                    "BeamBoard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here skips the settings snapshot, leaving _settings null for this
                // instance.
                return;
            }
            // Copies each configurable simulator property into _settings; the same twelve
            // properties are read by LoadSimulSettings and written back by SaveSimulSetting.
            _settings = new RalneVo.WSC.v2.Simul3D_Settings();
            _settings.TimerManagementEnabled = Simul3D.TimerManagementEnabled;
            _settings.ToolsLoadingManagementEnabled = Simul3D.ToolsLoadingManagementEnabled;
            _settings.SpeedManagementEnabled = Simul3D.SpeedManagementEnabled;
            _settings.TimerPeriod = Simul3D.TimerPeriod;
            _settings.FrameRate = Simul3D.FrameRate;
            _settings.AALevel = Simul3D.AALevel;
            _settings.BufferType = Simul3D.BufferType;
            _settings.ToolOrthoTolerance = Simul3D.ToolOrthoTolerance;
            _settings.Precision = Simul3D.Precision;
            _settings.CollisionsManagementEnabled = Simul3D.CollisionsManagementEnabled;
            _settings.CollisionsHighlightManagementEnabled = Simul3D.CollisionsHighlightManagementEnabled;
            _settings.CollisionsColor = Simul3D.CollisionsColor;

        }

        #region Internal interface

        /// <summary>
        /// Read-through to Simul3D.Status on each access; nothing is cached.
        /// </summary>
        internal int State { get { return Simul3D.Status; } }

        /// <summary>
        /// Read-through to the simulator's current speed value.
        /// </summary>
        internal int SpeedSimulation { get { return Simul3D.Speed; } }

        /// <summary>
        /// Read-through to the simulator's current resolution; CmdResolution is the setter path.
        /// </summary>
        internal int Resolution { get { return Simul3D.Resolution; } }


        /// <summary>
        /// Replaces the caller's variable with a new Simul3D_Settings object filled from the live
        /// simulator, so whatever instance the caller passed in is discarded.
        /// </summary>
        internal void LoadSimulSettings(ref RalneVo.WSC.v2.Simul3D_Settings _simulSett)
        {
            _simulSett = new RalneVo.WSC.v2.Simul3D_Settings();
            // Side effect: when the main form is known, this also links Funzioni to it and
            // refreshes the debug flag, so calling this method changes whether later failures show
            // message boxes.
            if (BeamMainForm1 != null)
            {
                Funzioni.frmMain1 = BeamMainForm1;
                AG_bStampaDebug = BeamMainForm1.AG_bDebug;
            }
            // Values come straight from Simul3D rather than from the _settings snapshot, so later
            // changes made through SaveSimulSetting are reflected.
            _simulSett.TimerManagementEnabled = Simul3D.TimerManagementEnabled;
            _simulSett.ToolsLoadingManagementEnabled = Simul3D.ToolsLoadingManagementEnabled;
            _simulSett.SpeedManagementEnabled = Simul3D.SpeedManagementEnabled;
            _simulSett.TimerPeriod = Simul3D.TimerPeriod;
            _simulSett.FrameRate = Simul3D.FrameRate;
            _simulSett.AALevel = Simul3D.AALevel;
            _simulSett.BufferType = Simul3D.BufferType;
            _simulSett.ToolOrthoTolerance = Simul3D.ToolOrthoTolerance;
            _simulSett.Precision = Simul3D.Precision;
            _simulSett.CollisionsManagementEnabled = Simul3D.CollisionsManagementEnabled;
            _simulSett.CollisionsHighlightManagementEnabled = Simul3D.CollisionsHighlightManagementEnabled;
            _simulSett.CollisionsColor = Simul3D.CollisionsColor;

        }

        /// <summary>
        /// Writes all twelve settings to the simulator, then asks it to persist them; the result of
        /// SaveSettings is returned.
        /// </summary>
        internal bool SaveSimulSetting(RalneVo.WSC.v2.Simul3D_Settings _simulSett)
        {
            // Any exception, including a null _simulSett dereference or a property setter
            // throwing, makes the method return false; properties assigned before the throw keep
            // their new values.
            try
            {
                Simul3D.TimerManagementEnabled = _simulSett.TimerManagementEnabled;
                Simul3D.ToolsLoadingManagementEnabled = _simulSett.ToolsLoadingManagementEnabled;
                Simul3D.SpeedManagementEnabled = _simulSett.SpeedManagementEnabled;
                Simul3D.TimerPeriod = _simulSett.TimerPeriod;
                Simul3D.FrameRate = _simulSett.FrameRate;
                Simul3D.AALevel = _simulSett.AALevel;
                Simul3D.BufferType = _simulSett.BufferType;
                Simul3D.ToolOrthoTolerance = _simulSett.ToolOrthoTolerance;
                Simul3D.Precision = _simulSett.Precision;
                Simul3D.CollisionsManagementEnabled = _simulSett.CollisionsManagementEnabled;
                Simul3D.CollisionsHighlightManagementEnabled = _simulSett.CollisionsHighlightManagementEnabled;
                Simul3D.CollisionsColor = _simulSett.CollisionsColor;

                // Only this call's result is reported; individual property assignments have no
                // success check.
                return Simul3D.SaveSettings();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Simul3D.Start() is the left operand of &amp;&amp;, so it always runs; the debug flag
        /// only decides whether a failure is shown.
        /// </summary>
        internal void CmdStart()
        {
            // Start simulation
            if (!Simul3D.Start() && AG_bStampaDebug == true )
                MessageBox.Show("Start request failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Same pattern as CmdStart: the Stop request is always sent, and the message box depends
        /// on AG_bStampaDebug.
        /// </summary>
        internal void CmdStop()
        {
            // Stop simulation
            if (!Simul3D.Stop() && AG_bStampaDebug == true )
                MessageBox.Show("Stop request failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Same pattern: End is always requested, and failure is reported only in debug mode.
        /// </summary>
        internal void CmdEnd()
        {
            // End simulation
            if (!Simul3D.End() && AG_bStampaDebug == true )
                MessageBox.Show("End request failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Requests an outfit update from the simulator; failure is only visible when debugging.
        /// </summary>
        internal void CmdLoadTools()
        {
            // Load tools
            if (!Simul3D.UpdateOutfit() && AG_bStampaDebug == true )
                MessageBox.Show("Outfit update request failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Requests a collision update; the result is discarded apart from the optional debug
        /// message.
        /// </summary>
        internal void CmdLoadCollisions()
        {
            // Load collisions
            if (!Simul3D.UpdateCollisions() && AG_bStampaDebug == true )
                MessageBox.Show("Collisions update request failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Unlike the other Cmd methods, this one returns the outcome, so callers can react to a
        /// rejected resolution even when no message is shown.
        /// </summary>
        internal bool CmdResolution(int resolution)
        {
            if (!Simul3D.SetResolution(resolution))
            {
                if (AG_bStampaDebug == true)
                    MessageBox.Show("Set LOW Resolution request failed", "BeamBoard",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// When BeamMainForm1 is null, SetSpeed is never called, so speed changes are silently
        /// dropped until the owner assigns the main form.
        /// </summary>
        internal void CmdSetSpeed(int speed)
        {
            // Set speed
            if(BeamMainForm1 != null )
                if (!Simul3D.SetSpeed(speed) && AG_bStampaDebug == true )
                    MessageBox.Show("Set 1x speed request failed", "BeamBoard",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Switches to the view built from the main form's Up angles with zero translation, then
        /// redraws the remaining stack pieces.
        /// </summary>
        internal void CmdUp()
        {
            // Exceptions anywhere in the view change or redraw are logged through
            // Funzioni.ScriveDebug instead of propagating.
            try
            {
                // Returns early when the main form's editor is in 2D simulation or when
                // AG_bSimul3D is set.
                if ((BeamMainForm1 != null && BeamMainForm1._edt.AG_bSimul2D) || AG_bSimul3D == true)
                    return;

                if (BeamMainForm1 != null)
                {
                    // Rotation comes from the main form's three Up angles; the last three
                    // arguments, translation, are zero.
                    if (!Simul3D.ChangeView_RotationMatrix(BeamMainForm1.AG_nAngoloUp, BeamMainForm1.AG_nAngoloUpY, BeamMainForm1.AG_nAngoloUpZ, 0, 0, 0))
                    {
                        if (AG_bStampaDebug == true)
                            MessageBox.Show("Change view to Up view failed", "BeamBoard",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The redraw runs only after a successful view change, and only for
                        // non-null, non-empty lists.
                        if (AG_aCatastaStrisce != null && AG_aCatastaStrisce.Count > 0)
                        {
                            // Walks from the last entry to the first, so pieces are re-sent in
                            // reverse list order.
                            for (int i = AG_aCatastaStrisce.Count - 1; i >= 0; i--)
                            {
                                stCatastePos stPos = (stCatastePos)AG_aCatastaStrisce[i];
                                // Entries with AG_bPrelevato set are left untouched in the
                                // simulator.
                                if(!stPos.AG_bPrelevato )
                                {
                                    // The piece is removed by name before being re-added under the
                                    // same name, with a RitardoMs pause after the removal and
                                    // another after the addition.
                                    RemovePiece(stPos.AG_sPezzo);

                                    BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);
                                    // Orientation choice: when AG_dAlt is smaller, AG_dAlt goes in
                                    // the length field and AG_dLung in the height field; otherwise
                                    // they are swapped, so the smaller dimension always goes in
                                    // the length field.
                                    if (stPos.AG_dAlt < stPos.AG_dLung)
                                    {
                                        // X offset for this list is AG_dQuotaX + (AG_nCatasta - 1)
                                        // * AG_nFile * AG_dAlt + AG_nFila * AG_dAlt; for example
                                        // 100 + (2-1)*3*50 + 1*50 = 300. Y is AG_dQuotaY minus
                                        // AG_dLung.
                                        AddPiece("Telaio.pezzo",
                                        BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1",
                                         stPos.AG_sPezzo,
                                         "0",
                                         stPos.AG_dAlt.ToString(),
                                         stPos.AG_dLung.ToString(),
                                         (AG_dCaricoSpessore * AG_nRipetizioniPezzo).ToString(),
                                         "1",
                                         ((stPos.AG_dQuotaX + (stPos.AG_nCatasta - 1) * stPos.AG_nFile * stPos.AG_dAlt + stPos.AG_nFila * stPos.AG_dAlt)).ToString(),
                                         (stPos.AG_dQuotaY - stPos.AG_dLung).ToString(),
                                         stPos.AG_dQuotaZ.ToString());
                                    }
                                    else
                                    {
                                        // Swapped branch: X becomes AG_dQuotaX - AG_dLung and Y
                                        // becomes AG_dQuotaY - AG_dAlt, and AG_nCatasta, AG_nFile
                                        // and AG_nFila are not used.
                                        AddPiece("Telaio.pezzo",
                                        BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1",
                                         stPos.AG_sPezzo,
                                         "0",
                                         stPos.AG_dLung.ToString(),
                                         stPos.AG_dAlt.ToString(),
                                         (AG_dCaricoSpessore * AG_nRipetizioniPezzo).ToString(),
                                         "1",
                                         (stPos.AG_dQuotaX - stPos.AG_dLung).ToString(),
                                         (stPos.AG_dQuotaY - stPos.AG_dAlt).ToString(),
                                         stPos.AG_dQuotaZ.ToString());
                                    }
                                    BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);
                                }
                            }
                        }
                        // Second list, same remove-then-add sequence, but X is offset only by the
                        // AG_nFila position.
                        if (AG_aCatastaElementi != null && AG_aCatastaElementi.Count > 0)
                        {
                            for (int i = AG_aCatastaElementi.Count - 1; i >= 0; i--)
                            {
                                stCatastePos stPos = (stCatastePos)AG_aCatastaElementi[i];
                                if(!stPos.AG_bPrelevato )
                                {
                                    RemovePiece(stPos.AG_sPezzo);
                                    BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);

                                    // Same orientation rule as above: the smaller of AG_dAlt and
                                    // AG_dLung is sent as the length field.
                                    if (stPos.AG_dAlt < stPos.AG_dLung)
                                    {
                                        // X is AG_dQuotaX - AG_nFila * AG_dAlt; for example 1000 -
                                        // 2*200 = 600. Y is AG_dQuotaY - AG_dLung.
                                        AddPiece("Telaio.pezzo",
                                        BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1",
                                         stPos.AG_sPezzo,
                                         "0",
                                         stPos.AG_dAlt.ToString(),
                                         stPos.AG_dLung.ToString(),
                                         (AG_dCaricoSpessore * AG_nRipetizioniPezzo).ToString(),
                                         "1",
                                         (stPos.AG_dQuotaX - stPos.AG_nFila * stPos.AG_dAlt).ToString(),
                                         (stPos.AG_dQuotaY - stPos.AG_dLung).ToString(),
                                         stPos.AG_dQuotaZ.ToString());
                                    }
                                    else
                                    {
                                        // Swapped branch: AG_dLung replaces AG_dAlt in the X step,
                                        // e.g. 1000 - 2*300 = 400, and Y uses AG_dAlt.
                                        AddPiece("Telaio.pezzo",
                                        BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1",
                                         stPos.AG_sPezzo,
                                         "0",
                                         stPos.AG_dLung.ToString(),
                                         stPos.AG_dAlt.ToString(),
                                         (AG_dCaricoSpessore * AG_nRipetizioniPezzo).ToString(),
                                         "1",
                                         (stPos.AG_dQuotaX - stPos.AG_nFila * stPos.AG_dLung).ToString(),
                                         (stPos.AG_dQuotaY - stPos.AG_dAlt).ToString(),
                                         stPos.AG_dQuotaZ.ToString());
                                    }

                                    BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);
                                }
                            }
                        }  
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing the flag means a later CmdUp or CmdFront call no longer takes the early
                // return on AG_bSimul3D.
                AG_bSimul3D = false;
                // Logs the exception message followed by its stack trace; the labelled arguments
                // give the method name and level 1, with empty order and job fields.
                Funzioni.ScriveDebug(
                //sMetodo
				        "CmdUp" ,
				        //nLivello
				        1,
				        //nOltre
                        0,
                        //sMessaggio
				        ex.Message.ToString() + ex.StackTrace.ToString(),
				        //sOrdine
				        "",
				        //sCommessa
				        "",
				        //nPosizioneMezza
				        0,
				        //strLingua
				        BeamMainForm1.AG_sLingua,
				        false);
            }
        }

        /// <summary>
        /// Overload that skips the stack redraw and the guards: it rotates only about the first
        /// axis and translates only along Y by the given amount.
        /// </summary>
        internal void CmdUp(int nAngoloPosizione, double dQuotaYPosizione)
        {
            // View up
            if (!Simul3D.ChangeView_RotationMatrix(nAngoloPosizione, 0, 0, 0, dQuotaYPosizione, 0) && AG_bStampaDebug == true )
                MessageBox.Show("Change view to Up view failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Fixed view through ChangeView rather than the rotation-matrix call; it has no main-form
        /// dependency.
        /// </summary>
        internal void CmdDown()
        {
            // View down
            if (!Simul3D.ChangeView(-90, 0, 0, 0, 0, 0) && AG_bStampaDebug == true )
                MessageBox.Show("Change view to Down view failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Same flow as CmdUp() but uses the main form's AG_nAngoloPosizione angles and
        /// AG_dQuotaYPosizione as the Y translation.
        /// </summary>
        internal void CmdFront()
        {
            try
            {
                // Same early-return guards as CmdUp: 2D simulation on the main form's editor, or
                // AG_bSimul3D set.
                if ((BeamMainForm1 != null && BeamMainForm1._edt.AG_bSimul2D) || AG_bSimul3D == true)
                    return;

                if (BeamMainForm1 != null )
                {
                    // Only the Y translation is non-zero, taken from AG_dQuotaYPosizione; X and Z
                    // translation stay at zero.
                    if (!Simul3D.ChangeView_RotationMatrix(BeamMainForm1.AG_nAngoloPosizione, BeamMainForm1.AG_nAngoloPosizioneY, BeamMainForm1.AG_nAngoloPosizioneZ, 0, BeamMainForm1.AG_dQuotaYPosizione, 0))
                    {
                        if (AG_bStampaDebug == true)
                            MessageBox.Show("Change view to Front view failed", "BeamBoard",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The redraw of both lists below matches CmdUp step for step, including
                        // reverse iteration, skipping entries with AG_bPrelevato set, and pauses
                        // around each add.
                        if (AG_aCatastaStrisce != null && AG_aCatastaStrisce.Count > 0)
                        {
                            for (int i = AG_aCatastaStrisce.Count - 1; i >= 0; i--)
                            {
                                stCatastePos stPos = (stCatastePos)AG_aCatastaStrisce[i];
                                if (!stPos.AG_bPrelevato)
                                {
                                    RemovePiece(stPos.AG_sPezzo);

                                    BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);
                                    // The smaller of AG_dAlt and AG_dLung becomes the length
                                    // field, exactly as in CmdUp.
                                    if (stPos.AG_dAlt < stPos.AG_dLung)
                                    {
                                        // Same stack-based X formula as CmdUp: AG_dQuotaX plus
                                        // whole stacks of AG_nFile rows plus AG_nFila rows, each
                                        // AG_dAlt wide.
                                        AddPiece("Telaio.pezzo",
                                        BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1",
                                         stPos.AG_sPezzo,
                                         "0",
                                         stPos.AG_dAlt.ToString(),
                                         stPos.AG_dLung.ToString(),
                                         (AG_dCaricoSpessore * AG_nRipetizioniPezzo).ToString(),
                                         "1",
                                         ((stPos.AG_dQuotaX + (stPos.AG_nCatasta - 1) * stPos.AG_nFile * stPos.AG_dAlt + stPos.AG_nFila * stPos.AG_dAlt)).ToString(),
                                         (stPos.AG_dQuotaY - stPos.AG_dLung).ToString(),
                                         stPos.AG_dQuotaZ.ToString());
                                    }
                                    else
                                    {
                                        AddPiece("Telaio.pezzo",
                                        BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1",
                                         stPos.AG_sPezzo,
                                         "0",
                                         stPos.AG_dLung.ToString(),
                                         stPos.AG_dAlt.ToString(),
                                         (AG_dCaricoSpessore * AG_nRipetizioniPezzo).ToString(),
                                         "1",
                                         (stPos.AG_dQuotaX - stPos.AG_dLung).ToString(),
                                         (stPos.AG_dQuotaY - stPos.AG_dAlt).ToString(),
                                         stPos.AG_dQuotaZ.ToString());
                                    }

                                    BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);
                                }
                            }
                        }
                        // Second list, with X offset only by AG_nFila times the dimension placed
                        // in the length field.
                        if (AG_aCatastaElementi != null && AG_aCatastaElementi.Count > 0)
                        {
                            for (int i = AG_aCatastaElementi.Count - 1; i >= 0; i--)
                            {
                                stCatastePos stPos = (stCatastePos)AG_aCatastaElementi[i];
                                if(!stPos.AG_bPrelevato )
                                {
                                    RemovePiece(stPos.AG_sPezzo);

                                    BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);

                                    // Orientation test identical to the first list.
                                    if (stPos.AG_dAlt < stPos.AG_dLung)
                                    {
                                        AddPiece("Telaio.pezzo",
                                        BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1",
                                         stPos.AG_sPezzo,
                                         "0",
                                         stPos.AG_dAlt.ToString(),
                                         stPos.AG_dLung.ToString(),
                                         (AG_dCaricoSpessore * AG_nRipetizioniPezzo).ToString(),
                                         "1",
                                         (stPos.AG_dQuotaX - stPos.AG_nFila * stPos.AG_dAlt).ToString(),
                                         (stPos.AG_dQuotaY - stPos.AG_dLung).ToString(),
                                         stPos.AG_dQuotaZ.ToString());
                                    }
                                    else
                                    {
                                        AddPiece("Telaio.pezzo",
                                        BeamMainForm1.AG_sColorePezzo + ",1#000000,1#000000,1#0,1",
                                         stPos.AG_sPezzo,
                                         "0",
                                         stPos.AG_dLung.ToString(),
                                         stPos.AG_dAlt.ToString(),
                                         (AG_dCaricoSpessore * AG_nRipetizioniPezzo).ToString(),
                                         "1",
                                         (stPos.AG_dQuotaX - stPos.AG_nFila * stPos.AG_dLung).ToString(),
                                         (stPos.AG_dQuotaY - stPos.AG_dAlt).ToString(),
                                         stPos.AG_dQuotaZ.ToString());
                                    }

                                    BeamMainForm1.RitardoMs(BeamMainForm1.AG_nRitardoCmdGpl3DMin);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Resets AG_bSimul3D and logs under the name "CmdFront", mirroring CmdUp's
                // handler.
                AG_bSimul3D = false;
                Funzioni.ScriveDebug(
                //sMetodo
				        "CmdFront" ,
				        //nLivello
				        1,
				        //nOltre
                        0,
                        //sMessaggio
				        ex.Message.ToString() + ex.StackTrace.ToString(),
				        //sOrdine
				        "",
				        //sCommessa
				        "",
				        //nPosizioneMezza
				        0,
				        //strLingua
				        BeamMainForm1.AG_sLingua,
				        false);
            }
        }

        /// <summary>
        /// Fixed rear view through ChangeView, with a non-zero fourth argument, unlike the other
        /// fixed views.
        /// </summary>
        internal void CmdRear()
        {
            // View rear
            if (!Simul3D.ChangeView(180, 180, 0, 1000, 0, 0) && AG_bStampaDebug == true )
                MessageBox.Show("Change view to Rear view failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Fixed left view through ChangeView.
        /// </summary>
        internal void CmdLeft()
        {
            // View left
            if (!Simul3D.ChangeView(0, 90, 0, 0, 0, 0) && AG_bStampaDebug == true )
                MessageBox.Show("Change view to Left view failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Uses the rotation-matrix call with only the third angle set, 45, and no translation.
        /// </summary>
        internal void CmdRight()
        {
            // View right
            if (!Simul3D.ChangeView_RotationMatrix(0, 0, 45, 0, 0, 0) && AG_bStampaDebug == true )
            {
                MessageBox.Show("Change view to Up view failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Restores the simulator's own default view.
        /// </summary>
        internal void CmdDefaultView()
        {
            // Set default view
            if (!Simul3D.DefaultView() && AG_bStampaDebug == true )
                MessageBox.Show("Default view setting failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Loads the workspace through the Simulator API directly; LoadWorld() further down sends a
        /// text command instead.
        /// </summary>
        internal void CmdOpenModel()
        {
            // Open model
            if (!Simul3D.LoadWorld() && AG_bStampaDebug == true )
                MessageBox.Show("Workspace loading failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Direct counterpart of CmdOpenModel; UnloadWorld() further down is the text-command
        /// route.
        /// </summary>
        internal void CmdCloseModel()
        {
            // Close model
            if (!Simul3D.UnloadWorld() && AG_bStampaDebug == true )
                MessageBox.Show("Workspace unloading failed", "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Single exit point for every text command built in this class; the command is sent as is,
        /// and failure is shown only in debug mode.
        /// </summary>
        internal void CmdFromGpl(String sTest)
        {
            DateTime	dTime = DateTime.Now;
            String		strRet = "";

            // strRet is passed by ref so the simulator can write a reply into it.
            if (!Simul3D.CmdFromGPL(sTest, ref strRet) && AG_bStampaDebug == true )
                MessageBox.Show("Command from GPL failed: " + sTest, "BeamBoard",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

        }
        #endregion Internal interface

        /// <summary>
        /// Builds
        /// "SetPiece;frame#colour#piece,activation;length#height#thickness#rotation;offX#offY#offZ".
        /// For example, ("F","C","P1","0","50","300","54","1","300","-200","0") gives
        /// "SetPiece;F#C#P1,0;50#300#54#1;300#-200#0".
        /// </summary>
        public void AddPiece(String sFrame, String sColore, String sPiece, String sAttivazione, String sLunghezza, String sAltezza, String sSpessore, String sRuota, String sOffsetX, String sOffsetY, String sOffsetZ)
        {
            // Arguments are concatenated without escaping, so values must not themselves contain
            // ';', '#' or ',' or the fields shift.
            String sTest = "SetPiece";

            sTest += ";";
            sTest += sFrame;
            sTest += "#";
            sTest += sColore;
            sTest += "#";
            sTest += sPiece;
            sTest += ",";
            sTest += sAttivazione;
            sTest += ";";
            sTest += sLunghezza;
            sTest += "#";
            sTest += sAltezza;
            sTest += "#";
            sTest += sSpessore;
            sTest += "#";
            sTest += sRuota;
            sTest += ";";
            sTest += sOffsetX;
            sTest += "#";
            sTest += sOffsetY;
            sTest += "#";
            sTest += sOffsetZ;
            CmdFromGpl(sTest);
        }
        
        /// <summary>
        /// Same field layout as AddPiece, but the command word is "SetBox"; RemovePieceLight is its
        /// removal counterpart.
        /// </summary>
        public void AddPieceLight(String sFrame, String sColore, String sPiece, String sAttivazione, String sLunghezza, String sAltezza, String sSpessore, String sRuota, String sOffsetX, String sOffsetY, String sOffsetZ)
        {
            String sTest = "SetBox";

            sTest += ";";
            sTest += sFrame;
            sTest += "#";
            sTest += sColore;
            sTest += "#";
            sTest += sPiece;
            sTest += ",";
            sTest += sAttivazione;
            sTest += ";";
            sTest += sLunghezza;
            sTest += "#";
            sTest += sAltezza;
            sTest += "#";
            sTest += sSpessore;
            sTest += "#";
            sTest += sRuota;
            sTest += ";";
            sTest += sOffsetX;
            sTest += "#";
            sTest += sOffsetY;
            sTest += "#";
            sTest += sOffsetZ;
            CmdFromGpl(sTest);
        }
        /// <summary>
        /// Sends "RemovePiece;name;0;0"; the trailing two zeros fill the remaining fields.
        /// </summary>
        public void RemovePiece(String sPiece)
        {
            String sTest = "RemovePiece";
            sTest += ";";
            sTest += sPiece;
            sTest += ";";
            sTest += "0;0";
            CmdFromGpl(sTest);
        }
        
        /// <summary>
        /// Sends "RemoveBox;name;0;0", the removal pairing for AddPieceLight.
        /// </summary>
        public void RemovePieceLight(String sPiece)
        {
            String sTest = "RemoveBox";
            sTest += ";";
            sTest += sPiece;
            sTest += ";";
            sTest += "0;0";
            CmdFromGpl(sTest);
        }

        /// <summary>
        /// Takes no piece name, so it always sends "UnloadPiece;0;0;0".
        /// </summary>
        public void UnloadPiece()
        {
            String sTest = "UnloadPiece";
            sTest += ";";
            sTest += "0";
            sTest += ";";
            sTest += "0";
            sTest += ";";
            sTest += "0";
            CmdFromGpl(sTest);
        }
        /// <summary>
        /// Text-command form, "LoadWorld;0;0;0", sent through CmdFromGpl rather than
        /// Simul3D.LoadWorld.
        /// </summary>
        public void LoadWorld()
        {
            String sTest = "LoadWorld";
            sTest += ";";
            sTest += "0";
            sTest += ";";
            sTest += "0";
            sTest += ";";
            sTest += "0";
            CmdFromGpl(sTest);
        }
        /// <summary>
        /// Text-command form, "UnloadWorld;0;0;0".
        /// </summary>
        public void UnloadWorld()
        {
            String sTest = "UnloadWorld";
            sTest += ";";
            sTest += "0";
            sTest += ";";
            sTest += "0";
            sTest += ";";
            sTest += "0";
            CmdFromGpl(sTest);
        }

        /// <summary>
        /// Builds "SplitPiece;frame1#frame2#cut;nx#ny#nz;px#py#pz": the second field group comes
        /// from the Normale arguments and the third from the Punto arguments.
        /// </summary>
        public void SplitPiece(String sFrame1, String sFrame2, String sCut, String sQuotaNormaleX, String sQuotaNormaleY, String sQuotaNormaleZ, String sQuotaPuntoX, String sQuotaPuntoY, String sQuotaPuntoZ)
        {
            String sTest = "SplitPiece";
            sTest += ";";
            sTest += sFrame1;
            sTest += "#";
            sTest += sFrame2;
            sTest += "#";
            sTest += sCut;
            sTest += ";";
            sTest += sQuotaNormaleX;
            sTest += "#";
            sTest += sQuotaNormaleY;
            sTest += "#";
            sTest += sQuotaNormaleZ;
            sTest += ";";
            sTest += sQuotaPuntoX;
            sTest += "#";
            sTest += sQuotaPuntoY;
            sTest += "#";
            sTest += sQuotaPuntoZ;

            CmdFromGpl(sTest);
        }

        /// <summary>
        /// Sends "Attach;source;append;0"; the object names go in as separate ';' fields.
        /// </summary>
        public void Attach(String sObjSource, String sObjAppend)
        {
            String sTest = "Attach";
            sTest += ";";
            sTest += sObjSource;
            sTest += ";";
            sTest += sObjAppend;
            sTest += ";";
            sTest += "0";

            CmdFromGpl(sTest);
        }
        /// <summary>
        /// Mirror of Attach: "Detach;source;remove;0".
        /// </summary>
        public void Detach(String sObjSource, String sObjRemove)
        {
            String sTest = "Detach";
            sTest += ";";
            sTest += sObjSource;
            sTest += ";";
            sTest += sObjRemove;
            sTest += ";";
            sTest += "0";

            CmdFromGpl(sTest);
        }

        //giunti
        public void SetAcc(String sGiunto, String sAcc, String sVel)
        {
            // Joint commands reverse the layout: the joint name comes first, then the verb. For
            // example, ("J1","500","100") gives "J1;SetAcc;500;100".
            String sTest = sGiunto;
            sTest += ";";
            sTest += "SetAcc";
            sTest += ";";
            sTest += sAcc;
            sTest += ";";
            sTest += sVel;
            CmdFromGpl(sTest);
        }

        public void SetDec(String sGiunto, String sDec, String sVel)
        {
            // Same layout as SetAcc with the verb "SetDec".
            String sTest = sGiunto;
            sTest += ";";
            sTest += "SetDec";
            sTest += ";";
            sTest += sDec;
            sTest += ";";
            sTest += sVel;
            CmdFromGpl(sTest);
        }

        public void MoveQuote(String sGiunto, String sQuota, String sVel)
        {
            // Joint name, "MoveQuote", target value and velocity; for example
            // "J1;MoveQuote;1500;100".
            String sTest = sGiunto;
            sTest += ";";
            sTest += "MoveQuote";
            sTest += ";";
            sTest += sQuota;
            sTest += ";";
            sTest += sVel;
            CmdFromGpl(sTest);
        }

        public void MoveSetQuote(String sGiunto, String sQuota)
        {
            // Like MoveQuote but with no velocity; "0" fills the last field.
            String sTest = sGiunto;
            sTest += ";";
            sTest += "MoveSetQuote";
            sTest += ";";
            sTest += sQuota;
            sTest += ";";
            sTest += "0";
            CmdFromGpl(sTest);
        }

        public void MovePos(String sGiunto, String sVel)
        {
            // Velocity goes in the third field and "0" fills the fourth.
            String sTest = sGiunto;
            sTest += ";";
            sTest += "MovePos";
            sTest += ";";
            sTest += sVel;
            sTest += ";";
            sTest += "0";
            CmdFromGpl(sTest);
        }

        public void MoveNeg(String sGiunto, String sVel)
        {
            // Same layout as MovePos with the verb "MoveNeg".
            String sTest = sGiunto;
            sTest += ";";
            sTest += "MoveNeg";
            sTest += ";";
            sTest += sVel;
            sTest += ";";
            sTest += "0";
            CmdFromGpl(sTest);
        }

        public void MoveSetHome(String sGiunto)
        {
            // Sends only the joint name and verb, with two "0" placeholders: "J1;MoveSetHome;0;0".
            String sTest = sGiunto;
            sTest += ";";
            sTest += "MoveSetHome";
            sTest += ";";
            sTest += "0";
            sTest += ";";
            sTest += "0";

            CmdFromGpl(sTest);
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private const double cdLungTavoli = -2500.0;
        #endregion Component Designer generated code

    }
}
