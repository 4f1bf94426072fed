/*
 * Reads and writes PLC-linked device values on the first synoptic page and uses them to drive the
 * panel cut simulation. RigaMatriceEsecuzione polls the device whose MatrixLine equals
 * AG_nRigaMatriceEsecuzioneTagli. When that value changes, it loads the panel file named in the
 * executing list row and advances the 2D and 3D matrices. When the value is zero and
 * Program.AG_bBeamBoardStandUp is false, it prepares the manual-cuts path instead.
 * VerificaFileMatrice steps that manual path and sets the forward and back buttons, and
 * VerificaPulsanteStart sets the start and list buttons. The other methods read or send a single
 * device value by matrix line. Fields such as AG_nRigaMatriceEsecuzione, AG_nRigaPannello,
 * AG_nRigaPannelloTagliMan and AG_nTagliManMax carry state between calls, so a repeated poll only
 * reloads when something has changed.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using Tao.Platform.Windows;
using Tao.OpenGl;

using RalneVo.ProgList.v2;
using RalneVo.DigitalSynoptic.v2;
using RalneVo.DBConf.v2;
using RalneVo.CadLibrary.v2;
using RalneVo.OptiCutterBase;
using RalneVo.CncInizialization.v2;
using RalneVo.ClassLibraries;

using DevComponents.DotNetBar;

namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm
    {
        #region ===> Metodi per la verifica variabili PLC
        /// <summary>
        /// Polls the execution-row value and, when it changes, loads the matching panel and
        /// advances the simulation. It returns without doing anything if TestIpc fails or no
        /// qualifying device matches. Any exception is reported through the status bar check and
        /// the debug log in the catch block.
        /// </summary>
        public void RigaMatriceEsecuzione()
        {
            try
            {
                int nCounter = 0;
                int nValore = 0;
                // Stays false when no device matches, and in that case nothing after the loop
                // runs.
                bool bDeviceFound = false;

                // Without a working IPC link the synoptic collections are not read at all.
                if (!TestIpc())
                {
                    return;
                }
                // Only the devices of the first entry in _devicesAndMsg.synoptics are searched.
                SynopticPage pag = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct de in pag.digitalSynoptic1.synoptDevices)
                {
                    Device dev = de.Device;
                    // A device counts only if it is Notificable and the page's PasswordLevel is at
                    // least the device's PassLevel. A device with the right MatrixLine that fails
                    // this filter is treated as not found.
                    if (dev.Notificable && pag.synoptic.PasswordLevel >= dev.PassLevel)
                    {
                        // The device is matched by its MatrixLine, not by its position in the
                        // list.
                        if (dev.MatrixLine == AG_nRigaMatriceEsecuzioneTagli)
                        {
                            // The cast to int truncates the device value, so 7.9 becomes 7.
                            nValore = (int)de.Value;

                            bDeviceFound = true;
                            // The first qualifying match wins, and later devices with the same
                            // MatrixLine are ignored.
                            break;
                        }
                    }
                    nCounter++;
                }
                if (bDeviceFound)
                {
                    // Set when the manual-cuts block at the end of the method should run instead
                    // of the listed-program path.
                    bool bValoreZero = false;

                    // A zero value resets the simulation. It re-arms AG_bIniziaSimulazione and
                    // clears the recorded row, so the next nonzero value is always seen as a
                    // change.
                    if (nValore == 0)
                    {
                        AG_bIniziaSimulazione = true;
                        AG_nRigaMatriceEsecuzione = 0;

                        // The manual-cuts path is chosen only while Program.AG_bBeamBoardStandUp
                        // is false.
                        if (!Program.AG_bBeamBoardStandUp)
                        {
                            bValoreZero = true;
                        }
                    }
                    else
                    {
                        // A nonzero value is acted on only after a zero has set
                        // AG_bIniziaSimulazione. Otherwise control goes to the else branch below,
                        // which may select the manual-cuts path.
                        if (AG_bIniziaSimulazione)
                        {
                            // Polls that repeat the recorded value do nothing; only a new row
                            // triggers a reload and redraw.
                            if (AG_nRigaMatriceEsecuzione != nValore)
                            {
                                #region ===> Simula da listato selezionato
                                // After a finished simulation, the first new row decides
                                // AG_bRipresaPezzo. Rows above 2 set it; rows of 2 or less clear
                                // it and also clear AG_bPezzoCaricato. For example, a value of 3
                                // sets AG_bRipresaPezzo to true, and a value of 1 leaves it false.
                                if (AG_bFineSimulazione)
                                {
                                    AG_bRipresaPezzo = false;
                                    if (nValore > 2)
                                    {
                                        AG_bRipresaPezzo = true;
                                    }
                                    else
                                    {
                                        AG_bPezzoCaricato = false;
                                    }
                                    AG_bFineSimulazione = false;
                                }

                                // bPanelOK allows the matrix update below, and bPanelChanged asks
                                // for the active list row to be reselected. stringFile stays empty
                                // unless a new list row was parsed.
                                bool bPanelOK = false;
                                bool bPanelChanged = false;
                                string stringFile = "";
                                if (_listsManager != null)
                                {
                                    // The active list may be null, and then the whole listed path
                                    // is skipped with bPanelOK left false.
                                    ListUserCtrl pl = _listsManager.GetActiveList();

                                    #region ===> Simula da programma selezionato (in START)
                                    if (pl != null)
                                    {
                                        if (_edt != null)
                                        {
                                            if (pl.programList != null)
                                            {
                                                // The listed path applies only while the active list
                                                // is in START.
                                                if (pl.programList.ListInStart)
                                                {
                                                    // GetExeRow gives the executing row. A row of 0 or
                                                    // less leaves bPanelOK false, so the matrices are
                                                    // not touched on this poll.
                                                    int rowExec = pl.GetExeRow();
                                                    if (rowExec > 0)
                                                    {
                                                        // The row text is parsed only when the executing row
                                                        // differs from AG_nRigaPannello, so the panel file
                                                        // is read once per list row and not on every PLC
                                                        // step.
                                                        if (rowExec > 0 && rowExec != AG_nRigaPannello)
                                                        {
                                                            string strRow = "";
                                                            // The row is a ';'-separated list of fields, and the
                                                            // text after the "#161=" marker is taken as the
                                                            // panel file path. If several fields contain the
                                                            // marker, the last one wins. The value is not
                                                            // trimmed here, unlike in the manual path.
                                                            pl.programList.GetRow(rowExec, ref strRow);
                                                            string[] astrRow = strRow.Split(';');
                                                            for (int i = 0; i < astrRow.Length; i++)
                                                            {
                                                                if (astrRow[i].IndexOf("#161=") >= 0)
                                                                {
                                                                    // Recording the path and row here is what makes the
                                                                    // check above skip the parse on later polls for the
                                                                    // same row.
                                                                    stringFile = astrRow[i].Substring("#161=".Length);
                                                                    AG_sPannelloListe = stringFile;
                                                                    AG_nRigaPannello = rowExec;
                                                                    bPanelChanged = true;
                                                                }
                                                            }
                                                        }

                                                        // bPanelOK is set even when the row is unchanged, so
                                                        // the matrix still advances on the panel that is
                                                        // already loaded.
                                                        bPanelOK = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    #endregion ===> Simula da programma selezionato (in START)
                                }

                                if (bPanelOK)
                                {
                                    // AG_nRigaMatriceEsecuzione is 0 right after a reset, so only
                                    // the first step after a zero value sets
                                    // AG_bXmlReportProgramma.
                                    if (AG_nRigaMatriceEsecuzione == 0)
                                    {
                                        AG_bXmlReportProgramma = true;
                                    }

                                    // A non-empty stringFile means a new list row was parsed. The
                                    // cut panel is reset, then the panel and its labels are read
                                    // from that file, and only then are SettaTagliRip and
                                    // ShowIDPezzi called. The manual-cuts path below uses the same
                                    // order.
                                    if (stringFile != "")
                                    {
                                        #region ===> Carica da li pannello

                                        _edt.ResetPannelloTagli();

                                        string stringName = "";
                                        string stringProduction = "";
                                        string stringLongName = "";
                                        // AG_bLeggeTutteLeEtichette is cleared before every panel
                                        // read in this file.
                                        AG_bLeggeTutteLeEtichette = false;
                                        bool bCalcolaColore = false;
                                        _edt.LeggePannelloXml(stringFile,
                                              true, false, false, true,
                                              ref stringName, ref stringProduction, ref stringLongName, ref bCalcolaColore);
                                        // The labels are read from the same file right after the
                                        // panel itself.
                                        _edt.LeggePannelloXmlLabel(stringFile, true, true);

                                        _edt.SettaTagliRip();
                                        _edt.ShowIDPezzi();
                                        #endregion ===> Carica da li pannello
                                    }
                                    if (bPanelChanged)
                                    {
                                        #region ===> Seleziona riga in Lista attiva

                                        // The active list is looked up again, and GetExeRow is
                                        // read again to choose the row to highlight.
                                        ListUserCtrl pl = _listsManager.GetActiveList();
                                        if (pl != null)
                                        {
                                            if (_edt != null)
                                            {
                                                if (pl.programList != null)
                                                {
                                                    if (pl.programList.ListInStart)
                                                    {
                                                        int rowNew = pl.GetExeRow();

                                                        // SelectRow runs with AG_bEscludeEventoSelectRow set
                                                        // to true, and the flag is reset right after, so it
                                                        // is true only for the duration of this call.
                                                        pl.AG_bEscludeEventoSelectRow = true;
                                                        pl.SelectRow(rowNew);
                                                        pl.AG_bEscludeEventoSelectRow = false;

                                                        // The simulation labels and preview are laid out
                                                        // only when _edt.AG_bPaginaListe is set. Each update
                                                        // goes through Invoke, which runs the setter on the
                                                        // thread that owns the control.
                                                        if (_edt.AG_bPaginaListe)
                                                        {
                                                            _edt.lblSimulOper.Invoke(new delLblSimulOperVis(this.SetLblSimulOperVis), new object[] { true });
                                                            _edt.lblSimulPezzo.Invoke(new delLblSimulPezzoVis(this.SetLblSimulPezzoVis), new object[] { true });
                                                            _edt.lblSimulPannelli.Invoke(new delLblSimulPannelliVis(this.SetLblSimulPannelliVis), new object[] { true });
                                                            _edt.lblSimulDim.Invoke(new delLblSimulDimVis(this.SetLblSimulDimVis), new object[] { true });

                                                            _edt.lblSimulazione.Invoke(new delLblSimulazionePos(this.SetLblSimulazionePos), new object[] { 0, 2000 });
                                                            _edt.lblSimulazione.Invoke(new delLblSimulazioneVis(this.SetLblSimulazioneVis), new object[] { true });

                                                            _edt.prev._Simulazione = false;
                                                            // The preview is placed under the simulation label
                                                            // and fills the rest of splitListe. For example,
                                                            // with Panel1 height 600 and label height 40, it
                                                            // starts at y 40 with height 560 and takes Panel2's
                                                            // width.
                                                            _edt.prev.Invoke(new delPrevPosDim(this.SetPrevPosDim),
                                                                new object[] { 0,
                                                                  _edt.lblSimulazione.Height,
                                                                  splitListe.Panel2.Width,
                                                                  splitListe.Panel1.Height - _edt.lblSimulazione.Height });
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        #endregion ===> Seleziona riga in Lista attiva
                                    }

                                    // The new row is given to the editor before
                                    // CaricaMatricePezzo, and to _simul before
                                    // CaricaMatricePezzo3D, so each load sees the current row.
                                    _edt.AG_nRigaSimulazione = nValore;

                                    // nRiga starts at 0 and is passed by reference, with 0 for the
                                    // other two inputs.
                                    int nRiga = 0;
                                    bool bRifar;
                                    bool bSlid;
                                    int cont;
                                    _edt.CaricaMatricePezzo(ref nRiga, 0, 0, out bRifar, out cont, out bSlid);
                                    // The 3D view is updated only when a simulator instance
                                    // exists.
                                    if (_simul != null)
                                    {
                                        _simul.AG_nRigaSimulazione = nValore;
                                        _simul.CaricaMatricePezzo3D(0, 0, 0);
                                    }

                                    // The row is recorded last, after both loads. If a load
                                    // throws, the row stays unrecorded and the next poll with the
                                    // same value tries again.
                                    AG_nRigaMatriceEsecuzione = nValore;
                                }
                                #endregion ===> Simula da listato selezionato
                            }
                        }
                        else
                        {
                            // A nonzero value while AG_bIniziaSimulazione is false goes to the
                            // manual-cuts path, again only when Program.AG_bBeamBoardStandUp is
                            // false.
                            if (!Program.AG_bBeamBoardStandUp)
                            {
                                bValoreZero = true;
                            }
                        }
                    }

                    if (bValoreZero)
                    {
                        #region ===> Simula da tagli manuali
                        // Manual cuts are prepared only when _edt.AG_bPaginaListe is set.
                        if (_edt.AG_bPaginaListe)
                        {
                            string stringFile = "";
                            // TryParse overwrites nValore, so from here on it holds the index
                            // typed in txtCutsManIndex. If that text is not an integer, the whole
                            // manual block is skipped.
                            if (int.TryParse(txtCutsManIndex.Text, out nValore))
                            {
                                string stringFileTagliMan = "";
                                if (_listsManager != null)
                                {
                                    ListUserCtrl pl = _listsManager.GetActiveList();
                                    if (pl != null)
                                    {
                                        if (_edt != null)
                                        {
                                            if (pl.programList != null)
                                            {
                                                // ActiveRow + 1 is positive for any ActiveRow of 0
                                                // or more. An ActiveRow of -1 gives 0 and skips the
                                                // parse.
                                                int rowExec = pl.programList.ActiveRow + 1;
                                                if (rowExec > 0)
                                                {
                                                    string strRigaPro = "";
                                                    // A null active row leaves the text empty. Its split
                                                    // yields one empty field, which has no marker and so
                                                    // no match.
                                                    RowData rowd = pl.programList.GetActiveRow();
                                                    if (rowd != null)
                                                    {
                                                        strRigaPro = rowd.GetRowData();
                                                    }
                                                    // Only the first field with a non-empty "#161=" path
                                                    // is acted on, because every path inside the match
                                                    // ends in a break.
                                                    string[] astrRigaPro = strRigaPro.Split(';');
                                                    for (int i = 0; i < astrRigaPro.Length; i++)
                                                    {
                                                        if (astrRigaPro[i].IndexOf("#161=") >= 0)
                                                        {
                                                            // The path after "#161=" is trimmed. An empty value
                                                            // moves on to the next field, and a path to a
                                                            // missing file stops the search.
                                                            stringFile = astrRigaPro[i].Substring("#161=".Length).Trim();
                                                            if (stringFile != "")
                                                            {
                                                                if (!File.Exists(stringFile))
                                                                {
                                                                    break;
                                                                }

                                                                // The manual-cuts file sits in the report directory
                                                                // under the panel's base name with the .Txn
                                                                // extension. For example, a panel file named P12.xml
                                                                // maps to P12.Txn.
                                                                string strDirReport = TpaIni.GetDirReport();

                                                                // strDirReport is adjusted in place by AggiungeSep
                                                                // before the file name is appended to it.
                                                                Funzioni.AggiungeSep(ref strDirReport);

                                                                stringFileTagliMan = strDirReport + Path.GetFileNameWithoutExtension(stringFile) + ".Txn";

                                                                // If this list row was already prepared, nothing is
                                                                // reloaded or recounted, and the buttons keep their
                                                                // state.
                                                                if (rowExec == AG_nRigaPannelloTagliMan)
                                                                {
                                                                    break;
                                                                }

                                                                #region ===> Carica da li pannello solo se riga diversa dalla precedente

                                                                if (stringFile != "")
                                                                {
                                                                    #region ===> Carica da li pannello

                                                                    _edt.ResetPannelloTagli();

                                                                    string stringName = "";
                                                                    string stringProduction = "";
                                                                    string stringLongName = "";
                                                                    AG_bLeggeTutteLeEtichette = false;
                                                                    bool bCalcolaColore = false;
                                                                    _edt.LeggePannelloXml(stringFile,
                                                                          true, false, false, true,
                                                                          ref stringName, ref stringProduction, ref stringLongName, ref bCalcolaColore);
                                                                    // The panel is reloaded for each newly prepared list
                                                                    // row, in the same order as in the listed path.
                                                                    _edt.LeggePannelloXmlLabel(stringFile, true, true);

                                                                    _edt.SettaTagliRip();
                                                                    _edt.ShowIDPezzi();
                                                                    #endregion ===> Carica da li pannello
                                                                }
                                                                #endregion ===> Carica da li pannello solo se riga diversa dalla precedente

                                                                // AG_nTagliManMax becomes the number of lines in the
                                                                // .Txn file, so a 12-line file gives 12. If the file
                                                                // is missing, the previous count is kept.
                                                                // FileShare.ReadWrite lets the file be opened even
                                                                // while another handle has it open for writing.
                                                                if (File.Exists(stringFileTagliMan))
                                                                {
                                                                    FileStream fsm = File.Open(stringFileTagliMan, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                                                    StreamReader sr = new StreamReader(fsm);
                                                                    AG_nTagliManMax = 0;
                                                                    while (sr.ReadLine() != null)
                                                                    {
                                                                        AG_nTagliManMax++;
                                                                    }
                                                                    if (sr != null)
                                                                    {
                                                                        sr.Close();
                                                                    }
                                                                    if (fsm != null)
                                                                    {
                                                                        fsm.Close();
                                                                    }
                                                                }
                                                                // After preparation, forward stepping is enabled and
                                                                // back stepping is disabled, even when the .Txn file
                                                                // was not found.
                                                                btnCutsManForward.Invoke(new delBtnCutsManForward(this.SetBtnCutsManForward), new object[] { true });
                                                                btnCutsManBack.Invoke(new delBtnCutsManBack(this.SetBtnCutsManBack), new object[] { false });

                                                                // Recording the row makes the next poll for the same
                                                                // list row stop at the check above.
                                                                AG_nRigaPannelloTagliMan = rowExec;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                             
                                // An index of 0 or less clears AG_nRigaMatriceEsecuzioneTagliMan5,
                                // unless VerificaFileMatrice is running. That method holds
                                // AG_bLoadingCutsMan true from its start until it returns or
                                // fails.
                                if (nValore <= 0)
                                {
                                    if (!AG_bLoadingCutsMan)
                                    {
                                        AG_nRigaMatriceEsecuzioneTagliMan5 = 0;
                                    }
                                }
                            }
                        }
                        #endregion ===> Simula da tagli manuali
                    }
                }
            }
            catch (System.Exception err)
            {
                // The exception is raised as a system error only when the status bar is empty, IPC
                // still answers and the first module of the first synoptic page list has no
                // errors. It is then written to the debug log with the method name, message and
                // stack trace.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (TestIpc())
                    {
                        if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        {
                            SettaErrSys("BeamBoard: " + err.Message, 5);
                        }
                    }
                }
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "RigaMatriceEsecuzione-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Recomputes the enabled state of the start and list buttons from the active list. It
        /// resets the manual cuts when the active row's data differs from the next row to execute,
        /// or when the machine is in Setpoint. Exceptions are only logged.
        /// </summary>
        public void VerificaPulsanteStart()
        {
            try
            {
                // The start buttons begin disabled and the list buttons enabled, and the checks
                // below change them. Without an active list, list object or editor, the start
                // buttons stay off.
                btnStart.Enabled = false;
                btnStart5.Enabled = false;
                btnNewList.Enabled = true;
                btnOpenList.Enabled = true;
                btnCloseList.Enabled = true;

                if (_listsManager != null)
                {
                    ListUserCtrl pl = _listsManager.GetActiveList();
                    if (pl != null)
                    {
                        if (_edt != null)
                        {
                            if (pl.programList != null)
                            {
                                // While the list is in START, the new, open and close buttons are
                                // disabled.
                                if (pl.programList.ListInStart)
                                {
                                    btnNewList.Enabled = false;
                                    btnOpenList.Enabled = false;
                                    btnCloseList.Enabled = false;
                                }

                                // The start buttons are decided from row 1 of the list: they turn
                                // on only if its "#161=" field names a file that exists. An empty
                                // field, or a path to a missing file, keeps them disabled.
                                int rowExec = 1;
                                if (rowExec > 0)
                                {
                                    string strRow = "";
                                    pl.programList.GetRow(rowExec, ref strRow);
                                    string[] astrRow = strRow.Split(';');
                                    for (int i = 0; i < astrRow.Length; i++)
                                    {
                                        if (astrRow[i].IndexOf("#161=") >= 0)
                                        {
                                            string stringFile = astrRow[i].Substring("#161=".Length).Trim();
                                            if (stringFile != "")
                                            {
                                                if (File.Exists(stringFile))
                                                {
                                                    btnStart.Enabled = true;
                                                    btnStart5.Enabled = true;
                                                }
                                            }
                                        }
                                    }
                                }

                                // TryParse sets nValoreIndice to 0 when the text is not an
                                // integer, which counts the same as no manual index.
                                int nValoreIndice = 0;
                                int.TryParse(txtCutsManIndex.Text, out nValoreIndice);

                                RowData rowd = pl.programList.GetActiveRow();
                                string strRigaPro = "";
                                if (rowd != null)
                                {
                                    strRigaPro = rowd.GetRowData();
                                }

                                // The text of the active row is compared with the text of the row
                                // returned by GetNextExeRowWithRep(0). If the text differs, the
                                // manual cuts are reset. Because the comparison is on text, two
                                // different rows with identical data count as the same.
                                int rowNextExec = pl.programList.GetNextExeRowWithRep(0);
                                rowd = pl.programList.GetExeRow(rowNextExec);
                                string strRigaPro2 = "";
                                if (rowd != null)
                                {
                                    strRigaPro2 = rowd.GetRowData();
                                }
                                if (strRigaPro2 != strRigaPro)
                                {
                                    ResetCutsMan();
                                }
                                else
                                {
                                    // When the rows match, forward stepping is offered only if
                                    // rowNextExec is at least 1, the list is not in START and no
                                    // positive manual index is set.
                                    if (rowNextExec >= 1 && !pl.programList.ListInStart)
                                    {
                                        if (nValoreIndice <= 0)
                                        {
                                            btnCutsManForward.Invoke(new delBtnCutsManForward(this.SetBtnCutsManForward), new object[] { true });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Setpoint resets the manual cuts whatever the checks above decided, so
                // ResetCutsMan can run twice in one call.
                if (_stateMachine.ActualMachineState == MachineStateValue.Setpoint)
                {
                    ResetCutsMan();
                }
            }
            catch (System.Exception err)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "VerificaPulsanteStart-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Steps the manual-cuts simulation to index nCutsMan and updates the 2D and 3D matrices,
        /// the index box and the forward and back buttons. bAvantiIndietro selects the branch: 1
        /// and 2 each have their own step and button logic, and other values only do the shared
        /// load. AG_bLoadingCutsMan is true for the whole call and is cleared on both exits.
        /// </summary>
        public void VerificaFileMatrice(int nCutsMan, byte bAvantiIndietro)
        {
            try
            {
                bool bPanelOK = false;
                string stringFile = "";
                // nValore is a working copy of nCutsMan, because CaricaMatricePezzo and the
                // stepping below change it through ref and ++/--.
                int nValore = nCutsMan;

                AG_bLoadingCutsMan = true;

                string stringFileTagliMan = "";
                if (_listsManager != null)
                {
                    ListUserCtrl pl = _listsManager.GetActiveList();
                    if (pl != null)
                    {
                        if (_edt != null)
                        {
                            if (pl.programList != null)
                            {
                                // Unlike RigaMatriceEsecuzione, this does not compare against
                                // AG_nRigaPannelloTagliMan. The .Txn file is located and its lines
                                // counted on every call.
                                int rowExec = pl.programList.ActiveRow + 1;
                                if (rowExec > 0)
                                {
                                    string strRigaPro = "";
                                    RowData rowd = pl.programList.GetActiveRow();
                                    if (rowd != null)
                                    {
                                        strRigaPro = rowd.GetRowData();
                                    }
                                    string[] astrRigaPro = strRigaPro.Split(';');
                                    for (int i = 0; i < astrRigaPro.Length; i++)
                                    {
                                        if (astrRigaPro[i].IndexOf("#161=") >= 0)
                                        {
                                            stringFile = astrRigaPro[i].Substring("#161=".Length).Trim();
                                            if (stringFile != "")
                                            {
                                                if (!File.Exists(stringFile))
                                                {
                                                    break;
                                                }

                                                string strDirReport = TpaIni.GetDirReport();

                                                Funzioni.AggiungeSep(ref strDirReport);

                                                stringFileTagliMan = strDirReport + Path.GetFileNameWithoutExtension(stringFile) + ".Txn";
                                                // When the .Txn file is missing, the user is asked,
                                                // with resource string 60 followed by the panel
                                                // path, whether to run btnSave_Click. Answering No,
                                                // or a save that produces no file, ends the search
                                                // with stringFileTagliMan set to a path that does
                                                // not exist.
                                                if (!File.Exists(stringFileTagliMan))
                                                {
                                                    string stringText1 = "";
                                                    Funzioni.RisorsaStringa(60, AG_sLingua, out stringText1);
                                                    string strMess = stringText1;
                                                    if (MessageBox.Show(this,
                                                          strMess + stringFile + " ?",
                                                          Application.ProductName,
                                                          MessageBoxButtons.YesNo)
                                                          == DialogResult.Yes)
                                                    {
                                                        // btnSave_Click is called directly with null sender
                                                        // and arguments.
                                                        btnSave_Click(null, null);
                                                    }
                                                }
                                                if (!File.Exists(stringFileTagliMan))
                                                {
                                                    break;
                                                }

                                                // AG_nTagliManMax is recounted from the .Txn lines,
                                                // and it bounds the forward button check further
                                                // down.
                                                FileStream fsm = File.Open(stringFileTagliMan, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                                                StreamReader sr = new StreamReader(fsm);
                                                AG_nTagliManMax = 0;
                                                while (sr.ReadLine() != null)
                                                {
                                                    AG_nTagliManMax++;
                                                }
                                                if (sr != null)
                                                {
                                                    sr.Close();
                                                }
                                                if (fsm != null)
                                                {
                                                    fsm.Close();
                                                }

                                                // Only the first field with a non-empty path is
                                                // handled.
                                                break;
                                            }
                                        }
                                    }
                                    // bPanelOK needs a positive index and a positive rowExec, but
                                    // not a "#161=" field or existing files. The .Txn existence is
                                    // checked again before stepping.
                                    if (nValore > 0)
                                    {
                                        bPanelOK = true;
                                    }
                                }
                            }
                        }
                    }
                }

                if (nValore > 0)
                {
                    if (bPanelOK)
                    {
                        #region ===> Simula da tagli manuali

                        // The simulation labels and preview are laid out for whichever page flag
                        // is set. The two branches differ only in sizing the preview from
                        // splitListe or from splitSimulator.
                        if (_edt.AG_bPaginaListe)
                        {
                            _edt.lblSimulOper.Invoke(new delLblSimulOperVis(this.SetLblSimulOperVis), new object[] { true });
                            _edt.lblSimulPezzo.Invoke(new delLblSimulPezzoVis(this.SetLblSimulPezzoVis), new object[] { true });
                            _edt.lblSimulPannelli.Invoke(new delLblSimulPannelliVis(this.SetLblSimulPannelliVis), new object[] { true });
                            _edt.lblSimulDim.Invoke(new delLblSimulDimVis(this.SetLblSimulDimVis), new object[] { true });

                            _edt.lblSimulazione.Invoke(new delLblSimulazionePos(this.SetLblSimulazionePos), new object[] { 0, 2000 });
                            _edt.lblSimulazione.Invoke(new delLblSimulazioneVis(this.SetLblSimulazioneVis), new object[] { true });

                            _edt.prev._Simulazione = false;
                            _edt.prev.Invoke(new delPrevPosDim(this.SetPrevPosDim),
                                new object[] { 0,
                                  _edt.lblSimulazione.Height,
                                  splitListe.Panel2.Width,
                                  splitListe.Panel1.Height - _edt.lblSimulazione.Height });
                        }
                        else if(_edt.AG_bPaginaSimul3D)
                        {
                            _edt.lblSimulOper.Invoke(new delLblSimulOperVis(this.SetLblSimulOperVis), new object[] { true });
                            _edt.lblSimulPezzo.Invoke(new delLblSimulPezzoVis(this.SetLblSimulPezzoVis), new object[] { true });
                            _edt.lblSimulPannelli.Invoke(new delLblSimulPannelliVis(this.SetLblSimulPannelliVis), new object[] { true });
                            _edt.lblSimulDim.Invoke(new delLblSimulDimVis(this.SetLblSimulDimVis), new object[] { true });

                            _edt.lblSimulazione.Invoke(new delLblSimulazionePos(this.SetLblSimulazionePos), new object[] { 0, 2000 });
                            _edt.lblSimulazione.Invoke(new delLblSimulazioneVis(this.SetLblSimulazioneVis), new object[] { true });

                            _edt.prev._Simulazione = false;
                            // Same placement as the branch above: y equals the label height and
                            // the height is Panel1's height minus the label, but from
                            // splitSimulator.
                            _edt.prev.Invoke(new delPrevPosDim(this.SetPrevPosDim),
                                new object[] { 0,
                                  _edt.lblSimulazione.Height,
                                  splitSimulator.Panel2.Width,
                                  splitSimulator.Panel1.Height - _edt.lblSimulazione.Height });
                        }

                        // Stepping runs only when the requested index differs from the last index
                        // reached and the .Txn file exists. Both buttons are disabled while the
                        // step runs and are set again at the end.
                        if (AG_nRigaMatriceEsecuzioneTagliMan5 != nValore)
                        {
                            if (stringFileTagliMan != "" && File.Exists(stringFileTagliMan))
                            {
                                btnCutsManForward.Invoke(new delBtnCutsManForward(this.SetBtnCutsManForward), new object[] { false });
                                btnCutsManBack.Invoke(new delBtnCutsManBack(this.SetBtnCutsManBack), new object[] { false });

                                _edt.AG_nRigaSimulazione = nValore;

                                // For an index above 1 with a recorded previous 3D row, any step
                                // other than bAvantiIndietro 2 first reloads the 3D matrix at that
                                // previous row plus 5000.
                                if (nValore > 1 && _simul != null)
                                {
                                    if (_simul.AG_nRigaSimulazionePrecedente > 0)
                                    {
                                        if (bAvantiIndietro != 2)
                                        {
                                            _simul.AG_nRigaSimulazione = _simul.AG_nRigaSimulazionePrecedente + 5000;
                                            _simul.CaricaMatricePezzo3D(_simul.AG_nRigaSimulazionePrecedente + 5000, (byte)0, 0);
                                        }
                                    }
                                }

                                bool bRifar;
                                bool bSlid;
                                int cont;
                                // CaricaMatricePezzo can move nValore through ref and reports
                                // bRifar and bSlid. If either flag is set, one extra step is taken
                                // in the current direction before the final 3D update.
                                _edt.CaricaMatricePezzo(ref nValore, bAvantiIndietro, 0, out bRifar, out cont, out bSlid);
                                if (_simul != null)
                                {
                                    if (nValore > 0)
                                    {
                                        if (bRifar || bSlid)
                                        {
                                            if (bAvantiIndietro == 2)
                                            {
                                                int value = nValore - 1;

                                                // With bAvantiIndietro 2, CalcolaRigaMatricePezzo
                                                // works out the 3D row from nValore - 1 in the .Txn
                                                // file. The 3D view is loaded there, then nValore is
                                                // decremented and the 2D matrix is reloaded from the
                                                // new value.
                                                _edt.CalcolaRigaMatricePezzo(stringFileTagliMan, ref value, bAvantiIndietro, true);

                                                _simul.AG_nRigaSimulazione = value;
                                                _simul.CaricaMatricePezzo3D(value, bAvantiIndietro, 0);

                                                nValore--;

                                                _edt.CaricaMatricePezzo(ref nValore, bAvantiIndietro, 0, out bRifar, out cont, out bSlid);
                                            }
                                            else
                                            {
                                                _simul.AG_nRigaSimulazione = nValore;
                                                _simul.CaricaMatricePezzo3D(nValore, (byte)0, 0);

                                                nValore++;

                                                // For any other direction, the 3D view is loaded at
                                                // the current nValore, which is then incremented and
                                                // the 2D matrix reloaded. For example, 8 loads 3D at
                                                // 8 and 2D at 9, or wherever CaricaMatricePezzo
                                                // moves it.
                                                _edt.CaricaMatricePezzo(ref nValore, bAvantiIndietro, 0, out bRifar, out cont, out bSlid);
                                            }
                                        }

                                        // For values 1 and 2, the 3D view is brought to the final
                                        // nValore, and that row is kept in
                                        // AG_nRigaSimulazionePrecedente for the preload at the
                                        // next call.
                                        if (bAvantiIndietro == 1)
                                        {
                                            _simul.AG_nRigaSimulazione = nValore;
                                            _simul.CaricaMatricePezzo3D(nValore, bAvantiIndietro, 0);

                                            _simul.AG_nRigaSimulazionePrecedente = nValore;
                                        }
                                        else if (bAvantiIndietro == 2)
                                        {
                                            _simul.AG_nRigaSimulazione = nValore;
                                            _simul.CaricaMatricePezzo3D(nValore, bAvantiIndietro, 0);
                                            _simul.AG_nRigaSimulazionePrecedente = nValore;
                                        }
                                    }
                                }

                                // The index actually reached, which may differ from nCutsMan, is
                                // stored and written to the text box. AG_bCutsManIndexModifica is
                                // true only while that write runs.
                                AG_nRigaMatriceEsecuzioneTagliMan5 = nValore;

                                AG_bCutsManIndexModifica = true;
                                txtCutsManIndex.Invoke(new delTxtCutsManIndexValue(this.SetTxtCutsManIndexValue),
                                        new object[] { AG_nRigaMatriceEsecuzioneTagliMan5 });
                                AG_bCutsManIndexModifica = false;

                                // With bAvantiIndietro 1, the next step computed from nValore + 1
                                // enables forward only if it is below AG_nTagliManMax. With 12
                                // lines, 11 enables it and 12 disables it. The previous step
                                // computed from nValore - 1 enables back only if it is above 2.
                                if (bAvantiIndietro == 1)
                                {
                                    int value = nValore + 1;
                                    _edt.CalcolaRigaMatricePezzo(stringFileTagliMan, ref value, bAvantiIndietro, false);
                                    if (value < AG_nTagliManMax)
                                    {
                                        btnCutsManForward.Invoke(new delBtnCutsManForward(this.SetBtnCutsManForward), new object[] { true });
                                    }
                                    else
                                    {
                                        btnCutsManForward.Invoke(new delBtnCutsManForward(this.SetBtnCutsManForward), new object[] { false });
                                    }

                                    value = nValore - 1;
                                    _edt.CalcolaRigaMatricePezzo(stringFileTagliMan, ref value, 2, false);
                                    if (value > 2)
                                    {
                                        btnCutsManBack.Invoke(new delBtnCutsManBack(this.SetBtnCutsManBack), new object[] { true });
                                    }
                                    else
                                    {
                                        btnCutsManBack.Invoke(new delBtnCutsManBack(this.SetBtnCutsManBack), new object[] { false });
                                    }
                                }
                                else if (bAvantiIndietro == 2)
                                {
                                    // With bAvantiIndietro 2, back stays enabled only if the
                                    // computed previous step is above 2, so 3 enables it and 2
                                    // disables it. Forward is always re-enabled after a back step.
                                    int value = nValore - 1;
                                    _edt.CalcolaRigaMatricePezzo(stringFileTagliMan, ref value, bAvantiIndietro, false);
                                    if (value > 2)
                                    {
                                        btnCutsManBack.Invoke(new delBtnCutsManBack(this.SetBtnCutsManBack), new object[] { true });
                                    }
                                    else
                                    {
                                        btnCutsManBack.Invoke(new delBtnCutsManBack(this.SetBtnCutsManBack), new object[] { false });
                                    }

                                    btnCutsManForward.Invoke(new delBtnCutsManForward(this.SetBtnCutsManForward), new object[] { true });
                                }
                            }
                        }
                        #endregion ===> Simula da tagli manuali
                    }
                }

                // Cleared on both the normal path and in the catch, so the index reset in
                // RigaMatriceEsecuzione is blocked only while this method runs.
                AG_bLoadingCutsMan = false;
            }
            catch (System.Exception err)
            {
                AG_bLoadingCutsMan = false;
                // Errors here are only written to the debug log; no system error is raised.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "VerificaFileMatrice-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Reads the device on matrix line AG_nRigaMatriceXmlReportPower and reacts only when its
        /// value differs from AG_nXmlReportPowerOn. A value of 1 writes the power-on start entry,
        /// and any other value writes the end entry. For example, 0 to 1 starts, 1 to 0 ends, 1 to
        /// 2 also ends, and 1 to 1 does nothing.
        /// </summary>
        public void RigaMatriceXmlReportPower()
        {
            try
            {
                int nCounter = 0;
                int nValore = 0;
                bool bDeviceFound = false;

                if (!TestIpc())
                {
                    return;
                }
                SynopticPage pag = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct de in pag.digitalSynoptic1.synoptDevices)
                {
                    Device dev = de.Device;
                    // Uses the same notification and password-level filter as the execution-row
                    // poll.
                    if (dev.Notificable && pag.synoptic.PasswordLevel >= dev.PassLevel)
                    {
                        if (dev.MatrixLine == AG_nRigaMatriceXmlReportPower)
                        {
                            // The value is truncated to int before it is compared with the
                            // recorded state.
                            nValore = (int)de.Value;
                            bDeviceFound = true;
                            break;
                        }
                    }
                    nCounter++;
                }

                if (bDeviceFound)
                {
                    // With no matching device, the recorded state is left untouched and nothing is
                    // written.
                    if (nValore != AG_nXmlReportPowerOn)
                    {
                        if (nValore == 1)
                        {
                            ScriveXmlReportPowerOnStart();
                        }
                        else
                        {
                            ScriveXmlReportPowerOnEnd();
                        }

                        // The new value is recorded after the write, so a write that throws leaves
                        // the old state and is retried on the next poll.
                        AG_nXmlReportPowerOn = nValore;
                    }
                }
            }
            catch (System.Exception err)
            {
                // The error is raised as a system error only while the status bar is empty and the
                // first module's error list is empty. It is always passed on to the debug log
                // below.
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                    {
                        SettaErrSys("BeamBoard: " + err.Message, 5);
                    }
                }
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "RigaMatriceXmlReportPower-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Sends nValore to the first qualifying device whose MatrixLine equals
        /// AG_nRigaMatriceEsecuzioneTagli, the same line that RigaMatriceEsecuzione reads. If no
        /// device matches, or TestIpc fails, nothing is sent.
        /// </summary>
        public void SetRigaMatriceEsecuzione(int nValore)
        {
            try
            {
                int nCounter = 0;

                if (!TestIpc())
                {
                    return;
                }

                SynopticPage pag = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct de in pag.digitalSynoptic1.synoptDevices)
                {
                    Device dev = de.Device;
                    if (dev.Notificable && pag.synoptic.PasswordLevel >= dev.PassLevel)
                    {
                        if (dev.MatrixLine == AG_nRigaMatriceEsecuzioneTagli)
                        {
                            // The integer is widened to double for SendDeviceValue, so no
                            // precision is lost for any int value.
                            double nValoreR = nValore;
                            // The value is sent through the page's pag.mod.ipc for the device's
                            // MatrixLine, and the loop stops after the first send.
                            pag.mod.ipc.SendDeviceValue(dev.MatrixLine, nValoreR);

                            break;
                        }
                    }
                    nCounter++;
                }
            }
            catch (System.Exception err)
            {
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (TestIpc())
                    {
                        if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        {
                            SettaErrSys("BeamBoard: " + err.Message, 5);
                        }
                    }
                }
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "SetRigaMatriceEsecuzione-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Works like SetRigaMatriceEsecuzione but targets the device on
        /// AG_nRigaMatriceEsecuzioneTagliMan. At most one value is sent per call.
        /// </summary>
        public void SetRigaMatriceEsecuzioneMan(int nValore)
        {
            try
            {
                int nCounter = 0;

                if (!TestIpc())
                {
                    return;
                }

                SynopticPage pag = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct de in pag.digitalSynoptic1.synoptDevices)
                {
                    Device dev = de.Device;
                    if (dev.Notificable && pag.synoptic.PasswordLevel >= dev.PassLevel)
                    {
                        if (dev.MatrixLine == AG_nRigaMatriceEsecuzioneTagliMan)
                        {
                            double nValoreR = nValore;
                            // Only the first qualifying device on that line receives the value.
                            pag.mod.ipc.SendDeviceValue(dev.MatrixLine, nValoreR);

                            break;
                        }
                    }
                    nCounter++;
                }
            }
            catch (System.Exception err)
            {
                if (toolStripStatusLabel1.Text.Trim() == "")
                {
                    if (TestIpc())
                    {
                        if (((SynopticPage)_devicesAndMsg.synPageList[0]).synoptic.modHash[0].errorList.Count <= 0)
                        {
                            SettaErrSys("BeamBoard: " + err.Message, 5);
                        }
                    }
                }
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "SetRigaMatriceEsecuzioneMan-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }

        /// <summary>
        /// Returns the value of the device on matrix line AG_nRigaMatriceCaricoTavolaElev,
        /// truncated to int. It returns -1 when IPC is down, no qualifying device matches or an
        /// exception occurs. A device value of -1 cannot be told apart from these cases.
        /// </summary>
        public int VerificaCaricoTE()
        {
            try
            {
                if (!TestIpc())
                {
                    return -1;
                }
                SynopticPage pag = (SynopticPage)_devicesAndMsg.synoptics[0];

                foreach (DeviceStruct de in pag.digitalSynoptic1.synoptDevices)
                {

                    Device dev = de.Device;
                    // Uses the same notification and password-level filter as the other lookups.
                    if (dev.Notificable && pag.synoptic.PasswordLevel >= dev.PassLevel)
                    {
                        if (dev.MatrixLine == AG_nRigaMatriceCaricoTavolaElev)
                        {
                            double nValore = de.Value;
                            // The cast truncates toward zero, so 2.7 gives 2 and -0.5 gives 0.
                            return ((int)nValore);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Unlike the other methods, the exception message is shown in a message box
                // instead of being logged, and -1 is then returned.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return -1;
        }
        #endregion ===> Metodi per la verifica variabili PLC
    }
}
