/*
 * Keeps the ribbon form's visual styles switched on, and lets other code set labels, buttons and
 * repaints of the editor and list panels. It also loads and saves the machine parameter matrix
 * kept in MXMAC.BIN. Loading first asks the COM component `_compTecnoStd` to update its
 * parameters. It then reads a header into `_header` and a rows-by-cols block of doubles into
 * `_mxCnfMac`, and copies chosen cells into the `AG_s` string settings and the `pinze` clamp
 * array. `CalcolaPosPinze` later uses `pinze` to place a piece between clamps. Saving re-reads the
 * same file, changes one cell and rewrites the header and matrix in the same order, so
 * `IntestaMxMac` must run before any matrix read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using RalneVo.ClassLibraries;
using RalneVo.CadLibrary.v2;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

namespace BeamBoard
{
    public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        /// <summary>
        /// Puts back full client and non-client visual styles whenever the frame is activated.
        /// Returns true without calling the base implementation.
        /// </summary>
        protected override bool WindowsMessageNCActivate(ref System.Windows.Forms.Message m)
        {
            if (Application.VisualStyleState != System.Windows.Forms.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled)
            {
                Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled;
            }
            return true;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Same style check as on activation, so a repaint also restores the styles before the
            // base paint runs.
            if (Application.VisualStyleState != System.Windows.Forms.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled)
            {
                Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled;
            }
            base.OnPaint(e);
        }

        #region "Ex Editor"
        /// <summary>
        /// These setters write straight into controls owned by `_edt` or this form, so WinForms
        /// requires that callers run on the UI thread.
        /// </summary>
        public void SetLblSimulOper(string value)
        {
            _edt.lblSimulOper.Text = value;
        }
        public void SetLblSimulPezzo(string value)
        {
            _edt.lblSimulPezzo.Text = value;
        }
        public void SetLblSimulPannelli(string value)
        {
            _edt.lblSimulPannelli.Text = value;
        }
        public void SetLblSimulDim(string value)
        {
            _edt.lblSimulDim.Text = value;
        }
        public void SetLblSimulazioneVis(bool bVisible)
        {
            _edt.lblSimulazione.Visible = bVisible;
        }
        public void SetLblSimulOperVis(bool bVisible)
        {
            _edt.lblSimulOper.Visible = bVisible;
        }

        public void SetLblSimulPezzoVis(bool bVisible)
        {
            _edt.lblSimulPezzo.Visible = bVisible;
        }

        public void SetLblSimulPannelliVis(bool bVisible)
        {
            _edt.lblSimulPannelli.Visible = bVisible;
        }

        public void SetLblSimulDimVis(bool bVisible)
        {
            _edt.lblSimulDim.Visible = bVisible;
        }

        /// <summary>
        /// The left edge is always applied. A zero or negative width keeps the label's current
        /// width, so a caller can move it without resizing it.
        /// </summary>
        public void SetLblSimulazionePos(int nLeft, int nWidth)
        {
            _edt.lblSimulazione.Left = nLeft;
            if (nWidth > 0)
            {
                _edt.lblSimulazione.Width = nWidth;
            }
        }
        public void SetBtnCutsManForward(bool bEnable)
        {
            btnCutsManForward.Enabled = bEnable;
        }
        public void SetBtnCutsManBack(bool bEnable)
        {
            btnCutsManBack.Enabled = bEnable;
        }
        public void SetTxtCutsManIndex(bool bEnable)
        {
            txtCutsManIndex.Enabled = bEnable;
        }
        public void SetTxtCutsManIndexValue(int nIndex)
        {
            txtCutsManIndex.Text = nIndex.ToString();
        }
        /// <summary>
        /// Moves and resizes the `prev` control of `_edt` in one call.
        /// </summary>
        public void SetPrevPosDim(int nLeft, int nTop, int nWidth, int nHeight)
        {
            _edt.prev.Top = nTop;
            _edt.prev.Left = nLeft;
            _edt.prev.Width = nWidth;
            _edt.prev.Height = nHeight;
        }
        /// <summary>
        /// `nTipo` 0 picks `splitListe` and 1 picks `splitSimulator`; any other value does nothing.
        /// `Invalidate` followed by `Refresh` forces an immediate, synchronous repaint of the
        /// panel.
        /// </summary>
        public void SetSplitRefreshPanel1(int nTipo)
        {
            if (nTipo == 0)
            {
                splitListe.Panel1.Invalidate();
                splitListe.Panel1.Refresh();
            }
            else if (nTipo == 1)
            {
                splitSimulator.Panel1.Invalidate();
                splitSimulator.Panel1.Refresh();
            }
        }
        /// <summary>
        /// Same selector as `SetSplitRefreshPanel1`, applied to the second panel of each splitter.
        /// </summary>
        public void SetSplitRefreshPanel2(int nTipo)
        {
            if (nTipo == 0)
            {
                splitListe.Panel2.Invalidate();
                splitListe.Panel2.Refresh();
            }
            else if (nTipo == 1)
            {
                splitSimulator.Panel2.Invalidate();
                splitSimulator.Panel2.Refresh();
            }
        }

        /// <summary>
        /// Forces a synchronous repaint of the whole editor.
        /// </summary>
        public void SetEditorRefresh()
        {
            _edt.Invalidate();
            _edt.Refresh();
        }

        #endregion

        #region Dichiarazioni e proprietà

        public ListsManager ListsManager
        {
            get
            {
                return _listsManager;
            }
        }
        public bool Debug
        {
            get
            {
                return _debug;
            }
            // Also passes the flag to both device and message objects if they already exist. An
            // object created later does not get the value from this setter.
            set
            {
                _debug = value;
                if (_devicesAndMsg != null)
                {
                    _devicesAndMsg.debug = value;
                }
                if (_devicesAndMsgTaglioManuale != null)
                {
                    _devicesAndMsgTaglioManuale.debug = value;
                }
            }
        }
        /// <summary>
        /// Write-only property that keeps duplicated ribbon buttons in step. The simulation button
        /// is mirrored only when `AG_sTagliRipetuti` is exactly "2".
        /// </summary>
        private bool StartButtonState
        {
            set
            {
                btnStart.Checked = value;
                btnStart5.Checked = value;
                if (AG_sTagliRipetuti == "2")
                {
                    btnSimul5.Checked = value;
                }
            }
        }
        private bool SetPointButtonState
        {
            set
            {
                btnSetPoint.Checked = value;
            }
        }
        private bool LaserButtonState
        {
            set
            {
                btnLaser.Checked= value;
            }
        }
        /// <summary>
        /// Same mirroring rule as the start state, for the hold or pause buttons.
        /// </summary>
        private bool HoldButtonState
        {
            set
            {
                btnHold.Checked = value;
                btnHold5.Checked = value;
                if (AG_sTagliRipetuti == "2")
                {
                    btnSimul5Pause.Checked = value;
                }
            }
        }
        /// <summary>
        /// Three end buttons share the state here, plus the simulation stop button when
        /// `AG_sTagliRipetuti` is "2".
        /// </summary>
        private bool EndButtonState
        {
            set
            {
                btnEnd.Checked = value;
                btnEnd5.Checked = value;
                btnEnd10.Checked = value;
                if (AG_sTagliRipetuti == "2")
                {
                    btnSimul5Stop.Checked = value;
                }
            }
        }
        private bool SimalteButtonState
        {
            set
            {

            }
        }
        # endregion
        /// <summary>
        /// Refreshes machine parameters from the COM component and MXMAC.BIN into `_mxCnfMac`, the
        /// `AG_s` settings and `pinze`. Any exception is logged and the file handles are closed in
        /// the finally block.
        /// </summary>
        internal void CaricaParametriMacchina()
        {
            FileStream intFile = null;
            BinaryReader binRead = null;

            try
            {
                string pathNameMac;

                //No Refresh Lancia inizializ.
                if (_listsManager !=null)
                {
                    ListUserCtrl activeChild=_listsManager.GetActiveList();
                    // Returns without reloading while the active list's program is in its start
                    // state, so parameters do not change under a running list.
                    if (activeChild != null && _edt!=null && activeChild.programList!=null && activeChild.programList.ListInStart) return;
                }

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",1,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }
                pathNameMac = Path.Combine(PrinefenIni.GetDirConfig(0), "MXMAC.BIN");
                // The COM object is created only when the flag is set, and the flag is then
                // cleared. Later calls reuse the same instance until the flag is raised again.
                if (AG_bCaricaParametriMacchina)
                {
                    if (_compTecnoStd != null)
                    {
                        _compTecnoStd = null;
                    }
                    _compTecnoStd = new CadInvokeCOM("AlbTecnoOp", "CAlbTecno");
                    AG_bCaricaParametriMacchina = false;
                }
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm", 2, 0, "CaricaParametriMacchina", "", "", 1, AG_sLingua, false);
                }

                // The update is requested before the file-existence check, and its result is
                // ignored. The file is read whether or not the update succeeded.
                UpdateMxMac(pathNameMac);
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",3,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }
                //Apre il file di configurazione
                if (!File.Exists(pathNameMac))
                {
                    // A missing file leaves `_mxCnfMac`, `pinze` and every setting exactly as they
                    // were.
                    return;
                }
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",4,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }

                intFile = File.Open(pathNameMac, FileMode.Open, FileAccess.Read, FileShare.Read);
                binRead = new BinaryReader(intFile);
                Int32 fileDim=Convert.ToInt32(binRead.BaseStream.Length);

                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",5,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }

                // The matrix is re-read only when the header is read without error. Values are
                // stored row by row, all columns of row 0 first, matching the write order in
                // `SalvaParametriMacchina`.
                if (IntestaMxMac(binRead))
                {
                    if (AG_bDebug)
                    {
                        Funzioni.ScriveDebug("BeamMainForm",6,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                    }
                    if (_mxCnfMac != null)
                    {
                        _mxCnfMac = null;
                    }
                    _mxCnfMac = new double[_header.rows, _header.cols];
                    for (int i = 0; i < _header.rows; i++)
                    {
                        for (int k = 0; k < _header.cols; k++)
                        {
                            // A file shorter than rows times cols doubles makes `ReadDouble` throw
                            // `EndOfStreamException`. The catch below logs it and skips every
                            // later step.
                            _mxCnfMac[i, k] = binRead.ReadDouble();
                        }
                    }
                }
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",7,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }
                // Each block reads cells only when rows and cols are larger than the highest
                // indexes it uses. For example, `cols > 11` is what allows column 11 to be read
                // here.
                if (_header.rows>0 && _header.cols>11)
                {
                    AG_sPresenzaLaser = _mxCnfMac[0, 2].ToString();
                    AG_sLarghezzaMaxPannello= _mxCnfMac[0, 9].ToString();
                    AG_sLunghezzaMaxPannello = _mxCnfMac[0, 10].ToString();
                    AG_sAltezzaMaxPannelli = _mxCnfMac[0, 11].ToString();
                }
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",8,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }
                //Windows standup
                if (_header.rows > 7 && _header.cols > 25 && Program.AG_bBeamBoardStandUp)
                {
                    AG_sIngombroPinzeX= _mxCnfMac[4, 13].ToString();
                    AG_sIngombroPinzeY = _mxCnfMac[0, 25].ToString();
                    AG_sIngombroLama = _mxCnfMac[7, 14].ToString();
                    AG_sIngombroMinimoStrisciaY = _mxCnfMac[5, 22].ToString();
                }

                // Cell [6,27] holds the cutting speed and is the same cell that
                // `SalvaParametriMacchina` overwrites.
                if (_header.rows > 6 && _header.cols > 27)
                {
                    AG_sDistanzaMinimaPinze= _mxCnfMac[6, 25].ToString();
                    AG_sVelTaglio = _mxCnfMac[6, 27].ToString();
                }
                if (_header.rows>7 && _header.cols >12)
                {
                    AG_sSolcoCorrez= _mxCnfMac[7, 12].ToString();
                }
                if (_header.rows>7 && _header.cols >13)
                {
                    AG_sFinestraCorrez= _mxCnfMac[7, 13].ToString();
                }
                // Column 1 of row 7 is read under the same `cols > 20` guard as columns 20 and 21.
                if (_header.rows>7 && _header.cols >20)
                {
                    AG_sLamaMotorizzata= _mxCnfMac[7, 1].ToString();
                    AG_sSpessoreLama = _mxCnfMac[7, 20].ToString();
                    AG_sSolcoLarghezza = _mxCnfMac[7, 21].ToString();
                }
                if (_header.rows>7 && _header.cols >22)
                {
                    AG_sSolcoProf = _mxCnfMac[7, 22].ToString();
                }

                //Controllo configurazione tavola
                if (_header.rows>9 && _header.cols >1)
                {
                    AG_sTavolaElevAbil= _mxCnfMac[9, 0].ToString();
                }
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",9,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }
                //Abilitazione fasi del setup
                if (_header.rows>15 && _header.cols >19)
                {
                    AG_sManutenAbil= _mxCnfMac[15, 0].ToString();
                    AG_sManutenAbil1= _mxCnfMac[15, 1].ToString();
                    AG_sManutenAbil2= _mxCnfMac[15, 3].ToString();
                    AG_sManutenAbil3= _mxCnfMac[15, 5].ToString();
                    AG_sManutenAbil4= _mxCnfMac[15, 7].ToString();
                    AG_sManutenAbil5= _mxCnfMac[15, 9].ToString();
                    AG_sManutenAbil6= _mxCnfMac[15, 11].ToString();
                    AG_sManutenAbil7= _mxCnfMac[15, 13].ToString();
                    AG_sManutenAbil8= _mxCnfMac[15, 15].ToString();
                    AG_sManutenAbil9= _mxCnfMac[15, 17].ToString();
                    AG_sManutenAbil10= _mxCnfMac[15, 19].ToString();
                }
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",10,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }

                //Info pinze
                if (pinze!=null)
                {
                    // `pinze` is cleared first, so stand-up mode or no enabled clamp leaves it
                    // null and `CalcolaPosPinze` returns false.
                    pinze=null;
                }
                // Two passes over rows 20 to 34: the first counts rows whose column 0 equals 1,
                // and the second fills the array in the same row order. For example, if rows 20,
                // 22 and 23 are enabled, `pinze` gets three entries in that order.
                if (!Program.AG_bBeamBoardStandUp)
                {
                    int count = 0;
                    for (int i = 20; i <= 34; i++)
                    {
                        if (_mxCnfMac[i, 0] == 1)
                        {
                            count++;
                        }
                    }
                    if (count > 0)
                    {
                        pinze = new Point[count];
                        count = 0;
                        for (int i = 20; i <= 34; i++)
                        {
                            if (_mxCnfMac[i, 0] == 1)
                            {
                                // X is column 4 cut to an integer. Every clamp gets the same Y,
                                // parsed from `AG_sLunghezzaPannello`, so a value that is not an
                                // integer throws and skips the grid update below.
                                pinze[count].X=(int)_mxCnfMac[i, 4];
                                pinze[count].Y=Convert.ToInt32(AG_sLunghezzaPannello);
                                count++;
                            }
                        }
                    }
                }
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",11,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }

                // Copies blade thickness and maximum stack height into the first row of the
                // optimizer's technology grid, but only when that grid exists.
                if (_optimize != null && _optimize.grdTech!=null)
                {
                    _optimize.grdTech.Rows[0].Cells[0].Value = AG_sSpessoreLama;
                    _optimize.grdTech.Rows[0].Cells[1].Value = AG_sAltezzaMaxPannelli;
                }
                if (AG_bDebug)
                {
                    Funzioni.ScriveDebug("BeamMainForm",12,0,"CaricaParametriMacchina", "", "",1, AG_sLingua,false);
                }
                return;
            }
            catch (System.Exception err)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "CaricaParametriMacchina-" + err.Message.ToString()+ err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            finally
            {
                // Closing the reader also closes its stream, so the second `Close` has nothing
                // left to do.
                if (binRead != null) binRead.Close();
                if (intFile != null) intFile.Close();
            }
        }

        /// <summary>
        /// Walks the clamps from the last one backwards and compares the piece's X size with each
        /// gap between neighbouring clamps. At the first gap the piece exceeds, it sets `dPosPinza`
        /// and returns true. `count` is the number of gaps already passed. With two or more passed,
        /// the piece is centred on its excess over that gap, to the left of the lower clamp;
        /// otherwise it is placed against the machine's X load limit. Example with X = {0, 500,
        /// 1200, 2000}: a 900 piece beats the 800 gap with `count` 0, giving limit minus 900. A 600
        /// piece first beats the 500 gap with `count` 2, giving 0 - (600 - 500) / 2 = -50. It
        /// returns false, leaving `dPosPinza` unchanged, when there are fewer than two clamps or no
        /// gap is exceeded.
        /// </summary>
        public bool CalcolaPosPinze(double dInfoPrelievoDimX,ref double dPosPinza)
        {
            try
            {
                if (pinze == null)
                {
                    return false;
                }
                int count = 0;

                if (pinze.GetLength(0) > 1)
                {
                    for (int i = (pinze.GetLength(0) - 1); i >= 1; i--)
                    {
                        if (dInfoPrelievoDimX > (pinze[i].X - pinze[i - 1].X))
                        {
                            if (count > 1)
                            {
                                dPosPinza = pinze[i - 1].X - (dInfoPrelievoDimX - (pinze[i].X - pinze[i - 1].X)) / 2;
                            }
                            else
                            {
                                dPosPinza =AG_dLimiteCaricoMacchinaX - dInfoPrelievoDimX;
                            }
                            return true;
                        }
                        count++;
                    }
                }
                return false;
            }
            catch (System.Exception err)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "CalcolaPosPinze-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            return false;
        }
        /// <summary>
        /// Re-reads MXMAC.BIN, replaces the cutting speed in cell [6,27] and rewrites the whole
        /// file with the same header. Errors are logged, not thrown.
        /// </summary>
        public void SalvaParametriMacchina(ref string sVelTaglio)
        {
            FileStream intFile = null;
            BinaryReader binRead = null;
            BinaryWriter binWrite = null;

            try
            {
                string pathNameMac = Path.Combine(PrinefenIni.GetDirConfig(0), "MXMAC.BIN");
                UpdateMxMac(pathNameMac);

                //Apre il file di configurazione
                if (!File.Exists(pathNameMac))
                {
                    return;
                }
                intFile = File.Open(pathNameMac, FileMode.Open, FileAccess.Read, FileShare.Read);
                binRead = new BinaryReader(intFile);

                if (IntestaMxMac(binRead))
                {
                    _mxCnfMac = new double[_header.rows, _header.cols];
                    for (int i = 0; i < _header.rows; i++)
                    {
                        for (int k = 0; k < _header.cols; k++)
                        {
                            _mxCnfMac[i, k] = binRead.ReadDouble();
                        }
                    }
                }
                // The read handle must be closed first: while it is open with `FileShare.Read`,
                // the write open below would fail with a sharing violation.
                intFile.Close();

                //Dalla versione 4.3.0.3 la posizione dellal vel di taglio e' in 6,27 (=38) situaz. precedente 0,29 (=29)
                //Apre  il file
                if (_header.rows > 6 && _header.cols > 27)
                {
                    _mxCnfMac[6, 27] = Convert.ToDouble(sVelTaglio);
                }
                // `FileMode.Create` truncates the existing file, and the header and every cell are
                // then written back in read order.
                intFile = File.Open(pathNameMac, FileMode.Create, FileAccess.Write,
                                FileShare.Write);
                binWrite = new BinaryWriter(intFile);
                IntestaMxMac2(binWrite);
                for (int i = 0; i < _header.rows; i++)
                {
                    for (int k = 0; k < _header.cols; k++)
                    {
                        binWrite.Write(_mxCnfMac[i, k]);
                    }
                }
            }
            catch (System.Exception err)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "SalvaParametriMacchina-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
            finally
            {
                if (binRead != null) binRead.Close();
                if (intFile != null) intFile.Close();
            }
        }
        /// <summary>
        /// Calls `UpdatePar` on the COM component with a one-element argument array and returns
        /// true when the call gives back a non-null result. A null `_compTecnoStd` throws; the
        /// throw is logged and the method returns false.
        /// </summary>
        private bool UpdateMxMac(string fileName)
        {
            try
            {
                //Aggiornamento dei parametri delle macchine
                string sDataFile=string.Empty;
                object[] param = {sDataFile};
                if (this._compTecnoStd.InvokeCOMMethod("UpdatePar", param) != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
             }
            catch (System.Exception err)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "UpdateMxMac-" + err.Message.ToString()+ err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
                return false;
            }
        }

        /// <summary>
        /// Reads the header as one `Int32`, two `Int16` values for rows and cols, then ten `Int32`
        /// values, which is 48 bytes. The matrix that follows is read by the caller.
        /// </summary>
        private bool IntestaMxMac(BinaryReader binRead)
        {
            try
            {
                _header.progr = binRead.ReadInt32();
                _header.rows = binRead.ReadInt16();
                _header.cols = binRead.ReadInt16();
                _header.ret1 = binRead.ReadInt32();
                _header.ret2 = binRead.ReadInt32();
                _header.ret3 = binRead.ReadInt32();
                _header.ret4 = binRead.ReadInt32();
                _header.ret5 = binRead.ReadInt32();
                _header.ret6 = binRead.ReadInt32();
                _header.ret7 = binRead.ReadInt32();
                _header.ret8 = binRead.ReadInt32();
                _header.ret9 = binRead.ReadInt32();
                _header.ret10 = binRead.ReadInt32();
                return true;
            }
            catch (System.Exception err)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "IntestaMxMac-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
                return false;
            }
        }
        /// <summary>
        /// Writes the header fields in the same order that `IntestaMxMac` reads them, so the matrix
        /// written after it lines up with the next load.
        /// </summary>
        private bool IntestaMxMac2(BinaryWriter binWrite)
        {
            try
            {
                binWrite.Write(_header.progr);
                binWrite.Write(_header.rows);
                binWrite.Write(_header.cols);
                binWrite.Write(_header.ret1);
                binWrite.Write(_header.ret2);
                binWrite.Write(_header.ret3);
                binWrite.Write(_header.ret4);
                binWrite.Write(_header.ret5);
                binWrite.Write(_header.ret6);
                binWrite.Write(_header.ret7);
                binWrite.Write(_header.ret8);
                binWrite.Write(_header.ret9);
                binWrite.Write(_header.ret10);
                return true;
            }
            catch (System.Exception err)
            {
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "IntestaMxMac2-" + err.Message.ToString() + err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
                return false;
            }
        }

    }
}
